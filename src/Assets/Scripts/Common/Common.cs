/*
 * Static helpers shared by the game: platform-aware pointer position, a signed angle around an
 * axis, a per-platform save folder, choosing the nearer of two angles with 360-degree wrap, and a
 * swap.
 */
using UnityEngine;

public class Common
{
	public static Vector3 GetTouchPosition( int index = 0 )
	{
		//! プラットフォーム別にタッチデバイスを取得
		if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{
			// Returns Vector3.zero when no finger is down; index must be below Input.touchCount.
			if (Input.touchCount > 0)
			   return Input.GetTouch(index).position;
			else
				return Vector3.zero;
		}
		else
			return Input.mousePosition;
	}

	/// <returns>The angle on axis plane.</returns>
	public static float AxisAngleOnAxisPlane( Vector3 origin, Vector3 fromDirection, Vector3 toDirection, Vector3 axis )
	{
		//! axis成分排除
		Vector3 toDirectionTmp = toDirection - axis * Vector3.Dot( axis, toDirection );

		//! 正規化
		toDirection.Normalize();
		// fromDirection is normalized but not projected, so it must already lie on the plane
		// perpendicular to axis for the result to be an in-plane angle.
		fromDirection.Normalize();
		toDirectionTmp.Normalize();

		//! 角度算出
		float angle = Mathf.Acos( Mathf.Clamp(Vector3.Dot( fromDirection, toDirectionTmp ), -1.0f, 1.0f ));

		//! 方向判定
		float degreeSign = Vector3.Dot(Vector3.Cross( axis, fromDirection ), toDirectionTmp) < 0.0f ? -Mathf.Rad2Deg : Mathf.Rad2Deg;

		// Result is in degrees from -180 to 180; for example axis up, from (0,0,1) and to (1,0,0)
		// give +90.
		return angle * degreeSign;
	}

	public static string GetDocumentPath()
	{
		string path = string.Empty;
		
		// Platforms other than iPhone and Android skip the switch and get string.Empty.
		switch ( Application.platform )
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			path = Application.persistentDataPath + "/";
			break;
		}
		
		return path;
	}

	//! 合流地点の最適化
	public static float NearAngle( float main, float lhs, float rhs )
	{
		// Checks both gaps plain, then shifted by +360, then by -360, keeping the smallest; on a
		// tie the earlier check wins. With main 350, lhs 10 and rhs 300 the gaps are 340/50, then
		// 700/410, then 20/410, so 10 is returned.
		float dif0 = Mathf.Abs( main - lhs );
		float dif1 = Mathf.Abs( main - rhs );

		float min = float.PositiveInfinity;
		bool bLhs = false;

		if( dif0 < min )
		{
			min = dif0;
			bLhs = true;
		}

		if( dif1 < min )
		{
			min = dif1;
			bLhs = false;
		}
		//===================================================//
		dif0 = Mathf.Abs(main - lhs + 360f);
		dif1 = Mathf.Abs(main - rhs + 360f);

		if( dif0 < min )
		{
			min = dif0;
			bLhs = true;
		}
		
		if( dif1 < min )
		{
			min = dif1;
			bLhs = false;
		}
		//===================================================//
		dif0 = Mathf.Abs(main - lhs - 360f);
		dif1 = Mathf.Abs(main - rhs - 360f);

		if( dif0 < min )
		{
			min = dif0;
			bLhs = true;
		}
		
		if( dif1 < min )
		{
			min = dif1;
			bLhs = false;
		}

		if( bLhs ) return lhs;
		return rhs;
	}

	const float UnitLbs = 2.20459f;		//! 1kg = 2.20459lbs
	const float UnitIn = 0.393701f;		//! 1cm = 0.393701in
	const float UnitFt = 3.28084f;		//! 1m  = 3.28084ft

	public static void Swap<T>( ref T lhs, ref T rhs )
	{
		var tmp = lhs;
		lhs = rhs;
		rhs = tmp;
	}
}
