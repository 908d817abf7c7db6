/*
 * Tracks every registered Fish in one list and drives them from Update. Every 0.5 s it turns fish
 * on or off by distance from the boat. Every 1.5 s, while the boat camera is active, it sends the
 * nearest fish to the sonar. Each frame it steps a small phase machine that picks one fish as
 * target and fight fish. Lure actions feed addAppealPoint, which scales the appeal for each fish;
 * fishStateCheck then turns that appeal into Noticed, Interest or LossInterest through random
 * rolls. Callers hold list indices (sonar, player target, searcher icons), so null entries stay in
 * place until NoneFishClear removes them and shifts later indices down.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



/// <summary>
/// Runs as a Singleton, so other managers reach it through Singleton&lt;FishManager&gt;.Instance,
/// as this class does for itself in BigBassSearcherEffectOut and addAppealPoint.
/// </summary>
public class FishManager : Singleton<FishManager>
{
	///////////////////////////////////////////////////////
	// Definition

	public enum FishSelectPhase
	{
		Wait,                               // Wait.
		Init,                               // Initialize.
		CheckAppealPoint,                   // Check Appeal point.
		FishSetting,                        // Fish Setting.
		CheckFishState,                     // Check fish state.
		/// <summary>
		/// Set from CheckFishState once IsFighting is true; nearFishSearch has no case for it, so
		/// the machine idles here until resetAppealPoint or a loss of interest sets Init again.
		/// </summary>
		Fight,								// Fight
	}

	/// <summary>
	/// Num is the count of the real species and comes before Any. BigMouthBass shares the value of
	/// LargeMouthBass, so the two names compare equal. ItemBassSearcher and addAppealPoint compare
	/// these values against integer indexes from ItemManager.
	/// </summary>
	public enum FishType
	{
		LargeMouthBass,
		SmallMouthBass,
		BlueGill,
		Catfish,
		Crappie,
		StripedBass,
		RainbowTrout,
		Carp,
		Pike,
		Tilapia,
		Walleye,
		Snakehead,
		SmallFish,
		Num,
		Any,
		BigMouthBass = LargeMouthBass,	// 別版の名前 (LandingGUI)
	}

	//=============================================================================================
	// Serialzie

	[SerializeField] private HitBoxCollision				m_HitBoxCollision;		// Hit Box Collision.
    [SerializeField] private LureAction						m_LureAction;			// ルアーアクション：
	[SerializeField] private tk2dSprite						m_MiniMapSprite;		// ミニマップfloat.
	/// <summary>
	/// Minimap icons for the big-fish searcher. BigBassSearcherEffectOut walks randomIndex.Length
	/// entries (ten), so this array needs at least that many.
	/// </summary>
	[SerializeField] private GameObject[]					m_MoreBigSizeIcon;		// More Big Size Effect Icon.
	[SerializeField] private LureInfoTbl					m_LureInfoTbl;			// ルアー情報テーブル.
	[SerializeField] private GameObject						m_SonarGUI;				// Sonar GUi.
	[SerializeField] private GameObject						m_WideSonarGUI;			// Wide Sonar GUi.
	/// <summary>
	/// Centre of the radius test in checkLenghFindFish.
	/// </summary>
	[SerializeField] private GameObject						m_CastPoint;            // Cast Point.
	[SerializeField] private GameObject						m_ApeealFishPoint;      // DebugApeealFishPoint.
	[SerializeField] private GameObject						m_ApeealFishPointParent;// DebugApeealFishPointParent.
	/// <summary>
	/// Created in Awake only when the debug appeal-point display is on; addAppealPoint finds its
	/// "Canvas" child and parents the labels for each fish under it.
	/// </summary>
	private GameObject										m_ApeealFishPointInstanti = null;
	/// <summary>
	/// Pairs a fish-list index with its distance to the player, so the searcher can sort by
	/// distance and still reach the fish.
	/// </summary>
	[System.Serializable]
	public class BigSizeFishList
	{
		public int				index;				// Fish Index.
		public float			len;				// Fish Length.
	}

	/// <summary>
	/// Set by nearFishSearch to the first Noticed or Interest fish picked while searching.
	/// fishActiveConfig never toggles it, and Update unhooks it when the distance meter reaches 50.
	/// It is separate from m_FightFish, which callers set through FightFish.
	/// </summary>
	private Fish											m_FightFishGameObject;					// Figth Fish Game Object.

	//=============================================================================================
	// non serialize

	private List<Fish>										mFishList = new List<Fish>(); //魚リスト
	/// <summary>
	/// Starting in Init makes the first Update clear the target and begin appeal checks on the next
	/// frame.
	/// </summary>
	private FishSelectPhase									mFishSelectPhase = FishSelectPhase.Init;    //競合なし初期遷移
	private GameObject										mFishTarget;            //ターゲット魚
	/// <summary>
	/// While true, the first Noticed or Interest fish becomes the target. Picking a fish clears it;
	/// a loss of interest or the IsFishSearch setter sets it again.
	/// </summary>
	private bool											mIsFishSearch = true;   //魚群サーチフラグ
	private const float										FishViewAngle = 15f;    //視界角度
	private const int										MonsterCorrection = 3;  //モンスター補正値
	private const int										BigCorrection = 2;      //大物補正値
	private const int										MiddleCorrection = 1;   //中物補正値
	/// <summary>
	/// Equal to the length of randomIndex, so each icon slot has one index slot.
	/// </summary>
	private const int										BigSearcherIconMax = 10;//ラッキールアー魚群数
	private bool											mIsLargeJump;			// Is Larger Jump.
	/// <summary>
	/// Created in Start together with mMoreBig. The searcher methods dereference both, so they must
	/// not run before Start.
	/// </summary>
	private List<int>										mMoreBigSizeFishIndex;	// More Big Fish Index.
	private List<BigSizeFishList>							mMoreBig;				// More Big Size Fish.

	/// <summary>
	/// -255 marks an empty slot. Every reader checks for it before indexing mFishList.
	/// </summary>
	private int[] randomIndex = new int[]{-255, -255, -255, -255, -255, -255, -255, -255, -255, -255};   //ラッキールアーのランダムリスト
	private bool											mIsDebugSearch;				// Search Debug.
	private bool											mIsDebugTensionGauge = true;		// Debug Tension Gauge.
	private const float										FishActiveCheckTime = 0.5f;
	private const float										SonarUpdateTime = 1.5f;
	private GameObject  									m_Summary;

	/// <summary>
	/// Read by the life, tension, root and material accessors below. Callers assign it through
	/// FightFish; nearFishSearch never does.
	/// </summary>
	private GameObject										m_FightFish;      //ファイト魚変数


	private bool											mIsFighting;    //ファイトフラグ
	private bool											mIsJump;		// Is Jump.
	private RodButtonGUI									mRodButtonGUI;
	private FishRangeBox									mFishRangeBox;
	private float											mFishActiveTimer;
	private float											mSonarTimer;
	private bool											mBiteDownWaitFlag;			// バイトダウン待ちフラグ.
	private float											m_ReelOutSpd;
	/// <summary>
	/// The first fish promoted to Noticed sets this, which blocks any other fish from being
	/// promoted. It is cleared only when a fish loses interest or a caller uses the setter.
	/// </summary>
	private bool											m_NoticeProbabilityFlag = false;	// Notice Probability Flag.

	/// <summary>
	/// Overwritten by AppealPointRateSetting for each fish just before addAppealPoint multiplies by
	/// it. It stays 0 when the distance falls outside every band, so that fish gains nothing.
	/// </summary>
	private float											mDistanceRate = 1f;             // 距離補正レート.
	/// <summary>
	/// Either 3 (fish within the vertical appeal range of the lure) or 1, as set by
	/// AppealPointRateSetting.
	/// </summary>
	private float											mHeightRangeRate = 1f;          // 高さ範囲補正レート.

	// UI
	[SerializeField] private Transform						mTargetFishCanvas;
	private GameObject										mTargetFishLabel;
	/// <summary>
	/// Fetched again on each Update after the debug label pass, so that pass sees the camera from
	/// the previous frame.
	/// </summary>
	private UnderwaterFightCamera							mUnderFightCamera;

	private bool											mIsJumpLookAt = true;			// ジャンプ時ファイトカメラ対象カメラ注視

	/// <summary>
	/// Sonar entry holding the distance truncated to an int, the fish-list index (-1 for a null
	/// slot) and the size type.
	/// </summary>
	public struct FishDistInfo
	{
		public int dist;
		public int index;
		public SchoolChild.SizeType sizeType;
	}
	/// <summary>
	/// Scratch list filled and cleared within each SonarIconUpdate call.
	/// </summary>
	private List<FishDistInfo>								mFishDistInfoList = new List<FishDistInfo>();  //距離リスト

	//FishManagerAwake
	private void Awake()
	{
		// Only under this debug flag does the parent exist that addAppealPoint later looks up for
		// its debug labels.
		if( Singleton<DebugManager>.Instance.DebugParams.isDebuglureFishPointrDisp )
		{
			m_ApeealFishPointInstanti = Instantiate(m_ApeealFishPointParent) as GameObject;
		}
	}

	void Start () {
		mMoreBigSizeFishIndex = new List<int>();
		mMoreBig = new List<BigSizeFishList>();

	}

	//FishManager管理メソッド
	void Update ()
	{
		// Both timers start at 0, so the activity check and the sonar refresh both run on the
		// first frame. Each timer is reset after its check and counted down below, giving about
		// one run per interval.
		if( mFishActiveTimer <= 0f )
		{
			this.fishActiveConfig();
			mFishActiveTimer = FishActiveCheckTime;
		}

		if( mSonarTimer <= 0f )
		{
			if( Singleton<StageCameraManager>.Instance.IsCameraActive( StageCameraManager.CameraType.BoatCamera ) )
			{
				this.SonarIconUpdate();
			}
			mSonarTimer = SonarUpdateTime;
		}

		// Advances the selection phase machine by at most one step per frame; going from Init to
		// FishSetting takes at least two frames.
		this.nearFishSearch();

		mFishActiveTimer -= Time.deltaTime;
		mSonarTimer -= Time.deltaTime;

		// Unhook the fight fish once it is too far away.
		if( IsFighting && m_FightFishGameObject != null && Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishDistanceMeter >= 50f )
		{
			// Runs every frame while the meter stays at 50 or more and a fight fish is held. The
			// object is activated before hookOff is called on it.
			Fish fish = m_FightFishGameObject.GetComponent<Fish>();
			fish.gameObject.SetActive( true );
			fish.hookOff();
		}

		if( Singleton<DebugManager>.Instance.DebugParams.isDebuglureFishPointrDisp )
		{
			// Labels are handled only for fish with nonzero appeal. They show only while the
			// player waits in WaitRitriave with the underwater fight camera active and no fight
			// running.
			for( int i = 0; i < mFishList.Count; i++ )
			{
				if( mFishList[i] )
				{
					Fish fish = mFishList[i].GetComponent<Fish>();
					if( fish.AppealPoint != 0 )
					{   // Appeal Pointが0以上の魚にAppealPointを表示
						// FishPointDebug is created by addAppealPoint under the same debug flag
						// once a fish has nonzero appeal.
						Text fishPoint = fish.FishPointDebug.GetComponent<Text>();
						fishPoint.text = fish.AppealPoint.ToString( "f2" );
						fishPoint.rectTransform.transform.position = fish.transform.position;
						float posY = fishPoint.rectTransform.transform.position.y;
						fishPoint.rectTransform.transform.SetPositionY( posY + 0.15f );
						fishPoint.rectTransform.transform.SetLocalScaleX( 0.3f );
						fishPoint.rectTransform.transform.SetLocalScaleY( 0.3f );
						fishPoint.rectTransform.transform.SetLocalScaleZ( 0.3f );
						if( Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.WaitRitriave &&      // Only Under water fight camera, fight 
							mUnderFightCamera != null && mUnderFightCamera.gameObject.activeSelf && !IsFighting )
						{
							fishPoint.gameObject.SetActive( true );
						}
						else
						{
							fishPoint.gameObject.SetActive( false );
						}
					}
				}
			}
		}

		// ターゲット魚が表示されてなかったら表示
		mUnderFightCamera = Singleton<StageCameraManager>.Instance.GetCameraBase( StageCameraManager.CameraType.UnderwaterFightCamera ) as UnderwaterFightCamera;
		// Creates the label once, the first time the underwater fight camera is active, from the
		// Resources prefab, and parents it to the target canvas at a tenth of its scale.
		if( mUnderFightCamera && mUnderFightCamera.gameObject.activeSelf && mTargetFishLabel == null )
		{
			string name = "NPC/ItemEffectText";
			mTargetFishLabel = GameObject.Instantiate( UnityEngine.Resources.Load<GameObject>( name ), mTargetFishCanvas.position, mTargetFishCanvas.rotation ) as GameObject;
			mTargetFishLabel.transform.parent = mTargetFishCanvas;
			mTargetFishLabel.transform.SetLocalScaleX( 0.1f );
			mTargetFishLabel.transform.SetLocalScaleY( 0.1f );
			mTargetFishLabel.transform.SetLocalScaleZ( 0.1f );
			mTargetFishLabel.GetComponent<Text>().text = "Target";
		}

		// ターゲット魚が表示されてたら消す
		if( Singleton<ItemManager>.Instance.FlagCheck( ItemManager.PowerFlag.HeadphoneTheTarget ) && mTargetFishLabel != null )
		{
			// The label follows the player's target fish only with the HeadphoneTheTarget power,
			// in WaitRitriave, with the underwater fight camera active, no fight running, and the
			// rewards camera not in HookOffMove. Otherwise it is hidden.
			if( Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.WaitRitriave &&       // Only Under water fight camera, fight 
				mUnderFightCamera && mUnderFightCamera.gameObject.activeSelf && !IsFighting &&
                Singleton<StageCameraManager>.Instance.RewardsUnderwaterFightCamera.GetPhase() != UnderwaterFightCamera.Phase.HookOffMove )
            {
				// -1 means no target. The label then keeps whatever visibility it had.
				int index = Singleton<PlayerManager>.Instance.Player.TargetFishNum;

				if( index != -1 )
				{
					// Places the label 0.15 units above the target fish.
					Vector3 pos = getFishGameObject(index).gameObject.transform.position;		// Target fish pos.
					mTargetFishLabel.transform.SetPositionX( pos.x );
					mTargetFishLabel.transform.SetPositionY( pos.y + 0.15f );
					mTargetFishLabel.transform.SetPositionZ( pos.z );
					mTargetFishLabel.SetActive( true );
				}
			}
			else if( mTargetFishLabel != null )
			{
				mTargetFishLabel.SetActive( false );
			}
		}
		else if( mTargetFishLabel != null )
		{
			mTargetFishLabel.SetActive( false );
		}
	}

	//=============================================================================================
	// ブラックバス管理 check Type
	public bool checkFindFish( FishType type )
	{
		// Linear scan that stops at the first fish of the given type.
		bool ret = false;
		for ( int i = 0; i < mFishList.Count; i++ )
		{
			FishType fish = type;
			if( mFishList[i].getFishType() == fish )
			{
				ret = true;
				break;
			}
		}
		return ret;
	}

	//=============================================================================================
	// ブラックバス管理　ルアーの半径範囲に魚がいるか、いたらindex返却 ルアー当たり判定
	public int checkLenghFindFish( float len )
	{
		// Returns the first fish in list order, not the nearest, that is not fished and lies
		// within len of the cast point. With fish at distances 3 then 1 and len 5, the index of
		// the first is returned.
		int ret = -1;
		for ( int i = 0; i < mFishList.Count; i++ )
		{
			//fish null check
			if( mFishList[i] != null && !mFishList[i].GetComponent<Fish>().IsFished)
			{
				float tmp = Vector3.Distance(m_CastPoint.transform.position, mFishList[i].transform.position);
				if ( tmp <= len )
				{
					ret = i;
					break;
				}
			}
		}
		return ret;
	}

	// Ray Cast
	public int checkRayFindFish( float rayDist )
	{
		// Casts a ray from each fish along its facing, masked to the FishBox layer. The loop has
		// no break, so the last fish that hits wins; -1 means no hit.
		int ret = -1;
		for ( int i = 0; i < mFishList.Count; i++ )
		{
			//fish null check
			if( mFishList[i] != null && !mFishList[i].GetComponent<Fish>().IsFished )
			{
				Vector3 fishForward = mFishList[i].transform.forward;
				Ray ray = new Ray( mFishList[i].transform.position, fishForward );
				RaycastHit hit;
				if( Physics.Raycast( ray, out hit, rayDist, 1 << LayerMask.NameToLayer("FishBox") ) )
				{
					ret = i;
				}

				// Draws a unit-length ray in the editor view each time this is called.
				Debug.DrawRay( ray.origin, ray.direction, Color.blue );			// Check Check Ray Call;
			}
		}
		return ret;
	}

	//ルアーが触れた魚がいるか、いたらindex返却
	public int checkFishBox()
	{
		// First fish that is not fished and has IsBoxFish set, or -1.
		int ret = -1;
		for ( int i = 0; i < mFishList.Count; i++ )
		{
			//fish null check
			if( mFishList[i] != null && !mFishList[i].IsFished && mFishList[i].IsBoxFish )
			{
				ret = i;
				break;
			}
		}
		return ret;
	}

	public int checkFishBoxRange()
	{
		// Only the first box fish is considered, because the break runs whether or not the range
		// test passes. Its index comes back only if it is farther than MinTargetRange from the
		// boat; otherwise the result is -1.
		int ret = -1;
		for ( int i = 0; i < mFishList.Count; i++ )
		{
			//fish null check
			if( mFishList[i] != null && !mFishList[i].IsFished && mFishList[i].IsBoxFish )
			{
				Vector3 subo = mFishList[i].transform.position - Singleton<PlayerManager>.Instance.Player.GetBoatPos();
				float dis = subo.magnitude;

				if( dis > Bass3Define.MinTargetRange )
				{
					ret = i;
				}
				break;
			}
		}
		return ret;
	}

	public bool checkFishBox( int index )
	{
		bool ret = false;
		// -1 short-circuits before indexing. Any other index must be within the list.
		if( index != -1 && mFishList[index] != null && mFishList[index].IsBoxFish )
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Items the bass searcher.
	/// </summary>
	public void ItemBassSearcher()
	{
		// Clears earlier results and icons first, then collects each fish whose type equals the
		// searcher's target type, with its distance to the player.
		BigBassSearcherEffectOut();

		for ( int i = 0; i < mFishList.Count; i++ )
		{
			SchoolChild.SizeType sizeType = mFishList[i].GetComponent<Fish>().SizeType;
            // ItemManager stores the target as an int, which is cast to FishType for the
            // comparison.
            FishType bigFishType = ( FishType )Singleton<ItemManager>.Instance.BigFishSearcherTargetIndex;
			float len = Vector3.Distance( mFishList[i].gameObject.transform.position, Singleton<PlayerManager>.Instance.Player.gameObject.transform.position );
			if ( mFishList[i].getFishType() == bigFishType )
			{
				BigSizeFishList tmp = new BigSizeFishList();
				tmp.index = i;
				tmp.len = len;
				mMoreBig.Add( tmp );
				mMoreBigSizeFishIndex.Add( i );
			}
		}

		// 距離ソート
		sortFishLen();

		// リスト10
		if ( mMoreBig.Count >= BigSearcherIconMax )
		{
			// Removes from the tail after the sort, keeping the ten nearest. With 13 matches,
			// entries 12, 11 and 10 are removed.
			for ( int i = mMoreBig.Count - 1; i >= BigSearcherIconMax; i-- )
			{
				mMoreBig.RemoveAt( i );
			}
		}

		for ( int i = 0; i < mMoreBig.Count; i++ )
		{
			// Slots beyond the match count keep the -255 written by BigBassSearcherEffectOut, so
			// their icons stay hidden.
			randomIndex[i] = mMoreBig[i].index;
		}

        // 小ミニマップアイコン
		Vector2 localSize  = (Vector2)m_MiniMapSprite.GetBounds().size;
		Vector2 nativeSize = Singleton<AppInfo>.Instance.NativeResolution;
		float scaleToPixelX = localSize.x / nativeSize.x * m_MiniMapSprite.scale.x;
		float scaleToPixelY = localSize.y / nativeSize.y * m_MiniMapSprite.scale.y;

		// Render.
		for ( int i = 0; i < BigSearcherIconMax; i++ )
		{
			if ( randomIndex[i] != -255 )
			{
				// World x maps to icon x and world z to icon y; the icon keeps its own z.
				m_MoreBigSizeIcon[i].transform.localPosition = new Vector3(
							mFishList[randomIndex[i]].transform.position.x * Bass3Define.MapAdjustRate[ (int)Singleton<GameManager>.Instance.getCourseType(), 0 ] * -scaleToPixelX,
							mFishList[randomIndex[i]].transform.position.z * Bass3Define.MapAdjustRate[ (int)Singleton<GameManager>.Instance.getCourseType(), 1 ] * -scaleToPixelY,
							m_MoreBigSizeIcon[i].transform.localPosition.z );
				m_MoreBigSizeIcon[i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Compares distances truncated to whole units. Distances 3.2 and 3.9 both become 3 and compare
	/// equal, and List.Sort does not keep their order.
	/// </summary>
	private void sortFishLen()
	{
		mMoreBig.Sort((BigSizeFishList a, BigSizeFishList b) => {
			return ((int)a.len - (int)b.len);
		});
	}

	/// <summary>
	/// Clears the searcher lists, empties every index slot and hides every icon, then calls
	/// NoneFishClear. The indices are dropped before the compaction shifts the list.
	/// </summary>
	public void BigBassSearcherEffectOut()
	{
		mMoreBigSizeFishIndex.Clear();
		mMoreBig.Clear();

		for ( int i = 0; i < randomIndex.Length; i++ )
		{
			randomIndex[i] = -255;
			m_MoreBigSizeIcon[i].SetActive (false);
		}

		Singleton<FishManager>.Instance.NoneFishClear();
	}

	//ラッキールアー　釣り上げ時にエフェクトのアイコンを消す
	public void BigBassSearcherHideIcon()
	{
		// Hides any icon whose fish slot has become null, leaving the other icons shown.
		for ( int i = 0; i < BigSearcherIconMax; i++ )
		{
			if (randomIndex[i] != -255 && mFishList[randomIndex[i]] == null)
			{
				m_MoreBigSizeIcon[i].SetActive (false);
			}
		}
	}


	// FishActiveConfig
	public void fishActiveConfig()
	{
		// Distances are measured from the boat. The fight fish and fished fish are skipped, so
		// their active state is left alone.
		Vector3 playerPos = Singleton<BoatManager>.Instance.getPosition();
		for ( int i = 0; i < mFishList.Count; i++ )
		{

			//fish null check
			if( mFishList[i] != null )
			{
				//mFightFishGameObject check Return.
				if( m_FightFishGameObject == mFishList[i] )
					continue;

				if( !mFishList[i].GetComponent<Fish>().IsFished )
				{
					float dist = Vector3.Distance( playerPos, mFishList[i].transform.position );
					// In debug mode the debug extra distance is added to the base activation
					// radius; outside debug mode only the base radius applies.
					float fishActiveDistance = Bass3Define.FishActiveDistance + Singleton<DebugManager>.Instance.DebugParams.isDebugFishingPointActiveDistance;

					if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode )
					{
						if ( dist <= fishActiveDistance )
						{
							mFishList[i].gameObject.SetActive (true);
						}
						else
						{
							mFishList[i].gameObject.SetActive (false);
						}
					}
					else
					{
						if (dist <= Bass3Define.FishActiveDistance) {
							mFishList[i].gameObject.SetActive (true);
						}
						else {
							mFishList[i].gameObject.SetActive (false);
						}
					}
				}

			}
		}
	}

	// Sonar Icon Update.
	public void SonarIconUpdate()
	{
		// Skipped in Preview. Fished fish are left out, and null slots get distance 9999 and index
		// -1 so they sort last.
		if ( GameManager.Instance.GameStatus == GameManager.GameStatusNum.Preview )
		{
			return;
		}

		Vector3 playerPos = Singleton<BoatManager>.Instance.getPosition();

		//distanceCheck
		for ( int i = 0; i < mFishList.Count; i++ )
		{

			//fish null check
			if( mFishList[i] != null )
			{

				if( !mFishList[i].GetComponent<Fish>().IsFished )
				{
					float tmp = Vector3.Distance(playerPos, mFishList[i].transform.position);
					FishDistInfo info;
					// Truncated to an int so the comparator can subtract two distances.
					info.dist = (int)tmp;
					info.index = i;
					info.sizeType = mFishList[i].SizeType;
					mFishDistInfoList.Add( info );
				}
			}
			else
			{
				FishDistInfo info;
				info.dist = 9999;
				info.index = -1;
				info.sizeType = SchoolChild.SizeType.Small;
				mFishDistInfoList.Add( info );
			}
		}

		// distance sort.
		mFishDistInfoList.Sort((FishDistInfo a, FishDistInfo b) => {
			return a.dist - b.dist;
		});

		if( Singleton<ItemManager>.Instance.FlagCheck( ItemManager.PowerFlag.WideSonar ) )
		{
			m_SonarGUI.SetActive( false );
			m_WideSonarGUI.SetActive( true );
			// The wide sonar takes up to 40 nearest entries and the normal sonar up to 25. When
			// the list is shorter, the remaining sonar slots are not written on this pass.
			for( int i = 0; i < 40; i++ )
			{
				if( mFishDistInfoList.Count > i )
					Singleton<WideSonarManager>.Instance.setTargetFishIndex( i, mFishDistInfoList[i].index, mFishDistInfoList[i].sizeType );
			}
		}
		else
		{
			m_SonarGUI.SetActive( true );
			m_WideSonarGUI.SetActive( false );
			for( int i = 0; i < 25; i++ )
			{
				if( mFishDistInfoList.Count > i )
					Singleton<SonarManager>.Instance.setTargetFishIndex( i, mFishDistInfoList[i].index, mFishDistInfoList[i].sizeType );
			}
		}


		// 送信後、リスト消去
		mFishDistInfoList.Clear();
	}

	// Fish state check.
	private void fishStateCheck( Fish uFish )
	{
		// Applies the appeal bands. Above NoticedValue and below InterestDecisionValue a notice
		// roll runs; from InterestDecisionValue up to OverAppealValue an interest roll runs; at
		// OverAppealValue times the lure power level or above, the fish loses interest. Appeal
		// between OverAppealValue and that product hits no branch.
		if( GameManager.Instance.GameStatus == GameManager.GameStatusNum.Preview )
		{
			return;
		}

		BassLure.LureType					bassLureType = m_LureAction.BassLureType;
		int									rangeNum = 0;
		int									rangeMaxNum = 1;
		// Resets the shared rate. AppealPointRateSetting recomputes it for each fish before
		// addAppealPoint reads it.
		mDistanceRate = 0f;		// Distance Coefficient.

		// Get Lure Range Lv.
		int										playerEquipLure = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;	// 装備ルアー。
		// Lure levels are stored from 1, so one is subtracted to index the table.
		float									lureRangeLv = m_LureInfoTbl.getLureRangeLv( playerEquipLure, GameManager.Instance.PlayerData.getLureLv( playerEquipLure )-1 );	// Get Range Lv.

		// Get Lure Distance Range.
		LureDistanceRangeTbl.LureActionInitTbl	lureInformation = Singleton<GameManager>.Instance.getLureDistanceRangeTbl( bassLureType );

        // アクション種類のインデックス。
		int										actionTypeIndex = 0;
		// Multiplies OverAppealValue to set the loss-of-interest threshold.
		float									lureActayLv = m_LureInfoTbl.getLurePowerLv( playerEquipLure, GameManager.Instance.PlayerData.getLureLv( playerEquipLure )-1 );	// アタリLv

		// Get Current Hook.
        GameObject currentEquipLureRoot = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;                    // 現在装備ルアー。

		if( uFish )		// If there is fish.
		{
			if( uFish.FishStateType != Fish.FishState.LossInterest )	// Not LossInterest.
			{
				// In the tutorial, a fish at or above the interest value skips the rolls and
				// becomes Interest directly, but only if it is active and flagged as the forced
				// tutorial fish.
				if( uFish.AppealPoint >= uFish.InterestDecisionValue && GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
				{
					if( uFish.gameObject.activeSelf && uFish.TutorialForcedFishFlag )
					{
						uFish.FishStateType = Fish.FishState.Interest;
					}
				}
				else
				{
			        // Notice.
			        if (uFish.AppealPoint > uFish.NoticedValue && uFish.AppealPoint < uFish.InterestDecisionValue)
			        {
						// With both debug mode and FishEatFast on, the notice roll is skipped
						// entirely.
						if( !Singleton<DebugManager>.Instance.DebugParams.IsDebugMode || !Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
						{
							float distance = Vector3.Distance( currentEquipLureRoot.transform.position, uFish.transform.position );	// 距離

							bool noticePorb = false;

							// DistanceRange holds three bands as consecutive pairs, each scaled by
							// the lure range level and the range booster. With ranges {0,2,5,9},
							// both factors 1 and a distance of 3, band 1 [2,5] matches and
							// m_NoticeProbability[1] is used. Beyond all bands the roll fails.
							for ( int index = 0; index < 3; index++ )
							{
								float distMin = lureInformation.LureActionType[actionTypeIndex].DistanceRange[rangeNum];
								float distMax = lureInformation.LureActionType[actionTypeIndex].DistanceRange[rangeMaxNum];

								if ( distMin*lureRangeLv*Singleton<ItemManager>.Instance.RangeUpBoosterCoefficient <= distance && distMax*lureRangeLv*Singleton<ItemManager>.Instance.RangeUpBoosterCoefficient >= distance )
								{
									float prob = m_LureInfoTbl.m_NoticeProbability[index];
									// The probability is a percentage: a value of 30 passes when
									// the roll over 0 to 100 lands at or under 30.
									float randRoll = Random.Range( 0f, 100f);
									if ( prob >= randRoll )
									{
										noticePorb = true;
									}
									else{
										noticePorb = false;
									}

									break;
								}
								rangeNum++;
								rangeMaxNum++;
							}

							// 注目 / 関心　要確認　アピールポイント数値が高いとき（高速で釣る）　
							if ( ! m_NoticeProbabilityFlag )
							{
								// Reached only when no other fish already holds the notice flag.
								if ( noticePorb )
								{
									bool bringProb = false;

									// A Monster needs a second roll from MonsterByteProbability on
									// top of the distance roll; other sizes are promoted at once.
									if ( uFish.SizeType == SchoolChild.SizeType.Monster )
									{
										bringProb = MonsterByteProbability( uFish );
										if ( bringProb )
										{
											m_NoticeProbabilityFlag = true;
											uFish.FishStateType = Fish.FishState.Noticed;
										}
										else
										{
											float amDec = uFish.AppealPoint;
											// A failed roll multiplies the appeal by
											// m_NotNoticeRate; at 0.5 an appeal of 40 drops to 20,
											// which can fall back below NoticedValue.
											uFish.AppealPoint = amDec * m_LureInfoTbl.m_NotNoticeRate;	// アピールポイント減少
										}
									}
									else
									{
										m_NoticeProbabilityFlag = true;
										uFish.FishStateType = Fish.FishState.Noticed;
									}
								}
								else
								{
									float amDec = uFish.AppealPoint;
									uFish.AppealPoint = amDec * m_LureInfoTbl.m_NotNoticeRate;	// アピールポイント減少
								}
							}
						}
					}
					// 関心
					else if (uFish.AppealPoint >= uFish.InterestDecisionValue && uFish.AppealPoint < uFish.OverAppealValue)
					{
						// Uses the same banded roll as the notice branch. Success still sets
						// Noticed, not Interest.
						float distance = Vector3.Distance( currentEquipLureRoot.transform.position, uFish.transform.position );	// 距離

						bool interestProb = false;

						for ( int index = 0; index < 3; index++ )
						{
							float distMin = lureInformation.LureActionType[actionTypeIndex].DistanceRange[rangeNum];
							float distMax = lureInformation.LureActionType[actionTypeIndex].DistanceRange[rangeMaxNum];

							if ( distMin*lureRangeLv*Singleton<ItemManager>.Instance.RangeUpBoosterCoefficient <= distance && distMax*lureRangeLv*Singleton<ItemManager>.Instance.RangeUpBoosterCoefficient >= distance )
							{
								float prob = m_LureInfoTbl.m_NoticeProbability[index];
								float randRoll = Random.Range( 0f, 100f);
								if ( prob >= randRoll )
								{
									interestProb = true;
								}
								else{
									interestProb = false;
								}

								break;
							}
							rangeNum++;
							rangeMaxNum++;
						}

						// Debug fast eating forces the roll to pass, and the Monster roll below as
						// well.
						if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
						{
							interestProb = true;
						}

						if ( ! m_NoticeProbabilityFlag )
						{
							if ( interestProb )
							{
								bool bringProb = false;

								if ( uFish.SizeType == SchoolChild.SizeType.Monster )
								{
									bringProb = MonsterByteProbability( uFish );
								
									if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
									{
										bringProb = true;
									}

									if ( bringProb )
									{
										m_NoticeProbabilityFlag = true;
										uFish.FishStateType = Fish.FishState.Noticed;
									}
									else
									{
										float amDec = uFish.AppealPoint;
										uFish.AppealPoint = amDec * m_LureInfoTbl.m_NotNoticeRate;	// アピールポイント減少
									}
								}
								else
								{
									m_NoticeProbabilityFlag = true;
									uFish.FishStateType = Fish.FishState.Noticed;
								}
							}
							else
							{
								float amDec = uFish.AppealPoint;
								uFish.AppealPoint = amDec * m_LureInfoTbl.m_NotNoticeRate;	// アピールポイント減少
							}
						}
					}
			        // LossInterest.
			        else if (uFish.AppealPoint >= uFish.OverAppealValue * lureActayLv )
			        {
						// アピールアップ
						if( ( (int)uFish.getFishType() != Singleton<ItemManager>.Instance.AppealBoosterTargetIndex ) && !Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
						{
							// Unless the fish is the appeal-booster target or FishEatFast is on,
							// the fish loses interest for 6 to 8 seconds. Selection restarts at
							// Init, and searching and notice are opened again.
							mIsFishSearch = true;
							mFishSelectPhase = FishSelectPhase.Init;
							uFish.LossTime = 5f + Random.Range( 1f, 3f );
							uFish.FishStateType = Fish.FishState.LossInterest;
							m_NoticeProbabilityFlag = false;
						}
			        }
				}
			}
			else				// LossInterest時処理.
			{
				// Counts up only while this method runs for the fish, in CheckAppealPoint or as
				// target. Once past LossTime it clears the appeal and returns the fish to Normal.
				if( uFish.LossCountTimer > uFish.LossTime )	// Time Over value.
				{
					uFish.LossCountTimer = 0f;
					uFish.AppealPoint = 0f;
					uFish.FishStateType = Fish.FishState.Normal;
				}
				uFish.LossCountTimer += Time.deltaTime;
			}
		}
	}

	//ブラックバス管理 モンスター確定演出（秒読み）用　魚の体長からアタリ条件を制定する
	private bool MonsterByteProbability( Fish uFish )
	{
		// Splits the weight span [average − range, average + range] into small, middle and large
		// monster sizes. With average 10, range 2 and rates 0.3 and 0.7, the bounds are 9.2 and
		// 10.8, so a weight of 11 is MonsterL. The table column is (lure level − 1) % 3; level 5
		// gives column 1.
		float weightALL = uFish.WeightRange;
		float weightAverage = uFish.AverageWeight;
		float weightMin = weightAverage - weightALL;
		float weightMax = weightAverage + weightALL;
		float weightALLRange = weightMax - weightMin;
		float weightMinMonsterRange = weightALLRange * Bass3Define.SelectionMonsterMinRate + weightMin;
		float weightMaxMonsterRange = weightALLRange * Bass3Define.SelectionMonsterMaxRate + weightMin;
		float fishWeight = uFish.Weight;
		int sizeIndex = Bass3Define.MonsterS;
		//小
		if ( fishWeight < weightMinMonsterRange )
		{
			sizeIndex = Bass3Define.MonsterS;
		}
		//中
		else if ( fishWeight >= weightMinMonsterRange && fishWeight <= weightMaxMonsterRange )
		{
			sizeIndex = Bass3Define.MonsterM;
		}
		//大
		else
		{
			sizeIndex = Bass3Define.MonsterL;
		}

		int playerEquipLure = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		int playerLureLv = GameManager.Instance.PlayerData.getLureLv( playerEquipLure )-1;
		int typeIndex = playerLureLv % 3;
		float prob = Bass3Define.MonsterByteProbability[sizeIndex, typeIndex];
		float randRoll = Random.Range( 0f, 100f);
		if ( prob >= randRoll )
		{
			return true;
		}

		return false;
	}

	// FishState Check
	void nearFishSearch()
	{
		switch( mFishSelectPhase )
		{
		case  FishSelectPhase.Wait:							// Select fish wait.
			break;
		case  FishSelectPhase.Init:							// Selct fish initialize
			mFishTarget = null;                             //fish null
			mFishSelectPhase = FishSelectPhase.CheckAppealPoint;
			break;
		// Runs fishStateCheck on fish in list order until the first one that is Noticed or
		// Interest. That fish becomes target only while searching is on, but the phase moves to
		// FishSetting either way. If no fish qualifies, the same check repeats next frame.
		case  FishSelectPhase.CheckAppealPoint:				// Check appeal point.

            //魚リスト中のアピールポイントチェック
			for( int i = 0; i < mFishList.Count; i++ )
			{
				//fish null check
				if( mFishList[i] )
				{
					if ( mFishList[i] )
					{
						//魚の状態チェック
						fishStateCheck( mFishList[i].GetComponent<Fish>() );
					}

					//検索フラグtrueの場合
					if( mFishList[i].GetComponent<Fish>().FishStateType == Fish.FishState.Noticed ||
						mFishList[i].GetComponent<Fish>().FishStateType == Fish.FishState.Interest )
					{
						if ( mIsFishSearch )
						{
							mIsFishSearch = false;      //サーチフラグオフ
							mFishTarget = mFishList[i].gameObject;  //ターゲットを設定
							m_FightFishGameObject = mFishList[i];    //ファイト魚設定
						}
						mFishSelectPhase = FishSelectPhase.FishSetting;
						break;
					}

				}
			}
			break;
		case  FishSelectPhase.FishSetting:						// 魚の設定.
			// Hands the target from its school behaviour to its own Fish behaviour and initialises
			// its state. With no target, the phase still advances.
			if( mFishTarget )
			{
				if( mFishTarget.GetComponent<SchoolChild>() )		// 魚群コンポーネント。
				{
					mFishTarget.GetComponent<SchoolChild>().enabled = false;      // 無効化
				}
				if( mFishTarget.GetComponent<Fish>() )
				{
					mFishTarget.GetComponent<Fish>().enabled = true;      // Enable
					mFishTarget.GetComponent<Fish>().setFishStateInit();    // 魚情報初期化
				}
			}
			mFishSelectPhase = FishSelectPhase.CheckFishState;
			break;
		case  FishSelectPhase.CheckFishState:				// Check Fish State.
			// Rechecks the target's state every frame until a fight begins.
			if( IsFighting )
			{
				mFishSelectPhase = FishSelectPhase.Fight;
			}
			else if( mFishTarget )
			{
				fishStateCheck( mFishTarget.GetComponent<Fish>() );
			}
			break;
		}
	}

	public void addFishList( Fish obj )
	{
		// The position in the list becomes the fish's index for every other method and caller.
		mFishList.Add( obj );
	}
	/// <summary>
	/// Game object.
	/// </summary>
	/// <returns>The game object.</returns>
	/// <param name="index">Index.</param>
	public GameObject getFishGameObject( int index )
	{
		// Returns null for a negative or out-of-range index and for a slot whose fish is gone.
		if( index < 0  )
		{
			return null;
		}
		if ( mFishList.Count > index )
		{
			if( mFishList[index] != null )
			{
				return mFishList[index].gameObject;
			}
			//死んでたら
			return null;
		}
		return null;
	}

	public int getRegisterFishCount()
	{
		return mFishList.Count;
	}
	public void NoneFishClear()
	{
		// Walks backwards so RemoveAt does not skip entries. Each removal shifts later fish down,
		// so indices held elsewhere point to different fish afterwards.
		for( int i = mFishList.Count - 1; i >= 0; i-- )
		{
			if( mFishList[i] == null )
			{
				mFishList.RemoveAt( i );
			}
		}
	}


	// アピールポイントの変更（距離・深さ・プレイヤーのレベル）.
	public void AppealPointRateSetting( GameObject fish, float distance )
	{
		// Bass Lure Type
		BassLure.LureType					bassLureType = m_LureAction.BassLureType;
        // Picks the action-type entry matching the current lure action, falling back to entry 0.
        // It then finds the distance band as fishStateCheck does and takes DistanceCoefficient for
        // the lure type and that band; outside all bands the rate stays 0.
        BassLure.ActionType                 lureAction = m_LureAction.getCurrentLureAction();
        int                                 rangeNum = 0;
        int                                 rangeMaxNum = 1;

		mDistanceRate = 0f;		// 距離補正レート初期化.

		// Get Lure Range Lv.
		int									playerEquipLure = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;	// 装備ルアー。
		float								lureRangeLv = m_LureInfoTbl.getLureRangeLv( playerEquipLure, GameManager.Instance.PlayerData.getLureLv( playerEquipLure )-1 );	// Get Range Lv.

		LureDistanceRangeTbl.LureActionInitTbl				lureInformation = Singleton<GameManager>.Instance.getLureDistanceRangeTbl( bassLureType );		// Get Lure Distance Range.

		int									actionTypeIndex = 0;			// アクション種類のインデックス。
		for ( int i = 0; i < lureInformation.LureActionType.Length; i++ )
		{
			if( lureInformation.LureActionType[i].ActionType == lureAction )
			{
				actionTypeIndex = i;
				break;
			}
		}

        for (int i = 0; i < 3; i++)
        {
			float distMin = lureInformation.LureActionType[actionTypeIndex].DistanceRange[rangeNum];
			float distMax = lureInformation.LureActionType[actionTypeIndex].DistanceRange[rangeMaxNum];

			if ( distMin * lureRangeLv * Singleton<ItemManager>.Instance.RangeUpBoosterCoefficient <= distance && distMax * lureRangeLv * Singleton<ItemManager>.Instance.RangeUpBoosterCoefficient >= distance )
            {
                mDistanceRate = Bass3Define.DistanceCoefficient[ (int)bassLureType, i ];
                break;
            }
            rangeNum++;
            rangeMaxNum++;
        }


		if( GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
		{
			// The tutorial overrides the band result with 100.
			mDistanceRate = 100.0f;
		}

		// アピールポイント影響距離から射程距離の取得
		GameObject currentEquipLureRoot = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;	// フック位置

		// 高さ:值
		float disAppeal = Mathf.Abs( fish.transform.position.y - currentEquipLureRoot.transform.position.y );

		// Compares only the vertical gap between fish and lure root; within the action's
		// AppealHeightRange the appeal triples.
		if ( disAppeal <= lureInformation.LureActionType[actionTypeIndex].AppealHeightRange )
		{
			mHeightRangeRate = 3.0f;
		}
		else
		{
			mHeightRangeRate = 1.0f;
		}
    }

	// プレイヤーのアピールポイント補正
	public float AppealPointPlayerLvCorrection( int fishSizeType )
	{
		// Player level is 1-based. At level 11 the cases give 1.30, 1.20 and 1.10 for the first
		// three size values; any other value gives 1.
		int									playerLV = Singleton<GameManager>.Instance.PlayerLV-1;
		float								correctionValue = 1f;
		switch ( fishSizeType )
		{
		// 怪獣
		case 0:

			correctionValue += ( playerLV *3 ) * 0.01f;
			break;
		// 大物
		case 1:
			correctionValue += ( playerLV*2 ) * 0.01f;
			break;
		// 中物
		case 2:
			correctionValue += ( playerLV ) * 0.01f;
			break;
		// 小物
		case 3:
			correctionValue = 1.0f;
			break;
		//ヌシ
		default:
			correctionValue = 1.0f;//ダミー
			break;
		}
	
		return correctionValue;
	}

	// アピールポイント加算.
	public void addAppealPoint( float appealPoint )
	{
		// Applies only outside a fight and while the stage timer runs. The player's total takes
		// the raw value; each fish gets it scaled by factors computed in AppealPointRateSetting.
		if( !IsFighting && Singleton<StageFlow>.Instance.IsTimeTimer )
		{
			// プレイヤー機能　アピール値
			Singleton<PlayerManager>.Instance.Player.AppealPoint += appealPoint;
			GameObject currentEquipLureRoot = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;	// 現在装備ルアー
			int playerEquipLure = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;	// 装備ルアー
			float lurelvValue = m_LureInfoTbl.getLurePowerLv( playerEquipLure, GameManager.Instance.PlayerData.getLureLv( playerEquipLure )-1 );	// Get Appeal Rate.

			for ( int i = 0; i < mFishList.Count; i++ )
			{
				//fish null check
				if( mFishList[i] )
				{
					// ルアーと魚の距離
					float dist = Vector3.Distance(currentEquipLureRoot.transform.position, mFishList[i].transform.position);
					//相互距離　影響範囲 距離で加算判定　アピール確認
					AppealPointRateSetting(mFishList[i].gameObject, dist);

					// Must follow AppealPointRateSetting, which sets the shared distance and
					// height rates for this fish.
					float pLVCol = 1.0f;	// アピール値影響値
					pLVCol = AppealPointPlayerLvCorrection( (int)mFishList[i].GetComponent<Fish>().SizeType );	// プレイヤーレベル補正後のアピール値

						
					Fish setFish = mFishList[i].GetComponent<Fish>();
					float fishTypeCol = 1.0f;	// アピール値影響値
					// アピールブースター
					if ( (int)setFish.getFishType() == Singleton<ItemManager>.Instance.AppealBoosterTargetIndex )
					{
						// Factors multiply together: booster target ×2, FishEatFast ×10, tutorial
						// ×100, so a booster target in the tutorial gets ×200.
						fishTypeCol = 2.0f;
					}

					if ( Singleton<DebugManager>.Instance.DebugParams.FishEatFast )
					{
						fishTypeCol *= 10;
					}
					// チュートリアル
					if( GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
					{
						fishTypeCol *= 100;
					}

					//ルアーの補正値　相互距離から基準座標からの影響レートをもらう
					setFish.AppealPoint += ( appealPoint * mDistanceRate * pLVCol * mHeightRangeRate * fishTypeCol * lurelvValue );
					//アピールポイントのデバッグ表示
					if( Singleton<DebugManager>.Instance.DebugParams.isDebuglureFishPointrDisp && setFish.AppealPoint != 0 )
					{
						// アピール値　かつ　前欧米未作成である場合
						GameObject apealFishPoint = Singleton<FishManager>.Instance.ApeealFishPoint;
						// Each fish's debug label is created once and parented under the debug
						// Canvas. Here it is placed at this manager's position; Update later moves
						// it above the fish.
						if( null == setFish.FishPointDebug )
						{
							setFish.FishPointDebug = Transform.Instantiate(apealFishPoint) as GameObject;

							Text fishPoint = setFish.FishPointDebug.GetComponent<Text>();
							GameObject  debugApeealFishPoint = m_ApeealFishPointInstanti.transform.Find( "Canvas" ).gameObject;

							//アイコンの親指定
							setFish.FishPointDebug.transform.parent = debugApeealFishPoint.transform;
							fishPoint.text  = setFish.AppealPoint.ToString();
							fishPoint.rectTransform.transform.position = transform.position;
						}
						else
						{
							Text fishPoint = setFish.FishPointDebug.GetComponent<Text>();
							fishPoint.text  = setFish.AppealPoint.ToString();
							fishPoint.rectTransform.transform.position = transform.position;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Resets the appeal point.
	/// </summary>
	public void resetAppealPoint()
	{
		// Clears appeal and state for every live fish. The phase is set inside the loop, so it
		// changes only when the list has entries; the notice and search flags are left as they
		// are.
		for( int i = 0; i < mFishList.Count; i++ )
		{
			//fish null check
			if( mFishList[i] )
			{
				mFishList[i].AppealPoint = 0f;
				mFishList[i].FishStateType = Fish.FishState.Normal;
			}
			mFishSelectPhase = FishSelectPhase.Init;
		}
	}

	/// <summary>
	/// アプローチ状態管理
	/// </summary>
	public bool IsRampageFlag()
	{
		// True as soon as any live fish has its rampage flag set.
		for ( int i = 0; i < mFishList.Count; i++ )
		{
			if ( mFishList[i]  )
			{
				if ( mFishList[i].IsRampageFlag )
				{
					return true;
				}
			}
		}
		return false;
	}

	// Start Fight Flag Down Hit Box.
	public void StartFightFlagDownHitBox()
	{
		// With IsBoxFish cleared on every fish, the checkFishBox methods return -1 or false until
		// a fish sets it again.
		for( int i = 0; i < mFishList.Count; i++ )
		{
			//fish null check
			if( mFishList[i] )
			{
				mFishList[i].IsBoxFish = false;
			}
		}
	}

	/// <summary>
	/// The fight fish set by callers, distinct from FightFishGameObject; the life, tension, root
	/// and material methods act on this one.
	/// </summary>
	public GameObject FightFish
	{
		set{ m_FightFish = value; }
		get{ return m_FightFish; }
	}

	// Get Fight fish Root.
	public GameObject getFightFishRoot()
	{
		// Looks up the Model/Root child path of the fight fish.
		if( m_FightFish && m_FightFish.transform.Find( "Model/Root" ).gameObject )
		{
			return m_FightFish.transform.Find( "Model/Root" ).gameObject;
		}
		return null;
	}

	/// <summary>
	/// Gets the fight fish current life.
	/// </summary>
	/// <returns>The fight fish current life.</returns>
	public float getFightFishCurrentLife()
	{
		// Returns -1 and logs when there is no fight fish or it has no Fish component; the
		// max-life and tension getters below do the same.
		if( m_FightFish && m_FightFish.GetComponent<Fish>() )
		{
			return m_FightFish.GetComponent<Fish>().FishCurrentLife;
		}
		Singleton<DebugManager>.Instance.DebugLog( "魚の体力を取得できませんでした" );
		return -1;
	}

	/// <summary>
	/// Gets the fight fish max life.
	/// </summary>
	/// <returns>The fight fish max life.</returns>
	public float getFightFishMaxLife()
	{
		if( m_FightFish && m_FightFish.GetComponent<Fish>() )
		{
			return m_FightFish.GetComponent<Fish>().FishMaxtLife;
		}
		Singleton<DebugManager>.Instance.DebugLog( "魚の最大体力を取得できませんでした" );
		return -1;
	}

	/// <summary>
	/// Gets the value of the tension gauge.
	/// </summary>
	/// <returns>The tension gauge value.</returns>
	public float getTensionGaugeValue()
	{
		if( m_FightFish && m_FightFish.GetComponent<Fish>() )
		{
			return m_FightFish.GetComponent<Fish>().TensionGaugeValue;
		}
		Singleton<DebugManager>.Instance.DebugLog( "テンションゲージ値を取得できませんでした" );
		return -1;
	}

	/// <summary>
	/// Sets the value of the tension gauge.
	/// </summary>
	/// <param name="value">Value.</param>
	public void setTensionGaugeValue( float value )
	{
		// Without a fight fish this only logs and changes nothing.
		if( m_FightFish && m_FightFish.GetComponent<Fish>() )
		{
			m_FightFish.GetComponent<Fish>().TensionGaugeValue = value;
		}
		else
		{
			Singleton<DebugManager>.Instance.DebugLog( "テンションゲージ値を取得できませんでした" );
		}
	}

	public void setRegisterRodButtonGUI( RodButtonGUI rodButtonGUI )
	{
		mRodButtonGUI = rodButtonGUI;
	}

	public RodButtonGUI getRodButtonGUI()
	{
		return mRodButtonGUI;
	}

	void OnGUI()
	{
		if( m_Summary && Singleton<DebugManager>.Instance.DebugParams.IsDebugMode )
		{
			// Scales a rect laid out for 960×640 to the screen; at 1920×1280 the label sits at y
			// 360 with size 1000×200.
			float rateCol_x = Screen.width / 960.0f;
			float rateCol_y = Screen.height / 640.0f;
			GUI.Label(new Rect(0.0f * rateCol_x, 180.0f * rateCol_y, 500.0f * rateCol_x, 100.0f * rateCol_y), "魚配置総数:" + m_Summary.transform.childCount.ToString());
		}
	}

	/// <summary>
	/// ファイトフラグ取得/設定.
	/// </summary>
	public bool IsFighting
	{
		set{ mIsFighting = value; }
		get{ return mIsFighting; }
	}

	/// <summary>
	/// モデル変更処理
	/// </summary>
	public void ChangeFightFishAquaticMaterial()
	{
		if( m_FightFish != null )
		{
			Fish fish = m_FightFish.GetComponent<Fish>();
			if( fish != null )
			{
				fish.ChangeAquaticMaterial();
			}
		}
	}

	/// <summary>
	/// 水中モデルに変更
	/// </summary>
	public void ChangeFightFishUnderWaterMaterial()
	{
		if( m_FightFish != null )
		{
			Fish fish = m_FightFish.GetComponent<Fish>();
			if( fish != null )
			{
				fish.ChangeUnderWaterMaterial();
			}
		}
	}

	/// <summary>
	/// Gets the hit box collision.
	/// </summary>
	/// <value>The hit box collision.</value>
	public HitBoxCollision hitBoxCollision
	{
		get{ return m_HitBoxCollision; }
	}

	public FishRangeBox fishRangeBox
	{
		get{ return mFishRangeBox; }
		set{ mFishRangeBox = value; }
	}
	/// <summary>
	/// バイトダウン待ちフラグの取得・設定.
	/// </summary>
	public bool BiteDownWaitFlag
	{
		set{ mBiteDownWaitFlag = value; }
		get{ return mBiteDownWaitFlag; }
	}

	// Get fish list summary.
	public GameObject Summary
	{
		set{ m_Summary = value; }
		get{ return m_Summary; }
	}

	// Get Reel Out Spd in Striped bass.
	public float ReelOutSpd
	{
		set{ m_ReelOutSpd = value; }
		get{ return m_ReelOutSpd; }
	}


	// Appeal fish point.
	public GameObject	ApeealFishPoint
	{
		set{ m_ApeealFishPoint = value; }
		get{ return m_ApeealFishPoint; }
	}

	// Appeal fish point parent.
	public GameObject	ApeealFishPointParent
	{
		set{ m_ApeealFishPointParent = value; }
		get{ return m_ApeealFishPointParent; }
	}

	public bool	NoticeProbabilityFlag
	{
		set{ m_NoticeProbabilityFlag = value; }
		get{ return m_NoticeProbabilityFlag; }
	}

	public void timeUpInit( bool flag )
	{
		// During a fight, a fish in its own fight is unhooked only with the FishDestroySpaceHolder
		// power or when flag is true, and fish in LureSearch are suspended. Appeal is reset in
		// every case.
		if( IsFighting )
		{
			for( int i = 0; i < mFishList.Count; i++ )
			{			// 残りアピールルアーも着底させる.
				// アタリ小ファイト中かどうかの判定は、魚側に情報を持たせてそのまま判定させる。
				if( mFishList[i].IsFight )
				{
					if( Singleton<ItemManager>.Instance.FlagCheck( ItemManager.PowerFlag.FishDestroySpaceHolder ) || flag )
					{
						mFishList[i].timeUpHookOff();
					}
				}

				// 休止処理.
				if( mFishList[i].FishPhase == Fish.Phase.LureSearch )
				{
					mFishList[i].searchSuspended();
				}
			}
		}
		resetAppealPoint();
	}

	// チュートリアル用強制移動
	public void TutorialForcedMoveFish()
	{
		// Moves each forced tutorial fish next to the cast point, offset by 0 to 1 units in the
		// negative x and z directions, at height −0.5.
		for( int i = 0; i < mFishList.Count; i++ )
		{
			if( mFishList[i].TutorialForcedFishFlag )
			{
				Vector3			setPos;
				setPos = Singleton<PlayerManager>.Instance.CastingInfo.castPoint;		// キャスト地点取得
				setPos.x += Random.Range( 0f, 1f ) - 1f;
				setPos.y = -0.5f;
				setPos.z += Random.Range( 0f, 1f ) - 1f;
				mFishList[i].transform.position = setPos;
			}
		}
	}

    public bool IsFishSearch
    {
		set{ mIsFishSearch = value; }
		get{ return mIsFishSearch; }
    }

	public bool IsJump
	{
		set{ mIsJump = value; }
		get{ return mIsJump; }
	}

	public bool LargeJump
	{
		set{ mIsLargeJump = value; }
		get{ return mIsLargeJump; }
	}

	public bool IsJumpLookAt
	{
		set{ mIsJumpLookAt = value; }
		get{ return mIsJumpLookAt; }
	}

	public bool IsDebugTensionGauge
	{
		set{ mIsDebugTensionGauge = value; }
		get{ return mIsDebugTensionGauge; }
	}

	/// <summary>
	/// Read-only; only nearFishSearch assigns the field behind it.
	/// </summary>
	public Fish FightFishGameObject
	{
		get{ return m_FightFishGameObject; }
	}
}
