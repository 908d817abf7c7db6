/*
 * Draws and places a wireframe box showing the depth range of the equipped lure, and checks the
 * targeted fish against it. Twelve LineRenderers form the cube's edges. The box's height comes
 * from FishHeight and its scale from the lure table, both indexed by course type and lure type. A
 * phase machine in LateUpdate waits briefly after enabling, casts one ray down to seat the box
 * above the hit surface, then keeps the lines shown. Every LateUpdate it also colours the lines by
 * whether FishManager reports a fish inside. While item flag 4 is set and a target exists, it
 * cancels targeting if the fish leaves the box just after a lure change or gets beyond the maximum
 * range.
 */
using UnityEngine;

public class FishRangeBox : MonoBehaviour {

	/// <summary>
	/// LateUpdate runs Wait, Init and Move in that order; its switch handles only these three.
	/// </summary>
	public enum Phase
	{
		Wait,
		Init,
		Move,
		Num
	};

	/// <summary>
	/// Needs at least twelve entries, since Start gives one cube edge to each index from 0 to 11;
	/// the colour, width and visibility loops cover the whole array.
	/// </summary>
	[SerializeField]
		private LineRenderer[]		mLinePoint;			//! 魚を追跡するLine.

	/// <summary>
	/// Limits BoxInit's downward ray to these layers.
	/// </summary>
	[SerializeField]
		private LayerMask			mLayerMask;

	[SerializeField]
		private LureInfoTbl			m_LureInfoTbl;

	private const float MoveHeightMargin = 0.5f;

	/// <summary>
	/// Gap added on top of half the box height, both when sizing BoxInit's ray and when placing the
	/// box on its hit.
	/// </summary>
	private const float InitHeightMargin = 0.5f;

