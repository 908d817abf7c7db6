/*
 * Rotates a row of in-game ad banners through a looping list and opens the matching link when a
 * banner is pressed. Change reads the index saved in GameManager, fills each banner with a
 * consecutive, language-suffixed sprite, then moves the saved index past the banners just shown
 * and saves it. The press handlers undo that advance to find which entry a banner shows, open its
 * Japanese or English URL from the serialized Android table and log the entry's name to Google
 * Analytics.
 */
using UnityEngine;

public class OwnCompanyAdsCirculation : MonoBehaviour
{
    [SerializeField]
    tk2dSprite[] ads;
    [System.Serializable]
    public struct URLNameLocalize
    {
        [Header("日本語版")]
        public string Url_jp;
        [Header("英語版")]
        public string Url_en;
    }

    [System.Serializable]
    public struct URLNameTable
    {
        [SerializeField]
        [Header("名前")]
        public string name;
        [Header("URL")]
        public URLNameLocalize URLName;
    }

    [System.Serializable]
    public struct URLNameTable_Num
    {
        [SerializeField]
        [Header("名前")]
        public string name;
        [Header("広告の番号")]
        public int AdNum;
        [Header("ローカライズするかどうか")]
        public bool isLocalize; // ローカライズするか
        [Header("URL")]
        public URLNameLocalize URLName;
    }

	[SerializeField]
	[Header("広告の最大数")]
	int totalAdsCount = 16;

	[SerializeField]
	[Header("広告の最大数(ios)")]
	int totalAdsCount_ios = 16;

    [SerializeField]
    [Header("広告のURL(Android)")]
    URLNameTable[] m_URLNameTable_Android;
    [SerializeField]
    [Header("広告のURL(ios)")]
    URLNameTable[] m_URLNameTable_ios;

    [SerializeField]
    [Header("広告の画像の名前(Android)")]
    string[] m_SpriteName_Android;
    [SerializeField]
    [Header("広告の画像の名前(ios)")]
    string[] m_SpriteName_ios;

    static readonly string[] adAnalyticsName = {
		"FlyFishingII",
		"BassFishing3D",
		"BassFishing3DII",
		"MoreGames"
	};
	static readonly string[] adSpriteName = {
		"ad18",
		"ad00",
		"ad17",
		"moregames",
	};

	int nextDisplayAdsIndex;
    bool amazonFlag;

    public void Change()
    {
        // アップグレードを購入済みの場合
        if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
        {
            // Banners are hidden once the upgrade is bought, but the sprites are still assigned
            // and the saved index still advances below.
            for (int i = 0; i < ads.Length; i++)
            {
                ads[i].gameObject.SetActive(false);
            }
        }

        // The index must be read before the sprites are set and advanced only afterwards, because
        // PressAdButton subtracts ads.Length from the saved value to get back to what is on
        // screen.
        nextDisplayAdsIndex = Singleton<GameManager>.Instance.NextDisplayOwnCompanyAdIndex;
        SetAdsSprites();
        CirculateAdsIndex();
    }

    // 広告の切り替え
	void CirculateAdsIndex()
    {
        // Moves the start index past every banner shown and wraps it, e.g. index 14 with 2 banners
        // and 16 ads gives (14+2)%16 = 0.
        nextDisplayAdsIndex = (nextDisplayAdsIndex + ads.Length) % totalAdsCount;
        Singleton<GameManager>.Instance.NextDisplayOwnCompanyAdIndex = nextDisplayAdsIndex;
        Singleton<GameManager>.Instance.Save();
    }

    // 広告画像名を作る
	string MakeAdsSpriteNameRuntimePlatform(int adsIndex)
    {
        string locale = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "_jp" : "_en";
        string adsSpriteName = string.Empty;
        // Names always come from m_SpriteName_Android, with "_jp" appended for Japanese and "_en"
        // otherwise, so both sprite variants must exist and adsIndex must be inside the array.
        adsSpriteName = m_SpriteName_Android[adsIndex] + locale;
        return adsSpriteName;
    }

    // 広告画像名を作る
	string MakeAdsSpriteName(int adsIndex)
    {
        string locale = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "_jp" : "_en";
        string[] SpriteNames = adSpriteName;
        string adsSpriteName = SpriteNames[adsIndex] + locale;
        return adsSpriteName;
    }

    // 広告画像をセットする
    void SetAdsSprites()
    {
        for (int i = 0; i < ads.Length; i++)
        {
            // Banner i shows the entry i places after the start, wrapping, e.g. start 15 with 16
            // ads puts entry 0 on banner 1.
            ads[i].SetSprite(MakeAdsSpriteNameRuntimePlatform((nextDisplayAdsIndex + i) % totalAdsCount));
        }
    }

    // ボタンを押したら広告に飛ぶ
    public void PressAdButton0() {
        PressAdButton(0);
    }

    public void PressAdButton1() {
        PressAdButton(1);
    }

    void PressAdButton(int num)
    {
        string[] linkAdUrl = { "fly2/gp", "apps/android_bass_", "apps/android_bass3_", "apps/gp" };
        linkAdUrl[linkAdUrl.Length - 1] = SystemInfo.deviceModel.Contains("iPad") ? "apps/ipad" : linkAdUrl[linkAdUrl.Length - 1];
        linkAdUrl[linkAdUrl.Length - 1] = amazonFlag ? "apps/amazon" : linkAdUrl[linkAdUrl.Length - 1];
        // Recovers the entry shown on banner num from the already advanced index. Adding
        // totalAdsCount keeps the sum non-negative while ads.Length is at most totalAdsCount, e.g.
        // saved 0, 2 banners, num 0 gives (16+0-2)%16 = 14.
        int linkAdIndex = (totalAdsCount + Singleton<GameManager>.Instance.NextDisplayOwnCompanyAdIndex + (num - ads.Length)) % totalAdsCount;
        OwnCompanyAdsCirculation.URLNameTable m_URLNameTable;
        string localUrl = "http://www.raldatia.jp/";
        // linkAdIndex must be a valid index into m_URLNameTable_Android, so that table needs at
        // least totalAdsCount entries.
        m_URLNameTable = m_URLNameTable_Android[linkAdIndex];
        localUrl += linkAdIndex < linkAdUrl.Length ? linkAdUrl[linkAdIndex] : string.Empty;
        if (linkAdIndex == linkAdUrl.Length - 1) {
            switch (LanguageManager.Instance.inLanguage)
            {
                case SystemLanguage.Japanese:
                    localUrl += "_jp";
                    break;
                default:
                    break;
            }
            localUrl += ".html";
        }
        else if (linkAdIndex < adAnalyticsName.Length && adAnalyticsName[linkAdIndex] == "FlyFishingII")
        {
            switch (LanguageManager.Instance.inLanguage)
            {
                case SystemLanguage.Japanese:
                    localUrl += "-jp";
                    break;
                default:
                    break;
            }
            localUrl += ".html";
        }
        else {
            switch (LanguageManager.Instance.inLanguage)
            {
                case SystemLanguage.Japanese:
                    localUrl += "jp";
                    break;
                default:
                    localUrl += "en";
                    break;
            }
            localUrl += ".html";
        }
        // The opened address is the table entry's Url_jp when the language is Japanese and Url_en
        // in every other case.
        Application.OpenURL(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? m_URLNameTable.URLName.Url_jp : m_URLNameTable.URLName.Url_en);
        GoogleAnalyticsV3.instance.LogEvent("PushBanner", m_URLNameTable.name, "Label", 0);
    }
}
