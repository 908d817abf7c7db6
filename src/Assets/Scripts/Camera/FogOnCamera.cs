using UnityEngine;

/// <summary>
/// このカメラで描く間だけフォグをかける
/// </summary>
public class FogOnCamera : MonoBehaviour
{
	[SerializeField]
	private Color	m_FogColor = Color.gray;
	[SerializeField]
	private float	m_FogEndDistance = 10.0f;

	private bool	mRevertFog;
	private Color	mRevertFogColor;
	private float	mRevertFogEndDistance;

	/// <summary>
	/// Fog settings are global. They are saved before this camera renders and restored in
	/// OnPostRender, so other cameras are unaffected.
	/// </summary>
	void OnPreRender()
	{
		mRevertFog = RenderSettings.fog;
		mRevertFogColor = RenderSettings.fogColor;
		mRevertFogEndDistance = RenderSettings.fogEndDistance;
		RenderSettings.fog = true;
		RenderSettings.fogColor = m_FogColor;
		RenderSettings.fogEndDistance = m_FogEndDistance;
	}

	void OnPostRender()
	{
		RenderSettings.fog = mRevertFog;
		RenderSettings.fogColor = mRevertFogColor;
		RenderSettings.fogEndDistance = mRevertFogEndDistance;
	}

	public void SetFogColor(Color color)
	{
		// New values take effect at the next OnPreRender.
		m_FogColor = color;
	}

	public void SetFogEndDistance(float distance)
	{
		m_FogEndDistance = distance;
	}
}
