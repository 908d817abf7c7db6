/*
 * Serialized settings asset holding a base screen resolution, AdMob banner and interstitial unit
 * IDs for iPhone, iPad and Android, a coin amount, and a matching set of test IDs. Unity stores
 * the private [SerializeField] fields, and each public property reads or writes its field without
 * any checks. AppInfo loads it from Resources at Data/AppInfo and reads every value it uses from
 * there.
 */
using UnityEngine;

public class AppExcelData : BaseExcelData
{
	/// <summary>
	/// AppInfo divides the GUICamera target resolution by this, so a zero component gives an
	/// infinite scale.
	/// </summary>
	[SerializeField]private Vector2 _BaseResolution;
	public Vector2 BaseResolution{ get{ return _BaseResolution; } set{ _BaseResolution = value; }}

	[SerializeField]private string _iPhoneAdmobID;
	public string iPhoneAdmobID{ get{ return _iPhoneAdmobID; } set{ _iPhoneAdmobID = value; }}
	
	[SerializeField]private string _iPadAdmobID;
	public string iPadAdmobID{ get{ return _iPadAdmobID; } set{ _iPadAdmobID = value; }}

	[SerializeField]private string _AndroidAdmobID;
	/// <summary>
	/// AppInfo.getRectangleID passes this to AdmobRectangleManager together with the Android test
	/// ID.
	/// </summary>
	public string AndroidAdmobID{ get{ return _AndroidAdmobID; } set{ _AndroidAdmobID = value; }}

	[SerializeField]private string _iPhoneAdmobInterstitialID;
	public string iPhoneAdmobInterstitialID{ get{ return _iPhoneAdmobInterstitialID; } set{ _iPhoneAdmobInterstitialID = value; }}
	
	[SerializeField]private string _iPadAdmobInterstitialID;
	public string iPadAdmobInterstitialID{ get{ return _iPadAdmobInterstitialID; } set{ _iPadAdmobInterstitialID = value; }}
	
	[SerializeField]private string _AndroidAdmobInterstitialID;
	public string AndroidAdmobInterstitialID{ get{ return _AndroidAdmobInterstitialID; } set{ _AndroidAdmobInterstitialID = value; }}

	[SerializeField]private int _UpgradeGetCoin;
	public int UpgradeGetCoin{ get{ return _UpgradeGetCoin; } set{ _UpgradeGetCoin = value; }}

	// TEST
	[SerializeField]private string test_iPhoneAdmobID;
	/// <summary>
	/// Property names drop the underscore of their fields, so the serialized name stays
	/// test_iPhoneAdmobID.
	/// </summary>
	public string testiPhoneAdmobID{ get{ return test_iPhoneAdmobID; } set{ test_iPhoneAdmobID = value; }}

	[SerializeField]private string test_iPadAdmobID;
	public string testiPadAdmobID{ get{ return test_iPadAdmobID; } set{ test_iPadAdmobID = value; }}
	
	[SerializeField]private string test_AndroidAdmobID;
	public string testAndroidAdmobID{ get{ return test_AndroidAdmobID; } set{ test_AndroidAdmobID = value; }}

	[SerializeField]private string test_iPhoneAdmobInterstitialID;
	public string testiPhoneAdmobInterstitialID{ get{ return test_iPhoneAdmobInterstitialID; } set{ test_iPhoneAdmobInterstitialID = value; }}
	
	[SerializeField]private string test_iPadAdmobInterstitialID;
	public string testiPadAdmobInterstitialID{ get{ return test_iPadAdmobInterstitialID; } set{ test_iPadAdmobInterstitialID = value; }}
	
	[SerializeField]private string test_AndroidAdmobInterstitialID;
	/// <summary>
	/// AppInfo.getInterstitialID hands this to AdMobInterstitialManager.testAndroidAdmobID.
	/// </summary>
	public string testAndroidAdmobInterstitialID{ get{ return test_AndroidAdmobInterstitialID; } set{ test_AndroidAdmobInterstitialID = value; }}
}
