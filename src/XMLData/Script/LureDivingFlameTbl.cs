/*
 * Keeps a table of lure diving frame entries with min, max and frame values, held at DataNum
 * entries by an editor validation hook.
 */
using UnityEngine;
using System;

public class LureDivingFlameTbl : MonoBehaviour {

	/// <summary>
	/// Static and not readonly; sets both the initial array size and the length that OnValidate
	/// enforces.
	/// </summary>
	public static int DataNum = 20;
	[Serializable]public class LureDivingFlameInfo{
		//パラメータの最小
		public float FlameMinParam = -1 ;
		//パラメータの最大
		public float FlameMaxParam = -1 ;
		//フレーム
		public float Flame = -1 ;
	}
	
	[SerializeField]
	private LureDivingFlameInfo [] m_LureFlameInfo = new LureDivingFlameInfo[DataNum];

	public LureDivingFlameInfo [] getLureFlameInfoTbl(){
		return m_LureFlameInfo;
	}
	public LureDivingFlameInfo  getLureFlameInfoTbl( int index ){
		return m_LureFlameInfo[index];
	}

	/// <summary>
	/// When the array exists but its length differs, Array.Resize trims extra entries or adds null
	/// slots. A null array is left as it is.
	/// </summary>
	void OnValidate()
	{
		if( m_LureFlameInfo != null )
		{
			if ( m_LureFlameInfo.Length != DataNum )
			{
				Array.Resize(ref m_LureFlameInfo, DataNum);
			}
		}
	}
}
