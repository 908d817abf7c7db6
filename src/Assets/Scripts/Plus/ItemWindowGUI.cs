/*
 * Keeps an item window's slots in step with the item manager's state. OnEnable and Update both
 * refresh the possession counts from player data and redraw each slot. A slot whose flag is set
 * gets the in-use frame, its timer, background and black frame; any other slot gets the plain
 * frame and its count. Slot i is tied to Bass3Define.ItemFlags[i] and to ItemManager.ItemName cast
 * from i, so the inspector arrays must follow that same order. CloseItemWindow hides the window,
 * shows the close icons again and re-enables the virtual pad.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemWindowGUI : MonoBehaviour {
    // 名前と所持数
    [SerializeField]
    private UnityEngine.UI.Text[] m_PossessionNumText;

    // アイテム枠
    [SerializeField]
    private tk2dSprite[] m_IconFrame;

    // 数
    [SerializeField]
    private GameObject[] m_ItemNum;
    // アイテムウインドウを閉じたとき表示する
    [SerializeField]
    private GameObject[] m_CloseShowIcon;

    // 背景画像
    [SerializeField]
    private GameObject[] m_BackIcon;

    // アピールブースター
    [SerializeField]
    private tk2dSprite m_AppealBoosterIcon;
    // 大物ブースト
    [SerializeField]
    private tk2dSprite m_BigFishIcon;
    // 大物ブースト下地
    [SerializeField]
    private tk2dSprite m_ArrowIcon;

    /// <summary>
    /// Fish name labels for the booster slots; IconFrameUpdate hides them whenever slot 0 or slot 5
    /// is not in use.
    /// </summary>
    [SerializeField]
    private AutoTextSetter m_AppealBoosterFishName;
    [SerializeField]
    private AutoTextSetter m_BigFishFishName;

    // 残り時間
    [SerializeField]
    private UnityEngine.UI.Text[] m_WideSonarTimer;

    /// <summary>
    /// Each timer array is indexed by TimerType: TimerItemUpdate writes text only to the Min entry
    /// but shows or hides every entry together.
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Text[] m_FishDiscriminationTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_BigBassSearcherTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_AppealBoosterTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_RangeUpBoosterTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_TargetCameraTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_ProfessionalRodTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_HighPowerReelTimer;

    [SerializeField]
    private UnityEngine.UI.Text[] m_StrongHookTimer;

    // 時間切れアイテムの時に表示する黒枠
    [SerializeField]
    private UnityEngine.GameObject[] m_TimeBlackItem;

    /// <summary>
    /// Extension slot widgets, set only in OnEnable from the game status, so a status change while
    /// the window is open is not picked up.
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Text mExtensionItemNum;
    [SerializeField]
    private UnityEngine.GameObject mExtensionItemIcon;
    [SerializeField]
    private UnityEngine.BoxCollider mExtensionItemBoxCollider;

    private void OnEnable()
    {
        ItemPossessionNumUpdate();

        // In a tournament the count turns white, the icon shows and the collider is off, so the
        // slot gets no collider hits; otherwise the count is yellow, the icon is hidden and the
        // collider is on.
        if(GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            mExtensionItemNum.color = Color.white;
            mExtensionItemIcon.SetActive(true);
            mExtensionItemBoxCollider.enabled = false;
        }
        else
        {
            mExtensionItemNum.color = Color.yellow;
            mExtensionItemIcon.SetActive(false);
            mExtensionItemBoxCollider.enabled = true;
        }

        IconFrameUpdate();
    }

    /// <summary>
    /// Runs every frame while the window is active, so counts and frames follow ItemManager as
    /// timers run; the tournament settings from OnEnable are not applied again here.
    /// </summary>
    private void Update()
    {
        ItemPossessionNumUpdate();

        IconFrameUpdate();
    }

    // アイテム枠の更新
    private void IconFrameUpdate()
    {
        // The bound is m_IconFrame.Length, so m_ItemNum, Bass3Define.ItemFlags and the arrays
        // TimerItemUpdate indexes by slot need at least that many entries.
        for (int i = 0; i < m_IconFrame.Length; i++)
        {
            // もしフラグがたっていたら
            if (ItemManager.Instance.FlagCheck(Bass3Define.ItemFlags[i]))
            {
                // Only the in-use frame has a language version: Japanese selects the "_jp" sprite,
                // every other language the "_en" one.
                if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
                {
                    m_IconFrame[i].SetSprite("button_item_c_jp");
                }
                else
                {
                    m_IconFrame[i].SetSprite("button_item_c_en");
                }
                // The count is hidden while the item is running; the timer shows in its place.
                m_ItemNum[i].SetActive(false);

                // 現在使用中の時の時刻
                TimerItemUpdate(i, true);
            }
            else
            {
                
                
                 // Idle slot: plain frame, count visible, and the timer, background and black
                 // frame are hidden by the call below with false.
                 m_IconFrame[i].SetSprite("button_item_a");
                 m_ItemNum[i].SetActive(true);

                 // Slots 0 and 5 go back to their default icon sprite at unit scale with the fish
                 // name hidden; slot 0 also hides the arrow.
                 if (i == 0)
                 {
                     m_ArrowIcon.gameObject.SetActive(false);
                     m_AppealBoosterIcon.SetSprite("item_icon00");
                     m_AppealBoosterIcon.gameObject.transform.localScale = new Vector3(1, 1, 1);
                     m_AppealBoosterFishName.gameObject.SetActive(false);
                 }
                 if (i == 5)
                 {
                     m_BigFishIcon.SetSprite("item_icon05");
                     m_BigFishIcon.gameObject.transform.localScale = new Vector3(1, 1, 1);
                     m_BigFishFishName.gameObject.SetActive(false);
                 }
                TimerItemUpdate(i, false);

            }

            // Runs for every slot whatever its state: a frame's BoxCollider, if it has one, is
            // switched off on each pass, so the frames themselves take no collider hits.
            BoxCollider collider = m_IconFrame[i].gameObject.GetComponent<BoxCollider>();
            if (collider)
            {
                collider.enabled = false;
            }
        }

    }


    /// <summary>
    /// Casts the slot index to ItemName and handles that item's widgets. An index with no matching
    /// case changes nothing.
    /// </summary>
    private void TimerItemUpdate(int index, bool isActive)
    {
        var type = (ItemManager.ItemName)index;
        switch (type)
        {
            case ItemManager.ItemName.Item00://アピールブースター
                // The remaining time is cut to a whole number and padded to at least two digits,
                // e.g. 7.9 becomes "07" and 123.4 becomes "123".
                m_AppealBoosterTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.AppealBoosterTimer).ToString("D2");
                for (int i = 0; i < m_AppealBoosterTimer.Length; i++)
                {
                    m_AppealBoosterTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;
            case ItemManager.ItemName.Item01://レンジアップブースター
                m_RangeUpBoosterTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.RangeUpBoosterTimer).ToString("D2");
                for (int i = 0; i < m_RangeUpBoosterTimer.Length; i++)
                {
                    m_RangeUpBoosterTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;
            case ItemManager.ItemName.Item02://ターゲットカメラ
                m_TargetCameraTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.TargetCameraTimer).ToString("D2");
                for (int i = 0; i < m_TargetCameraTimer.Length; i++)
                {
                    m_TargetCameraTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;
            case ItemManager.ItemName.Item03://広域ソナー
                m_WideSonarTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.WideSonarTimer).ToString("D2");
                for (int i = 0; i < m_WideSonarTimer.Length; i++)
                {
                    m_WideSonarTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;
            case ItemManager.ItemName.Item04://魚種判別
                m_FishDiscriminationTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.FishDiscriminationTimer).ToString("D2");
                for (int i = 0; i < m_FishDiscriminationTimer.Length; i++)
                {
                    m_FishDiscriminationTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;
            case ItemManager.ItemName.Item05://大物ブースト
                m_BigBassSearcherTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.BigBassSearcherTimer).ToString("D2");
                for (int i = 0; i < m_BigBassSearcherTimer.Length; i++)
                {
                    m_BigBassSearcherTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;

            case ItemManager.ItemName.Item06://高級ロッド
                m_ProfessionalRodTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.ProfessionalRodTimer).ToString("D2");
                for (int i = 0; i < m_ProfessionalRodTimer.Length; i++)
                {
                    m_ProfessionalRodTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;
            case ItemManager.ItemName.Item07://ハイパワーリール
                m_HighPowerReelTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.HighPowerReelTimer).ToString("D2");
                for (int i = 0; i < m_HighPowerReelTimer.Length; i++)
                {
                    m_HighPowerReelTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);


                break;
            case ItemManager.ItemName.Item08://ハイグレードライン
                m_StrongHookTimer[(int)TimerType.Min].text = ((int)ItemManager.Instance.StrongHookTimer).ToString("D2");
                for (int i = 0; i < m_StrongHookTimer.Length; i++)
                {
                    m_StrongHookTimer[i].gameObject.SetActive(isActive);
                }
                m_BackIcon[(int)type].SetActive(isActive);
                m_TimeBlackItem[(int)type].SetActive(isActive);

                break;

            // The extension slot has no timer or black frame, so only its background follows the
            // in-use state.
            case ItemManager.ItemName.Item09://拡張枠
                m_BackIcon[(int)type].SetActive(isActive);
                break;
        }
    }

    /// <summary>
    /// Text i shows the player's count for item index i, so the text array must follow the item
    /// order.
    /// </summary>
    private void ItemPossessionNumUpdate()
    {
        for (int i = 0; i < m_PossessionNumText.Length; i++)
        {
            // Also called every frame from Update, so each text is rebuilt even when the count has
            // not changed.
            m_PossessionNumText[i].text = GameManager.Instance.PlayerData.getItemPossessionNum(i).ToString();
        }
    }

    /// <summary>
    /// Indexes into m_CloseShowIcon; the values must match the order of that inspector array.
    /// </summary>
    public enum CloseShowIcon
    {
        Fishing = 0,
        ItemButtonBoat = 1,
        EquipWindow = 2,
        ReturnBoat = 3,
        Casting = 4,
        ItemButtonCasting = 5,
        Button = 6
    }

    /// <summary>
    /// Indexes into each timer Text array; Min is 1 and is the only entry whose text is written.
    /// </summary>
    public enum TimerType
    {
        Hour = 0,
        Min,
        Colon
    }
    /// <summary>
    /// Plays the cancel sound and deactivates this window, which stops Update. It then shows the
    /// close icons again and re-enables the virtual pad.
    /// </summary>
    private void CloseItemWindow()
    {
        SoundManager.Instance.PlaySE("seCancel");
        gameObject.SetActive(false);

        for (int i = 0; i < m_CloseShowIcon.Length; i++)
        {
            // While the boat camera is active, the EquipWindow entry (index 2) stays hidden; every
            // other icon is shown.
            if (StageCameraManager.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera) && i == (int)CloseShowIcon.EquipWindow)
            {
                m_CloseShowIcon[i].SetActive(false);
            }
            else
            {
                m_CloseShowIcon[i].SetActive(true);
            }
        }
        // Re-enables the virtual pad's GameObject after the icons have been set.
        VirtualPad.Instance.gameObject.SetActive(true);
    }


}
