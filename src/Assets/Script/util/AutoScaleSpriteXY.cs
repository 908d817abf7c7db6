/*
 * Resolution scaling for tk2d sprites, with a choice between per-axis stretching and uniform
 * scaling. Awake runs ScalingXY when m_ChangeFlagXY is set, otherwise Scaling. Scaling applies the
 * configured ScalingMode to the top object and pushes ResolutionScaleMin down to its children.
 * ScalingXY uses Utility's per-axis scale on both position and sprite, and its child walk skips
 * any child already flagged as scaled. Both paths record the applied factor in mScale and set
 * mIsScaling once the sprite is resized, which blocks later passes until Scaling is given isReset
 * or IsScaling is cleared.
 */
using UnityEngine;

public class AutoScaleSpriteXY : MonoBehaviour
{
    [SerializeField]
    public tk2dCamera viewCamera;
    public tk2dBaseSprite mSprite;
    public bool mIsScaling;
    public Vector2 mScale;

    [SerializeField]
    private bool m_ChangeFlagXY = true;

    /// <summary>
    /// UseMin and UseMax collapse the scale to one factor, the smaller or the larger axis; Default
    /// keeps the axes separate for the position.
    /// </summary>
    public enum ScalingMode
    {
        UseMin,
        UseMax,
        Default,
    }
    [SerializeField]
    private ScalingMode scalingMode = ScalingMode.Default;

    // Use this for initialization
    void Awake()
    {
        if (m_ChangeFlagXY)
        {
            ScalingXY();
        }
        else
        {
            Scaling();
        }
    }

    /// <summary>
    /// スプライトのスケーリングちじ
    /// </summary>
    public void Scaling(bool isReset = false)
    {
        if (mIsScaling == true && isReset == false) return;

        AutoScaleSpriteXY selfScale = this.GetComponent<AutoScaleSpriteXY>();

        if (selfScale == null) return;

        mSprite = this.GetComponent<tk2dSprite>();

        for (Transform p = this.gameObject.transform.parent; p != null; p = p.gameObject.transform.parent)
        {
            AutoScaleSpriteXY parentScale = p.gameObject.GetComponent<AutoScaleSpriteXY>();

            if (parentScale != null)
            {
                //親があるなら抜ける
                return;
            }
        }

        Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;

        Vector3 pos = this.transform.localPosition;

        // Despite its name, this holds the larger axis in UseMax and stays 0 in Default, where it
        // is not read.
        float min_scale = 0.0f;

        // Example: scale (1.5, 1.2) and position (10, 10) give (12, 12) under UseMin, (15, 15)
        // under UseMax and (15, 12) under Default.
        switch (scalingMode)
        {
            case ScalingMode.UseMin:
                min_scale = Mathf.Min(scale.x, scale.y);
                scale.x = min_scale;
                scale.y = min_scale;

                pos.x *= min_scale;
                pos.y *= min_scale;
                break;

            case ScalingMode.UseMax:
                min_scale = Mathf.Max(scale.x, scale.y);
                scale.x = min_scale;
                scale.y = min_scale;

                pos.x *= min_scale;
                pos.y *= min_scale;
                break;

            case ScalingMode.Default:
                pos.x *= scale.x;
                pos.y *= scale.y;
                break;
        }

        this.transform.localPosition = pos;

        if (mSprite)
        {
            Vector3 sprite_scale = mSprite.scale;

            // The sprite is resized uniformly in every mode, Default included, by AppInfo's min or
            // max factor rather than by the values the switch computed.
            float setScale = Singleton<AppInfo>.Instance.ResolutionScaleMin;

            if (scalingMode == ScalingMode.UseMax)
            {
                setScale = Singleton<AppInfo>.Instance.ResolutionScaleMax;
            }

            mSprite.scale = new Vector3(sprite_scale.x * setScale, sprite_scale.y * setScale, sprite_scale.z);
            mIsScaling = true;
            mScale = scale;
        }

        // Children always receive the minimum factor, even in UseMax or Default.
        for (var i = 0; i < transform.childCount; ++i) SetChildScale(transform.GetChild(i), Singleton<AppInfo>.Instance.ResolutionScaleMin);
    }

