/*
 * Shows the first-start shop's category tabs and lights the icon whose index matches the manager's
 * current shop index, both on enable and every frame; the OK button swaps the game GUI for the
 * name-edit GUI.
 */
using UnityEngine;

public class FirstStartShopMenuGUI : MonoBehaviour {
	private readonly string[] IconName = new string[]{"button_shop_k_face_","button_shop_k_body_"};
	[SerializeField]
	private tk2dSprite[] m_CategoryIcon = null;
	[SerializeField]
	private GameObject mGameGUI = null;
	[SerializeField]
	private GameObject mNameEditGUI = null;
	// Use this for initialization

	void OnEnable(){
		CategoryIconUpdate();
	}
	void Update () {
		CategoryIconUpdate();
	}
	
	void CategoryIconUpdate(){

		for(int i = 0;i < m_CategoryIcon.Length; i++){
			if(Singleton<FirstStartShopGUIManager>.Instance.CurrentShopIndex == i){
				// Sprite names join IconName[i] with on or off, so m_CategoryIcon can have at most
				// two entries.
				m_CategoryIcon[i].SetSprite(IconName[i] + "on");
			}else{
				m_CategoryIcon[i].SetSprite(IconName[i] + "off");
			}
		}
	}

	void TouchOkButton(){
		mGameGUI.SetActive(false);
		mNameEditGUI.SetActive(true);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	} 
}
