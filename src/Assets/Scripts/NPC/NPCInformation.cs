/*
 * Holds the state that one NPC's lure and line scripts share: casting data, line data, and lure
 * state flags, each created with the component so its getter never returns null. It also records a
 * single registered ComputerModel, the equipped lure references, and a lookup into the boat
 * position table. isCompletePreparation reports ready only after a player is registered and its
 * GameObject is active.
 */
using UnityEngine;

public class NPCInformation : MonoBehaviour
{
	public GameObject SummaryLure
	{
		get
		{
			return m_SummaryLure;
		}
	}

	/// <summary>
	/// One shared instance, which NPCBassLure reads for the lure position and NPCLine writes each
	/// frame.
	/// </summary>
	private CastingInfo mCastingInfo = new CastingInfo();
	public CastingInfo CastingInfo
	{
		get
		{
			return mCastingInfo;
		}
	}

	private LineInfo mLineInfo = new LineInfo();
	public LineInfo LineInfo
	{
		get
		{
			return mLineInfo;
		}
	}

	private LureStateInfo mLureStateInfo = new LureStateInfo();

	[System.Serializable]
	public class LureStateInfo
	{
		private bool mIsAction;
		public bool IsAction
		{
			get { return mIsAction; }
			set { mIsAction = value; }
		}
		private bool mIsPadControll;
		public bool IsPadControll
		{
			get { return mIsPadControll; }
			set { mIsPadControll = value; }
		}
		private bool mIsDivingMargin;
		public bool IsDivingMargin
		{
			get { return mIsDivingMargin; }
			set { mIsDivingMargin = value; }
		}
	}


	[SerializeField]
	private GameObject m_SummaryLure;

	private ComputerModel mPlayer;
	public ComputerModel Player
	{
		get
		{
			return mPlayer;
		}
	}

	public GameObject m_Boat;

	[SerializeField]
	private GameObject	m_CurrentEquipLure;
	[SerializeField]
	private GameObject	m_CurrentEquipLureRoot;
	private GameObject	m_CurrentEquipLureCameraRoot;



	/// <summary>
	/// Checks activeSelf, so a player under an inactive parent still counts as ready.
	/// </summary>
	public bool isCompletePreparation()
	{
		bool result = true;
		if( mPlayer == null ||
		   ! mPlayer.gameObject.activeSelf )
		{
			result  = false;
		}
		return result;
	}

	/// <summary>
	/// The first non-null player wins; later calls and null arguments are ignored, so a player
	/// cannot be replaced once set.
	/// </summary>
	public void RegisterPlayer( ComputerModel player )
	{
		if( mPlayer != null ||
		   player == null )
		{
			return;
		}
		mPlayer = player;
	}

	[SerializeField]
	private SettingBoatParamPositionTbl m_SettingBoatParam;
	/// <summary>
	/// Forwards the stage and index unchanged to the serialized table, which decides what ranges
	/// are valid.
	/// </summary>
	public SettingBoatParamPositionTbl.SettingNpcBoatParamPosition getSettingNpcBoatParamPosition( int stage, int index )
	{
		return m_SettingBoatParam.getSettingNpcBoatParamPositioTbl( stage, index );
	}

	/// <summary>
	/// Snaps the equipped lure back to its parent's origin; does nothing when no lure is assigned.
	/// </summary>
	public void ResetLurePos()
	{
		if( m_CurrentEquipLure )
		{
			m_CurrentEquipLure.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		}
	}

	public GameObject CurrentEquipLureCameraRoot
	{
		get { return m_CurrentEquipLureCameraRoot; }
	}

	public GameObject CurrentEquipLureRoot
	{
		get { return m_CurrentEquipLureRoot; }
	}

	public LureStateInfo getLureStateInfo()
	{
		return mLureStateInfo;
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
