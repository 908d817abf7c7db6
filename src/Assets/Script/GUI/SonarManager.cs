/*
 * Holds the sonar's marker icons and shared icon sprites, and keeps the sonar mask aligned with
 * the sonar sprite each LateUpdate. Callers address markers by slot number, and SonarIcon reads
 * RangeRate and the sprites back from this singleton.
 */
using UnityEngine;

public class SonarManager : Singleton<SonarManager>  {
	
	public const int NormalSonarIconMax = 25;
	
	//通常アイコンとワイドアイコン
	public enum SonarIconType
	{
		Normal = 0,
		Wide,
		Num,
	};

	[SerializeField]
	private SonarIcon[] 			m_SonarIcon;
	
	[SerializeField]
	private RectTransform			m_MaskRectTrans;

	[SerializeField]
	private tk2dSprite				m_SonarSprite;

	[SerializeField]
	private Sprite[]				m_SonarIconSprite;

	//魚探の距離倍率
	[SerializeField]
	public float						mRangeRate;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void LateUpdate ()
	{
		//マスク位置の更新
		//マスクサイズは画面サイズで一定のため座標の更新だけでよい
		m_MaskRectTrans.transform.SetPositionX(m_SonarSprite.transform.position.x);
		m_MaskRectTrans.transform.SetPositionY(m_SonarSprite.transform.position.y);
		// Copying the sprite's scale keeps the mask matched to the sonar when the sprite is
		// scaled.
		m_MaskRectTrans.transform.localScale = m_SonarSprite.scale;

	}
	
	/// <summary>
	/// The count argument indexes m_SonarIcon, and empty slots are skipped here. getTargetFishIndex
	/// reads its slot directly, so that slot must be filled.
	/// </summary>
	public void setTargetFishIndex(int count, int index, SchoolChild.SizeType sizeType)
	{
		if(m_SonarIcon[count])
		{
			m_SonarIcon[count].setTargetFishIndex(index, sizeType);
		}
	}
	
	public int getTargetFishIndex(int count)
	{
		return m_SonarIcon[count].getTargetFishIndex();
	}

	/// <summary>
	/// The enum value indexes the array, so Normal needs element 0 and Wide needs element 1.
	/// </summary>
	public Sprite getSonarIconSprite(SonarIconType sonarIconType)
	{
		return m_SonarIconSprite[(int)sonarIconType];
	}

	//魚探の距離倍率
	public float RangeRate
	{
		get
		{
			return mRangeRate;
		}
	}

}