	/// <summary>
	/// フィールドの最大のテーブル.
	/// </summary>
	private Vector3[,] FishRangeBoxScaleTbl = {
        {
		 	new Vector3( 1.2f, 0.5f, 0.5f ),
            new Vector3( 1.4f, 0.5f, 0.5f ),

         	new Vector3( 1.4f, 0.6f, 0.5f ),
		 	new Vector3( 1.2f, 0.7f, 0.5f ),

			new Vector3( 1.4f, 0.5f, 0.5f ),
			new Vector3( 1.0f, 1.0f, 0.5f ),

            new Vector3( 1.2f, 0.6f, 0.5f ),
		 	new Vector3( 1.0f, 1.0f, 0.5f ),

     		new Vector3( 1.2f, 0.8f, 0.5f ),
            new Vector3( 1.4f, 0.8f, 0.5f ),
         },
        {
		 	new Vector3( 1.2f, 0.5f, 0.5f ),
            new Vector3( 1.4f, 0.5f, 0.5f ),

         	new Vector3( 1.4f, 0.6f, 0.5f ),
		 	new Vector3( 1.2f, 0.7f, 0.5f ),

			new Vector3( 1.4f, 0.5f, 0.5f ),
			new Vector3( 1.0f, 1.0f, 0.5f ),

            new Vector3( 1.2f, 0.6f, 0.5f ),
		 	new Vector3( 1.0f, 1.0f, 0.5f ),

     		new Vector3( 1.2f, 0.8f, 0.5f ),
            new Vector3( 1.4f, 0.8f, 0.5f ),
         },
        {
		 	new Vector3( 1.2f, 0.5f, 0.5f ),
            new Vector3( 1.4f, 0.5f, 0.5f ),

         	new Vector3( 1.4f, 0.6f, 0.5f ),
		 	new Vector3( 1.2f, 0.7f, 0.5f ),

			new Vector3( 1.4f, 0.5f, 0.5f ),
			new Vector3( 1.0f, 1.0f, 0.5f ),

            new Vector3( 1.2f, 0.6f, 0.5f ),
		 	new Vector3( 1.0f, 1.0f, 0.5f ),

     		new Vector3( 1.2f, 0.8f, 0.5f ),
            new Vector3( 1.4f, 0.8f, 0.5f ),
        },
        {
		 	new Vector3( 1.2f, 0.5f, 0.5f ),
            new Vector3( 1.4f, 0.5f, 0.5f ),

         	new Vector3( 1.4f, 0.6f, 0.5f ),
		 	new Vector3( 1.2f, 0.7f, 0.5f ),

			new Vector3( 1.4f, 0.5f, 0.5f ),
			new Vector3( 1.0f, 1.0f, 0.5f ),

            new Vector3( 1.2f, 0.6f, 0.5f ),
		 	new Vector3( 1.0f, 1.0f, 0.5f ),

     		new Vector3( 1.2f, 0.8f, 0.5f ),
            new Vector3( 1.4f, 0.8f, 0.5f ),
        },
        {
		 	new Vector3( 1.2f, 0.5f, 0.5f ),
            new Vector3( 1.4f, 0.5f, 0.5f ),

         	new Vector3( 1.4f, 0.6f, 0.5f ),
		 	new Vector3( 1.2f, 0.7f, 0.5f ),

			new Vector3( 1.4f, 0.5f, 0.5f ),
			new Vector3( 1.0f, 1.0f, 0.5f ),

            new Vector3( 1.2f, 0.6f, 0.5f ),
		 	new Vector3( 1.0f, 1.0f, 0.5f ),

     		new Vector3( 1.2f, 0.8f, 0.5f ),
            new Vector3( 1.4f, 0.8f, 0.5f ),
        },
        {
		 	new Vector3( 1.2f, 0.5f, 0.5f ),
            new Vector3( 1.4f, 0.5f, 0.5f ),

         	new Vector3( 1.4f, 0.6f, 0.5f ),
		 	new Vector3( 1.2f, 0.7f, 0.5f ),

			new Vector3( 1.4f, 0.5f, 0.5f ),
			new Vector3( 1.0f, 1.0f, 0.5f ),

            new Vector3( 1.2f, 0.6f, 0.5f ),
		 	new Vector3( 1.0f, 1.0f, 0.5f ),

     		new Vector3( 1.2f, 0.8f, 0.5f ),
            new Vector3( 1.4f, 0.8f, 0.5f ),
        }
	};

	/// <summary>
	/// Box centre height per course type (row) and lure type (column), six rows of ten columns, so
	/// both indices must stay in those ranges. changeBox and tutorialChangeBox use it as a
	/// position, and BoxInit uses its absolute value in the ray length.
	/// </summary>
	private float[,] FishHeight = {
		{
		     -0.5f,
             -0.5f,

         	 -0.8f,
		     -0.8f,

			 -1.5f,
			 -1.5f,

             -4.5f,
		     -4.5f,

     		 -6.0f,
             -6.0f,
         },{
		     -0.5f,
             -0.5f,

         	 -0.8f,
		     -0.8f,

			 -1.5f,
			 -1.5f,

             -4.5f,
		     -4.5f,

     		 -6.0f,
             -6.0f,
        },{
		     -0.5f,
             -0.5f,

         	 -0.8f,
		     -0.8f,

			 -1.5f,
			 -1.5f,

             -4.5f,
		     -4.5f,

     		 -6.0f,
             -6.0f,
        },{
		     -0.5f,
             -0.5f,

         	 -0.8f,
		     -0.8f,

			 -1.5f,
			 -1.5f,

             -4.5f,
		     -4.5f,

     		 -6.0f,
             -6.0f,
        },{
		     -0.5f,
             -0.5f,

         	 -0.8f,
		     -0.8f,

			 -1.5f,
			 -1.5f,

             -4.5f,
		     -4.5f,

     		 -6.0f,
             -6.0f,
        },{
		     -0.5f,
             -0.5f,

         	 -0.8f,
		     -0.8f,

			 -1.5f,
			 -1.5f,

             -4.5f,
		     -4.5f,

     		 -6.0f,
             -6.0f,
		}     
		};

