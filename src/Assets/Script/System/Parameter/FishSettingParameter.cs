/*
 * Holds inspector-edited fish tuning in an asset: size appearance rates by level, generation
 * settings per mission, and pull-in effect settings. The nested classes are private, so other code
 * reaches the values only through the read-only properties and getter methods. Mission settings
 * are two levels deep: an outer array of managers indexed by parentNum, each holding
 * m_MissionSetting indexed by childrenNum. The two rate getters clamp on read to the same bounds
 * as their Range attributes, so values set outside the inspector slider still come back in range.
 */
using UnityEngine;

/// <summary>
/// As a ScriptableObject, its values live in an asset edited in the inspector; the members shown
/// here only read them.
/// </summary>
public class FishSettingParameter : ScriptableObject
{
    /// <summary>
    /// 魚のサイズの関するパラメーター
    /// </summary>
    [System.Serializable]
    class FishSizeParameter
    {
        /// <summary>
        /// サイズ別出現率の可変を行い始めるレベル
        /// </summary>
        [Header("サイズ別出現率レベル判定用", order = 1)]
		[SerializeField] public int m_SizeAppearanceRateMinimumLeve;

        /// <summary>
        /// 最小レベル表せサイズ別出現率
        /// </summary>
        [Header("レベル↑以下でのサイズ別出現率(0:Monster 1:Big 2:Middle 3:Small)", order = 1)]
        [SerializeField]public float[] m_MinimumLevelSizeAppearanceRate;
    }

    /// <summary>
    /// 生産パラメーターのミッション別設定
    /// </summary>
    [System.Serializable]
    class FishMissionGeneratedSetting
    {
        /// <summary>
        /// 生産倍率
        /// </summary>
        [Header("生成倍率")]
        [Range(1, 10)]
        public float m_GeneratedNumberRate;

        /// <summary>
        /// 生産保障ポイントで必ず生成されるフラグ
        /// </summary>
        [Header("魚が生成されるポイントでは必ず生成されるようになるフラグ")]
        public bool m_IsSurehitGenerated;

        /// <summary>
        /// 外道の生成確率
        /// </summary>
        [Header("外道の生成確率")]
        [Range(0, 10)]
        public float m_ForeignGeneratedRate;
    }

    /// <summary>
    /// 生産パラメーター壱
    /// </summary>
    [System.Serializable]
    class FishMissionGeneratedSettingManager
    {
        /// <summary>
        /// 生産パラメーター・ミッション配列
        /// </summary>
        [Header("ミッション別")]
        public FishMissionGeneratedSetting[] m_MissionSetting;
    }

    /// <summary>
    /// 魚の演出関連パラメータ
    /// </summary>
    [System.Serializable]
    class FishEffects
    {
        /// <summary>
        /// 釣り上げの直前で釣り上げ演出入れるかどうか
        /// </summary>
        [Header("釣り上げの直前で釣り上げ演出入れるかどうか")]
        public bool isPullInEffects;

        /// <summary>
        /// 釣り上げ演出中の待ち時間
        /// </summary>
        [Header("釣り上げ演出中の待ち時間")]
        public float m_PullInWaitTime;

        /// <summary>
        /// 釣り上げ演出中のスローモーションまでのフレーム数
        /// </summary>
        [Header("釣り上げ演出中のスローモーションまでのフレーム数")]
        public int m_PullInFrameNum;

        /// <summary>
        /// 釣り上げ演出中のスームインのボリューム
        /// </summary>
        [Header("釣り上げ演出中のスームインのボリューム")]
        public float m_PullInZoomVolume;
    }

    //--------------------------------
    // パラメータ
    //--------------------------------
    /// <summary>
    /// サイズパラメータ
    /// </summary>
    [Header("魚のサイズのパラメーター", order = 1)]
    [SerializeField]
    FishSizeParameter m_FishSizeParameter;

    /// <summary>
    /// 生産パラメータ
    /// </summary>
    [Header("ミッションでの生産条件")]
    [SerializeField]
    FishMissionGeneratedSettingManager[] m_FishMissionGeneratedSetting;


