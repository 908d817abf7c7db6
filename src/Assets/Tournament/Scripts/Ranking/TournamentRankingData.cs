/*
 * Serializable record of a tournament ranking entry: player name, face, body and boat avatar IDs,
 * profile id and a long ranking value. Initialize clears all of these. IsEnablePlayer returns
 * false when the name is null or empty.
 */
using UnityEngine;

[System.Serializable]
public class TournamentRankingData
{
	/// <summary>
	/// Only the profile id is set; the name stays null until Initialize sets it to empty.
	/// </summary>
	public TournamentRankingData()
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
		// The ranking value is a long; zero here carries no meaning beyond a reset.
		this.mRankingData         = 0;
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

	// プレイヤー情報が無ければ false
	public bool IsEnablePlayer()
	{
		// Both a null name from construction and an empty name from Initialize return false.
		if (this.PlayerName == null || string.Compare(this.PlayerName, string.Empty) == 0) {
			return false;
		}

		return true;
	}
}
