/*
 * Turns taps on the on-screen rod buttons into rod movement, fish-phase calls, timing grades and
 * tension-gauge changes during a fish fight. The tk2dButton down and up callbacks only set flags.
 * Update then runs PressButtonUpdate, which first turns those flags into one exclusive press and
 * then drives either the jump layout (two down buttons) or the normal layout (left, right and up
 * buttons), depending on FishManager.IsJump. While a button glows, mEmissionTimer grows, and a
 * press is graded against EvaluationTime or JumpEvaluationTime into an Evaluation that feeds
 * combos, the fish's tension gauge and EvaluationDraw. Every path reads and clears the shared
 * press, trigger and emission flags within the same frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The serialized button sprites must carry tk2dButton and BoxCollider components, because Start
/// reads both from them.
/// </summary>
public class RodButtonGUI : MonoBehaviour
{
	private const int RodIndex = 0;

	private const float RodMoveWidth = 4f;

	private const float RodMoveSpeed = 20f;

	private const float RodReturnRate = 5f;

	private const float MissTapAddGaugeValue = 10f;

	[SerializeField]
	private tk2dSprite m_RodLeftButton;

	[SerializeField]
	private tk2dSprite m_RodRightButton;

	[SerializeField]
	private tk2dSprite m_RodLeftButtonEmission;

	[SerializeField]
	private tk2dSprite m_RodRightButtonEmission;

	[SerializeField]
	private tk2dSprite m_RodLeftDownButton;

	[SerializeField]
	private tk2dSprite m_RodRightDownButton;

	[SerializeField]
	private tk2dSprite m_RodDownButtonLeftEmission;

	[SerializeField]
	private tk2dSprite m_RodDownButtonRightEmission;

	[SerializeField]
	private tk2dSprite m_RodLeftUpButton;

	[SerializeField]
	private tk2dSprite m_RodRightUpButton;

	[SerializeField]
	private tk2dSprite m_RodLeftUpButtonEmission;

	[SerializeField]
	private tk2dSprite m_RodRightUpButtonEmission;

	[SerializeField]
	private HitBoxCollision m_HitBoxCollision;

	[SerializeField]
	private RodUpCollision m_RodUpCollision;

	[SerializeField]
	private GameObject m_EvaluationSprite;

	[SerializeField]
	private GameObject[] m_ReelButton;

	[SerializeField]
	private GameObject m_ComboUI;

	[SerializeField]
	private Text m_ComboNumText;

	[SerializeField]
	private Text m_ComboText;

	/// <summary>
	/// Pairs of inclusive start and end times, in seconds of mEmissionTimer, one pair per grade
	/// from perfect to bad; anything past 2 s grades as miss. For example, 0.5 s falls in the
	/// second pair (0.33–0.66) and grades great, while exactly 0.33 matches the first pair first
	/// and grades perfect.
	/// </summary>
	private readonly float[] EvaluationTime = new float[]
	{
		0f,
		0.33f,
		0.33f,
		0.66f,
		0.66f,
		1f,
		1f,
		2f
	};

	/// <summary>
	/// Same layout for jump input: perfect up to 0.5 s, great up to 0.7 s, good up to 0.85 s, then
	/// the 0.85–1 window, whose bad result JumpEvaluationSetting turns into miss.
	/// </summary>
	private readonly float[] JumpEvaluationTime = new float[]
	{
		0f,
		0.5f,
		0.5f,
		0.7f,
		0.7f,
		0.85f,
		0.85f,
		1f
	};

	private readonly float[] TapCorrectionTable = new float[]
	{
		1.5f,
		1f,
		0.8f,
		0.5f,
		0f
	};

	private readonly float[] RodTapValueTable = new float[]
	{
		-200f,
		-100f,
		-50f,
		0f,
		0f
	};

	/// <summary>
	/// Indexed by Evaluation to set mJumpTapRate: perfect gives 0, great 0.2, good 0.5, and bad and
	/// miss 1.
	/// </summary>
	private readonly float[] JumpTapRateTbl = new float[]
	{
		0f,
		0.2f,
		0.5f,
		1f,
		1f
	};

	/// <summary>
	/// The button that glowed this frame, written during the left and right checks. The end of
	/// PressButtonUpdate copies it into mCurrentEmissionButton, and a change there clears
	/// mIsEvaluation so each new glow can be graded once.
	/// </summary>
	private EmissionButton mPreEmissionButton;

	private EmissionButton mCurrentEmissionButton = EmissionButton.None;

	/// <summary>
	/// Result of the latest grading; it starts as miss and is read through RodButtonEvaluation.
	/// </summary>
	private Evaluation mEvaluation = Evaluation.miss;

	/// <summary>
	/// Seconds counted while a left or right button glows in the normal layout, and every frame in
	/// the jump layout. It is reset to zero whenever the hit box or the rod-up collider is hit.
	/// </summary>
	private float mEmissionTimer;

	/// <summary>
	/// Zero while the rod-up collider is hit and growing by frame time otherwise, so it reads how
	/// long ago the collider was last hit.
	/// </summary>
	private float mRodUpCollisionDelayTimer;

	/// <summary>
	/// Set to one second when the fish reports that its attracted phase has ended. Update counts it
	/// down, and LeftPressedEvent and RightPressedEvent refuse a press until it reaches zero.
	/// </summary>
	private float mButtonCoolDownTimer;

	private const float ButtonCoolDownTime = 1f;

	private float mJumpTapRate = 1f;

	/// <summary>
	/// Colliders of the left, right, left-down, right-down and left-up buttons, filled in that
	/// order by Start; the entries stay null until then.
	/// </summary>
	private BoxCollider[] mButtonCollider = new BoxCollider[5];

	/// <summary>
	/// Set by JumpEvaluationSetting so that a jump is graded only once. Nothing in this class
	/// clears it; only the IsJumpInput setter does.
	/// </summary>
	private bool mIsJumpInput;

	/// <summary>
	/// True while the left button glows with its miss penalty armed; cleared by a press or when the
	/// penalty is charged. mRightEmission works the same for the right button.
	/// </summary>
	private bool mLeftEmission;

	private bool mRightEmission;

	/// <summary>
	/// Keeps EvaluationSetting from grading again during the same glow; EvaluationDraw also sets
	/// it.
	/// </summary>
	private bool mIsEvaluation;

	private bool mIsPressRightButton;

	private bool mIsPressLeftButton;

	private bool mIsDownLeftButtonPress;

	private bool mIsDownRightButtonPress;

	private bool mIsUpLeftButtonPress;

	private bool mIsUpRightButtonPress;

	/// <summary>
	/// One-shot flags set by the button-down callbacks, then consumed and cleared by
	/// LeftRightPressedEvent on the next frame.
	/// </summary>
	private bool mTriggerUpLeftButton;

	/// <summary>
	/// Held states: true from a button's down callback until its up callback. LeftRightPressedEvent
	/// uses them to give the press back to a button that is still held.
	/// </summary>
	private bool mIsLeftPressedEvent;

	private bool mIsRightPresseEvent;

	private bool mTriggerLeftButton;

	private bool mTriggerRightButton;

	/// <summary>
	/// Remembers whether the last frame was in jump mode, so the up button is hidden or shown only
	/// when that changes.
	/// </summary>
	private bool mRodUpButtonActiveFlag;

	/// <summary>
	/// Set once a down button is pressed during a jump, and cleared when the jump ends.
	/// </summary>
	private bool mIsJanpButtonFlag;

	/// <summary>
	/// Cached in Start so that EvaluationDraw can restore the original combo text colours before
	/// each fade.
	/// </summary>
	private Color mComboNumTextColor;

	private Color mComboTextColor;

	public bool IsRightButtonPreesed
	{
		get
		{
			return this.mIsPressRightButton;
		}
	}

	public bool IsLeftButtonPressed
	{
		get
		{
			return this.mIsPressLeftButton;
		}
	}

	public bool IsUpLeftButtonPress
	{
		get
		{
			return this.mIsUpLeftButtonPress;
		}
	}

	public bool IsEvaluation
	{
		get
		{
			return this.mIsEvaluation;
		}
		set
		{
			this.mIsEvaluation = value;
		}
	}

	public float EmissionTimer
	{
		get
		{
			return this.mEmissionTimer;
		}
		set
		{
			this.mEmissionTimer = value;
		}
	}

	public float RodUpCollisionDelayTimer
	{
		get
		{
			return this.mRodUpCollisionDelayTimer;
		}
	}

	public bool IsJumpInput
	{
		get
		{
			return this.mIsJumpInput;
		}
		set
		{
			this.mIsJumpInput = value;
		}
	}

	public float JumpTapRate
	{
		get
		{
			return this.mJumpTapRate;
		}
		set
		{
			this.mJumpTapRate = value;
		}
	}

	public HitBoxCollision hitBoxCollision
	{
		get
		{
			return this.m_HitBoxCollision;
		}
	}

	public RodUpCollision rodUpCollision
	{
		get
		{
			return this.m_RodUpCollision;
		}
	}

	public bool IsDownLeftButtonPress
	{
		get
		{
			return this.mIsDownLeftButtonPress;
		}
	}

	public bool IsDownRightButtonPress
	{
		get
		{
			return this.mIsDownRightButtonPress;
		}
	}

	public bool IsLeftPressedEvent
	{
		get
		{
			return this.mIsLeftPressedEvent;
		}
	}

	public bool IsRightPressedEvent
	{
		get
		{
			return this.mIsRightPresseEvent;
		}
	}

	public bool IsJanpButtonFlag
	{
		get
		{
			return this.mIsJanpButtonFlag;
		}
	}

	public Evaluation RodButtonEvaluation
	{
		get
		{
			return this.mEvaluation;
		}
	}

	/// <summary>
	/// Subscribes to the down and up events of five buttons and records their colliders. If a
	/// sprite lacks a tk2dButton, the event subscription throws.
	/// </summary>
	private void Start()
	{
		tk2dButton component = this.m_RodLeftButton.GetComponent<tk2dButton>();
		tk2dButton component2 = this.m_RodRightButton.GetComponent<tk2dButton>();
		this.mButtonCollider[0] = this.m_RodLeftButton.GetComponent<BoxCollider>();
		this.mButtonCollider[1] = this.m_RodRightButton.GetComponent<BoxCollider>();
		component.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.RodLeftDownEvent);
		component.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.RodLeftUpEvent);
		component2.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.RodRightDownEvent);
		component2.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.RodRightUpEvent);
		tk2dButton component3 = this.m_RodLeftDownButton.GetComponent<tk2dButton>();
		tk2dButton component4 = this.m_RodRightDownButton.GetComponent<tk2dButton>();
		this.mButtonCollider[2] = this.m_RodLeftDownButton.GetComponent<BoxCollider>();
		this.mButtonCollider[3] = this.m_RodRightDownButton.GetComponent<BoxCollider>();
		component3.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.RodDownLeftDownEvent);
		component3.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.RodDownLeftUpEvent);
		component4.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.RodDownRightDownEvent);
		component4.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.RodDownRightUpEvent);
		tk2dButton component5 = this.m_RodLeftUpButton.GetComponent<tk2dButton>();
		this.mButtonCollider[4] = this.m_RodLeftUpButton.GetComponent<BoxCollider>();
		component5.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.RodUpLeftDownEvent);
		component5.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.RodUpLeftUpEvent);
		Singleton<FishManager>.Instance.setRegisterRodButtonGUI(this);
		this.m_RodUpCollision.IsColliderHit = false;
		this.mComboNumTextColor = this.m_ComboNumText.color;
		this.mComboTextColor = this.m_ComboText.color;
	}

	/// <summary>
	/// Drops every press, trigger and glow flag, including the down-button flags that
	/// ResetRodButtonFlag keeps, so nothing held before disabling carries over. It also hides the
	/// evaluation sprite.
	/// </summary>
	private void OnDisable()
	{
		this.mIsEvaluation = false;
		this.mIsPressRightButton = false;
		this.mIsPressLeftButton = false;
		this.mIsDownLeftButtonPress = false;
		this.mIsDownRightButtonPress = false;
		this.mIsUpLeftButtonPress = false;
		this.mTriggerUpLeftButton = false;
		this.mIsUpRightButtonPress = false;
		this.mIsLeftPressedEvent = false;
		this.mIsRightPresseEvent = false;
		this.mTriggerLeftButton = false;
		this.mTriggerRightButton = false;
		this.mLeftEmission = false;
		this.mRightEmission = false;
		this.m_EvaluationSprite.SetActive(false);
	}

	/// <summary>
	/// Clears the left, right and up press state and any pending triggers, but leaves the
	/// down-button flags. The jump layout calls it every frame, so normal-layout taps are discarded
	/// there.
	/// </summary>
	private void ResetRodButtonFlag()
	{
		this.mIsPressRightButton = false;
		this.mIsPressLeftButton = false;
		this.mIsUpLeftButtonPress = false;
		this.mTriggerUpLeftButton = false;
		this.mIsUpRightButtonPress = false;
		this.mIsLeftPressedEvent = false;
		this.mIsRightPresseEvent = false;
		this.mTriggerLeftButton = false;
		this.mTriggerRightButton = false;
	}

	/// <summary>
	/// Input is processed first. In the tutorial the rod-effect flag then overrides the sprites set
	/// this frame: 0 forces the plain look, 1 forces the glowing look, and other values leave the
	/// sprites alone.
	/// </summary>
	private void Update()
	{
		this.PressButtonUpdate();
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
		{
			switch (Singleton<InGameGUIManager>.Instance.GetRodEffectFlag)
			{
			case 0:
				this.TutorialRodEffectOff();
				break;
			case 1:
				this.TutorialRodEffectOn();
				break;
			}
		}
		if (this.mButtonCoolDownTimer > 0f)
		{
			this.mButtonCoolDownTimer -= Time.deltaTime;
		}
		// The combo label shows ComboNum minus one, so a ComboNum of 3 displays 2 and a single hit
		// shows nothing.
		if (Singleton<PlayerManager>.Instance.ComboNum >= 2)
		{
			if (!this.m_ComboUI.activeInHierarchy)
			{
				this.m_ComboUI.SetActive(true);
			}
			this.m_ComboNumText.text = (Singleton<PlayerManager>.Instance.ComboNum - 1).ToString();
		}
		else
		{
			this.m_ComboUI.SetActive(false);
		}
	}

	private void setActiveNormalPressButton(bool isActive)
	{
		this.m_RodLeftButton.gameObject.SetActive(isActive);
		this.m_RodRightButton.gameObject.SetActive(isActive);
		this.m_RodLeftButtonEmission.gameObject.SetActive(isActive);
		this.m_RodRightButtonEmission.gameObject.SetActive(isActive);
	}

	/// <summary>
	/// Called every frame from PressButtonUpdate. Showing the down buttons stops reeling and hides
	/// every reel button; hiding them brings back only the first reel button.
	/// </summary>
	private void setActiveDownPressButton(bool isActive)
	{
		this.m_RodLeftDownButton.gameObject.SetActive(isActive);
		this.m_RodRightDownButton.gameObject.SetActive(isActive);
		this.m_RodDownButtonRightEmission.gameObject.SetActive(isActive);
		this.m_RodDownButtonLeftEmission.gameObject.SetActive(isActive);
		if (isActive)
		{
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;
			for (int i = 0; i < this.m_ReelButton.Length; i++)
			{
				this.m_ReelButton[i].SetActive(false);
			}
		}
		else
		{
			this.m_ReelButton[0].SetActive(true);
		}
	}

	private void setActiveUpPressButton(bool isActive)
	{
		this.m_RodLeftUpButton.gameObject.SetActive(isActive);
		this.m_RodLeftUpButtonEmission.gameObject.SetActive(isActive);
	}

	/// <summary>
	/// evaluationType must be one of the lowercase Evaluation names, because it builds the sprite
	/// name and is compared with the literals perfect, miss and bad. The combo label appears only
	/// on a perfect with a ComboNum of at least 2. Perfect uses its own vibration setting, miss and
	/// bad use none, and every other grade uses the shared one.
	/// </summary>
	public void EvaluationDraw(string evaluationType)
	{
		if (Singleton<PlayerManager>.Instance.ComboNum >= 2 && evaluationType == "perfect")
		{
			if (!this.m_ComboUI.activeInHierarchy)
			{
				this.m_ComboUI.SetActive(true);
			}
			this.m_ComboNumText.text = (Singleton<PlayerManager>.Instance.ComboNum - 1).ToString();
		}
		else
		{
			this.m_ComboUI.SetActive(false);
		}
		if (evaluationType == "perfect")
		{
			Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_PerfectEvaluationn);
		}
		else if (evaluationType != "miss" && evaluationType != "bad")
		{
			Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_Evaluationn);
		}
		this.mIsEvaluation = true;
		this.m_EvaluationSprite.GetComponent<tk2dSprite>().SetSprite("e_action_" + evaluationType);
		this.m_EvaluationSprite.SetActive(true);
		// Scale, alpha and colours are reset, and running iTween tweens on the sprite are stopped,
		// before the animations restart. A new grade therefore starts from the same state even if
		// the previous one is still playing.
		this.m_EvaluationSprite.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		Color color = this.m_EvaluationSprite.GetComponent<tk2dSprite>().color;
		this.m_EvaluationSprite.GetComponent<tk2dSprite>().color = new Color(color.r, color.g, color.b, 1f);
		iTween.Stop(this.m_EvaluationSprite);
		this.m_EvaluationSprite.GetComponent<ScaleBouncingAnimation>().StartAnimationDeray();
		this.m_EvaluationSprite.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
		this.m_ComboUI.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		this.m_ComboNumText.color = this.mComboNumTextColor;
		this.m_ComboText.color = this.mComboTextColor;
		this.m_ComboNumText.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();
		this.m_ComboText.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();
		this.m_ComboUI.GetComponent<ScaleBouncingAnimation>().StartAnimation();
	}

	/// <summary>
	/// Grades the first down-button press of a jump against JumpEvaluationTime. The loop walks the
	/// window pairs two entries at a time, and if none matches, the fifth pass sets miss. For
	/// example, 0.6 s matches 0.5–0.7 at i=1 and grades great, while 0.9 s grades bad and then
	/// becomes miss. A perfect extends the combo and any other grade resets it, before the result
	/// is drawn.
	/// </summary>
	private void JumpEvaluationSetting()
	{
		this.mIsJumpInput = true;
		int num = 0;
		int num2 = 1;
		for (int i = 0; i < 5; i++)
		{
			if (i != 4)
			{
				if (this.mEmissionTimer >= this.JumpEvaluationTime[num] && this.mEmissionTimer <= this.JumpEvaluationTime[num2])
				{
					this.mEvaluation = (Evaluation)i;
					break;
				}
				num += 2;
				num2 += 2;
			}
			else
			{
				this.mEvaluation = Evaluation.miss;
			}
		}
		if (this.mEvaluation == Evaluation.bad)
		{
			this.mEvaluation = Evaluation.miss;
		}
		if (this.mEvaluation == Evaluation.perfect)
		{
			Singleton<PlayerManager>.Instance.AddCombo();
		}
		else
		{
			Singleton<PlayerManager>.Instance.ResetCombo();
		}
		this.EvaluationDraw(this.mEvaluation.ToString());
		// Perfect, great and good lower the fish's tension by Bass3Define.JumpSubHookGauge for
		// that grade, times a combo factor; miss raises it by its own table entry.
		// FishManager.FightFish must be set here.
		Fish component = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
		if (component)
		{
			if (this.mEvaluation == Evaluation.bad || this.mEvaluation == Evaluation.miss)
			{
				component.AddTensionGauge(Bass3Define.JumpSubHookGauge[(int)this.mEvaluation]);
			}
			else
			{
				float num3 = 1f;
				// The combo factor uses ComboNum minus one: 1–4 takes ComboAdjustTbl[0], 5–9 takes
				// [1], 10 or more takes [2], and 0 keeps 1. For example, a ComboNum of 6 gives 5
				// and the second factor.
				int num4 = Singleton<PlayerManager>.Instance.ComboNum - 1;
				if (num4 >= 1 && num4 <= 4)
				{
					num3 = ReelRotation.ComboAdjustTbl[0];
				}
				else if (num4 >= 5 && num4 <= 9)
				{
					num3 = ReelRotation.ComboAdjustTbl[1];
				}
				else if (num4 >= 10)
				{
					num3 = ReelRotation.ComboAdjustTbl[2];
				}
				component.SubTensionGauge(Bass3Define.JumpSubHookGauge[(int)this.mEvaluation] * num3);
			}
		}
		// Indexed by the final grade, so a jump graded miss sets the rate to 1.
		this.mJumpTapRate = this.JumpTapRateTbl[(int)this.mEvaluation];
	}

	/// <summary>
	/// Grades a left or right press against EvaluationTime, but only while the fish is outside the
	/// hit box and some button is glowing; otherwise mEvaluation and mIsEvaluation are left as they
	/// were. Setting mIsEvaluation stops the callers from grading again until the glowing button
	/// changes.
	/// </summary>
	private void EvaluationSetting()
	{
		if (!this.m_HitBoxCollision.isHitBox() && this.mCurrentEmissionButton != EmissionButton.None)
		{
			int num = 0;
			int num2 = 1;
			for (int i = 0; i < 5; i++)
			{
				if (i != 4)
				{
					if (this.mEmissionTimer >= this.EvaluationTime[num] && this.mEmissionTimer <= this.EvaluationTime[num2])
					{
						this.mEvaluation = (Evaluation)i;
						break;
					}
					num += 2;
					num2 += 2;
				}
				else
				{
					this.mEvaluation = Evaluation.miss;
				}
			}
			this.mIsEvaluation = true;
			Singleton<DebugManager>.Instance.DebugLog("Evaluation:" + this.mEvaluation.ToString());
		}
	}

	/// <summary>
	/// Runs every frame in both layouts. When the rod-up collider is hit, the up button glows and
	/// the delay timer is zeroed. Otherwise the timer grows and the button is forced visible with
	/// its plain sprite, although the jump layout hides it again later in the same frame.
	/// </summary>
	private void RodUpUpdate()
	{
		if (this.m_RodUpCollision.IsColliderHit)
		{
			this.mRodUpCollisionDelayTimer = 0f;
			this.m_RodLeftUpButton.SetSprite("button_rod_up_01");
			this.m_RodLeftUpButtonEmission.gameObject.SetActive(true);
		}
		else
		{
			this.mRodUpCollisionDelayTimer += Time.deltaTime;
			this.m_RodLeftUpButton.SetSprite("button_rod_up_00");
			this.m_RodLeftUpButton.gameObject.SetActive(true);
			this.m_RodLeftUpButtonEmission.gameObject.SetActive(false);
		}
		// The fish is told every frame: enter the rod-up attracted phase while the up button is
		// held, and end rod-up otherwise. FightFish must exist here.
		if (this.mIsUpLeftButtonPress)
		{
			Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setMoveSelectRodUpAttractedPhase();
			this.m_RodLeftUpButtonEmission.gameObject.SetActive(false);
			this.m_RodLeftUpButton.SetSprite("button_rod_up_02");
		}
		else
		{
			Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setEndRodUp();
		}
	}

	/// <summary>
	/// Adds 10 to the fish's tension once per glow that ended without a press. mLeftEmission is
	/// armed while the left button glows, cleared by a press, and cleared here after charging. With
	/// no fish, the flag stays armed.
	/// </summary>
	private void AddLeftMissTapHookGauge()
	{
		if (Singleton<FishManager>.Instance.FightFish != null)
		{
			Fish component = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
			if (this.mLeftEmission)
			{
				component.AddTensionGauge(10f);
				this.mLeftEmission = false;
			}
		}
	}

	/// <summary>
	/// Right-button counterpart of AddLeftMissTapHookGauge, keyed on mRightEmission.
	/// </summary>
	private void AddRightMissTapHookGauge()
	{
		if (Singleton<FishManager>.Instance.FightFish != null)
		{
			Fish component = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
			if (this.mRightEmission)
			{
				component.AddTensionGauge(10f);
				this.mRightEmission = false;
			}
		}
	}

	/// <summary>
	/// A hidden button cannot send its up event, so the press flags of any fully hidden button
	/// group are cleared here, after the frame's layout is set.
	/// </summary>
	private void ActiveButtonCheck()
	{
		if (!this.m_RodLeftButton.gameObject.activeSelf && !this.m_RodRightButton.gameObject.activeSelf)
		{
			this.mIsPressLeftButton = false;
			this.mIsPressRightButton = false;
		}
		if (!this.m_RodLeftDownButton.gameObject.activeSelf && !this.m_RodRightDownButton.gameObject.activeSelf)
		{
			this.mIsDownLeftButtonPress = false;
			this.mIsDownRightButtonPress = false;
		}
		if (!this.m_RodLeftUpButton.gameObject.activeSelf)
		{
			this.mIsUpLeftButtonPress = false;
			this.mIsUpRightButtonPress = false;
		}
	}

	/// <summary>
	/// Order matters. Triggers become press flags first, then the rod-up state is handled, then the
	/// layout branch runs. Only at the end are hidden buttons' flags cleared, the timer reset on a
	/// hit, and the glowing button latched.
	/// </summary>
	private void PressButtonUpdate()
	{
		this.LeftRightPressedEvent();
		this.RodUpUpdate();
		// Edge detection on IsJump: entering a jump hides the up button once, and leaving it shows
		// the button again and clears mIsJanpButtonFlag.
		if (Singleton<FishManager>.Instance.IsJump && !this.mRodUpButtonActiveFlag)
		{
			this.mRodUpButtonActiveFlag = true;
			this.setActiveUpPressButton(false);
		}
		else if (!Singleton<FishManager>.Instance.IsJump && this.mRodUpButtonActiveFlag)
		{
			this.mRodUpButtonActiveFlag = false;
			this.setActiveUpPressButton(true);
			this.mIsJanpButtonFlag = false;
		}
		if (Singleton<FishManager>.Instance.IsJump)
		{
			this.setActiveDownPressButton(true);
			this.setActiveNormalPressButton(false);
			this.setActiveUpPressButton(false);
			if (this.mIsDownLeftButtonPress)
			{
				this.m_RodLeftDownButton.SetSprite("button_rod_left_under_02");
				this.m_RodDownButtonLeftEmission.gameObject.SetActive(false);
			}
			else
			{
				this.m_RodLeftDownButton.SetSprite("button_rod_left_under_01");
				this.m_RodDownButtonLeftEmission.gameObject.SetActive(true);
			}
			if (this.mIsDownRightButtonPress)
			{
				this.m_RodRightDownButton.SetSprite("button_rod_right_under_02");
				this.m_RodDownButtonRightEmission.gameObject.SetActive(false);
			}
			else
			{
				this.m_RodRightDownButton.SetSprite("button_rod_right_under_01");
				this.m_RodDownButtonRightEmission.gameObject.SetActive(true);
			}
			// Only the first down press of a jump is graded, because JumpEvaluationSetting sets
			// mIsJumpInput.
			if ((this.mIsDownLeftButtonPress || this.mIsDownRightButtonPress) && !this.mIsJumpInput)
			{
				this.JumpEvaluationSetting();
				this.mIsJanpButtonFlag = true;
			}
			// After a graded jump the rod is pulled down at 20 units per second while RodOffsetY.y
			// is at least -3, so it can end slightly past -3.
			if (this.IsJumpInput && Singleton<PlayerManager>.Instance.Player.RodOffsetY.y >= -3f)
			{
				Singleton<PlayerManager>.Instance.Player.RodOffsetY -= new Vector3(0f, 20f * Time.deltaTime, 0f);
			}
			// Drops any left, right or up taps made during the jump, then keeps the jump timer
			// running every frame.
			this.ResetRodButtonFlag();
			this.mEmissionTimer += Time.deltaTime;
		}
		else
		{
			this.setActiveNormalPressButton(true);
			this.setActiveDownPressButton(false);
			// Left button: a press moves the rod and may grade. Otherwise, the fish's view and the
			// hit box decide between plain with the miss penalty, glowing, and plain again.
			if (this.mIsPressLeftButton)
			{
				this.mLeftEmission = false;
				this.m_RodLeftButtonEmission.gameObject.SetActive(false);
				this.m_RodLeftButton.SetSprite("button_rod_left_02");
				Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setLeftMoveSelectAttractedPhase();
				// Moves the rod left at 20 units per second while x is at least -4. The frame that
				// crosses -4 triggers the fish's rod reaction once, and later frames skip the
				// move; at 60 fps each step is about 0.33.
				if (Singleton<PlayerManager>.Instance.Player.RodOffset.x >= -4f)
				{
					Singleton<PlayerManager>.Instance.Player.RodOffset -= new Vector3(20f * Time.deltaTime, 0f, 0f);
					if (Singleton<PlayerManager>.Instance.Player.RodOffset.x < -4f)
					{
						Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setRodReaction();
					}
				}
				// Grades only if the left button is the one that was glowing and this glow has not
				// been graded yet.
				if (!this.mIsEvaluation && this.mCurrentEmissionButton == EmissionButton.Left)
				{
					this.EvaluationSetting();
				}
				// When the fish ends its attracted phase, the press and the held state are dropped
				// and the one-second cooldown starts. Holding the button then does not press
				// again; a new tap is needed.
				if (Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd)
				{
					this.mIsPressLeftButton = false;
					this.mIsLeftPressedEvent = false;
					Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd = false;
					this.mButtonCoolDownTimer = 1f;
				}
			}
			else if (!this.m_HitBoxCollision.isFishRightView())
			{
				this.m_RodLeftButton.SetSprite("button_rod_left_00");
				this.m_RodLeftButtonEmission.gameObject.SetActive(false);
				this.AddLeftMissTapHookGauge();
			}
			else if (!this.m_HitBoxCollision.isHitBox())
			{
				// In the tutorial, before fishing is allowed, the button only looks lit. The
				// penalty flag and timer stay untouched, so nothing is graded or charged.
				if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial || Singleton<InGameGUIManager>.Instance.IsTutorialFishing)
				{
					this.mLeftEmission = true;
					this.m_RodLeftButton.SetSprite("button_rod_left_01");
					this.m_RodLeftButtonEmission.gameObject.SetActive(true);
					this.mPreEmissionButton = EmissionButton.Left;
					this.mEmissionTimer += Time.deltaTime;
				}
				else
				{
					this.m_RodLeftButton.SetSprite("button_rod_left_01");
					this.m_RodLeftButtonEmission.gameObject.SetActive(true);
				}
			}
			else
			{
				this.AddLeftMissTapHookGauge();
				this.mPreEmissionButton = EmissionButton.None;
				this.m_RodLeftButton.SetSprite("button_rod_left_00");
				this.m_RodLeftButtonEmission.gameObject.SetActive(false);
			}
			// Right button: mirrors the left logic, except that here the fish being in the right
			// view is the case that leaves the button plain and charges the penalty.
			if (this.mIsPressRightButton)
			{
				this.mRightEmission = false;
				this.m_RodRightButtonEmission.gameObject.SetActive(false);
				this.m_RodRightButton.SetSprite("button_rod_right_02");
				Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setRightMoveSelectAttractedPhase();
				if (Singleton<PlayerManager>.Instance.Player.RodOffset.x <= 4f)
				{
					Singleton<PlayerManager>.Instance.Player.RodOffset += new Vector3(20f * Time.deltaTime, 0f, 0f);
					if (Singleton<PlayerManager>.Instance.Player.RodOffset.x > 4f)
					{
						Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setRodReaction();
					}
				}
				if (!this.mIsEvaluation && this.mCurrentEmissionButton == EmissionButton.Right)
				{
					this.EvaluationSetting();
				}
				if (Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd)
				{
					this.mIsPressRightButton = false;
					this.mIsRightPresseEvent = false;
					Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd = false;
					this.mButtonCoolDownTimer = 1f;
				}
			}
			else if (this.m_HitBoxCollision.isFishRightView())
			{
				if (Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial || Singleton<InGameGUIManager>.Instance.IsTutorialFishing)
				{
					this.m_RodRightButton.SetSprite("button_rod_right_00");
					this.AddRightMissTapHookGauge();
					this.m_RodRightButtonEmission.gameObject.SetActive(false);
				}
				else
				{
					this.m_RodRightButton.SetSprite("button_rod_right_01");
					this.m_RodRightButtonEmission.gameObject.SetActive(true);
				}
			}
			else if (!this.m_HitBoxCollision.isHitBox())
			{
				this.mRightEmission = true;
				this.m_RodRightButton.SetSprite("button_rod_right_01");
				this.m_RodRightButtonEmission.gameObject.SetActive(true);
				this.mPreEmissionButton = EmissionButton.Right;
				this.mEmissionTimer += Time.deltaTime;
			}
			else
			{
				this.AddRightMissTapHookGauge();
				this.mPreEmissionButton = EmissionButton.None;
				this.m_RodRightButton.SetSprite("button_rod_right_00");
				this.m_RodRightButtonEmission.gameObject.SetActive(false);
			}
			// With neither side pressed, the rod eases back to centre by 5 × frame time of the
			// remaining distance each frame, about 8% at 60 fps.
			if (!this.mIsPressLeftButton && !this.mIsPressRightButton)
			{
				Singleton<PlayerManager>.Instance.Player.RodOffset = Vector3.Lerp(Singleton<PlayerManager>.Instance.Player.RodOffset, Vector3.zero, 5f * Time.deltaTime);
			}
			// Holding up raises the rod's y and z by 20 units per second while y is at most 4;
			// releasing eases the offset back like the horizontal one.
			if (!this.mIsUpLeftButtonPress)
			{
				Singleton<PlayerManager>.Instance.Player.RodOffsetY = Vector3.Lerp(Singleton<PlayerManager>.Instance.Player.RodOffsetY, Vector3.zero, 5f * Time.deltaTime);
			}
			else if (Singleton<PlayerManager>.Instance.Player.RodOffsetY.y <= 4f)
			{
				Singleton<PlayerManager>.Instance.Player.RodOffsetY += new Vector3(0f, 20f * Time.deltaTime, 20f * Time.deltaTime);
			}
		}
		this.ActiveButtonCheck();
		// A hit-box or rod-up hit restarts timing, so the next glow is measured from zero.
		if (this.m_HitBoxCollision.isHitBox() || this.m_RodUpCollision.IsColliderHit)
		{
			this.mEmissionTimer = 0f;
		}
		// When the glowing button changes, including to None, the new one may be graded again.
		if (this.mCurrentEmissionButton != this.mPreEmissionButton)
		{
			this.mCurrentEmissionButton = this.mPreEmissionButton;
			this.mIsEvaluation = false;
		}
	}

	/// <summary>
	/// Forces the plain look of the left, right and up buttons; Update calls this while the
	/// tutorial rod-effect flag is 0.
	/// </summary>
	public void TutorialRodEffectOff()
	{
		this.m_RodLeftButton.SetSprite("button_rod_left_00");
		this.m_RodLeftButtonEmission.gameObject.SetActive(false);
		this.m_RodRightButton.SetSprite("button_rod_right_00");
		this.m_RodRightButtonEmission.gameObject.SetActive(false);
		this.m_RodLeftUpButton.SetSprite("button_rod_up_00");
		this.m_RodLeftUpButtonEmission.gameObject.SetActive(false);
	}

	/// <summary>
	/// Forces the glowing look of the same buttons; Update calls this while the flag is 1.
	/// </summary>
	public void TutorialRodEffectOn()
	{
		this.m_RodLeftButton.SetSprite("button_rod_left_01");
		this.m_RodLeftButtonEmission.gameObject.SetActive(true);
		this.m_RodRightButton.SetSprite("button_rod_right_01");
		this.m_RodRightButtonEmission.gameObject.SetActive(true);
		this.m_RodLeftUpButton.SetSprite("button_rod_up_01");
		this.m_RodLeftUpButtonEmission.gameObject.SetActive(true);
	}

	/// <summary>
	/// Turns a held left button into an exclusive press, but only when no left press is active and
	/// the cooldown has run out.
	/// </summary>
	private void LeftPressedEvent()
	{
		if (this.mIsLeftPressedEvent && !this.mIsPressLeftButton && this.mButtonCoolDownTimer <= 0f)
		{
			this.mIsPressLeftButton = true;
			this.mIsPressRightButton = false;
			this.mIsUpLeftButtonPress = false;
		}
	}

	/// <summary>
	/// Right-button counterpart of LeftPressedEvent, with the same cooldown gate.
	/// </summary>
	private void RightPressedEvent()
	{
		if (this.mIsRightPresseEvent && !this.mIsPressRightButton && this.mButtonCoolDownTimer <= 0f)
		{
			this.mIsPressRightButton = true;
			this.mIsPressLeftButton = false;
			this.mIsUpLeftButtonPress = false;
		}
	}

	/// <summary>
	/// Fresh taps win in the order left, right, up, and each makes its press exclusive. Without a
	/// tap, a held left or right button regains the press if nothing else holds it. For example:
	/// hold left, tap right, release right, and the left press returns on the next frame. Triggers
	/// are cleared at the end so each tap counts once.
	/// </summary>
	private void LeftRightPressedEvent()
	{
		if (this.mTriggerLeftButton)
		{
			this.mIsPressLeftButton = true;
			this.mIsPressRightButton = false;
			this.mIsUpLeftButtonPress = false;
		}
		else if (this.mTriggerRightButton)
		{
			this.mIsPressRightButton = true;
			this.mIsPressLeftButton = false;
			this.mIsUpLeftButtonPress = false;
		}
		else if (this.mTriggerUpLeftButton)
		{
			this.mIsUpLeftButtonPress = true;
			this.mIsPressLeftButton = false;
			this.mIsPressRightButton = false;
		}
		else if (this.mIsLeftPressedEvent && !this.mIsPressRightButton && !this.mIsUpLeftButtonPress)
		{
			this.mIsPressLeftButton = true;
		}
		else if (this.mIsRightPresseEvent && !this.mIsPressLeftButton && !this.mIsUpLeftButtonPress)
		{
			this.mIsPressRightButton = true;
		}
		this.mTriggerLeftButton = false;
		this.mTriggerRightButton = false;
		this.mTriggerUpLeftButton = false;
	}

	/// <summary>
	/// Down callbacks only record state; the press itself is applied by the next
	/// LeftRightPressedEvent.
	/// </summary>
	private void RodLeftDownEvent(tk2dButton source)
	{
		Debug.Log("RodLeftDownEvent");
		this.mIsLeftPressedEvent = true;
		if (!this.mTriggerLeftButton)
		{
			this.mTriggerLeftButton = true;
		}
	}

	/// <summary>
	/// Enables or disables all five button colliders. Before Start has filled the array, the first
	/// entry is null and the call does nothing.
	/// </summary>
	public void RodCollisionSetActive(bool Active)
	{
		if (this.mButtonCollider == null)
		{
			return;
		}
		if (this.mButtonCollider[0] == null)
		{
			return;
		}
		for (int i = 0; i < this.mButtonCollider.Length; i++)
		{
			this.mButtonCollider[i].enabled = Active;
		}
	}

	/// <summary>
	/// Releasing ends both the press and the held state, so LeftRightPressedEvent cannot give the
	/// press back.
	/// </summary>
	private void RodLeftUpEvent(tk2dButton source)
	{
		if (this.mIsPressLeftButton)
		{
			this.mIsPressLeftButton = false;
		}
		this.mIsLeftPressedEvent = false;
	}

	private void RodRightDownEvent(tk2dButton source)
	{
		Debug.Log("RodRightDownEvent");
		this.mIsRightPresseEvent = true;
		if (!this.mTriggerRightButton)
		{
			this.mTriggerRightButton = true;
		}
	}

	private void RodRightUpEvent(tk2dButton source)
	{
		if (this.mIsPressRightButton)
		{
			this.mIsPressRightButton = false;
		}
		this.mIsRightPresseEvent = false;
	}

	private void RodDownLeftDownEvent(tk2dButton source)
	{
		this.mIsDownLeftButtonPress = true;
	}

	private void RodDownLeftUpEvent(tk2dButton source)
	{
		this.mIsDownLeftButtonPress = false;
	}

	private void RodDownRightDownEvent(tk2dButton source)
	{
		this.mIsDownRightButtonPress = true;
	}

	private void RodDownRightUpEvent(tk2dButton source)
	{
		this.mIsDownRightButtonPress = false;
	}

	/// <summary>
	/// The up button uses a trigger for its press, but its up event clears the press directly.
	/// </summary>
	private void RodUpLeftDownEvent(tk2dButton source)
	{
		this.mTriggerUpLeftButton = true;
	}

	private void RodUpLeftUpEvent(tk2dButton source)
	{
		this.mIsUpLeftButtonPress = false;
	}

	private void RodUpRightDownEvent(tk2dButton source)
	{
		this.mIsUpRightButtonPress = true;
	}

	private void RodUpRightUpEvent(tk2dButton source)
	{
		this.mIsUpRightButtonPress = false;
	}

	/// <summary>
	/// Which button currently glows; None when neither does.
	/// </summary>
	public enum EmissionButton
	{
		None,
		Right,
		Left
	}

	/// <summary>
	/// Order matters: the grading loops cast their index 0–3 to a grade, and JumpTapRateTbl and
	/// Bass3Define.JumpSubHookGauge are indexed by it. Num equals the count of grades, 5.
	/// </summary>
	public enum Evaluation
	{
		perfect,
		great,
		good,
		bad,
		miss,
		Num
	}
}
