/*
 * Shows a rewarded-ad button each frame only while an ad is loaded and the display window is
 * active, plays the ad on request, and grants a random item through GetRewardItem. That method
 * picks one of ten items, loads its localised name from Resources, sets the icon, adds one to the
 * player's stock, saves and opens the reward window.
 */
using UnityEngine;
using System;
using System.Collections.ObjectModel;
using UnityEngine.UI;

public class RewardItemGUI : MonoBehaviour 
{
    //ローカル定数
	//アイコンの画像名の共通部分
	private const string IconName = "item_icon";
    //アイテム名のローカライズファイルのパス
	private readonly ReadOnlyCollection<string> LanguageName = Array.AsReadOnly(new string[] { "Text/jp/common/item_name_", "Text/en/common/item_name_" });

    //外部属性：リワードのボタン
    [SerializeField]
    [Header("リワードのボタン")]
    private tk2dSprite m_RewardButton;
    
    //外部属性：リワードのウインドウ
    [SerializeField]
    [Header("リワードのウインドウ")]
    private GameObject m_RewardWindow;

    //外部属性：アイテムアイコン
    [SerializeField]
    [Header("アイテムアイコン")]
    private tk2dSprite m_ItemIcon;

    //外部属性：アイテムの名前
    [SerializeField]
    [Header("アイテムの名前")]
    private Text m_ItemName;

    //外部属性：ダイアログのウインドウ
    [SerializeField]
    [Header("表示するウインドウ")]
    private GameObject m_DisplayWindow;
     
	// Use this for initialization
	void Awake () 
    {
	}

	void OnEnable ()
	{
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Re-evaluated every frame so the button follows ad loading and window visibility.
        DisplayButton();
	}
	
    //リワード広告を押した時に呼ぶ
	void OnRewardAdsMove()
    {
		if (AdmobRewardManager.Instance.IsLode) 
		{
			AdmobRewardManager.Instance.Show();
		}
	}
	
    //閉じるボタンを押したらウインドウを消す
	private void CloseWindow()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_RewardWindow.SetActive(false);
		DisplayButton();
	}
	
    //リワード獲得のアイテムを決める（10種類）
	public void GetRewardItem()
	{
		// Seeds from milliseconds since midnight: 13:05:07.250 gives 47107250. Range with int
		// bounds excludes the maximum, so index is 0 to 9.
		UnityEngine.Random.InitState(DateTime.Now.Hour * 60 * 60 * 1000 + DateTime.Now.Minute * 60 * 1000 + DateTime.Now.Second * 1000 + DateTime.Now.Millisecond);
		int index = UnityEngine.Random.Range(0, 10);
		if (index == 10) 
		{
			index = 9;
		}
		// Any language other than Japanese uses the English path; index 3 in Japanese loads
		// "Text/jp/common/item_name_03" and sets the sprite "item_icon03".
		string filePath = LanguageName[LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? 0 : 1] + index.ToString("D2");
		TextAsset text = Resources.Load(filePath) as TextAsset;
		m_ItemName.text = text.text;
		m_ItemIcon.SetSprite(IconName + index.ToString("D2"));
		Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(index, 1);
		Singleton<GameManager>.Instance.Save();
		m_RewardWindow.SetActive(true);
	}
	
    //リワードのボタンを表示するかどうか
	public void DisplayButton()
	{
		// If m_RewardButton is unset, neither branch changes anything.
		if (AdmobRewardManager.Instance.IsLode && m_RewardButton && m_DisplayWindow.activeInHierarchy) 
		{
			m_RewardButton.gameObject.SetActive(true);
		}
		else if (m_RewardButton) 
		{
			m_RewardButton.gameObject.SetActive(false);
		}
	}
}
