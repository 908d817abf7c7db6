/*
 * Multiplies this object's local position by Utility's per-axis resolution scale once, on Awake,
 * and keeps that scale for readers of Scale.
 */
using UnityEngine;

public class AutoScalePosition : MonoBehaviour
{
	tk2dBaseSprite mSprite = null;
	bool mIsScaling = false;
	Vector2 mScale;

	void Start()
	{		
	}
	// Use this for initialization
	void Awake()
	{
		Scaling(false);
	}

	/// <summary>
	/// スプライトのスケーリングちじ
	/// </summary>
    public void Scaling(bool isReset)
    {
		// Without this guard a second pass would multiply the already scaled position again;
		// ReScaling or setting IsScaling to false lets a pass run again.
		if (mIsScaling == true && isReset == false) return;

		Vector2 scale = Utility.GetResolutionScale();

		Vector3 pos = this.transform.localPosition;
		pos.x *= scale.x;
		pos.y *= scale.y;
		this.transform.localPosition = pos;

		mScale = scale;

		mIsScaling = true;
    }

	public void ReScaling()
	{
		Scaling(true);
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
		set { mIsScaling = value; }
	}
}
