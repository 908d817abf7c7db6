/*
 * Handles animation-event callbacks on fish and lure models. Most callbacks spawn a splash, spray,
 * flash or bubble effect through EffectManager, attached to the fish root, the lure root or one of
 * two bones. Some also play a sound, trigger vibration or add appeal points. Most callbacks first
 * check that their serialized reference is set, so one component can serve models that have only
 * some of these objects. The Fish looked up in Awake lets the splash callbacks skip vibration once
 * the fish reaches RUN_AWAY or a later fight status.
 */
using UnityEngine;

public class AnimationKeyFrameEffect : MonoBehaviour {

    [SerializeField]
    GameObject m_FishRoot;

    [SerializeField]
    GameObject m_LureRoot;

    [SerializeField]
    GameObject m_Bone00;

    [SerializeField]
    GameObject m_Bone01;

    /// <summary>
    /// Fish component of the parent, set only when m_FishRoot is assigned; the splash callbacks
    /// dereference it whenever a fight is active.
    /// </summary>
    Fish mFish;

    void Awake()
    {
        if (m_FishRoot)
        {
            // Read from the parent transform, so this component must sit on a direct child of the
            // Fish object.
            mFish = transform.parent.GetComponent<Fish>();
        }
    }
    //大ジャンプの←して着水のエフェクト
    void callEffectSplash00()
    {
        if (m_FishRoot)
        {
            Vector3 effectPos = m_FishRoot.transform.position;
            // Zeroing y puts the splash on the y = 0 plane, straight above or below the fish root,
            // whatever the fish's height.
            effectPos.y = 0;
            Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Splash00, effectPos);
            // Vibration needs an active fight and a status that orders before RUN_AWAY; the
            // comparison depends on the enum's declaration order.
            if (Singleton<FishManager>.Instance.IsFighting && mFish.NowFightStatus() < Fish.BattleStatus.RUN_AWAY)
            {
                Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_JumpFirst);
            }
            Singleton<SoundManager>.Instance.PlaySE("seFishsplash");
        }
    }
    //大ジャンプの飛び出るときの着水エフェクト
    void callEffectSplash01()
    {
        if (m_FishRoot)
        {
            Vector3 effectPos = m_FishRoot.transform.position;
            effectPos.y = 0;
            Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Splash01, effectPos);
            if (Singleton<FishManager>.Instance.IsFighting && mFish.NowFightStatus() < Fish.BattleStatus.RUN_AWAY)
            {
                // The vibration is delayed by the configured wait time; Invoke calls
                // WaitSplashDown by its name string, so renaming that method would silently drop
                // the vibration.
                Invoke("WaitSplashDown", Singleton<DefineTable>.Instance.GameParame.Vibration_JumpEndWaitTime);
            }
            Singleton<SoundManager>.Instance.PlaySE("seFishsplash");
        }
    }

    void WaitSplashDown()
    {
        Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_JumpEnd);
    }

    //デッドスローウォブルのスプレー
    void callEffectSpray02()
    {
        if (m_LureRoot)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray02, m_LureRoot);
            // Keeps the spawned effect's x and z but pins its height to 0.001, just above the y =
            // 0 plane.
            _target.transform.position = new Vector3(_target.transform.position.x, 0.001f, _target.transform.position.z);
        }
    }


    //ドッグウォークスプレー
    void callEffectSpray03()
    {
        if (m_LureRoot)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray03, m_LureRoot);
            _target.transform.position = new Vector3(_target.transform.position.x, 0.001f, _target.transform.position.z);
            // The LureAnimController is expected on this same object; a dogwalk motion plays
            // seDogwalk and any other motion plays seHopping.
            LureAnimController _LureAnimCtrl = GetComponent<LureAnimController>();
            if (_LureAnimCtrl.CurrnetMotionIndex == LureAction.MotionFlag.dogwalk)
            {
                Singleton<SoundManager>.Instance.PlaySE("seDogwalk");
            }	
            else
            {
                Singleton<SoundManager>.Instance.PlaySE("seHopping");
            }
        }
    }

    //アニメーション中アピール値が増加する
    void addAppealPoint()
    {
        if (GetComponent<LureAnimController>())
        {
            LureAction.MotionFlag motionIndex = GetComponent<LureAnimController>().CurrnetMotionIndex;

            // The bonus comes from a 2D table indexed first by the player's equipped lure and then
            // by the current motion; e.g. lure 3 in motion 2 reads LureActionAddAppealPoint[3, 2].
            float addPoint = LureAnimController.LureActionAddAppealPoint[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure, (int)motionIndex];
            Singleton<FishManager>.Instance.addAppealPoint(addPoint);
        }
    }

    //逃げる時、反転が解除される
    void fishTurnEnd()
    {
        if (GetComponent<FishAnimController>())
        {
            // Switching back to motion index 0 is what ends the turn animation.
            GetComponent<FishAnimController>().changeMotion(0);
        }
    }

    //ブレイドスローウォブル両向き（ボーン０）
    void DoubleSwisherBone00Spray04()
    {
        // The four Spray04/Spray05 callbacks differ only in effect type and in which bone the
        // effect is attached to; the returned effect object is not used further.
        if (m_Bone00)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray04, m_Bone00);
        }
    }
    //ブレイドスローウォブル両向き（ボーン１）
    void DoubleSwisherBone01Spray04()
    {
        if (m_Bone01)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray04, m_Bone01);
        }
    }
    //ブレイドスローウォブル右向き（ボーン０）
    void DoubleSwisherBone00Spray05()
    {
        if (m_Bone00)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray05, m_Bone00);
        }
    }
    //ブレイドスローウォブル右向き（ボーン１）
    void DoubleSwisherBone01Spray05()
    {
        if (m_Bone01)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray05, m_Bone01);
        }
    }
    //ブレイドスローウォブル上向き
    void DoubleSwisherRootSpray06()
    {
        if (m_LureRoot)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray06, m_LureRoot);
        }
    }
    //スプーン縦アニメフラッシュ表示
    void SpoonFlashEffect()
    {
        if (m_LureRoot)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Flash, m_LureRoot);
        }
    }
    //スプーン縦アニメ泡出現
    void SpoonBubbleEffect()
    {
        if (m_LureRoot)
        {
            GameObject _target = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Bubble, m_LureRoot);
        }
    }
}
