// Jobs of the game's system classes: the save kept across a restart, the text in the player's
// language, an unpaid coin purchase, and a broken save.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemClassesTests : SceneTest
{
	// The resident objects of the Title scene that GameManager's Awake needs.
	static GameManager StartGame()
	{
		// Camera and SoundManager are created and activated first, so they exist when
		// GameManager's Awake runs.
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		camera.SetActive(true);
		GameObject sound = Object("SoundManager");
		Add<SoundManager>(sound);
		sound.SetActive(true);
		GameObject game = Object("GameManager");
		GameManager manager = Add<GameManager>(game);
		game.SetActive(true);
		// One frame passes so GameManager has finished starting, including reading any save,
		// before it is returned.
		StandInEngine.Frame();
		return manager;
	}

	[Fact]
	public void ANewPlayersCoinsAndFaceComeBackAfterARestart()
	{
		GameManager game = StartGame();
		Assert.Equal(1, game.PlayerLV);
		Assert.Equal(0, game.PlayerMoney);
		Assert.Equal(0, game.PlayerData.getEquipFace());
		Assert.False(game.PlayerData.FirstStart);

		// Signed amounts add up: 1500 then -300 leaves the 1200 checked after the restart.
		game.AddPlayerMoney(1500);
		game.AddPlayerMoney(-300);
		game.PlayerData.setFacePurchased(3);	// as FacePurchaseDialogGUI.PurchaseButtonPressed
		game.PlayerData.setEquipFace(3);
		game.Save();

		// Reset drops the scene, so only what Save wrote can bring the coins and face into the
		// second StartGame.
		StandInEngine.Reset();
		game = StartGame();

		Assert.Equal(1200, game.PlayerMoney);
		Assert.Equal(3, game.PlayerData.getEquipFace());
		Assert.True(game.PlayerData.getFacePurchased(3));
		Assert.False(game.PlayerData.getFacePurchased(2));
	}

	[Fact]
	public void TextShowsInTheLanguageManagersLanguageAndSwitchesWithIt()
	{
		LanguageManager language = LanguageManager.Instance;
		SystemLanguage system = Application.systemLanguage;
		// LanguageManager.Instance is shared across tests, so its private fields and the system
		// language are recorded here and restored in finally.
		object changed = Get(language, "mIsChanged"), chosen = Get(language, "mLanguage");
		try
		{
			Application.systemLanguage = SystemLanguage.Japanese;
			// With mIsChanged cleared, the label's first text follows the Japanese system
			// language.
			Set(language, "mIsChanged", false);
			GameObject label = Object("CategoryText1");
			Text text = Add<Text>(label);
			AutoTextSetter setter = Add<AutoTextSetter>(label, new { m_Text = text });
			label.SetActive(true);
			setter.setTextFileName("common/max_weight", 0);	// as BattleMissionLogGUI
			Assert.Equal("最大重量", text.text);

			// Each ChangeLanguage call toggles the language, and the following frame lets the
			// setter refresh the label.
			language.ChangeLanguage();
			StandInEngine.Frame();
			Assert.Equal("Max Weight", text.text);

			language.ChangeLanguage();
			StandInEngine.Frame();
			Assert.Equal("最大重量", text.text);
		}
		finally
		{
			Application.systemLanguage = system;
			Set(language, "mIsChanged", changed);
			Set(language, "mLanguage", chosen);
		}
	}

	[Fact]
	public void AnUnpaidCoinPurchaseAddsNoCoins()
	{
		GameManager game = StartGame();
		GameObject buyWindow = Object("BuyWindowGUI");
		GameObject adsOff = Object("AdvertisementOffText");
		GameObject coinWindow = Object("CoinWindowGUI");
		Add<CoinWindowGUI>(coinWindow, new
		{
			mBuyWindowGUI = buyWindow,
			mBuyWindowFilter = Object("BuyWindowFilter"),
			mAdvertisementOffText = Add<tk2dSprite>(adsOff),
			mBoxCollider = new BoxCollider[0],
			mBuyButtonBoxCollider = Add<BoxCollider>(Object("BuyButton", coinWindow)),
		});
		coinWindow.SetActive(true);
		GameObject store = Object("PurchaseManager");
		PurchaseManager purchase = Add<PurchaseManager>(store);
		store.SetActive(true);
		StandInEngine.Frames(3);

		purchase.BuyCoin1000();	// as CoinWindowGUI.touchCoinButton1000
		Assert.True((bool)Get(purchase, "mIsPurchasing"));
		// No payment completes in these frames, so the purchase ends with no coins, no bought flag
		// and the buy window closed.
		StandInEngine.Frames(3);

		Assert.False((bool)Get(purchase, "mIsPurchasing"));
		Assert.Equal(0, game.PlayerMoney);
		Assert.False(game.IsBuyCoin);
		Assert.False(buyWindow.activeSelf);
	}

	[Fact]
	public void ABrokenSaveLoadsWhatItCanAndKeepsDefaultsForTheRest()
	{
		// Lines are key=value pairs: a valid money, a non-numeric level, a malformed face-purchase
		// value, a line with no '=' and a valid equipped face after it.
		PlayerPrefs.SetString("SaveData", "player.Money=1500\nplayer.LV=x7\nplayer.mFacePurchased=#3:0,0\nbroken line\nplayer.mEquipFace=3\n");

		GameManager game = StartGame();

		// Valid entries still load after the broken line, while the bad entries leave level 1 and
		// face 0 purchased.
		Assert.Equal(1500, game.PlayerMoney);
		Assert.Equal(1, game.PlayerLV);
		Assert.True(game.PlayerData.getFacePurchased(0));
		Assert.Equal(3, game.PlayerData.getEquipFace());
	}
}
