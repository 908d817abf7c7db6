/*
 * Frames the player from the front: the camera sits m_Distance ahead along the player's forward
 * axis and m_Height up, aiming m_LookHeight above the player; it registers with the stage camera
 * manager on Start.
 */
using UnityEngine;

/// <summary>
/// 釣り上げた時に魚を持つプレイヤーを映すカメラ
/// </summary>
public class LandingCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 2.0f;
	[SerializeField]
	private float		m_Height = 1.3f;
	[SerializeField]
	private float		m_LookHeight = 1.1f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterLandingCamera(this);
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
