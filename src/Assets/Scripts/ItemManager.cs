/*
 * Tracks which consumable items are active as bits in mItemFlags, counts down their effect timers
 * and exposes multipliers derived from those bits. FlagOn sets an item's bit. TimerUpdate, which
 * runs only while StageFlow.IsTimeTimer is true, drains each active timer and clears the bit when
 * it reaches zero; while a bit is clear, the timer is reloaded from the item table, so each
 * activation starts full. The Update pass then recomputes every coefficient from the bits, falling
 * back to 1.0 when an item is off. The target camera, wide sonar and big-fish searcher also start
 * and stop effects in other managers exactly once per activation.
 */
using UnityEngine;

public class ItemManager : Singleton<ItemManager> 
{
	// 消費アイテム	
	public enum ItemName:int
	{
		Item00 = 0,	// ルアーアピールブースター
		Item01 = 1,	// レンジアップブースター
		Item02 = 2,	// ターゲットカメラ
		Item03 = 3,	// ワイドソナー
		Item04 = 4,	// フィッシュディスクリミネーション
		Item05 = 5,	// ビックフィッシュサーチャー
		Item06 = 6,	// ハイグレード糸
		Item07 = 7,	// ハイパワーリール
		Item08 = 8,	// 強化型フック
		Item09 = 9,	// トーナメントチケット
		Num,
		/// <summary>
		/// Each alias has the same numeric value as the item it follows, so both names refer to one
		/// item.
		/// </summary>
		Appeal = Item00, POPING_BOOSTER = Item00,	// 別版の名前: アピールブースター (ItemIconSelect, PurchaseWindowGUI → AppealBoosterGUI)
		BigFishSearcher = Item05, TargetScope = Item05, STICK_BOOSTER = Item05,	// 別版の名前: ビックフィッシュサーチャー (同上, BigFishSearcherTargetIndex)
		SUPER_SCENT_SUPPLEMENT = Item09,	// 説明文がフリー60/それ以外30 のアイテム (UseItemWindowGUI: itemIndex == 9)
	};

	/// <summary>
	/// Bit n corresponds to item n: ItemFlag05 is 32, the bit for Item05.
	/// </summary>
	public const int ItemFlag00 = (1 << 0);
	public const int ItemFlag01 = (1 << 1);
	public const int ItemFlag02 = (1 << 2);
	public const int ItemFlag03 = (1 << 3);
	public const int ItemFlag04 = (1 << 4);
	public const int ItemFlag05 = (1 << 5);
	public const int ItemFlag06 = (1 << 6);
	public const int ItemFlag07 = (1 << 7);
	public const int ItemFlag08 = (1 << 8);
	public const int ItemFlag09 = (1 << 9);
	/// <summary>
	/// Named aliases for existing bits; they add no new flags.
	/// </summary>
	public static class Flag { public const int AppealBooster = ItemFlag00; public const int BigFishSearcher = ItemFlag05; }	// AppealBoosterGUI: FlagOn
	public enum ItemType { Target = ItemFlag02, }	// ターゲットカメラ (CommonGUI: FlagCheck((int)ItemType.Target))
	public static class PowerFlag { public const int HeadphoneTheTarget = ItemFlag02; public const int WideSonar = ItemFlag03; public const int FishDestroySpaceHolder = ItemFlag09; }	// FishManager: ターゲット表示/ワイドソナー/時間延長後のタイムアップでフックオフ
	/// <summary>
	/// A plain item number for FlagCheckNum, not a bit mask.
	/// </summary>
	public static class EffectFlagNum { public const int DIRECT = 9; }	// 時間延長済み (FlagCheckNum(9): TimeUpAlphaAnime, FishingEndGUI)

