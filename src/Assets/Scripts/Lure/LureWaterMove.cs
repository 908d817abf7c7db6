/*
 * Latches a landed flag on the first frame the lure's y drops to the water surface or below; it
 * stays set until Reset.
 */
using UnityEngine;

/// <summary>
/// ルアーの着水判定
/// </summary>
public class LureWaterMove : MonoBehaviour
{
	private const float		WaterSurfaceHeight = 0f;		// 水面の高さ (ステージの水面は y = 0)

	private bool			mIsWater;						// 着水したか

	void Update()
	{
		if( !mIsWater && transform.position.y <= WaterSurfaceHeight )
		{
			mIsWater = true;
		}
	}

	// キャスト前に戻す
	public void Reset()
	{
		mIsWater = false;
	}

	public bool IsWater
	{
		get{ return mIsWater; }
	}
}
