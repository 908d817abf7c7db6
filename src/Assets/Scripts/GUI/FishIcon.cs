using UnityEngine;

public class FishIcon : MonoBehaviour {
	[SerializeField]
	private tk2dSprite[] mFishIcon = null;

	// スプライト
	[SerializeField]
	private string baseSpriteName = null;

	// Use this for initialization
	void Start () {
		;
	}
	
	// Update is called once per frame
	void Update () {
		;
	}
	
	/// <summary>
	/// 釣りをしているNpcの魚のアイコンを変更
	/// </summary>
	/// <param name="fishIconId">Fish icon identifier.</param>
	/// <param name="fishNum">Fish number.</param>
	public void ChangeFishIcon( int fishIconId, int fishNum)
	{
		mFishIcon[fishIconId].SetSprite (baseSpriteName + fishNum.ToString("D2"));
	}
}
