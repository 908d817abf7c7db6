using UnityEngine;

/// <summary>
/// ジャンプした魚を映すカメラ
/// </summary>
public class FishJumpCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 2.5f;
	[SerializeField]
	private float		m_Height = 0.5f;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterFishJumpCamera(this);
	}

	void LateUpdate()
	{
		// The fight fish is fetched from FishManager every frame. It is null when no fish is set.
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		if (fish == null || m_Player == null)
		{
			return;
		}
		// 魚のプレイヤー側から映す
		LookFromSide(fish.transform.position, m_Player.position, m_Distance, m_Height);
	}
}
