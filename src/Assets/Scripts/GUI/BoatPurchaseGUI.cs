/*
 * Drives the boat shop list of six rows. Each row shows a price with a coin icon and one of four
 * controls: the equipped marker, the equip button, the test-drive button or the purchase button,
 * chosen from the boats the player owns and has equipped. BoatPurchaseGUIUpdate rebuilds that
 * state; it runs on enable, after equipping, and from BoatPurchaseDialogGUI after a purchase. A
 * test drive only swaps boat textures and reveals that row's purchase button, which opens the
 * shared purchase dialog for that boat number. On enable the list scrolls to a saved position or
 * to the equipped boat's row.
 */
using UnityEngine;
using UnityEngine.UI;

/*-------------------------------------
 * BoatPurchaseGUI
 * ボートを購入する為の画面
 */

public class BoatPurchaseGUI : MonoBehaviour
{
	[SerializeField] ShopInfoTbl		m_ShopInfoTbl;								//ショップ情報テーブル
	[SerializeField] Text[]				m_BoatPriceText;							//ボートの値段
    [SerializeField] GameObject[]		m_CoinIcon;									//ボートのコインアイコン
    [SerializeField] BoatPurchaseDialogGUI m_PurchaseDialogGUI;						//ボート購入時に出るダイアログ
	[SerializeField] GameObject			m_PurchaseEndDialogGUI;						//ボートを購入したら出る演出
	/// <summary>
	/// These button and image arrays are indexed by boat number, and the loops below assume six
	/// entries in each.
	/// </summary>
	[SerializeField] GameObject[]		m_PlayerEquip		= new GameObject[6];	//ボート画面専用のプレイヤー
	[SerializeField] GameObject[]		m_EquipButton		= new GameObject[6];	//装備中ボタン
	[SerializeField] GameObject[]		m_TestDriveButton	= new GameObject[6];	//試乗ボタン
	[SerializeField] GameObject[]		m_PurchaseButton	= new GameObject[6];	//購入ボタン
	[SerializeField] Texture[]			m_PurchaseButtonTexture;					//購入ボタンのテクスチャ
	[SerializeField] Texture[]			m_TestDriveTexture;							//試乗ボタンのテクスチャ
	[SerializeField] Texture[]			m_EquipTexture;								//装備中ボタンのテクスチャ
	[SerializeField] Texture[]			m_PlayerEquipTexture;						//プレイヤー用装備中ボタンのテクスチャ
	[SerializeField] RawImage[]			m_PurchaseButtonRawImage = new RawImage[6];	//購入ボタンのRawImage
	[SerializeField] RawImage[]			m_TestDriveRawImage = new RawImage[6];		//試乗ボタンのRawImage
	[SerializeField] RawImage[]			m_EquipRawImage		= new RawImage[6];		//装備中ボタンのRawImage
	[SerializeField] RawImage[]			m_PlayerEquipRawImage= new RawImage[6];		//プレイヤー用装備中ボタンのRawImage
	/// <summary>
	/// Its local Y sets the list's initial scroll offset in OnEnable.
	/// </summary>
	[SerializeField] RectTransform		m_Content;										//初期表示座標を変更する為のコンテント
	/// <summary>
	/// ボートの値段をセットする
	/// </summary>
	void Awake()
	{
		// Price texts follow boat number order, so boatPrice needs at least as many entries as
		// m_BoatPriceText.
		for( int i = 0; i < m_BoatPriceText.Length; i++ )
		{
			m_BoatPriceText[i].text = m_ShopInfoTbl.getShopInfo().boatPrice[i].ToString();
		}
	}
	/// <summary>
	/// ボート購入画面を開いたとき
	/// </summary>
	void OnEnable()
	{
		BoatPurchaseGUIUpdate();			//各ボタンの更新を行う

		// Ratio of the screen height to the reference height. It sizes the 174-unit row step used
		// below.
		float scale = Screen.height / Bass3Define.OriginalHeight;

		//どこからボート購入画面開いたか調べる
		int parentTabNum = 0;
		float posY = 0;
		// The two conditions are complements, so exactly one branch runs. The shop's current tab
		// or the settings view number picks which saved scroll position is read.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop)
		{
			//ショップから開いた場合
			parentTabNum = Singleton<ShopGUIManager>.Instance.CurrentShopIndex;
			posY = Singleton<GameManager>.Instance.GetShopScrollBarPosY(parentTabNum);
		}
		else if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Shop)
		{
			//設定から開いた場合
			parentTabNum = Singleton<GameManager>.Instance.SettingViewNum;
			posY = Singleton<GameManager>.Instance.GetSettingScrollBarPosY(parentTabNum);
		}
		// A negative saved position counts as none, and the list scrolls to the equipped boat's
		// row instead. For example, scale 1 with equipped boat 2 gives Y 348. Boat05 uses the same
		// offset as boat 4.
		if(posY < 0)
		{
			if(Singleton<GameManager>.Instance.PlayerData.getEquipBoat() == BoatManager.BoatType.Boat05)
			{
				m_Content.SetLocalPositionY(174f*scale*4f);
			}
			else
			{
				m_Content.SetLocalPositionY(174f*scale*(int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat());
			}
		}
		else
		{
			m_Content.SetLocalPositionY(posY);
		}
	}
	void Update()
	{
	}
	/// <summary>
	/// ボタンの更新処理
	/// </summary>
	public void BoatPurchaseGUIUpdate()
	{
		//まず全てのボタンを非表示にする
		for( int i = 0; i < 6; i++ )
		{
			// Every kind of button is hidden first, so each row ends up with only the one chosen
			// below. The equipped boat takes precedence over ownership, an unowned boat gets its
			// price and a test-drive button, and an owned one gets an equip button. The purchase
			// button is never turned on here, only in PressedTestdriveButton.
			SetActivePlayerEquip(i, false);
			SetActiveEquipButton(i, false);
			SetActiveTestDriveButton(i, false);
			SetActivePurchaseButton(i, false);
		}
		//所持しているかと装備しているか正誤判定をする
		for( int i = 0; i < 6; i++ )
		{
			//装備しているボートならば問答無用で「装備中」にする
			if((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat() == i )
			{
				//コインのアイコンを非表示にする
				SetActiveCoinGUI(i, false);
				//装備中ボタン
				SetActivePlayerEquip(i, true);
			}
			//所持していなければ
			else if( !Singleton<GameManager>.Instance.PlayerData.getBoatPurchased((BoatManager.BoatType)i) )
			{
				//コインアイコン
				SetActiveCoinGUI(i, true);
				//試乗ボタンを表示する
				SetActiveTestDriveButton(i, true);
			}
			else if( Singleton<GameManager>.Instance.PlayerData.getBoatPurchased((BoatManager.BoatType)i) )
			{
				//所持しているボートは値段を非表示にする
				SetActiveCoinGUI(i, false);
				//装備ボタンを表示する
				SetActiveEquipButton(i, true);
			}
			//言語設定が日本語ならば
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				//日本語
				m_PurchaseButtonRawImage[i].texture = m_PurchaseButtonTexture[Bass3Define.Jp_Texture_Index];
				m_TestDriveRawImage[i].texture = m_TestDriveTexture[Bass3Define.Jp_Texture_Index];
				m_EquipRawImage[i].texture = m_EquipTexture[Bass3Define.Jp_Texture_Index];
				m_PlayerEquipRawImage[i].texture = m_PlayerEquipTexture[Bass3Define.Jp_Texture_Index];
			}
			else
			{
				//それ以外はすべて英語
				m_PurchaseButtonRawImage[i].texture = m_PurchaseButtonTexture[Bass3Define.En_Texture_Index];
				// Every language other than Japanese uses the English texture slot.
				m_TestDriveRawImage[i].texture = m_TestDriveTexture[Bass3Define.En_Texture_Index];
				m_EquipRawImage[i].texture = m_EquipTexture[Bass3Define.En_Texture_Index];
				m_PlayerEquipRawImage[i].texture = m_PlayerEquipTexture[Bass3Define.En_Texture_Index];
			}
		}
	}

