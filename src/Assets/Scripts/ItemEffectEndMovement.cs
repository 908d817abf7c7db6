/*
 * Shows a banner once an item effect ends, driven by a state machine that Update steps once per
 * frame. Update first runs the current state, then marks every item whose flag is on
 * (BigFishSearcher excluded) as used. Init picks an item that was marked used and whose flag is
 * now off, loads its text and starts the drop-in animation. After a hold in Wait, the return
 * animation plays. ReturnWait then clears that item's marks and goes back to Init. Only one banner
 * runs at a time: mIsAnimetion and mItemCheckNum lock Init until ReturnWait releases them.
 */
using UnityEngine;

public class ItemEffectEndMovement : MonoBehaviour {
	

	//プレイヤー用.
	public enum StateType
	{
		Init,						//初期化.
		InitStart,
		InitStartWait,
		Wait,
		Return,
		ReturnEnd,
		ReturnWait
	};

	public const int ItemNum = 10;//アイテムの制限数.
	public const int ItemNumTG = 3;//アイテムの制限数TG分.
	public const int ItemNumHSC = 4;//アイテムの制限数池藻.
	public const int ItemNumBBS = 5;//アイテムの制限数バスバトル.
	/// <summary>
	/// Init needs this flag to be true to tell an item that ended from one that was never used.
	/// </summary>
	private bool[] mItemFlagCheckOn;//一回でもアイテムが使用されたか.
	private bool[] mItemFlagCheckOff;//アイテム切れたか.
    /// <summary>
    /// mTime grows by 1 on each Update call, so both wait times are counted in frames, not seconds.
    /// </summary>
    [SerializeField]
    private float mInScreenWaitTime;				//アイテム効果切れ文字が入ってきて止まるまでの時間
    [SerializeField]
    private float mOutScreenWaitTime;				//アイテム効果切れ文字が出ていくまでの時間
	private Vector3 mMove;
    [SerializeField]
    private int mItemCheckNum;//現在見ているアイテムのNum
	
	//プレイヤー用.
    [SerializeField]
	private StateType mState;//状態管理用.
	private float mTime;//経過時間.
	private bool mIsAnimetion;//文字のアニメーション中かどうか.

	//アニメーション用.
	[SerializeField]
	private FallBouncingAnimation mFallBouncingAnimeStart;		// 弾みながら落下するアニメーション　スタート
	[SerializeField]
	private AutoScalePosition mAutoScalePosStart;				// 画面幅に応じてS字移動スケール　スタート
	[SerializeField]
	private FallBouncingAnimation mFallBouncingAnimeReturn;		// 弾みながら落下するアニメーション　リターン
	[SerializeField]
	private AutoScalePosition mAutoScalePosReturn;				// 画面幅に応じてS字移動スケール    リターン
	
	// アイテム説明文.
	[SerializeField]
	private AutoTextSetter m_ItemDescription;

	void Start () {
		mMove = new Vector3(0.0f,0.0f,0.0f);

		mState = StateType.Init;

		for(int i = 0; i < ItemNum; i++)
		{
			mItemFlagCheckOn = new bool[ItemNum];
			mItemFlagCheckOn[i] = false;
			mItemFlagCheckOff = new bool[ItemNum];
			mItemFlagCheckOff[i] = false;
		}

		// -1 means no banner is active. ReturnWait will not go back to Init while this is -1.
		mItemCheckNum = -1;
		mIsAnimetion = false;
	}

