/*
 * Button handler for one lure icon during play. It equips the lure whose LureIndex it holds, moves
 * the selection cursor onto that icon, resets the fish range box to its wait phase and plays a
 * click sound.
 */
using UnityEngine;

public class LureIconSelect : MonoBehaviour
{
	[SerializeField]
	private int LureIndex;

	[SerializeField]
	private GameObject m_SelectCursor;  // 選択中カーソル

	[SerializeField]
	private GameObject m_LureEquip;  // 選択する位置
	
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// ルアー選択切り替えボタン
	/// </summary>
	public void pushLureIcon()
	{
		//ルアー切り替え
		Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = (BassLure.LureType)LureIndex;

		// m_LureEquip must have a child named "Icon_" plus the index, e.g. Icon_2 for LureIndex 2.
		// Only x and y are copied, so the cursor keeps its own depth.
		GameObject equipLure = m_LureEquip.transform.Find ("Icon_" + LureIndex.ToString ()).gameObject;

		m_SelectCursor.transform.localPosition = new Vector3 (
			equipLure.transform.localPosition.x,
			equipLure.transform.localPosition.y,
			m_SelectCursor.transform.localPosition.z
		);

		Singleton<FishManager>.Instance.fishRangeBox.changeBox();
		Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();

        //SE再生
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
	 
}
