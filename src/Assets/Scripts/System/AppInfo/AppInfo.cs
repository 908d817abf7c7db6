/*
 * One persistent instance loads the AppExcelData asset and compares the GUICamera target
 * resolution with its base resolution, exposing the scales read-only; its two get methods push
 * Android ad IDs into the ad managers and need Awake to have run first.
 */
using UnityEngine;

public class AppInfo : Singleton<AppInfo>
{
	void Awake()
	{
		// A duplicate destroys its own GameObject and returns before loading anything.
		if(this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
		
		GameObject GUICameraObject = GameObject.Find( "GUICamera" );
		tk2dCamera camera = GUICameraObject.GetComponent< tk2dCamera >();

		mData = Resources.Load<AppExcelData>("Data/AppInfo");

		// Per-axis ratio: target 1536x2048 over base 640x1136 gives (2.4, about 1.80), so min is
		// 1.80 and max 2.4.
		mResolutionScale.x = camera.TargetResolution.x / mData.BaseResolution.x;
		mResolutionScale.y = camera.TargetResolution.y / mData.BaseResolution.y;        

		mNativeResolution = camera.TargetResolution;

		mResolutionScaleMin = Mathf.Min( mResolutionScale.x, mResolutionScale.y );
		mResolutionScaleMax = Mathf.Max( mResolutionScale.x, mResolutionScale.y );
    }

	public void getRectangleID(){
		AdmobRectangleManager.Instance.setAndroidBannerUnitId = mData.AndroidAdmobID;
		AdmobRectangleManager.Instance.setTestAndroidAdmobID = mData.testAndroidAdmobID;
	}

	public void getInterstitialID(){
		AdMobInterstitialManager.Instance.AndroidAdmobID = mData.AndroidAdmobInterstitialID;
		AdMobInterstitialManager.Instance.testAndroidAdmobID = mData.testAndroidAdmobInterstitialID;
	}

	AppExcelData mData;

	Vector2 mNativeResolution;					//! 本体解像度
	public Vector2 NativeResolution{ get { return mNativeResolution; } }
	
	/// <summary>
	/// Throws a NullReferenceException if read before Awake has loaded mData.
	/// </summary>
	public Vector2 BaseResolution{ get { return mData.BaseResolution; } }	//! 基準解像度
	
	Vector2 mResolutionScale;					//! リニア解像度拡大比
	public Vector2 ResolutionScale{ get { return mResolutionScale; } }
	
	float mResolutionScaleMin;					//! 最小.lhsがscaleMin
	public float ResolutionScaleMin{ get { return mResolutionScaleMin; } }
	
	float mResolutionScaleMax;					//! 最大.rhsがscaleMax
	public float ResolutionScaleMax{ get { return mResolutionScaleMax; } }
    
	public int UpgradeGetCoin{ get { return mData.UpgradeGetCoin; } }
}
