using UnityEngine;

/// <summary>
/// プレイヤーのボート
/// バーチャルパッドの縦で前後進、横で旋回する
/// </summary>
public class Boat : MonoBehaviour
{
	[SerializeField]
	private float	m_MaxSpeed = 5.0f;			// 最高速度
	[SerializeField]
	private float	m_Accel = 2.5f;				// 加速度
	[SerializeField]
	private float	m_RotateSpeed = 45.0f;		// 旋回速度（度/秒）

	private float	mSpeed;						// 現在の速度

	void Update()
	{
		if (!Singleton<VirtualPad>.IsCreateAlive)
		{
			return;
		}
		float axisX = Singleton<VirtualPad>.Instance.getAxisX();
		float axisY = Singleton<VirtualPad>.Instance.getAxisY();

		mSpeed = Mathf.MoveTowards(mSpeed, axisY * m_MaxSpeed, m_Accel * Time.deltaTime);
		transform.Rotate(0.0f, axisX * m_RotateSpeed * Time.deltaTime, 0.0f);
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
