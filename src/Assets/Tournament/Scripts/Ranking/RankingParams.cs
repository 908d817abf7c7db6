/*
 * Serializable record of one player's ranking entry: name, avatar and clothes IDs, profile id, and
 * weekly and all-time weight and length. The constructor only nulls the profile id, and Initialize
 * resets every field. IsEnablePlayer reports whether the name is set.
 */
using UnityEngine;

[System.Serializable]
public class RankingParams
{
	/// <summary>
	/// Other fields keep language defaults here: a null name, and zero for the numbers.
	/// </summary>
	public RankingParams()
	{
		this.mProfileId = null;
	}

	//初期化
	public void Initialize(){
		// This is empty rather than null; IsEnablePlayer returns false for both.
		this.mPlayerName          = string.Empty;
		mAvatarID = 0;
		mAvatarClothesID          = 0;
		this.mProfileId           = null;
		this.mWeeklyWeight        = 0f;
		this.mWeeklyLength        = 0f;
		this.mAllWeight           = 0f;
		this.mAllLength           = 0f;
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
	public int mAvatarID;
	public int AvatarID
	{
		get
		{
			return this.mAvatarID;
		}
		set
		{
			this.mAvatarID = value;
		}
	}

	[SerializeField]
	public int mAvatarClothesID;
	public int AvatarClothesID
	{
		get
		{
			return this.mAvatarClothesID;
		}
		set
		{
			this.mAvatarClothesID = value;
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
	private float mWeeklyWeight;
	public float WeeklyWeight
	{
		get
		{
			return this.mWeeklyWeight;
		}
		set
		{
			this.mWeeklyWeight = value;
		}
	}

	[SerializeField]
	private float mWeeklyLength;
	public float WeeklyLength
	{
		get
		{
			return this.mWeeklyLength;
		}
		set
		{
			this.mWeeklyLength = value;
		}
	}

	[SerializeField]
	private float mAllWeight;
	public float AllWeight
	{
		get
		{
			return this.mAllWeight;
		}
		set
		{
			this.mAllWeight = value;
		}
	}

	[SerializeField]
	private float mAllLength;
	public float AllLength
	{
		get
		{
			return this.mAllLength;
		}
		set
		{
			this.mAllLength = value;
		}
	}

	// プレイヤー情報が無ければ false
	public bool IsEnablePlayer()
	{
		// Null is tested first so Compare never sees it; a result of 0 against string.Empty means
		// an empty name, so a freshly initialized record returns false.
		if (this.PlayerName == null || string.Compare(this.PlayerName, string.Empty) == 0) {
			return false;
		}

		return true;
	}	

} //eof 'RankingParams'
