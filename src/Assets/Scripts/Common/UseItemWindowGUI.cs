/*
 * Shows a use window for one item and carries out its use. OpneUseItemWindow activates the window,
 * fills the held count, icon, name and description from the item index, and stores that index in
 * mCurrentItemIndex. PressUseItemButton reads that stored index to take one item from the player,
 * log an analytics event, run extra steps for items 5 and 9, switch on the item's flag, close the
 * window and save. So a window must be opened before its use button is pressed. Using and closing
 * both set the NPC pause flag and the time timer flag before hiding the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseItemWindowGUI : MonoBehaviour {
	[SerializeField]
	private AutoTextSetter	m_ItemName;//アイテム名の文字列コンポーネント
	[SerializeField]
	private AutoTextSetter	m_ItemDescription;//「アイテム説明
	[SerializeField]
	private Text			m_PossessionNum;//アイテム所持数
	[SerializeField]
	private	tk2dSprite 		m_ItemIcon;//アイテムのアイコン
	[SerializeField]
	private tk2dSprite		m_UseButton;//つかうボタン

	/// <summary>
	/// Written by OpneUseItemWindow and read by PressUseItemButton; it stays 0 until a window is
	/// opened.
	/// </summary>
	private	int			mCurrentItemIndex;//現在表示されているアイテムのインデックス

	//開始時に呼ばれる
	void Start () {

	}
	
	//更新
	void Update () {
	
	}

	void OnEnable(){
		// Every language other than Japanese gets the English button sprite.
		if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese){
			m_UseButton.SetSprite ("button_use_jp");
		}else{
			m_UseButton.SetSprite ("button_use_en");
		}
	}
	
	/*
	//アイテム使用ウィンドウを開く
	*/
	public void OpneUseItemWindow(int itemIndex){
		this.transform.gameObject.SetActive (true);
		// The count is shown after a "×" sign, so holding 3 shows "×3".
		m_PossessionNum.text = "×" + Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(itemIndex); //アイテムの所持数を表示
		// The "D2" format pads the index to two digits, so index 5 gives the sprite "item_icon05".
		m_ItemIcon.SetSprite ("item_icon" + itemIndex.ToString ("D2"));//アイテムのアイコン画像を表示
		
		m_ItemName.setTextFileName("common/item_name_" + itemIndex.ToString("D2"),0);
		// Item 9's description file name gets an extra suffix chosen by game status, one for
		// FreeFishing and another for every other status; the other items use the plain padded
		// name.
		if (itemIndex == 9) {
			string textFileName = string.Empty;
			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {//フリーモードなら
				textFileName = Bass3Define.TextFileName_60;
			} else {
				textFileName = Bass3Define.TextFileName_30;
			}
			m_ItemDescription.setTextFileName ("common/item_description_" + itemIndex.ToString ("D2") + 
			                                   textFileName, 0);
		} else {
			m_ItemDescription.setTextFileName ("common/item_description_" + itemIndex.ToString ("D2"), 0);
		}
		mCurrentItemIndex = itemIndex;
	}
	/*
	 //つかうボタンを押した
	*/
	public void PressUseItemButton(){
		// One item is taken from the stock first, before logging, flags or saving.
		Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum (mCurrentItemIndex, -1);//アイテムを使用したので、所持数を−１する。
		
		// 分析
		switch (mCurrentItemIndex) {
		case 0:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Appeal Up","Label",0);
			break;
		case 1:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Wide Appeal","Label",0);
			break;
		case 2:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Target","Label",0);
			break;
		case 3:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Wide Sonar","Label",0);
			break;
		case 4:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Hi Spec Sonar","Label",0);
			break;
		case 5:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Hi Spec Map","Label",0);
			break;
		case 6:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Professional Rod","Label",0);
			break;
		case 7:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Power Reel","Label",0);
			break;
		case 8:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Strong Hook","Label",0);
			break;
		case 9:
			GoogleAnalyticsV3.instance.LogEvent ("USED ITEM","Time Extend","Label",0);
			break;
		}
		
		//大物サーチャーなら、ターゲットが設定しなおされるので、サーチャーをリセット、初期化する。
		if (mCurrentItemIndex == 5) {
			Singleton<ItemManager>.Instance.ResetBigBassSearcher();
		}
		if (mCurrentItemIndex == 9) {
			// Item 9 also runs the reward manager's check.
			AdmobRewardManager.Instance.ChkisReward();
		}
	//ゲームフローに現在使用しているアイテムのエフェクトをオンにさせる
	Singleton<ItemManager>.Instance.FlagOn (Bass3Define.ItemFlags [mCurrentItemIndex]);
	// These three steps match CloseItemUseWindow, so using an item closes the window the same way.
	Singleton<GameManager>.Instance.NpcPauseFlag = true;
	Singleton<StageFlow>.Instance.IsTimeTimer = true;
	this.transform.gameObject.SetActive (false);

	// The save runs after the count was lowered, so the used item stays spent.
	Singleton<GameManager>.Instance.SetCloudData_SaveConnect ();		// アイテム消費してセーブ
}
/*
 //閉じるボタンを押した
*/
public void CloseItemUseWindow(){
	// Closing sets the same flags as using but spends no item.
	Singleton<GameManager>.Instance.NpcPauseFlag = true;
	Singleton<StageFlow>.Instance.IsTimeTimer = true;
	this.transform.gameObject.SetActive (false);
}
}
