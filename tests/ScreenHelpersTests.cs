// Jobs of the screen helpers: screen fade and scene change, effects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds only the objects it needs with Object and Add and wakes them together through
/// StandInEngine.ActivateScene; tests that need the whole start program go through Program instead.
/// </summary>
public class ScreenHelpersTests : SceneTest
{
	// The resident objects GameManager needs when it wakes: the GUI camera and the sound manager.
	static GameObject[] GameManagers()
	{
		// The objects are returned in this order, so a caller can take the GUI camera as element
		// 0, as the held-button test does.
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		GameObject sound = Object("SoundManager");
		Add<SoundManager>(sound);
		GameObject game = Object("GameManager");
		Add<GameManager>(game);
		return new[] { camera, sound, game };
	}

	static void ReturningPlayerAtTheMainMenu()
	{
		// Program.Start runs the title scene; with FirstStart set before the tap, the tap leads to
		// MainMenu, which is checked before any test goes on.
		TitleGameGUI title = Program.Start();
		Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
		Program.Tap(title);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SceneChangesFadeOutLoadTheSceneAndFadeBackIn()
	{
		ReturningPlayerAtTheMainMenu();
		Fade fade = Singleton<Fade>.Instance;
		// The fade's private filter object is read by reflection; whether it is active and its
		// material alpha show how far the fade has gone.
		GameObject filter = (GameObject)Get(fade, "filter");
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.FreeFishing;
		// The Game scene brings no objects of its own here, so each time Game loads this handler
		// adds a GUI camera and a debug manager with empty params and wakes them together.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name != "Game") return;
			GameObject camera = Object("GUICamera");
			camera.AddComponent<Camera>();
			GameObject debug = Object("DebugManager");
			Add<DebugManager>(debug, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
			StandInEngine.ActivateScene(camera, debug);
		};

		Singleton<GameManager>.Instance.LoadGameScene();
		// A quarter second into the change, the filter is on and partly opaque while MainMenu is
		// still the active scene: the load waits for the fade-out.
		StandInEngine.RunSeconds(0.25f);
		Assert.True(filter.activeSelf);
		float halfway = filter.GetComponent<Renderer>().material.color.a;
		Assert.InRange(halfway, 0.01f, 0.999f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

		// Once Game is active, within RunUntil's limit of 300, the filter is fully opaque: alpha 1
		// to three decimals.
		Assert.True(StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "Game", 300));
		Assert.Equal(1f, filter.GetComponent<Renderer>().material.color.a, 3);

		// Back to the menu: the menu's Start fades in and its callback runs once the filter is gone.
		Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
		// After MainMenu is active, one more second lets the menu's fade-in finish, leaving the
		// filter inactive with alpha 0.
		Assert.True(StandInEngine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 300));
		StandInEngine.RunSeconds(1f);
		Assert.False(filter.activeSelf);
		Assert.Equal(0f, filter.GetComponent<Renderer>().material.color.a, 3);
	}

