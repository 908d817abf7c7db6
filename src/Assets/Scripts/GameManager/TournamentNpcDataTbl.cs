/*
 * Inspector-set roster of tournament NPCs, each with a name, avatar indices, a level, a flag, and
 * a list of fish records that hold time, kind, weight, length and range ints. Returned whole or by
 * index.
 */
using UnityEngine;

/// <summary>
/// NPCデータテーブル
/// </summary>
public class TournamentNpcDataTbl : MonoBehaviour
{

	[System.Serializable]
	public struct TournamentNpcFishData
	{
		public int				playDataTime;
		public FishManager.FishType playDataFishKind;
		public int				playDataWeight;
		public int				playDataLength;

		public int				weightRange;
		public int				lengthRange;
	};

	[System.Serializable]
	public struct TournamentNpcData
	{
			public string		mPlayerName;
			public int			mAvatarFace;
			public int			mAvatarBody;
			public int 			mAvatarBoat;
			public int			mPlayerLv;
			public bool			mSubFishNumFlag;

		public TournamentNpcFishData[] mTournamentNpcFishData;
	};

	[SerializeField]
	public TournamentNpcData[]	m_TournamentNpcData;

	public TournamentNpcData[] getTournamentNpcData() {

		return m_TournamentNpcData;
	}
	public TournamentNpcData getTournamentNpcData(int index) {

		return m_TournamentNpcData[index];
	}
}
