/*
 * Holds one inspector-set group of fog start distances and fog colours for two camera states, the
 * fight camera and the cast-point camera, and hands the whole group to callers through a single
 * getter.
 */
using UnityEngine;

public class CameraSettingParamTbl : MonoBehaviour {

	[System.Serializable]public struct CameraSettingParam{		// パラメーターテーブル構造体
		[SerializeField,Tooltip("UnderFightCameraのフォグがかかり始める距離")]
		public float[] UnderFightCameraFogParam;
		[SerializeField,Tooltip("CastPointCameraFogParamのフォグがかかり始める距離")]
		public float[] CastPointCameraFogParam;
		[SerializeField,Tooltip("CastPointCameraFogフォグの色")]
		public Color[] CastPointCameraFogColor;
		[SerializeField,Tooltip("CastPointFogOnColorフォグの色")]
		public Color[] CastPointFogOnColor;
		[SerializeField,Tooltip("UnderFightCameraフォグの色")]
		public Color[] UnderFightCameraFogColor;
		[SerializeField,Tooltip("UnderFightCameraFogOnフォグの色")]
		public Color[] UnderFightFogOnColor;
}
	[SerializeField]
	private CameraSettingParam	 m_CameraSettingParam;
// --------------------------------------------------------------------
	//getter
	public CameraSettingParam getCameraSettingParam() {
		// Returns a copy of the struct, but its array fields still point to the stored arrays, so
		// changing an element changes the table itself.
		return m_CameraSettingParam;
	}
}
