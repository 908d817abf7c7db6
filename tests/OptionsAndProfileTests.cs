// Jobs of the option screen, the language switches, the back key, the profile and the data transfer,
// on the Title and MainMenu scenes the start builds.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises the main menu's option screen, volume bars, vibration switch, privacy-policy close,
/// language switches, back-key window, profile screen and save transfer, starting from the scenes
/// Program.Start builds. Helpers assemble each screen from GameObjects and fill its private fields
/// by name through Add, Get and Set, then Tap sends a button message to the component under test.
/// Assertions check active flags, texts and GameManager values, and StandInEngine.Reset followed by
/// Program.Start shows which values survive in the save. The constructor clears the language
/// manager's change flag. Dispose restores the flag and language captured before that, so a test
/// that switches language does not leak into the next one.
/// </summary>
public class OptionsAndProfileTests : SceneTest, IDisposable
{
	// The language manager is process-wide: its debug override is put back after each test (the engine's
	// Reset puts back the platform and the system language).
	readonly object mLanguageChanged = Get(LanguageManager.Instance, "mIsChanged"), mLanguage = Get(LanguageManager.Instance, "mLanguage");

	/// <summary>
	/// Field initializers run before this body, so the two captured fields hold the manager's state
	/// from before the flag is cleared here.
	/// </summary>
	public OptionsAndProfileTests() { Set(LanguageManager.Instance, "mIsChanged", false); }

	/// <summary>
	/// Because the class lists IDisposable again, this public method, and not the hidden base one,
	/// is what xUnit calls. It must call base.Dispose itself.
	/// </summary>
	public new void Dispose()
	{
		// The manager state is restored before the base teardown, using the values captured when
		// the test object was built.
		Set(LanguageManager.Instance, "mIsChanged", mLanguageChanged);
		Set(LanguageManager.Instance, "mLanguage", mLanguage);
		base.Dispose();
		// Only the transfer test points persistentDataPath at this second folder, so most tests
		// skip the delete. The recursive delete takes the second install's save files with it.
		if (Directory.Exists(SaveFolder + "-b")) Directory.Delete(SaveFolder + "-b", true);
	}

	static GameManager Game { get { return Singleton<GameManager>.Instance; } }

	// A button inside window that sends message to target when tapped (an inactive window takes no tap).
	static void Tap(GameObject window, string message, GameObject target = null)
	{
		// A throwaway child named after the message carries the button, so its press behaves like
		// a real tap on that window.
		GameObject go = Object(message + "Button", window);
		// When no target is given the window itself receives the message; the back-key and
		// transfer tests pass the owning GUI because the answer handlers live there.
		tk2dButton button = Add<tk2dButton>(go, new { targetObject = target ?? window, messageName = message });
		button.Press();
		// Removed at once, not at the end of the frame, so repeated taps do not pile up children
		// with the same name.
		UnityEngine.Object.DestroyImmediate(go);
	}

	// The main menu of a returning player as the start gets there (title, tap, MainMenu), with the option screen and
	// its data transfer window, which the menu opens by itself while a transfer is pending.
	static MainMenuGUI Menu()
	{
		// Subscribed before Program.Start so it is in place when MainMenu loads; it fires for
		// every later scene load too, hence the name check. The work is posted, not done inside
		// the load event.
		SceneManager.sceneLoaded += (scene, mode) => StandInEngine.Post(() =>
		{
			if (scene.name != "MainMenu") return;
			MainMenuGUI menu = UnityEngine.Object.FindObjectOfType<MainMenuGUI>();
			// The option screen and its transfer window are built first; the manager's two private
			// fields are then pointed at the transfer window and its save-end part.
			DataTakeoverGUI transfer = DataTakeover(Options(menu), menu);
			GameGUIManager manager = UnityEngine.Object.FindObjectOfType<GameGUIManager>();
			Set(manager, "mDataTakeoverBase", transfer.gameObject);
			Set(manager, "mDataTakeoverSaveEnd", Get(transfer, "m_DataTakeoverSaveEnd"));
		});
		// Unity's bool test on the returned title is false for null or destroyed objects, so when
		// no title is shown the tap is skipped.
		TitleGameGUI title = Program.Start();
		if (title)
		{
			// Set before the tap that leaves the title, so the start goes on to MainMenu as the
			// header describes.
			Game.PlayerData.FirstStart = true;
			Program.Tap(title);
		}
		// Transform.Find also reaches inactive children, while GameObject.Find needs
		// GameGUIManager to be active.
		return GameObject.Find("GameGUIManager").transform.Find("MainMenuGUI").GetComponent<MainMenuGUI>();
	}

	/// <summary>
	/// Reads the screen Options stored in the menu's private field; it only works after a Menu()
	/// call has loaded MainMenu.
	/// </summary>
	static OptionGUI Option(MainMenuGUI menu) { return (OptionGUI)Get(menu, "m_OptionGUI"); }

	/// <summary>
	/// Windows start inactive by default, so they take no taps until the code under test opens
	/// them.
	/// </summary>
	static GameObject Window(string name, GameObject parent, bool active = false)
	{
		GameObject go = Object(name, parent);
		go.SetActive(active);
		return go;
	}

