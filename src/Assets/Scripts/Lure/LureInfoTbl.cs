/*
 * Holds per-lure tuning tables set in the Inspector and answers lookups by lure type index: which
 * actions unlock at which level, the power and range multipliers for a level, the reinforcement
 * gauge maximums, and the appeal range box for a course. Level lookups clamp the index into the
 * table, so any level past the end reuses the last entry.
 */
using UnityEngine;

/// <summary>
/// ルアー情報テーブル (アクション、アピール力・範囲のLv、強化、範囲ボックス、注目確率)
/// </summary>
public class LureInfoTbl : MonoBehaviour
{
	/// <summary>
	/// Inside this class the name LureInfo means this nested type, not the top-level LureInfo
	/// class.
	/// </summary>
	[System.Serializable]
	public class LureInfo
	{
		public BassLure.ActionType[]	m_ActionType;				// アクションボタンのアクション (ActionButtonGUI のボタン順)
		public string[]					ActionTexture;				// ボタンのテクスチャ名 ("button_action_" の後)
		/// <summary>
		/// Read in step with m_ActionType by position, so it needs at least as many entries.
		/// </summary>
		public int[]					m_ActionLv;					// アクション解禁Lv (m_ActionType の並び、0 が Lv1)
		public float[]					m_PowerLv;					// アピール力 Lv毎の倍率
		public float[]					m_RangeLv;					// アピール範囲 Lv毎の倍率
		public float[]					m_PowerLvReinforcement;		// 強化画面のアピール力 Lv毎
		public float[]					m_RangeLvReinforcement;		// 強化画面のアピール範囲 Lv毎
		public Vector3[]				m_RangeBox;					// 範囲ボックスの大きさ (コース毎)
	}

	[SerializeField]
	private LureInfo[]	m_LureInfo;									// BassLure.LureType 順

	public float[]		m_NoticeProbability = { 100f, 60f, 30f };	// 距離帯毎の注目確率 (%、近い順)
	public float		m_NotNoticeRate = 0.5f;						// 注目しなかった時のアピールポイント減少率

	// getter
	public LureInfo getLureInfo( int lureType )
	{
		return m_LureInfo[lureType];
	}

	// アクション解禁Lv (0 が Lv1)
	public int getLureActionLv( int lureType, BassLure.ActionType actionType )
	{
		LureInfo info = m_LureInfo[lureType];
		for( int i = 0; i < info.m_ActionType.Length; i++ )
		{
			if( info.m_ActionType[i] == actionType )
			{
				return info.m_ActionLv[i];
			}
		}
		// An action missing from the list counts as unlocked from level 1.
		return 0;
	}

	// ルアーLv (1～) でアクションが使えるか
	public bool isLureActionCommand( int lureType, int lureLv, BassLure.ActionType actionType )
	{
		// The unlock level is 0-based and lureLv 1-based: unlock 0 with lureLv 1 gives 0 < 1, so
		// the action is usable; unlock 2 needs lureLv 3.
		return getLureActionLv( lureType, actionType ) < lureLv;
	}

	public float getLurePowerLv( int lureType, int lvIndex )
	{
		float[] tbl = m_LureInfo[lureType].m_PowerLv;
		// With five entries, lvIndex 7 reads entry 4 and -1 reads entry 0.
		return tbl[ Mathf.Clamp( lvIndex, 0, tbl.Length - 1 ) ];
	}

	public float getLureRangeLv( int lureType, int lvIndex )
	{
		float[] tbl = m_LureInfo[lureType].m_RangeLv;
		return tbl[ Mathf.Clamp( lvIndex, 0, tbl.Length - 1 ) ];
	}

	public float getLurePowerLvReinforcement( int lureType, int lvIndex )
	{
		float[] tbl = m_LureInfo[lureType].m_PowerLvReinforcement;
		return tbl[ Mathf.Clamp( lvIndex, 0, tbl.Length - 1 ) ];
	}

	public float getLureRangeLvReinforcement( int lureType, int lvIndex )
	{
		float[] tbl = m_LureInfo[lureType].m_RangeLvReinforcement;
		return tbl[ Mathf.Clamp( lvIndex, 0, tbl.Length - 1 ) ];
	}

	// 強化ゲージの最大 (全ルアー・全Lvの強化値 - 1 の最大)
	public float getLurePowerMax()
	{
		float max = 0f;
		for( int i = 0; i < m_LureInfo.Length; i++ )
		{
			for( int lv = 0; lv < m_LureInfo[i].m_PowerLvReinforcement.Length; lv++ )
			{
				// The values are multipliers, so subtracting 1 leaves the gain; entries 1.2 and
				// 1.5 give 0.5, and anything at or below 1 leaves 0.
				max = Mathf.Max( max, m_LureInfo[i].m_PowerLvReinforcement[lv] - 1f );
			}
		}
		return max;
	}

	public float getLureRangeMax()
	{
		float max = 0f;
		for( int i = 0; i < m_LureInfo.Length; i++ )
		{
			for( int lv = 0; lv < m_LureInfo[i].m_RangeLvReinforcement.Length; lv++ )
			{
				max = Mathf.Max( max, m_LureInfo[i].m_RangeLvReinforcement[lv] - 1f );
			}
		}
		return max;
	}

	// 範囲ボックス (lvIndex が 0 以上ならアピール範囲のLvで横幅を広げる、-1 は基本の大きさ)
	public Vector3 getLureRangeBox( int courseType, int lureType, int lvIndex )
	{
		Vector3 box = m_LureInfo[lureType].m_RangeBox[courseType];
		if( lvIndex >= 0 )
		{
			float rate = getLureRangeLv( lureType, lvIndex );
			box.x *= rate;
			// Height is not scaled; a rate of 1.5 turns (4, 2, 6) into (6, 2, 9).
			box.z *= rate;
		}
		return box;
	}
}
