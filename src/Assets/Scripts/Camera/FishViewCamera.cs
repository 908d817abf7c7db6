/*
 * Keeps this camera at a fixed world offset from the fish being fought, looking at it; while
 * FishManager has no fight fish, the camera stays where it was.
 */
using UnityEngine;

/// <summary>
/// 釣り上げた魚を近くで映すカメラ（LandingCamera と一緒に使う）
/// </summary>
public class FishViewCamera : CameraBase
{
	[SerializeField]
	private Vector3		m_Offset = new Vector3(0.0f, 0.2f, -1.0f);		// 魚からの位置

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterFishViewCamera(this);
	}

	void LateUpdate()
	{
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		if (fish == null)
		{
			return;
		}
		transform.position = fish.transform.position + m_Offset;
		transform.LookAt(fish.transform.position);
	}
}
