/*
 * Runs the pre-game demo. Awake decides how many NPC boats to show: the mission's NPC count,
 * forced to 2 in tournaments and 0 in free fishing. Start fades in, sets up the stage and sky for
 * the course, positions the demo rig and plays the clip for that count. DemoEnd is a one-way latch
 * that other scripts set to leave the demo: its first set loads the game scene, while
 * DemoEnd_Single sets the same flag without loading.
 */
using UnityEngine;

public class DemoManager : Singleton<DemoManager> {

    int m_NpcCount;
    GameManager.CourseType m_CourseType;
    [SerializeField]
    Animator m_DemoAnime;
    [SerializeField]
    DemoAnimeParent m_DemoAnimeParent;

    bool m_DemoEnd;

	// Use this for initialization
	void Awake () {
        MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
        // A missing or empty NPC list counts as 0 NPCs.
        if (missionInfo.npcDataNum != null && missionInfo.npcDataNum.Length > 0)
        {
            m_NpcCount = missionInfo.npcDataNum.Length;
        }
        else
        {
            m_NpcCount = 0;
        }
        // These status checks come after the mission count, so they override it.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            m_NpcCount = 2;
        }
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing )
		{
			m_NpcCount=0;
		}
	}
	
	// Use this for initialization
	void Start () {
        Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "callGameStartFadeInComp");
        Singleton<SoundManager>.Instance.FadeBGM(SoundManager.BGMType.Primary, 0.1f);

        // 演出を見せるフィールド設定
        m_CourseType = Singleton<GameManager>.Instance.getCourseType();
		Singleton<StageParent>.Instance.StageChange(m_CourseType);
		Singleton<StageParent>.Instance.SkyChange();
		//コース移動&ボート数設定
        m_DemoAnimeParent.updateParentPosition((int)m_CourseType, m_NpcCount);
        // Only counts 0, 1 and 2 have a clip; any other count starts no clip.
        if (m_NpcCount == 0)
        {
            m_DemoAnime.Play("Demo_NpcNum_00");
        }
        else if (m_NpcCount == 1)
        {
            m_DemoAnime.Play("Demo_NpcNum_01");
        }
        else if (m_NpcCount == 2)
        {
            m_DemoAnime.Play("Demo_NpcNum_02");
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void callGameStartFadeInComp()
    {

    }

    public bool DemoEnd
    {
        get 
        { 
            return m_DemoEnd;
        }
        set 
        {
            // The first set, of either value, stores it and loads the game scene; once the flag is
            // true, later sets do nothing, so the load runs at most once.
            if (m_DemoEnd == false)
            {
				m_DemoEnd = value;

                Singleton<GameManager>.Instance.LoadGameScene();
            }
        }
    }

	public bool DemoEnd_Single
	{
		get 
		{ 
			return m_DemoEnd;
		}
		set 
		{
			// Shares m_DemoEnd with DemoEnd, so once this is set, DemoEnd no longer loads the game
			// scene.
			if (m_DemoEnd == false)
			{
				m_DemoEnd = value;
			}
		}
	}

    private float getAnimationFlame(Animator animator, string clipname)
    {
        // Returns the length in seconds of the first clip with that exact name, or 0 when the
        // animator or the clip is missing.
        if (animator != null)
        {
            RuntimeAnimatorController ac = animator.runtimeAnimatorController;
            AnimationClip clip = System.Array.Find(ac.animationClips, (AnimationClip AnimationClip) => AnimationClip.name.Equals(clipname));
            if (clip != null)
            {
                return clip.length;
            }
        }
        return 0.0f;
    }

    public int NpcCount
    {
        get
        {
            return m_NpcCount;
        }
        set
        {
            m_NpcCount = value;
        }
    }
}
