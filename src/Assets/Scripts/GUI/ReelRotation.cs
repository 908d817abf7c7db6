/*
 * Drives the reel button during a fish fight. Update runs a state machine on hit-box contact and
 * mIsReelInStart to show or hide the emission and the reel handle, spin the handle while reeling,
 * and stop once the wound distance catches up with the fish distance. A tk2dButton press runs
 * TouchDownEvent for one reel action, and a held press repeats TouchingDownEvent through a timer
 * in Update. Each reel action picks weight and stamina corrections from range tables and grades
 * the fish's viewport position as perfect, great, good or bad. It then adds winding distance,
 * updates the combo, moves the tension gauge and lowers the fish's life. When the fish's life is
 * zero, Update spins and winds automatically.
 */
using UnityEngine;
using System.Collections;
using System.Collections.ObjectModel;

public class ReelRotation : MonoBehaviour {
	
//-----------リール位置の型
	public enum Evaluation
	{
		perfect,
		great,
		good,
		bad,
		Num
	}
	
	public GameObject Emission
	{
		get { return m_Emission; }
	}
	
	public bool IsAutoReelIn
	{
		get{ return mIsAutoReelIn; }
	}
	
	/// <summary>
	/// Seconds, measured from the first frame of hit-box contact, before the handle and emission
	/// can be hidden again.
	/// </summary>
	const float AutoReelInEmissionTime = 0.3f;	//オートリール時のエミッション時間
	
	/// <summary>
	/// Reset on the first frame of contact and accumulated on both contact and no-contact frames
	/// while reeling has not started.
	/// </summary>
	float mAutoReelInEmissionTimer;
	
	bool mIsReelInGUIEmission;
	
	[SerializeField]
	GameObject ReelHandle;						// リールのオブジェクト
	
	[SerializeField]
	GameObject m_Emission;						// 引っ掛かった合図
	
	[SerializeField]
	HitBoxCollision m_HitBoxCollision;			// 当たり判定
	
	[SerializeField]
	GameObject m_UnderWaterFightCamera;			// 水中カメラ.
	
	[SerializeField] protected float rotationSpeed = 1.0f;		// 初速度
	
	float angle = (360.0f*Mathf.Deg2Rad)/4;
	
	const float AutoReelRotation = 360f;		// 自動で１回転を行うので、１回転分の値を代入
	float radius;
	
	/// <summary>
	/// Base winding distance per reel action, multiplied by the stamina, weight and evaluation
	/// corrections.
	/// </summary>
	const float ReferenceValue = 2.0f;
	
	int touchIndex = -1;
	
	/// <summary>
	/// Set by a reel action and cleared when reeling stops or contact ends; Update's branches key
	/// on it together with the hit box.
	/// </summary>
	bool mIsReelInStart;
	/// <summary>
	/// FishDistance captured at the first action of a reeling run; reeling ends once this minus
	/// mWindingDistance reaches the current FishDistance.
	/// </summary>
	float mReelInStartDist;
	
	/// <summary>
	/// Default to 1 and keep their last value when no table range matches the fish.
	/// </summary>
	float mWeightCorrect = 1.0f;
	float mStaminaCorrct = 1.0f;
	float mEvaluationCorrct = 1.0f;
	
	float mWindingDistance = 1.0f;
	
	/// <summary>
	/// Cleared when reeling reaches the target distance, which stops the emission from being
	/// re-shown until hit-box contact ends.
	/// </summary>
	bool mIsFishOutRange = true;
	
	Vector3 mFishCross = Vector3.zero;
	
	bool mIsAutoReelIn;
	
	[SerializeField]
	CommonGUI mCommonGUI;
	
	bool mIsTouchFlag;
	/// <summary>
	/// Hold duration in 1/30-second units: Update adds 30 * deltaTime per frame.
	/// </summary>
	float mIsTouchFlagTime;
	
	[SerializeField]
	float mIsTouchFlagTimeMax;
	
	/// <summary>
	/// Debounce for TouchDownEvent; Update clears it after Bass3Define.RepeatedWaitTimeMax in
	/// 1/30-second units.
	/// </summary>
	bool mRepeatedFlag;
	float mRepeatedWaitTime;
	
	BoxCollider	mButtonCollider;
	
	/// <summary>
	/// Wrapped read-only so that this public static table cannot be changed by callers; it is
	/// indexed by combo tier.
	/// </summary>
	public static readonly ReadOnlyCollection<float> ComboAdjustTbl =
		System.Array.AsReadOnly(new float[] 
		{
			3.0f,
			3.5f,
			4.0f
		});
	
