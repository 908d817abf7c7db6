/*
 * Drives the line-tension gauge from FishManager's tension value every LateUpdate. It shrinks the
 * black bar, slides the hook across the gauge and picks a shake animation by tension band. Start
 * records the hook's resting position, which fixes its travel from then on. OnEnable arms a
 * one-time reset of the hook sprite's local Y.
 */
using UnityEngine;

public class TensionGauge : MonoBehaviour {
	
	//振動アニメーションの名前
	private string[]		MotionName = {"NoMotion","Yure00","Yure01"};
	public	enum	MotionIndex{

		NoMotion 	= 0,	//振動しない
		Yure00,				//赤
		Yure01,				//橙
		Num,				
	};
	
	[SerializeField]
	private tk2dSprite	m_BlackBar;

	[SerializeField]
	private GameObject	m_HookAnimation;		//フック部分のアニメーションあり
	
	[SerializeField]
	private GameObject	m_HookSprite;			//フック部分の切り替わるスプライトあり

	private Vector3	mInitHookPos;				//フックの位置	

	private float	mMoveWidth;					//移動距離

	private int		mMotionIndex;				//モーション情報

	private bool 	mHookSpriteInitPosFlag;		//スプライトのポジション設定をマイフレームしていたときに失敗したので
	// Use this for initialization
	void Start ()
	{
		mInitHookPos = m_HookAnimation.transform.position;

		// Travel is twice the starting x, negated, so the hook ends mirrored about x = 0. Starting
		// at −3, it reaches 0 at tension 0.5 and 3 at tension 1.
		mMoveWidth	= mInitHookPos.x * -2.0f;
	}
	
	void OnEnable()
	{
		mHookSpriteInitPosFlag = true;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{

		//デバッグ中にデバッグの停止機能がオンになっているときは
		//テンションが更新されない
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.debugHookGaugeStop == true)
		{
			// Returning early freezes the bar, hook and animation in their last state.
			return;
		}

		//テンションの値を取得
		float tensionValue = Singleton<FishManager>.Instance.getTensionGaugeValue() / 1000.0f;
		
		//ゲージのスケール
		float scaleX = 1.0f - tensionValue;
		
		//１に近くなるほど黒いバーが伸びていく
		m_BlackBar.transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);
		
		//フックの位置
		m_HookAnimation.transform.position = mInitHookPos + new Vector3(mMoveWidth, 0.0f, 0.0f) * tensionValue;
	
		
		// The hook sprite's local position is multiplied by h on each LateUpdate, and the reset
		// below zeroes its Y once after each enable.
		float w	= Screen.width/Bass3Define.OriginalWidth;
		float h = Screen.height/Bass3Define.OriginalHeight;
	
		//テンションゲージのフックだけは上下の座標がピクセル指定しているので、そのままで
		//調整してもこちらはうまくいかない
		m_HookSprite.transform.localPosition *= h;
		
		// The flag is set by OnEnable, so the Y reset runs only on the first frame after each
		// enable.
		if(mHookSpriteInitPosFlag == true)
		{
			mHookSpriteInitPosFlag = false;
			
			m_HookSprite.transform.SetLocalPositionY(0);
		}
	
		//テンションの値でモーションを変化させる
		if(tensionValue < 0.33f)
		{
			//緑
			changeMotion((int)MotionIndex.NoMotion);

		}else if(0.33f <= tensionValue && tensionValue <= 0.66f)
		{
			//赤
			changeMotion((int)MotionIndex.Yure00);

		}else{

			//橙
			changeMotion((int)MotionIndex.Yure01);
		}
	}
	
	/// <summary>
	/// Clears every motion bool before setting the chosen one, so at most one is true. A raw
	/// tension of 500 gives 0.5 and sets only Yure00; values below 0.33 set NoMotion, and values
	/// above 0.66 set Yure01.
	/// </summary>
	void changeMotion(int motionIndex)
	{
		for(int i = 0; i < MotionName.Length; i++)
		{
			// If the hook sprite has no Animator, nothing is set.
			if(m_HookSprite.GetComponent<Animator>() )
			{
				m_HookSprite.GetComponent<Animator>().SetBool(MotionName[i], false);
			}
		}
		
		if(m_HookSprite.GetComponent<Animator>() )
		{
			m_HookSprite.GetComponent<Animator>().SetBool(MotionName[motionIndex], true);
		}
	}
}
