/*
 * Keeps this camera straight above the boat at m_Height, looking down with the boat's heading as
 * its yaw, and registers it with the stage camera manager on Start.
 */
using UnityEngine;

/// <summary>
/// ボート移動中の別窓カメラ
/// ボートを真上から映す
/// </summary>
public class AnotherWindowCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Boat;
	[SerializeField]
	private float		m_Height = 20.0f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterAnotherWindowCamera(this);
	}

	void LateUpdate()
	{
		if (m_Boat == null)
		{
			return;
		}
		transform.position = m_Boat.position + Vector3.up * m_Height;
		transform.rotation = Quaternion.Euler(90.0f, m_Boat.eulerAngles.y, 0.0f);
	}
}
