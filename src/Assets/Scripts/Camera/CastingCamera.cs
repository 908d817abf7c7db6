/*
 * Places this camera behind and above the player, looking at a point m_LookDistance ahead along
 * the player's facing so the cast direction is in view; it registers with the stage camera manager
 * on Start.
 */
using UnityEngine;

/// <summary>
/// キャスティング時にプレイヤーの後ろから投げる方向を映すカメラ
/// </summary>
public class CastingCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 3.0f;
	[SerializeField]
	private float		m_Height = 2.0f;
	[SerializeField]
	private float		m_LookDistance = 10.0f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterCastingCamera(this);
	}

	void LateUpdate()
	{
		if (m_Player == null)
		{
			return;
		}
		transform.position = m_Player.position - m_Player.forward * m_Distance + Vector3.up * m_Height;
		transform.LookAt(m_Player.position + m_Player.forward * m_LookDistance);
	}
}
