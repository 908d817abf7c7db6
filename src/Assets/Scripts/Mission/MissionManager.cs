/*
 * Keeps the current Mission and reports whether both the mission and its map are ready.
 */
using UnityEngine;

public class MissionManager : Singleton<MissionManager>
{
	private Mission mMission;

	void Awake ()
	{
	}

	void Start () 
	{
	}

	public bool isCompletePreparation(){
		bool isComplete = true;

		if(mMission == null || !mMission.gameObject.activeSelf || !mMission.isCompletePreparation())	isComplete = false;

		return isComplete;
	}

	public void RegisterMission(Mission mission)
	{
		if(mission == null)	return;

		// Registering another mission deactivates the earlier mission's GameObject, so only the
		// latest stays current.
		if(mMission != null) mMission.gameObject.SetActive(false);

		mMission = mission;
	}

	public Mission Mission { get { return mMission; } }
}
