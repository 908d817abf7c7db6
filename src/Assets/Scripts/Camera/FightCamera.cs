/*
 * Orbits the lure during a fight: the camera sits m_Range away horizontally at the angle of the
 * player's yaw plus m_Rotation, m_Height above the lure, and looks at it. cameraSwing adds a shake
 * that fades out over SwingTime.
 */
using UnityEngine;

/// <summary>
/// ファイト中に水上からルアーを映すカメラ
/// プレイヤーの向きからの角度でルアーの周りを回る
/// </summary>
public class FightCamera : CameraBase
{
	private const float SwingTime = 0.5f;		// 揺れる時間
	private const float SwingPower = 0.1f;		// 揺れの大きさ

	[SerializeField]
	private Transform	m_Lure;
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Range = 3.0f;
	[SerializeField]
	private float		m_Height = 1.5f;

	private float		m_Rotation;
	private float		mSwingTimer;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterFightCamera(this);
	}

	void LateUpdate()
	{
		if (m_Lure == null || m_Player == null)
		{
			return;
		}
		Vector3 pos;
		// Example: player yaw 0 and m_Rotation 90 give sin 1 and cos 0, so the camera sits m_Range
		// along +X from the lure.
		pos.x = m_Lure.position.x + Mathf.Sin((m_Player.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
		pos.z = m_Lure.position.z + Mathf.Cos((m_Player.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
		pos.y = m_Lure.position.y + m_Height;

		if (mSwingTimer > 0.0f)
		{
			// The shake radius scales with the time left, so it starts at SwingPower and shrinks
			// linearly toward zero over half a second.
			pos += Random.insideUnitSphere * SwingPower * (mSwingTimer / SwingTime);
			mSwingTimer -= Time.deltaTime;
		}

		transform.position = pos;
		transform.LookAt(m_Lure.position);
	}

	public override void ResetRotation(float rotation)
	{
		m_Rotation = rotation;
	}

	public override void cameraSwing()
	{
		mSwingTimer = SwingTime;
	}

	public void AddRotation(float addRotation)
	{
		// The value is scaled by deltaTime, so addRotation is in degrees per second when this is
		// called once per frame.
		m_Rotation += addRotation * Time.deltaTime;
	}

	public float GetRotation()
	{
		return m_Rotation;
	}

	public void SetRotation(float rotation)
	{
		m_Rotation = rotation;
	}
}