	private const float ItemEffectTime = 60.0f;	// 効果時間

	
	private float mSmartCastingCoefficient;		// スマートキャスト
	private float mProfessionalRodCoefficient;	// プロフェッショナルロッド
	private float mHighPowerReelCoefficient;	// ハイパワーリール
	private float mStrongHookCoefficient;		// 強化型フック
	private float mRangeUpBoosterCoefficient;	// レンジアップブースター
	private float mHighSpecCameraCoefficient;	// ハイスペックカメラ
	private float mTurboGasolineCoefficient;	// ターボガソリンタンク
			
	private bool mIsUseBigBassSearcher;			// 使用しているかどうか
	private int mAppealBoosterTargetIndex;
	private int mBigFishSearcherTargetIndex;	// ターゲットになる魚のIndexを格納
			
	private bool mIsInitTargetCamera;			// ターゲットカメラを初期化しているかどうか
	private bool mIsInitWideSonar;				// ワイドソナーを初期化しているかどうか
			
	// アイテムの情報を格納 : 実質ON・OFFだけ。数値等はアイテムテーブルに保存
	private int mItemFlags;		

	[SerializeField]
	private ItemInfoTbl m_ItemInfo;
       
	private float mLureAppealBoosterTimer	= ItemEffectTime;	// ルアーアピールブースター残り時間
	private float mRangeUpBoosterTimer		= ItemEffectTime;	// レンジアップブースター残り時間
	private float mTargetCameraTimer		= ItemEffectTime;	// ターゲットカメラ残り時間
	private float mWideSonarTimer			= ItemEffectTime;	// ワイドソナー残り時間
	private float mFishDiscriminationTimer	= ItemEffectTime;	// フィッシュディスクリミネーション残り時間
	private float mBigBassSearcherTimer		= ItemEffectTime;	// ビックフィッシュサーチャー残り時間
	private float mProfessionalRodTimer		= ItemEffectTime;	// プロフェッショナルロッド残り時間
	private float mHighPowerReelTimer		= ItemEffectTime;	// ハイパワーリール残り時間
	private float mStrongHookTimer			= ItemEffectTime;	// 強化型フック残り時間

	/// <summary>
	/// Loads timers for items 0 to 8 from the table; item 9 has no timer.
	/// </summary>
	void Start()
	{
		mLureAppealBoosterTimer = m_ItemInfo.getItemInfo(0).time;
		mRangeUpBoosterTimer = m_ItemInfo.getItemInfo(1).time;
		mTargetCameraTimer = m_ItemInfo.getItemInfo(2).time;
		mWideSonarTimer = m_ItemInfo.getItemInfo(3).time;
		mFishDiscriminationTimer = m_ItemInfo.getItemInfo(4).time;
		mBigBassSearcherTimer = m_ItemInfo.getItemInfo(5).time;
		mProfessionalRodTimer = m_ItemInfo.getItemInfo(6).time;
		mHighPowerReelTimer = m_ItemInfo.getItemInfo(7).time;
		mStrongHookTimer = m_ItemInfo.getItemInfo(8).time;
	}

	void Update()
	{
		if(Singleton<StageFlow>.Instance.IsTimeTimer)
		{
			TimerUpdate();
		}

		// Runs after TimerUpdate, so a flag that expires this frame already yields the off
		// coefficient.
		AppealBoosterEffectProcessing();
		SmartCastingEffectProcessing();
		ProfessionalRodEffectProcessing();
		HighPowerReelProcessing();
		StrongHookProcessing();
		RangeUpBoosterEffectProcessing();
		HightSpecCameraEffectProcessing();
	}
       
	private void AppealBoosterEffectProcessing()
	{
		if( !FlagCheck( ItemFlag00 ) )
		{
			// -255 marks "no target" whenever the appeal booster is off.
			mAppealBoosterTargetIndex = -255;
		}	
	}

	private void RangeUpBoosterEffectProcessing()
	{
		if( FlagCheck( ItemFlag01 ) )
		{
			mRangeUpBoosterCoefficient = m_ItemInfo.getItemInfo(1).coefficient;
		}
		else
		{
			mRangeUpBoosterCoefficient = 1.0f;
		}	
	}