	// Use this for initialization
	void Start () {
		// タッチ判定用にリールのオブジェクトのサイズを取得
		radius = this.gameObject.GetComponent<tk2dSprite>().GetBounds().size.x /2;
		
		// The button's down and up events start and end a hold; Update turns a long hold into
		// repeated TouchingDownEvent calls.
		tk2dButton button = this.gameObject.GetComponent<tk2dButton>();
		button.ButtonDownEvent += this.TouchDownEvent;	// アタッチしたオブジェクトにタッチした場合のイベント登録
		button.ButtonUpEvent += this.TouchUpEvent;
		mButtonCollider = GetComponent<BoxCollider>();
	}
	
	/// <summary>
	/// The reel state is reset only when a player exists, so enabling this before the player is
	/// created leaves ReelIn and mIsReelInStart untouched.
	/// </summary>
	void OnEnable()
	{
		if(Singleton<PlayerManager>.Instance.Player)
		{
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;
			
			mIsReelInStart = false;
			
			//Pre_Input Touch 対応呼び出し
			Input.multiTouchEnabled = true;
		}
	}
	
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
#region 最初の魚のPERCENT判定
		// In the tutorial, once the fish-on message has ended, this sets IsPerfect whenever the
		// fish sits in the perfect zone. It is checked every frame, not only when the reel is
		// touched.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial &&
			Singleton<InGameGUIManager>.Instance.IsFishOnMessageEnd )
		{
			// This stays at (0,0,0) when there is no fight fish or camera, so the zone test then
			// runs against the viewport's lower-left corner.
			Vector3 fishPos = Vector3.zero;
			if( Singleton<FishManager>.Instance.FightFish && 
				m_UnderWaterFightCamera.GetComponent<Camera>() )
			{
				fishPos = m_UnderWaterFightCamera.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);			
			}
			
			int count = 0;
			
			int flag = 1;
			
			float wMin = 0.0f;
			float wMax = 0.0f;
			float hMin = 0.0f;
			float hMax = 0.0f;
	
			// count 0 with flag 1 reads row 0, columns 0 and 1. These are the same cells the
			// evaluation loop uses for perfect, and the Pro tables are used when the item flag is
			// set.
			if( Singleton<ItemManager>.Instance.FlagCheckNum( (int)Bass3Define.ItemNo.Length ) )
			{
				wMin = (float)Bass3Define.ProWidthRange[count,flag-1];
				wMax = (float)Bass3Define.ProWidthRange[count,flag+0];
				hMin = (float)Bass3Define.ProHeightRange[count,flag-1];
				hMax = (float)Bass3Define.ProHeightRange[count,flag+0];
			}
			else
			{
				wMin = (float)Bass3Define.WidthRange[count,flag-1];
				wMax = (float)Bass3Define.WidthRange[count,flag+0];
				hMin = (float)Bass3Define.HeightRange[count,flag-1];
				hMax = (float)Bass3Define.HeightRange[count,flag+0];
			}
			
			if( wMin <= fishPos.x && 
				wMax >= fishPos.x &&
				hMin <= fishPos.y && 
				hMax >= fishPos.y )
			{
				Singleton<InGameGUIManager>.Instance.IsPerfect = true;
			}
		}
#endregion
		
