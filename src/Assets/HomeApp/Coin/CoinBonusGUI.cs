/*
 * Runs a pick-a-card coin bonus in which each coin icon flips to a fish icon and the fish icons
 * are shuffled among their starting positions over several animated rounds. StartShuffle starts
 * the first round. Each icon's FallBouncingAnimation is given this object and a method name,
 * SecondStartShuffle or EndShuffle, and those methods act only once the number of calls reaches
 * the icon count. After the final round the fish colliders are enabled, and the first fish the
 * player presses is flipped back to a coin and its coin amount is credited. OnEnable puts the
 * icons back at their recorded starting positions so the window can be opened again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBonusGUI : MonoBehaviour
{
	//-------------------------------------------------
	//CoinBonusIcon(Struct)
	//-------------------------------------------------
	[System.Serializable]
	struct CoinBonusIcon
	{
		/// <summary>
		/// Inspector fields for one card: a coin side and a fish side under separate parents, the
		/// fish collider the player presses, and the coin amount this card pays.
		/// </summary>
		[SerializeField, Header("コインのアイコン画像")]
		private tk2dSprite m_CoinIcon;			//コインのアイコン
		[SerializeField, Header("Iconの親")]
		private GameObject m_CoinIconParent;	//コインのアイコンの親
		[SerializeField, Header("魚のIconの親")]
		private GameObject m_FishIconParent;	//魚のアイコンの親
		[SerializeField, Header("魚アイコンのコリジョン")]
		private BoxCollider mFishIconCollider;	//魚アイコンのコリジョン
		[SerializeField, Header("コインの数")]
		private int m_CoinNum;

		/// <summary>
		/// Filled in Start from the FallBouncingAnimation on the fish collider's object; it is not
		/// serialized.
		/// </summary>
		private FallBouncingAnimation	mAnimation;				//アニメーション

		private bool isEndFirstShuffle;

		private bool isSecondShuffle;

		public bool IsEndFirstShuffle
		{
			get { return isEndFirstShuffle; }
			set { isEndFirstShuffle = value; }
		}

		public bool IsEndSecondShuffle
		{
			get { return isSecondShuffle; }
			set { isSecondShuffle = value; }
		}

		public FallBouncingAnimation Animation
		{
			get { return mAnimation; }
			set { mAnimation = value; }
		}
		public BoxCollider FishIconCollider
		{
			get { return mFishIconCollider; }
		}
		//魚
		public Vector3 FishIconParentPos {
			get { return m_FishIconParent.transform.position; }
			set { m_FishIconParent.transform.position = value; }
		}

		//コイン
		public Vector3 CoinIconParentPos {
			get { return m_CoinIconParent.transform.position; }
			set { m_CoinIconParent.transform.position = value; }
		}
		//コインの表示非表示
		public void CoinIconSetActive(bool Active)
		{
			m_CoinIconParent.SetActive(Active);
		}
		//魚の表示非表示
		public void FishIconSetActive(bool Active)
		{
			m_FishIconParent.SetActive(Active);
		}
		//コインと魚を裏返す
		public void ChangeIcon()
		{
			// Both parents are set from the coin side's current state, so after the call the coin
			// and fish parents are always in opposite active states.
			bool Active = m_CoinIconParent.activeInHierarchy;
			m_CoinIconParent.SetActive(!Active);
			m_FishIconParent.SetActive(Active);
		}
		//座標を同じに
		public void SyncFishWithCoinPos()
		{
			// Moves the coin parent onto the fish parent's current position, which after shuffling
			// may differ from where the coin started.
			m_CoinIconParent.transform.position = m_FishIconParent.transform.position;
		}

		public int GetCoinNum()
		{
			return m_CoinNum;
		}
	}

	//-------------------------------------------------
	//ローカル変数
	//-------------------------------------------------
	[SerializeField,Header("コインのアイコン")]
	private CoinBonusIcon[]	m_CoinBonusIcon;				//コインのアイコン一覧
	[SerializeField,Header("動画を見るボタン")]
	private GameObject		m_MoveLookButton;				//動画を見るボタン
	[SerializeField, Header("抜けるボタン")]
	private GameObject		m_CancelButton;					//抜けるボタン
	[SerializeField, Header("終了ボタン")]
	private GameObject		m_EndButton;					//終了ボタン
	[SerializeField, Header("開始テキスト")]
	private GameObject m_StartText;
	[SerializeField, Header("終了テキスト")]
	private GameObject m_EndText;
	[SerializeField, Header("シャッフルの回数")]
	private int m_MaxShuffleNum;

	private Vector3[]				mOriginPos;				//初期位置	
	private bool isShuffleStart;							//シャッフルを始めたか
	private bool isShuffleEnd;								//シャッフルを終了したか

	private int mShuffleCount = 0;
	private int mEndShuffleCount = 0;

	//-------------------------------------------------
	//MonoBehaviourパブリック関数
	//-------------------------------------------------
	void OnEnable()
	{
		// m_CoinBonusIcon is an array of structs, so the loops below write through the array index
		// and change the stored elements; copying an element into a local first would change only
		// the copy.
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_EndButton.SetActive(false);
		m_StartText.SetActive(true);
		m_EndText.SetActive(false);
		isShuffleStart = isShuffleEnd = false;

		// mOriginPos is recorded on the first StartShuffle, so on the first enable there is
		// nothing to restore yet.
		if (mOriginPos == null) return;

		for (int i = 0; i < m_CoinBonusIcon.Length; i++)
		{
			m_CoinBonusIcon[i].FishIconParentPos = mOriginPos[i];
			m_CoinBonusIcon[i].CoinIconParentPos = mOriginPos[i];

			m_CoinBonusIcon[i].FishIconSetActive(false);
			m_CoinBonusIcon[i].CoinIconSetActive(true);
		}
	}

	void Start()
	{
		for (int i = 0; i < m_CoinBonusIcon.Length; i++)
		{
			// Every fish button reports to PressCoinIcon, which finds the card by comparing the
			// pressed object with each card's collider object.
			m_CoinBonusIcon[i].FishIconCollider.GetComponent<tk2dButton>().ButtonPressedEvent += PressCoinIcon;
			m_CoinBonusIcon[i].Animation = m_CoinBonusIcon[i].FishIconCollider.GetComponent<FallBouncingAnimation>();
		}
	}

	void Update ()
	{
		//タッチすることが出来る時
		if (!isShuffleStart)
		{
			// The cancel and video buttons are shown only before a shuffle starts, and the video
			// button appears only while the reward ad reports it is loaded.
			m_CancelButton.SetActive(true);
			m_MoveLookButton.SetActive(AdmobRewardManager.Instance.IsLode);
		}
		//タッチすることが出来ない時
		else
		{
			m_CancelButton.SetActive(false);
			m_MoveLookButton.SetActive(false);
		}

		if (isShuffleEnd)
		{
			m_EndButton.SetActive(true);
		}
	}

	//-------------------------------------------------
	//シャッフル
	//-------------------------------------------------
	public void StartShuffle()
	{
		m_StartText.SetActive(false);
		isShuffleStart = true;
		// Starting positions are taken from the coin parents once, before any icon has moved, and
		// are reused by every later round and by OnEnable.
		if (mOriginPos == null)
		{
			mOriginPos = new Vector3[m_CoinBonusIcon.Length];

			for (int i = 0; i < m_CoinBonusIcon.Length; i++)
			{
				mOriginPos[i] = m_CoinBonusIcon[i].CoinIconParentPos;
			}
		}

		// Each card i is sent to mOriginPos[randomNum[i]], so MultipleRandom must return at least
		// as many values as there are cards, each in 0 to Length-1.
		int[] randomNum = Utility.MultipleRandom(m_CoinBonusIcon.Length, 0, m_CoinBonusIcon.Length);
		mEndShuffleCount = 0;

		for (int i = 0; i < m_CoinBonusIcon.Length; i++)
		{
			// Cards start with the coin shown, so this flips every card to its fish side, and the
			// fish stays unpressable until EndShuffle.
			m_CoinBonusIcon[i].ChangeIcon();
			m_CoinBonusIcon[i].FishIconCollider.enabled = false;
			m_CoinBonusIcon[i].IsEndFirstShuffle = false;
			m_CoinBonusIcon[i].Animation.SetTargetPos(mOriginPos[randomNum[i]]);
			// Example with m_MaxShuffleNum 3: rounds start with mShuffleCount 0, 1 and 2, and only
			// the third satisfies 2 >= 2, so there are three rounds before EndShuffle. A value of
			// 1 or less makes this first round the last.
			m_CoinBonusIcon[i].Animation.MethodName = (mShuffleCount >= m_MaxShuffleNum - 1) ? "EndShuffle" : "SecondStartShuffle";
			m_CoinBonusIcon[i].Animation.TargetObject = this.gameObject;
			m_CoinBonusIcon[i].Animation.StartAnimation();
		}

		mShuffleCount++;
	}

	public void SecondStartShuffle()
	{
		// Counts one call per finished card; the next round starts only on the call that matches
		// the card count, so every card has landed before any card moves again.
		mEndShuffleCount++;
		if (mEndShuffleCount == m_CoinBonusIcon.Length)
		{
			int[] randomNum = Utility.MultipleRandom(m_CoinBonusIcon.Length, 0, m_CoinBonusIcon.Length);

			for (int i = 0; i < m_CoinBonusIcon.Length; i++)
			{
				m_CoinBonusIcon[i].IsEndSecondShuffle = false;
				m_CoinBonusIcon[i].Animation.SetTargetPos(mOriginPos[randomNum[i]]);
				m_CoinBonusIcon[i].Animation.MethodName = (mShuffleCount >= m_MaxShuffleNum - 1) ? "EndShuffle" : "SecondStartShuffle";
				m_CoinBonusIcon[i].Animation.TargetObject = this.gameObject;
				m_CoinBonusIcon[i].Animation.StartAnimation();
			}

			mShuffleCount++;
			mEndShuffleCount = 0;
		}
	}

	public void EndShuffle()
	{
		// The same per-card counting as SecondStartShuffle; the last call unlocks the fish and
		// resets both counters so a later StartShuffle begins again from round zero.
		mEndShuffleCount++;
		if (mEndShuffleCount == m_CoinBonusIcon.Length)
		{
			int[] randomNum = Utility.MultipleRandom(m_CoinBonusIcon.Length, 0, m_CoinBonusIcon.Length);

			for (int i = 0; i < m_CoinBonusIcon.Length; i++)
			{
				m_CoinBonusIcon[i].FishIconCollider.enabled = true;
			}

			mEndShuffleCount = 0;
			mShuffleCount = 0;

			m_EndText.SetActive(true);
		}
	}
	//-------------------------------------------------
	//ボタンのイベント
	//-------------------------------------------------
	//動画を見る
	void StartMove()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");

        if (AdmobRewardManager.Instance.IsLode)
        {
            AdmobRewardManager.Instance.Show();
        }
    }

	//閉じるボタン
	void Close()
	{
		// The sound depends on isShuffleEnd, and in either case the window is then hidden.
		if (isShuffleEnd)
		{
			Singleton<SoundManager>.Instance.PlaySE("seButton");
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
		gameObject.SetActive(false);
	}

	//-------------------------------------------------
	//魚のアイコンを押した時の処理
	//-------------------------------------------------
	void PressCoinIcon(tk2dButton source)
	{
		//押したら全然押せないようにする
		for (int i = 0; i < m_CoinBonusIcon.Length; i++)
		{
			// Every fish is disabled first, so only one card can be picked per shuffle.
			m_CoinBonusIcon[i].FishIconCollider.enabled = false;
		}

		for (int i = 0; i < m_CoinBonusIcon.Length; i++)
		{
			if(source.gameObject == m_CoinBonusIcon[i].FishIconCollider.gameObject)
			{
				m_EndButton.SetActive(true);
				// Puts the coin where the chosen fish landed and flips the card so that its coin
				// amount is revealed in place.
				m_CoinBonusIcon[i].SyncFishWithCoinPos();
				m_CoinBonusIcon[i].ChangeIcon();
				// The card's coin amount is added to the player's money and saved at once, before
				// the window is closed.
				Singleton<GameManager>.Instance.AddPlayerMoney(m_CoinBonusIcon[i].GetCoinNum());
				Singleton<GameManager>.Instance.Save();
				GoogleAnalyticsV3.instance.LogEvent("CoinPresents", m_CoinBonusIcon[i].GetCoinNum().ToString() + Bass3Define.BuyCoinText_En_01, "Label", 0);
				break;
			} 
		}
	}
}
