/*
 * Shows a window for using one item on a chosen fish. When enabled, it builds the icon, name,
 * description and held count from ItemID, and lets only fish that FishManager reports as found be
 * tapped. Choosing a fish spends one item and logs an analytics event. It then arms either the big
 * fish searcher or the appeal booster in ItemManager with that fish index, and hides the window.
 * ItemID must be set before the window is activated, because OnEnable reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppealBoosterGUI : MonoBehaviour {

    // プロパティ
    public ItemManager.ItemName ItemID
    {
        get { return m_ItemID; }
        set { m_ItemID = value; }
    }

    // メンバ
    private ItemManager.ItemName m_ItemID;
    [SerializeField]
    private tk2dSprite m_Icon;
    [SerializeField]
    private AutoTextSetter[] m_FishNameText;
    [SerializeField]
    private AutoTextSetter m_ItemNameText;
    [SerializeField]
    private AutoTextSetter m_ItemDescriptionText;
    [SerializeField]
    private UnityEngine.UI.Text m_ItemPossessionNumText;

    //-------------------------------------------------------------------------------
    //  メソッド
    //-------------------------------------------------------------------------------

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        int itemNo = (int)ItemID;
        // D2 pads the item number to two digits, so item 5 gives item_icon05.
        m_Icon.SetSprite("item_icon" + itemNo.ToString("D2"));  // 仮置き

        m_ItemNameText.setTextFileName("common/item_name_" + itemNo.ToString("D2"), 0);

        m_ItemDescriptionText.setTextFileName("common/item_description_use_" + itemNo.ToString("D2"), 0);

        m_ItemPossessionNumText.text = "×" + Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum((int)ItemID).ToString();

        GameObject FishIcon = transform.Find("FishIcon").gameObject;

        // cntFish is used as the FishType value, the fish_name_NN text suffix and the Button_NN
        // child name, so the order of m_FishNameText must match the enum.
        for (int cntFish = 0; cntFish < m_FishNameText.Length;cntFish++ )
        { 
            //魚の文字列
            m_FishNameText[cntFish].setTextFileName("common/fish_name_" + cntFish.ToString("D2"), 0);

            bool isFind = Singleton<FishManager>.Instance.checkFindFish((FishManager.FishType)cntFish);

            // Buttons are looked up by name under the FishIcon child, and a missing Button_NN
            // child leaves that fish's button unchanged while its name text is still set.
            if(FishIcon)
            {
                Transform ButtonTransform = FishIcon.transform.Find("Button_" + cntFish.ToString("D2"));
                if (ButtonTransform)
                {
                    tk2dSprite ButtonSprite = ButtonTransform.GetComponent<tk2dSprite>();
                    // An unfound fish gets sprite c and its collider is turned off so it can't be
                    // tapped. A found fish gets sprite a with its collider on.
                    if (ButtonSprite && isFind == false)
                    {
                        ButtonSprite.SetSprite("button_fish_c");
                        ButtonSprite.GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        ButtonSprite.SetSprite("button_fish_a");
                        ButtonSprite.GetComponent<BoxCollider>().enabled = true;

                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // アイテムを消費して対象の魚を選択
    public void SelectAppealBoosterFish(int index)
    {
        // Spends one of the held item before its effect is applied.
        Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum((int)m_ItemID, -1);     // 減らす
        if (m_ItemID == ItemManager.ItemName.Item05)
        {
            GoogleAnalyticsV3.instance.LogEvent("USED ITEM", "Hi Spec Map", "Label", 0);
        }
        else
        {
            GoogleAnalyticsV3.instance.LogEvent("USED ITEM", "Appeal Up", "Label", 0);
        }
        // Item05 arms the big fish searcher. Item00 and every other ID arm the appeal booster. In
        // both cases, index becomes the target stored in ItemManager.
        switch (m_ItemID)
        {
        case ItemManager.ItemName.Item05:
            Singleton<ItemManager>.Instance.FlagOn(ItemManager.Flag.BigFishSearcher);
            Singleton<ItemManager>.Instance.BigFishSearcherTargetIndex = index;
            break;
        case ItemManager.ItemName.Item00:
        default:
            Singleton<ItemManager>.Instance.FlagOn(ItemManager.Flag.AppealBooster);
            Singleton<ItemManager>.Instance.AppealBoosterTargetIndex = index;
            break;
        }
        // Hiding ends the selection. Reopening runs OnEnable again, which refreshes the count and
        // the buttons.
        transform.gameObject.SetActive(false);
    }
    // ウィンドウを開けるように
    public void OpneAppealBoosterGUI()
    {
        transform.gameObject.SetActive(true);
    }

    // ウィンドウを閉じる
    void CloseAppealBoosterWindow()
    {
        // Sets the same NPC pause and timer flags as a fish button, but hides the window without
        // spending an item.
        Singleton<GameManager>.Instance.NpcPauseFlag = true;
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        transform.gameObject.SetActive(false);
    }
}