	[Fact]
	public void EffectsAppearAtTheirPlaceAndRemoveThemselves()
	{
		GameObject splash = Object("Splash");
		// The splash is a half-second, non-looping particle system that its
		// DestroyAliveCheckEffect removes; the ripple is removed by its DestroyEffectTimer after
		// 0.3 s.
		ParticleSystem splashParticles = Add<ParticleSystem>(splash, new { m_Duration = 0.5f, m_Loop = false });
		Add<DestroyAliveCheckEffect>(splash);
		GameObject ripple = Object("Ripple");
		Add<ParticleSystem>(ripple);
		Add<DestroyEffectTimer>(ripple, new { mTimer = 0.3f });
		foreach (GameObject prefab in new[] { splash, ripple })
		{
			// Each prefab is registered as an asset and made active, so callEffect makes copies of
			// it rather than using it.
			StandInEngine.MakeAsset(prefab);
			prefab.SetActive(true);
		}
		GameObject gui = Object("GUIEffect");
		Add<ParticleSystem>(gui);
		GameObject manager = Object("EffectManager");
		// The table holds every index up to Bubble_fish_00, but only Splash00 and Ripple get
		// prefabs, so every other type, Flash included, stays null.
		GameObject[] effects = new GameObject[(int)EffectManager.EffectType.Bubble_fish_00 + 1];
		effects[(int)EffectManager.EffectType.Splash00] = splash;
		effects[(int)EffectManager.EffectType.Ripple] = ripple;
		EffectManager effectManager = Add<EffectManager>(manager, new { m_Effect = effects, m_GUIEffects = gui.GetComponent<ParticleSystem>() });
		GameObject lure = Object("Lure");
		lure.transform.position = new Vector3(3f, 0f, 7f);
		StandInEngine.ActivateScene(gui, manager, lure);
		StandInEngine.Frame();

		// Given a GameObject, callEffect parents the copy to it and places it at its position
		// (3,0,7); given a Vector3, it places the copy at that point.
		GameObject onLure = effectManager.callEffect(EffectManager.EffectType.Splash00, lure);
		GameObject onWater = effectManager.callEffect(EffectManager.EffectType.Ripple, new Vector3(-2f, 0f, 4f));
		// A type whose prefab slot is null gives back null instead of an object.
		Assert.Null(effectManager.callEffect(EffectManager.EffectType.Flash, lure));
		Assert.Same(lure.transform, onLure.transform.parent);
		Assert.Equal(new Vector3(3f, 0f, 7f), onLure.transform.position);
		Assert.Equal(new Vector3(-2f, 0f, 4f), onWater.transform.position);
		// The prefab keeps its own ParticleSystem after the copies are made.
		Assert.True(splash.GetComponent<ParticleSystem>() == splashParticles);

		// At 0.2 s neither run has ended, so both copies still exist.
		StandInEngine.RunSeconds(0.2f);
		Assert.True(onLure);
		Assert.True(onWater);
		// By 0.7 s the splash has passed its 0.5 s duration and the ripple its 0.3 s timer, so
		// both copies are destroyed, while the lure they hung on remains.
		StandInEngine.RunSeconds(0.5f);
		Assert.False(onLure);
		Assert.False(onWater);
		Assert.True(lure);
	}

	[Fact]
	public void SharingHandsOverTheTextAndTheScreenshot()
	{
		// The event reward window's Share button.
		GameObject window = Object("EventRewardWindowGUI"), share = Object("Share", window);
		// The filter, frame, share logo and OK button are bare children; only Share gets a
		// tk2dButton, which sends TouchShareButton to the window.
		Add<EventRewardWindowGUI>(window, new { mFilter = Object("Filter", window), mParent = Object("Window", window), mShareButton = share, mShareLogo = Object("ShareLogo", window), mOkButton = Object("OK", window) });
		Add<tk2dButton>(share, new { targetObject = window, messageName = "TouchShareButton" });
		StandInEngine.ActivateScene(GameManagers().Append(window).ToArray());
		// The recorded calls are cleared so only what this press causes is compared.
		SocialConnector.calls.Clear();

		// The press hides the button at once, but the share is delayed: nothing is recorded after
		// 1 s, and by 2.5 s the window has closed.
		share.GetComponent<tk2dButton>().Press();
		Assert.False(share.activeSelf);
		StandInEngine.RunSeconds(1f);
		Assert.Empty(SocialConnector.calls);
		StandInEngine.RunSeconds(1.5f);
		Assert.False(window.activeSelf);	// closed after two seconds

		// The screenshot is written under persistentDataPath, which SceneTest points at the
		// per-test folder, and the same path goes into the single share call along with the text
		// and link.
		string image = System.IO.Path.Combine(Application.persistentDataPath, "shareimage.png");
		Assert.True(System.IO.File.Exists(image));
		Assert.Equal(new[] { "Share(Bass3DII \n, https://apps.example/details?id=bassfishing3DII \n, " + Application.persistentDataPath + "/shareimage.png)" }, SocialConnector.calls);
	}

