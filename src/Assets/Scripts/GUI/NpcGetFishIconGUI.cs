/*
 * Shows a fish-catch icon animation for NPC catches that meet the current mission or tournament
 * target, and queues requests that arrive while it is busy. startAnimation checks the target,
 * places both sprites at the height for the rank and starts the frame loop. Update then steps the
 * frames, shows the size icon after five frame steps and ends the animation after twenty. Queued
 * entries wait in fixed ten-slot arrays, and ReStartAnimation feeds them back through
 * startAnimation one at a time. While MissionMoveGUI is animating, Update pauses and every new
 * request is queued.
 */
using UnityEngine;
public class NpcGetFishIconGUI : Singleton<NpcGetFishIconGUI>
{
	//数値に関するRank生成でのアニメーション状態
	private bool mAnimationFlag;

    /// <summary>
    /// Cycles from 0 to 4 and builds sprite names such as "icon_fishanime03".
    /// </summary>
    private int mAnimeTextureIndex;											//使用する画像番号
    private float mFrameTime;												//アニメーションコマ撮り秒数
    /// <summary>
    /// Counts frame steps, not full cycles. At five steps the size icon appears, and at twenty the
    /// animation ends.
    /// </summary>
    private int mLoopNum;													//アニメーションループした数
    private const int mMaxAnimeTextureIndex = 5;							//アニメーション画像の最大数
    /// <summary>
    /// Update adds 30 × deltaTime, so a step comes about every 0.1 s: at 60 fps each frame adds
    /// 0.5, and six frames reach 3.
    /// </summary>
    private const float mAnimeFrame = 3;									//アニメーションフレームの進める秒数

	private const int mSizeIconRenderTime = 5;								//サイズチェックアイコンを表示させるアニメーションループした数
	private const int mRenderOffTime = 20;									//アニメーションを終了するまでのアニメーションループ数


	[SerializeField]
	private tk2dSprite	animationIcon;										//アニメーションさせるアイコン
	[SerializeField]
	private tk2dSprite	sizeIcon;											//素材アイコン

    /// <summary>
    /// Indexed by rank, so rank must be 0, 1 or 2. The value is scaled by screen height before use.
    /// </summary>
    private readonly float[] mPosY = new float[]                           //上位3位までのビッグバス、大物バス、中物バスの
    {							                                          //アニメーションアイコンYポジション
        182f, 122f, 62f,
    };

    /// <summary>
    /// Together these four arrays form one queue slot per index. A rank and size of -1 mark the
    /// slot as empty.
    /// </summary>
    private int[] mRecordRank;												//ランク記録用
	private int[] mRecordSize;												//サイズ記録用
	private int[] mRecordId;
    private NPCManager.NPCGetFishList[] mRecordGetFish;						//釣った魚記録用
	private const int mRecordNum = 10;										//ランク、アニメーションスタックできる最大数（毎フレーム起きることはないので）

    private bool mHideFlag;

    private void Start()
    {
        mAnimationFlag = false;                                             //アニメーションフラグ初期化
        mAnimeTextureIndex = 0;                                             //使用するテクスチャ画像インデックス初期化
        mFrameTime = 0.0f;                                                  //アニメーションのコマ送りタイム
        mLoopNum = 0;                                                       //アニメーションのループ回数

		mRecordRank = new int[mRecordNum];									//ランク記録用							
		mRecordSize = new int[mRecordNum];									//サイズ記録用							
		mRecordId = new int[mRecordNum];									//ID記録用							
		mRecordGetFish = new NPCManager.NPCGetFishList[mRecordNum];			//釣った魚記録用							
		for( int i = 0; i < mRecordNum; i++ )								//ランク、サイズ、ID記録用変数を初期化
		{
			mRecordRank[i] = -1;
			mRecordSize[i] = -1;
			mRecordId[i] = -1;
		}

        mHideFlag = true;
        // Each icon is turned on only long enough to reset its Y position to 0, then hidden again.
        sizeIcon.gameObject.SetActive( true );
        animationIcon.gameObject.SetActive( true );

        Vector2 _Pos;
        _Pos = Singleton<AppInfo>.Instance.NativeResolution;
        float _Scale = _Pos.y / Bass3Define.OriginalHeight;
        animationIcon.transform.SetLocalPositionY(0);
        sizeIcon.transform.SetLocalPositionY(0);

        sizeIcon.gameObject.SetActive( false );
        animationIcon.gameObject.SetActive( false );
    }
	
