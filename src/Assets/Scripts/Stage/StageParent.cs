/*
 * Switches which course is shown. StageChange activates only the stage whose index equals the
 * course number and moves the camera to that course's marker, and SkyChange sets the skybox for
 * GameManager's current weather. All three arrays are indexed by enum value, so their order must
 * match GameManager.CourseType and GameManager.Weather.
 */
using UnityEngine;

/// <summary>
/// ステージ（コース）の親
/// コースの切替、空の切替、コース毎のカメラ位置
/// </summary>
public class StageParent : Singleton<StageParent>
{
	[SerializeField]
	private GameObject[]	m_Stage;				// コース毎のステージ（GameManager.CourseType順）
	[SerializeField]
	private Transform		m_Camera;				// ステージを映すカメラ
	[SerializeField]
	private Transform[]		m_StageCameraTrans;		// コース毎のカメラ位置（GameManager.CourseType順）
	[SerializeField]
	private Material[]		m_SkyMaterial;			// 天気毎の空（GameManager.Weather順）

	/// <summary>
	/// コース切替
	/// </summary>
	public void StageChange(GameManager.CourseType courseType)
	{
		for (int i = 0; i < m_Stage.Length; i++)
		{
			// Every other course is deactivated, so only one stage is visible at a time.
			m_Stage[i].SetActive(i == (int)courseType);
		}
		StageChangeCamera(courseType);
	}

	/// <summary>
	/// カメラをコースの位置へ
	/// </summary>
	public void StageChangeCamera(GameManager.CourseType courseType)
	{
		if (m_Camera == null)
		{
			return;
		}
		m_Camera.position = m_StageCameraTrans[(int)courseType].position;
		m_Camera.rotation = m_StageCameraTrans[(int)courseType].rotation;
	}

	/// <summary>
	/// 今の天気の空にする
	/// </summary>
	public void SkyChange()
	{
		int weather = (int)Singleton<GameManager>.Instance.getWeather();
		// An out-of-range weather value leaves the current skybox unchanged.
		if (weather >= 0 && weather < m_SkyMaterial.Length)
		{
			RenderSettings.skybox = m_SkyMaterial[weather];
		}
	}
}
