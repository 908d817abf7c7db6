/*
 * Shows the fish range box from a fixed offset, or a chosen fish while targeting. LateUpdate aims
 * at the fish only when FishFlag is set and startFishTarget has found the fish at FishArrayIndex;
 * otherwise it aims at the box. Callers set FishArrayIndex before calling startFishTarget.
 */
using UnityEngine;

/// <summary>
/// キャストポイント（魚の範囲ボックス）を水中から映すカメラ
/// ターゲット中は指定した魚を追う
/// </summary>
public class CastPointCamera : CameraBase
{
	[SerializeField]
	private Transform	m_FishRangeBox;						// 魚の範囲ボックス
	[SerializeField]
	private Vector3		m_Offset = new Vector3(0.0f, 0.5f, -3.0f);	// 映す対象からの位置

	private bool		mFishFlag;							// 魚をターゲット中か
	/// <summary>
	/// Stays -1 until a caller sets it; startFishTarget looks up the fish by this number in
	/// FishManager.
	/// </summary>
	private int			mFishArrayIndex = -1;				// ターゲットの魚の番号（FishManager）
	private Transform	mTargetFish;
	private bool		mIsFullScreen;						// 全画面表示か（false で枠内）

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterCastPointCamera(this);
	}

	void LateUpdate()
	{
		// If the targeted fish is gone, the camera falls back to the range box even while FishFlag
		// is set.
		Transform target = (mFishFlag && mTargetFish != null) ? mTargetFish : m_FishRangeBox;
		if (target == null)
		{
			return;
		}
		// m_Offset is added in world space, so it does not turn with the target.
		transform.position = target.position + m_Offset;
		transform.LookAt(target.position);
	}

	/// <summary>
	/// FishArrayIndex の魚を追い始める
	/// </summary>
	public void startFishTarget()
	{
		GameObject fish = Singleton<FishManager>.Instance.getFishGameObject(mFishArrayIndex);
		mTargetFish = (fish != null) ? fish.transform : null;
	}

	/// <summary>
	/// 魚を追うのをやめて範囲ボックスを映す
	/// </summary>
	public void endFishTarget()
	{
		mTargetFish = null;
	}

	public Vector3 GetFishRangeBoxPos()
	{
		return m_FishRangeBox.position;
	}

	/// <summary>
	/// 全画面・枠内の切り替え
	/// </summary>
	public void ScreenSwitching(bool isFullScreen)
	{
		mIsFullScreen = isFullScreen;
	}

	public bool FishFlag
	{
		get { return mFishFlag; }
		set { mFishFlag = value; }
	}

	public int FishArrayIndex
	{
		get { return mFishArrayIndex; }
		set { mFishArrayIndex = value; }
	}
}
