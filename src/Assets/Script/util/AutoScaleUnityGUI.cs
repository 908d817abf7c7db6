/*
 * Fits a uGUI RectTransform object to the tk2d camera's target resolution once, in Awake, using
 * the ratio of target to native resolution. It stretches the global or local position per axis
 * around the chosen anchor, optionally shifted by GameManager's debug string offset. It then
 * multiplies localScale by a uniform or per-axis factor chosen by ScalingMode, and finally adds a
 * sideways correction that depends on the anchor.
 */
using UnityEngine;

public class AutoScaleUnityGUI : MonoBehaviour
{
	enum ScalingCenter
	{
		Left,
		Center,
		Right,
	}
	public enum PositionScalingMode
	{
		Global,
		Local,
	}

    public enum ScalingMode
    {
        UseMin,
        UseMax,
        UseMin3D,
        UseMax3D,
        UseIndividual,
    }

    [SerializeField]
    private tk2dCamera viewCamera;
    [SerializeField]
    private ScalingMode scalingMode;
	[SerializeField]
	private ScalingCenter scalingCenter;
	[SerializeField]
	private PositionScalingMode positionScalingMode = PositionScalingMode.Local;
    [SerializeField]
    private bool mStringPosYFlag = true;

	// Use this for initialization
	void Awake()
	{
        // When no camera is assigned in the inspector, the camera is taken from the object named
        // GUICamera.
        if (viewCamera == null)
        {
            GameObject obj = GameObject.Find("GUICamera");
            viewCamera = obj.GetComponent<tk2dCamera>();
        }
        // スケーリング
        Vector2 resolutionScale;
        // Example: target 1920x1080 over native 1280x720 gives (1.5, 1.5).
        resolutionScale.x = viewCamera.TargetResolution.x / viewCamera.NativeResolution.x;
        resolutionScale.y = viewCamera.TargetResolution.y / viewCamera.NativeResolution.y;

        // 位置補正用
		Vector3 addPos;
		Rect rect = gameObject.GetComponent<RectTransform>().rect;
        float halfRectWidth = rect.width / 2.0f;
        
		if(positionScalingMode == PositionScalingMode.Global)
		{
			addPos = transform.position;		
		}
		else
		{
			addPos = transform.localPosition;
		}

        if (mStringPosYFlag)
        {
            addPos.y += Singleton<GameManager>.Instance.getDebugStringPosY;
        }
		
		// センター位置を考慮して補正
		if(scalingCenter == ScalingCenter.Left)
		{
			// The reference point moves half the rect width before scaling and is moved back by
			// the scaled half width afterwards.
			addPos.x -= halfRectWidth;
		}
		else if(scalingCenter == ScalingCenter.Right)
		{
			addPos.x += halfRectWidth;
		}

		addPos.x *= resolutionScale.x;
        addPos.y *= resolutionScale.y;
        if (scalingMode == ScalingMode.UseMin3D || scalingMode == ScalingMode.UseMax3D)
        {
            addPos.z *= resolutionScale.x;
        }
        else 
        {
            // The non-3D modes scale depth by a fixed 1.125 instead of a resolution factor.
            addPos.z *= 1.125f;
        }
                
		// センター位置を考慮して補正
		if(scalingCenter == ScalingCenter.Left)
		{
			addPos.x += (halfRectWidth*resolutionScale.x);
		}
		else if(scalingCenter == ScalingCenter.Right)
		{
			addPos.x -= (halfRectWidth*resolutionScale.x);
		}

		if(positionScalingMode == PositionScalingMode.Global)
		{
			transform.position = addPos;
		}
		else
		{
			transform.localPosition = addPos;
		}

        float minResolution;
        float scalingPosSizeZ;
        float scaleX = 1.0f;
        float scaleY = 1.0f;

        // minResolution holds the larger axis in the Max modes despite its name. scalingPosSizeZ
        // starts at 1.125 for the Min modes and 1.333333 for the others, and the 3D modes replace
        // it with the resolution factor.
        if (scalingMode == ScalingMode.UseMin || scalingMode == ScalingMode.UseMin3D)
        {
            minResolution = Mathf.Min(resolutionScale.x, resolutionScale.y);
            scalingPosSizeZ = 1.125f;
        }
        else
        {
            minResolution = Mathf.Max(resolutionScale.x, resolutionScale.y);
            scalingPosSizeZ = 1.333333f;
        }
        if (scalingMode == ScalingMode.UseMin3D)
        {
            scalingPosSizeZ = Mathf.Min(resolutionScale.x, resolutionScale.y);
        }
        else if (scalingMode == ScalingMode.UseMax3D)
        {
            scalingPosSizeZ = Mathf.Max(resolutionScale.x, resolutionScale.y);
        }

        if (scalingMode == ScalingMode.UseIndividual)
        {
            scaleX = resolutionScale.x;
            scaleY = resolutionScale.y;
            scalingPosSizeZ = 1.333333f;
        }

        Vector3 scale = transform.localScale;
        if (scalingMode == ScalingMode.UseIndividual)
        {
            transform.localScale = new Vector3(scale.x * scaleX, scale.y * scaleY, scale.z * scalingPosSizeZ);
        }
        else
        {
            transform.localScale = new Vector3(scale.x * minResolution, scale.y * minResolution, scale.z * scalingPosSizeZ);
        }

		Vector3 addHalfRectPos = Vector3.zero;
		// Example: half width 100, localScale.x now 1.2 (from 1) and resolutionScale.x 1.5 give
		// 120 - 150 = -30; Right flips this to +30 and Center cancels it.
		addHalfRectPos.x = halfRectWidth * transform.localScale.x - halfRectWidth * resolutionScale.x;
		
		if(scalingCenter == ScalingCenter.Right)
		{
			addHalfRectPos.x *= -1.0f;
		}
		else if(scalingCenter == ScalingCenter.Center)
		{
			addHalfRectPos.x = 0.0f;
		}

		if(positionScalingMode == PositionScalingMode.Global)
		{
			transform.position += addHalfRectPos;
		}
		else
		{
			transform.localPosition += addHalfRectPos;
		}
	}
}
