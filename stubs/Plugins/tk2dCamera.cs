// Stand-in for 2D Toolkit's tk2dCamera (Unikron Software): the screen's resolution and the game's native one.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	// The game is laid out for 960x640 (its original iPhone screen, also the Screen stand-in's default size).
	[SerializeField] Vector2 nativeResolution = new Vector2(960f, 640f);

	public Vector2 NativeResolution { get { return nativeResolution; } set { nativeResolution = value; } }
	public Vector2 TargetResolution { get { return new Vector2(Screen.width, Screen.height); } }
}