    /// <summary>
    /// A child without AutoScaleSpriteXY ends the descent on that branch. A child with the
    /// component but no tk2dSprite is moved but neither resized nor flagged.
    /// </summary>
    public void SetChildScale(Transform child, float scale)
    {
        tk2dBaseSprite sprite;
        tk2dSprite clip = child.gameObject.GetComponent<tk2dSprite>();
        AutoScaleSpriteXY autoScale = child.gameObject.GetComponent<AutoScaleSpriteXY>();

        if (autoScale == null) return;

        sprite = clip;

        Vector3 pos = child.transform.localPosition;
        pos.x *= scale;
        pos.y *= scale;
        child.transform.localPosition = pos;

        if (sprite != null)
        {
            Vector3 sprite_scale = sprite.scale;
            sprite.scale = new Vector3(sprite_scale.x * scale, sprite_scale.y * scale, sprite_scale.z);

            autoScale.mIsScaling = true;
            autoScale.mScale = new Vector2(scale, scale);
        }

        for (var i = 0; i < child.transform.childCount; ++i) SetChildScale(child.GetChild(i), scale);
    }

    public void ScalingXY()
    {
        // There is no reset parameter here; clear IsScaling to run this again.
        if (mIsScaling == true) return;

        // Here the presence of a tk2dSprite, not of this component, decides whether to act, and a
        // tk2dSprite on any ancestor stops this object.
        tk2dSprite selfScale = this.GetComponent<tk2dSprite>(); 

        if (selfScale == null) return;

        for (Transform p = this.gameObject.transform.parent; p != null; p = p.gameObject.transform.parent)
        {
            tk2dSprite parentScale = p.gameObject.GetComponent<tk2dSprite>();

            if (parentScale != null)
            {
                //親があるなら抜ける
                return;
            }
        }

        Vector2 scale = Utility.GetResolutionScale();

        Vector3 pos = selfScale.transform.localPosition;
        pos.x *= scale.x;
        pos.y *= scale.y;
       selfScale.transform.localPosition = pos;

       Vector3 sprite_scale = selfScale.scale;
       selfScale.scale = new Vector3(sprite_scale.x * scale.x, sprite_scale.y * scale.y, sprite_scale.z);

       mIsScaling = true;
       mScale = scale;

       for (var i = 0; i < transform.childCount; ++i)
           SetChildScale(transform.GetChild(i), scale.x, scale.y);
    }

    /// <summary>
    /// Unlike the one-factor overload, this keeps walking below children that lack the component.
    /// It also skips children already flagged, so a child scaled earlier is not scaled again,
    /// though its own children are still visited.
    /// </summary>
    public void SetChildScale(Transform child, float scaleX, float scaleY)
    {
        tk2dSprite clip = child.gameObject.GetComponent<tk2dSprite>();
        AutoScaleSpriteXY autoScale = child.gameObject.GetComponent<AutoScaleSpriteXY>();

        if (clip != null && autoScale != null && autoScale.mIsScaling == false)
        {
            Vector3 pos = child.transform.localPosition;
            pos.x *= scaleX;
            pos.y *= scaleY;
            child.transform.localPosition = pos;

            Vector3 sprite_scale = clip.scale;
            clip.scale = new Vector3(sprite_scale.x * scaleX, sprite_scale.y * scaleY, sprite_scale.z);

            autoScale.mIsScaling = true;
            autoScale.mScale = new Vector2(scaleX, scaleY);
        }

        for (var i = 0; i < child.transform.childCount; ++i) SetChildScale(child.GetChild(i), scaleX, scaleY);
    }

    public Vector2 Scale
    {
        get
        {
            return mScale;
        }
    }

    public bool IsScaling
    {
        get { return mIsScaling; }
        set { mIsScaling = value; }
    }
}
