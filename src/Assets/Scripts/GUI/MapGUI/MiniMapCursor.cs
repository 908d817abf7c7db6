/*
 * Each frame, moves the minimap cursor to follow the boat. Its rotation is the boat's negated yaw,
 * and its position is the boat's world X and Z, each scaled by map sprite size over native
 * resolution, a per-course adjust rate and sprite scale, then negated.
 */
using UnityEngine;

public class MiniMapCursor : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite m_MiniMapSprite;

	private void Start()
	{
	}

	private void Update()
	{
		Boat boat = Singleton<BoatManager>.Instance.getBoat();
		if ((bool)boat)
		{
			base.transform.localEulerAngles = new Vector3(0f, 0f, 0f - boat.transform.localEulerAngles.y);
			if ((bool)m_MiniMapSprite)
			{
				Vector2 vector = (Vector2)m_MiniMapSprite.GetBounds().size;
				Vector2 nativeResolution = Singleton<AppInfo>.Instance.NativeResolution;
				float num = vector.x / nativeResolution.x * Bass3Define.MapAdjustRate[(int)Singleton<GameManager>.Instance.getCourseType(), 0] * m_MiniMapSprite.scale.x;
				float num2 = vector.y / nativeResolution.y * Bass3Define.MapAdjustRate[(int)Singleton<GameManager>.Instance.getCourseType(), 1] * m_MiniMapSprite.scale.y;
				// World Z becomes the cursor's local Y, and the cursor keeps its own local Z.
				base.transform.localPosition = new Vector3(boat.transform.position.x * (0f - num), boat.transform.position.z * (0f - num2), base.transform.localPosition.z);
			}
		}
	}
}
