/*
 * Shows the dialog for buying, upgrading or viewing a maxed lure, and carries out the purchase.
 * Each Open method fills in the name, icon and price, plus two pairs of bars: appeal power and
 * range, each at the current and the next level. Each one also stores the lure index and level.
 * PressedLureStrengtheningButton later reads that stored state to charge coins, raise the level
 * and show the result dialog. LateUpdate keeps the bars' right-hand pieces in step with the bar
 * widths.
 */
using UnityEngine;
using UnityEngine.UI;

public class LureStrengtheningDialogGUI : MonoBehaviour
{
	[SerializeField]
	private ShopInfoTbl m_ShopInfoTbl;

	[SerializeField]
	private Text m_LurePurchaseNum;

	[SerializeField]
	private Text m_LureLv;

	[SerializeField]
	private AutoTextSetter m_LureName;

	[SerializeField]
	private tk2dSprite m_LureIcon;

	[SerializeField]
	private GameObject m_AppealPowerBarMain;

	[SerializeField]
	private GameObject m_AppealRangeBarMain;

	[SerializeField]
	private GameObject m_AppealPowerBarRight;

	[SerializeField]
	private GameObject m_AppealRangeBarRight;

	[SerializeField]
	private GameObject m_AppealPowerNextBarMain;

	[SerializeField]
	private GameObject m_AppealRangeNextBarMain;

	[SerializeField]
	private GameObject m_AppealPowerNextBarRight;

	[SerializeField]
	private GameObject m_AppealRangeNextBarRight;

	[SerializeField]
	private GameObject m_LureStrengtheningEndDialogGUI;

	[SerializeField]
	private GameObject m_CoinShortageGUI;

	[SerializeField]
	private AutoTextSetter m_LureNameText;

	[SerializeField]
	private tk2dSprite m_EndDialogLureIcon;

	[SerializeField]
	private Text m_StrengthText;

	[SerializeField]
	private LureInfoTbl m_LureInfoTbl;

	[SerializeField]
	private Text m_StrengthFixText;

	[SerializeField]
	private Text m_StrengthMaxFixText;

	[SerializeField]
	private tk2dSprite m_StrengthButton;

	[SerializeField]
	[Header("購入テキスト")]
	private AutoTextSetter m_PurchaseText;

	[SerializeField]
	[Header("レベルアップ画像")]
	private GameObject m_LevelUpSprite;

	[SerializeField]
	[Header("キャンセルボタン")]
	private tk2dSprite m_CancelButton;
	[SerializeField]
	[Header("今持っているコインのテキスト")]
	private Text m_NowCoinText;

	/// <summary>
	/// The index and level captured by the last Open call. The purchase handler relies on them, so
	/// an Open method must run before the button is pressed.
	/// </summary>
	private int mCurrentIndex;

	private int mCurrentLevel;

	/// <summary>
	/// True only for the max-level view, where LateUpdate leaves the next-level right pieces
	/// untouched.
	/// </summary>
	private bool isMaxlv;