    /// <summary>
    /// 演出パラメータ
    /// </summary>
    [Header("魚の演出")]
    [SerializeField]
    FishEffects m_FishEffects;

    //--------------------------------
    // プロパティ
    //--------------------------------
    /// <summary>
    /// サイズ別出現率の可変を行い始めるレベルを読み出す
    /// </summary>
    public int SizeAppearanceRateMinimumLeve
    {
        get
        {
            // Returned as stored; nothing checks it against the rate array.
            return m_FishSizeParameter.m_SizeAppearanceRateMinimumLeve;
        }
    }

    /// <summary>
    /// サイズの出現率を読み出す
    /// </summary>
    public float[] MinimumLevelSizeAppearanceRate
    {
        get
        {
            // Hands back the stored array itself, so writing to its elements changes the loaded
            // asset's data; its length is not checked here.
            return m_FishSizeParameter.m_MinimumLevelSizeAppearanceRate;
        }
    }

    /// <summary>
    /// 釣り上げ演出を行うかどうか
    /// </summary>
    public bool IsPullInEffects
    {
        get
        {
            return m_FishEffects.isPullInEffects;
        }
    }

    /// <summary>
    /// 釣り上げ演出へのフレーム距離 
    /// </summary>
    public int PullInFrameNum
    {
        get
        {
            // Returned as stored; no range is enforced, unlike the clamped mission rates.
            return m_FishEffects.m_PullInFrameNum;
        }
    }

    /// <summary>
    /// 釣り上げ演出へのズームボリューム
    /// </summary>
    public float PullInZoomVolume
    {
        get
        {
            return m_FishEffects.m_PullInZoomVolume;
        }
    }

    //--------------------------------
    // パブリック関数
    //--------------------------------
    /// <summary>
    /// 魚の生成倍率を取得するよ
    /// </summary>
    /// <param name="parentNum"></param>
	public float GetGeneratedNumberRate(int parentNum , int childrenNum)
	{
        // parentNum picks an entry of the outer array and childrenNum a mission inside it, and an
        // out-of-range index throws. The clamp repeats the Range(1, 10) bound, so a stored 12
        // reads as 10 and a stored 0.5 reads as 1.
        return Mathf.Clamp(m_FishMissionGeneratedSetting[parentNum].m_MissionSetting[childrenNum].m_GeneratedNumberRate, 1.0f, 10.0f);
    }

    /// <summary>
    /// 外道の生成確率を取得する
    /// </summary>
    /// <param name="parentNum"></param>
    public float GetForeignGeneratedRate(int parentNum, int childrenNum)
    {
        // Uses the same indexing as GetGeneratedNumberRate and clamps to 0 to 10, so a stored -1
        // reads as 0.
        return Mathf.Clamp(m_FishMissionGeneratedSetting[parentNum].m_MissionSetting[childrenNum].m_ForeignGeneratedRate , 0.0f ,10.0f);
    }

    /// <summary>
    /// 魚が生成されるポイントでは必ず生成されるかどうかのフラグを取得する
    /// </summary>
    /// <param name="parentNum"></param>
    public bool IsSurehitGenerated(int parentNum, int childrenNum)
    {
        // Uses the same indexing and out-of-range behaviour as the rate getters; the flag is
        // returned unchanged.
        return m_FishMissionGeneratedSetting[parentNum].m_MissionSetting[childrenNum].m_IsSurehitGenerated;
    }

    /// <summary>
    /// 釣りあげ演出を行う場合はPullInWaitTimeを、行わないのであればdefaultTimeを帰す
    /// </summary>
    /// <param name="defaultTime"></param>
    public float GetPullInWaitTime(float defaultTime)
    {
        // With the effect on and a stored wait of 2.5, this returns 2.5 whatever defaultTime is;
        // with it off, defaultTime passes through untouched.
        if(m_FishEffects.isPullInEffects == true)
        {
            return m_FishEffects.m_PullInWaitTime;
        }
        return defaultTime;
    }
}
