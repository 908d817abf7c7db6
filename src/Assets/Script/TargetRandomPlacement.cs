/*
 * Moves this object from the local position stored in Start by a random offset up to m_RandomXYZ
 * on each axis, with an independent sign for each axis.
 */
using UnityEngine;

public class TargetRandomPlacement : MonoBehaviour
{
	[SerializeField] private Vector3 m_RandomXYZ;
	Vector3 mLoacalInitPosition;

	// Use this for initialization
	void Start()
	{
		//localPosition
		mLoacalInitPosition = transform.localPosition;
	}

	/// <summary>
	/// Before Start runs the stored position is zero, so the offset would be taken from the parent
	/// origin.
	/// </summary>
	public void randomLocalPosition()
	{
		float ax = Random.Range(0f, m_RandomXYZ.x);
		float ay = Random.Range(0f, m_RandomXYZ.y);
		float az = Random.Range(0f, m_RandomXYZ.z);
		bool randomx = isRandomResult();
		bool randomy = isRandomResult();
		bool randomz = isRandomResult();

		ax = (randomx) ? ax : -ax;
		ay = (randomy) ? ay : -ay;
		az = (randomz) ? az : -az;

		transform.localPosition = mLoacalInitPosition + new Vector3(ax, ay, az);
	}
	private bool isRandomResult()
	{
		return (Random.Range(0, 2) == 0) ? true : false;
	}
}
