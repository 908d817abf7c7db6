/*
 * Serializable record of a top-ranked player: name, face and clothes avatar IDs and a long ranking
 * value. Initialize resets them, and IsEnablePlayer returns false when the name is null or empty.
 */
using UnityEngine;

[System.Serializable]
public class TournamentTopRankerData
{
	/// <summary>
	/// Every field keeps its default here, so the name is null until Initialize makes it empty.
	/// </summary>
	public TournamentTopRankerData()
	{
	}

	//トーナメントランキング用初期化
	public void Initialize(){
		this.mPlayerName          = string.Empty;
		mAvatarFace               = 0;
		mAvatarClothes               = 0;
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
	private int mAvatarClothes;
	public int AvatarClothes
	{
		get
		{
			return this.mAvatarClothes;
		}
		set
		{
			this.mAvatarClothes = value;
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
		// A freshly constructed record has a null name, and one that has run Initialize has an
		// empty name; both return false here.
		if (this.PlayerName == null || string.Compare(this.PlayerName, string.Empty) == 0) {
			return false;
		}

		return true;
	}
}
