/*
 * Drives the player's boat each frame from the virtual pad. The vertical axis sets a target speed
 * that mSpeed ramps toward at the equipped boat's acceleration, and the horizontal axis turns the
 * boat about its Y axis.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのボート
/// バーチャルパッドの縦で前後進、横で旋回する
/// </summary>
public class Boat : MonoBehaviour
{
	private float	mSpeed;						// 現在の速度

	void Update()
	{
		if (!Singleton<VirtualPad>.IsCreateAlive)
		{
			return;
		}
		float axisX = Singleton<VirtualPad>.Instance.getAxisX();
		float axisY = Singleton<VirtualPad>.Instance.getAxisY();
		// 装備中のボートの性能（最高速度・加速度・旋回速度（度/秒））
		BoatInfoTbl.BoatInfo info = Singleton<GameManager>.Instance.getBoatInfoTbl((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat());

		// Example: with axisY 1, SpeedParam 10 and AccelParam 5, speed rises by 5 per second and
		// reaches 10 after 2 seconds; releasing the pad ramps it back to 0 the same way.
		mSpeed = Mathf.MoveTowards(mSpeed, axisY * info.SpeedParam, info.AccelParam * Time.deltaTime);
		transform.Rotate(0.0f, axisX * info.SteeringParam * Time.deltaTime, 0.0f);
		transform.position += transform.forward * mSpeed * Time.deltaTime;
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void stop()
	{
		mSpeed = 0.0f;
	}

	public float getSpeed
	{
		get { return Mathf.Abs(mSpeed); }
	}
}