#region リール引っ掛かり処理
		// A new contact, with no reeling yet, turns the emission on and starts timing from the
		// first frame of contact.
		if(m_HitBoxCollision.isHitBox() == true && mIsReelInStart == false)
		{
			// リール開始
			// エミッションを起動
			if( !mIsReelInGUIEmission )
			{
				mAutoReelInEmissionTimer = 0;
				mIsReelInGUIEmission = true;
			}
			
			m_Emission.SetActive( true );
			mAutoReelInEmissionTimer += Time.deltaTime;
		}
		else if( m_HitBoxCollision.isHitBox() == false && mIsReelInStart == false)
		{
			// リール未開始
			if( mAutoReelInEmissionTimer >= AutoReelInEmissionTime )
			{
				// Because the timer is not reset when contact ends, the hide happens 0.3 s after
				// contact began. Example: 0.1 s of contact followed by 0.2 s without contact.
				ReelHandle.SetActive( false );		// ホバリング判定なので絵の表示も更新
				m_Emission.SetActive( false );		// アニメーション更新も同じ処理
				mIsAutoReelIn = false;
			}
			
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;	// リール中(階層的にまずい？)
			mIsReelInGUIEmission = false;
			mAutoReelInEmissionTimer += Time.deltaTime;
		}
		else
		{
			// The reeling-started branch. If the player is not reeling, the emission follows
			// hit-box contact, and losing contact ends the run and re-allows the emission.
			if( Singleton<PlayerManager>.Instance.Player.ReelIn == false )
			{
				if( m_HitBoxCollision.isHitBox() && mIsFishOutRange )
				{
					m_Emission.SetActive( true );
				}
				
				if( !m_HitBoxCollision.isHitBox() )
				{
					if( mIsReelInStart )
					{
						mIsReelInStart = false;
					}
					mIsFishOutRange = true;
					m_Emission.SetActive( false );
				}
			}
			else
			{
				// リール開始
				if( ReelHandle && Singleton<FishManager>.Instance.getFightFishCurrentLife() > 0.0f )
				{
					// リールを回転
					ReelHandle.transform.eulerAngles -= new Vector3( 0, 0, rotationSpeed ) * Time.deltaTime;
					ReelHandle.SetActive( true );
				}
				
				// Example: a run starting at distance 50 that has wound 10 reaches 40, so reeling
				// stops once FishDistance is 40 or less.
				if( (mReelInStartDist - mWindingDistance) >= mCommonGUI.FishDistance  )
				{
					mIsFishOutRange = false;						// リールがFishの範囲外
					Singleton<PlayerManager>.Instance.Player.ReelIn = false;
					mIsReelInStart = false;
					m_Emission.SetActive(false);
					ReelHandle.SetActive(false);
				}
			}
			
			// 自動リール再生事前チェック
			if( !m_HitBoxCollision.isHitBox() || Singleton<PlayerManager>.Instance.Player.ReelIn )
				mIsAutoReelIn = false;
		}
