using UnityEngine;

/// <summary>
/// メインメニューのデモで使う船挙動クラス
/// </summary>
public class MainMenuDemoBoat : MonoBehaviour
{
	/// <summary>
	/// 船体Z回転遷移用ステート
	/// </summary>
	public enum BoatRotateState
	{
		RotateRight,	//右回転中
		RotateLeft,		//左回転中
	}

	//変数宣言==========================================================

	/// <summary>
	/// 船体Z回転遷移用ステートの参照用
	/// </summary>
	private BoatRotateState mBoatRotateState;

	/// <summary>
	/// 船体のZ回転待機用の仮変数
	/// </summary>
	private float mWaitRotateZ;

	/// <summary>
	/// Z軸回転の速度
	/// </summary>
	[SerializeField]
	private float SwingAxisZSpeed = 1.5f;

	/// <summary>
	/// Z軸回転の横幅限界
	/// </summary>
	[SerializeField]
	private float SwingAxisZ_LimitWidth = 1.5f;

	/// <summary>
	/// 毎フレームの更新関数
	/// </summary>
	private void Update()
	{
		mWaitRotateZ = (transform.eulerAngles.z > 180f)? 
			transform.eulerAngles.z - 360f : transform.eulerAngles.z;
		switch (mBoatRotateState)
		{
			case BoatRotateState.RotateRight:
			{
				//右に回転させる
				transform.Rotate(0f, 0f, SwingAxisZSpeed * Time.deltaTime);
				if (mWaitRotateZ >= SwingAxisZ_LimitWidth)
				{
					mBoatRotateState = BoatRotateState.RotateLeft;
				}
				break;
			}
			case BoatRotateState.RotateLeft:
			{
				//左に回転させる
				transform.Rotate(0f, 0f, -SwingAxisZSpeed * Time.deltaTime);
				if (mWaitRotateZ <= -SwingAxisZ_LimitWidth)
				{
					mBoatRotateState = BoatRotateState.RotateRight;
				}
				break;
			}
		}
	}



}