	[Fact]
	public void EveryEventDataOfAnExecuterIsTriggered()
	{
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		// Every log line is collected; the handler is removed in finally so it cannot outlive this
		// test.
		Application.LogCallback listen = (text, stack, type) => log.Add(text);
		Application.logMessageReceived += listen;
		try
		{
			SimpleEventData open = ScriptableObject.CreateInstance<SimpleEventData>();
			Set(open, "m_TypeName", "OpenShop");
			SimpleEventData close = ScriptableObject.CreateInstance<SimpleEventData>();
			Set(close, "m_TypeName", "CloseShop");
			GameObject manager = Object("EventManager");
			Add<EventManager>(manager);
			GameObject button = Object("ShopButton");
			// The null entry between the two events is skipped: exactly two TriggerEvent lines
			// come out, in array order, each with the event's name and its Type.
			EventExecuter executer = Add<EventExecuter>(button, new { _ClickEventArray = new BaseEventData[] { open, null, close } });
			StandInEngine.ActivateScene(manager, button);

			executer.Exec();
			Assert.Equal(new[] { "TriggerEvent : OpenShop(" + open.Type + ")", "TriggerEvent : CloseShop(" + close.Type + ")" }, log);
			// The two events end up with different Type values even though they were built the
			// same way.
			Assert.NotEqual(open.Type, close.Type);
		}
		finally { Application.logMessageReceived -= listen; }
	}

	[Fact]
	public void TheGuideShowsItsTextAndIcon()
	{
		GameObject guide = Object("Guide");
		tk2dSprite text = Add<tk2dSprite>(Object("Text", guide));
		tk2dSprite icon = Add<tk2dSprite>(Object("Icon", guide));
		Add<GuideManager>(guide, new { guideText = text, guideIcon = icon });
		GameObject window = Object("GuideWindow");
		tk2dSprite windowText = Add<tk2dSprite>(Object("Text", window));
		tk2dSprite windowIcon = Add<tk2dSprite>(Object("Icon", window));
		Add<GuideWindowGUI>(window, new { guideText = windowText, guideIcon = windowIcon });
		StandInEngine.ActivateScene(guide, window);

		// GuideManager is reached through its singleton while the window is sent SetGuideText as a
		// message; each sets its sprites from the names it is given.
		Singleton<GuideManager>.Instance.SetGuideText("guide_text_casting");
		Singleton<GuideManager>.Instance.SetGuideIcon("guide_beginner");
		window.SendMessage("SetGuideText", "guide_text_fight");
		Assert.Equal("guide_text_casting", text.CurrentSprite.name);
		Assert.Equal("gude_veteran", icon.CurrentSprite.name);
		Assert.Equal("guide_text_fight", windowText.CurrentSprite.name);
	}

	/// <summary>
	/// Returns a tk2dSprite on a new child placed at the given local position.
	/// </summary>
	static tk2dSprite Sprite(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Object(name, parent);
		go.transform.localPosition = position;
		return Add<tk2dSprite>(go);
	}

