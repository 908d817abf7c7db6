/*
 * Static helpers for scaling against the design screen size and for picking distinct random
 * integers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 汎用処理
/// </summary>
public static class Utility
{
	// 元の画面サイズ(Bass3Define.OriginalWidth x OriginalHeight)に対する今の画面の倍率
	public static Vector2 GetResolutionScale()
	{
		return new Vector2( Screen.width / (float)Bass3Define.OriginalWidth, Screen.height / (float)Bass3Define.OriginalHeight );
	}

	// min以上max未満の重複しない乱数をnum個返す
	public static int[] MultipleRandom( int num, int min, int max )
	{
		List<int> list = new List<int>();
		for( int i = min; i < max; ++i ) {
			list.Add( i );
		}
		// A range smaller than num gives a shorter array: num 5 with min 0 and max 3 gives 3
		// values, and max <= min gives an empty array.
		int count = Mathf.Min( num, list.Count );
		int[] ret = new int[count];
		for( int i = 0; i < count; ++i ) {
			int index = Random.Range( 0, list.Count );
			ret[i] = list[index];
			list.RemoveAt( index );
		}
		return ret;
	}
}