	private void SmartCastingEffectProcessing()
	{
		if( FlagCheck( ItemFlag02 ) )
		{
			// The target-camera bit drives this value to 0 while active.
			mSmartCastingCoefficient = 0.0f;
		}
		else
		{
			mSmartCastingCoefficient = 1.0f;
		}
	}
       
	private void HightSpecCameraEffectProcessing()
	{
		if( FlagCheck( ItemFlag04 ) )
		{
			// Doubles the camera value while bit 04 is set.
			mHighSpecCameraCoefficient = 2.0f;
		}
		else
		{
			mHighSpecCameraCoefficient = 1.0f;
		}	
	}

	private void ProfessionalRodEffectProcessing()
	{
		if( FlagCheck( ItemFlag06 ) )
		{
			mProfessionalRodCoefficient = m_ItemInfo.getItemInfo(6).coefficient;
		}
		else
		{
			mProfessionalRodCoefficient = 1.0f;
		}
	}
       
	private void HighPowerReelProcessing()
	{
		if( FlagCheck( ItemFlag07 ) )
		{
			mHighPowerReelCoefficient = m_ItemInfo.getItemInfo(7).coefficient;
		}
		else
		{
			mHighPowerReelCoefficient = 1.0f;
		}
	}
       
	private void StrongHookProcessing()
	{
		if( FlagCheck( ItemFlag08 ) )
		{
			mStrongHookCoefficient = m_ItemInfo.getItemInfo(8).coefficient;	
		}
		else
		{
			mStrongHookCoefficient = 1.0f;
		}
	}

	private void TimerUpdate()
	{
		if( FlagCheck( ItemFlag00 ) )
		{
			// The timer drops 0.33 per second of frame time, so a table time of 60 lasts about 182
			// seconds.
			mLureAppealBoosterTimer -= 0.33f * Time.deltaTime;

			if( mLureAppealBoosterTimer <= 0.0f )	// アイテムの効果時間終了
			{
				FlagOff( ItemFlag00 );
			}
		}
		else	// 効果時間が残ってなかったら
		{
			// While the item is off, the timer is held at its full table value, ready for the next
			// activation.
			mLureAppealBoosterTimer = m_ItemInfo.getItemInfo(0).time;
		}

		if( FlagCheck( ItemFlag01 ) )
		{
			mRangeUpBoosterTimer -= 0.33f * Time.deltaTime;
						
			if( mRangeUpBoosterTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag01 );
			}
		}
		else	// 効果時間が残ってなかったら
		{
			mRangeUpBoosterTimer = m_ItemInfo.getItemInfo(1).time;
		}

