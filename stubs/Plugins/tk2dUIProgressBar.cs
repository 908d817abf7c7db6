// Stand-in for 2D Toolkit's tk2dUIProgressBar (Unikron Software): keeps its value (0..1).
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent = 0f;

	public float Value { get { return percent; } set { percent = Mathf.Clamp01(value); } }
}
