/*
 * Sends a named message to a target object when its collider is pressed and again every frame it
 * stays held, so the target acts repeatedly. It does nothing when the target or the message name
 * is null.
 */
using UnityEngine;

/// <summary>
///押している間、対象にメッセージを送るボタン
/// </summary>
public class ButtonDown : MonoBehaviour {
    [SerializeField] GameObject targetObj;
    [SerializeField] string sendMessage;

	/// <summary>
	/// ボタンを押した時
	/// </summary>
    void OnMouseDown()
    {
        if ( targetObj != null && sendMessage != null )
        {
            targetObj.SendMessage(sendMessage);
        }
    }

	/// <summary>
	/// ボタンを押したままドラッグした時
	/// </summary>
    void OnMouseDrag()
    {
        if ( targetObj != null && sendMessage != null )
        {
            targetObj.SendMessage(sendMessage);
        }
    }
}
