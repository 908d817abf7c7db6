using UnityEngine;

/// <summary>
/// 魚が掛かった時にルアーを映すカメラ
/// </summary>
public class FishHitCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Lure;
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 2.0f;
	[SerializeField]
	private float		m_Height = 0.5f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterFishHitCamera(this);
	}

	void LateUpdate()
	{
		// Runs in LateUpdate after movement. A missing reference skips the frame.
		if (m_Lure == null || m_Player == null)
		{
			return;
		}
		// ルアーからプレイヤー側に寄せる
		LookFromSide(m_Lure.position, m_Player.position, m_Distance, m_Height);
	}
}