	// The option screen of the main menu: a button per lake, the sliders, the sub-windows.
	static OptionGUI Options(MainMenuGUI menu)
	{
		// A sibling of the menu under the same parent, hidden until openOptionGUI shows it.
		GameObject option = Window("OptionGUI", menu.transform.parent.gameObject);
		// Six lake buttons whose indexes line up with CourseType values: the test reads CircleLake
		// and LakeAcer by casting the enum, and changeCourseType03 maps to index 3.
		Transform[] courses = new Transform[6];
		BoxCollider[] colliders = new BoxCollider[6];
		for (int i = 0; i < courses.Length; i++)
		{
			courses[i] = Object("Course" + i, option).transform;
			colliders[i] = Add<BoxCollider>(courses[i].gameObject);
		}
		// The anonymous object's property names match the component's field names, so Add fills
		// each field by name.
		OptionGUI gui = Add<OptionGUI>(option, new
		{
			m_CourseTrans = courses, m_CourseCollider = colliders, m_MainMenuGUI = menu, m_UseMark = Object("UseMark", option),
			m_SliderBGM = Add<Slider>(Object("SliderBGM", option)), m_SliderSE = Add<Slider>(Object("SliderSE", option)),
			m_SCTLGUI = Object("SCTL", option), m_DataTakeoverGUI = Window("DataTakeoverGUI", option.transform.parent.gameObject),
			m_StartTutorialConfirmationGUI = Window("TutorialConfirmation", option), m_RestoreButton = Object("Restore", option),
			m_RestoreWindow = Window("RestoreWindow", option), m_VibrationGUI = Object("VibrationGUI", option),
		});
		// Without this, openOptionGUI on the menu would not reach the screen built here.
		Set(menu, "m_OptionGUI", gui);
		return gui;
	}