	/// <summary>
	/// BoxInit's ray length: the table depth plus half the box height plus InitHeightMargin.
	/// </summary>
	float mRayDistance;
	float mInitHeight;
	Vector3 mInitPoint;

	Phase mPhase;

	/// <summary>
	/// It is reset to the same value each time it runs out, so every return to Wait delays Init by
	/// at least one frame.
	/// </summary>
	float mWaitTimer = 0.01f;		//! ガイドの描画が重なるのを回避するタイマー.

	/// <summary>
	/// changeBox sets this to mMaxIsChangeLureFream, and LateUpdate counts it down while the target
	/// fish stays inside the box; while it is above zero, a fish found outside drops the target.
	/// </summary>
	int	mIsChangeLureFream = 0;		//! ルアー変更直後のフレーム.
	int	mMaxIsChangeLureFream = 3;	//! ルアー変更直後のフレーム.

	void Awake()
	{	
		// Registers this box on FishManager as soon as the object wakes.
		Singleton<FishManager>.Instance.fishRangeBox = this;	
	}

	// Use this for initialization
	void Start () {

		// 個別に描画処理.
		mLinePoint[0].SetPosition(0, new Vector3(-1.0f, +1f, +1f));
		// Indices 0 to 3 are the edges along x, 4 to 7 the edges along z, and 8 to 11 the edges
		// along y, of a cube with corners at plus or minus 1.
		mLinePoint[0].SetPosition(1, new Vector3(+1.0f, +1f, +1f));

		mLinePoint[1].SetPosition(0, new Vector3(-1.0f, +1f, -1f));
		mLinePoint[1].SetPosition(1, new Vector3(+1.0f, +1f, -1f));

		mLinePoint[2].SetPosition(0, new Vector3(-1.0f, -1f, +1f));
		mLinePoint[2].SetPosition(1, new Vector3(+1.0f, -1f, +1f));

		mLinePoint[3].SetPosition(0, new Vector3(-1.0f, -1f, -1f));
		mLinePoint[3].SetPosition(1, new Vector3(+1.0f, -1f, -1f));

		mLinePoint[4].SetPosition(0, new Vector3(+1.0f, +1f, +1f));
		mLinePoint[4].SetPosition(1, new Vector3(+1.0f, +1f, -1f));

		mLinePoint[5].SetPosition(0, new Vector3(-1.0f, +1f, +1f));
		mLinePoint[5].SetPosition(1, new Vector3(-1.0f, +1f, -1f));

		mLinePoint[6].SetPosition(0, new Vector3(+1.0f, -1f, +1f));
		mLinePoint[6].SetPosition(1, new Vector3(+1.0f, -1f, -1f));

		mLinePoint[7].SetPosition(0, new Vector3(-1.0f, -1f, +1f));
		mLinePoint[7].SetPosition(1, new Vector3(-1.0f, -1f, -1f));

		mLinePoint[8].SetPosition(0, new Vector3(-1.0f, +1f, -1f));
		mLinePoint[8].SetPosition(1, new Vector3(-1.0f, -1f, -1f));

		mLinePoint[9].SetPosition(0, new Vector3(-1.0f, +1f, +1f));
		mLinePoint[9].SetPosition(1, new Vector3(-1.0f, -1f, +1f));

		mLinePoint[10].SetPosition(0, new Vector3(+1.0f, +1f, -1f));
		mLinePoint[10].SetPosition(1, new Vector3(+1.0f, -1f, -1f));

		mLinePoint[11].SetPosition(0, new Vector3(+1.0f, +1f, +1f));
		mLinePoint[11].SetPosition(1, new Vector3(+1.0f, -1f, +1f));

		// Called last, so the box starts at the equipped lure's height and scale with the
		// lure-change check armed.
		changeBox();
	}