	private void Update()
	{
		// While MissionMoveGUI animates, the frame time stops advancing and the icon animation is
		// paused.
		if( !Singleton<MissionMoveGUI>.Instance.IsAnimetion )
		{
			if( mAnimationFlag == true )        //アニメーションループ
			{
                mFrameTime += 30f * Time.deltaTime;

                if( mFrameTime >= mAnimeFrame )
				{
					mAnimeTextureIndex += 1;
					if( mAnimeTextureIndex == mMaxAnimeTextureIndex )
					{
						mAnimeTextureIndex = 0;
					}
					// Resetting to 0 instead of subtracting 3 drops any leftover time, so each
					// step takes at least three units.
					mFrameTime = 0;
					animationIcon.SetSprite( "icon_fishanime" + mAnimeTextureIndex.ToString("D2") );
					mLoopNum += 1;
				}
				// The check runs every frame, so while the count stays at 5, SetActive(true) is
				// repeated until the next step.
				if( mLoopNum == mSizeIconRenderTime )
				{
					if( mHideFlag )
					{
						sizeIcon.gameObject.SetActive( true );
					}
				}
				else if( mLoopNum == mRenderOffTime )
				{
					endAnimation();
				}
			}
		}
	}
	
    /// <summary>
    /// Queues the request if MissionMoveGUI is animating or an icon is already playing. In a
    /// mission, it plays only for the target type or Any, and only if both weight and length are
    /// strictly above the requirement. In a tournament, only the type is checked. In every other
    /// case nothing plays, but SetGetFish still records the catch.
    /// </summary>
    public void startAnimation(int rank, int sizeNum, int Id, NPCManager.NPCGetFishList getFish)
    {
		if( !Singleton<MissionMoveGUI>.Instance.IsAnimetion )
		{
			if( mAnimationFlag == false )
            {
				if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
				{
					MissionInfoTbl.MissionInfo _MissionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
					if(	(_MissionInfo.targetFishName == FishManager.FishType.Any )||(_MissionInfo.targetFishName == getFish.fishType ) )
					{
						//指定魚が指定サイズ以上の場合
						if( (_MissionInfo.necessaryFishWeight < getFish.weight ) &&( _MissionInfo.necessaryFishLength < getFish.length ) )
						{
							mAnimationFlag = true;												//アニメーション開始
							mAnimeTextureIndex = 0;                                             //使用するテクスチャ画像インデックス初期化
							mFrameTime = 0.0f;                                                  //アニメーションのコマ送りタイム
							mLoopNum = 0;                                                       //アニメーションのループ回数
							if( mHideFlag )
							{
								sizeIcon.gameObject.SetActive( false );
								animationIcon.gameObject.SetActive( true );
							}
							string[] _Name = {"monster","big","middle","small"};
							Vector2 _Pos;
							_Pos = Singleton<AppInfo>.Instance.NativeResolution;
							float _Scale = _Pos.y / Bass3Define.OriginalHeight;
							// For example, rank 1 places both icons at 122 times the height ratio,
							// which is exactly 122 when the native height equals OriginalHeight.
							animationIcon.transform.SetLocalPositionY(mPosY[rank] * _Scale);
							sizeIcon.transform.SetLocalPositionY(mPosY[rank] * _Scale);
							animationIcon.SetSprite( "icon_fishanime" + mAnimeTextureIndex.ToString("D2") );
							// sizeNum indexes _Name, so it must be between 0 and 3.
							sizeIcon.SetSprite( "icon_fishanime_" + _Name[sizeNum] );
						}
					}
				}
				else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
				{
					if(	(Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )||(Singleton<GameManager>.Instance.GetTournamentData.target == getFish.fishType ) )
					{
						mAnimationFlag = true;												//アニメーション開始
						mAnimeTextureIndex = 0;                                             //使用するテクスチャ画像インデックス初期化
						mFrameTime = 0.0f;                                                  //アニメーションのコマ送りタイム
						mLoopNum = 0;                                                       //アニメーションのループ回数
						if( mHideFlag )
						{
							sizeIcon.gameObject.SetActive( false );
							animationIcon.gameObject.SetActive( true );
						}
						string[] _Name = {"monster","big","middle","small"};
						Vector2 _Pos;
						_Pos = Singleton<AppInfo>.Instance.NativeResolution;
						float _Scale = _Pos.y / Bass3Define.OriginalHeight;
						animationIcon.transform.SetLocalPositionY(mPosY[rank] * _Scale);
						sizeIcon.transform.SetLocalPositionY(mPosY[rank] * _Scale);
						animationIcon.SetSprite( "icon_fishanime" + mAnimeTextureIndex.ToString("D2") );
						sizeIcon.SetSprite( "icon_fishanime_" + _Name[sizeNum] );
					}
				}
				// Queued requests reach this call only later, when ReStartAnimation passes them
				// back through startAnimation.
				Singleton<NPCManager>.Instance.SetGetFish( Id, getFish );
            }
			else
			{
				Singleton<DebugManager>.Instance.DebugLog("mAnimationFlag == true");
				SetStartAnimationNum(rank,sizeNum,Id,getFish);			//アニメーション開始スタックしていく
			}
        }
		else
		{
			SetStartAnimationNum(rank,sizeNum,Id,getFish);			//アニメーション開始スタックしていく
		}
    }

