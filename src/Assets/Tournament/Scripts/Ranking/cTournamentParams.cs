/*
 * Serializable set of public tournament profile fields: name, rank, level, experience, avatar,
 * best weights and monster counts for two categories, mission counts, per-tournament trophy counts
 * and profile id. The constructor and Initialize both zero most fields. Only Initialize also
 * clears the trophy array and mWeeklyExp.
 */
using UnityEngine;

[System.Serializable]
public class cTournamentParams
{
	public cTournamentParams()
	{
		this.mName                = null;
		this.mRank                = 0;
		this.mAvatarID			  = 0;
		this.mLv                  = 0;
		this.mExp                 = 0;
		this.mLMBmaxWeight        = 0f;
		this.mLMBmonsterNum       = 0;
		this.mSMBmaxWeight        = 0f;
		this.mSMBmonsterNum       = 0;
		this.mMissionClearNum     = 0;
		this.mMissionStarNum      = 0;
		this.mProfileId           = null;
		this.mTournamentAllTrophyNum = 0;
		this.mMissionTotalPoint   = 0;
		this.mMissionTotalClearNum= 0;
	}

	//初期化
	public void Initialize(){
		// Unlike the other records, the name is reset to null, not empty.
		this.mName                = null;
		this.mRank                = 0;
		this.mAvatarID			  = 0;
		this.mLv                  = 0;
		this.mExp                 = 0;
		this.mLMBmaxWeight        = 0f;
		this.mLMBmonsterNum       = 0;
		this.mSMBmaxWeight        = 0f;
		this.mSMBmonsterNum       = 0;
		this.mMissionClearNum     = 0;
		this.mMissionStarNum      = 0;
		this.mProfileId           = null;
		// Zeroes each tournament's trophy count. The public array must hold at least TournamentNum
		// entries, or the loop throws.
		for( int loop=0; loop < Bass3Define.TournamentNum; loop++ ){
			this.mTournamentTrophyNum[ loop ] = 0;		
		}
		// The total is reset separately; nothing here keeps it equal to the sum of the array.
		this.mTournamentAllTrophyNum = 0;
		this.mWeeklyExp           = 0;
		this.mMissionTotalPoint   = 0;
		this.mMissionTotalClearNum= 0;
	}

	public string             mName;
	public int                mRank;
	public int            mLv;
	public int            mExp;
	public int            mAvatarID;
	/// <summary>
	/// Neither the constructor nor Initialize assigns this field, so Initialize keeps its earlier
	/// value.
	/// </summary>
	public int            mAvatarClothes;
	public float          mLMBmaxWeight;
	public int            mLMBmonsterNum;
	public float          mSMBmaxWeight;
	public int            mSMBmonsterNum;
	public int            mMissionClearNum;
	public int            mMissionStarNum;
	/// <summary>
	/// One trophy count per tournament, allocated at construction with Bass3Define.TournamentNum
	/// entries.
	/// </summary>
	public int[ ]         mTournamentTrophyNum = new int[ Bass3Define.TournamentNum ];
	public int            mTournamentAllTrophyNum;
	public string         mProfileId;
	public long			  mWeeklyExp;
	public int            mMissionTotalPoint;
	public int            mMissionTotalClearNum;
}
