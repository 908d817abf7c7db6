/*
 * Lets a scene object take part in in-app purchases: it registers itself with PurchaseManager on
 * Start, hands itself to the manager to buy, and on completion messages the configured target.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseInfo : MonoBehaviour
{
	// Inspectorから編集できます。
	[SerializeField] private string productID;
	[SerializeField] private GameObject callbackTarget;
	[SerializeField] private string callbackMethodName;

	// Use this for initialization
	void Start ()
	{
		PurchaseManager.Instance.RegisterPurchaseInfo(this);
	}
	void OnDestroy()
	{
		// IsAlive checks only the cached manager, so teardown never triggers a scene search or an
		// error log.
		if(PurchaseManager.IsAlive)
		{
			PurchaseManager.Instance.UnregisterPurchaseInfo(this);
		}
	}

	public void StartPurchase()
	{
		PurchaseManager.Instance.StartPurchase(this);
	}

	public void OnPurchased()
	{
		if(callbackTarget == null || callbackMethodName == null)
		{
			return;
		}
		
		callbackTarget.SendMessage(callbackMethodName);

		DebugManager.Instance.DebugLog("OnPurchased:"+productID);
	}

	public string ProductID{get{return productID;}}
}
