/*
 * Holds one mission's map and reports whether it is ready; each Mission registers itself with the
 * MissionManager singleton on Awake.
 */
using UnityEngine;

public class Mission : MonoBehaviour
{
	public enum ClearType
	{
		FishNum, FishTypeNum, FishWeightSum, Target,
	}

	public enum FieldType
	{
		SpringWetland,
		ShineRiver,
		RockyStream,
		Num
	}

	public enum LimitType
	{
		Time, Casting
	};

	// マップ名
	[SerializeField]
	private string _MapName;
	private Map   mMap;

	void Awake()
	{
		Singleton<MissionManager>.Instance.RegisterMission(this);
	}

	void Start () 
	{
	}

	public bool isCompletePreparation()
	{
		bool isComplete = true;

		if(mMap == null || !mMap.gameObject.activeSelf)	isComplete = false;

		return isComplete;
	}

	public void RegisterMap(Map map)
	{
		if(map == null)	return;

		// Only one map stays active: registering a new one hides the previous map's GameObject,
		// and null input keeps the current map.
		if(mMap != null) mMap.gameObject.SetActive(false);

		mMap = map;
	}

	public Map Map { get { return mMap; } }
}
