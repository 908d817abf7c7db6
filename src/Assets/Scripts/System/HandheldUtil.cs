/*
 * Vibrates the device. On Android it calls the system vibrator service through the Java bridge so
 * that a length in milliseconds can be given. On other platforms, or when that service cannot be
 * obtained, it falls back to Handheld.Vibrate, which takes no length. The single instance is
 * created on first access.
 */
using UnityEngine;

/// <summary>
/// 端末の機能(バイブレーション)
/// オン・オフの判定は呼び出し側(GameManager.VibrationActive、設定画面)で行う
/// </summary>
public class HandheldUtil
{
	private static HandheldUtil mInstance;

	private AndroidJavaObject mVibrator;

	public static HandheldUtil Instance {
		get {
			if( mInstance == null ) {
				mInstance = new HandheldUtil();
			}
			return mInstance;
		}
	}

	// milliseconds ミリ秒震わせる(Android以外は端末既定の長さ)
	public void Vibrate( long milliseconds )
	{
		if( Application.platform == RuntimePlatform.Android ) {
			AndroidJavaObject vibrator = GetVibrator();
			if( vibrator != null ) {
				vibrator.Call( "vibrate", milliseconds );
				return;
			}
		}
		Handheld.Vibrate();
	}

	private AndroidJavaObject GetVibrator()
	{
		// The service is cached after the first successful lookup. If currentActivity is null,
		// mVibrator stays null and the lookup is tried again on the next call.
		if( mVibrator == null ) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
			if( activity != null ) {
				mVibrator = activity.Call<AndroidJavaObject>( "getSystemService", "vibrator" );
			}
		}
		return mVibrator;
	}
}
