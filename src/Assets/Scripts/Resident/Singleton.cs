/*
 * Caches the one scene component of type T: Instance searches the scene when the cache is empty
 * and logs an error if none exists, IsAlive reads only the cache, and IsCreateAlive searches
 * without logging.
 */
using UnityEngine;


public class Singleton<T>:MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;
	
	public static T Instance {
		get{
			if(mInstance == null)
			{
				mInstance = (T)FindObjectOfType(typeof (T));
				if (mInstance == null)
				{
					Debug.LogError ("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}
			return mInstance;
		}
	}
    public static bool IsAlive
    {
        get
        {
            if (mInstance == null)
            {
                return false;
            }
            return true;
        }
    }
    public static bool IsCreateAlive
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (T)FindObjectOfType(typeof (T));
                if (mInstance == null)
                {
                    return false;
                }
                return true;
            }
            return true;
        }
    }
	
	void OnDestroy()
	{
        // Only the cached object clears the cache, so destroying a duplicate leaves the surviving
        // instance reachable.
        if (this == mInstance)
        {
            mInstance = null;
        }
	}
}