	// What every scene holds: its GUI camera and its debug manager.
	static void SceneBase()
	{
		// Every scene the tests load by hand gets a camera and a DebugManager with fresh
		// DebugParams before ActivateScene starts them together.
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		GameObject debug = Object("DebugManager");
		Add<DebugManager>(debug, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		StandInEngine.ActivateScene(camera, debug);
	}

	static AudioSource Bgm()
	{
		// The first looping AudioSource under the SoundManager is taken as the BGM player. When
		// none exists the result is null, and callers reading .volume then fail with a
		// NullReferenceException.
		foreach (AudioSource source in Singleton<SoundManager>.Instance.GetComponentsInChildren<AudioSource>())
			if (source.loop) return source;
		return null;
	}

	[Fact]
	public void OptionsSaveTheVolumesAndTheHomeLakeAndOpenTheLegalPages()
	{
		MainMenuGUI menu = Menu();
		OptionGUI option = Option(menu);
		Tap(menu.gameObject, "openOptionGUI");
		Slider bgm = (Slider)Get(option, "m_SliderBGM"), se = (Slider)Get(option, "m_SliderSE");
		BoxCollider[] lakes = (BoxCollider[])Get(option, "m_CourseCollider");
		// A new save starts with the BGM volume at full.
		Assert.Equal(1f, bgm.value);
		Assert.False(lakes[(int)GameManager.CourseType.CircleLake].enabled);	// the home lake cannot be chosen again
		Assert.True(lakes[(int)GameManager.CourseType.LakeAcer].enabled);
		Assert.False(((GameObject)Get(option, "m_VibrationGUI")).activeSelf);	// the stand-in device does not vibrate
		Assert.True(((GameObject)Get(option, "m_SCTLGUI")).activeSelf);		// the commercial law page is for Japan

		// Both sliders are moved, then a frame runs before the sound side is checked.
		bgm.value = 0.25f;
		se.value = 0.5f;
		StandInEngine.Frame();
		Assert.Equal(0.25f, Bgm().volume);
		Assert.Equal(0.5f, Singleton<SoundManager>.Instance.SEVolume);

		// changeCourseType03 picks index 3, which the next asserts show is LakeAcer. The 1.5
		// seconds let the stage swap finish.
		Tap(option.gameObject, "changeCourseType03");
		StandInEngine.RunSeconds(1.5f);
		Assert.Equal(GameManager.CourseType.LakeAcer, Game.PlayerData.CourseType);
		Assert.True(GameObject.Find("StageParent/LakeAcer").activeSelf);
		// GameObject.Find returns null for an inactive or destroyed object, so the old lake is
		// gone from the active stage.
		Assert.Null(GameObject.Find("StageParent/CircleLake"));
		Assert.Same(((Transform[])Get(option, "m_CourseTrans"))[3], ((GameObject)Get(option, "m_UseMark")).transform.parent);

		Tap(option.gameObject, "openTermsOfServiceURL");
		// Japanese legal pages take a "_jp.html" suffix on the base address, while the
		// commercial-law page uses its address unchanged.
		Assert.Equal(Bass3Define.TermsOfService_Google + "_jp.html", Application.openedURL);
		Tap(option.gameObject, "OpenPrivacyPolicyURL");
		Assert.Equal(Bass3Define.PrivacyPolicy_Google + "_jp.html", Application.openedURL);
		Tap(option.gameObject, "openSpecifiedCommercialTransactionLawURL");
		Assert.Equal(Bass3Define.Accounting_Google, Application.openedURL);

		Tap(option.gameObject, "closeOptionGUI");
		Assert.False(option.gameObject.activeSelf);
		Assert.True(menu.gameObject.activeSelf);

		// Reset plus a fresh start reloads from the save, so the asserts below prove the volumes
		// and the lake were written out.
		StandInEngine.Reset();
		Program.Start();
		Assert.Equal(0.25f, Game.BGMVolume);
		Assert.Equal(0.5f, Game.SEVolume);
		Assert.Equal(GameManager.CourseType.LakeAcer, Game.PlayerData.CourseType);
		Assert.Equal(0.25f, Bgm().volume);
	}

	[Fact]
	public void TheTutorialIsRestartedFromTheOptionsOnlyWhenTheConfirmationSaysYes()
	{
		MainMenuGUI menu = Menu();
		OptionGUI option = Option(menu);
		Tap(menu.gameObject, "openOptionGUI");
		GameObject confirmation = (GameObject)Get(option, "m_StartTutorialConfirmationGUI");
		Tap(option.gameObject, "StartTutorial");
		Assert.True(confirmation.activeSelf);
		// The confirmation's answers go to the option screen, which owns the tutorial start.
		Tap(confirmation, "TouchNoButton", option.gameObject);
		Assert.False(confirmation.activeSelf);
		Assert.False(Game.IsTutorialStartFlag);

		// Registered only after the No path, so the Game scene that Yes loads gets a camera and
		// debug manager.
		SceneManager.sceneLoaded += (scene, mode) => SceneBase();
		Tap(option.gameObject, "StartTutorial");
		Tap(confirmation, "TouchYesButton", option.gameObject);
		StandInEngine.RunSeconds(2.5f);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.True(Game.IsTutorialStartFlag);
		Assert.Equal(GameManager.GameStatusNum.Tutorial, Game.GameStatus);
		// A restarted tutorial always runs on CircleLake, even though the player may have chosen
		// another home lake.
		Assert.Equal(GameManager.CourseType.CircleLake, Game.getCourseType());
	}

	// The volume bars of the operation screen: a bar and a cursor that follow the volume, a tap on the bar sets it.
	[Fact]
	public void AVolumeBarShowsTheVolumeAndATapOnItSetsTheSoundEffectsVolume()
	{
		Program.Start();
		// SE starts at half and BGM stays at its default of 1, so the two bars begin at 12.5 and
		// 25.
		Game.SEVolume = 0.5f;
		VolumeController se = VolumeBar(VolumeController.VolumeType.SE), bgm = VolumeBar(VolumeController.VolumeType.BGM);
		StandInEngine.Frame();
		tk2dSprite bar = (tk2dSprite)Get(se, "barSprite");
		Transform cursor = ((GameObject)Get(se, "cursorSprite")).transform;
		Assert.Equal(12.5f, bar.scale.x);	// maxBarScale 25 at full volume
		Assert.Equal(0f, cursor.localPosition.x);
		Assert.Equal(25f, ((tk2dSprite)Get(bgm, "barSprite")).scale.x);

		// From the asserts, the cursor sits at touch x minus 480, clamped to ±200, and volume =
		// (cursor + 200) / 400. A touch at 580 gives a cursor of 100 and a volume of 300 / 400 =
		// 0.75.
		Input.SetTouches(new Touch { position = new Vector2(480f + 100f, 300f) });	// 100 right of the screen's middle
		se.GetComponent<tk2dButton>().Press();
		Assert.Equal(100f, cursor.localPosition.x);
		Assert.Equal(0.75f, Game.SEVolume);
		Assert.Equal(0.75f, Singleton<SoundManager>.Instance.SEVolume);

		// 950 − 480 = 470, clamped to 200, giving a volume of 400 / 400 = 1.
		Input.SetTouches(new Touch { position = new Vector2(950f, 300f) });	// beyond the bar's end
		se.GetComponent<tk2dButton>().Press();
		Assert.Equal(200f, cursor.localPosition.x);
		Assert.Equal(1f, Game.SEVolume);

		// A tap at the middle gives a cursor of 0, which would mean 0.5, yet the BGM volume stays
		// at 1.
		Input.SetTouches(new Touch { position = new Vector2(480f, 300f) });
		bgm.GetComponent<tk2dButton>().Press();
		Assert.Equal(0f, ((GameObject)Get(bgm, "cursorSprite")).transform.localPosition.x);
		Assert.Equal(1f, Game.BGMVolume);	// the BGM plays on the title only: its bar moves, the volume stays
	}

	static VolumeController VolumeBar(VolumeController.VolumeType type)
	{
		// The object's name comes from the enum, e.g. "SEVolume", and it carries a tk2dButton so
		// Press can act on the bar.
		GameObject go = Object(type + "Volume");
		Add<tk2dButton>(go);
		VolumeController volume = Add<VolumeController>(go, new { volumeType = type, barSprite = Add<tk2dSprite>(Object("Bar", go)), cursorSprite = Object("Cursor", go) });
		// Activated only after the bar and cursor fields are filled, so whatever the controller
		// does on activation finds them set.
		go.SetActive(true);
		return volume;
	}

	[Fact]
	public void TheVibrationButtonSwitchesVibrationOffAndOnAndTheSaveKeepsIt()
	{
		// English makes the vibration sprites end in "_en".
		Application.systemLanguage = SystemLanguage.English;
		Program.Start();
		// The stand-in device cannot vibrate: the switch of the pause menu hides itself.
		GameObject toggle = Object("VibrationSwitch");
		Add<tk2dSprite>(toggle);
		Add<VibrationSwitch>(toggle);
		toggle.SetActive(true);
		Assert.False(toggle.activeSelf);

		// The option screen's vibration window, as a device that vibrates shows it.
		GameObject window = Object("VibrationGUI");
		tk2dSprite button = Add<tk2dSprite>(Object("OnButton", window));
		Add<VibrationGUI>(window, new { m_OnButton = button, m_VibrationTime = 300L });
		window.SetActive(true);
		Assert.Equal("op_button00_vibration_on_en", button.CurrentSprite.name);
		// The vibrate count is cumulative for the process, so the later asserts compare against
		// this baseline.
		int vibrations = Handheld.vibrateCount;

		Tap(window, "PushButton");
		Assert.False(Game.IsVibration);
		Assert.Equal("op_button00_vibration_off_en", button.CurrentSprite.name);
		Assert.Equal(vibrations, Handheld.vibrateCount);
		Tap(window, "PushButton");
		Assert.True(Game.IsVibration);
		Assert.Equal(vibrations + 1, Handheld.vibrateCount);	// switched on: a short buzz
		// A third tap leaves vibration off, and that state must outlive the restart below.
		Tap(window, "PushButton");

		StandInEngine.Reset();
		Program.Start();
		Assert.False(Game.IsVibration);
	}

	[Fact]
	public void ANewPlayerClosesThePrivacyPolicyOnTheTitle()
	{
		Program.Start();
		// GameObject.Find needs the privacy window to be active; a new player's title shows it.
		GameObject privacy = GameObject.Find("TitleGUI/PrivacyPolicy");
		Add<PrivacyPolicyGUI>(privacy);
		Tap(privacy, "Close");
		Assert.False(privacy.activeSelf);
		// Closing the policy reveals the touch filter, which is where taps on the title are taken.
		Assert.True(GameObject.Find("TitleGUI/TouchFilter").activeSelf);
	}

	static GameObject LanguageObject(string name, int language, bool startup)
	{
		GameObject go = Object(name);
		LanguageSwitch switcher = Add<LanguageSwitch>(go, new { startup = startup });
		// The enum type is read from the field's current value, so the plain int is converted to
		// the component's own enum before it is stored.
		Set(switcher, "langauge", Enum.ToObject(Get(switcher, "langauge").GetType(), language));	// 0 Japanese, 1 other
		return go;
	}

	static tk2dSprite LanguageSprite(string spriteName)
	{
		GameObject go = Object(spriteName);
		tk2dSprite sprite = Add<tk2dSprite>(go);
		// The sprite starts with the given name; activation lets LanguageSpriteSwitch swap its
		// language suffix.
		sprite.SetSprite(spriteName);
		Add<LanguageSpriteSwitch>(go);
		go.SetActive(true);
		return sprite;
	}

	[Fact]
	public void TheObjectsAndSpritesOfThePlayersLanguageAreShown()
	{
		Application.systemLanguage = SystemLanguage.French;	// any language but Japanese shows English
		// Only objects marked startup switch on activation; "SwitchedLater" waits for an explicit
		// SwitchLanguage call.
		GameObject japanese = LanguageObject("JapaneseOnly", 0, true), other = LanguageObject("OtherOnly", 1, true), later = LanguageObject("SwitchedLater", 0, false);
		StandInEngine.ActivateScene(japanese, other, later);
		Assert.False(japanese.activeSelf);
		Assert.True(other.activeSelf);
		Assert.True(later.activeSelf);	// no switch at startup
		// Under English, a "_jp" sprite becomes "_en", an "_en" one stays, and a name without a
		// suffix is untouched.
		Assert.Equal("title_logo_en", LanguageSprite("title_logo_jp").CurrentSprite.name);
		Assert.Equal("button_start_en", LanguageSprite("button_start_en").CurrentSprite.name);
		Assert.Equal("icon_fish", LanguageSprite("icon_fish").CurrentSprite.name);	// no language suffix: left as it is
		// Called by hand for the non-startup object: under English a Japanese-only object hides.
		later.GetComponent<LanguageSwitch>().SwitchLanguage();
		Assert.False(later.activeSelf);

		// ChangeLanguage flips the process-wide manager. Dispose restores it, and each object must
		// be switched again to follow it.
		LanguageManager.Instance.ChangeLanguage();	// to Japanese, as the debug menu does
		other.GetComponent<LanguageSwitch>().SwitchLanguage();
		later.GetComponent<LanguageSwitch>().SwitchLanguage();
		Assert.False(other.activeSelf);
		Assert.True(later.activeSelf);
		Assert.Equal("button_start_jp", LanguageSprite("button_start_en").CurrentSprite.name);
		Assert.Equal("title_logo_jp", LanguageSprite("title_logo_jp").CurrentSprite.name);
	}

	// The back key window of a scene: the menu's window, the in-game one, the quit confirmation with its message.
	static BackKeyWindowGUI BackKey()
	{
		GameObject root = Object("BackKeyWindowGUI");
		GameObject quit = Window("QuitWindow", root);
		Text message = Add<Text>(Object("Message", quit));
		BackKeyWindowGUI gui = Add<BackKeyWindowGUI>(root, new
		{
			mFilter = Window("Filter", root), mGUI = Object("Window", root), mGameNowGUI = Window("GameNowWindow", root), mQuitWindowGUI = quit,
			mText = Add<AutoTextSetter>(message.gameObject, new { m_Text = message }), m_QuitButton = Add<tk2dSprite>(Object("QuitButton", root)),
		});
		// The window is activated and a frame runs so its start-up code has run before the first
		// back key.
		root.SetActive(true);
		StandInEngine.Frame();
		return gui;
	}

	/// <summary>
	/// One press and one release, each in its own frame, so every call is a fresh key-down.
	/// </summary>
	static void Escape() { Input.SetKey(KeyCode.Escape, true); StandInEngine.Frame(); Input.SetKey(KeyCode.Escape, false); StandInEngine.Frame(); }

	[Fact]
	public void TheBackKeyOnTheMenuOpensTheWindowAndYesQuitsTheApp()
	{
		Menu();
		BackKeyWindowGUI back = BackKey();
		GameObject window = (GameObject)Get(back, "mGUI"), quit = (GameObject)Get(back, "mQuitWindowGUI");
		Assert.False(window.activeSelf);
		// With iPhone as the platform the Escape key is ignored; only the Android run opens the
		// window.
		Application.platform = RuntimePlatform.IPhonePlayer;	// no back key there
		Escape();
		Assert.False(window.activeSelf);

		Application.platform = RuntimePlatform.Android;
		Escape();
		Assert.True(window.activeSelf);
		Assert.True(((GameObject)Get(back, "mFilter")).activeSelf);
		Assert.True(Game.IsOpenBackKeyWindowFlag);
		// After returning, the back-key flag on GameManager is cleared again, so the next Escape
		// can open the window.
		Tap(window, "touchReturnButton", back.gameObject);
		Assert.False(window.activeSelf);
		Assert.False(Game.IsOpenBackKeyWindowFlag);

		Escape();
		// Quit swaps the menu window for the confirmation and fills its message through the
		// AutoTextSetter.
		Tap(window, "touchQuitAppButton", back.gameObject);
		Assert.True(quit.activeSelf);
		Assert.False(window.activeSelf);
		Assert.Equal("アプリを終了しますか？", quit.GetComponentInChildren<Text>().text);
		Escape();	// the window is open already: a second back key changes nothing
		Assert.False(window.activeSelf);
		// No returns to the back-key window rather than to the menu.
		Tap(quit, "touchNoButton", back.gameObject);
		Assert.True(window.activeSelf);
		Assert.False(quit.activeSelf);

		Tap(window, "touchQuitAppButton", back.gameObject);
		// Yes on the quit confirmation requests an application quit.
		Tap(quit, "touchYesButton", back.gameObject);
		Assert.True(Application.quitRequested);
	}

	// The Demo scene, where a game begins: its camera, the stage and the demo's manager.
	static void Demo()
	{
		SceneBase();
		// The stage holds six lakes; DemoManager gets its Animator and an inactive
		// DemoAnimeParent.
		GameObject stage = Object("StageParent"), demo = Object("DemoManager"), parent = Window("DemoAnimeParent", demo);
		GameObject[] lakes = new GameObject[6];
		DemoAnimeParentTbl.DemoAnimeParentInfo[] table = new DemoAnimeParentTbl.DemoAnimeParentInfo[6];	// per lake, per NPC count
		for (int i = 0; i < lakes.Length; i++)
		{
			lakes[i] = Object("Lake" + i, stage);
			// Each lake gets three parent-data slots; the existing note ties them to NPC counts.
			table[i].m_ParentData = new DemoAnimeParentTbl.DemoAnimeParentData[3];
		}
		Add<StageParent>(stage, new { m_Stage = lakes, m_SkyMaterial = new Material[0] });
		DemoAnimeParentTbl positions = Add<DemoAnimeParentTbl>(parent, new { m_DemoAnimeParentInfo = table });
		Add<DemoManager>(demo, new { m_DemoAnime = Add<Animator>(demo), m_DemoAnimeParent = Add<DemoAnimeParent>(parent, new { m_ParentInfoTable = positions }) });
		StandInEngine.ActivateScene(stage, demo);
	}

	[Fact]
	public void TheBackKeyInAGameEndsTheSessionAndGoesBackToTheMainMenu()
	{
		Menu();
		// Loading Demo the usual way through LoadNextScene, with this handler supplying the
		// scene's objects.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Demo") Demo(); };
		Game.LoadNextScene("Demo");
		// Waits, with 600 as the bound, until the DemoManager singleton is alive, then one more
		// second so the game counts as started.
		StandInEngine.RunUntil(() => Singleton<DemoManager>.IsCreateAlive, 600);
		StandInEngine.RunSeconds(1f);
		Assert.True(Game.IsInGameFlag);
		BackKeyWindowGUI back = BackKey();
		GameObject inGame = (GameObject)Get(back, "mGameNowGUI"), quit = (GameObject)Get(back, "mQuitWindowGUI");

		// In a game the back key opens the in-game window instead of the menu's window.
		Escape();
		Assert.True(inGame.activeSelf);
		Assert.False(((GameObject)Get(back, "mGUI")).activeSelf);
		Tap(inGame, "touchQuitButton", back.gameObject);
		Assert.Equal("釣りを終了してメインメニューに戻りますか？", quit.GetComponentInChildren<Text>().text);
		Tap(quit, "touchYesButton", back.gameObject);
		// Yes leaves the game and loads MainMenu. The flags then show that both the session and
		// the back-key window are closed.
		StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 600);
		StandInEngine.RunSeconds(1f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.False(Game.IsOpenBackKeyWindowFlag);
		Assert.False(Game.IsInGameFlag);
		Assert.True(GameObject.Find("GameGUIManager/MainMenuGUI").activeSelf);
	}

	static Text Label(string name, GameObject parent) { return Add<Text>(Object(name, parent)); }

	static AutoTextSetter TextSetter(string name, GameObject parent)
	{
		Text text = Label(name, parent);
		return Add<AutoTextSetter>(text.gameObject, new { m_Text = text });
	}

	/// <summary>
	/// One label per tournament, named with its index, matching the trophy arrays the profile
	/// fills.
	/// </summary>
	static Text[] Labels(string name, GameObject parent)
	{
		Text[] texts = new Text[Bass3Define.TournamentNum];
		for (int i = 0; i < texts.Length; i++) texts[i] = Label(name + i, parent);
		return texts;
	}

	// The profile screen of the main menu: the player's records, trophies per tournament, icons, the ad's back button.
	static ProfileGUI Profile(MainMenuGUI menu)
	{
		// Hidden next to the menu, like the option screen, until openProfileGUI shows it.
		GameObject profile = Window("ProfileGUI", menu.transform.parent.gameObject);
		ProfileGUI gui = Add<ProfileGUI>(profile, new
		{
			m_PlayerName = Label("Name", profile), m_RankText = TextSetter("Rank", profile), m_RankLv = Label("Lv", profile), m_RankExpNum = Label("Exp", profile),
			m_LargeBassMaxWeightText = Label("LMBWeight", profile), m_LargeBassMonsterSizeNumText = Label("LMBMonsters", profile),
			m_SmallBassMaxWeightText = Label("SMBWeight", profile), m_SmallBassMonsterSizeNumText = Label("SMBMonsters", profile),
			mLMBMaxWeightUnitText = TextSetter("LMBUnit", profile), mSMBMaxWeightUnitText = TextSetter("SMBUnit", profile),
			m_MissionClearNum = Label("MissionsCleared", profile), m_MissionStarNum = Label("Stars", profile), m_MainMenuGUI = menu.gameObject,
			m_GoldTrophyNum = Labels("Gold", profile), m_SilverTrophyNum = Labels("Silver", profile), m_BronzeTrophyNum = Labels("Bronze", profile),
			m_ButtonNameEdit = Window("NameEdit", profile), m_TextInput = Add<TextInput>(Object("TextInput", profile), new { nameText = Label("InputName", profile) }),
			m_ProfilePlayerIcon = Add<tk2dSprite>(Object("Face", profile)), m_ClothesIcon = Add<tk2dSprite>(Object("Clothes", profile)),
			mBackRectangle = Add<tk2dSprite>(Window("BackRectangle", profile)), mCanvas = Add<Canvas>(Object("Canvas", profile)), mContent = Object("Content", profile),
			mDrawTournamentIcon = new[] { Add<RawImage>(Object("TournamentIcon", profile)) },
			mLanguageTexture_jp = new Texture[] { new Texture2D(1, 1) { name = "tournament_jp" } }, mLanguageTexture_en = new Texture[] { new Texture2D(1, 1) { name = "tournament_en" } },
		});
		// The menu reaches the profile through this field, as with the option screen.
		Set(menu, "m_ProfileGUI", gui);
		return gui;
	}

	static string Shown(ProfileGUI profile, string field) { return ((Text)Get(profile, field)).text; }

	[Fact]
	public void TheProfileShowsThePlayersRecordsAndClosesBehindAnAdEveryOtherTime()
	{
		MainMenuGUI menu = Menu();
		Game.PlayerName = "バス太郎";
		Game.PlayerData.LV = 12;
		Game.PlayerData.EXP = 3456;
		Game.PlayerData.PlayerRank = GameManager.PlayerRankNum.Veteran;
		// Weights are kept in grams and shown with two decimals: 4120 becomes "4120.00".
		Game.setMaxWeight(0, 4120f);		// grams, as a landing keeps them
		Game.setMaxWeight(1, 1500f);
		Game.setMonsterSizeFishing(0, 3);
		// Missions cleared counts the entries with stars (2 here) and the star total adds them: 3
		// + 2 = 5.
		Game.setStarNum(GameManager.CourseType.CircleLake, 0, 3);
		Game.setStarNum(GameManager.CourseType.LakeAcer, 2, 2);
		// Trophy counts are indexed by tournament: gold 2 at 0, bronze 5 at 9.
		Game.setGoldTrophyNum(0, 2);
		Game.setBronzeTrophyNum(9, 5);
		// Face 4 is shown as the three-digit sprite "icon_l_character004".
		Game.PlayerData.setEquipFace(4);
		ProfileGUI profile = Profile(menu);

		Tap(menu.gameObject, "openProfileGUI");
		StandInEngine.Frame();
		Assert.False(menu.gameObject.activeSelf);
		Assert.Equal("バス太郎", Shown(profile, "m_PlayerName"));
		Assert.Equal("LV 12", Shown(profile, "m_RankLv"));
		Assert.Equal("3456", Shown(profile, "m_RankExpNum"));
		Assert.Equal("ベテラン", profile.transform.Find("Rank").GetComponent<Text>().text);
		Assert.Equal("4120.00", Shown(profile, "m_LargeBassMaxWeightText"));
		Assert.Equal("g", profile.transform.Find("LMBUnit").GetComponent<Text>().text);
		Assert.Equal("3", Shown(profile, "m_LargeBassMonsterSizeNumText"));
		Assert.Equal("1500.00", Shown(profile, "m_SmallBassMaxWeightText"));
		Assert.Equal("2", Shown(profile, "m_MissionClearNum"));
		Assert.Equal("5", Shown(profile, "m_MissionStarNum"));
		Assert.Equal("2", ((Text[])Get(profile, "m_GoldTrophyNum"))[0].text);
		Assert.Equal("5", ((Text[])Get(profile, "m_BronzeTrophyNum"))[9].text);
		Assert.Equal("icon_l_character004", ((tk2dSprite)Get(profile, "m_ProfilePlayerIcon")).CurrentSprite.name);
		Assert.Equal("tournament_jp", ((RawImage[])Get(profile, "mDrawTournamentIcon"))[0].texture.name);

		// Closing shows the rectangle ad; its back button returns to the menu.
		GameObject back = ((tk2dSprite)Get(profile, "mBackRectangle")).gameObject;
		// The first close shows the rectangle ad, whose own close button is what returns to the
		// menu.
		Tap(profile.gameObject, "closeProfileGUI");
		Assert.True(back.activeSelf);
		Tap(back, "closeRectangle", profile.gameObject);
		Assert.False(profile.gameObject.activeSelf);
		Assert.True(menu.gameObject.activeSelf);

		// In English the rank is in English and the weight stays in g (no lbs on this device); the next close skips the ad.
		LanguageManager.Instance.ChangeLanguage();
		Tap(menu.gameObject, "openProfileGUI");
		StandInEngine.Frame();
		Assert.Equal("Veteran", profile.transform.Find("Rank").GetComponent<Text>().text);
		Assert.Equal("g", profile.transform.Find("SMBUnit").GetComponent<Text>().text);
		Tap(profile.gameObject, "closeProfileGUI");
		Assert.False(back.activeSelf);
		Assert.False(profile.gameObject.activeSelf);
		Assert.True(menu.gameObject.activeSelf);
	}

	// The data transfer window the option screen opens: a base, the save side (code issued), the load side (code typed in), the results.
	static DataTakeoverGUI DataTakeover(OptionGUI option, MainMenuGUI menu)
	{
		// The window Options created, inactive, beside the option screen; the parts below are its
		// pages.
		GameObject transfer = (GameObject)Get(option, "m_DataTakeoverGUI");
		GameObject filter = Window("Filter", transfer), confirmation = Window("Confirmation", transfer);
		Add<MeshRenderer>(filter);
		// Save pages show an issued ID and password; load pages read them from the two input
		// fields.
		return Add<DataTakeoverGUI>(transfer, new
		{
			m_OptionGUI = option.gameObject, m_MainMenuGUI = menu.gameObject, mFilter = filter, m_ConfirmationGUI = confirmation,
			m_DataTakeoverBase = Window("Base", transfer), m_DataTakeoverSave = Window("Save", transfer), m_DataTakeoverSaveEnd = Window("SaveEnd", transfer),
			m_DataTakeover = Window("Load", transfer), m_DataTakeoverError = Window("Error", transfer), m_DataTakeoverEnd = Window("LoadEnd", transfer),
			m_DataTakeoverEndBase = Window("SaveTakenOver", transfer), m_ConfirmationText = TextSetter("Message", confirmation),
			m_YesButton = Add<tk2dButton>(Object("Yes", confirmation)), m_NoButton = Add<tk2dButton>(Object("No", confirmation)), m_OkButton = Add<tk2dButton>(Object("Ok", confirmation)),
			mInputId = Add<InputField>(Object("InputId", transfer)), mInputPassword = Add<InputField>(Object("InputPassword", transfer)),
			mDisplayId = Label("Id", transfer), mDisplayPassword = Label("Password", transfer), mDisplayUserId = Label("UserId", transfer),
		});
	}

	// The data transfer window as the player opens it from the option screen (or as the menu opens it by itself).
	static DataTakeoverGUI OpenDataTakeover()
	{
		MainMenuGUI menu = Menu();
		DataTakeoverGUI transfer = ((GameObject)Get(Option(menu), "m_DataTakeoverGUI")).GetComponent<DataTakeoverGUI>();
		// When a transfer is pending the menu has already opened this window, so the option-screen
		// taps are skipped.
		if (!transfer.gameObject.activeSelf)
		{
			Tap(menu.gameObject, "openOptionGUI");
			Tap(Option(menu).gameObject, "OpenDataTakeover");
		}
		return transfer;
	}

	static GameObject Part(DataTakeoverGUI transfer, string field) { return (GameObject)Get(transfer, field); }

	static void TypeAndCheck(DataTakeoverGUI transfer, string id, string password)
	{
		((InputField)Get(transfer, "mInputId")).text = id;
		((InputField)Get(transfer, "mInputPassword")).text = password;
		// CheckID is sent from the load page to the transfer GUI; five frames let the server
		// lookup finish.
		Tap(Part(transfer, "m_DataTakeover"), "CheckID", transfer.gameObject);
		StandInEngine.Frames(5);
	}

	[Fact]
	public void ASaveIsTakenOverToAnotherInstallWithItsIdAndPassword()
	{
		// The first install issues an ID and a password and stores the save on the server.
		DataTakeoverGUI transfer = OpenDataTakeover();
		// This save data is what must reappear on the second install.
		Game.AddPlayerMoney(4200);
		Game.PlayerData.LV = 7;
		Game.PlayerData.setFacePurchased(3);
		Game.PlayerData.setEquipFace(3);
		// 12e6 + 345 = 12,000,345; after the transfer the two event values read back as 12 and
		// 345.
		Game.setEventIndexData((int)Game.CurrentEvent, 12e6 + 345);	// this event's record: 12 and 345, as SendEventData keeps it
		Assert.True(Part(transfer, "m_DataTakeoverBase").activeSelf);
		Assert.Equal(Game.NiftyCloudData.UserId, ((Text)Get(transfer, "mDisplayUserId")).text);
		Tap(Part(transfer, "m_DataTakeoverBase"), "OpenDataTakeoverSave", transfer.gameObject);
		// Issuing the code uploads the save; five frames let that finish before the code is read.
		Tap(Part(transfer, "m_DataTakeoverSave"), "OpenDataTakeoverSaveEnd", transfer.gameObject);
		StandInEngine.Frames(5);
		string id = ((Text)Get(transfer, "mDisplayId")).text, password = ((Text)Get(transfer, "mDisplayPassword")).text;
		Assert.True(Part(transfer, "m_DataTakeoverSaveEnd").activeSelf);
		// The ID is eight and the password four characters from A–Z and 2–9.
		Assert.Matches("^[A-Z2-9]{8}$", id);
		Assert.Matches("^[A-Z2-9]{4}$", password);
		// Exactly one server row is expected; its object ID and the transfer flag are kept in the
		// local save.
		NCMB.NCMBObject row = Assert.Single(NCMB.NCMBStandIn.All("DataMigrationData_Google"));
		Assert.Equal(id, row["DataMigrationID"]);
		Assert.Equal(4200L, row["Coin"]);
		Assert.Equal(row.ObjectId, Game.NiftyCloudData.DataTakeoverObjectId);
		Assert.True(Game.NiftyCloudData.DataTakeoverFlag);

		// Another install: a wrong password or ID shows the error, the right pair brings the save back.
		StandInEngine.Reset();
		// A second save folder acts as another install; Dispose deletes it.
		Application.persistentDataPath = SaveFolder + "-b";
		transfer = OpenDataTakeover();
		Tap(Part(transfer, "m_DataTakeoverBase"), "OpenDataTakeover", transfer.gameObject);
		// A password that surely differs from the issued one, so the check must fail.
		TypeAndCheck(transfer, id, password == "AAAA" ? "BBBB" : "AAAA");
		Assert.True(Part(transfer, "m_DataTakeoverError").activeSelf);
		// A failed check leaves the new install's save untouched.
		Assert.Equal(0, Game.PlayerMoney);
		Tap(Part(transfer, "m_DataTakeoverError"), "BackDataTakeoverError", transfer.gameObject);
		TypeAndCheck(transfer, "NOSUCHID", password);
		Assert.True(Part(transfer, "m_DataTakeoverError").activeSelf);
		Tap(Part(transfer, "m_DataTakeoverError"), "BackDataTakeoverError", transfer.gameObject);
		TypeAndCheck(transfer, id, password);
		Assert.True(Part(transfer, "m_DataTakeoverEnd").activeSelf);
		Assert.Equal(4200, Game.PlayerMoney);
		Assert.Equal(7, Game.PlayerLV);
		Assert.Equal(3, Game.PlayerData.getEquipFace());
		Assert.Equal(new[] { 12, 345 }, new[] { Game.getEventData00(), Game.getEventData01() });
		// The row's ReceiveParameter of 1 marks the save as received.
		Assert.Equal(1L, NCMB.NCMBStandIn.All("DataMigrationData_Google")[0]["ReceiveParameter"]);
		Tap(Part(transfer, "m_DataTakeoverEnd"), "ReturnMainmenu2", transfer.gameObject);
		Assert.True(GameObject.Find("GameGUIManager/MainMenuGUI").activeSelf);
		// The restart shows the received save was written out on the second install.
		StandInEngine.Reset();
		Program.Start();
		Assert.Equal(4200, Game.PlayerMoney);
		Assert.True(Game.PlayerData.getFacePurchased(3));

		// Back on the first install: the taken-over save is wiped there and the server row removed.
		StandInEngine.Reset();
		// Back on the first folder, the stored transfer flag makes the menu open the transfer
		// window on its save-end page.
		Application.persistentDataPath = SaveFolder;
		transfer = OpenDataTakeover();
		Assert.True(Part(transfer, "m_DataTakeoverSaveEnd").activeSelf);
		Assert.Equal(id, ((Text)Get(transfer, "mDisplayId")).text);
		// Confirming there wipes the local save and deletes the server row.
		Tap(Part(transfer, "m_DataTakeoverSaveEnd"), "OpenConfirmation", transfer.gameObject);
		StandInEngine.Frames(5);
		Assert.True(Part(transfer, "m_DataTakeoverEndBase").activeSelf);
		Assert.Empty(NCMB.NCMBStandIn.All("DataMigrationData_Google"));
		Assert.Equal(0, Game.PlayerMoney);
		Assert.False(Game.NiftyCloudData.DataTakeoverFlag);
	}
}
