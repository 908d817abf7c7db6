/*
 * Places this camera on the player's side of the fish being fought, m_Distance away horizontally
 * and at the fixed world height m_Height, looking at the fish; it does nothing while FishManager
 * has no fight fish.
 */
using UnityEngine;

/// <summary>
/// ファイト中の魚を水上から映すカメラ
/// </summary>
public class AquaticCamera : CameraBase
{
	[SerializeField]
	private Transform	m_Player;
	[SerializeField]
	private float		m_Distance = 3.0f;
	[SerializeField]
	private float		m_Height = 1.5f;			// 水面からの高さ

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterAquaticCamera(this);
	}

	void LateUpdate()
	{
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		if (fish == null || m_Player == null)
		{
			return;
		}
		Vector3 dir = m_Player.position - fish.transform.position;
		// Flattening the direction keeps the offset horizontal, so the camera's height comes only
		// from m_Height.
		dir.y = 0.0f;
		dir.Normalize();
		Vector3 pos = fish.transform.position + dir * m_Distance;
		pos.y = m_Height;
		transform.position = pos;
		transform.LookAt(fish.transform.position);
	}
}
