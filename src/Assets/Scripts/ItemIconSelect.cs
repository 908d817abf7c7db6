/*
 * Handles a tap on one item icon, whose index comes from m_IconIndex. If the item is not active,
 * it opens the appeal booster window or the use window when the player owns some, and the purchase
 * window when none are owned. If the item is already active, Appeal and TargetScope open a
 * confirmation window with the current target. Any other active item only plays a cancel sound.
 */
using UnityEngine;

public class ItemIconSelect : MonoBehaviour {

    [SerializeField]
    private int m_IconIndex;
	[SerializeField]
	private PurchaseWindowGUI m_PurchaseGUI;
	[SerializeField]
	private UseItemWindowGUI m_UseItemGUI;
	[SerializeField]
	private AppealBoosterGUI m_AppealBoosterGUI;
	[SerializeField]
	private UseItemConfirmationWindow m_UseConfirmationGUI;

	void Start () {
	
	}
	
	void Update () {
	
	}


	public void PressItemIcon()
	{


		// During a tournament, taps on the BigFishSearcher icon are ignored.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
		{
			// 効果範囲内だけ表示.
			if( m_IconIndex == (int)ItemManager.ItemName.BigFishSearcher )
			{
				return;
			}
		}




		// アイテムがなかったら.
		if( ItemManager.Instance.FlagCheck(Bass3Define.ItemFlags[m_IconIndex]) == false )
		{
			Singleton<GameManager>.Instance.NpcPauseFlag = false;

			Singleton<StageFlow>.Instance.IsTimeTimer = false;


			if(Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(m_IconIndex) > 0)
			{
				// アピールブースターか釣ったバスの方角を見る　ターゲットスコープ
				if( m_IconIndex == (int)ItemManager.ItemName.Appeal ||
					m_IconIndex == (int)ItemManager.ItemName.TargetScope )
				{
					m_AppealBoosterGUI.ItemID = (ItemManager.ItemName)m_IconIndex;
					m_AppealBoosterGUI.OpneAppealBoosterGUI();
				}
				else
				{
					m_UseItemGUI.OpneUseItemWindow( m_IconIndex );
				}
			}
			else
			{
				// 持ってないないで購入.
				m_PurchaseGUI.OpenPurchaseWindow( m_IconIndex );
			}

			Singleton<SoundManager>.Instance.PlaySE ("seButton");
		}
		// あったとしてアピールブースターか釣ったバスの方角を見る
		else if( m_IconIndex == (int)ItemManager.ItemName.Appeal ||
		        m_IconIndex == (int)ItemManager.ItemName.TargetScope )
		{
			Singleton<GameManager>.Instance.NpcPauseFlag = false;
			
			Singleton<StageFlow>.Instance.IsTimeTimer = false;
			
			// アピールブースター.
			if( m_IconIndex == (int)ItemManager.ItemName.Appeal )
			{
				m_UseConfirmationGUI.OpneUseItemWindow( m_IconIndex, ItemManager.Instance.AppealBoosterTargetIndex);
			}
			// 釣ったバスの方角を見る
			else
			{
				m_UseConfirmationGUI.OpneUseItemWindow( m_IconIndex, ItemManager.Instance.BigFishSearcherTargetIndex);
			}

			Singleton<SoundManager>.Instance.PlaySE("seButton");
		}
		else
		{
			Singleton<SoundManager>.Instance.PlaySE ("seCancel");
		}


	}
}
