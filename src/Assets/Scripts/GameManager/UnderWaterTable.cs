/*
 * Exposes per-stage fog start and end arrays as get-only properties; the arrays themselves can
 * still be changed element by element.
 */
using UnityEngine;

/// <summary>
/// 海中用テーブル
/// </summary>
public class UnderWaterTable : MonoBehaviour
{
	[SerializeField]
	private float[]		m_StageFishFogStart;
	[SerializeField]
	private float[]		m_StageFishFogEnd;

	void Start ()
	{
		
	}

	public float[] StageFishFogStart
	{
		get {
			return m_StageFishFogStart;
		}
	}

	public float[] StageFishFogEnd
	{
		get {
			return m_StageFishFogEnd;
		}
	}
	
}
