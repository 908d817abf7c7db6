// Stand-in for the game's ad wrappers (AdMob interstitial, rectangle and reward managers, the own-company and TormeTo rectangles) and the Unity Ads sample script: they record the calls; no ad is ever loaded or shown unless a test sets the flag.
using System.Collections.Generic;
using UnityEngine;

public class AdMobInterstitialManager
{
	internal static AdMobInterstitialManager s_Instance;
	public static AdMobInterstitialManager Instance { get { return s_Instance ?? (s_Instance = new AdMobInterstitialManager()); } }

	public readonly List<string> calls = new List<string>();
	public string AndroidAdmobID;
	public string testAndroidAdmobID;
	public bool IsLoaded;			// 読み込み済み
	public bool ShowInterstitial;	// 表示された (the game then waits for GameManager.CloseInterstitial)

	public void requestInterstitial() { calls.Add("requestInterstitial()"); }
	public void SetNextRequest() { calls.Add("SetNextRequest()"); }
	public void show(bool flag) { calls.Add("show(" + flag + ")"); }

	// The real one sends message to target when the shown ad closes; none is shown here.
	public void show_Action(GameObject target, string message, bool flag)
	{
		calls.Add("show_Action(" + (target == null ? "null" : target.name) + ", " + message + ", " + flag + ")");
	}
}

public class AdmobRectangleManager
{
	internal static AdmobRectangleManager s_Instance;
	public static AdmobRectangleManager Instance { get { return s_Instance ?? (s_Instance = new AdmobRectangleManager()); } }

	public readonly List<string> calls = new List<string>();
	public string setAndroidBannerUnitId;
	public string setTestAndroidAdmobID;
	public bool rectangleReady;		// 読み込み済み (IsRectangleReady)

	public bool IsRectangleReady() { return rectangleReady; }
	public void show() { calls.Add("show()"); }
	public void hide() { calls.Add("hide()"); }
}

public class AdmobRewardManager
{
	internal static AdmobRewardManager s_Instance;
	public static AdmobRewardManager Instance { get { return s_Instance ?? (s_Instance = new AdmobRewardManager()); } }

	public readonly List<string> calls = new List<string>();
	public bool IsLode;			// 動画読み込み済み
	public bool IsAdRequest;	// 読み込み要求が要る
	int mIsReward;

	public void RequestAd() { calls.Add("RequestAd()"); }

	// The real one calls GameManager.RewardSucces/RewardFailure when the video ends; it never plays here.
	public void Show() { calls.Add("Show()"); }

	public void SetisReward(int value)
	{
		mIsReward = value;
		calls.Add("SetisReward(" + value + ")");
	}

	public int GetisReward() { return mIsReward; }
	public void ChkisReward() { calls.Add("ChkisReward()"); }
}

public class OnesCompanyRectangle
{
	internal static OnesCompanyRectangle s_Instance;
	public static OnesCompanyRectangle Instance { get { return s_Instance ?? (s_Instance = new OnesCompanyRectangle()); } }

	public readonly List<string> calls = new List<string>();
	public bool IsDisplay;			// 表示中 (when not, the game shows its own back rectangle)
	public GameObject sendObject;	// SetSendObject's target and message, which the rectangle sends when closed
	public string sendMethodName;

	public void Display() { calls.Add("Display()"); }

	public void SetSendObject(GameObject target, string methodName)
	{
		sendObject = target;
		sendMethodName = methodName;
		calls.Add("SetSendObject(" + (target == null ? "null" : target.name) + ", " + methodName + ")");
	}
}

public class TormeToRectangle
{
	internal static TormeToRectangle s_Instance;
	public static TormeToRectangle Instance { get { return s_Instance ?? (s_Instance = new TormeToRectangle()); } }

	public readonly List<string> calls = new List<string>();
	public bool IsDisplay;			// 表示中 (when not, the game shows its own back rectangle)
	public GameObject sendObject;	// SetSendObject's target and message, which the rectangle sends when closed
	public string sendMethodName;

	public void Display() { calls.Add("Display()"); }

	public void SetSendObject(GameObject target, string methodName)
	{
		sendObject = target;
		sendMethodName = methodName;
		calls.Add("SetSendObject(" + (target == null ? "null" : target.name) + ", " + methodName + ")");
	}
}

public class UnityAdsExample : MonoBehaviour
{
}

// Host side (tests): forgets every ad manager, so the next Instance starts with nothing loaded or shown.
public static class AdsStandIn
{
	public static void Reset()
	{
		AdMobInterstitialManager.s_Instance = null;
		AdmobRectangleManager.s_Instance = null;
		AdmobRewardManager.s_Instance = null;
		OnesCompanyRectangle.s_Instance = null;
		TormeToRectangle.s_Instance = null;
	}
}
