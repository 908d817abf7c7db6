/*
 * Each frame, checks whether the fight fish's body, at Model/Root when present, lies inside this
 * object's BoxCollider in local space, and exposes the result as IsColliderHit.
 */
using UnityEngine;

/// <summary>
/// ロッドアップの当たり判定 (ファイト中の魚が枠に入るとロッドアップボタンが光る)
/// </summary>
public class RodUpCollision : MonoBehaviour
{
	private bool			mIsColliderHit;

	void Update()
	{
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		if( fish == null )
		{
			mIsColliderHit = false;
			return;
		}
		Transform root = fish.transform.Find( "Model/Root" );		// 魚の体の位置
		Vector3 fishPos = root ? root.position : fish.transform.position;
		mIsColliderHit = isInBox( fishPos );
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

	public bool IsColliderHit
	{
		// A value set here lasts only until the next Update recomputes it.
		set{ mIsColliderHit = value; }
		get{ return mIsColliderHit; }
	}
}