	void OnEnable()
	{
		// Each enable restarts the sequence from the delay.
		mPhase = Phase.Wait;
	}

	void OnDisable()
	{
		setActiveLineRenderer( false );
	}

	/// <summary>
	/// Hides the lines at once; they come back only after Wait and Init have run again and the Move
	/// phase is reached.
	/// </summary>
	public void setPhaseWait()
	{
		setActiveLineRenderer( false );
		mPhase = Phase.Wait;
	}

	void setActiveLineRenderer( bool isActive )
	{
		for( int i = 0; i < mLinePoint.Length; ++i )
		{
			mLinePoint[i].gameObject.SetActive( isActive );
		}
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	void BoxInit()
	{
		//! 水面の位置を取る処理.
		Vector3 rayPoint	= new Vector3( transform.position.x, 0.0f, transform.position.z );
		RaycastHit	hit;
		// The ray starts at height 0 above the box's x and z and points along the box's down axis.
		Ray			r		= new Ray( rayPoint, -transform.up );
		int			type	= (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

		// Worked example: a FishHeight of -1.5 and a box height of 1.0 give 1.5 + 0.5 + 0.5 = 2.5
		// units of ray.
		mRayDistance	= Mathf.Abs( FishHeight[(int)Singleton<GameManager>.Instance.getCourseType(),type] ) + m_LureInfoTbl.getLureRangeBox( (int)Singleton<GameManager>.Instance.getCourseType(), type, -1 ).y / 2.0f + InitHeightMargin;

		// On a hit, the centre goes to the hit height plus half the box height plus the margin; a
		// hit at -2.0 with height 1.0 gives -1.0. With no hit the position is unchanged and the
		// phase still moves on.
		if (Physics.Raycast( r, out hit, mRayDistance, mLayerMask ))
		{
			transform.position = new Vector3(
				transform.position.x,
				hit.point.y + m_LureInfoTbl.getLureRangeBox( (int)Singleton<GameManager>.Instance.getCourseType(), type, -1 ).y / 2.0f + InitHeightMargin,
				transform.position.z
			);

			mInitHeight = transform.position.y;
			mInitPoint = hit.point;
		}

		// Init therefore runs for a single frame.
		mPhase		= Phase.Move;
	}

	/// <summary>
	/// ボックスの動き.
	/// </summary>
	void BoxMove()
	{
		//	移動処理のための情報取得.
		int 	type			= (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		RaycastHit	hit;
		Vector3		rayPoint	= transform.position;
		rayPoint.y		= 0.0f;
		Ray			r				= new Ray( rayPoint, -transform.up );

		//	移動処理.
		float dis = Mathf.Abs(transform.position.y);
		var fishboxy = m_LureInfoTbl.getLureRangeBox( (int)Singleton<GameManager>.Instance.getCourseType(), type, -1 ).y;

		//	表示の切り替え.
		setActiveLineRenderer( true );
	}

	// Update is called once per frame
	void LateUpdate () {

		switch( mPhase ){
		case Phase.Wait:
			// Counts down by frame time; the phase changes on the first frame the timer reaches
			// zero or less.
			if( (mWaitTimer -= Time.deltaTime) <= 0.0f )
			{
				mWaitTimer			= 0.01f;
				mPhase				= Phase.Init;
			}
			break;
		case Phase.Init:
			BoxInit();
			break;
		case Phase.Move:
			// BoxMove turns the lines on, so they are only visible once this phase is reached.
			BoxMove();
			break;
		}

		//! フィールド中の魚の存在を見て赤くする.
		int index = Singleton<FishManager>.Instance.checkFishBox();
		// checkFishBox gives -1 when no fish is inside the box; any other value turns the wires to
		// the in-box colour.
		if( index != -1 )
		{
			for( int i =0; i < mLinePoint.Length; i++ )
			{
				mLinePoint[i].SetColors( Singleton<GameManager>.Instance.FishInWireFrameColor, Singleton<GameManager>.Instance.FishInWireFrameColor );
                // Lines are drawn at half width when the stage camera is in full-screen mode.
                mLinePoint[i].widthMultiplier = Singleton<StageCameraManager>.Instance.IsFullScreen ? 0.5f : 1.0f;
			}
		}
		else
		{
			for( int i =0; i < mLinePoint.Length; i++ )
			{
                mLinePoint[i].SetColors(Singleton<GameManager>.Instance.FishOutWireFrameColor, Singleton<GameManager>.Instance.FishOutWireFrameColor);
                mLinePoint[i].widthMultiplier = Singleton<StageCameraManager>.Instance.IsFullScreen ? 0.5f : 1.0f;
			}
		}

		//ルアースケール取り込み
		transform.localScale = m_LureInfoTbl.getLureRangeBox( ( int )Singleton<GameManager>.Instance.getCourseType(), (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure, -1);

		// ターゲットが推測値対象の時の処理.
		int fishID 	= Singleton<PlayerManager>.Instance.Player.TargetFishIndex;

		// Target handling runs only while item flag 4 is set and the player has a target index
		// other than -1.
		if( Singleton<ItemManager>.Instance.FlagCheck( 4 ) )
		{
			if( Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1 )
			{
				// FishRangeBox内にいないと解除.
				if( mIsChangeLureFream > 0 )
				{
					// Right after a lure change, the fish must stay inside the new box for
					// mMaxIsChangeLureFream frames in a row; if it is outside during that window,
					// the target and the counter are cleared.
					if( Singleton<FishManager>.Instance.checkFishBox( fishID ) == false )
					{
						Singleton<InGameGUIManager>.Instance.TargetItemCancel();
						Singleton<PlayerManager>.Instance.Player.TargetFishIndex	= -1;
						mIsChangeLureFream											= 0;
					}
					else
					{
						mIsChangeLureFream--;
					}
				}

				//　距離確認.
				Vector3 playerPos	= transform.position;
				Vector3 targetPos	= Singleton<FishManager>.Instance.getFishGameObject( fishID ).gameObject.transform.position;
				int		targetIndex	= Singleton<PlayerManager>.Instance.Player.TargetFishIndex;

				// The distance is measured from the box's own position to the fish.
				playerPos			-= targetPos;

				// ターゲットから離れたかを確認.
				float len = playerPos.magnitude;
				// Reaching MaxTargetRange cancels the target item and ends the target camera;
				// unlike the box check above, this branch does not set TargetFishIndex itself.
				if( len >= Bass3Define.MaxTargetRange )
				{
					Singleton<InGameGUIManager>.Instance.TargetItemCancel();
					Singleton<PlayerManager>.Instance.Player.EndTargetCamera();
				}
			}
		}
	}			

	/// <summary>
	/// Snaps the box to the table height for the current course and equipped lure, sets its scale,
	/// and arms the lure-change check in LateUpdate.
	/// </summary>
	public void changeBox()
	{
		transform.position = new Vector3(transform.position.x, FishHeight[(int)Singleton<GameManager>.Instance.getCourseType(),(int) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure], transform.position.z);
		transform.localScale = m_LureInfoTbl.getLureRangeBox( (int)Singleton<GameManager>.Instance.getCourseType(), (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure, -1);
		mIsChangeLureFream = mMaxIsChangeLureFream;
	}

	/// <summary>
	/// Places and scales the box in the same way for a lure index given by the caller, without
	/// arming the lure-change check.
	/// </summary>
	public void tutorialChangeBox(int lureNum)
	{
		transform.position = new Vector3(transform.position.x, FishHeight[(int)Singleton<GameManager>.Instance.getCourseType(), lureNum], transform.position.z);
		transform.localScale = m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), lureNum, -1);
	}

	void OnTriggerStay(Collider other) {
		var hitName = other.gameObject.name;
	}
}
