/*
 * Exposes a force vector that is set in the inspector, through a read-only property.
 */
using UnityEngine;

public class WaterCollision : MonoBehaviour {

    [SerializeField]
    private Vector3 _WaterForce;

	// Use this for initialization
	void Start () {
	    

	}

    public Vector3 WaterForce
    {
        get { return this._WaterForce; }
    }
}
