/*
 * Frames the player from behind or in front, as chosen by State: the camera sits m_Distance along
 * the negative or positive forward axis, m_Height up, and looks at a point m_LookHeight above the
 * player. State defaults to Back.
 */
using UnityEngine;

/// <summary>
/// プレイヤーを映すカメラ
/// </summary>
public class PlayerCamera : CameraBase
{
	public enum StateType
	{
		Back,		// プレイヤーの後ろから
		Front,		// プレイヤーの正面から
	}

	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 3.0f;
	[SerializeField]
	private float		m_Height = 1.5f;
	[SerializeField]
	private float		m_LookHeight = 1.0f;

	private StateType	mState;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterPlayerCamera(this);
	}

	void LateUpdate()
	{
		if (m_Player == null)
		{
			return;
		}
		// Back uses the negated forward vector so the camera trails the player; Front puts it
		// ahead, looking back.
		Vector3 dir = (mState == StateType.Back) ? -m_Player.forward : m_Player.forward;
		transform.position = m_Player.position + dir * m_Distance + Vector3.up * m_Height;
		transform.LookAt(m_Player.position + Vector3.up * m_LookHeight);
	}

	public StateType State
	{
		get { return mState; }
		set { mState = value; }
	}
}
