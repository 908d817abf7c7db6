/*
 * Turns a lure button's object name into a lure index. When pressed, it pauses the stage timer,
 * hands that index to the equip window and opens the purchase dialog for it, unless IsSpecificLook
 * has been set.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class PushReleaseLure : MonoBehaviour {
	//外部属性：ルアーを購入するか確認をするウインドウ
	[SerializeField]
    [Header("購入ウインドウ")]
	private LureStrengtheningDialogGUI m_PurchaseWindowGUI;
	
	//外部属性：ルアーを選択するウインドウ
	[SerializeField]
    [Header("ルアーのウインドウ")]
	private EquipWindow m_EquipWindow;
			
	//ルアーが解放されているかどうかのフラグ
	private bool isLooked;
	//特定のルアーと認識していいかどうかのフラグ
	private bool isSpecificLook;
	//回収されたルアーのインデックス
	private int mIndex;
	
	//外部プロパティ
	public bool IsSpecificLook{
		set{isSpecificLook = value;}
	}
	
	void Awake(){
		//フラグを解放されているルアーに登録
		isLooked = true;	
		//正規表現を使い数値のインデックスを取得
		Regex rep = new Regex("[^0-9]");
		// Every non-digit is stripped and the rest parsed, so "Lure1_2" gives 12. The name must
		// contain a digit or int.Parse throws.
		mIndex = int.Parse(rep.Replace(gameObject.name,string.Empty));
	}
	
	void Update () {
	}
	
	void PushButton(){
		//ルアーが解放されている時のみ実行、アイテム画面から呼び出される時は実行しない
		if(isLooked && !isSpecificLook){
			//購入ウインドウを開き、選択されたルアーに対応するルアー画面の情報を購入ウインドウに送る。
			Singleton<StageFlow>.Instance.IsTimeTimer = false;
			// The dialog object is activated before OpenLureBuyDialogGUI is called on it.
			m_PurchaseWindowGUI.gameObject.SetActive(true);
			m_EquipWindow.ReleaseIndex = mIndex;
			m_PurchaseWindowGUI.OpenLureBuyDialogGUI(mIndex);
		}
	}
}
