/*
 * Each frame, tests whether the body of the fish in the current fight lies inside this object's
 * BoxCollider, using local space so the object's rotation and scale apply. It also records which
 * side of the object's local x axis the fish is on, and isHitBox and isFishRightView return the
 * cached results.
 */
using UnityEngine;

/// <summary>
/// ファイト中の当たり判定 (水中ファイトカメラの中央の枠に魚が入っているか)
/// </summary>
public class HitBoxCollision : MonoBehaviour
{
	private bool			mIsHitBox;				// 魚が枠の中にいる
	private bool			mIsFishRightView;		// 魚が枠より右にいる

	void Update()
	{
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		if( fish == null )
		{
			mIsHitBox = false;
			return;
		}

		Vector3 fishPos = getFishPosition( fish );
		mIsHitBox = isInBox( fishPos );
		// Only refreshed while a fight fish exists; with no fish the hit flag is cleared but the
		// side keeps its last value.
		mIsFishRightView = transform.InverseTransformPoint( fishPos ).x > 0f;
	}

	// 当たり判定のボックス (ローカル座標) の中か
	private bool isInBox( Vector3 pos )
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if( box == null || !box.enabled )
		{
			return false;
		}
		Vector3 local = transform.InverseTransformPoint( pos ) - box.center;
		Vector3 half = box.size * 0.5f;
		return Mathf.Abs( local.x ) <= half.x && Mathf.Abs( local.y ) <= half.y && Mathf.Abs( local.z ) <= half.z;
	}

	// 魚の体の位置 (Model/Root があればそこ)
	private Vector3 getFishPosition( GameObject fish )
	{
		Transform root = fish.transform.Find( "Model/Root" );
		return root ? root.position : fish.transform.position;
	}

	public bool isHitBox()
	{
		return mIsHitBox;
	}

	public bool isFishRightView()
	{
		return mIsFishRightView;
	}
}
