/*
 * Keeps this camera m_Distance in front of the player and m_Height up, looking back at a point
 * m_LookHeight above the player so the player is seen face-on during a fight; it registers on
 * Start.
 */
using UnityEngine;

/// <summary>
/// ファイト中のプレイヤーを正面から映すカメラ
/// </summary>
public class FightPlayerCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 2.5f;
	[SerializeField]
	private float		m_Height = 1.2f;
	[SerializeField]
	private float		m_LookHeight = 1.0f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterFightPlayerCamera(this);
	}

	void LateUpdate()
	{
		if (m_Player == null)
		{
			return;
		}
		transform.position = m_Player.position + m_Player.forward * m_Distance + Vector3.up * m_Height;
		transform.LookAt(m_Player.position + Vector3.up * m_LookHeight);
	}
}
