/*
 * Plays the intro cut for missions, free fishing or tournaments. startDirection shows the cut
 * object for the type, starts the DirectionWait animation and sets a language-specific title
 * sprite. endDirection hides the cut and turns on the matching description object in
 * GameGUIManager, but returns early while a tournament's server sync is still running. LateUpdate
 * rescales the cut each frame through AutoScalePosition, and isDirectionAnime reports whether the
 * current animation has not yet played through.
 */
using UnityEngine;

/// <summary>
/// 演出カット管理スクリプト
/// </summary>
public class DirectionGUI : MonoBehaviour {
    [SerializeField]
    Animator m_DirectionAnime;
    [SerializeField]
    GameObject[]    m_DirectionGameObject;
    [SerializeField]
    private OwnCompanyAdsCirculation m_OwnCompanyAdsCirculation;
    [SerializeField]
    tk2dSprite m_ModeSprite;
    AutoScalePosition m_ScalePosition;

    private static readonly string[] NameSpriteName = new string[] {
		"pagetitile_missions",
		"pagetitile_free",
		"pagetitile_tournaments",
	};

    //演出の種類
    public enum DirectionType{
        /// <summary>
        /// Type values index m_DirectionGameObject, NameSpriteName and the description objects, so
        /// only Mission..Tournament (0..2) are valid indexes.
        /// </summary>
        None = -1,         //演出なし
        Mission = 0,        //ミッション
        FreeFish = 1,     //フリータイム
        Tournament = 2,     //トーナメント
        Num,
    }

    bool m_AnimeEndFlag;
    /// <summary>
    /// None while no cut is shown; endDirection and Update reset it.
    /// </summary>
    DirectionType m_NowDirectionNo = DirectionType.None;

    /// <summary>
    /// 演出開始関数
    /// </summary>
    public void startDirection( DirectionType type = DirectionType.None)
    {
        gameObject.SetActive(true);
        m_DirectionGameObject[(int)type].SetActive(true);
        m_DirectionAnime.Play("DirectionWait");
        m_NowDirectionNo = type;
        var lan = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "_jp" : "_en";
        m_ModeSprite.SetSprite(NameSpriteName[(int)type] + lan);
    }

    /// <summary>
    /// 演出終了 
    /// </summary>
    public void endDirection()
    {
        // A tournament cut stays open while the sync count is nonzero, so the caller has to call
        // again later.
        if ( Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() != 0 && m_NowDirectionNo == DirectionType.Tournament)
            return;

        m_AnimeEndFlag = true;
        gameObject.SetActive(false);

        //演出終了のGUI表示開始
        m_DirectionGameObject[(int)m_NowDirectionNo].SetActive(false);
        Singleton<GameGUIManager>.Instance.DescriptionInObject[(int)m_NowDirectionNo].SetActive(true);
        m_NowDirectionNo = DirectionType.None;
        m_AnimeEndFlag = false;
    }

	// Use this for initialization
	void Start () {
        m_ScalePosition = GetComponent<AutoScalePosition>();
    }
	
	// Update is called once per frame
	void Update () {
        if (m_AnimeEndFlag)
        {
            // normalizedTime reaches 1 when layer 0's current state finishes its first pass.
            if (m_DirectionAnime.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                gameObject.SetActive(false);

                m_DirectionGameObject[(int)m_NowDirectionNo].SetActive(false);
                m_NowDirectionNo = DirectionType.None;
                m_AnimeEndFlag = false;
            }
        }
	}

    void LateUpdate() {
        if (m_ScalePosition)
            m_ScalePosition.Scaling(true);

    }

    public bool isDirectionAnime()
    {
        // Returns true while normalizedTime is below 1, and false once the state has played
        // through.
        bool IsEnd = true;
        if (m_DirectionAnime.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            IsEnd = false;
        }

        return IsEnd;
    }
}
