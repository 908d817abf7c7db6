/*
 * Lays out a ring of mission items on a circle around this object and turns it one or two slots at
 * a time in response to drags, flicks, button calls and icon taps. It also handles unlocking
 * locked missions through a rewarded ad. Each item's CurrentIndex picks a slot angle, and Update
 * adds the shared offset mAddRotation, repositions every item each frame and makes the item in
 * slot 2 GameManager's current mission. Drags go through TouchInputDetermination and
 * SwipMoveUpdate, which can pass a fast flick on to LeftButtonPressed or RightButtonPressed. Those
 * set a flag that Update then drives through LeftMoveUpdate or RigthMoveUpdate until the indices
 * are shifted and the offset returns to zero.
 */
using UnityEngine;

public class RotationGUI : MonoBehaviour
{
    #region 定数
    /// <summary>
    /// Slot angles in degrees for CurrentIndex 0 to 6, spaced 30 degrees apart. Slot 2 (-180) is
    /// the one treated as selected throughout this class. Moving an item from slot i to i+1 lowers
    /// its angle by 30, which is exactly the offset that swipe and button moves animate towards.
    /// </summary>
    private readonly float[] StartRotation = { -120f, -150f, -180f, -210f, -240f, -270f, -300f };
    /// <summary>
    /// The two highest indices continue the same 30-degree spacing before slot 0: mMaxIndex sits at
    /// -90 and mMaxIndex - 1 at -60. With twenty items the occupied arc therefore runs from -60
    /// through -300.
    /// </summary>
    private  const float LastIndexRotation = -90f;
    private  const float LastOneIndexRotation = -60f;
    /// <summary>
    /// Angle given to every index from 7 to mMaxIndex - 2, so all those items share one position on
    /// the circle.
    /// </summary>
    private  const float HideIndexRotation = 0f;
    /// <summary>
    /// Progress added per second to a value that runs from 0 to 1. At 6, a one-page move takes
    /// about 1/6 second and a two-page move about 1/3 second, because the rate is divided by the
    /// page count.
    /// </summary>
    private  const float AddDamping = 6f;
    private  const float FlickAddDamping = 6f;
    /// <summary>
    /// Drag distance, scaled by screen width, needed to turn one slot. The first frame of a press
    /// sets 375 and each completed step drops it to 175, so later steps in the same press need a
    /// shorter drag.
    /// </summary>
    private  const float BasicMoveResolution = 175f;
    private  const float FlickMoveResolution = 375f;
    /// <summary>
    /// Flick speed limits in scaled units per second: 600 up to 1400 counts as a one-page flick,
    /// and anything above 1400 as a two-page flick. FlickSpeedTypeA is also used as the y
    /// coordinate of every item.
    /// </summary>
    private  const float FlickSpeedTypeA = 600f;
    private  const float FlickSpeedTypeB = 1400f;
    private  const int OnePageNum = 1;
    private  const int TwoPageNum = 2;
    #endregion
    #region ローカル変数
    /// <summary>
    /// Starts as Init, the enum default. Every move ends by setting Update rather than Init, so the
    /// Init case runs only once per component.
    /// </summary>
    private RotationPhase mRotationPhase;
    private bool mIsRightMoveUpdate;
    private bool mIsLeftMoveUpdate;
    private bool mIsSwiping;
    /// <summary>
    /// Set on the first drag frame so that mTargetResolution is reset to FlickMoveResolution only
    /// once per press. It is cleared when the release is processed.
    /// </summary>
    private bool mIsSiwpStartInit;
    private bool mIsFlickMove;
    private bool mIsFlickCheck;
    /// <summary>
    /// True while a drag is being tracked, which lets the release branch in TouchInputDetermination
    /// run. It is cleared when a step completes or when the drag stays within ±10.
    /// </summary>
    private bool mIsSwipReset;
    /// <summary>
    /// Guards the early DummyCurrentIndex shift in a flicked two-page move so that it happens only
    /// once per move.
    /// </summary>
    private bool mIsDummyIndex;
    private bool mIsRightOnePage;
    private bool mIsRightTwoPage;
    private bool mIsLeftOnePage;
    private bool mIsLeftTwoPage;
    /// <summary>
    /// Decided once per press from where the press began: only presses starting inside the
    /// m_ScreenYMin..m_ScreenYMax band may drag the ring.
    /// </summary>
    private bool mIsPermit;
    private bool mIsInitPressed;
    /// <summary>
    /// Multiplier on flicked move speed. It decays towards mDemp once the move passes a set angle,
    /// so flicked moves slow near their end, and it returns to 1 when the move finishes.
    /// </summary>
    private float mDampingRate = 1f;
    private float mTargetResolution;
    /// <summary>
    /// Offset in degrees added to every item's slot angle; positive values turn in the right-move
    /// direction. It spans at most 30 degrees per page and is zeroed whenever the indices shift, so
    /// items do not jump.
    /// </summary>
    private float mAddRotation;
    /// <summary>
    /// Progress from 0 to 1 of a button or flick move driven by RigthMoveUpdate or LeftMoveUpdate.
    /// </summary>
    private float mRotationDamping;
    /// <summary>
    /// Progress from 0 to 1 of the current swipe step. It comes from drag distance while pressed
    /// and is advanced by time after release.
    /// </summary>
    private float mSwipeDamping;
    private float mSwipeTimer;
    /// <summary>
    /// Seconds the finger has been down during this drag. It is reset after each completed step and
    /// divides the drag distance to give flick speed.
    /// </summary>
    private float mPressedTimer;
    private int mMaxIndex;
    /// <summary>
    /// Number of slots (1 or 2) the current button move turns.
    /// </summary>
    private int mTargetPage = 1;
    /// <summary>
    /// False after an unlock or ad show, or when no ad is loaded; Update keeps calling
    /// CheckUnLockMission until an ad reports loaded.
    /// </summary>
    private bool mIsAdsReady = true;
    #endregion
    #region カプセル化
    public bool IsRightMoveUpdate
    {
        get
        {
            return mIsRightMoveUpdate;
        }
    }
    public bool IsLeftMoveUpdate
    {
        get
        {
            return mIsLeftMoveUpdate;
        }
    }
    public bool IsSwiping
    {
        get
        {
            return mIsSwiping;
        }
        set
        {
            mIsSwiping = value;
        }
    }
    #endregion

