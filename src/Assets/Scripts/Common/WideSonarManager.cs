/*
 * Keeps a mask over the sonar sprite and passes target fish data to a set of sonar icons. Each
 * frame the mask copies the sprite's position and scale, and each icon slot is addressed by its
 * array index.
 */
using UnityEngine;

public class WideSonarManager : Singleton<WideSonarManager> {
	public const float RangeRate = 3.95f;	//ソナーの範囲に存在する比率
	public const int WideSonarIconMax = 40;	// ワイドソナーで表示可能なマーカー総数
	[SerializeField]
	private SonarIcon[]	m_SonarIcon;
	[SerializeField]
	private RectTransform m_MaskRectTrans;	// ワイドソナー時に利用するマスク
	[SerializeField]
	private tk2dSprite	m_SonarSprite;		// ソナー位置を参照したい

	void Start () {

	}

	void Update () {
	
	}

	/// <summary>
	/// Running in LateUpdate lets the mask follow the sonar sprite after it has moved in this
	/// frame; only x and y are copied, along with the sprite's scale.
	/// </summary>
	void	LateUpdate() {
		m_MaskRectTrans.transform.SetPositionX( m_SonarSprite.transform.position.x );
		m_MaskRectTrans.transform.SetPositionY( m_SonarSprite.transform.position.y );
		m_MaskRectTrans.transform.localScale = m_SonarSprite.scale;
	}

	public void	setTargetFishIndex( int count, int index, SchoolChild.SizeType sizeType ) {
		// An empty slot at this index is skipped, so no icon is set.
		if( m_SonarIcon[count] ) {
			m_SonarIcon [count].setTargetFishIndex (index,sizeType);
		}
	}

	public int	getTargetFishIndex( int count ) {
		return m_SonarIcon [count].getTargetFishIndex ();
	}
	
}