	[Fact]
	public void PositionsAndSpritesAreScaledByTheScreenAgainst960x640Once()
	{
		// Uniform scalers take the smaller of the two factors, 1.5.
		Screen.SetResolution(1920, 960, true);  // 2 wide, 1.5 high
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		Add<tk2dCamera>(camera);
		GameObject app = Object("AppInfo");
		Add<AppInfo>(app);
		GameObject gui = Object("GUI");
		GameObject label = Object("Label", gui);
		label.transform.localPosition = new Vector3(100f, 40f, 5f);
		Add<AutoScalePosition>(label);
		tk2dSprite icon = Sprite("Icon", gui, new Vector3(10f, 20f, 0f));
		tk2dSprite badge = Sprite("Badge", icon.gameObject, new Vector3(4f, 4f, 0f));
		Add<AutoScaleSprite>(badge.gameObject);
		// The icon's scaler is added after its child's, and Scaling is called again by hand once
		// the scene is awake; the asserts show every value scaled once, not compounded.
		AutoScaleSprite iconScale = Add<AutoScaleSprite>(icon.gameObject);
		tk2dSprite banner = Sprite("Banner", gui, new Vector3(10f, 10f, 0f));
		tk2dSprite bannerText = Sprite("Text", banner.gameObject, new Vector3(2f, 2f, 0f));
		Add<AutoScaleSpriteXY>(bannerText.gameObject);
		Add<AutoScaleSpriteXY>(banner.gameObject);
		tk2dSprite frame = Sprite("Frame", gui, new Vector3(5f, 5f, 0f));
		Add<AutoScaleSpriteEnlarge>(frame.gameObject);
		GameObject caption = Object("Caption", gui);
		caption.AddComponent<RectTransform>();
		caption.transform.localPosition = new Vector3(100f, 50f, 0f);
		Add<AutoScaleUnityGUI>(caption, new { mStringPosYFlag = false });  // left-anchored, 100 wide, the smaller scale
		StandInEngine.ActivateScene(camera, app, gui);
		iconScale.Scaling();

		// AutoScalePosition scales each axis by its own factor and leaves z alone: (100,40,5)
		// becomes (200,60,5).
		Assert.Equal(new Vector3(200f, 60f, 5f), label.transform.localPosition);
		// The icon moves from (10,20) to (20,30) but takes a uniform 1.5 scale; the badge under it
		// moves from (4,4) to (6,6) with the same 1.5 scale.
		Assert.Equal(new Vector3(20f, 30f, 0f), icon.transform.position);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), icon.scale);
		Assert.Equal(new Vector3(6f, 6f, 0f), badge.transform.localPosition);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), badge.scale);
		// AutoScaleSpriteXY uses both factors for position and scale: the banner goes from (10,10)
		// to (20,15) with scale (2,1.5), and its text from (2,2) to (4,3).
		Assert.Equal(new Vector3(20f, 15f, 0f), banner.transform.localPosition);
		Assert.Equal(new Vector3(2f, 1.5f, 1f), banner.scale);
		Assert.Equal(new Vector3(4f, 3f, 0f), bannerText.transform.localPosition);
		// AutoScaleSpriteEnlarge also stretches the sprite to (2,1.5).
		Assert.Equal(new Vector3(2f, 1.5f, 1f), frame.scale);
		// The caption's y goes from 50 to 75 by 1.5, while its x ends at 175 and its scale at
		// (1.5,1.5,1.125).
		Assert.Equal(new Vector3(175f, 75f, 0f), caption.transform.localPosition);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.125f), caption.transform.localScale);
	}

	// Stands for whatever object a scene's button sends its message to.
	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Counts the Repeat messages sent to it, which tells a test how often a target was
		/// reached.
		/// </summary>
		public int count;
		void Repeat() { count++; }
	}

	[Fact]
	public void AHeldButtonRepeatsItsMessageAndAFixedButtonUsesTheGUICamera()
	{
		// managers[0] is the GUI camera, which ButtonFix should hand to the button as its view
		// camera.
		GameObject[] managers = GameManagers();
		GameObject target = Object("Boat");
		Receiver receiver = Add<Receiver>(target);
		GameObject arrow = Object("RightArrow");
		arrow.transform.position = new Vector3(0f, 0f, 10f);
		Add<BoxCollider>(arrow);
		Add<ButtonDown>(arrow, new { targetObj = target, sendMessage = "Repeat" });
		tk2dButton fixedButton = Add<tk2dButton>(arrow);
		Add<ButtonFix>(arrow);
		StandInEngine.ActivateScene(managers.Concat(new[] { target, arrow }).ToArray());

		Input.mousePosition = new Vector3(900f, 600f, 0f);  // beside the arrow
		Input.SetMouseButton(0, true);
		StandInEngine.Frames(2);
		Input.SetMouseButton(0, false);
		StandInEngine.Frame();
		// Holding beside the arrow for two frames sends nothing.
		Assert.Equal(0, receiver.count);
		Assert.Same(managers[0].GetComponent<Camera>(), fixedButton.viewCamera);

		// (480,320) is the centre of the 960x640 screen, where the arrow lies.
		Input.mousePosition = new Vector3(480f, 320f, 0f);  // on it
		Input.SetMouseButton(0, true);
		StandInEngine.Frames(4);
		Input.SetMouseButton(0, false);
		StandInEngine.Frames(2);
		// Four held frames on the arrow send Repeat four times, one per frame, and the two frames
		// after release add none.
		Assert.Equal(4, receiver.count);
	}

	static OwnCompanyAdsCirculation.URLNameTable Page(string name)
	{
		// A link-table entry whose Japanese and English URLs are built from the name with _jp or
		// _en added.
		OwnCompanyAdsCirculation.URLNameTable page = new OwnCompanyAdsCirculation.URLNameTable();
		page.name = name;
		page.URLName.Url_jp = "http://www.raldatia.jp/" + name + "_jp.html";
		page.URLName.Url_en = "http://www.raldatia.jp/" + name + "_en.html";
		return page;
	}

	[Fact]
	public void BannersRotateAndAPressOpensThePageInThePlayersLanguage()
	{
		GameObject menu = Object("MainMenuGUI");
		tk2dSprite[] banners = { Add<tk2dSprite>(Object("Banner0", menu)), Add<tk2dSprite>(Object("Banner1", menu)) };
		tk2dButton[] presses = { CourseMissionEventTests.Button(banners[0].gameObject, menu, "PressAdButton0"), CourseMissionEventTests.Button(banners[1].gameObject, menu, "PressAdButton1") };
		string[] names = { "fly2", "bass", "bass3", "gp" };
		OwnCompanyAdsCirculation ads = Add<OwnCompanyAdsCirculation>(menu, new
		{
			ads = banners, totalAdsCount = 4, m_SpriteName_Android = new[] { "ad18", "ad00", "ad17", "moregames" },
			m_URLNameTable_Android = Array.ConvertAll(names, Page)
		});
		GameObject more = Object("MoreGames");
		Add<MoreGameView>(more, new { targetURL = "http://www.raldatia.jp/apps/" });
		tk2dButton moreGames = CourseMissionEventTests.Button(Object("MoreGamesButton", menu), more, "OpenURL");
		GameObject oneClick = Object("OneClick");
		Add<OneClickView>(oneClick, new { targetURL = "http://www.raldatia.jp/one/" });
		tk2dButton oneClickPress = CourseMissionEventTests.Button(Object("OneClickButton", menu), oneClick, "OpenURL");
		GameObject newGame = Object("NewGame");
		Add<URLOpenGUI>(newGame, new { m_URLName = "BassFishing3DII", m_NameTable = new[] { Page("bass3") } });
		StandInEngine.ActivateScene(GameManagers().Concat(new[] { menu, more, oneClick, newGame }).ToArray());

		// Each banner's press opens the page of the banner it shows.
		for (int i = 0; i < names.Length; i++)
		{
			// Change is called before each pair, so the two banners show consecutive ads, ad i
			// going to banner i%2: after the second Change, i=2 and i=3 show ad17 and moregames.
			if (i % 2 == 0) ads.Change();
			Assert.Equal(new[] { "ad18", "ad00", "ad17", "moregames" }[i] + "_jp", banners[i % 2].CurrentSprite.name);
			presses[i % 2].Press();
			// With the default language, a press opens the Japanese page of the ad the banner
			// shows.
			Assert.Equal("http://www.raldatia.jp/" + names[i] + "_jp.html", Application.openedURL);
		}
		// A third Change wraps past the fourth ad back to the first, and GameManager records 2 as
		// the next index.
		ads.Change();
		Assert.Equal("ad18_jp", banners[0].CurrentSprite.name);
		Assert.Equal(2, Singleton<GameManager>.Instance.NextDisplayOwnCompanyAdIndex);

		// In English the same banner opens its _en page; the more-games and one-click views open
		// their target URL plus android_en.html, and URLOpenGUI answers OpenURl with its entry's
		// English page.
		Application.systemLanguage = SystemLanguage.English;
		presses[0].Press();
		Assert.Equal("http://www.raldatia.jp/fly2_en.html", Application.openedURL);
		moreGames.Press();
		Assert.Equal("http://www.raldatia.jp/apps/android_en.html", Application.openedURL);
		oneClickPress.Press();
		Assert.Equal("http://www.raldatia.jp/one/android_en.html", Application.openedURL);
		newGame.SendMessage("OpenURl");
		Assert.Equal("http://www.raldatia.jp/bass3_en.html", Application.openedURL);
	}

	[Fact]
	public void TweenAnimationsRunToTheirEndValueAndSendTheirMessage()
	{
		GameObject target = Object("Window");
		Receiver receiver = Add<Receiver>(target);
		GameObject gui = Object("GUI");
		GameObject scaled = Object("Button", gui);
		// Each of these starts by itself through beginningStart, runs 0.5 s toward its end value,
		// and then sends Repeat to the target.
		Add<ScaleBouncingAnimation>(scaled, new { lastScale = new Vector2(2f, 3f), scalingTime = 0.5f, beginningStart = true, targetObject = target, methodName = "Repeat" });
		GameObject turned = Object("Reel", gui);
		Add<RotationBouncingAnimation>(turned, new { rotationVector = new Vector3(0f, 0f, 90f), rotationTime = 0.5f, beginningStart = true, targetObject = target, methodName = "Repeat" });
		tk2dSprite faded = Add<tk2dSprite>(Object("Banner", gui));
		Add<SpriteAlphaBouncingAnimation>(faded.gameObject, new { sprite = faded, lastAlpha = 0.25f, scalingTime = 0.5f, beginningStart = true, targetObject = target, methodName = "Repeat" });
		UnityEngine.UI.Text text = Add<UnityEngine.UI.Text>(Object("Message", gui));
		Add<SpriteAlphaBouncingAnimationUnityText>(text.gameObject, new { text = text, lastAlpha = 0f, scalingTime = 0.5f, beginningStart = true, targetObject = target, methodName = "Repeat" });
		GameObject falling = Object("Coin", gui);
		// The fall passes through two targets in 0.3 s and then 0.2 s and sends a message after
		// each; it starts only through StartAnimation.
		FallBouncingAnimation fall = Add<FallBouncingAnimation>(falling, new { targetPositions = new[] { new Vector2(0f, 100f), new Vector2(0f, 40f) }, moveTimes = new[] { 0.3f, 0.2f }, targetObject = target, methodName = "Repeat" });
		StandInEngine.ActivateScene(target, gui);
		fall.StartAnimation(Vector2.one);

		StandInEngine.RunSeconds(0.2f);
		Assert.Equal(0, receiver.count);
		// At 0.2 s no 0.5 s run has ended, so no message has arrived and the sprite's alpha lies
		// between 1 and its end value of 0.25.
		Assert.InRange(faded.color.a, 0.3f, 0.95f);
		// After 1.2 s in total, every run has ended and stays at its final value.
		StandInEngine.RunSeconds(1f);

		Assert.Equal(6, receiver.count);  // one each, two for the two falls
		Assert.Equal(new Vector3(2f, 3f, 1f), scaled.transform.localScale);
		// Angles are compared to two decimals and alphas to three.
		Assert.Equal(90f, turned.transform.eulerAngles.z, 2);
		Assert.Equal(0.25f, faded.color.a, 3);
		Assert.Equal(0f, text.color.a, 3);
		Assert.Equal(new Vector3(0f, 40f, 0f), falling.transform.position);
	}

	[Fact]
	public void FrameAnimationsFollowTheClockAndCountersShowTheirDigits()
	{
		GameObject gui = Object("GUI");
		tk2dSprite blink = Add<tk2dSprite>(Object("Blink", gui));
		// The blink alpha follows PingPong(time × 0.5, 1), which the first assert recomputes from
		// the same clock.
		Add<Tk2dAlphaSet>(blink.gameObject, new { AlphaRate = 0.5f });
		GameObject model = Object("ShopPlayer", gui);
		// The model turns 30 degrees a second around y, so its angle equals 30 × Time.time.
		Add<ModelRotation>(model, new { m_RotationValue = new Vector3(0f, 30f, 0f) });
		tk2dSprite[] digits = new tk2dSprite[4];
		GameObject counter = Object("Coins", gui);
		for (int i = 0; i < digits.Length; i++)
		{
			digits[i] = Add<tk2dSprite>(Object("Digit" + i, counter));
			Add<MeshRenderer>(digits[i].gameObject);
		}
		// Right-aligned digits fill from the last sprite, and the unused leading ones are hidden.
		NumberCounter number = Add<NumberCounter>(counter, new { baseSpriteName = "num_", numbers = digits, align = NumberCounter.Type.RightAligned });
		tk2dSprite arrow = Add<tk2dSprite>(Object("LeftArrow", gui));
		Add<FitWallUI>(arrow.gameObject);
		GameObject line = Object("Description", gui);
		tk2dSprite[] letters = new tk2dSprite[3];
		for (int i = 0; i < letters.Length; i++)
		{
			letters[i] = Add<tk2dSprite>(Object("Letter" + i, line));
			Add<MeshRenderer>(letters[i].gameObject);
		}
		letters[1].gameObject.SetActive(false);  // a hidden letter takes no room
		GameObject mark = Object("Centre", line);
		mark.transform.localPosition = new Vector3(10f, 0f, 0f);
		// StringSpriteData is a private nested type, so the one-entry array is created and filled
		// by reflection.
		Type lineType = typeof(StringSprite).GetNestedType("StringSpriteData", System.Reflection.BindingFlags.NonPublic);
		Array lines = Array.CreateInstance(lineType, 1);
		lines.SetValue(Activator.CreateInstance(lineType, true), 0);
		Set(lines.GetValue(0), "descriptionLine", letters);
		Set(lines.GetValue(0), "descriptionLinePoint", mark.transform);
		StringSprite description = Add<StringSprite>(line, new { stringSpriteData = lines });
		StandInEngine.ActivateScene(gui);

		StandInEngine.RunSeconds(1.5f);
		Assert.Equal(Mathf.PingPong(Time.time * 0.5f, 1f), blink.color.a, 3);
		Assert.Equal(30f * Time.time, model.transform.eulerAngles.y, 1);
		Assert.Equal(-479.5f, arrow.transform.position.x);  // pinned to the left wall of the 960-wide screen

		// SetAligned centres the visible letters on the mark at x = 10; the hidden letter takes no
		// room, so the other two land at 9.5 and 10.5.
		description.SetAligned();
		Assert.Equal(9.5f, letters[0].transform.localPosition.x);
		Assert.Equal(10.5f, letters[2].transform.localPosition.x);

		// 305 needs three of the four digit sprites: the first is hidden and the rest show num_3,
		// num_0 and num_5; 7 leaves only the last one showing.
		number.SetNum(305);
		Assert.Equal(new[] { false, true, true, true }, Array.ConvertAll(digits, d => d.gameObject.activeSelf));
		Assert.Equal(new[] { "num_3", "num_0", "num_5" }, Array.ConvertAll(digits[1..], d => d.CurrentSprite.name));
		number.SetNum(7);
		Assert.Equal(new[] { false, false, false, true }, Array.ConvertAll(digits, d => d.gameObject.activeSelf));
		Assert.Equal("num_7", digits[3].CurrentSprite.name);
	}

	static void Press(string button)
	{
		// The next frame's GUI pass answers the named button; a drawn button consumes the name and
		// leaves it null.
		GUI.hostPressedButton = button;
		StandInEngine.Frame();
	}

	[Fact]
	public void TheDebugMenuDoesWhatItsButtonsSayOnlyInDebugMode()
	{
		DebugParams debugParams = ScriptableObject.CreateInstance<DebugParams>();
		// isPlayerLvMode and isMoner enable the level and money buttons; isDebugMode stays off for
		// the first half of the test.
		Set(debugParams, "isPlayerLvMode", true);
		Set(debugParams, "isMoner", true);
		GameObject debug = Object("DebugManager");
		Add<DebugManager>(debug, new { debugParams });
		GameObject camera = Object("GUICamera");
		Add<Camera>(camera);
		GameObject sound = Object("SoundManager");
		Add<SoundManager>(sound);
		GameObject game = Object("GameManager");
		PlayerExpTbl.PlayerExp[] rows = new PlayerExpTbl.PlayerExp[100];
		// Level lv needs lv × 100 experience, so one level-up from 1 gives level 2 with 200
		// experience.
		for (int lv = 0; lv < rows.Length; lv++) rows[lv].m_exp = lv * 100;
		PlayerExpTbl exp = Add<PlayerExpTbl>(game, new { m_PlayerExpInfo = rows });
		Add<GameManager>(game, new { m_PlayerExpInfoTbl = exp });
		StandInEngine.ActivateScene(debug, camera, sound, game);
		GameManager manager = Singleton<GameManager>.Instance;

		Press("Debug");
		Press("MonerUp");
		Assert.Equal("MonerUp", GUI.hostPressedButton);  // not drawn: debug mode is off
		Assert.Equal(0, manager.PlayerData.Money);

		Set(debugParams, "isDebugMode", true);
		GUI.hostPressedButton = null;
		Press("Debug");
		Press("MonerUp");
		Press("MonerUp");
		Press("PlLvUp");
		Assert.Null(GUI.hostPressedButton);
		// Each MonerUp adds 1000, so two presses make 2000.
		Assert.Equal(2000, manager.PlayerData.Money);
		Assert.Equal(2, manager.PlayerLV);
		Assert.Equal(200, manager.PlayerEXP);
		// Three MonerDown presses from 2000 end at 0, not below.
		Press("MonerDown");
		Press("MonerDown");
		Press("MonerDown");
		Assert.Equal(0, manager.PlayerData.Money);
	}

	[Fact]
	public void TheDebugTimeStopHoldsTheStageClockUntilTimeStart()
	{
		// Game is loaded first so the stage objects made next belong to it.
		SceneManager.LoadScene("Game");
		StandInEngine.Frame();
		DebugParams debugParams = ScriptableObject.CreateInstance<DebugParams>();
		Set(debugParams, "isDebugMode", true);
		Set(debugParams, "isFishSizeType", true);
		GameObject debug = Object("DebugManager");
		Add<DebugManager>(debug, new { debugParams });
		GameObject stage = Object("StageFlow");
		// With m_MinuteTime at 0.5, two seconds of running add 4 to the game time.
		StageFlow clock = Add<StageFlow>(stage, new { m_MinuteTime = 0.5f });
		StandInEngine.ActivateScene(GameManagers().Concat(new[] { debug, stage }).ToArray());

		// DebugFishing opens the fishing debug menu, where TimeStop and TimeStart are drawn.
		Press("DebugFishing");
		Press("TimeStop");
		float stopped = clock.getGameTime();
		StandInEngine.RunSeconds(2f);
		// While stopped, two seconds leave the game time unchanged.
		Assert.Equal(stopped, clock.getGameTime());
		Press("TimeStart");
		StandInEngine.RunSeconds(2f);
		// After TimeStart, the same two seconds add 4, compared to zero decimals.
		Assert.Equal(stopped + 4f, clock.getGameTime(), 0);
	}
}
