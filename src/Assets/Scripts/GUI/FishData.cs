/*
 * Displays one fish record: SetFishData pushes the minutes, seconds, weight and length into their
 * number counters and sets the name sprite from the given sprite name.
 */
using UnityEngine;

public class FishData : MonoBehaviour {
	[SerializeField]
	private NumberCounter minutes = null;
	[SerializeField]
	private NumberCounter seconds = null;

	[SerializeField]
	private tk2dSprite targetName = null;
	
	[SerializeField]
	private NumberCounter weight = null;
	[SerializeField]
	private NumberCounter length = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetFishData(int minutes_data,int seconds_data,float weight_data,float length_data,string fish_name_data){
		minutes.SetNum(minutes_data);
		seconds.SetNum(seconds_data);

		weight.SetNum (weight_data);
		length.SetNum (length_data);

		targetName.SetSprite (fish_name_data);
	}
}