	/// <summary>
	/// The price comes from strengtheningLureCoin at level - 1, e.g. a level 3 lure costs entry 2
	/// and shows "Lv3 → Lv4". Bar width is (reinforcement - 1) / max * 20, so a reinforcement of
	/// 1.5 with a max of 2.5 gives the current bar a scale of 4. The next bar uses the following
	/// level's value. The level must be at least 1 for these lookups.
	/// </summary>
	public void OpenLureStrengtheningDialogGUI(int index)
	{ 
		int level = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
		this.m_LurePurchaseNum.text = this.m_ShopInfoTbl.getShopInfo().strengtheningLureCoin[level - 1].ToString();
		this.m_LureName.setTextFileName("common/lure_name_" + index.ToString("D2"), 0);
		this.m_LureLv.gameObject.SetActive(true);
		this.m_LureLv.text = string.Concat(new object[]
		{
			"Lv",
			level,
			" → Lv",
			level + 1
		});
		this.m_LureIcon.SetSprite("lure_icon" + index.ToString("D2"));
		float currentAppealPowerValue = this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level - 1) - 1f;
		float currentAppealPowerResult = (this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level - 1) - 1f) / this.m_LureInfoTbl.getLurePowerMax() * 20f;
		float nextAppealPowerResult = (this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level) - 1f) / this.m_LureInfoTbl.getLurePowerMax() * 20f;
		currentAppealPowerValue = this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level - 1) - 1f;
		float currentAppealRangeResult = (this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level - 1) - 1f) / this.m_LureInfoTbl.getLureRangeMax() * 20f;
		float nextAppealRangeResult = (this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level) - 1f) / this.m_LureInfoTbl.getLureRangeMax() * 20f;
		this.m_AppealPowerNextBarMain.gameObject.SetActive(true);
		this.m_AppealRangeNextBarMain.gameObject.SetActive(true);
		this.m_AppealPowerBarMain.transform.SetLocalScaleX(currentAppealPowerResult);
		this.m_AppealRangeBarMain.transform.SetLocalScaleX(currentAppealRangeResult);
		this.m_AppealPowerNextBarMain.transform.SetLocalScaleX(nextAppealPowerResult);
		this.m_AppealRangeNextBarMain.transform.SetLocalScaleX(nextAppealRangeResult);
		this.mCurrentIndex = index;
		this.mCurrentLevel = level;
		this.isMaxlv = false;
		this.m_StrengthFixText.gameObject.SetActive(true);
		this.m_StrengthMaxFixText.gameObject.SetActive(false);
        //購入ボタン画像設定
        string language = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "jp" : "en";
        this.m_StrengthButton.SetSprite("button_upgrade_" + language);
        this.m_CancelButton.SetSprite("button_cancel_" + language);
        this.m_StrengthButton.boxCollider.enabled = true;
		this.m_PurchaseText.gameObject.SetActive(false);
		// The dialog is activated last, so its Update and LateUpdate start only after the bars and
		// stored state are set.
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Purchase view for a lure that isn't owned. The price is a fixed 1000 coins, the level text
	/// and next-level bars are hidden, and yes/no buttons replace the upgrade/cancel art. The level
	/// read here is expected to be 0, which PressedLureStrengtheningButton treats as a purchase.
	/// </summary>
	public void OpenLureBuyDialogGUI(int index)
	{
		this.m_LureName.setTextFileName("common/lure_name_" + index.ToString("D2"), 0);
		this.m_LureIcon.SetSprite("lure_icon" + index.ToString("D2"));
		int level = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
		this.m_LurePurchaseNum.text = 1000.ToString();
		this.m_LureLv.gameObject.SetActive(false);
		float currentAppealPowerValue = this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level - 1) - 1f;
		float currentAppealPowerResult = (this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level - 1) - 1f) / this.m_LureInfoTbl.getLurePowerMax() * 20f;
		float nextAppealPowerResult = (this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level) - 1f) / this.m_LureInfoTbl.getLurePowerMax() * 20f;
		currentAppealPowerValue = this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level - 1) - 1f;
		float currentAppealRangeResult = (this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level - 1) - 1f) / this.m_LureInfoTbl.getLureRangeMax() * 20f;
		float nextAppealRangeResult = (this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level) - 1f) / this.m_LureInfoTbl.getLureRangeMax() * 20f;
		this.m_AppealPowerBarMain.transform.SetLocalScaleX(currentAppealPowerResult);
		this.m_AppealRangeBarMain.transform.SetLocalScaleX(currentAppealRangeResult);
		this.m_AppealPowerNextBarMain.transform.SetLocalScaleX(nextAppealPowerResult);
		this.m_AppealRangeNextBarMain.transform.SetLocalScaleX(nextAppealRangeResult);
		this.m_AppealPowerNextBarMain.gameObject.SetActive(false);
		this.m_AppealRangeNextBarMain.gameObject.SetActive(false);
		this.mCurrentIndex = index;
		this.mCurrentLevel = level;
		this.isMaxlv = false;
		this.m_StrengthFixText.gameObject.SetActive(false);
		this.m_StrengthMaxFixText.gameObject.SetActive(false);
		this.m_StrengthButton.SetSprite("button_yes");
		this.m_CancelButton.SetSprite("button_no");
		this.m_StrengthButton.boxCollider.enabled = true;
		this.m_PurchaseText.gameObject.SetActive(true);
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Max-level view: no price, the level shown without an arrow, and next-level bars set to zero
	/// width. The upgrade button's collider is disabled, so it can't be pressed.
	/// </summary>
	public void OpenLureStrengtheningDialogMaxGUI(int index)
	{
		int level = Singleton<GameManager>.Instance.PlayerData.getLureLv(index);
		this.m_LurePurchaseNum.text = "----";
		this.m_LureName.setTextFileName("common/lure_name_" + index.ToString("D2"), 0);
		this.m_LureLv.text = "Lv" + level;
		this.m_LureIcon.SetSprite("lure_icon" + index.ToString("D2"));
		float currentAppealPowerResult = (this.m_LureInfoTbl.getLurePowerLvReinforcement(index, level - 1) - 1f) / this.m_LureInfoTbl.getLurePowerMax() * 20f;
		float nextAppealPowerResult = 0f;
		float currentAppealRangeResult = (this.m_LureInfoTbl.getLureRangeLvReinforcement(index, level - 1) - 1f) / this.m_LureInfoTbl.getLureRangeMax() * 20f;
		float nextAppealRangeResult = 0f;
		this.m_AppealPowerBarMain.transform.SetLocalScaleX(currentAppealPowerResult);
		this.m_AppealRangeBarMain.transform.SetLocalScaleX(currentAppealRangeResult);
		this.m_AppealPowerNextBarMain.transform.SetLocalScaleX(nextAppealPowerResult);
		this.m_AppealRangeNextBarMain.transform.SetLocalScaleX(nextAppealRangeResult);
		this.m_AppealPowerNextBarMain.gameObject.SetActive(true);
		this.m_AppealRangeNextBarMain.gameObject.SetActive(true);
		this.mCurrentIndex = index;
		this.mCurrentLevel = level;
		this.isMaxlv = true;
		string language = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "jp" : "en";
		this.m_StrengthButton.SetSprite("button_upgrade_" + language);
		this.m_CancelButton.SetSprite("button_cancel_" + language);
		this.m_StrengthFixText.gameObject.SetActive(false);
		this.m_StrengthMaxFixText.gameObject.SetActive(true);
		this.m_StrengthButton.boxCollider.enabled = false;
		this.m_PurchaseText.gameObject.SetActive(false);
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each right piece gets the reciprocal of its main bar's x scale, e.g. a main scale of 4 gives
	/// 0.25, so the two scales multiply to 1. In the max view the next bars are zero wide, which
	/// makes their reciprocal infinite, so isMaxlv skips applying those two.
	/// </summary>
	private void LateUpdate()
	{
		float currentAppealPowerMainScale = 1f / this.m_AppealPowerBarMain.transform.localScale.x;
		float currentAppealRangeMainScale = 1f / this.m_AppealRangeBarMain.transform.localScale.x;
		float nextAppealPowerMainScale = 1f / this.m_AppealPowerNextBarMain.transform.localScale.x;
		float nextAppealRangeMainScale = 1f / this.m_AppealRangeNextBarMain.transform.localScale.x;
		this.m_AppealPowerBarRight.transform.localScale = new Vector3(currentAppealPowerMainScale, 1f, 1f);
		this.m_AppealRangeBarRight.transform.localScale = new Vector3(currentAppealRangeMainScale, 1f, 1f);
		if (!this.isMaxlv)
		{
			this.m_AppealPowerNextBarRight.transform.localScale = new Vector3(nextAppealPowerMainScale, 1f, 1f);
			this.m_AppealRangeNextBarRight.transform.localScale = new Vector3(nextAppealRangeMainScale, 1f, 1f);
		}
	}

	/// <summary>
	/// A stored level of 0 means a purchase and is raised to 1 before use. The cost is 1000 when
	/// the saved level is 0, and strengtheningLureCoin[mCurrentLevel - 1] otherwise; e.g. level 3
	/// costs entry 2 and the result reads Lv4.
	/// </summary>
	private void PressedLureStrengtheningButton()
	{

        if (this.mCurrentLevel == 0)
        {
            this.mCurrentLevel++;
        }
        int level = Singleton<GameManager>.Instance.PlayerData.getLureLv(this.mCurrentIndex);

        int coin = level == 0 ? 1000 : this.m_ShopInfoTbl.getShopInfo().strengtheningLureCoin[this.mCurrentLevel - 1];

        // With too few coins, the shortage panel shows and nothing else changes. Either way, the
        // dialog closes at the end of the method.
        if (Singleton<GameManager>.Instance.PlayerMoney < coin)
        {
            this.m_CoinShortageGUI.SetActive(true);
            Singleton<SoundManager>.Instance.PlaySE("seCancel");
        }
        else if (Singleton<GameManager>.Instance.PlayerMoney >= coin)
        {
			// The level is raised and the coins deducted before the texts are built. For a
			// purchase, the level-up message is replaced with the "shop/bought" text resource for
			// the current language, and the level-up image is hidden.
			Singleton<GameManager>.Instance.PlayerData.addLureLv(this.mCurrentIndex);
			Singleton<GameManager>.Instance.AddPlayerMoney(-coin);
			this.m_LureNameText.setTextFileName("common/lure_name_" + this.mCurrentIndex.ToString("D2"), 0);
			this.m_EndDialogLureIcon.SetSprite("lure_icon" + this.mCurrentIndex.ToString("D2"));
			if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				this.m_StrengthText.text = "Lv" + (this.mCurrentLevel + 1).ToString() + "になりました！";
			}
			else
			{
				this.m_StrengthText.text = "Became Lv" + (this.mCurrentLevel + 1).ToString() + "!";
			}

			if (level != 0)
			{
				m_LevelUpSprite.SetActive(true);
			}
			else
            {
				var language = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "jp" : "en";
				string text = ((TextAsset)Resources.Load("Text/" + language + "/shop/bought")).text;
				this.m_StrengthText.text = text;
				m_LevelUpSprite.SetActive(false);
			}
			Singleton<SoundManager>.Instance.PlaySE("seButton");
			this.m_LureStrengtheningEndDialogGUI.SetActive(true);
			if (level == 0)
			{
				// A new lure logs a buy event, and an upgrade logs a level-up event that carries
				// the new level. After either, GameManager.SetCloudData_SaveConnect is called.
				GoogleAnalyticsV3.instance.LogEvent("BuyItem", "BuyLuer_" + (BassLure.LureType)this.mCurrentIndex, "Label", 0L);
			}
			else
			{
				GoogleAnalyticsV3.instance.LogEvent("BuyItem", "LuerLevelUp_" + (BassLure.LureType)this.mCurrentIndex + "_Lv" + (this.mCurrentLevel + 1).ToString(), "Label", 0L);
			}
			Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
		}

	    base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike the purchase path, cancelling sets the stage timer back on when a StageFlow instance
	/// exists.
	/// </summary>
	private void CloseStrengtheningDialogGUI()
	{
        Singleton<SoundManager>.Instance.PlaySE("seCancel");

        // タイマー再開
        if (Singleton<StageFlow>.IsAlive)
        {
            Singleton<StageFlow>.Instance.IsTimeTimer = true;
        }

        base.gameObject.SetActive(false);
	}

    /// <summary>
    /// Refreshes the coin count every frame while the dialog is active, so a purchase shows at
    /// once. The text field is optional.
    /// </summary>
    private void Update()
    {
        // コイン更新
        if (m_NowCoinText)
        {
            m_NowCoinText.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
        }
    }
}
