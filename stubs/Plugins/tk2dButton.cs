// Stand-in for 2D Toolkit's tk2dButton (Unikron Software): a host's Press() does what a tap does.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public Camera viewCamera;
	public GameObject targetObject = null;
	public string messageName = "";

	public event ButtonHandlerDelegate ButtonPressedEvent;
	public event ButtonHandlerDelegate ButtonAutoFireEvent;
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	// Forgets the camera, so that the next one set is used.
	public void ResetCamera() { viewCamera = null; }

	// Host side: a tap, in 2D Toolkit's order. Down, then auto-fire for the frame the button is held;
	// on release the message to targetObject, then Up, then Pressed. An inactive or disabled button,
	// or one whose collider is off, takes no tap, and one deactivated while held is not released (its coroutine stops in 2D Toolkit).
	public void Press()
	{
		if (Hold()) Release();
	}

	// Host side: the finger goes down and stays (Down, auto-fire); false if the button takes no tap.
	public bool Hold()
	{
		Collider hit = GetComponent<Collider>();
		if (!isActiveAndEnabled || (hit != null && !hit.enabled)) return false;
		if (ButtonDownEvent != null) ButtonDownEvent(this);
		if (ButtonAutoFireEvent != null) ButtonAutoFireEvent(this);
		return true;
	}

	// Host side: the finger held on the button is lifted (the message, Up, Pressed).
	public void Release()
	{
		if (!isActiveAndEnabled) return;
		if (targetObject) targetObject.SendMessage(messageName);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
	}
}
