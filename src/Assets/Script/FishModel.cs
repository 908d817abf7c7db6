using UnityEngine;

/// <summary>
/// Add as a component; Unity invokes these callbacks, never construct with new.
/// </summary>
public class FishModel : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
