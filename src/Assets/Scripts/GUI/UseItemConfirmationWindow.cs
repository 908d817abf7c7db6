using UnityEngine;

	public class UseItemConfirmationWindow : MonoBehaviour 
	{
		[SerializeField] private AutoTextSetter	 m_ItemName;	//アイテムの名前
		[SerializeField] private AutoTextSetter	 m_ItemDescription;	//アイテムの説明
		[SerializeField] private UnityEngine.UI.Text	 m_PossessionNum;	//アイテムの所持数
		[SerializeField] private tk2dSprite	 m_ItemIcon;	//アイテムアイコン
		[SerializeField] private tk2dSprite m_UseButton;
		
		private int mCurrentItemIndex;

		// Use this for initialization
		void Start () 
		{
		}
		
		// Update is called once per frame
		void Update () 
		{
		}
		
		
		/// <summary>
		/// Raises the enable event.
		/// </summary>
		void OnEnable() {
		
		}
		/// <summary>
		/// Opens the use item window.
		/// </summary>
		public void OpneUseItemWindow(int itemIndex , int fishIndex = -1)
		{
			//起動
			gameObject.transform.gameObject.SetActive(true);

			// fishIndex -1 means a plain item. Only fish change the icon, so items keep whatever
			// sprite the icon already had. D2 pads, so 3 gives "fish_icon_03".
			if(fishIndex != -1)
			{
				m_ItemIcon.SetSprite ("fish_icon_" + fishIndex.ToString("D2"));
			}
			if(fishIndex != -1)
			{
				m_ItemName.setTextFileName ("common/fish_name_" + fishIndex.ToString ("D2"), 0);
			}
			else
			{
				m_ItemName.setTextFileName ("common/item_name_" + itemIndex.ToString ("D2"), 0);
			}
			// The description always comes from itemIndex, even for fish.
			m_ItemDescription.setTextFileName ("common/item_description_" + itemIndex.ToString ("D2"), 0);

			//選択したアイテムインデックス番号を格納
			mCurrentItemIndex = itemIndex;
		}

		/// <summary>
		/// 使用ボタンを押した時
		/// </summary>
		public void PressUseItemButton()
		{
			//ゲーム再開
			Singleton<GameManager>.Instance.NpcPauseFlag = true;
			// IsTimeTimer lets ItemManager count item timers down again.
			Singleton<StageFlow>.Instance.IsTimeTimer = true;

			gameObject.transform.gameObject.SetActive(false);
		}


		/// <summary>
		/// 閉じるボタンを押した時
		/// </summary>
		public void CloseItemUseWindow()
		{
			//ゲーム再開
			Singleton<GameManager>.Instance.NpcPauseFlag = true;
			Singleton<StageFlow>.Instance.IsTimeTimer = true;

			gameObject.transform.gameObject.SetActive(false);
		}
	}
