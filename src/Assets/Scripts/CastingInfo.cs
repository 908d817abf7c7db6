/*
 * Serializable bundle of per-cast values held by PlayerManager and shared by lure, line and
 * casting code; BassLure, for example, copies lurePos onto its transform every LateUpdate outside
 * a fight. Clear returns the fields to their neutral values.
 */
using UnityEngine;

/// <summary>
/// キャスト情報
/// </summary>
[System.Serializable]
public class CastingInfo
{
	public float	tension;				// テンション
	public float	fishingTension;			// どのくらいのテンションでルアーが巻かれたか
	public float	retrieveSpeed;			// リトリーブ速度
	public float	retrieveSpeedMultiply;	// リトリーブ速度倍率
	public float	lureLength;				// ルアーの長さ
	public float	lureLengthXZ;

	public float	castPointDist;			// キャストポイント距離
	public float	castPointDistMax;		// キャストポイント距離の最大
	public Vector3	castPoint;				// キャストポイント
	public Vector3	castPointNew;			// キャストポイント調整後
	
	public float	castWaitCount;			// キャスト後待ちフレームをカウント
	public float	castAnimCount;			// キャスト後待ちフレームをカウント

	public Vector3	lurePos;				// ルアーの位置
	/// <summary>
	/// Fixed at two points, the start and end of the line; Clear writes both indices, so the array
	/// must keep length 2.
	/// </summary>
	public Vector3	[]linePos = new Vector3[2];	// ライン始まりと終わりがどこか
	
	public Vector3	castDir;				// キャスト方向

	public float	castCnt3;				// フレームカウント3
	
	// 水面の高さ。飛沫を出す高さを調整する。
	public float	lureSplashDownHeight;

	void Start()
	{
		Clear();
	}

	/// <summary>
	/// Zeros every field except retrieveSpeedMultiply, which becomes 1 so multiplying by it changes
	/// nothing; castPointDistMax is left as it is.
	/// </summary>
	public void Clear()
	{
		tension				= 0f;
		fishingTension		= 0f;
		retrieveSpeed		= 0f;
		retrieveSpeedMultiply = 1f;
		lureLength			= 0f;
		lureLengthXZ        = 0f;
		castPointDist		= 0f;
		castPoint			= Vector3.zero;
		castPointNew		= Vector3.zero;
		castWaitCount		= 0f;
		castAnimCount		= 0f;
		lurePos				= Vector3.zero;
		linePos[0] 			= Vector3.zero;
		linePos[1] 			= Vector3.zero;
		castDir				= Vector3.zero;
		castCnt3            = 0f;
		lureSplashDownHeight= 0f;
    }
}