	void Update () {
		switch(mState)
		{
		case StateType.Init:
			Init();//初期化
			break;
		case StateType.InitStart:
			StartMove();
			break;
		case StateType.InitStartWait:
			StartMoveEnd ();
			break;
		case StateType.Wait:
			Wait();//動きを止める.
			break;
		case StateType.Return:
			Return();//文字を戻す.
			break;
		case StateType.ReturnEnd:
			ReturnEnd();//画面戻し終わり.
			break;
		case StateType.ReturnWait:
			ReturnWait();//待機.
			break;
		}

		Singleton<DebugManager>.Instance.DebugLog("mState "+(int)mState);

		// This runs after the state step, so an item that turns on in this frame only becomes
		// visible to Init from the next frame.
		for( int i = 0; i < ItemNum; i++ )
		{
			if( ItemManager.Instance.FlagCheck(Bass3Define.ItemFlags[i])
			   && i != (int)ItemManager.ItemName.BigFishSearcher
			   && mItemFlagCheckOn[i] == false )
			{
				mItemFlagCheckOn[i] = true;// もう一回効果切れ文字が出てこないように
			}
		}
	}

	/// <summary>
	/// Scans items from the lowest index and takes the first one that has just ended. The early
	/// return and mIsAnimetion mean one item is handled per cycle. The text file name uses a
	/// two-digit index, e.g. 3 gives item_effect_end_03.
	/// </summary>
	private void Init()
	{
		for( int i = 0; i < ItemNum; i++ )
		{
			if( ItemManager.Instance.FlagCheck(Bass3Define.ItemFlags[i])==false
				&& mItemFlagCheckOn[i] == true 
				&& mIsAnimetion == false )
			{// アイテムが落ちたら&アニメーションが動いてなければ
                mItemFlagCheckOn[i] = false;
				mItemFlagCheckOff[i] = true;// 文字出力用
                
                // アイテム効果切れ説明をセット
                m_ItemDescription.setTextFileName("common/item_effect_end_" + i.ToString("D2"), 0);
                
                mState = StateType.InitStart;

				mItemCheckNum = i;// 文字を勝手に変更されないように
                
                mIsAnimetion = true;// アニメーション中

                return;
			}
		}
	}

	/// <summary>
	/// Calls StartAnimation with the start scale on each Update while the state is InitStart. This
	/// method does not change the state itself.
	/// </summary>
	private void StartMove()
	{
		// アニメーション通常
		mFallBouncingAnimeStart.  StartAnimation( mAutoScalePosStart.Scale );
	}

	/// <summary>
	/// Resets the frame counter and the return animation's local Y so the hold and return phases
	/// start from zero.
	/// </summary>
	private void StartMoveEnd()
	{
		mTime = 0.0f;
        mState = StateType.Wait;
		mFallBouncingAnimeReturn.transform.SetLocalPositionY( 0.0f );
	}

	/// <summary>
	/// Example: with mInScreenWaitTime = 60, mTime reaches 61 on the 61st call, and the state moves
	/// to Return.
	/// </summary>
	private void Wait()
	{
		mTime += 1f;
		
		if( mTime > mInScreenWaitTime )
		{
			mTime = 0.0f;
			
			mState = StateType.Return;
		}
	}

	private void Return()
	{
        // 画面戻し
        mFallBouncingAnimeReturn.StartAnimation(mAutoScalePosReturn.Scale);
	}

	private void ReturnEnd()
	{
		// アニメーションが終わったら
		if( mState == StateType.Return)
		{
			mTime = 0.0f;

			mState = StateType.ReturnWait;
			// Adds the child's Y offset to this object before zeroing the child, so the text keeps
			// the place where the animation left it.
			transform.AddLocalPositionY( mFallBouncingAnimeReturn.transform.localPosition.y );
			mFallBouncingAnimeReturn.transform.SetLocalPositionY( 0.0f );
		}
	}
	/// <summary>
	/// Holds for mOutScreenWaitTime frames, then clears the marks for the shown item and unlocks
	/// Init for the next ended item.
	/// </summary>
	private void ReturnWait()
	{
		mTime += 1f;
		if( mTime > mOutScreenWaitTime && mItemCheckNum != -1 )
		{
			mTime = 0.0f;

            mState = StateType.Init;

            // 文字を消す
            mItemFlagCheckOn[mItemCheckNum] = false;
			mItemFlagCheckOff[mItemCheckNum] = false;

			mIsAnimetion = false;

			mItemCheckNum = -1;
		}
	}
}
