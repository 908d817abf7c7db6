using UnityEngine;

// RayCast用スクリプト

public class RayCast : MonoBehaviour {

    public LayerMask mask;

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// forward軸のレイキャスト
    /// </summary>
    /// <param name="rayDist"> レイが飛ばす距離 </param>
    /// <param name="isRevers"> レイが飛ばす方向を反対にするか否か </param>
    public bool forwardRay(float rayDist, bool isRevers = false)
    {
        // forward軸
        Vector3 dir = transform.forward;
        if (isRevers)
        {
            dir = -transform.forward;
        }

        Ray ray = new Ray(transform.position, dir);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, rayDist, mask))
        {
            return true;
        }
        else
        {
            Debug.DrawRay(ray.origin, ray.direction, Color.blue);
        }

        return false;
    }


    /// <summary>
    /// right軸のレイキャスト
    /// </summary>
    /// <param name="rayDist"> レイが飛ばす距離 </param>
    /// <param name="isRevers"> レイが飛ばす方向を反対にするか否か </param>
    public bool rightRay(float rayDist, bool isRevers = false)
    {
        // right軸  
        Vector3 dir = transform.right;
        if (isRevers)
        {
            dir = -transform.right;
        }

        Ray ray = new Ray(transform.position, dir);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, rayDist, mask))
        {
            return true;
        }
        else
        {
            Debug.DrawRay(ray.origin, ray.direction, Color.red);
        }

        return false;
    }


    /// <summary>
    /// up軸のレイキャスト
    /// </summary>
    /// <param name="rayDist"> レイが飛ばす距離 </param>
    /// <param name="isRevers"> レイが飛ばす方向を反対にするか否か </param>
    public bool upRay(float rayDist, bool isRevers = false)
    {
        // up軸  
        Vector3 dir = transform.up;
        if (isRevers)
        {
            dir = -transform.up;
        }

        Ray ray = new Ray(transform.position, dir);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, rayDist, mask))
        {
            return true;
        }
        else
        {
            Debug.DrawRay(ray.origin, ray.direction, Color.green);
        }

        return false;
    }
}
