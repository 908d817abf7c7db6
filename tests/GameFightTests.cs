// The Game scene's fight, landing, catch log and time-up, items, NPC anglers, rewarded videos and
// stage pieces, each with the part of the scene it reaches.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameFightTests : SceneTest
{
	// --- the Game scene's part ---

	internal static GameObject Child(string name, GameObject parent, bool active = true)
	{
		// New children are active unless asked otherwise; Banner and many windows pass false.
		GameObject go = Object(name, parent);
		go.SetActive(active);
		return go;
	}

	internal static tk2dSprite Sprite(string name, GameObject parent, bool active = true) { return Add<tk2dSprite>(Child(name, parent, active)); }

	// A banner as MessageGUI and RodButtonGUI show it: sprite, scale and alpha bouncing.
	static GameObject Banner(string name, GameObject parent, bool active = false)
	{
		// Both bouncing components get a 0.5 s scaling time. Callers that need a callback later
		// set targetObject and methodName on them through Set.
		tk2dSprite sprite = Sprite(name, parent, active);
		Add<ScaleBouncingAnimation>(sprite.gameObject, new { scalingTime = 0.5f, lastScale = Vector2.one });
		Add<SpriteAlphaBouncingAnimation>(sprite.gameObject, new { sprite, scalingTime = 0.5f });
		return sprite.gameObject;
	}

	/// <summary>
	/// The button gets a sprite, a BoxCollider and a tk2dButton whose target and message name are
	/// given here. Tests drive it through Press, and the default target is null.
	/// </summary>
	internal static tk2dButton Button(string name, GameObject parent, GameObject target = null, string message = "")
	{
		GameObject go = Child(name, parent);
		Add<tk2dSprite>(go);
		Add<BoxCollider>(go);
		return Add<tk2dButton>(go, new { targetObject = target, messageName = message });
	}

	/// <summary>
	/// These fields are filled by the helpers in the order FightScene calls them. GameGUI reads
	/// mCameraPad from Cameras, and FightPanel reads mCameras, so Cameras must run before GameGUI.
	/// </summary>
	GameObject mSystem, mGUI, mFightGUI, mTensionGauge, mFishOn, mHookOff, mHookOffReward, mEvaluation;
	InGameGUIManager mGUIManager;
	StageFlow mClock;
	GameObject mFishingEnd, mFishLog, mLogContent, mTimeUpLook, mExtendConfirm;
	NumberCounter mEndHour, mEndMinute;
	FishInfoTbl mFishInfo;
	LandingGUI mLanding;
	FishManager mFishManager;
	StageCameraManager mCameras;
	CameraPad mCameraPad;
	GameObject mLure, mStage;

	// The managers kept from the Title scene and the Game scene's own (fish, items, clock, pause).
	void Managers()
	{
		mSystem = Object("System");
		Add<DebugManager>(mSystem, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		Add<SoundManager>(mSystem);
		GameObject guiCamera = Child("GUICamera", mSystem);
		Add<Camera>(guiCamera);
		Add<tk2dCamera>(guiCamera);
		Add<AppInfo>(mSystem);
		Add<NCMBEventManager>(mSystem, new { connectingObj = Sprite("Connecting", mSystem, false).gameObject, LoadObj = Sprite("Loading", mSystem, false).gameObject });
		GameObject fade = Child("Fade", mSystem);
		Add<MeshRenderer>(Child("Filter", fade, false));
		Add<MeshRenderer>(Child("WhiteFilter", fade, false));
		Add<Fade>(fade, new { filter = fade.transform.Find("Filter").gameObject, m_WhiteFilter = fade.transform.Find("WhiteFilter").gameObject });
		Add<DefineTable>(mSystem);
		// The Middle column is 800 g, 40 cm, 50 coins and 200 EXP, which is what the landing test
		// expects for its first fish. Big is 1200 g at 48 cm, which the catch-log test reads for
		// its second fish.
		float[] size = { 2000f, 1200f, 800f, 300f, 1500f };	// Monster, Big, Middle, Small, GiantBig
		// This single table row covers only largemouth bass. All its ranges are zero, and the
		// landing and log tests expect the average values exactly, such as 800.00 and 40.00.
		mFishInfo = Add<FishInfoTbl>(mSystem, new { m_FishInfo = new[] { new FishInfoTbl.FishInfo { fishName = FishManager.FishType.LargeMouthBass,
			averageWeight = size, weightRange = new float[5], averageSize = new[] { 55f, 48f, 40f, 28f, 45f }, sizeRange = new float[5],
			referenceScale = new[] { 1f, 1f, 1f, 1f, 1f }, scaleRange = new float[5], coinNum = new[] { 300f, 100f, 50f, 10f, 150f }, fishExp = new[] { 500, 300, 200, 50, 250 } } } });
		FishLightTbl lightTbl = Add<FishLightTbl>(mSystem, new { m_FishLightParam = new FishLightTbl.FishLightParam { FishJumpLightColor = new Color[6], FishFightLightColor = new Color[6] } });
		CameraSettingParamTbl settingTbl = Add<CameraSettingParamTbl>(mSystem, new { m_CameraSettingParam = new CameraSettingParamTbl.CameraSettingParam {
			UnderFightCameraFogParam = new float[6], UnderFightFogOnColor = new Color[6], UnderFightCameraFogColor = new Color[6] } });
		Add<GameManager>(mSystem, new { mFishLightTbl = lightTbl, mCameraSettingParamTbl = settingTbl, m_BoatInfoTbl = SceneSetup.BoatTable(mSystem),
			mFishLifeGaugeTbl = Add<FishLifeGaugeTbl>(mSystem, new { m_FishLifeGaugeTbl = new FishLifeGaugeTbl.FishLifeGaugeInitTbl { ColorChangeSpeed = 1f } }) });
		ItemTableBase items = new ItemTableBase();
		// The private "list" field of the table is read through Get and filled in place.
		System.Collections.Generic.List<ItemTableClass> rows = (System.Collections.Generic.List<ItemTableClass>)Get(items, "list");
		// Ten rows named Item00 to Item09 share one set of values. Price 100, three bought at
		// once, two seconds of time and a 1.5 coefficient are the numbers the item tests expect.
		for (int i = 0; i < 10; i++) rows.Add(new ItemTableClass("Item0" + i, new ItemInfo { time = 2f, coefficient = 1.5f, price = 100, purchaseNum = 3 }));
		Add<ItemManager>(mSystem, new { m_ItemInfo = Add<ItemInfoTbl>(mSystem, new { m_ItemInfoExtend = items }) });
		GameObject[] bigFishIcons = new GameObject[10];
		// Ten icons, each built inactive.
		for (int i = 0; i < bigFishIcons.Length; i++) bigFishIcons[i] = Child("BigFishIcon" + i, mSystem, false);
		GameObject sonar = Child("Sonar", mSystem);
		Add<SonarManager>(sonar, new { m_SonarIcon = new SonarIcon[SonarManager.NormalSonarIconMax], m_MaskRectTrans = Add<RectTransform>(Child("Mask", sonar)), m_SonarSprite = Sprite("SonarSprite", sonar) });
		mFishManager = Add<FishManager>(mSystem, new { m_MoreBigSizeIcon = bigFishIcons, mTargetFishCanvas = Child("TargetFishCanvas", mSystem).transform,
			m_SonarGUI = sonar, m_WideSonarGUI = Child("WideSonar", mSystem, false) });
		// The text object is made an asset and registered under "NPC/ItemEffectText", so code that
		// loads that resource path finds it.
		GameObject label = new GameObject("ItemEffectText");
		Add<Text>(label);
		StandInEngine.MakeAsset(label);
		Resources.Register("NPC/ItemEffectText", label);
		Add<BoatManager>(mSystem, new { m_Boat = Add<Boat>(Child("Boat", mSystem)) });
		// The clock keeps its default minute time. The time-up tests later shorten it to 0.05
		// through Set.
		mClock = Add<StageFlow>(mSystem);
		// mStage must already exist here, which FightScene ensures by creating it before Managers.
		// Otherwise the pause's search array would hold null.
		Add<alrotec.PauseManager>(mSystem, new { m_serchObject = new[] { mStage }, m_notPauseGameObjects = new GameObject[0] });
		GameObject player = Child("Player", mSystem);
		mLure = Child("Lure", mSystem);
		// The same lure object serves as the equipped lure, its root and, in Cameras, the
		// underwater camera's lure.
		Add<PlayerManager>(mSystem, new { m_Player = Add<Player>(player), m_CurrentEquipLure = mLure, m_CurrentEquipLureRoot = mLure });
	}

	// The stage cameras: each registers itself with StageCameraManager on its Start.
	void Cameras()
	{
		// The camera root sits under mSystem, so activating mSystem with the scene also activates
		// every camera.
		GameObject stage = Child("StageCameraManager", mSystem);
		GameObject underwater = Child("UnderwaterFightCamera", stage);
		GameObject fight = Child("FightCamera", stage);
		System.Type[] others = { typeof(PlayerCamera), typeof(FishHitCamera), typeof(BoatCamera), typeof(AnotherWindowCamera), typeof(CastingCamera),
			typeof(CastingMoveCamera), typeof(AquaticCamera), typeof(CastPointCamera), typeof(FightPlayerCamera), typeof(FishJumpCamera),
			typeof(LandingCamera), typeof(FishViewCamera) };
		// Each camera type is added by Type to a child named after the type.
		foreach (System.Type type in others) Child(type.Name, stage).AddComponent(type);
		FightCamera fightCamera = Add<FightCamera>(fight);
		// mMaxMoveTime 30 is the length of the underwater camera's move after a hook-off. HookOff
		// waits through it before asserting.
		UnderwaterFightCamera camera = Add<UnderwaterFightCamera>(underwater, new { m_Lure = mLure, mFightCamera = fightCamera, mMaxMoveTime = 30f });
		GameObject pad = Child("CameraPad", mSystem);
		// The pad's sprite is scaled to 200 by 200 before the BoxCollider is added.
		Add<tk2dSprite>(pad).scale = new Vector3(200f, 200f, 1f);
		Add<BoxCollider>(pad);
		// The pad receives both the underwater and the fight camera. The camera-pad test expects
		// it to turn the first while retrieving and to stop once a fight starts.
		mCameraPad = Add<CameraPad>(pad, new { AnalogPad = Add<tk2dButton>(Child("Pad", pad)), AnalogKey = Sprite("Key", pad),
			m_UnderFightCamera = camera, m_FightCamera = fightCamera, m_CameraModel = Child("CameraModel", pad) });
		// GetComponentInChildren with true also finds an inactive CastPointCamera.
		// mRewardsUnderwaterFightCamera is what the camera-pad test reads back as
		// RewardsUnderwaterFightCamera.
		mCameras = Add<StageCameraManager>(stage, new { m_StageCameraManager = stage.transform, m_CastPointCamera = stage.GetComponentInChildren<CastPointCamera>(true), m_UnderwaterFightCamera = underwater,
			mRewardsUnderwaterFightCamera = camera, mUnderFightCamera = Add<Camera>(underwater), mUnderFightCameraFog = Add<FogOnCamera>(underwater) });
	}

	// The in-game GUI: the fight panel (reel, rod buttons, gauges), the messages and the hook-off reward window.
	void GameGUI()
	{
		mGUI = Object("InGameGUIManager");
		// The fight GUI and its panel start hidden. The bite test expects both to be active once
		// the fish is in the fight phase.
		mFightGUI = Child("FightGUI", mGUI, false);
		GameObject fightPanel = Child("FightPanel", mFightGUI, false);
		FightGUI fightGUI = Add<FightGUI>(mFightGUI, new { GUI = fightPanel });
		GameObject boatMove = Child("BoatMoveGUI", mGUI);
		BoatMoveGUI boatMoveGUI = Add<BoatMoveGUI>(boatMove, new { GUI = Child("BoatMovePanel", boatMove, false) });
		mTensionGauge = Child("TensionGauge", mGUI, false);
		Add<Slider>(mTensionGauge);
		GameObject messages = Child("MessageGUI", mGUI);
		// FishOn is built active, yet the first fight test expects it inactive after FightScene
		// and active again after the bite. HookOff is built hidden.
		mFishOn = Banner("FishOn", messages, true);
		mHookOff = Banner("HookOff", messages);
		MessageGUI messageGUI = Add<MessageGUI>(messages, new { m_FishOnMessage = mFishOn, m_HookOffMessage = mHookOff, mBackRectangle = Sprite("BackRectangle", messages, false) });
		GameObject pad = Child("VirtualPad", mGUI);
		Add<tk2dSprite>(pad).scale = new Vector3(200f, 200f, 1f);
		Add<BoxCollider>(pad);
		Add<AutoScaleSpriteXY>(pad);
		Add<VirtualPad>(pad, new { AnalogPad = Add<tk2dButton>(pad), AnalogKey = Sprite("AnalogKey", pad), m_HandleGUI = Child("Handle", pad) });
		GameObject commonObject = Child("CommonGUI", mGUI);
		CommonGUI common = Add<CommonGUI>(commonObject, new { m_TargetIcon = Add<Image>(Child("TargetIcon", commonObject)), m_TargetButton = Sprite("TargetButton", commonObject),
			m_CameraFrame2Object = Child("CameraFrame2", commonObject), m_TargetText = Child("TargetText", commonObject) });
		common.enabled = false;	// the casting GUI (the other helper's job)
		GameObject itemIcons = Child("ItemIconGUI", mGUI);
		// There are Bass3Define.DrawItemCount hidden slots. The item test expects the first one to
		// show the icon of the item in effect.
		tk2dSprite[] icons = new tk2dSprite[Bass3Define.DrawItemCount];
		for (int i = 0; i < icons.Length; i++) icons[i] = Sprite("ItemIcon" + i, itemIcons, false);
		ItemIconGUI itemIconGUI = Add<ItemIconGUI>(itemIcons, new { m_ItemIcon = icons });
		mHookOffReward = Child("HookOffReward", mGUI, false);
		Text fishName = Add<Text>(Child("FishName", mHookOffReward));
		Add<SoloMissionGUI>(Child("SoloMissionGUI", mGUI));
		TimeManage timeManage = TimeGUI(itemIcons);
		// The restart banner starts its scale bounce at once and reports to the InGameGUIManager
		// object through ReStartScaleBouncingStart and ReStartAlphaBouncingEnd.
		GameObject restart = Banner("ReStartMessage", mGUI);
		Set(restart.GetComponent<ScaleBouncingAnimation>(), "beginningStart", true);
		Set(restart.GetComponent<ScaleBouncingAnimation>(), "targetObject", mGUI);
		Set(restart.GetComponent<ScaleBouncingAnimation>(), "methodName", "ReStartScaleBouncingStart");
		Set(restart.GetComponent<SpriteAlphaBouncingAnimation>(), "targetObject", mGUI);
		Set(restart.GetComponent<SpriteAlphaBouncingAnimation>(), "methodName", "ReStartAlphaBouncingEnd");
		GameObject filter = Child("TimeUpFilter", mGUI, false);
		Add<MeshRenderer>(filter);
		// The time-up video button sends LookTimeUpMovie to the GUI manager and starts hidden. The
		// extension test expects it to appear only when a video is loaded.
		mTimeUpLook = Button("TimeUpLook", mGUI, mGUI, "LookTimeUpMovie").gameObject;
		mTimeUpLook.SetActive(false);
		mExtendConfirm = Child("ExtendTimeConfirmation", mGUI, false);
		// LandingWindow is called inside this initializer. mFishingEnd must already come from
		// TimeGUI above, or GetComponent would run on null. mReStartFightMaxNum 1 allows a single
		// video retry, which the hook-off test checks on its second break.
		mGUIManager = Add<InGameGUIManager>(mGUI, new { guiArray = new GUIBase[] { boatMoveGUI, fightGUI, LandingWindow() }, mFightGUI, m_TensionGauge = mTensionGauge,
			m_MessageGUI = messageGUI, m_CommonGUI = common, mItemIconGUI = itemIconGUI, m_PauseButton = Child("PauseButton", mGUI),
			m_EquipWindow = Child("EquipWindow", mGUI, false), m_MissionStartFilter = Child("MissionStartFilter", mGUI, false),
			m_ReelButtonEmissionIcon = Child("ReelButtonEmissionIcon", mGUI), m_ReelButtonEmission = Child("ReelButtonEmission", mGUI),
			mHookOffReward, mHookOffFishName = Add<AutoTextSetter>(fishName.gameObject, new { m_Text = fishName }),
			mHookOffFishSize = Add<Text>(Child("FishSize", mHookOffReward)), mHookOffFishSizeImage = Sprite("FishSizeImage", mHookOffReward),
			mCameraController = mCameraPad.gameObject, mLineLength = Child("LineLength", mGUI), mBackRectangle = Child("BackRectangle", mGUI, false),
			mReStartFightMaxNum = 1, mRewardIsReadyFlag = true, mTimeManage = timeManage, mFishingEndGUI = mFishingEnd.GetComponent<FishingEndGUI>(), m_LogGUI = mFishLog,
			filter, mTimeUpLookButton = mTimeUpLook.GetComponent<tk2dSprite>(), mNotTimeUpLookButton = Sprite("NotTimeUpLook", mGUI, false), mExtendTimeConfirmationGUI = mExtendConfirm,
			m_ReStartAlphaBouncing = new[] { restart.GetComponent<SpriteAlphaBouncingAnimation>() }, mPouseButtonBoxCollider = Add<BoxCollider>(Child("PauseCollider", mGUI)) });
		// The fight panel is built last, because its hit boxes hang under mCameras' underwater
		// camera object.
		FightPanel(fightPanel, common);
	}

	// The landing window: the fish's name, weight, length, size, coins and EXP, the new-record icon and the next button.
	LandingGUI LandingWindow()
	{
		GameObject landing = Child("LandingGUI", mGUI);
		// The panel starts hidden, and the landing test expects it shown once the fish lands.
		GameObject panel = Child("LandingPanel", landing, false);
		Text name = Add<Text>(Child("Name", panel));
		// The lambda adds a Text on a new child of the panel under the given name, so each landing
		// field can be found by that name.
		System.Func<string, Text> text = n => Add<Text>(Child(n, panel));
		// NewRecord starts hidden and Next starts visible. The landing test expects NewRecord on
		// for the first catch and Next hidden while the level-up window is up.
		mLanding = Add<LandingGUI>(landing, new { GUI = panel, m_NameText = name, mFishNameAutoText = Add<AutoTextSetter>(name.gameObject, new { m_Text = name }),
			m_WeightNumText = text("Weight"), m_LengthText = text("Length"), m_CoinNumText = text("Coin"), mExp = text("Exp"),
			mWeightUnit = text("WeightUnit"), mLengthUnit = text("LengthUnit"), m_NewRecordIcon = Child("NewRecord", panel, false),
			mSizeSprite = Sprite("Size", panel), m_FishInfoTbl = mFishInfo, m_ReleaseFrame = new[] { Child("SmallFrame", panel, false), Child("NotTargetFrame", panel, false) },
			m_ReleaseText = new[] { text("SmallText"), text("NotTargetText") }, mLevelUpGUI = Child("LevelUp", panel, false), mNextButton = Sprite("Next", panel),
			mBackRectangle = Sprite("BackRectangle", panel, false), m_LightUnder = Add<Light>(Child("LightUnder", mGUI)), m_LightLanding = Add<Light>(Child("LightLanding", mGUI, false)),
			mShareButton = Child("Share", panel, false), mShareLogo = Child("ShareLogo", panel, false), mTimeParent = Child("Time", panel), mMissionClearGUI = Child("MissionClear", panel, false) });
		return mLanding;
	}

	static NumberCounter Counter(string name, GameObject parent)
	{
		GameObject go = Child(name, parent);
		// Each counter has two digit sprites, Tens and Ones, named from the "num_" base.
		return Add<NumberCounter>(go, new { baseSpriteName = "num_", align = NumberCounter.Type.ZeroAligned, numbers = new[] { Sprite("Tens", go), Sprite("Ones", go) } });
	}

	static string Shown(NumberCounter counter)
	{
		// Drops the four characters of "num_" from each digit sprite's name and joins them. For
		// example, num_1 and num_8 read as "18".
		return counter.transform.Find("Tens").GetComponent<tk2dSprite>().CurrentSprite.name.Substring(4) + counter.transform.Find("Ones").GetComponent<tk2dSprite>().CurrentSprite.name.Substring(4);
	}

	// The clock, the end time, the fishing-end message and the catch log it opens.
	TimeManage TimeGUI(GameObject itemIcons)
	{
		GameObject time = Child("Time", mGUI);
		mEndHour = Counter("EndHour", time);
		mEndMinute = Counter("EndMinute", time);
		TimeEndManager end = Add<TimeEndManager>(time, new { m_HourCounter = mEndHour, m_MinuteCounter = mEndMinute });
		// This row is a prefab registered as "GUI/FishListLog". The catch-log test expects one
		// copy per fish under Content and reads its FishType, Weight, Length and Time texts.
		GameObject row = new GameObject("FishListLog");
		foreach (string name in new[] { "Length", "Weight", "Time", "WeightUnit", "LengthUnit" }) Add<Text>(Child(name, row));
		Text fishType = Add<Text>(Child("FishType", row));
		Add<AutoTextSetter>(fishType.gameObject, new { m_Text = fishType });
		Add<RawImage>(Child("Image", row));
		StandInEngine.MakeAsset(row);
		Resources.Register("GUI/FishListLog", row);
		mFishLog = Child("FishLogGUI", mGUI, false);
		mLogContent = Child("Content", mFishLog);
		Text description = Add<Text>(Child("Description", mFishLog));
		FishLogGUI log = Add<FishLogGUI>(mFishLog, new { m_BoatMoveGUI = Child("BoatMove", mGUI), m_CastingGUI = Child("Casting", mGUI, false), m_AnotherWindowCamera = Child("AnotherWindow", mGUI),
			m_CastingCamera = Child("CastingCamera", mGUI, false), m_HideGameObject = new GameObject[0], m_ResultHideGameObject = new GameObject[0],
			m_DescriptionText = Add<AutoTextSetter>(description.gameObject, new { m_Text = description }), m_ScrollViewContent = mLogContent,
			m_ContentRectTrans = Add<RectTransform>(mLogContent), m_FishIconImage = new Texture[(int)FishManager.FishType.Num], m_OkButton = Child("Ok", mFishLog),
			m_QuitButton = Child("Quit", mFishLog), m_BackButton = Child("Back", mFishLog) });
		// The fishing-end banner fades to full alpha and then calls EndAnime on itself. The
		// catch-log test expects it gone, and the log open, 1.2 seconds after it appears.
		mFishingEnd = Banner("FishingEndGUI", mGUI);
		SpriteAlphaBouncingAnimation alpha = mFishingEnd.GetComponent<SpriteAlphaBouncingAnimation>();
		Set(alpha, "lastAlpha", 1f);
		Set(alpha, "targetObject", mFishingEnd);
		Set(alpha, "methodName", "EndAnime");
		Add<FishingEndGUI>(mFishingEnd, new { m_FishingEndAlphaAnim = alpha, m_FishLogGUI = log, m_SecondTime = 0.5f });
		GameObject purchase = Child("PurchaseWindow", mGUI, false);
		// The hour and minute counters built here are the clock the time-up test reads through
		// Time/Hour and Time/Minute. The end counters stay with TimeEndManager.
		return Add<TimeManage>(time, new { m_HourCounter = Counter("Hour", time), m_MinuteCounter = Counter("Minute", time), m_TimeUpScreen = Child("TimeUpScreen", mGUI, false),
			m_FishingEndGUI = mFishingEnd, m_TimeEndManager = end, m_ItemIcon = itemIcons, mPurchaseWindowGUI = Add<PurchaseWindowGUI>(purchase),
			mUseItemWindow = Child("UseItemWindow", mGUI, false), mCoinShortageWindow = Child("CoinShortage", mGUI, false), mAppealBoosterWindow = Child("AppealBooster", mGUI, false) });
	}

	tk2dButton mReel, mRodLeft, mRodRight;
	tk2dSprite mLifeBar, mTensionBar;

	// The fight panel: the reel, the rod buttons, the life and tension gauges; the hit boxes in front of the underwater camera.
	void FightPanel(GameObject panel, CommonGUI common)
	{
		GameObject underwater = mCameras.m_UnderwaterFightCamera;
		// The hit box sits 1.5 units in front of the underwater camera and is 0.3 units wide. Reel
		// puts the fish at its centre for a good tap or 3 units to the side, well outside it, for
		// a bad one.
		GameObject hitBox = Child("HitBox", underwater);
		hitBox.transform.localPosition = new Vector3(0f, 0f, 1.5f);
		Add<BoxCollider>(hitBox).size = new Vector3(0.3f, 0.3f, 0.6f);
		HitBoxCollision hit = Add<HitBoxCollision>(hitBox);
		// The rod-up box lies 0.3 units above the hit box and is wider, at 1.3 units.
		GameObject rodUp = Child("RodUpBox", underwater);
		rodUp.transform.localPosition = new Vector3(0f, 0.3f, 1.5f);
		Add<BoxCollider>(rodUp).size = new Vector3(1.3f, 0.2f, 0.6f);
		mReel = Button("ReelButton", panel);
		// The reel is tied to the hit box, the underwater camera and CommonGUI, whose line length
		// the landing relies on.
		Add<ReelRotation>(mReel.gameObject, new { ReelHandle = Child("ReelHandle", panel, false), m_Emission = Child("ReelEmission", panel, false),
			m_HitBoxCollision = hit, m_UnderWaterFightCamera = underwater, mCommonGUI = common, mIsTouchFlagTimeMax = 10f });
		mEvaluation = Banner("Evaluation", panel);
		GameObject combo = Child("Combo", panel, false);
		Add<ScaleBouncingAnimation>(combo);
		Text comboNum = Add<Text>(Child("ComboNum", combo));
		Add<SpriteAlphaBouncingAnimationUnityText>(comboNum.gameObject, new { text = comboNum });
		Text comboText = Add<Text>(Child("ComboText", combo));
		Add<SpriteAlphaBouncingAnimationUnityText>(comboText.gameObject, new { text = comboText });
		mRodLeft = Button("RodLeft", panel);
		mRodRight = Button("RodRight", panel);
		Add<RodButtonGUI>(panel, new { m_RodLeftButton = mRodLeft.GetComponent<tk2dSprite>(), m_RodRightButton = mRodRight.GetComponent<tk2dSprite>(),
			m_RodLeftButtonEmission = Sprite("RodLeftEmission", panel), m_RodRightButtonEmission = Sprite("RodRightEmission", panel),
			m_RodLeftDownButton = Button("RodLeftDown", panel).GetComponent<tk2dSprite>(), m_RodRightDownButton = Button("RodRightDown", panel).GetComponent<tk2dSprite>(),
			m_RodDownButtonLeftEmission = Sprite("RodDownLeftEmission", panel), m_RodDownButtonRightEmission = Sprite("RodDownRightEmission", panel),
			m_RodLeftUpButton = Button("RodUp", panel).GetComponent<tk2dSprite>(), m_RodLeftUpButtonEmission = Sprite("RodUpEmission", panel),
			m_HitBoxCollision = hit, m_RodUpCollision = Add<RodUpCollision>(rodUp), m_EvaluationSprite = mEvaluation,
			m_ReelButton = new[] { mReel.gameObject }, m_ComboUI = combo, m_ComboNumText = comboNum, m_ComboText = comboText });
		// The reeling test expects this bar's x scale to equal current life over maximum life.
		mLifeBar = Sprite("LifeBar", panel);
		Add<FishLifeGauge>(panel, new { m_FishLifeGaugeBar = mLifeBar, m_FishLifeGaugeFrame = Sprite("LifeFrame", panel),
			m_FishLifeGaugeFishIcon = Sprite("LifeIcon", panel), m_DontReel = Sprite("DontReel", panel, false) });
		// The tension test expects the black bar's x scale to be 1 minus tension over 1000. At a
		// tension of 300, that is 0.7.
		mTensionBar = Sprite("BlackBar", mTensionGauge);
		GameObject hook = Child("Hook", mTensionGauge);
		hook.transform.position = new Vector3(-100f, 0f, 0f);
		Add<TensionGauge>(mTensionGauge, new { m_BlackBar = mTensionBar, m_HookAnimation = hook, m_HookSprite = Child("HookSprite", hook) });
	}

	// The fight scene: managers, cameras, GUI and one fish by the lure.
	Fish FightScene()
	{
		// mStage is created first because Managers hands it to the pause manager.
		mStage = Object("Stage");	// the lake's fish, which the pause stops
		Managers();
		Cameras();
		GameGUI();
		// The managers and GUI are activated before the status and times are set, and the stage
		// with the fish only afterwards.
		StandInEngine.ActivateScene(mSystem, mGUI);
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.FreeFishing;	// set by the menu before the load
		// Free fishing runs from 17:30 to 18:00, which the catch-log test reads as an end time of
		// 18:00.
		Singleton<GameManager>.Instance.SetFreeFishingInfo(new GameManager.FreeFishingInfo { startTimeHour = 17, startTimeMinute = 30, endTimeHour = 18, endTimeMinute = 0 });
		// The fish is added under the still-inactive stage, so it starts with the stage in the
		// next activation.
		Fish fish = AddFish(SchoolChild.SizeType.Middle);
		StandInEngine.ActivateScene(mStage);
		StandInEngine.Frame();
		mFishManager.enabled = false;	// after its Start: its fish search needs the lure action and lure tables (the other helper's jobs)
		mCameras.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);	// the retrieve's camera
		return fish;
	}

	Fish AddFish(SchoolChild.SizeType size)
	{
		GameObject fishObject = Child("Bass", mStage);
		Child("Root", Child("Model", fishObject));
		// Every test fish is a largemouth bass using the one-row table from Managers, so its
		// numbers follow its size column.
		return Add<Fish>(fishObject, new { m_FishType = FishManager.FishType.LargeMouthBass, m_SizeType = size, m_FishInfoTbl = mFishInfo });
	}

	// The fish by the lure takes an interest and is sent to the lure (what the lure's appeal and FishManager's search do); it bites.
	static void Bite(Fish fish)
	{
		// The fish is given the interest state and placed in FishManager's private fight field
		// through Set, before setFishStateInit runs.
		fish.FishStateType = Fish.FishState.Interest;
		Set(Singleton<FishManager>.Instance, "m_FightFishGameObject", fish);
		fish.setFishStateInit();
		// The result of RunUntil is not checked here; callers assert the fight phase themselves.
		StandInEngine.RunUntil(() => fish.FishPhase == Fish.Phase.Fight, 300);
		StandInEngine.Frame();	// the fight panel's buttons start
	}

	// --- fight ---

	[Fact]
	public void TheBiteShowsFishOnAndTheFightPanel()
	{
		Fish fish = FightScene();
		Assert.False(mFishOn.activeSelf);
		Assert.False(mTensionGauge.activeSelf);

		Bite(fish);

		Assert.Equal(Fish.Phase.Fight, fish.FishPhase);
		Assert.True(mFishOn.activeSelf);
		Assert.True(mTensionGauge.activeSelf);
		Assert.True(mFightGUI.activeSelf);
		Assert.True(mFightGUI.transform.Find("FightPanel").gameObject.activeSelf);
	}

	// Taps the reel with the fish where the fight has it: in the middle of the underwater camera's view, or off to the side out of view.
	void Reel(Fish fish, bool inView)
	{
		// TransformPoint places the fish in the underwater camera's space. At x 0 it lands in the
		// hit box centre, and at x 3 it is outside the 0.3-wide box.
		fish.transform.position = mCameras.m_UnderwaterFightCamera.transform.TransformPoint(new Vector3(inView ? 0f : 3f, 0f, 1.5f));
		mReel.Press();
		StandInEngine.Frames(6);	// the reel takes the next tap after Bass3Define.RepeatedWaitTimeMax frames
	}

	[Fact]
	public void ReelingWithTheFishInTheMiddleTiresItWithPerfectCombos()
	{
		Fish fish = FightScene();
		Bite(fish);
		// The tension is raised to 300 so the tension bar's expected scale, 1 - 300/1000, is not
		// trivially 1.
		fish.TensionGaugeValue = 300f;

		Reel(fish, true);
		Reel(fish, true);

		// Two good taps must take some life without ending the fight, so the life is expected
		// strictly between 1 and maximum minus 1.
		Assert.InRange(fish.FishCurrentLife, 1f, fish.FishMaxtLife - 1f);
		Assert.Equal("e_action_perfect", mEvaluation.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(mFightGUI.transform.Find("FightPanel/Combo").gameObject.activeSelf);
		// Two perfect taps are expected to show a combo count of "1".
		Assert.Equal("1", mFightGUI.transform.Find("FightPanel/Combo/ComboNum").GetComponent<Text>().text);
		Assert.Equal(fish.FishCurrentLife / fish.FishMaxtLife, mLifeBar.transform.localScale.x, 3);
		Assert.Equal(1f - fish.TensionGaugeValue / 1000f, mTensionBar.transform.localScale.x, 3);
	}

	[Fact]
	public void ReelingWithTheFishOutOfViewRaisesTheTensionUntilTheLineBreaks()
	{
		Fish fish = FightScene();
		Bite(fish);

		// A bad tap adds tension but takes no life, and no hook-off banner shows yet.
		Reel(fish, false);
		Assert.True(fish.TensionGaugeValue >= 110f);	// 100 for the bad tap and Bass3Define.ReelOfHookDecreaseNum[bad]
		Assert.Equal(fish.FishMaxtLife, fish.FishCurrentLife);
		Assert.Equal("e_action_bad", mEvaluation.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(mHookOff.activeSelf);

		// Nine more bad taps make ten in all. At 110 or more each, the total passes the 1000 the
		// tension bar is scaled against, and the line is expected to break.
		for (int i = 0; i < 9; i++) Reel(fish, false);

		Assert.Equal(Fish.Phase.HookOff, fish.FishPhase);
		Assert.True(mHookOff.activeSelf);
		Assert.False(mTensionGauge.activeSelf);
		Assert.False(mFightGUI.activeSelf);
	}

	[Fact]
	public void ARodButtonPullsTheFishOneBlockToItsSide()
	{
		Fish fish = FightScene();
		Bite(fish);
		// CurrentPoint divided by 3 gives the fish's block. A fish in block 0 can only go right
		// first; any other block goes left first.
		int block = fish.CurrentPoint / 3;
		int step = block > 0 ? -1 : 1;	// towards the side with room first, then back
		tk2dButton first = block > 0 ? mRodLeft : mRodRight, second = block > 0 ? mRodRight : mRodLeft;
		Player player = Singleton<PlayerManager>.Instance.Player;

		first.Press();
		StandInEngine.Frame();
		Assert.Equal(block + step, fish.CurrentPoint / 3);
		Assert.Equal(Fish.BattleStatus.ATTRACTED, fish.NowFightStatus());
		// The pressed button's sprite switches to its _02 name while pulling.
		Assert.Equal(block > 0 ? "button_rod_left_02" : "button_rod_right_02", first.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(step, System.Math.Sign(player.RodOffset.x));	// the rod bends that way

		// Up to 60 frames are allowed for the fish to settle back to NORMAL before the opposite
		// button is pressed. The pull then returns it to the starting block.
		Assert.True(StandInEngine.RunUntil(() => fish.NowFightStatus() == Fish.BattleStatus.NORMAL, 60));	// the fish has come over
		second.Press();
		StandInEngine.Frame();
		Assert.Equal(block, fish.CurrentPoint / 3);
		Assert.Equal(Fish.BattleStatus.ATTRACTED, fish.NowFightStatus());
	}

	[Fact]
	public void TheCameraPadTurnsTheUnderwaterCameraWhileRetrievingButNotInAFight()
	{
		Fish fish = FightScene();
		UnderwaterFightCamera camera = mCameras.RewardsUnderwaterFightCamera;
		// The rotation is read before touching, so the assertion measures only the half second of
		// pad input.
		float rotation = camera.GetRotation();
		Application.platform = RuntimePlatform.WindowsEditor;	// a held mouse button (the stand-in's tap on a phone is down and up at once)
		Input.SetButton("Fire1", true);
		Input.SetTouches(new Touch { position = new Vector2(580f, 320f) });
		Input.mousePosition = new Vector3(580f, 320f, 0f);	// to the right of the pad's centre (the screen's)
		StandInEngine.Frame();	// the finger is down
		// The pad button is pressed one frame after the finger is down, and then held for half a
		// second.
		mCameraPad.transform.Find("Pad").GetComponent<tk2dButton>().Press();
		StandInEngine.RunSeconds(0.5f);

		Assert.True(mCameraPad.getAxisX() > 0.2f);
		// At 45 degrees a second, 0.5 seconds turns the camera by about 22.5 degrees, hence the
		// window 21 to 23 below the start.
		Assert.InRange(camera.GetRotation(), rotation - 23f, rotation - 21f);	// 45 degrees a second

		Bite(fish);
		// After the bite the pad is expected to report no axis and no touch, though the finger was
		// never lifted.
		Assert.Equal(0f, mCameraPad.getAxisX());
		Assert.False(mCameraPad.isTouch());
	}

	// --- landing ---

	// The fish is reeled in to exhaustion by the boat (CommonGUI's line length, 0 here, is within Bass3Define.FightEndDist_jp).
	static void Land(Fish fish)
	{
		Bite(fish);
		// The life is set to zero directly, and one frame lets the fight end in a landing.
		fish.FishCurrentLife = 0f;
		StandInEngine.Frame();
	}

	[Fact]
	public void ALandedFishShowsItsNumbersPaysCoinsAndExpAndALevelUpOpensACourse()
	{
		Fish fish = FightScene();
		GameManager game = Singleton<GameManager>.Instance;
		// The coins are read before landing, so the assertions compare differences.
		int coins = game.PlayerMoney;

		Land(fish);

		Assert.Equal(Fish.Phase.Landing, fish.FishPhase);
		Assert.True(mCameras.IsCameraActive(StageCameraManager.CameraType.LandingCamera));
		Transform panel = mLanding.transform.Find("LandingPanel");
		Assert.True(panel.gameObject.activeSelf);
		Assert.False(mFightGUI.transform.Find("FightPanel").gameObject.activeSelf);
		Assert.Equal("ラージマウスバス", panel.Find("Name").GetComponent<Text>().text);
		// Weight and length show as the table's Middle averages with two decimals.
		Assert.Equal("800.00", panel.Find("Weight").GetComponent<Text>().text);
		Assert.Equal("40.00", panel.Find("Length").GetComponent<Text>().text);
		Assert.Equal("g", panel.Find("WeightUnit").GetComponent<Text>().text);
		Assert.Equal("g_fishsize_middle", panel.Find("Size").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("50", panel.Find("Coin").GetComponent<Text>().text);
		Assert.Equal("200", panel.Find("Exp").GetComponent<Text>().text);
		Assert.True(panel.Find("NewRecord").gameObject.activeSelf);
		// The first catch pays the Middle column's 50 coins and 200 EXP.
		Assert.Equal(coins + 50, game.PlayerMoney);
		Assert.Equal(2, game.PlayerLV);	// 100 EXP is level 2 (Bass3Define.BaseExpNum)
		Assert.False(panel.Find("Next").gameObject.activeSelf);	// the level-up window comes first
		Assert.Equal(1, Singleton<PlayerManager>.Instance.getFishNum());
		Assert.Equal(800f, game.getMaxWeight((int)FishManager.FishType.LargeMouthBass));

		// The second Middle fish brings the EXP to 400 and the coins to 100 more than the start.
		Fish second = AddFish(SchoolChild.SizeType.Middle);	// the same size again: no new record; 400 EXP is level 3
		Land(second);

		Assert.False(panel.Find("NewRecord").gameObject.activeSelf);
		Assert.Equal(3, game.PlayerLV);
		// Reaching level 3 is expected to open the ThunderLake course.
		Assert.True(game.CourseReleaseFlag[(int)GameManager.CourseType.ThunderLake]);
		Assert.Equal(coins + 100, game.PlayerMoney);
		Assert.Equal(2, Singleton<PlayerManager>.Instance.getFishNum());
		// A fresh SaveData is loaded, so the money and level assertions show the values were
		// written out, not just held in memory.
		SaveData saved = new SaveData();
		saved.Load();
		Assert.Equal(coins + 100, saved.playerData.Money);
		Assert.Equal(3, saved.playerData.LV);
	}

	// --- catch log and time-up ---

	[Fact]
	public void TheClockRunsToTheEndTimeAndTheCatchLogListsTheFishCaught()
	{
		Fish fish = FightScene();
		// The end counters show 18 and 00 from the free-fishing end time set in FightScene.
		Assert.Equal("18", Shown(mEndHour));
		Assert.Equal("00", Shown(mEndMinute));
		Land(fish);
		Fish second = AddFish(SchoolChild.SizeType.Big);
		Land(second);
		// At 0.05 seconds a game minute, the half hour to 18:00 takes about 1.5 seconds, well
		// within the 1000 frames allowed below.
		Set(mClock, "m_MinuteTime", 0.05f);

		Assert.True(StandInEngine.RunUntil(() => mFishingEnd.activeSelf, 1000));
		Assert.Equal("18", Shown(mGUI.transform.Find("Time/Hour").GetComponent<NumberCounter>()));
		Assert.Equal("00", Shown(mGUI.transform.Find("Time/Minute").GetComponent<NumberCounter>()));
		// At time-up the clock timer stops and GameManager's time-up flag is set.
		Assert.False(mClock.IsTimeTimer);
		Assert.True(Singleton<GameManager>.Instance.IsTimeUpFlag);

		StandInEngine.RunSeconds(1.2f);	// the message fades in and out; no video is loaded, so none is offered
		Assert.False(mFishingEnd.activeSelf);
		Assert.False(mTimeUpLook.activeSelf);
		Assert.True(mFishLog.activeSelf);
		Assert.Equal("フリーフィッシング", mFishLog.transform.Find("Description").GetComponent<Text>().text);
		// The log lists two rows in the order caught: the Middle fish at 800 g, then the Big fish
		// at 1200 g and 48 cm.
		Assert.Equal(2, mLogContent.transform.childCount);
		Transform first = mLogContent.transform.GetChild(0), big = mLogContent.transform.GetChild(1);
		Assert.Equal("ラージマウスバス", first.Find("FishType").GetComponent<Text>().text);
		Assert.Equal("800.00", first.Find("Weight").GetComponent<Text>().text);
		Assert.Equal("1200.00", big.Find("Weight").GetComponent<Text>().text);
		Assert.Equal("48.00", big.Find("Length").GetComponent<Text>().text);
		Assert.Matches("^17:3[0-9]$", first.Find("Time").GetComponent<Text>().text);	// caught in the first minutes after 17:30
	}

	// --- rewarded-video continue ---

	// The line breaks; the underwater camera circles the escaping fish, offers the retry video half way and pauses at the end.
	void HookOff(Fish fish)
	{
		// Adding 1000 tension is expected to break the line at once.
		fish.AddTensionGauge(1000f);
		StandInEngine.RunSeconds(1.1f);	// mMaxMoveTime 30 frames
	}

	[Fact]
	public void AHookOffOffersTheRetryVideoAndOnlyACompletedVideoRestartsTheFight()
	{
		Fish fish = FightScene();
		Bite(fish);
		HookOff(fish);
		// The reward window shows the escaping fish's name, the game pauses and the fish is
		// disabled.
		Assert.True(mHookOffReward.activeSelf);
		Assert.Equal("ラージマウスバス", mHookOffReward.transform.Find("FishName").GetComponent<Text>().text);
		Assert.True(Singleton<alrotec.PauseManager>.Instance.IsPause);
		Assert.False(fish.enabled);

		// The button is created on the spot under the reward window and sends LookMovieReward to
		// the GUI manager.
		Button("LookMovie", mHookOffReward, mGUI, "LookMovieReward").Press();
		StandInEngine.RunSeconds(3f);
		// AdmobRewardManager.Instance records its calls; exactly one Show() is expected.
		Assert.Equal(new[] { "Show()" }, AdmobRewardManager.Instance.calls);
		Assert.False(mHookOffReward.activeSelf);
		Assert.Equal(Fish.Phase.HookOff, fish.FishPhase);	// the stand-in's video never ends by itself

		// RewardSucces reports a finished video, and two seconds later the fight is expected to
		// resume with the game unpaused, the clock running and the retry counted once.
		Singleton<GameManager>.Instance.RewardSucces();	// the video was watched to the end
		StandInEngine.RunSeconds(2f);

		Assert.Equal(Fish.Phase.Fight, fish.FishPhase);
		Assert.True(fish.enabled);
		Assert.False(Singleton<alrotec.PauseManager>.Instance.IsPause);
		Assert.True(Singleton<StageFlow>.Instance.IsTimeTimer);
		Assert.True(mTensionGauge.activeSelf);
		Assert.True(mFightGUI.activeSelf);
		Assert.Equal(1, mGUIManager.ReStartFightNum);

		// After one retry the second break is expected to end the fish, with no reward window.
		HookOff(fish);	// mReStartFightMaxNum retries only
		Assert.Equal(Fish.Phase.HookOff, fish.FishPhase);
		Assert.False(mHookOffReward.activeSelf);
	}

	[Fact]
	public void AFailedVideoLetsTheFishGo()
	{
		Fish fish = FightScene();
		Bite(fish);
		HookOff(fish);
		Button("LookMovie", mHookOffReward, mGUI, "LookMovieReward").Press();

		// RewardFailure reports a video that stopped short; up to 60 frames are allowed for the
		// fish to return to Wait.
		Singleton<GameManager>.Instance.RewardFailure();	// the video stopped short
		StandInEngine.RunUntil(() => fish.FishPhase == Fish.Phase.Wait, 60);	// after the fade out

		Assert.Equal(Fish.Phase.Wait, fish.FishPhase);
		Assert.False(mFishManager.IsFighting);
		Assert.False(Singleton<alrotec.PauseManager>.Instance.IsPause);
		Assert.True(mFightGUI.activeSelf);
		// A failed video does not count as a retry.
		Assert.Equal(0, mGUIManager.ReStartFightNum);
	}

	[Fact]
	public void AVideoWatchedAtTimeUpExtendsTheFreeFishingByAnHourOnce()
	{
		FightScene();
		// With a video marked as loaded, time-up offers the extension button.
		AdmobRewardManager.Instance.IsLode = true;	// a video is loaded
		Set(mClock, "m_MinuteTime", 0.05f);

		Assert.True(StandInEngine.RunUntil(() => mTimeUpLook.activeSelf, 1000));	// after the fishing-end message fades in
		Assert.Equal("button_movie_60_jp", mTimeUpLook.GetComponent<tk2dSprite>().CurrentSprite.name);
		// Time-up is expected to pause time completely until the player chooses.
		Assert.Equal(0f, Time.timeScale);
		mTimeUpLook.GetComponent<tk2dButton>().Press();
		Assert.True(mExtendConfirm.activeSelf);
		// The confirm window's Yes button sends DecideLookTimeUpMovie to the GUI manager; 90
		// frames let the video start.
		Button("Yes", mExtendConfirm, mGUI, "DecideLookTimeUpMovie").Press();
		StandInEngine.Frames(90);
		Assert.Equal(new[] { "Show()" }, AdmobRewardManager.Instance.calls);
		Assert.False(mFishingEnd.activeSelf);
		Assert.False(mFishLog.activeSelf);
		Assert.Equal("18", Shown(mEndHour));	// nothing until the video ends

		Singleton<GameManager>.Instance.RewardSucces();
		StandInEngine.RunSeconds(3f);	// the restart message, then the clock runs on

		// A finished video moves the end time from 18:00 to 19:00 and restarts the clock.
		Assert.Equal("19", Shown(mEndHour));
		Assert.Equal("00", Shown(mEndMinute));
		Assert.True(mClock.IsTimeTimer);
		Assert.False(Singleton<GameManager>.Instance.IsTimeUpFlag);
		Assert.False(mFishLog.activeSelf);

		// When the clock reaches 19:00, the log opens with no second video offer. Up to 3000
		// frames are allowed for the extra hour at 0.05 seconds a minute.
		Assert.True(StandInEngine.RunUntil(() => mFishLog.activeSelf, 3000));	// 19:00: no second offer
		Assert.Equal(19, Bass3Define.TimesOfDay[mClock.getTimeIndex()]);
		Assert.False(mTimeUpLook.activeSelf);
	}

	// --- items ---

	GameObject mPurchase, mUseItem, mAppealBooster, mConfirm, mEffectEnd;
	tk2dSprite[] mFrame;

	// The item icons (ItemIconSelect) and the windows they open; the fight frame and the item-effect-ended message.
	tk2dButton[] ItemGUI()
	{
		GameObject root = Object("ItemGUI");
		System.Func<string, GameObject, Text> text = (n, p) => Add<Text>(Child(n, p));
		// The auto helper adds a Text under the given name and an AutoTextSetter wired to it.
		System.Func<string, GameObject, AutoTextSetter> auto = (n, p) => { Text t = text(n, p); return Add<AutoTextSetter>(t.gameObject, new { m_Text = t }); };
		mUseItem = Child("UseItemWindow", root, false);
		UseItemWindowGUI use = Add<UseItemWindowGUI>(mUseItem, new { m_ItemName = auto("Name", mUseItem), m_ItemDescription = auto("Description", mUseItem),
			m_PossessionNum = text("Count", mUseItem), m_ItemIcon = Sprite("Icon", mUseItem), m_UseButton = Button("Use", mUseItem, mUseItem, "PressUseItemButton").GetComponent<tk2dSprite>() });
		mAppealBooster = Child("AppealBoosterGUI", root, false);
		GameObject fishIcons = Child("FishIcon", mAppealBooster);
		AutoTextSetter[] fishNames = new AutoTextSetter[2];
		AppealBoosterGUI booster = Add<AppealBoosterGUI>(mAppealBooster, new { m_Icon = Sprite("Icon", mAppealBooster), m_ItemNameText = auto("Name", mAppealBooster),
			m_ItemDescriptionText = auto("Description", mAppealBooster), m_ItemPossessionNumText = text("Count", mAppealBooster), m_FishNameText = fishNames });
		for (int i = 0; i < fishNames.Length; i++)
		{
			fishNames[i] = auto("FishName_" + i.ToString("D2"), mAppealBooster);
			// Each fish slot is a button named Button_00 or Button_01 carrying its index. Its
			// target is set to itself just after, using GetChild(i), since the buttons are the
			// only children of FishIcon.
			Add<AppealBoosterFishSelect>(Button("Button_" + i.ToString("D2"), fishIcons, null, "SelectAppealBoosterFish").gameObject, new { mAppealBoosterFishSelectIndex = i, m_AppealBoosterGUI = booster });
			Set(fishIcons.transform.GetChild(i).GetComponent<tk2dButton>(), "targetObject", fishIcons.transform.GetChild(i).gameObject);
		}
		mConfirm = Child("UseItemConfirmation", root, false);
		UseItemConfirmationWindow confirm = Add<UseItemConfirmationWindow>(mConfirm, new { m_ItemName = auto("Name", mConfirm), m_ItemDescription = auto("Description", mConfirm),
			m_PossessionNum = text("Count", mConfirm), m_ItemIcon = Sprite("Icon", mConfirm), m_UseButton = Sprite("Use", mConfirm) });
		mPurchase = Child("PurchaseWindow", root, false);
		PurchaseWindowGUI purchase = Add<PurchaseWindowGUI>(mPurchase, new { m_ItemName = auto("Name", mPurchase), m_ItemDescription = auto("Description", mPurchase),
			m_CoinNum = text("Coins", mPurchase), m_ItemPrice = text("Price", mPurchase), m_PurchaseNum = text("Count", mPurchase), m_ItemIcon = Sprite("Icon", mPurchase),
			m_ItemInfoTbl = Singleton<ItemManager>.Instance.GetComponent<ItemInfoTbl>(), m_PurchaseButton = Button("Buy", mPurchase, mPurchase, "PressPurchaseButton").GetComponent<tk2dSprite>(),
			m_CancelButton = Sprite("Cancel", mPurchase), m_UseItemWindowGUI = use, m_AppealBoosterGUI = booster, m_CoinShortageGUI = Child("CoinShortage", root, false), m_PurchaseIcon = Sprite("PurchaseIcon", mPurchase) });
		// There is one icon per item name. Each sends PressItemIcon to itself and carries its
		// index, so icons[6] stands for the seventh item.
		tk2dButton[] icons = new tk2dButton[(int)ItemManager.ItemName.Num];
		for (int i = 0; i < icons.Length; i++)
		{
			icons[i] = Button("ItemIcon" + i, root);
			Add<ItemIconSelect>(icons[i].gameObject, new { m_IconIndex = i, m_PurchaseGUI = purchase, m_UseItemGUI = use, m_AppealBoosterGUI = booster, m_UseConfirmationGUI = confirm });
			Set(icons[i], "targetObject", icons[i].gameObject);
			Set(icons[i], "messageName", "PressItemIcon");
		}
		GameObject frame = Child("HitBoxFrame", root);
		// TopRight is the second corner, and the item test reads its x position to check the rod
		// coefficient.
		mFrame = new[] { Sprite("TopLeft", frame), Sprite("TopRight", frame), Sprite("BottomRight", frame), Sprite("BottomLeft", frame) };
		Add<HitBoxFrameGUI>(frame, new { mFightFrame = mFrame });
		mEffectEnd = Child("ItemEffectEnd", root);
		// Each fall animation reports to the message object through its own child's name,
		// StartMoveEnd or ReturnEnd.
		System.Func<string, FallBouncingAnimation> fall = (method) => Add<FallBouncingAnimation>(Child(method, mEffectEnd), new { targetPositions = new[] { Vector2.zero },
			moveTimes = new[] { 0.2f }, targetObject = mEffectEnd, methodName = method });
		FallBouncingAnimation start = fall("StartMoveEnd"), back = fall("ReturnEnd");
		Add<ItemEffectEndMovement>(mEffectEnd, new { mFallBouncingAnimeStart = start, mAutoScalePosStart = Add<AutoScalePosition>(start.gameObject),
			mFallBouncingAnimeReturn = back, mAutoScalePosReturn = Add<AutoScalePosition>(back.gameObject), m_ItemDescription = auto("Message", mEffectEnd), mInScreenWaitTime = 10f, mOutScreenWaitTime = 10f });
		StandInEngine.ActivateScene(root);
		StandInEngine.Frame();
		return icons;
	}

	[Fact]
	public void AnItemBoughtInTheGameIsUsedAndWorksUntilItsTimerEnds()
	{
		FightScene();
		GameManager game = Singleton<GameManager>.Instance;
		// Item 6 is set to none, and the coins are set to 500 by adding the difference to the
		// current money.
		game.PlayerData.setItemPossessionNum(6, 0);
		game.AddPlayerMoney(500 - game.PlayerMoney);
		tk2dButton[] icons = ItemGUI();
		Player player = Singleton<PlayerManager>.Instance.Player;
		float frameX = mFrame[1].transform.localPosition.x;

		// With none in stock, pressing the icon opens the purchase window and stops the clock.
		icons[6].Press();	// none left: the purchase window
		Assert.True(mPurchase.activeSelf);
		Assert.Equal("プロフェッショナルロッド", mPurchase.transform.Find("Name").GetComponent<Text>().text);
		Assert.Equal("100", mPurchase.transform.Find("Price").GetComponent<Text>().text);
		Assert.False(mClock.IsTimeTimer);
		mPurchase.transform.Find("Buy").GetComponent<tk2dButton>().Press();
		// Buying costs the table's price of 100, leaving 400, and adds the table's three items.
		Assert.Equal(400, game.PlayerMoney);
		Assert.True(mUseItem.activeSelf);
		Assert.Equal("×3", mUseItem.transform.Find("Count").GetComponent<Text>().text);
		mUseItem.transform.Find("Use").GetComponent<tk2dButton>().Press();
		StandInEngine.Frame();

		// Using one leaves two, closes the window and restarts the clock.
		Assert.Equal(2, game.PlayerData.getItemPossessionNum(6));
		Assert.False(mUseItem.activeSelf);
		Assert.True(mClock.IsTimeTimer);
		Assert.Equal(1.5f, player.getRodPower());	// the table's coefficient
		// The TopRight corner moves by ProfessionalRodCoefficient while the rod is in effect and
		// returns when it ends.
		Assert.Equal(frameX * Bass3Define.ProfessionalRodCoefficient, mFrame[1].transform.localPosition.x, 3);
		Transform icon = mGUI.transform.Find("ItemIconGUI/ItemIcon0");
		Assert.True(icon.gameObject.activeSelf);
		Assert.Equal("item_icon_s_06", icon.GetComponent<tk2dSprite>().CurrentSprite.name);

		// A second press while the item is in effect opens neither window.
		icons[6].Press();	// in effect: refused
		Assert.False(mUseItem.activeSelf || mPurchase.activeSelf);

		StandInEngine.RunSeconds(6.2f);	// 2 seconds of item time at 0.33 a second

		Assert.Equal(1f, player.getRodPower());
		Assert.Equal(frameX, mFrame[1].transform.localPosition.x, 3);
		Assert.False(icon.gameObject.activeSelf);
		Assert.Equal("プロフェッショナルロッドの効果が切れました", mEffectEnd.transform.Find("Message").GetComponent<Text>().text);
		Assert.Equal(2, game.PlayerData.getItemPossessionNum(6));
	}

	[Fact]
	public void TheAppealBoosterTargetsAKindOfFishInTheLakeUntilItsTimeIsUp()
	{
		FightScene();
		// One appeal booster is in stock, so the booster window opens instead of the purchase
		// window.
		Singleton<GameManager>.Instance.PlayerData.setItemPossessionNum(0, 1);
		tk2dButton[] icons = ItemGUI();

		icons[0].Press();
		Assert.True(mAppealBooster.activeSelf);
		Transform fishIcons = mAppealBooster.transform.Find("FishIcon");
		// Only the first slot is selectable, matching the one largemouth bass FightScene put in
		// the lake.
		Assert.True(fishIcons.Find("Button_00").GetComponent<BoxCollider>().enabled);	// a largemouth bass is in the lake
		Assert.False(fishIcons.Find("Button_01").GetComponent<BoxCollider>().enabled);
		Assert.Equal("ラージマウスバス", mAppealBooster.transform.Find("FishName_00").GetComponent<Text>().text);
		fishIcons.Find("Button_00").GetComponent<tk2dButton>().Press();

		Assert.False(mAppealBooster.activeSelf);
		// Choosing a fish uses the booster and stores slot 0 as the target.
		Assert.Equal(0, Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(0));
		Assert.True(Singleton<ItemManager>.Instance.FlagCheckNum(0));
		Assert.Equal(0, Singleton<ItemManager>.Instance.AppealBoosterTargetIndex);

		// While the booster is in effect, a press shows the confirmation window with the current
		// target instead of using another.
		icons[0].Press();	// in effect: shows the target instead
		Assert.True(mConfirm.activeSelf);
		Assert.Equal("fish_icon_00", mConfirm.transform.Find("Icon").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("ラージマウスバス", mConfirm.transform.Find("Name").GetComponent<Text>().text);
		Button("Close", mConfirm, mConfirm, "CloseItemUseWindow").Press();
		Assert.True(mClock.IsTimeTimer);

		// After the item time has passed, the flag clears and the target index returns to -255.
		StandInEngine.RunSeconds(6.2f);
		Assert.False(Singleton<ItemManager>.Instance.FlagCheckNum(0));
		Assert.Equal(-255, Singleton<ItemManager>.Instance.AppealBoosterTargetIndex);
	}

	// --- NPC anglers ---

	[Fact]
	public void AnNpcsTargetCatchPopsUpByItsRankAndEveryCatchCountsInTheStandings()
	{
		GameObject system = StageManagers();
		Add<NPCManager>(system, new { m_NpcPoint = new Transform[0] });
		Add<MissionMoveGUI>(system).enabled = false;	// the standings board (its animation is not running)
		GameObject gui = Object("NpcGetFishIconGUI");
		tk2dSprite icon = Sprite("AnimationIcon", gui), size = Sprite("SizeIcon", gui);
		// The pop-up has two sprites: the moving icon and the size icon.
		NpcGetFishIconGUI popUp = Add<NpcGetFishIconGUI>(gui, new { animationIcon = icon, sizeIcon = size });
		StandInEngine.ActivateScene(system, gui);
		GameManager game = Singleton<GameManager>.Instance;
		// Only a tournament target catch shows a pop-up, so the status is set before the frame
		// that starts the managers.
		game.GameStatus = GameManager.GameStatusNum.Tournament;	// the tournament's target: largemouth bass (the default)
		StandInEngine.Frame();
		NPCManager npcs = Singleton<NPCManager>.Instance;
		System.Func<FishManager.FishType, float, float, NPCManager.NPCGetFishList> fish = (type, weight, length) =>
			new NPCManager.NPCGetFishList { fishType = type, weight = weight, length = length };

		// NonPlayerCharacter.Fight hands its keeper-size catch over with its place in the standings
		popUp.startAnimation(game.getCharacterRanking(1), (int)SchoolChild.SizeType.Big, 0, fish(FishManager.FishType.LargeMouthBass, 1500f, 45f));
		Assert.True(icon.gameObject.activeSelf);
		Assert.False(size.gameObject.activeSelf);
		Assert.Equal("icon_fishanime_big", size.CurrentSprite.name);
		Assert.Equal(122f, icon.transform.localPosition.y, 3);	// second place's row
		// The catch is counted for angler 0 as soon as its pop-up starts.
		Assert.Equal(1, npcs.getFishNum(0));

		// A second pop-up arriving during the first is held, and its catch is not counted yet.
		popUp.startAnimation(game.getCharacterRanking(2), (int)SchoolChild.SizeType.Middle, 1, fish(FishManager.FishType.LargeMouthBass, 900f, 38f));
		Assert.Equal(0, npcs.getFishNum(1));	// waits for the first pop-up
		// The size icon appears after 16 frames, and the icon is gone 45 frames later.
		StandInEngine.Frames(16);
		Assert.True(size.gameObject.activeSelf);
		StandInEngine.Frames(45);
		Assert.False(icon.gameObject.activeSelf);

		// Restarting plays the held pop-up, counts angler 1's fish and shows the Middle size
		// sprite.
		popUp.ReStartAnimation();	// the standings board calls it when its own animation ends
		Assert.Equal(1, npcs.getFishNum(1));
		Assert.Equal("icon_fishanime_middle", size.CurrentSprite.name);
		StandInEngine.Frames(61);

		// A catfish is not the target, so no pop-up shows, but it still counts for angler 0: 1500
		// + 2500 = 4000 g.
		popUp.startAnimation(0, (int)SchoolChild.SizeType.Big, 0, fish(FishManager.FishType.Catfish, 2500f, 60f));
		Assert.False(icon.gameObject.activeSelf);	// not the target: no pop-up, but counted
		Assert.Equal(2, npcs.getFishNum(0));
		Assert.Equal(4000f, npcs.getTotalWeight(0), 1);
	}

	// --- stage pieces ---

	internal static GameObject StageManagers()
	{
		// These are the managers shared by the stage-piece tests and the NPC test; the course
		// pieces find them when their scene starts.
		GameObject system = Object("System");
		Add<DebugManager>(system, new { debugParams = ScriptableObject.CreateInstance<DebugParams>() });
		Add<SoundManager>(system);
		GameObject guiCamera = Child("GUICamera", system);
		Add<Camera>(guiCamera);
		Add<tk2dCamera>(guiCamera);
		Add<AppInfo>(system);
		Add<GameManager>(system);
		Add<PlayerManager>(system, new { m_Player = Add<Player>(Child("Player", system)) });
		Add<MissionManager>(system);
		Add<MapManager>(system);
		return system;
	}

	[Fact]
	public void TheCourseMapAndMissionRegisterAndTheStartPointTurnsThePlayer()
	{
		GameObject system = StageManagers();
		GameObject course = Object("Course");
		Material wave = new Material(Shader.Find("Standard"));
		// A Free start type with rotation 135 is expected to turn the player to a yaw of 135
		// degrees.
		StartPoint start = Add<StartPoint>(Child("StartPoint", course), new { moveData = new Map.MoveData { movePoint = new Map.MovePoint[0] },
			startData = new StartPoint.StartData { type = StartPoint.StartRotationType.Free, rotation = 135f } });
		// The wave speed vector is expected to reach the material's WaveSpeed colour as (0.1, 0.2,
		// 0, 0).
		Map map = Add<Map>(Child("Map", course), new { _WaveMaterial = wave, _WaveSpeed = new Vector4(0.1f, 0.2f, 0f, 0f), _StartPoint = start });
		Mission first = Add<Mission>(Child("Mission0", course));
		Mission second = Add<Mission>(Child("Mission1", course));
		StandInEngine.ActivateScene(system, course);
		MissionManager missions = Singleton<MissionManager>.Instance;
		// Before any frame has run, the mission manager reports that it is not prepared.
		Assert.False(missions.isCompletePreparation());	// no map before it starts
		// Sixty frames give the map and missions time to start and register.
		StandInEngine.Frames(60);

		Assert.Same(second, missions.Mission);	// a later mission replaces the earlier
		Assert.False(first.gameObject.activeSelf);
		Assert.True(missions.isCompletePreparation());
		Assert.True(Singleton<MapManager>.Instance.isCompletePreparation());
		Assert.Single(map.GetMoveData().movePoint);	// an empty line gets one point
		Assert.Equal(new Color(0.1f, 0.2f, 0f, 0f), wave.GetColor("WaveSpeed"));
		Assert.Equal(135f, Singleton<PlayerManager>.Instance.Player.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void ACoinSpinsAndPaysOnceAndTheFieldShowsClearedMissions()
	{
		GameObject system = StageManagers();
		GameObject coinObject = Object("Coin");
		// Rotating 90 degrees in 1 second with linear easing puts the coin near 45 degrees after
		// half a second, hence the 30 to 60 window.
		Add<Coin>(coinObject, new { rotateTime = 1f, coinNum = 5, rotateAngle = 90f, easeType = iTween.EaseType.linear });
		Add<SphereCollider>(coinObject).isTrigger = true;
		GameObject boat = Object("Boat"), lure = Object("Lure");
		// The boat starts 5 units away, so the coin is not collected during the first half second.
		boat.transform.position = new Vector3(5f, 0f, 0f);
		Add<Boat>(boat);
		Add<Rigidbody>(boat);
		Add<BoxCollider>(Child("Hull", boat));
		// Two boat colliders reach the coin in the same frame; the test expects payment of 5 coins
		// once.
		Add<BoxCollider>(Child("Cabin", boat));	// two colliders enter at once
		Add<Rigidbody>(lure);
		// The lure's collider and rigidbody sit on the coin from the start, and the coin must
		// survive them for the first assertion.
		Add<SphereCollider>(lure);	// a lure on the coin takes nothing
		GameObject field = Object("FieldGUI");
		MissionIcon[] icons = new MissionIcon[3];
		for (int i = 0; i < icons.Length; i++) icons[i] = Add<MissionIcon>(Child("Point" + i, field, false), new { missionPoint = Sprite("Sprite" + i, field) });
		// openIcon 2 shows the first two mission points and hides the third. missionClearNum 1
		// gives only the first the f_point_00 sprite; the rest show f_point_01.
		FieldGUI fieldGUI = Add<FieldGUI>(field, new { missionIcon = icons, openIcon = 2, missionClearNum = 1 });
		StandInEngine.ActivateScene(system, coinObject, boat, lure);
		int money = Singleton<GameManager>.Instance.PlayerMoney;

		StandInEngine.RunSeconds(0.5f);
		// UnityEngine.Object's bool conversion is false once the object is destroyed, so the
		// assertions read whether the coin still exists.
		Assert.True(coinObject);
		Assert.InRange(coinObject.transform.eulerAngles.y, 30f, 60f);
		boat.transform.position = new Vector3(0.5f, 0f, 0f);
		StandInEngine.Frames(2);
		Assert.Equal(money + 5, Singleton<GameManager>.Instance.PlayerMoney);
		Assert.False(coinObject);

		fieldGUI.OpenField();
		Assert.True(field.activeSelf);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(icons, icon => icon.gameObject.activeSelf));
		Assert.Equal(new[] { "f_point_00", "f_point_01", "f_point_01" }, System.Array.ConvertAll(icons, icon => ((tk2dSprite)Get(icon, "missionPoint")).CurrentSprite.name));
	}

	[Fact]
	public void AMovingIslandGoesFromTargetToTargetAndRoundAgain()
	{
		GameObject a = Object("TargetA"), b = Object("TargetB");
		// The island starts at the origin, 10 units from A, and A and B are 10 units apart. Each
		// leg takes one second.
		a.transform.position = new Vector3(10f, 0f, 0f);
		b.transform.position = new Vector3(10f, 0f, 10f);
		b.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		GameObject island = Object("Island");
		Add<MoveIsland>(island, new { moveTargets = new[] { new MoveIsland.MoveInfo { position = a.transform, time = 1f }, new MoveIsland.MoveInfo { position = b.transform, time = 1f } } });
		StandInEngine.ActivateScene(a, b, island);

		System.Func<GameObject, float> from = target => Vector3.Distance(target.transform.position, island.transform.position);
		StandInEngine.RunSeconds(1.05f);	// a second a leg, from the first frame
		Assert.True(from(a) < 0.5f);
		StandInEngine.RunSeconds(0.5f);
		// Half a second into the A-to-B leg, the island is about 5 units from B.
		Assert.InRange(from(b), 4f, 6f);	// half way to B
		StandInEngine.RunSeconds(0.5f);
		Assert.True(from(b) < 0.5f);
		// At B the island is expected to take B's 90-degree yaw.
		Assert.InRange(island.transform.eulerAngles.y, 80f, 90.1f);
		// After B the island heads back to A, the first target.
		StandInEngine.RunSeconds(1.05f);
		Assert.True(from(a) < 0.5f);	// and round again
	}
}