    /// <summary>
    /// Hides both icons and frees the busy flag so ReStartAnimation can start the next queued
    /// entry.
    /// </summary>
    public void endAnimation()
    {
        mAnimationFlag       =  false;                                                    //アニメーションフラグの開放
        sizeIcon.gameObject.SetActive( false );
        animationIcon.gameObject.SetActive( false );
    }
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	//	関数名	：	SetStartAnimationNum
	//	概要	：	ランクとサイズチェックリストに回数をスタックしていく
	//	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private void SetStartAnimationNum(int rank, int sizeNum,int Id, NPCManager.NPCGetFishList getFish)
	{
		// Uses the lowest free slot. When all ten slots are full, the request is dropped without
		// notice.
		for( int i = 0; i < mRecordNum; i++ )				//空いているときを探してスタックしていく
		{
			if( mRecordRank[i] == -1 && mRecordSize[i] == -1 )
			{
				mRecordRank[i] = rank;
				mRecordSize[i] = sizeNum;
				mRecordId[i] =  Id;
				mRecordGetFish[i] = getFish;
				break;
			}
		}
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	//	関数名	：	ReStartAnimation
	//	概要	：	スタックされているアニメーションを再起動させる
	//	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void ReStartAnimation()
	{
		// Takes the lowest-index occupied slot, so when lower slots are freed, later requests can
		// play before earlier ones. If startAnimation queues the entry again, it lands in another
		// free slot before this one is cleared.
		if( mAnimationFlag == false )
		{
			for( int i = 0; i < mRecordNum; i++ )				//スタックされているものを探して起動させていく
			{
				if( mRecordRank[i] != -1 && mRecordSize[i] != -1 )
				{
					startAnimation( mRecordRank[i], mRecordSize[i], mRecordId[i], mRecordGetFish[i] );
					Singleton<MissionMoveGUI>.Instance.SetUpdateRankingFlag(false);
					Singleton<MissionMoveGUI>.Instance.UpdateFlag();
					// Only rank and size are reset. Id and the fish are left in place and get
					// overwritten when the slot is reused.
					mRecordRank[i] = -1;
					mRecordSize[i] = -1;
					break;
				}
			}
		}
	}
	
	
	public bool AnimationFlag
	{
		get { return mAnimationFlag; }
		set { mAnimationFlag = value; }
	}
    /// <summary>
    /// Turns the sprite renderers on or off. While false, startAnimation and Update also stop
    /// switching the icon objects on.
    /// </summary>
    public void HideSprite(bool valFlag)
    {
        mHideFlag = valFlag;
        animationIcon.enabled = valFlag;
        sizeIcon.enabled = valFlag;
    }
}
