/*
 * Gives other code access to the player's boat and controls it. Casting freezes the boat by
 * zeroing its speed and disabling its Update, and the boat's texture is swapped by loading
 * boat/boat_NN from Resources.
 */
using UnityEngine;

/// <summary>
/// ボートマネージャー
/// プレイヤーのボートの取得・キャスティング中の停止・テクスチャ変更
/// </summary>
public class BoatManager : Singleton<BoatManager>
{
	// ボートの種類（テクスチャ boat/boat_00 ～ boat_05 の番号）
	public enum BoatType
	{
		Boat00,
		Boat01,
		Boat02,
		Boat03,
		Boat04,
		Boat05,
	}

	[SerializeField]
	private Boat	m_Boat;			// プレイヤーのボート

	public Boat getBoat()
	{
		return m_Boat;
	}

	public Vector3 getPosition()
	{
		return m_Boat.transform.position;
	}

	/// <summary>
	/// キャスティング中はボートを操作しない
	/// </summary>
	public void setCasting(bool isCasting)
	{
		if (isCasting)
		{
			m_Boat.stop();
		}
		// Disabling the component stops Boat.Update, so pad input is ignored until
		// setCasting(false) enables it again.
		m_Boat.enabled = !isCasting;
	}

	/// <summary>
	/// ボートの移動状態を初期化
	/// </summary>
	public void resetParam()
	{
		m_Boat.stop();
	}

	/// <summary>
	/// ボートのテクスチャ変更
	/// </summary>
	public void setBoatTextureChange(BoatType boatType)
	{
		// BoatType value 3 gives the path boat/boat_03; if the texture or the renderer is missing,
		// the material is left unchanged.
		Texture texture = Resources.Load<Texture>("boat/boat_" + ((int)boatType).ToString("D2"));
		MeshRenderer boatRenderer = m_Boat.GetComponent<MeshRenderer>();
		if (texture && boatRenderer)
		{
			boatRenderer.material.mainTexture = texture;
		}
	}
}
