using UnityEngine;

/// <summary>
/// キャスティングポイントに設置し、
/// 地面にレイが当たっているかを判定する
/// </summary>
public class CastPoint : MonoBehaviour
{
	//コンポーネントの取得============================
	/// <summary>
	/// 地面のレイヤーマスク
	/// </summary>
	private LayerMask mLayerMask;

	//変数宣言=======================================
	/// <summary>
	/// レイが当たっているか
	/// </summary>
	private bool mIsHitRay;

	/// <summary>
	/// キャスティング距離(初期値0f)
	/// </summary>
	private readonly float[] CastingRange = { 0.0f, 10.0f, 20.0f, 30.0f, 1000.0f };

	/// <summary>
	/// レイが射出される距離
	/// </summary>
	private float[] RayDist = { 2.0f, 2.25f, 2.5f, 3.0f };

	// Use this for initialization
	void Start()
	{
		mLayerMask = 1 << LayerMask.NameToLayer("Ground") |
			1 << LayerMask.NameToLayer("AquaticGround");
	}

	// Update is called once per frame
	void Update()
	{
		//射出位置をずらす
		Vector3 rayPos = transform.position - transform.forward * 0.25f;
		rayPos.y -= 0.15f;
		Ray ray = new Ray(rayPos, transform.forward);

		RaycastHit hit;

		//地面にレイを当て、当たったらtrue
		float toSandFishDist = 0.0f;
		float toCastDist = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;

		int indexStart = 0;
		int indexEnd = 1;

		for (int i = 0; i < CastingRange.Length; i++)
		{
			if (CastingRange[indexStart] <= toCastDist && toCastDist <= CastingRange[indexEnd])
			{
				toSandFishDist = RayDist[i];
				break;
			}

			indexStart++;
			indexEnd++;
		}

		if (Physics.Raycast(ray, out hit, toSandFishDist, mLayerMask))
		{
			mIsHitRay = true;
		}
		else
		{
			mIsHitRay = false;
		}


	}

	/// <summary>
	/// 地面にレイが当たっているか
	/// </summary>
	public bool IsHitRay
	{
		get { return mIsHitRay; }
	}
}
