using UnityEngine;

/// <summary>
/// 投げたルアーを追うカメラ
/// </summary>
public class CastingMoveCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Lure;
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 3.0f;
	[SerializeField]
	private float		m_Height = 1.0f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterCastingMoveCamera(this);
	}

	void LateUpdate()
	{
		// Runs in LateUpdate so it reads positions after Update moves them. A missing reference
		// skips the frame.
		if (m_Lure == null || m_Player == null)
		{
			return;
		}
		// プレイヤー側の後ろから追う
		LookFromSide(m_Lure.position, m_Player.position, m_Distance, m_Height);
	}
}
