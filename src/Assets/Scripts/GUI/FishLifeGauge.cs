/*
 * Drives the hooked fish's life gauge each frame from the fight fish's current and maximum life in
 * FishManager. The life ratio scales the bar and selects a green, yellow or red band. While
 * FishManager reports a rampage, the frame pulses, the don't-reel sprite shows, the fish icon
 * cycles through four frames, and the bar and icon turn red. Leaving the rampage resets all of
 * these.
 */
using UnityEngine;

// 魚のライフゲージ
public class FishLifeGauge : MonoBehaviour {
	public enum ColorBarState{
		Green = 0,
		Yellow,
		Red,
	}

	/// <summary>
	/// A ratio above 0.5 is green, above 0.25 up to 0.5 is yellow, and 0.25 or below is red; for
	/// example, 30 of 100 life gives 0.3, which is yellow.
	/// </summary>
	private const float GreenRate = 0.5f;
	private const float YellowRate = 0.25f;

	[SerializeField]
	private tk2dSprite m_FishLifeGaugeBar = null;
	[SerializeField]
	private tk2dSprite m_FishLifeGaugeFrame = null;
	[SerializeField]
	private tk2dSprite m_FishLifeGaugeFishIcon = null;
	[SerializeField]
	private tk2dSprite m_DontReel = null;
	[SerializeField]
	private float mColorChange = 0.0f;

	/// <summary>
	/// Indexed by ColorBarState, so its order must match the enum.
	/// </summary>
	private Color[] ColorTable = new Color[]{Color.green,Color.yellow,Color.red};
	ColorBarState mColorBarState;
	ColorBarState mPrevColorBarState;

	Color mCurrentColor;
	Color mTargetColor;
	float mColorTimer;
	bool mIsRampage;//暴れてるかどうか
	float alpha;
	int mAnimeTextureIndex;
	float mFrameTime;
	int mLoopNum;
	const int mMaxAnimeTextureIndex = 4;

	Color mLifeColor;

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Each enable starts in the green band with no pending blend.
	/// </summary>
	void OnEnable(){
		m_FishLifeGaugeBar.color = Color.green;
		mCurrentColor = Color.green;
		mTargetColor = Color.green;
		mColorBarState = ColorBarState.Green;
		mPrevColorBarState = ColorBarState.Green;
	}
	
	// Update is called once per frame
	void Update () {
		float rate = Singleton<FishManager>.Instance.getFightFishCurrentLife() / Singleton<FishManager>.Instance.getFightFishMaxLife();
		m_FishLifeGaugeBar.transform.localScale = new Vector3(rate,1.0f,1.0f);

		bool flag = false;
		if( rate > GreenRate ){
			if( mColorBarState != ColorBarState.Green ){
				mPrevColorBarState = mColorBarState;
				mColorBarState = ColorBarState.Green;
				flag = true;
			}
		}else if(rate <= GreenRate &&  rate > YellowRate){
			if( mColorBarState != ColorBarState.Yellow){
				mPrevColorBarState = mColorBarState;
				mColorBarState = ColorBarState.Yellow;
				flag = true;
			}
		}else{
			if( mColorBarState != ColorBarState.Red){
				mPrevColorBarState = mColorBarState;
				mColorBarState = ColorBarState.Red;
				flag = true;
			}
		}
		
		if( rate <= 0.01f ){
			rate = 0.01f;
		}

		// On a band change, the blend restarts from the old band's color toward the new one.
		if( flag == true ){
			mCurrentColor = ColorTable[(int)mPrevColorBarState];
			mTargetColor = ColorTable[(int)mColorBarState];
			mColorTimer = 0.0f;
		}

		m_FishLifeGaugeBar.color = Color.Lerp(mCurrentColor,mTargetColor,mColorTimer);

		// The timer keeps growing past 1, and Color.Lerp clamps it, so the blend holds the target
		// color.
		mColorTimer += Time.deltaTime * Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().ColorChangeSpeed;



		// 暴れ処理中はゲージの枠の色とかを変更
		if(Singleton<FishManager>.Instance.IsRampageFlag()){
			// alpha grows by mColorChange each frame, so green and blue follow a sine wave and the
			// frame swings toward red and back.
			alpha += mColorChange;
			Color flameColor = m_FishLifeGaugeFrame.color;
			if(Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().IsColorAnimation){
				flameColor.g = Mathf.Sin(alpha);
				flameColor.b = Mathf.Sin(alpha);
			}else{
				flameColor.g = 1.0f;
				flameColor.b = 1.0f;
			}
			m_FishLifeGaugeFrame.color = flameColor;
			
			m_DontReel.gameObject.SetActive(true);

			mFrameTime += Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().IconChangeTime * Time.deltaTime;
			// Once enough scaled time builds up, the icon steps to its next frame; indexes run
			// from 0 to 3, so the step after 3 wraps to 0.
			if(mFrameTime >= Singleton<GameManager>.Instance.FishLifeGaugeTbl.getFishLifeGaugeTbl().IconChangeWaitTime)
			{
				mAnimeTextureIndex++;
				if(mAnimeTextureIndex == mMaxAnimeTextureIndex)
				{
					mAnimeTextureIndex = 0;
				}
				mFrameTime = 0.0f;

				m_FishLifeGaugeFishIcon.SetSprite("g_fish_hp_gage_icon"+ mAnimeTextureIndex.ToString("D2"));

				mLoopNum++;

			}

			flameColor = m_FishLifeGaugeFishIcon.color;
			flameColor.r = 1.0f;
			flameColor.g = 0.0f;
			flameColor.b = 0.0f;
			flameColor.a = 1.0f;
			m_FishLifeGaugeFishIcon.color = flameColor;
			m_FishLifeGaugeBar.color = flameColor;


		}else{
			mIsRampage = false;
			alpha = 0.0f;
			Color flameColor = m_FishLifeGaugeFrame.color;
			flameColor.r = 1.0f;
			flameColor.g = 1.0f;
			flameColor.b = 1.0f;
			flameColor.a = 1.0f;
			m_FishLifeGaugeFrame.color = flameColor;
			
			m_DontReel.gameObject.SetActive(false);

			mAnimeTextureIndex = 0;
			mFrameTime =0.0f;
			mLoopNum = 0;

			m_FishLifeGaugeFishIcon.SetSprite("g_fish_hp_gage_icon00");
			flameColor = m_FishLifeGaugeFishIcon.color;
			flameColor.r = 1.0f;
			flameColor.g = 1.0f;
			flameColor.b = 1.0f;
			flameColor.a = 1.0f;
			m_FishLifeGaugeFishIcon.color = flameColor;
			// Outside a rampage, the bar takes the plain color of the current band.
			m_FishLifeGaugeBar.color = ColorTable[(int)mColorBarState];
		}


	
	}
}
