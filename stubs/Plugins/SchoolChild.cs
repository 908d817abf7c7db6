// Stand-in for the Fish Flocking asset's SchoolChild (Unluck Software) as the game customised it: a fish of a school, and the game's fish size classes.
using UnityEngine;

public class SchoolChild : MonoBehaviour
{
	// 魚のサイズ. 0..3 are monster, big, middle, small (LandingGUI's sprite names, DebugManager's labels and
	// FishManager's appeal switch index them so); DebugManager steps None + 1 to the first size, so None is -1;
	// GiantBig (ヌシ) comes after the four.
	public enum SizeType
	{
		None = -1,
		Monster,
		Big,
		Middle,
		Small,
		GiantBig,
	}
}