	#region "ボタンの表示非表示のセット等 "
    /// <summary>
    /// ボートのコインアイコンの表示非表示
    /// </summary>
    /// <param name="index">ボートの番号</param>
    /// <param name="isActive">表示非表示</param>
	void SetActiveCoinGUI( int index, bool isActive )
	{
		// The coin icon and the price text are always shown or hidden together.
		m_CoinIcon[index].SetActive(isActive);				//アイコン
		m_BoatPriceText[index].gameObject.SetActive(isActive);//値段
	}
    /// <summary>
    /// 試乗ボタンを押されたときの処理
    /// </summary>
    /// <param name="index">ボートの番号</param>
	public void PressedTestdriveButton( int index )
	{
        //まず全部の試乗ボタンを表示する
        for (int i = 0; i < 6; i++ )
		{
            // Only rows whose purchase button is showing go back to a test-drive button. That can
            // be at most the previously test-driven row, so only one purchase button is visible at
            // a time.
            if(m_PurchaseButton[i].activeSelf)
            {
                SetActiveTestDriveButton(i, true);
                SetActivePurchaseButton(i, false);
            }
		}
        //押したボタンに対する処理
        SetActivePurchaseButton(index, true);       //購入ボタンを表示
        SetActiveTestDriveButton(index, false);     //試乗ボタンを非表示

        //プレイヤーのボートを試乗用のボートにする
        Singleton<BoatManager>.Instance.setBoatTextureChange((BoatManager.BoatType)index);
		//NPCが使用しているボートも試乗用のボートにする
		if(Singleton<NPCManager>.IsAlive) {
			// A test drive only changes textures for the player's boat and NPC slot 0. The
			// equipped boat in PlayerData is left as it was, and nothing is saved here.
			Singleton<NPCManager>.Instance.setBoatTextureChange(0,(BoatManager.BoatType)index);
		}
	}
    /// <summary>
    /// 購入ボタンを押したかのセット
    /// </summary>
    /// <param name="index">ボートの番号</param>
	public void PressedPurchaseButton(int index)
	{
        //ボート購入時に出るダイアログ
        m_PurchaseDialogGUI.SettingDialogGUI(index);
        // The dialog is filled in before it is activated, so its stored boat number matches the
        // row that was pressed.
        m_PurchaseDialogGUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// 装備ボタンを押されたときの処理
    /// </summary>
    /// <param name="index">ボートの番号</param>
	public void PressedEquipButton(int index)
	{
        //プレイヤーが装備しているボートを変更する
        Singleton<GameManager>.Instance.PlayerData.setEquipBoat((BoatManager.BoatType)index);
        // Unlike a test drive, this writes the equipped boat to PlayerData, then refreshes the
        // rows and saves.
        Singleton<BoatManager>.Instance.setBoatTextureChange((BoatManager.BoatType)index);
		//NPCが使用しているボートも装備したボートに変更する
		if(Singleton<NPCManager>.IsAlive) {
			Singleton<NPCManager>.Instance.setBoatTextureChange(0,(BoatManager.BoatType)index);
		}
		//画面表示のためにボート購入画面の各ボタンの更新処理を行う
		BoatPurchaseGUIUpdate();
		//セーブする
		Singleton<GameManager>.Instance.Save();
    }

    /// <summary>
    /// ボートを購入したら出る演出を閉じる
    /// </summary>
	void CloseBoatPurchaseEndDialog()
	{
		m_PurchaseEndDialogGUI.SetActive(false);
	}
	//装備中ボタン
	void SetActivePlayerEquip(int index, bool isActive)
	{
		m_PlayerEquip[index].SetActive(isActive);		//アイコン
	}

	/// <summary>
	/// 装備ボタンを表示状態をセットする
	/// </summary>
	void SetActiveEquipButton( int index, bool isActive )
	{
		m_EquipButton[index].SetActive(isActive);		//装備ボタン
	}
	/// <summary>
	/// 試乗ボタンを表示状態をセットする
	/// </summary>
	void SetActiveTestDriveButton( int index, bool isActive )
	{
		m_TestDriveButton[index].SetActive(isActive);	//試乗ボタン
	}
	/// <summary>
	/// 購入ボタンを表示状態をセットする
	/// </summary>
	void SetActivePurchaseButton( int index, bool isActive )
	{
		m_PurchaseButton[index].SetActive(isActive);	//購入ボタン
	}
	#endregion
}
