/*
 * Serializable replay record for a tournament entry: player name, avatar IDs, profile id and
 * ranking value, plus a level id and five parallel int arrays. The arrays are time, fish kind,
 * weight, length and fish size, each Bass3Define.ReplayDataNum long, and one slot index refers to
 * the same entry in all five. Initialize resets the scalars and writes -1 into every array slot.
 */
using UnityEngine;

[System.Serializable]
public class TournamentReplayData
{
	public TournamentReplayData()
	{
		this.mProfileId = null;
	}

	//トーナメントランキング用初期化
	public void Initialize(){
		this.mPlayerName          = string.Empty;
		mAvatarFace               = 0;
		mAvatarBody            = 0;
		mAvatarBoat            = 0;
		this.mProfileId           = null;
		this.mRankingData         = 0;
		this.playDataLvID = 0;
		// Every array must still have at least ReplayDataNum entries, since the setters accept
		// arrays of any length and a shorter one throws IndexOutOfRangeException.
		for (int loop = 0; loop < Bass3Define.ReplayDataNum; loop++) {
			// A reset slot holds -1, while a newly constructed record's slots hold 0, so the two
			// states can be told apart.
			playDataTime[loop] = -1;
			playDataFishKind[loop] = -1;
			playDataWeight[loop] = -1;
			playDataLength[loop] = -1;
			playFishSize[loop] = -1;
		}
	}

	[SerializeField]
	private string mPlayerName;
	public string PlayerName
	{
		get
		{
			return this.mPlayerName;
		}
		set
		{
			this.mPlayerName = value;
		}
	}

	[SerializeField]
	private int mAvatarFace;
	public int AvatarFace
	{
		get
		{
			return this.mAvatarFace;
		}
		set
		{
			this.mAvatarFace = value;
		}
	}

	[SerializeField]
	private int mAvatarBody;
	public int AvatarBody
	{
		get
		{
			return this.mAvatarBody;
		}
		set
		{
			this.mAvatarBody = value;
		}
	}	

	[SerializeField]
	private int mAvatarBoat;
	public int AvatarBoat
	{
		get
		{
			return this.mAvatarBoat;
		}
		set
		{
			this.mAvatarBoat = value;
		}
	}	

	[SerializeField]
	private string mProfileId;
	public string ProfileId
	{
		get
		{
			return this.mProfileId;
		}
		set
		{
			this.mProfileId = value;
		}
	}
	
	[SerializeField]
	private long mRankingData;
	public long RankingData
	{
		get
		{
			return this.mRankingData;
		}
		set
		{
			this.mRankingData = value;
		}
	}

	[SerializeField]
	private int playDataLvID;
	public int PlayDataLvID
	{
		get
		{
			return this.playDataLvID;
		}
		set
		{
			this.playDataLvID = value;
		}
	}

	/// <summary>
	/// The getter returns this same array, so writing through it changes this record.
	/// </summary>
	[SerializeField] private int[] playDataTime = new int[Bass3Define.ReplayDataNum];
	public int[] PlayDataTime
	{
		get
		{
			return this.playDataTime;
		}
		set
		{
			this.playDataTime = value;
		}
	}

	/// <summary>
	/// Fish kind at each slot pairs with the time in the same slot of playDataTime.
	/// </summary>
	[SerializeField] private int[] playDataFishKind = new int[Bass3Define.ReplayDataNum];
	public int[] PlayDataFishKind
	{
		get
		{
			return this.playDataFishKind;
		}
		set
		{
			this.playDataFishKind = value;
		}
	}

	[SerializeField] private int[] playDataWeight = new int[Bass3Define.ReplayDataNum];
	public int[] PlayDataWeight
	{
		get
		{
			return this.playDataWeight;
		}
		set
		{
			this.playDataWeight = value;
		}
	}

	[SerializeField] private int[] playDataLength = new int[Bass3Define.ReplayDataNum];
	public int[] PlayDataLength
	{
		get
		{
			return this.playDataLength;
		}
		set
		{
			this.playDataLength = value;
		}
	}

	[SerializeField] private int[] playFishSize = new int[Bass3Define.ReplayDataNum];
	public int[] PlayFishSize
	{
		get
		{
			return this.playFishSize;
		}
		set
		{
			this.playFishSize = value;
		}
	}

	// プレイヤー情報が無ければ false
	public bool IsEnablePlayer()
	{
		// A null or empty name returns false, whatever the arrays hold.
		if (this.PlayerName == null || string.Compare(this.PlayerName, string.Empty) == 0) {
			return false;
		}

		return true;
	}
}