#endregion
		if( Singleton<FishManager>.Instance.getFightFishRoot() )
		{
			Vector3 fishcementVec = Singleton<FishManager>.Instance.getFightFishRoot().transform.position - m_UnderWaterFightCamera.transform.position;
			mFishCross = Vector3.Cross( m_UnderWaterFightCamera.transform.forward, fishcementVec );	
		}
		
		
		// Time accumulates only while the button is held; releasing or cancelling resets it to
		// zero.
		if( mIsTouchFlag )
			mIsTouchFlagTime += 30.0f * Time.deltaTime;
		else
			mIsTouchFlagTime = 0;
		
		if( Singleton<InGameGUIManager>.Instance.FightEndTouchFlag &&
			mIsTouchFlag )	// キラキラの中でスタートを押した時の対応
		{
			Singleton<InGameGUIManager>.Instance.FightEndTouchFlag = false;
			mIsTouchFlag = false;
			mIsTouchFlagTime = 0;
		}
		
		// A held press fires a reel action each time the hold passes the threshold, then restarts
		// the count. With a threshold of 15 this is about every 0.5 s.
		if( mIsTouchFlagTime > mIsTouchFlagTimeMax )
		{
			TouchingDownEvent();
			mIsTouchFlagTime = 0;
		}
		
		if( mRepeatedFlag )
		{
			mRepeatedWaitTime += 30.0f * Time.deltaTime;
			if( mRepeatedWaitTime >= Bass3Define.RepeatedWaitTimeMax )
			{
				mRepeatedFlag = false;
				mRepeatedWaitTime = 0;
			}
		}
		
		// Another component can cancel an ongoing hold through this flag, which is consumed here.
		if( Singleton<GameManager>.Instance.TouchingReelButtonFlag )
		{
			Singleton<GameManager>.Instance.TouchingReelButtonFlag = false;
			mIsTouchFlag = false;
			mIsTouchFlagTime = 0;
		}
		
		// 自動で１回転行う
		if (Singleton<FishManager>.Instance.getFightFishCurrentLife() == 0){
			if( !ReelHandle.activeSelf )
				ReelHandle.SetActive(true);
			else
			{
				float rotaSpeed = rotationSpeed;
				rotaSpeed *= Bass3Define.AutoReelAnimationRate;
				ReelHandle.transform.eulerAngles -= new Vector3( 0, 0, rotaSpeed ) * Time.deltaTime;
			}
			Singleton<PlayerManager>.Instance.Player.ReelIn = true;
			
			// Winding grows by a fixed amount each frame here, using the last stamina and weight
			// corrections and no evaluation factor.
			float windingDistance = ReferenceValue * mStaminaCorrct * mWeightCorrect * Bass3Define.AutoReelSpeedRate;
			mWindingDistance += (float)windingDistance;
		}
	}
	
	/// <summary>
	/// The reel action fired by a held press. It has no debounce and does not set the hold flag. It
	/// differs from TouchDownEvent in how tension is changed: here it uses PhysicalReel and the
	/// fish's tension rate.
	/// </summary>
	public void TouchingDownEvent()
	{
		// The snapshot is taken only on the first action of a run, because mIsReelInStart is set
		// just below.
		if(!mIsReelInStart)
		{
			mReelInStartDist = mCommonGUI.FishDistance;
			mWindingDistance  = 0;
		}
		
		// チュートリアル管理
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial && Singleton<InGameGUIManager>.Instance.IsReelIn == false )
		{
			Singleton<InGameGUIManager>.Instance.IsReelIn = true;
		}
		
		
		Singleton<PlayerManager>.Instance.Player.ReelIn = true;
		mIsReelInStart = true;
		m_Emission.SetActive(true);
		ReelHandle.SetActive(true);
		
		if( Singleton<FishManager>.Instance.FightFish && Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>() )
		{
			// 魚の重さ補正を加算
			Fish fish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
			int count = 0;
			int maxcount = 1;
			// Bucket i spans WeightRangeTbl[i] to WeightRangeTbl[i+1], both ends included, and the
			// first match wins. Example: boundaries 0, 1, 3 with a weight of 2 match bucket 1,
			// giving WeightTbl[1].
			for(int widthcount = 0; widthcount < Bass3Define.WeightTbl.Length; ++widthcount )
			{
				if( (float)Bass3Define.WeightRangeTbl[count] <= fish.Weight && fish.Weight <= Bass3Define.WeightRangeTbl[maxcount] )
				{
					mWeightCorrect = Bass3Define.WeightTbl[widthcount];
					break;
				}
				++count;
				++maxcount;
			}
			
			// 魚の体力補正を加算
			count = 0;
			maxcount = 1;
			// The remaining-life fraction, for example 30 of 100 gives 0.3, which is matched
			// against StaminaRangeTbl in the same way as the weight.
			float staminaRatio = fish.FishCurrentLife / fish.FishMaxtLife;
			for( int heightcount = 0; heightcount < Bass3Define.StaminaTbl.Length; ++heightcount )
			{
				if( (float)Bass3Define.StaminaRangeTbl[count] <= staminaRatio && staminaRatio <= Bass3Define.StaminaRangeTbl[maxcount] )
				{
					mStaminaCorrct = Bass3Define.StaminaTbl[heightcount];
					break;
				}
				++count;
				++maxcount;
			}
			
			// 評価値計算
			count = 0;
			maxcount = 1;
			
			Vector3 fishPos = Vector3.zero;
			if( Singleton<FishManager>.Instance.FightFish && 
				m_UnderWaterFightCamera.GetComponent<Camera>() )
			{
				fishPos = m_UnderWaterFightCamera.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);			
			}
			
			// 最終形態の判定
			int flag = 0;
			// While the fish is rampaging, every action is graded bad and adds 100 tension, unless
			// debug perfect is on.
			if( Singleton<FishManager>.Instance.IsRampageFlag() )
			{
				if(	Singleton<DebugManager>.Instance.DebugParams.IsDebugMode == true &&
					Singleton<DebugManager>.Instance.debugReelParfect == true)
				{
					Evaluation ev = Evaluation.perfect;
					Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( ev.ToString() );
					mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
				}
				else
				{
					flag = (int)Evaluation.bad;
					Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( "bad" );
					mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
					// 今のBadなので、
					Fish fishBehavior = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
					if( fishBehavior )
					{
						fishBehavior.AddTensionGauge( 100 );
					}
				}
			}
			else
			{
				float widthMin = 0.0f;
				float widthMax = 0.0f;
				float heightMin = 0.0f;
				float heightMax = 0.0f;
				
				// flag 0 to 2 test the perfect, great and good zones in order, and the first zone
				// containing the fish wins. Reaching flag 3 means bad, so the loop always ends
				// with flag between 0 and 3.
				for(flag = 0; flag < (int)Evaluation.Num; ++flag)
				{
					if(	Singleton<DebugManager>.Instance.DebugParams.IsDebugMode == true &&
						Singleton<DebugManager>.Instance.debugReelParfect == true)
					{
						Evaluation ev = Evaluation.perfect;
						Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( ev.ToString() );
						mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
						break;
					}
					else if(flag == (int)Evaluation.bad)
					{
						Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( "bad" );
						mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
						// 今のBadなので、
						Fish fishBehavior = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
						if( fishBehavior )
						{
							fishBehavior.AddTensionGauge( 100 );
						}
						break;
					}
					else
					{
						if( Singleton<ItemManager>.Instance.FlagCheckNum( (int)Bass3Define.ItemNo.Length ) ){
							widthMin = (float)Bass3Define.ProWidthRange[flag,count];
							widthMax = (float)Bass3Define.ProWidthRange[flag,maxcount];
							heightMin = (float)Bass3Define.ProHeightRange[flag,count];
							heightMax = (float)Bass3Define.ProHeightRange[flag,maxcount];
						}else{
							widthMin = (float)Bass3Define.WidthRange[flag,count];
							widthMax = (float)Bass3Define.WidthRange[flag,maxcount];
							heightMin = (float)Bass3Define.HeightRange[flag,count];
							heightMax = (float)Bass3Define.HeightRange[flag,maxcount];
						}
						
						if( widthMin <= fishPos.x && 
							widthMax >= fishPos.x &&
							heightMin <= fishPos.y && 
							heightMax >= fishPos.y )
						{
							Evaluation ev = (Evaluation)flag;
							Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( ev.ToString() );
							mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
							break;
						}
					}
				}
				
			}
			
			// Example: corrections of 1.0 for stamina, 1.5 for weight and 1.0 for evaluation add 2
			// * 1 * 1.5 * 1 = 3 to the wound distance.
			float windingDistance = ReferenceValue * mStaminaCorrct * mWeightCorrect * mEvaluationCorrct;
			mWindingDistance += windingDistance;
			
			// Only a perfect grade extends the combo; any other grade resets it.
			if( flag == 0 )
				Singleton<PlayerManager>.Instance.AddCombo();
			else
				Singleton<PlayerManager>.Instance.ResetCombo();
			
			// ComboNum minus 1 picks the tier. Example: ComboNum 6 gives 5, which falls in 5 to 9,
			// so the multiplier is 3.5. Values of 0 or below keep 1.0.
			int comboCurrentNum = Singleton<PlayerManager>.Instance.ComboNum - 1;
			float ComboAdjustReelDecreaseValue = 1.0f;
			
			if( comboCurrentNum >= 1 && comboCurrentNum <= 4 )
				ComboAdjustReelDecreaseValue = ComboAdjustTbl[0];
			else if( comboCurrentNum >= 5 && comboCurrentNum <= 9 )
				ComboAdjustReelDecreaseValue = ComboAdjustTbl[1];
			else if( comboCurrentNum >= 10 )
				ComboAdjustReelDecreaseValue = ComboAdjustTbl[2];
				
			// Bad adds tension. Other grades remove PhysicalReel[flag] times the fish's tension
			// rate times the combo multiplier.
			float addTension = Bass3Define.PhysicalReel[flag] * fish.getTensionRate() * ComboAdjustReelDecreaseValue;
			if( flag == 3 )	// Bad
			{
				fish.AddTensionGauge( addTension );
			}
			else
			{
				fish.SubTensionGauge( addTension );
			}
				
			float physical = -(Bass3Define.PhysicalFitnessSub[flag]);
			
			float damage = Singleton<PlayerManager>.Instance.Player.getRodPower();
			// ランク補正
			float rankAdjustValue = Bass3Define.PlayerRankDamageRate[(int)(Singleton<GameManager>.Instance.PlayerData.PlayerRank), (int)fish.SizeType];
			float tutorialAdjustValue = (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial) ? 2 : 1;
			// Life falls by PhysicalFitnessSub[flag] times rod power, a random factor from 0.8 to
			// 1.2, the rank-by-size rate, and 2 during the tutorial. Example: 5 * 10 * 1.0 * 1.0 *
			// 1 takes off 50.
			fish.FishCurrentLife += physical * damage * UnityEngine.Random.Range(0.8f, 1.2f) * rankAdjustValue * tutorialAdjustValue;
		}
		
	}
	

	// タッチ開始位置を取得
	public void TouchDownEvent(tk2dButton source)
	{
		// The press handler. While the debounce is active, presses are ignored. Otherwise the
		// press starts the hold timer and performs one reel action.
		if( mRepeatedFlag )
			return;
		// Starts the hold timer that Update uses to fire TouchingDownEvent repeatedly.
		mIsTouchFlag = true;
		mRepeatedFlag = true;
		
		// タッチイベント開始
		Debug.Log("----ReelTouchEventStart----");
		
		if(!mIsReelInStart)
		{
			mReelInStartDist = mCommonGUI.FishDistance;
			mWindingDistance  = 0;
		}
		
		// チュートリアル管理
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial && Singleton<InGameGUIManager>.Instance.IsReelIn == false )
		{
			Singleton<InGameGUIManager>.Instance.IsReelIn = true;
		}
		
		
		Singleton<PlayerManager>.Instance.Player.ReelIn = true;
		mIsReelInStart = true;
		m_Emission.SetActive(true);
		ReelHandle.SetActive(true);
		
		if( Singleton<FishManager>.Instance.FightFish && Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>() )
		{
			// 魚の重さ補正を加算
			Fish fish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
			int count = 0;
			int maxcount = 1;
			for(int widthcount = 0; widthcount < Bass3Define.WeightTbl.Length; ++widthcount )
			{
				if( (float)Bass3Define.WeightRangeTbl[count] <= fish.Weight && fish.Weight <= Bass3Define.WeightRangeTbl[maxcount] )
				{
					mWeightCorrect = Bass3Define.WeightTbl[widthcount];
					break;
				}
				++count;
				++maxcount;
			}
			
			// 魚の体力補正を加算
			count = 0;
			maxcount = 1;
			float staminaRatio = fish.FishCurrentLife / fish.FishMaxtLife;
			for( int heightcount = 0; heightcount < Bass3Define.StaminaTbl.Length; ++heightcount )
			{
				if( (float)Bass3Define.StaminaRangeTbl[count] <= staminaRatio && staminaRatio <= Bass3Define.StaminaRangeTbl[maxcount] )
				{
					mStaminaCorrct = Bass3Define.StaminaTbl[heightcount];
					break;
				}
				++count;
				++maxcount;
			}
			
			// 評価値計算
			count = 0;
			maxcount = 1;
			
			Vector3 fishPos = Vector3.zero;
			if( Singleton<FishManager>.Instance.FightFish && 
				m_UnderWaterFightCamera.GetComponent<Camera>() )
			{
				fishPos = m_UnderWaterFightCamera.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);			
			}
			
			// 最終形態の判定
			int flag = 0;
			if( Singleton<FishManager>.Instance.IsRampageFlag() )
			{
				if(	Singleton<DebugManager>.Instance.DebugParams.IsDebugMode == true &&
					Singleton<DebugManager>.Instance.debugReelParfect == true)
				{
					Evaluation ev = Evaluation.perfect;
					Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( ev.ToString() );
					mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
				}
				else
				{
					flag = (int)Evaluation.bad;
					Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( "bad" );
					mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
					// 今のBadなので、
					Fish fishBehavior = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
					if( fishBehavior )
					{
						fishBehavior.AddTensionGauge( 100 );
					}
				}
			}
			else
			{
				float widthMin = 0.0f;
				float widthMax = 0.0f;
				float heightMin = 0.0f;
				float heightMax = 0.0f;
			
				for(flag = 0; flag < (int)Evaluation.Num; ++flag)
				{
					if(	Singleton<DebugManager>.Instance.DebugParams.IsDebugMode == true &&
						Singleton<DebugManager>.Instance.debugReelParfect == true)
					{
						Evaluation ev = Evaluation.perfect;
						Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( ev.ToString() );
						mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
						break;
					}
					else if(flag == (int)Evaluation.bad)
					{
						Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( "bad" );
						mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
						// 今のBadなので、
						Fish fishBehavior = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
						if( fishBehavior )
						{
							fishBehavior.AddTensionGauge( 100 );
						}
						break;
					}
					else
					{
						if( Singleton<ItemManager>.Instance.FlagCheckNum( (int)Bass3Define.ItemNo.Length ) ){
							widthMin = (float)Bass3Define.ProWidthRange[flag,count];
							widthMax = (float)Bass3Define.ProWidthRange[flag,maxcount];
							heightMin = (float)Bass3Define.ProHeightRange[flag,count];
							heightMax = (float)Bass3Define.ProHeightRange[flag,maxcount];
						}else{
							widthMin = (float)Bass3Define.WidthRange[flag,count];
							widthMax = (float)Bass3Define.WidthRange[flag,maxcount];
							heightMin = (float)Bass3Define.HeightRange[flag,count];
							heightMax = (float)Bass3Define.HeightRange[flag,maxcount];
						}
						
						if( widthMin <= fishPos.x && 
							widthMax >= fishPos.x &&
							heightMin <= fishPos.y && 
							heightMax >= fishPos.y )
						{
							Evaluation ev = (Evaluation)flag;
							Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw( ev.ToString() );
							mEvaluationCorrct = Bass3Define.EvaluationTbl[flag];
							break;
						}
					}
				}
				
			}

			if( flag == 0 )
				Singleton<PlayerManager>.Instance.AddCombo();
			else
				Singleton<PlayerManager>.Instance.ResetCombo();
			
			int comboCurrentNum = Singleton<PlayerManager>.Instance.ComboNum - 1;
			float ComboAdjustReelDecreaseValue = 1.0f;
			
			if( comboCurrentNum >= 1 && comboCurrentNum <= 4 )
				ComboAdjustReelDecreaseValue = ComboAdjustTbl[0];
			else if( comboCurrentNum >= 5 && comboCurrentNum <= 9 )
				ComboAdjustReelDecreaseValue = ComboAdjustTbl[1];
			else if( comboCurrentNum >= 10 )
				ComboAdjustReelDecreaseValue = ComboAdjustTbl[2];
				
			float windingDistance = (float)(
				(float)ReferenceValue * mStaminaCorrct * mWeightCorrect * mEvaluationCorrct);
			mWindingDistance += (float)windingDistance;
			
			// Tension change on a press is ReelOfHookDecreaseNum[flag] times the combo multiplier.
			// Example: 4 * 3.5 = 14.
			float B_Hook = Bass3Define.ReelOfHookDecreaseNum[flag] * ComboAdjustReelDecreaseValue;
			float addTension = 0f;
			
			if( flag == 3 )		// Bad用
			{
				fish.AddTensionGauge( B_Hook );
			}
			else			// それ以外
			{
				// Non-bad grades scale the reduction by the strong-hook item coefficient before
				// subtracting it.
				addTension = B_Hook * Singleton<ItemManager>.Instance.StrongHookCoefficient;
				fish.SubTensionGauge( addTension );
			}
			
			float physical = -(Bass3Define.PhysicalFitnessSub[flag]);
			
			float damage = Singleton<PlayerManager>.Instance.Player.getRodPower();
			// ランク補正
			float rankAdjustValue = Bass3Define.PlayerRankDamageRate[(int)(Singleton<GameManager>.Instance.PlayerData.PlayerRank), (int)fish.SizeType];
			float tutorialAdjustValue = (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial) ? 2 : 1;
			fish.FishCurrentLife += physical * damage * UnityEngine.Random.Range(0.8f, 1.2f) * rankAdjustValue * tutorialAdjustValue;
		}
	}

	public void RodCollisionSetActive(bool Active)
	{
		// The collider is cached in Start, so a call made before Start does nothing.
		if( mButtonCollider == null )
			return;
		
		mButtonCollider.enabled = Active;
	}

	public bool IsReelInStart{
		get{ return mIsReelInStart; }
	}
	

	//☆WEBGL用スマフォのイベント検知
	public void TouchUpEvent(tk2dButton source)
	{
		// Ends the hold, so no further repeated reel actions fire until the next press.
		mIsTouchFlag = false;
		mIsTouchFlagTime = 0;
	}
	
	
	IEnumerator UpdateChaseTouchPoint()
	{
		
		while(true)
		{
			yield return 0;
		}
	}
	
	
	/// <summary>
	/// The coroutine is started by its name string, so renaming EndTouchAnimationWait breaks this
	/// call without a compile error.
	/// </summary>
	void EndTouch()
	{
		// 少し待機してからモーション開始
		StartCoroutine( "EndTouchAnimationWait" );
	}
	
	IEnumerator EndTouchAnimationWait()
	{
		// After half a second, the player's motion speed is set to 0.
		yield return new WaitForSeconds( 0.5f );
		
		// 終了モーションに変更
		Singleton<PlayerManager>.Instance.Player.SetMotionSpeed( 0 );
	}
}