    #region インスペクタ管理
    /// <summary>
    /// Lowest value mDampingRate may decay to.
    /// </summary>
    private const float mDemp = 0.15f;
    public enum RotationPhase
    {
        Init,
        Update,
        End,
    }

    [System.Serializable]
    public struct RotationInfo
    {
        [SerializeField]
        public GameObject RotationGUI;
        [SerializeField]
        public int CurrentIndex;
        [SerializeField]
        public int DummyCurrentIndex;
        [SerializeField]
        public float Rotation;

        [SerializeField]
        public GameObject UnLockMissionButton;

        [SerializeField]
        public GameObject MissionLockFilter;

    }

    [SerializeField]
    private float m_Range = 250.0f;
    [SerializeField]
    private RotationInfo []m_RotationInfo;
    [SerializeField]
    private float m_ScreenYMax;
    [SerializeField]
    private float m_ScreenYMin;
    [SerializeField]
    private BoxCollider m_GoFishingButton;
    [SerializeField]
    private MissionGUI m_MissionGUI;

    [SerializeField]
    private GameObject m_EmissionFrame;
    /// <summary>
    /// Returns the array itself rather than a copy, so callers see later CurrentIndex changes.
    /// </summary>
    public RotationInfo[] getRotationInfo()
    {
        return m_RotationInfo;
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        // When the course is unchanged, slots are rebuilt around GameManager.MissionNum; otherwise
        // the inspector-set indices are kept.
        if(Singleton<GameManager>.Instance.getCourseType() == Singleton<GameManager>.Instance.getPreCourseType())
        {
            SettingCurrentIndex();
        }
        // Indices run from 0 to mMaxIndex and wrap at both ends in every shift below.
        mMaxIndex = m_RotationInfo.Length - 1;
        Vector3 rotationPosition = Vector3.zero;
        for (int i = 0; i < m_RotationInfo.Length; i++)
        {
            // Indices 0 to 6 are checked first, so when mMaxIndex is 6 or lower the last-index
            // branches are never reached. With twenty items, index 19 gets -90, 18 gets -60 and 7
            // to 17 get 0.
            if (0 <= m_RotationInfo[i].CurrentIndex && 6 >= m_RotationInfo[i].CurrentIndex)
            {
                m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
            }
            else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
            {
                m_RotationInfo[i].Rotation = LastIndexRotation;
            }
            else if (m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
            {
                m_RotationInfo[i].Rotation = LastOneIndexRotation;
            }
            else
            {
                m_RotationInfo[i].Rotation = HideIndexRotation;
            }
            // Places the item on the circle using the sine for x and the cosine for z of (yaw +
            // slot angle + offset). Angle 0 therefore lies along the direction this object's yaw
            // faces, and -180 lies opposite it.
            rotationPosition.x = transform.position.x + Mathf.Sin((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            rotationPosition.z = transform.position.z + Mathf.Cos((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            rotationPosition.y = FlickSpeedTypeA;
            m_RotationInfo[i].RotationGUI.transform.position = rotationPosition;
            m_RotationInfo[i].RotationGUI.SetActive(true);
        }

    }

    /// <summary>
    /// Assigns slots so that the item at MissionNum lands in slot 2 with its neighbours on either
    /// side. Items before it count down from slot 1 and then wrap to 19, 18 and so on; items after
    /// it count up from 3 and wrap past 19 to 0. The wrap is at 20, which matches mMaxIndex when
    /// there are twenty items.
    /// </summary>
    public void SettingCurrentIndex()
    {
        for (int i = 0; i < m_RotationInfo.Length; i++)
        {
            int count = 2;
            //MissionNumを中央に設定していく
            if (i < Singleton<GameManager>.Instance.MissionNum)
            {
                int num = Singleton<GameManager>.Instance.MissionNum - i;
                // Example with MissionNum 5: i = 4 gives num 1 and slot 1, i = 3 gives slot 0, and
                // i = 2 gives num 3, then 1 after subtracting 2, so slot 19.
                if (num > 2)
                {
                    num = num - 2;
                    count = 20 - num;
                }
                else
                {
                    count = count - num;
                }
                m_RotationInfo[i].CurrentIndex = count;
                m_RotationInfo[i].DummyCurrentIndex = count;
            }
            else
            {
                // Example with MissionNum 5: i = 6 gives slot 3. With MissionNum 0, i = 18 gives
                // 20, which wraps to 0.
                count = count + i - Singleton<GameManager>.Instance.MissionNum;
                if(count - 19 > 0)
                {
                    count = count - 20;
                }
                m_RotationInfo[i].CurrentIndex = count;
                m_RotationInfo[i].DummyCurrentIndex = count;
            }
        }
    }

    /// <summary>
    /// Clearing FastLockMissionFlag before CheckUnLockMission lets the first locked mission be
    /// handled afresh each time the ring is shown.
    /// </summary>
    private void OnEnable()
    {
        Singleton<GameManager>.Instance.FastLockMissionFlag = false;
        Singleton<GameManager>.Instance.RotationGUIOpen = true;
        CheckUnLockMission();
        UpdateEmissionFrame();
    }

    private void OnDisable()
    {
        Singleton<GameManager>.Instance.RotationGUIOpen = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared first so the unlock runs once. The next locked mission is then
        // released and progress saved, and mIsAdsReady is dropped so the check below repeats until
        // an ad is loaded.
        if (Singleton<GameManager>.Instance.UnLockCheckFlag)
        {
            Singleton<GameManager>.Instance.UnLockCheckFlag = false;
            UnLockMission();
            Singleton<GameManager>.Instance.Save();
            mIsAdsReady = false;
            CheckUnLockMission();
        }
        if (!mIsAdsReady && AdmobRewardManager.Instance.IsLode)
        {
            CheckUnLockMission();
        }

        Vector3 rotationPosition = Vector3.zero;
        // Positions are rebuilt every frame from slot angle plus mAddRotation, so changing
        // Rotation or mAddRotation anywhere is enough to move an item.
        for (int i = 0; i < m_RotationInfo.Length; i++)
        {
            rotationPosition.x = transform.position.x + Mathf.Sin((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            rotationPosition.z = transform.position.z + Mathf.Cos((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            rotationPosition.y = FlickSpeedTypeA;
            m_RotationInfo[i].RotationGUI.transform.position = rotationPosition;
            m_RotationInfo[i].RotationGUI.SetActive(true);

            // Whichever item sits in slot 2 becomes GameManager's current mission; this is
            // refreshed every frame.
            if(m_RotationInfo[i].CurrentIndex == 2)
            {
                Singleton<GameManager>.Instance.MissionNum = i;
                Singleton<GameManager>.Instance.SetmissionInfo();
            }
        }

        // Converts the mouse position to world space and back through the GUI camera to get
        // viewport coordinates, giving a y between 0 and 1 for the band test.
        Vector3 worldPosition = Singleton<GameManager>.Instance.GUICamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 screenPos = Singleton<GameManager>.Instance.GUICamera.WorldToViewportPoint(worldPosition);

        if (!m_MissionGUI.IsPressStartButton)
        {
            if (Singleton<TouchManager>.Instance.IsPressed())
            {
                // Only the first pressed frame sets mIsPermit, so a drag that later leaves the
                // band keeps working.
                if (!mIsInitPressed)
                {
                    if (m_ScreenYMin <= screenPos.y && m_ScreenYMax >= screenPos.y)
                    {
                        mIsPermit = true;
                    }
                    else
                    {
                        mIsPermit = false;
                    }
                    mIsInitPressed = true;
                }
            }
            else
            {
                mIsInitPressed = false;
            }
            // A pending button move takes priority over new drags and waits until SwipEnd clears
            // mIsSwiping. Drags are read only when no move is pending.
            if (mIsRightMoveUpdate == true)
            {
                if (!mIsSwiping)
                {
                    RigthMoveUpdate();
                }
            }
            else if (mIsLeftMoveUpdate == true)
            {
                if (!mIsSwiping)
                {
                    LeftMoveUpdate();
                }
            }
            else if (!mIsFlickMove && mIsPermit)
            {
                TouchInputDetermination();
            }
        }

        // A new touch cancels any pending button move and clears the swiping flag.
        if (Singleton<TouchManager>.Instance.IsTouchStart)
        {
            Singleton<TouchManager>.Instance.IsTouchStart = false;

            mIsRightMoveUpdate = false;
            mIsLeftMoveUpdate = false;
            mIsSwiping = false;
        }

        // The fishing button's collider stays off while a flick is being handled.
        m_GoFishingButton.enabled = mIsFlickCheck ? false : true;

        UpdateEmissionFrame();

    }
    /// <summary>
    /// Reparents the emission frame to the item in slot 2 and centres it there. It is called on
    /// enable and every frame.
    /// </summary>
    private void UpdateEmissionFrame()
    {
        //発光エフェクトの親子付け
        if (m_EmissionFrame)
        {
            for (int i = 0; i < m_RotationInfo.Length; i++)
            {
                if (m_RotationInfo[i].CurrentIndex == 2)
                {
                    m_EmissionFrame.transform.parent = m_RotationInfo[i].RotationGUI.transform;
                    m_EmissionFrame.transform.localPosition = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Run by Invoke after a flicked move; it clears the flick state and the stored drag distance.
    /// </summary>
    private void FalseFlickMove()
    {
        mIsFlickMove = false;

        mIsFlickCheck = false;

        Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
    }

    /// <summary>
    /// Runs one frame of a swipe. While pressed (isReset false), progress is the drag distance over
    /// the resolution; after release (isReset true) it advances with time so the step finishes on
    /// its own. When progress reaches 1, a positive drag shifts every index up by one and a
    /// negative drag shifts them down.
    /// </summary>
    private void SwipMoveUpdate(bool isReset = false)
    {
        // Screen width relative to Bass3Define.OriginalWidth; both the distances and the speed
        // limits are multiplied by it.
        float per = Screen.width / Bass3Define.OriginalWidth;

        // Drags within ±10 count as no swipe and fall through to the last branch.
        if (Singleton<TouchManager>.Instance.CurrentDiffX > 10)
        {
            mIsSwiping = true;
            if (isReset)
            {
                // A release within 0.23 seconds of the press start is a flick candidate. Speed is
                // distance over press time: for example, 200 units in 0.2 s is 1000, which is a
                // one-page flick at per 1.
                if (!mIsFlickCheck && mPressedTimer <= 0.23f)
                {
                    float dis = Mathf.Abs(Singleton<TouchManager>.Instance.CurrentDiffX);
                    float speed = (dis / mPressedTimer);

                    Singleton<DebugManager>.Instance.DebugLog("フリック扱い:" + Singleton<TouchManager>.Instance.CurrentDiffX);
                    Singleton<DebugManager>.Instance.DebugLog("フリック速度:" + speed);
                    
                    //1ページ分フリック移動(実際はフリック距離)
                    if (FlickSpeedTypeA * per <= speed && speed <= FlickSpeedTypeB * per)
                    {
                        mIsFlickCheck = true;
                        mIsLeftOnePage = true;
                    }
                    //2ページ分フリック移動(実際はフリック距離)
                    else if (FlickSpeedTypeB * per < speed)
                    {
                        mIsFlickCheck = true;
                        mIsLeftTwoPage = true;
                    }
                }
                // FlickAddDamping and AddDamping are both 6, so flicked and plain releases finish
                // at the same pace.
                if (mIsFlickCheck)
                {
                    mSwipeDamping += FlickAddDamping * Time.deltaTime;
                }
                else
                {
                    mSwipeDamping += AddDamping * Time.deltaTime;
                }
            }
            else
            {
                // mTargetResolution starts at 375 on the first drag frame of each press.
                if (!mIsSiwpStartInit)
                {
                    mTargetResolution = FlickMoveResolution;
                    mIsSiwpStartInit = true;
                }
                // Example: a drag of 200 with per 1 and resolution 375 gives 0.53, so mAddRotation
                // is about -16 degrees; a drag of 375 completes the step.
                mSwipeDamping = Singleton<TouchManager>.Instance.CurrentDiffX / (mTargetResolution * per);
                mSwipeDamping = Mathf.Abs(mSwipeDamping);
            }
            // The offset runs from 0 to -30 degrees, one slot, in the same direction that the
            // index increase below moves the items.
            mAddRotation = Mathf.Lerp(0f, LastOneIndexRotation / 2, mSwipeDamping);


            // Shifting indices up lowers each angle by 30, the same amount as the offset being
            // dropped, so items stay in place when mAddRotation resets to 0.
            if (mSwipeDamping >= 1f)
            {

                // DummyCurrentIndex is shifted together with CurrentIndex so the two stay equal
                // after a plain step.
                for (int i = 0; i < m_RotationInfo.Length; i++)
                {
                    m_RotationInfo[i].CurrentIndex++;
                    m_RotationInfo[i].DummyCurrentIndex++;
                    if (m_RotationInfo[i].CurrentIndex > mMaxIndex)
                    {
                        m_RotationInfo[i].CurrentIndex = 0;
                    }
                    if (m_RotationInfo[i].DummyCurrentIndex > mMaxIndex)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = 0;
                    }
                }
                for (int i = 0; i < m_RotationInfo.Length; i++)
                {
                    if (0 <= m_RotationInfo[i].CurrentIndex && 6 >= m_RotationInfo[i].CurrentIndex)
                    {
                        m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
                    }
                    else if(m_RotationInfo[i].CurrentIndex == mMaxIndex)
                    {
                        m_RotationInfo[i].Rotation = LastIndexRotation;
                    }
                    else if(m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
                    {
                        m_RotationInfo[i].Rotation = LastOneIndexRotation;
                    }
                    else
                    {
                        m_RotationInfo[i].Rotation = HideIndexRotation;
                    }
                }

                // After a step the resolution drops to 175, so continued dragging in the same
                // press turns further slots with less distance.
                mPressedTimer = 0.0f;
                mAddRotation = 0.0f;
                Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
                mTargetResolution = BasicMoveResolution;
                mIsSwipReset = false;

                float delay = 0.1f;

                // A flick adds one or two further slots through LeftButtonPressed. That move
                // starts once SwipEnd clears mIsSwiping, and FalseFlickMove clears the flick state
                // 0.6 or 0.8 seconds later.
                if (mIsLeftOnePage)
                {
                    delay = 0.6f;
                    LeftButtonPressed(1);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
                    Invoke("FalseFlickMove", delay);
                }
                else if (mIsLeftTwoPage)
                {
                    delay = 0.8f;
                    LeftButtonPressed(2);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
                    Invoke("FalseFlickMove", delay);
                }
                mIsLeftOnePage = false;
                mIsLeftTwoPage = false;


                Singleton<TouchManager>.Instance.EndTouch();

                Invoke("SwipEnd", 0.1f);
            }

        }
        else if (Singleton<TouchManager>.Instance.CurrentDiffX < -10)
        {
            // Mirror of the branch above for leftward drags: the offset runs from 0 to +30
            // degrees, indices shift down and wrap to mMaxIndex, and flicks are passed to
            // RightButtonPressed.
            mIsSwiping = true;
            if (isReset)
            {
                if (!mIsFlickCheck && mPressedTimer <= 0.23f)
                {
                    float dis = Mathf.Abs(Singleton<TouchManager>.Instance.CurrentDiffX);
                    float speed = (dis / mPressedTimer);

                    Singleton<DebugManager>.Instance.DebugLog("フリック扱い:" + Singleton<TouchManager>.Instance.CurrentDiffX);
                    Singleton<DebugManager>.Instance.DebugLog("フリック速度:" + speed);

                    //1ページ分フリック移動(実際はフリック距離)
                    if (FlickSpeedTypeA * per <= speed && speed <= FlickSpeedTypeB * per)
                    {
                        mIsFlickCheck = true;
                        mIsRightOnePage = true;
                    }
                    //2ページ分フリック移動(実際はフリック距離)
                    else if (FlickSpeedTypeB * per < speed)
                    {
                        mIsFlickCheck = true;
                        mIsRightTwoPage = true;
                    }
                }
                if (mIsFlickCheck)
                {
                    mSwipeDamping += FlickAddDamping * Time.deltaTime;
                }
                else
                {
                    mSwipeDamping += AddDamping * Time.deltaTime;
                }
            }
            else
            {
                if (!mIsSiwpStartInit)
                {
                    mTargetResolution = FlickMoveResolution;
                    mIsSiwpStartInit = true;
                }
                mSwipeDamping = Singleton<TouchManager>.Instance.CurrentDiffX / (mTargetResolution * per);
                mSwipeDamping = Mathf.Abs(mSwipeDamping);
            }
            mAddRotation = Mathf.Lerp(0f, -LastOneIndexRotation / 2, mSwipeDamping);


            if (mSwipeDamping >= 1f)
            {

                for (int i = 0; i < m_RotationInfo.Length; i++)
                {
                    m_RotationInfo[i].CurrentIndex--;
                    m_RotationInfo[i].DummyCurrentIndex--;
                    if (m_RotationInfo[i].CurrentIndex < 0)
                    {
                        m_RotationInfo[i].CurrentIndex = mMaxIndex;
                    }
                    if (m_RotationInfo[i].DummyCurrentIndex < 0)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
                    }
                }
                for (int i = 0; i < m_RotationInfo.Length; i++)
                {
                    if (0 <= m_RotationInfo[i].CurrentIndex && 6 >= m_RotationInfo[i].CurrentIndex)
                    {
                        m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
                    }
                    else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
                    {
                        m_RotationInfo[i].Rotation = LastIndexRotation;
                    }
                    else if (m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
                    {
                        m_RotationInfo[i].Rotation = LastOneIndexRotation;
                    }
                    else
                    {
                        m_RotationInfo[i].Rotation = HideIndexRotation;
                    }
                }

                mPressedTimer = 0.0f;
                mAddRotation = 0.0f;
                Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
                mTargetResolution = BasicMoveResolution;
                mIsSwipReset = false;

                float delay = 0.1f;

                if (mIsRightOnePage)
                {
                    delay = 0.6f;

                    RightButtonPressed(1);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
                    Invoke("FalseFlickMove", delay);
                }
                else if (mIsRightTwoPage)
                {
                    delay = 0.8f;
                    RightButtonPressed(2);
                    Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
                    Invoke("FalseFlickMove", delay);
                }
                mIsRightOnePage = false;
                mIsRightTwoPage = false;


                Singleton<TouchManager>.Instance.EndTouch();
                Invoke("SwipEnd", 0.1f);


            }
        }
        else
        {
            // Also reached while still pressed with a small drag. It stops the release branch from
            // running and schedules SwipEnd.
            mIsSwipReset = false;
            Invoke("SwipEnd", 0.1f);
        }

        // mPressedTimer counts only while pressed, so at release it holds how long the drag
        // lasted.
        mSwipeTimer += Time.deltaTime;
        if (!isReset)
        {
            mPressedTimer += Time.deltaTime;
        }


    }

    /// <summary>
    /// 押下状態確認
    /// </summary>
    private void TouchInputDetermination()
    {
        // While pressed, each frame updates the drag. After release, every frame runs a release
        // step until mIsSwipReset is cleared by a finished step or a small drag.
        if (Singleton<TouchManager>.Instance.IsPressed() && (!mIsFlickCheck))
        {
            if (!mIsLeftMoveUpdate && !mIsRightMoveUpdate)
            {
                SwipMoveUpdate();
                mIsSwipReset = true;
            }
        }
        else if (!Singleton<TouchManager>.Instance.IsPressed() && !mIsLeftMoveUpdate && !mIsRightMoveUpdate && mIsSwipReset)
        {
            // IsMove is held true during the release animation and cleared by SwipEnd.
            // mIsSiwpStartInit is reset so the next press starts again at resolution 375.
            SwipMoveUpdate(true);
            Singleton<TouchManager>.Instance.IsMove = true;

            mIsSiwpStartInit = false;
            mSwipeTimer = 0.0f;
        }
    }

    /// <summary>
    /// Scheduled 0.1 seconds after a step or a small drag. Clearing mIsSwiping lets Update start
    /// any pending button move.
    /// </summary>
    private void SwipEnd()
    {
        mIsSwiping = false;
        mIsFlickCheck = false;

        Singleton<TouchManager>.Instance.IsMove = false;
    }

    /// <summary>
    /// Animates a right move of mTargetPage slots. Init sets progress to 0, and Update eases
    /// mAddRotation from 0 towards +30 degrees per page. End shifts every CurrentIndex down once
    /// per page, recomputes the angles, zeroes the offset and clears mIsRightMoveUpdate in the same
    /// frame so nothing jumps.
    /// </summary>
    private void RigthMoveUpdate()
    {
        switch (mRotationPhase)
        {
            case RotationPhase.Init:
                mRotationDamping = 0.0f;
                mRotationPhase = RotationPhase.Update;
                break;
            case RotationPhase.Update:
                // Past 1 the progress is clamped and the full offset is shown for one frame; End
                // runs on the next frame.
                if (mRotationDamping > 1)
                {
                    mRotationDamping = 1.0f;
                    mAddRotation = Mathf.Lerp(0f, -LastOneIndexRotation / 2 * mTargetPage, mRotationDamping);
                    mRotationPhase = RotationPhase.End;
                }
                else
                {
                    mAddRotation = Mathf.Lerp(0f, -LastOneIndexRotation / 2 * mTargetPage, mRotationDamping);
                }

                // Flicked moves slow near their end. After 15 degrees on a one-page move, or 30 on
                // a two-page move, mDampingRate falls by 10 or 3.5 per second down to mDemp, and
                // it scales the progress step.
                if (mIsFlickCheck)
                {
                    if (mTargetPage == OnePageNum && mAddRotation > -LastOneIndexRotation / 4)
                    {
                        mDampingRate -= Time.deltaTime * 10f;
                        if (mDampingRate < mDemp)
                        {
                            mDampingRate = mDemp;
                        }
                    }else if ( mTargetPage == TwoPageNum && mAddRotation > -LastOneIndexRotation / 2)
                    {
                        mDampingRate -= Time.deltaTime * 3.5f;
                        if (mDampingRate < mDemp)
                        {
                            mDampingRate = mDemp;
                        }
                    }

                    // Halfway through a flicked two-page move, DummyCurrentIndex moves one slot
                    // early, so MissionInfoUpdate reads the slot reached at the midpoint.
                    if (mTargetPage == TwoPageNum &&  mRotationDamping >= 0.5f && !mIsDummyIndex)
                    {
                        for (int i = 0; i < m_RotationInfo.Length; i++)
                        {
                            m_RotationInfo[i].DummyCurrentIndex--;
                            if (m_RotationInfo[i].DummyCurrentIndex < 0)
                            {
                                m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
                            }
                        }
                        mIsDummyIndex = true;
                    }
                    // Progress per second is 6 divided by the page count, so two pages take twice
                    // as long at the same angular speed.
                    mRotationDamping += FlickAddDamping / mTargetPage * mDampingRate * Time.deltaTime;
                }
                else
                {
                    mRotationDamping += AddDamping / mTargetPage * Time.deltaTime;
                }
                break;
            case RotationPhase.End:
                // DummyCurrentIndex moves once here, while CurrentIndex moves once per page in the
                // loop below.
                for (int i = 0; i < m_RotationInfo.Length; i++)
                {
                    m_RotationInfo[i].DummyCurrentIndex--;
                    if(m_RotationInfo[i].DummyCurrentIndex < 0)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
                    }
                }
                for (int l = 0; l < mTargetPage; l++)
                {
                    for (int i = 0; i < m_RotationInfo.Length; i++)
                    {
                        m_RotationInfo[i].CurrentIndex--;
                        if(m_RotationInfo[i].CurrentIndex < 0)
                        {
                            m_RotationInfo[i].CurrentIndex = mMaxIndex;
                        }
                    }

                    for (int i = 0; i < m_RotationInfo.Length; i++)
                    {
                        if (0 <= m_RotationInfo[i].CurrentIndex && 6 >= m_RotationInfo[i].CurrentIndex)
                        {
                            m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
                        }
                        else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
                        {
                            m_RotationInfo[i].Rotation = LastIndexRotation;
                        }
                        else if(m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
                        {
                            m_RotationInfo[i].Rotation = LastOneIndexRotation;
                        }
                        else
                        {
                            m_RotationInfo[i].Rotation = HideIndexRotation;
                        }
                    }
                }
                mIsDummyIndex = false;
                mDampingRate = 1.0f;
                mRotationDamping = 0.0f;
                mAddRotation = 0.0f;
                mIsRightMoveUpdate = false;
                // The phase returns to Update rather than Init; mRotationDamping was already
                // zeroed above.
                mRotationPhase = RotationPhase.Update;

                Singleton<TouchManager>.Instance.EndTouch();
                break;
        }

    }


    /// <summary>
    /// Mirror of RigthMoveUpdate: the offset eases towards -30 degrees per page, and the indices
    /// shift up, wrapping to 0.
    /// </summary>
    private void LeftMoveUpdate()
    {
        switch (mRotationPhase)
        {
            case RotationPhase.Init:
                mRotationDamping = 0.0f;
                mRotationPhase = RotationPhase.Update;
                break;
            case RotationPhase.Update:
                if (mRotationDamping > 1)
                {
                    mRotationDamping = 1.0f;
                    mAddRotation = Mathf.Lerp(0f, LastOneIndexRotation / 2 * mTargetPage, mRotationDamping);
                    mRotationPhase = RotationPhase.End;
                }
                else
                {
                    mAddRotation = Mathf.Lerp(0f, LastOneIndexRotation / 2 * mTargetPage, mRotationDamping);
                }
                if (mIsFlickCheck)
                {
                    if(mTargetPage == OnePageNum && mAddRotation < LastOneIndexRotation / 4)
                    {
                        mDampingRate -= Time.deltaTime * 10f;
                        if (mDampingRate < mDemp)
                        {
                            mDampingRate = mDemp;
                        }
                    }else if(mTargetPage == TwoPageNum && mAddRotation < LastOneIndexRotation / 2)
                    {
                        mDampingRate -= Time.deltaTime * 3.5f;
                        if (mDampingRate < mDemp)
                        {
                            mDampingRate = mDemp;
                        }
                    }

                    if (mTargetPage == TwoPageNum && mRotationDamping >= 0.5f && !mIsDummyIndex)
                    {
                        for (int i = 0; i < m_RotationInfo.Length; i++)
                        {
                            m_RotationInfo[i].DummyCurrentIndex++;
                            if (m_RotationInfo[i].DummyCurrentIndex > mMaxIndex)
                            {
                                m_RotationInfo[i].DummyCurrentIndex = 0;
                            }
                        }
                        mIsDummyIndex = true;
                    }
                    mRotationDamping += FlickAddDamping / mTargetPage * mDampingRate * Time.deltaTime;
                }
                else
                {
                    mRotationDamping += AddDamping / mTargetPage * Time.deltaTime;
                }

                break;
            case RotationPhase.End:

                for (int i = 0; i < m_RotationInfo.Length; i++)
                {
                    m_RotationInfo[i].DummyCurrentIndex++;
                    if(m_RotationInfo[i].DummyCurrentIndex > mMaxIndex)
                    {
                        m_RotationInfo[i].DummyCurrentIndex = 0;
                    }
                }
                for (int l = 0; l < mTargetPage; l++)
                {
                    for (int i = 0; i < m_RotationInfo.Length; i++)
                    {
                        m_RotationInfo[i].CurrentIndex++;
                        if (m_RotationInfo[i].CurrentIndex > mMaxIndex)
                        {
                            m_RotationInfo[i].CurrentIndex = 0;
                        }
                    }

                    for (int i = 0; i < m_RotationInfo.Length; i++)
                    {
                        if (0 <= m_RotationInfo[i].CurrentIndex && 6 >= m_RotationInfo[i].CurrentIndex)
                        {
                            m_RotationInfo[i].Rotation = StartRotation[m_RotationInfo[i].CurrentIndex];
                        }
                        else if (m_RotationInfo[i].CurrentIndex == mMaxIndex)
                        {
                            m_RotationInfo[i].Rotation = LastIndexRotation;
                        }
                        else if (m_RotationInfo[i].CurrentIndex == mMaxIndex - 1)
                        {
                            m_RotationInfo[i].Rotation = LastOneIndexRotation;
                        }
                        else
                        {
                            m_RotationInfo[i].Rotation = HideIndexRotation;
                        }
                    }
                }
                mIsDummyIndex = false;
                mDampingRate = 1.0f;
                mRotationDamping = 0.0f;
                mAddRotation = 0.0f;
                mIsLeftMoveUpdate = false;
                mRotationPhase = RotationPhase.Update;
                Singleton<TouchManager>.Instance.EndTouch();
                break;
        }

    }

    /// <summary>
    /// Ignored while any move is pending, so repeated calls cannot stack or change the page count
    /// of a running move.
    /// </summary>
    public void RightButtonPressed(int pageNum = OnePageNum)
    {
        if (!mIsRightMoveUpdate && !mIsLeftMoveUpdate)
        {
            mTargetPage = pageNum;
            mIsRightMoveUpdate = true;
        }
        
    }
    public void LeftButtonPressed(int pageNum = OnePageNum)
    {
        if (!mIsRightMoveUpdate && !mIsLeftMoveUpdate)
        {
            mTargetPage = pageNum;
            mIsLeftMoveUpdate = true;
        }
    }

    /// <summary>
    /// Picks the mission from DummyCurrentIndex, which can run ahead of CurrentIndex during a
    /// flicked two-page move.
    /// </summary>
    public void MissionInfoUpdate()
    {
        for (int i = 0; i < m_RotationInfo.Length; i++)
        {
            if(m_RotationInfo[i].DummyCurrentIndex == 2)
            {
                Singleton<GameManager>.Instance.MissionNum = i;
                Singleton<GameManager>.Instance.SetmissionInfo();
            }
        }
    }
    void OnGUI()
    {
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {

            // Debug label positioned and sized relative to a 960 by 640 layout.
            float originalWidth = 960f;
            float originalHeight = 640f;



            float per_w = Screen.width / originalWidth;
            float per_h = Screen.height / originalHeight;

            GUI.Label(new Rect(20f * per_w, 20f * per_h, 100f * per_w, 50f * per_h), "DiffX:" + Singleton<TouchManager>.Instance.CurrentDiffX);
        }
    }

    /// <summary>
    /// Acts only when this item's unlock button is showing and an ad is loaded. It hides all unlock
    /// buttons, marks ads as not ready and shows the ad.
    /// </summary>
    public void TouchUnLockButton(int index)
    {
        if (m_RotationInfo[index].UnLockMissionButton.activeSelf && AdmobRewardManager.Instance.IsLode)
        {
            for (int i = 0; i < m_RotationInfo.Length; i++)
            {
                m_RotationInfo[i].UnLockMissionButton.SetActive(false);
            }
            Singleton<GameManager>.Instance.FastLockMissionFlag = false;
            mIsAdsReady = false;
            AdmobRewardManager.Instance.Show();
        }
    }

    /// <summary>
    /// Releases only the first mission of the current course that is not yet released, opens its
    /// window numbered from 1 and removes its lock filter. Already-released missions before it are
    /// only logged.
    /// </summary>
    public void UnLockMission()
    {
        for (int i = 0; i < m_RotationInfo.Length; i++)
        {
            if(Singleton<GameManager>.Instance.isCourseRelease(Singleton<GameManager>.Instance.getCourseType(),i))
            {
                Debug.Log("解放済み:Course" + Singleton<GameManager>.Instance.getCourseType().ToString() + "Mission:" + (i + 1).ToString());
            }
            else
            {
                Singleton<GameManager>.Instance.FastLockMissionFlag = false;
                Singleton<GameManager>.Instance.setCourseRelease(Singleton<GameManager>.Instance.getCourseType(), i);

                m_MissionGUI.OpenMissionOpenWindow(i + 1);
                m_RotationInfo[i].MissionLockFilter.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Refreshes the lock visuals: released missions lose their button and filter. For a locked
    /// mission with no ad loaded, mIsAdsReady is set false so Update keeps polling. The first
    /// locked mission met while FastLockMissionFlag is clear and an ad is loaded sets that flag and
    /// sets mIsAdsReady true, so later locked entries take the last branch.
    /// </summary>
    public void CheckUnLockMission()
    {
        bool isAdsReady = AdmobRewardManager.Instance.IsLode;
        
        for (int i = 0; i < m_RotationInfo.Length; i++)
        {
            if (Singleton<GameManager>.Instance.isCourseRelease(Singleton<GameManager>.Instance.getCourseType(), i))
            {
                m_RotationInfo[i].UnLockMissionButton.SetActive(false);
                m_RotationInfo[i].MissionLockFilter.SetActive(false);
            }
            else
            {
                if(!isAdsReady)
                {
                    mIsAdsReady = false;
                }
                if (!Singleton<GameManager>.Instance.FastLockMissionFlag && isAdsReady)
                {
                    Singleton<GameManager>.Instance.FastLockMissionFlag = true;

                    m_RotationInfo[i].UnLockMissionButton.SetActive(false);

                    mIsAdsReady = true;
                }
                else
                {
                    m_RotationInfo[i].UnLockMissionButton.SetActive(false);
                }

            }
        }
    }
}
