/*
 * Shows a memorial gift panel and grants its gift items while the event manager's remaining
 * release time is below mReceiptPeriod; otherwise it hides the panel and the filter. The items
 * come from the inspector-set mPresentItemData array, and the grant is saved at once.
 * closeReleaseMemorialGUI hides everything and clears the game manager's draw flag.
 */
using UnityEngine;
using System.Collections;

public class ReleaseMemorialGUI : MonoBehaviour {
	//軸受けのフィルタリングUI
	[SerializeField]
	private GameObject mFilter;
	//親オブジェクトのUI
	[SerializeField]
	private GameObject mParent;
	//軸受け記念品の受け取り期限
	[SerializeField]
	private int mReceiptPeriod;
	//付与アイテムデータ
	[SerializeField]
	private PresentItemData[] mPresentItemData;
	//アイテム名
	public enum ItemName
	{
		AppealUp,
		WideAppeal,
		TargetCamera,
		WideSonar,
		HighPerformanceSonar,
		HighPerformanceMap,
		ProfessionalRod,
		PowerReel,
		StrongHook,
		ExtendedTime
	}

	//外部プロパティ
	public int ReceiptPeriod{get{ return mReceiptPeriod;}}

	//=============
	//標準メソッド
	//=============
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	//============
	//パブリック
	//============
	public void OpenFilter()
	{
		Hashtable hashTable = new Hashtable();
		hashTable.Add("from", Bass3Define.FilterAlphaRate);
		hashTable.Add("to", Bass3Define.FilterAlphaRate);
		hashTable.Add("time", 0.0f);
		// ignoretimescale keeps the tween running while time is paused, and UpdateFade is named as
		// the per-step receiver.
		hashTable.Add("ignoretimescale", true);//無視タイムスケールをtrueに
		hashTable.Add("oncompletetarget", gameObject);
		hashTable.Add("onupdate", "UpdateFade");
		hashTable.Add("oncomplete", "CompleteFadeOut");
		iTween.ValueTo(gameObject, hashTable);
		mFilter.SetActive(true);
	}
	
	//============
	//プライベート
	//============
	//時間による線形補間を設定　時間は持続時間プロパティで決定
	//持続時間は、フェードインとフェードアウトの2つのプロパティを持ちます
	//尚、毎フレームフィルタのMaterialを呼ばないと色は変化しません
	private void UpdateFade(float alpha)
	{
		var material = mFilter.GetComponent<Renderer>().material;
		Color color = material.color;
		color.a = 0.0f;
		material.color = color;
	}
	
	public void closeFilter()
	{
		//フィルタを削除
		mFilter.SetActive(false);	
	}

	public void openReleaseMemorialGUI()
	{
		int remainReleaseTime = Singleton<NCMBEventManager>.Instance.RemainReleaseTime;
		// Equal remaining time counts as outside the period: remaining 5 with a period of 5 hides
		// the panel.
		if(Singleton<NCMBEventManager>.Instance.RemainReleaseTime < mReceiptPeriod)
		{
			OpenFilter();
			mParent.SetActive(true);

			for(int i=0 ; i < mPresentItemData.Length ; ++i)
			{
			  // The enum's declaration order gives the item index passed on, so AppealUp is 0 and
			  // ExtendedTime is 9.
			  int index   = (int)mPresentItemData[i].itemName;
			  int itemNum = mPresentItemData[i].itemNum;
			  Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(index, itemNum);
			}
			// The flag and all added items are written by the single Save that follows.
			Singleton<GameManager>.Instance.PlayerData.ReleaseMemorialFlag = true;
			Singleton<GameManager>.Instance.Save();
		}
		else
		{
			closeFilter();
			mParent.SetActive(false);		
		}
	}
	
	public void closeReleaseMemorialGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE( "seButton" );
		closeFilter();
		mParent.SetActive(false);
		// Besides hiding the panel and filter, closing clears the game manager's draw flag.
		Singleton<GameManager>.Instance.DrawReleaseMemorialFlag = false;
	}
	
	//===============
	//構造体
	//============
	[System.Serializable]
	public struct PresentItemData{
		public ItemName itemName;
		/// <summary>
		/// Count added to the player's stock of itemName.
		/// </summary>
		public int itemNum;
	}
}
