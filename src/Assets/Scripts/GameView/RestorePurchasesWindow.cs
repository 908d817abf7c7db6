/*
 * Confirmation window for restoring purchases, with two states. Open shows the confirm buttons and
 * text, OK asks PurchaseManager to start the restore, and Complete swaps to the tap-next button
 * and completion text. Close only hides the root object.
 */
using UnityEngine;

/// <summary>
/// Restore確認ウインドウ
/// </summary>
public class RestorePurchasesWindow : MonoBehaviour
{
	[SerializeField] private tk2dTextMesh			textMesh;
	[SerializeField] private GameObject				okButton;
	[SerializeField] private GameObject				cancelButton;
	[SerializeField] private GameObject				tapNextButton;
	[SerializeField] private GameObject				confirmText;
	[SerializeField] private GameObject				completeText;

	public void Open()
	{ 
		this.gameObject.SetActive(true);
		okButton.SetActive(true);
		cancelButton.SetActive(true);
		tapNextButton.SetActive(false);
		confirmText.SetActive(true);
		completeText.SetActive(false);
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The display stays in the confirm state until Complete is called.
	/// </summary>
	public void OK()
	{ 
		PurchaseManager.Instance.StartRestore();
	}

	public void Complete()
	{ 
		Singleton<DebugManager>.Instance.DebugLog("Complete Display");

		okButton.SetActive(false);
		cancelButton.SetActive(false);
		tapNextButton.SetActive(true);
		confirmText.SetActive(false);
		completeText.SetActive(true);
	}

	/// <summary>
	/// The body is empty, so calling this changes nothing; hiding is done through Close.
	/// </summary>
	public void Cancel()
	{ 
	}



}