		if( FlagCheck( ItemFlag02 ) )
		{
			mTargetCameraTimer -= 0.33f * Time.deltaTime;
						
			// mIsInitTargetCamera makes startTargetMode run once per activation, not every frame.
			if (!mIsInitTargetCamera)
			{
				InGameGUIManager.Instance.m_CommonGUI.startTargetMode();
				mIsInitTargetCamera = true;
			}
						
			if( mTargetCameraTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag02 );

				// ターゲットモード終了
				InGameGUIManager.Instance.m_CommonGUI.endTargetMode();
				mIsInitTargetCamera = false;
			}
		}
		else
		{
			mTargetCameraTimer = m_ItemInfo.getItemInfo(2).time;
		}

		if(FlagCheck(ItemFlag03))
		{
			mWideSonarTimer -= 0.33f * Time.deltaTime;
			// Reloaded from table entry 3 on every frame the sonar is active.
			mTurboGasolineCoefficient = m_ItemInfo.getItemInfo(3).coefficient;
						
			if (!mIsInitWideSonar)
			{
				// The sonar icons are refreshed at activation and again at expiry, only if the
				// boat camera is showing.
				if (StageCameraManager.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera))
				{
					FishManager.Instance.SonarIconUpdate();
				}
				mIsInitWideSonar = true;
			}
						
			if( mWideSonarTimer <= 0.0f ) // アイテムの効果時間終了
			{
				if (StageCameraManager.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera))
				{
					FishManager.Instance.SonarIconUpdate();
				}
				mIsInitWideSonar = false;
				FlagOff( ItemFlag03 );
			}
						
		}
		else
		{
			mWideSonarTimer = m_ItemInfo.getItemInfo(3).time;
		}

		if(FlagCheck(ItemFlag04))
		{
			mFishDiscriminationTimer -= 0.33f * Time.deltaTime;

			if( mFishDiscriminationTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag04 );
			}
		}
		else
		{
			mFishDiscriminationTimer = m_ItemInfo.getItemInfo(4).time;
		}

		if(FlagCheck(ItemFlag05))
		{
			if(!mIsUseBigBassSearcher)
			{
				// ItemBassSearcher runs once per activation, guarded by mIsUseBigBassSearcher.
				FishManager.Instance.ItemBassSearcher();
                
				mIsUseBigBassSearcher = true;
			}

			mBigBassSearcherTimer -= 0.33f * Time.deltaTime;
			
			if( mBigBassSearcherTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag05 );
			}
		}
		else
		{
			// Called on every frame the searcher bit is clear, not only at expiry.
			FishManager.Instance.BigBassSearcherEffectOut ();
			
			mIsUseBigBassSearcher = false;
			
			mBigBassSearcherTimer = m_ItemInfo.getItemInfo(5).time;
		}
       		
		if(FlagCheck(ItemFlag06))
		{
			mProfessionalRodTimer -= 0.33f * Time.deltaTime;

			if( mProfessionalRodTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag06 );
			}
		}
		else
		{
			mProfessionalRodTimer = m_ItemInfo.getItemInfo(6).time;
		}
       		
		if(FlagCheck(ItemFlag07))
		{
			mHighPowerReelTimer -= 0.33f * Time.deltaTime;

			if( mHighPowerReelTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag07 );
			}
		}
		else
		{
			mHighPowerReelTimer = m_ItemInfo.getItemInfo(7).time;
		}
       		
		if(FlagCheck(ItemFlag08))
		{
			mStrongHookTimer -= 0.33f * Time.deltaTime;

			if( mStrongHookTimer <= 0.0f ) // アイテムの効果時間終了
			{
				FlagOff( ItemFlag08 );
			}
		}
		else
		{
			mStrongHookTimer = m_ItemInfo.getItemInfo(8).time;
		}
	}
       
	public void ResetBigBassSearcher ()
	{
		FishManager.Instance.BigBassSearcherEffectOut ();
		mIsUseBigBassSearcher = false;
		// Sets the timer to the 60-second constant; the next TimerUpdate with the bit clear
		// replaces it with the table value.
		mBigBassSearcherTimer = ItemEffectTime;
	}

	public void FlagOn( int itemFlag )
	{
		mItemFlags |= itemFlag;
	}
       
	public void FlagOff( int itemFlag )
	{
		// Clears only the given bits; the others are kept.
		mItemFlags &= ~itemFlag;
	}
       
	public void FlagAllOff()
	{
		// Ends target mode only if this manager started it, then clears every bit; the big-fish
		// searcher is shut off by the next TimerUpdate.
		if (mIsInitTargetCamera)
		{
			// ターゲットモード終了
			InGameGUIManager.Instance.m_CommonGUI.endTargetMode();
			mIsInitTargetCamera = false;
		}
		mIsInitWideSonar = false;
		mItemFlags = 0;
	}

	public void TemporaryEffectOff()
	{
	}

	public bool FlagCheck( int itemFlag )
	{
		// True if any bit in itemFlag is set: FlagCheck(ItemFlag02 | ItemFlag03) is true when
		// either item is active.
		return ( mItemFlags & itemFlag ) != 0;
	}
	/// <summary>
	/// Casts the enum to int and tests it as a bit mask.
	/// </summary>
	public bool FlagCheck( Bass3Define.addStatusFlag itemFlag ) { return FlagCheck( (int)itemFlag ); }	// SonarIcon

	public bool FlagCheckNum( int itemNum )
	{
		// Maps item number n to bit 1 << n; any number outside 0 to 9 returns false.
		bool isUseItem = false;	// 0 ~ 9

		if( itemNum == 0 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag00 ) != 0 );
		}
		else if( itemNum == 1 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag01 ) != 0 );
		}
		else if( itemNum == 2 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag02 ) != 0 );
		}
		else if( itemNum == 3 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag03 ) != 0 );
		}
		else if( itemNum == 4 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag04 ) != 0 );
		}
		else if( itemNum == 5 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag05 ) != 0 );
		}
		else if( itemNum == 6 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag06 ) != 0 );
		}
		else if( itemNum == 7 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag07 ) != 0 );
		}
		else if( itemNum == 8 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag08 ) != 0 );
		}
		else if( itemNum == 9 )
		{
			isUseItem = ( ( mItemFlags & ItemFlag09 ) != 0 );
		}

		return isUseItem;
	}

	public float RangeUpBoosterCoefficient{
        get{
            return mRangeUpBoosterCoefficient;}}
   
	public float SmartCastingCoefficient{
        get{
            return mSmartCastingCoefficient;}}
   
	public float ProfessionalRodCoefficient{
        get{
            return mProfessionalRodCoefficient;}}

	public float HighPowerReelCoefficient{
        get{
            return mHighPowerReelCoefficient;}}
   
	public float StrongHookCoefficient{
        get{
            return mStrongHookCoefficient;}}

	public int BigFishSearcherTargetIndex{
        get { return mBigFishSearcherTargetIndex;} 
        set { mBigFishSearcherTargetIndex = value;}}

	public int AppealBoosterTargetIndex{
        get { return mAppealBoosterTargetIndex;} 
        set { mAppealBoosterTargetIndex = value;}}

	public float BigBassSearcherTimer{
        get{
            return mBigBassSearcherTimer;}}
       
	public float WideSonarTimer{
        get{
            return mWideSonarTimer;}}
       
	public float FishDiscriminationTimer{
        get{
            return mFishDiscriminationTimer;}}

	public float AppealBoosterTimer{
        get{
            return mLureAppealBoosterTimer;}}
   
	public float RangeUpBoosterTimer{
        get{
            return mRangeUpBoosterTimer;}}
   
	public float TargetCameraTimer{
        get{
            return mTargetCameraTimer;}}
   
	public float ProfessionalRodTimer{
        get{
            return mProfessionalRodTimer;}}

	public float HighPowerReelTimer{
        get{
            return mHighPowerReelTimer;}}

	public float StrongHookTimer{
        get{
            return mStrongHookTimer;}}	
	
	/// <summary>
	/// アイテムの残り秒数を返す
	/// </summary>
	public float ReturnItemTimer(int itemNum)
	{
		// Items 0 to 8 map to their timers; 9 and any other number return 0.
		float returnTimer = 0.0f;

		switch( itemNum )
		{
		case 0:	// 0~9
			returnTimer = mLureAppealBoosterTimer;
			break;
		case 1:
			returnTimer = mRangeUpBoosterTimer;
			break;
		case 2:
			returnTimer = mTargetCameraTimer;
			break;		
		case 3:
			returnTimer = mWideSonarTimer;
			break;
		case 4:
			returnTimer = mFishDiscriminationTimer;
			break;
		case 5:
			returnTimer = mBigBassSearcherTimer;
			break;
		case 6:
			returnTimer = mProfessionalRodTimer;
			break;
		case 7:
			returnTimer = mHighPowerReelTimer;
			break;
		case 8:
			returnTimer = mStrongHookTimer;
			break;

		default:
			returnTimer = 0.0f;
			break;
		}

		return returnTimer;
	}
}
