/*
 * Variant of AutoScaleSprite in which the top object stretches its sprite per axis by
 * ResolutionScale instead of uniformly. Children still get the uniform smaller factor through
 * SetChildScale. The parent check looks only for AutoScaleSpriteEnlarge ancestors.
 */
using UnityEngine;

public class AutoScaleSpriteEnlarge : AutoScaleSprite
{
	// Use this for initialization
	void Awake()
	{
		Scaling();
	}

	/// <summary>
	/// スプライトのスケーリングちじ
	/// </summary>
    public override void Scaling(bool isReset = false)
    {
		if (mIsScaling == true && isReset == false) return;

		AutoScaleSpriteEnlarge selfScale = this.GetComponent<AutoScaleSpriteEnlarge>();

		if (selfScale == null) return;
		
		// Only tk2dSprite is looked up here, so a tk2dClippedSprite root is moved but not resized.
		mSprite = this.GetComponent<tk2dSprite>();		

		for (Transform p = this.gameObject.transform.parent; p != null; p = p.gameObject.transform.parent)
		{
			AutoScaleSpriteEnlarge parentScale = p.gameObject.GetComponent<AutoScaleSpriteEnlarge>();

			if (parentScale != null)
			{
				//親があるなら抜ける
				return;
			}
		}

		Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;

		Vector3 pos = this.transform.position;
		pos.x *= scale.x;
		pos.y *= scale.y;
		this.transform.position = pos;

		float min_scale = Mathf.Min(scale.x, scale.y);

		if (mSprite)
		{
			Vector3 sprite_scale = mSprite.scale;
			// Example: scale (1.5, 1.2) turns sprite scale (1, 1, 1) into (1.5, 1.2, 1), while a
			// child gets 1.2 on both axes.
			mSprite.scale = new Vector3(sprite_scale.x * scale.x, sprite_scale.y * scale.y, sprite_scale.z);
			mIsScaling = true;
			mScale = scale;
		}

		for ( var i=0; i<transform.childCount; ++i ) SetChildScale(transform.GetChild(i), scale, min_scale);
    }

    public override void SetChildScale(Transform child, Vector2 scale, float min_scale)
    {
		tk2dBaseSprite sprite;
		tk2dSprite clip = child.gameObject.GetComponent<tk2dSprite>();
		AutoScaleSprite autoScale = child.gameObject.GetComponent<AutoScaleSprite>();

		// GetComponent<AutoScaleSprite> also matches AutoScaleSpriteEnlarge as a subclass, so
		// children may carry either component to be scaled.
		if (autoScale == null) return;

		sprite = clip; 
		
		Vector3 pos = child.transform.localPosition;
		pos.x*= min_scale;
		pos.y*= min_scale;
		child.transform.localPosition = pos;


		if (sprite != null)
		{
			Vector3 sprite_scale = sprite.scale;
			sprite.scale = new Vector3(sprite_scale.x*min_scale, sprite_scale.y*min_scale, sprite_scale.z);
			autoScale.mIsScaling = true;
			autoScale.mScale = new Vector2(min_scale, min_scale);
		}

		for (var i = 0; i < child.transform.childCount; ++i) SetChildScale(child.GetChild(i), scale, min_scale);
    }
}
