using UnityEngine;

public class ResidentSystem :Singleton<ResidentSystem> {

		// Use this for initialization
		void Awake ()
		{
				// The first instance found survives scene loads; any later duplicate destroys
				// itself.
				if(Singleton<ResidentSystem>.Instance == this )
				{
						DontDestroyOnLoad(gameObject);
				} else {
						Destroy(gameObject);
						return;
				}
		}

		// Update is called once per frame
		void Update ()
		{

		}
}
