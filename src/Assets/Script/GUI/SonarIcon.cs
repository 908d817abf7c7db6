/*
 * Places one sonar marker for a tracked fish relative to the boat icon and picks its sprite and
 * size. SonarManager assigns the fish index and size class through setTargetFishIndex. Each
 * LateUpdate then looks the fish up in FishManager and turns its bearing and distance from the
 * boat into an offset from the boat icon. When the wide-range item flag is set, big fish get the
 * wide sprite instead.
 */
using UnityEngine;

public class SonarIcon : MonoBehaviour {
	
	[SerializeField]
	private GameObject	m_BoatIcon;

	private Boat		mBoat;
	
	private GameObject	mFish;
	
	/// <summary>
	/// A value of -1 means no fish is assigned, and LateUpdate then leaves the icon untouched.
	/// </summary>
	private int			mTargetFishIndex = -1;
	
	private SchoolChild.SizeType mSizeType;
	
	private UnityEngine.UI.Image	mIconImage;
	
	//通常時の魚探アイコンサイズ
	private const float NormalRect = 24.0f;
	
	//ワイドレンジ時の魚探アイコンサイズ
	private const float WideRect = 32.0f;
	
	// Use this for initialization
	void Start ()
	{
		mBoat = Singleton<BoatManager>.Instance.getBoat();
		
		mIconImage = GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void LateUpdate ()
	{
		if(mTargetFishIndex != -1)
		{
			mFish = Singleton<FishManager>.Instance.getFishGameObject(mTargetFishIndex);
		
			// If the fish object is missing, the whole update is skipped, so the icon keeps its
			// last position and sprite.
			if(mFish)
			{
				Vector2 boatVec2D 		= new Vector2(mBoat.transform.position.x, mBoat.transform.position.z);
				
				Vector2 fishVec2D 		= new Vector2(mFish.transform.position.x, mFish.transform.position.z);
				
				Vector2 boatForwardVec2D = new Vector2(mBoat.transform.forward.x, mBoat.transform.forward.z);
				
				// Angles are measured on the XZ plane; Vector2.Angle returns 0 to 180 with no
				// sign.
				float angle = Vector2.Angle(boatVec2D - fishVec2D, boatForwardVec2D);
				
				
				//---------------------------------------------
				//魚の位置が右か左
				//---------------------------------------------
				Vector3 posFish = mFish.transform.position - mBoat.transform.position;
				// The y component of forward × offset is positive for a fish on the boat's right,
				// which restores the sign so the angle spans -180 to 180.
				Vector3 cross = Vector3.Cross(mBoat.transform.forward, posFish);
				bool isRightPosition = cross.y > 0 ? true : false;
				//左にいたらマイナスにする
				if(isRightPosition == false)
				{
					angle = -angle;
				}
				
				Vector3 sendVec = Vector3.zero;
				float boatFishDistance = Vector2.Distance(fishVec2D, boatVec2D);
				// The offset is distance × RangeRate × resolution scale along the sin and cos of
				// angle − 180°. With an angle of 90, sin is −1 and cos is 0, so the whole offset
				// is horizontal. The Z result is kept in sendVec.z but written as the icon's Y.
				sendVec.x = m_BoatIcon.transform.position.x + Mathf.Sin((angle - 180.0f) * Mathf.Deg2Rad) * boatFishDistance * Singleton<SonarManager>.Instance.RangeRate * Utility.GetResolutionScale().x;
				sendVec.z = m_BoatIcon.transform.position.y + Mathf.Cos((angle - 180.0f) * Mathf.Deg2Rad) * boatFishDistance * - Singleton<SonarManager>.Instance.RangeRate * Utility.GetResolutionScale().y;
				
				base.transform.SetPositionX(sendVec.x);
				base.transform.SetPositionY(sendVec.z);
				
				//ワイドレンジアイテムを取得してるかどうか
				if(Singleton<ItemManager>.Instance.FlagCheck((Bass3Define.addStatusFlag)StatusTbl.ITEM_ID.ITEM_ID_9) == true)
				{
					//大型魚ならアイコンをワイドレンジタイプに変更
					if(mSizeType == SchoolChild.SizeType.Big || mSizeType == SchoolChild.SizeType.GiantBig)
					{
						mIconImage.sprite = Singleton<SonarManager>.Instance.getSonarIconSprite(SonarManager.SonarIconType.Wide);

						//サイズを大きくする
						mIconImage.rectTransform.sizeDelta = new Vector2(WideRect, WideRect);
						
						//大型魚の魚探アイコンは最前面に
						transform.SetAsLastSibling();
					//普通サイズならアイコンを通常タイプに変更
					}else{
						mIconImage.sprite = Singleton<SonarManager>.Instance.getSonarIconSprite(SonarManager.SonarIconType.Normal);
					
						//サイズを変更しない
						mIconImage.rectTransform.sizeDelta = new Vector2(NormalRect, NormalRect);
					}
				}else{
					mIconImage.sprite = Singleton<SonarManager>.Instance.getSonarIconSprite(SonarManager.SonarIconType.Normal);
					
					//サイズを変更しない
					mIconImage.rectTransform.sizeDelta = new Vector2(NormalRect, NormalRect);
				}
			}	
		}		
	}
	
	public void setTargetFishIndex(int index, SchoolChild.SizeType sizeType)
	{
		mTargetFishIndex = index;
		mSizeType = sizeType;
	}
	
	public int getTargetFishIndex()
	{
		return mTargetFishIndex;
	}
}
