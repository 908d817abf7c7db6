/*
 * Rescales a tk2d sprite hierarchy to the screen resolution when the object wakes. Only the
 * topmost object carrying AutoScaleSprite does the work. It multiplies its world position per axis
 * by AppInfo's ResolutionScale, resizes its sprite uniformly by the smaller axis factor, then
 * walks its children through SetChildScale. Descendants with the component leave their own Scaling
 * early because of the parent check, so the work stays with the top one.
 */
using UnityEngine;

public class AutoScaleSprite : MonoBehaviour
{
    [SerializeField]
    public tk2dCamera viewCamera;

	public tk2dBaseSprite mSprite = null;
	public bool mIsScaling = false;
	public Vector2 mScale;

	// Use this for initialization
	void Awake()
	{
		Scaling();
	}

	/// <summary>
	/// スプライトのスケーリングちじ
	/// </summary>
    public virtual void Scaling(bool isReset = false)
    {
		if (mIsScaling == true && isReset == false) return;

		AutoScaleSprite selfScale = this.GetComponent<AutoScaleSprite>();
		if (selfScale == null) return;
		
		mSprite = this.GetComponent<tk2dSprite>();
		if ( mSprite == null )
		{
			mSprite = this.GetComponent<tk2dClippedSprite>();
		}

		for (Transform p = this.gameObject.transform.parent; p != null; p = p.gameObject.transform.parent)
		{
			AutoScaleSprite parentScale = p.gameObject.GetComponent<AutoScaleSprite>();

			if (parentScale != null)
			{
				//親があるなら抜ける
				return;
			}
		}

		if (this.GetComponent<RectTransform>())
		{
			this.transform.position = this.GetComponent<RectTransform>().position;
		}

		Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;

		// Example: ResolutionScale (1.5, 1.2) gives min_scale 1.2, so the sprite keeps its aspect
		// while its position stretches by 1.5 and 1.2.
		float min_scale = Mathf.Min(scale.x, scale.y);

		Vector3 pos = this.transform.position;
		pos.x *= scale.x;
		pos.y *= scale.y;
		this.transform.position = pos;

		if (mSprite)
		{
			Vector3 sprite_scale = mSprite.scale;
            mSprite.scale = new Vector3(sprite_scale.x * min_scale, sprite_scale.y * min_scale, sprite_scale.z);

            // mIsScaling is set only when a sprite was found, so a root without a sprite is scaled
            // again on a later call.
            mIsScaling = true;
            mScale = scale;
		}

		for ( var i=0; i<transform.childCount; ++i ) SetChildScale(transform.GetChild(i), scale, min_scale);
    }

	/// <summary>
	/// A child without AutoScaleSprite ends the descent on that branch, so neither it nor its
	/// descendants are touched. Local positions are multiplied by min_scale on both axes, not per
	/// axis, and the child's mScale records (min_scale, min_scale). A child with the component but
	/// no sprite is moved but not flagged.
	/// </summary>
	public virtual void SetChildScale(Transform child, Vector2 scale, float min_scale)
    {
		tk2dBaseSprite sprite;
		tk2dBaseSprite clip = child.gameObject.GetComponent<tk2dSprite>();
		if ( clip == null )
		{
			clip = child.gameObject.GetComponent<tk2dClippedSprite>();
		}
        AutoScaleSprite autoScale = child.gameObject.GetComponent<AutoScaleSprite>();

		if (autoScale == null) return;

		sprite = clip; 

		Vector3 pos = child.transform.localPosition;
		pos.x*= min_scale;
		pos.y*= min_scale;
		child.transform.localPosition = pos;

		if (sprite != null)
		{
			Vector3 sprite_scale = sprite.scale;
            sprite.scale = new Vector3(sprite_scale.x * min_scale, sprite_scale.y * min_scale, sprite_scale.z);

            autoScale.mIsScaling = true;
            autoScale.mScale = new Vector2(min_scale, min_scale);
		}

        for (var i = 0; i < child.transform.childCount; ++i) SetChildScale(child.GetChild(i), scale, min_scale);
    }

    public Vector2 Scale
	{
        get
        {
            return mScale;
        }
	}
}
