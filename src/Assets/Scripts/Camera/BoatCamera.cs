/*
 * Follows the boat from behind, m_Distance back along its forward axis and m_Height up, aiming at
 * a point m_LookHeight above the boat; it registers with the stage camera manager on Start.
 */
using UnityEngine;

/// <summary>
/// ボートの後ろから映すカメラ
/// </summary>
public class BoatCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Boat;
	[SerializeField]
	private float		m_Distance = 8.0f;
	[SerializeField]
	private float		m_Height = 4.0f;
	[SerializeField]
	private float		m_LookHeight = 1.0f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterBoatCamera(this);
	}

	void LateUpdate()
	{
		if (m_Boat == null)
		{
			return;
		}
		transform.position = m_Boat.position - m_Boat.forward * m_Distance + Vector3.up * m_Height;
		transform.LookAt(m_Boat.position + Vector3.up * m_LookHeight);
	}
}
