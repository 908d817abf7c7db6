/*
 * Spawns NPC boats from one prefab at the configured points, with a count picked from the game
 * mode, and keeps them so they can be hidden, re-textured or destroyed. Each NPC takes an id from
 * GetNpcId in call order, and that id indexes a per-NPC list of caught fish filled through
 * SetGetFish. The query methods scan one NPC's list, optionally filtered by fish type, to give
 * counts, total and maximum weights, the longest length and the tournament best-three total.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NPCマネージャー
/// NPCの生成・破棄・表示と、NPCが釣った魚の記録
/// </summary>
public class NPCManager : Singleton<NPCManager>
{
	/// <summary>
	/// NPCが釣った魚
	/// </summary>
	public class NPCGetFishList
	{
		public FishManager.FishType	fishType;		// 魚の種類
		public int					scale;			// サイズ（0:モンスター 1:大 2:中 3:小）
		public float				weight;			// 重さ
		public float				length;			// 長さ
	}

	// トーナメントの総重量は上位3匹
	private const int TournamentTopNum = 3;

	[SerializeField]
	private GameObject		m_NpcPrefab;			// NPCのプレハブ（ボートが親）
	[SerializeField]
	private Transform[]		m_NpcPoint;				// NPCの配置位置
	[SerializeField]
	private FishInfoTbl		m_FishInfoTbl;			// 魚情報テーブル

	private List<GameObject>			mNpcObject = new List<GameObject>();
	/// <summary>
	/// One list per possible NPC, created in Awake, so valid ids run from 0 to NpcMaxNum - 1.
	/// </summary>
	private List<NPCGetFishList>[]	mGetFishList;
	private int							mNpcId;

	void Awake()
	{
		mGetFishList = new List<NPCGetFishList>[Bass3Define.NpcMaxNum];
		for (int i = 0; i < mGetFishList.Length; i++)
		{
			mGetFishList[i] = new List<NPCGetFishList>();
		}
	}

	void Start()
	{
		createNpc();
	}

	/// <summary>
	/// NPC生成
	/// </summary>
	public void createNpc()
	{
		if (m_NpcPrefab == null)
		{
			return;
		}

		// Resetting here makes the next GetNpcId calls hand out 0, 1, 2 and so on again.
		mNpcId = 0;

		int npcNum = getNpcNum();
		// Spawns the smaller of the mode's count and the number of points.
		for (int i = 0; i < npcNum && i < m_NpcPoint.Length; i++)
		{
			GameObject npc = (GameObject)Instantiate(m_NpcPrefab, m_NpcPoint[i].position, m_NpcPoint[i].rotation);
			npc.transform.parent = transform;
			mNpcObject.Add(npc);
		}
	}

	/// <summary>
	/// NPC破棄
	/// </summary>
	public void DestroyNpc()
	{
		for (int i = 0; i < mNpcObject.Count; i++)
		{
			if (mNpcObject[i] != null)
			{
				Destroy(mNpcObject[i]);
			}
		}
		mNpcObject.Clear();
	}

	// 今のモードで出すNPCの数
	private int getNpcNum()
	{
		GameManager gameManager = Singleton<GameManager>.Instance;
		// Checked in order: a mission uses its NPC data count, a tournament the maximum, the title
		// menu one per point, and anything else none.
		if (gameManager.GameStatus == GameManager.GameStatusNum.Mission)
		{
			return gameManager.GetMissionInformation.npcDataNum.Length;
		}
		if (gameManager.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			return Bass3Define.NpcMaxNum;
		}
		if (gameManager.getCurrentMenuMainTitleScene())
		{
			return m_NpcPoint.Length;
		}
		return 0;
	}

	/// <summary>
	/// NPCのID取得（生成順に0から）
	/// </summary>
	public int GetNpcId()
	{
		// Returns the current value and then advances it, so the first caller gets 0.
		return mNpcId++;
	}

	/// <summary>
	/// NPCの表示切替
	/// </summary>
	public void setNpcVisibleObject(bool isVisible)
	{
		for (int i = 0; i < mNpcObject.Count; i++)
		{
			if (mNpcObject[i] != null)
			{
				mNpcObject[i].SetActive(isVisible);
			}
		}
	}

	/// <summary>
	/// NPCのボートのテクスチャ変更
	/// </summary>
	public void setBoatTextureChange(int index, BoatManager.BoatType boatType)
	{
		if (index < 0 || index >= mNpcObject.Count || mNpcObject[index] == null)
		{
			return;
		}
		// The boat type is written as two digits, so type 3 loads "boat/boat_03" from Resources; a
		// missing texture or renderer leaves the boat unchanged.
		Texture texture = Resources.Load<Texture>("boat/boat_" + ((int)boatType).ToString("D2"));
		MeshRenderer boatRenderer = mNpcObject[index].GetComponent<MeshRenderer>();
		if (texture && boatRenderer)
		{
			// Renderer.material gives this renderer its own material instance, so only this NPC's
			// boat changes.
			boatRenderer.material.mainTexture = texture;
		}
	}

	public FishInfoTbl FishInfoTbl
	{
		get { return m_FishInfoTbl; }
	}

	/// <summary>
	/// NPCが釣った魚を記録
	/// </summary>
	public void SetGetFish(int id, NPCGetFishList getFish)
	{
		mGetFishList[id].Add(getFish);
	}

	// 釣果に数える魚か（Any は全種類）
	private bool isCountFish(NPCGetFishList fish, FishManager.FishType fishType)
	{
		return fishType == FishManager.FishType.Any || fish.fishType == fishType;
	}

	// 釣った匹数
	public int getFishNum(int id)
	{
		return getFishNum(id, FishManager.FishType.Any, 0.0f);
	}

	public int getFishNum(int id, FishManager.FishType fishType)
	{
		return getFishNum(id, fishType, 0.0f);
	}

	// 指定の重さ以上の匹数
	public int getFishNum(int id, float weight)
	{
		return getFishNum(id, FishManager.FishType.Any, weight);
	}

	public int getFishNum(int id, FishManager.FishType fishType, float weight)
	{
		int num = 0;
		foreach (NPCGetFishList fish in mGetFishList[id])
		{
			// The weight bound is inclusive, and a bound of 0 counts every fish of the type.
			if (isCountFish(fish, fishType) && fish.weight >= weight)
			{
				num++;
			}
		}
		return num;
	}

	// 総重量
	public float getTotalWeight(int id)
	{
		return getTotalWeight(id, FishManager.FishType.Any);
	}

	public float getTotalWeight(int id, FishManager.FishType fishType)
	{
		float total = 0.0f;
		foreach (NPCGetFishList fish in mGetFishList[id])
		{
			if (isCountFish(fish, fishType))
			{
				total += fish.weight;
			}
		}
		return total;
	}

	// 一番重い魚の重さ
	public float getMaxWeight(int id)
	{
		return getMaxWeight(id, FishManager.FishType.Any);
	}

	public float getMaxWeight(int id, FishManager.FishType fishType)
	{
		// Starting at 0 makes an NPC with no matching fish report 0.
		float max = 0.0f;
		foreach (NPCGetFishList fish in mGetFishList[id])
		{
			if (isCountFish(fish, fishType) && fish.weight > max)
			{
				max = fish.weight;
			}
		}
		return max;
	}

	// 一番長い魚の長さ
	public float getMaxLength(int id)
	{
		return getMaxLength(id, FishManager.FishType.Any);
	}

	public float getMaxLength(int id, FishManager.FishType fishType)
	{
		float max = 0.0f;
		foreach (NPCGetFishList fish in mGetFishList[id])
		{
			if (isCountFish(fish, fishType) && fish.length > max)
			{
				max = fish.length;
			}
		}
		return max;
	}

	// 一番長い魚の重さ（長さが同じなら重い方）
	public float getMaxWeightOfLength(int id)
	{
		return getMaxWeightOfLength(id, FishManager.FishType.Any);
	}

	public float getMaxWeightOfLength(int id, FishManager.FishType fishType)
	{
		float maxLength = 0.0f;
		float weight = 0.0f;
		foreach (NPCGetFishList fish in mGetFishList[id])
		{
			if (!isCountFish(fish, fishType))
			{
				continue;
			}
			// The longest fish wins, and on equal length the heavier is kept: 40 cm at 1.1 and 40
			// cm at 1.4 give 1.4.
			if (fish.length > maxLength || (fish.length == maxLength && fish.weight > weight))
			{
				maxLength = fish.length;
				weight = fish.weight;
			}
		}
		return weight;
	}

	// トーナメント用　重い順に上位3匹の総重量
	public float getTournamentTotalWeightTop3(int id)
	{
		return getTournamentTotalWeightTop3(id, FishManager.FishType.Any);
	}

	public float getTournamentTotalWeightTop3(int id, FishManager.FishType fishType)
	{
		List<float> weights = new List<float>();
		foreach (NPCGetFishList fish in mGetFishList[id])
		{
			if (isCountFish(fish, fishType))
			{
				weights.Add(fish.weight);
			}
		}
		weights.Sort();
		// An ascending sort then a reverse puts the heaviest first; weights 1.2, 3.0, 0.8 and 2.5
		// give 3.0 + 2.5 + 1.2 = 6.7, and with fewer than three fish all are summed.
		weights.Reverse();

		float total = 0.0f;
		for (int i = 0; i < weights.Count && i < TournamentTopNum; i++)
		{
			total += weights[i];
		}
		return total;
	}
}
