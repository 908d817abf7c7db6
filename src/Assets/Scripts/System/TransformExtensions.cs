/*
 * Extension methods that set one component of a Transform's world position, local position, local
 * scale or Euler angles, or add to one local position component. Each reads the whole Vector3,
 * edits that copy and writes it back. A component cannot be assigned through the property
 * directly, because the property returns a struct.
 */
using UnityEngine;

/// <summary>
/// Transformの位置・回転・拡大の1要素だけを変える拡張メソッド
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// World position: under a rotated or scaled parent, this can change every component of
	/// localPosition.
	/// </summary>
	public static void SetPositionX( this Transform transform, float x )
	{
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
	}
	public static void SetPositionY( this Transform transform, float y )
	{
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
	}
	public static void SetPositionZ( this Transform transform, float z )
	{
		Vector3 pos = transform.position;
		pos.z = z;
		transform.position = pos;
	}

	public static void SetLocalPositionX( this Transform transform, float x )
	{
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}
	public static void SetLocalPositionY( this Transform transform, float y )
	{
		Vector3 pos = transform.localPosition;
		pos.y = y;
		transform.localPosition = pos;
	}

	/// <summary>
	/// Adds in parent space, so a local x of 3 plus 2 gives 5.
	/// </summary>
	public static void AddLocalPositionX( this Transform transform, float x )
	{
		Vector3 pos = transform.localPosition;
		pos.x += x;
		transform.localPosition = pos;
	}
	public static void AddLocalPositionY( this Transform transform, float y )
	{
		Vector3 pos = transform.localPosition;
		pos.y += y;
		transform.localPosition = pos;
	}

	public static void SetLocalScaleX( this Transform transform, float x )
	{
		Vector3 scale = transform.localScale;
		scale.x = x;
		transform.localScale = scale;
	}
	public static void SetLocalScaleY( this Transform transform, float y )
	{
		Vector3 scale = transform.localScale;
		scale.y = y;
		transform.localScale = scale;
	}
	public static void SetLocalScaleZ( this Transform transform, float z )
	{
		Vector3 scale = transform.localScale;
		scale.z = z;
		transform.localScale = scale;
	}

	/// <summary>
	/// eulerAngles reads back normalized values from 0 to 360. The other two axes written back may
	/// differ from what was set earlier, though they give the same rotation.
	/// </summary>
	public static void SetEulerAngleX( this Transform transform, float x )
	{
		Vector3 angle = transform.eulerAngles;
		angle.x = x;
		transform.eulerAngles = angle;
	}
	public static void SetEulerAngleY( this Transform transform, float y )
	{
		Vector3 angle = transform.eulerAngles;
		angle.y = y;
		transform.eulerAngles = angle;
	}
}
