/*
 * Places fish schools at one fishing point when it wakes. It reads spawn tables for the current
 * course, season and this point's depth band from two loaded data assets. For each group it rolls
 * how many target fish appear and of which kinds, then how many other fish join them. Awake builds
 * the per-kind size rates, decides how many groups a deep point gets from the nearest school's
 * spawn values, and calls SetTargetFish then SetNonTargetFish once per group. Both methods share
 * the base position, which the first placed school fixes and later groups shift, and
 * SetNonTargetFish reads the target count that SetTargetFish stored. Most rolls walk a table,
 * adding up percentages until the sum passes a Random.Range draw.
 */
using UnityEngine;

//魚の確率
public class GenerationProbability : MonoBehaviour
{
	/// <summary>
	/// Per-season percent chance, indexed by season, that ActiveFishPoint keeps this point; 100
	/// keeps it on every roll because Random.Range(0, 100) gives at most 99.
	/// </summary>
	[SerializeField, Tooltip("季節")]
	int[] m_GenerationProbability = new int[4] { 100, 100, 100, 100 };

	const int SeasonNum = 4;
	/// <summary>
	/// Depth band of this point; it selects which table columns are read, and only deep points can
	/// be split into several groups.
	/// </summary>
	[SerializeField, Tooltip("魚配置用深さ")]
	FishInitPositionDepth mFishInitPositionDepth;

	/// <summary>
	/// Spawn tables indexed by course sheet and season row; they are loaded in Awake, so
	/// SetTargetFish and SetNonTargetFish must run after it.
	/// </summary>
	InitFishingPointExcelData mData = null;
	/// <summary>
	/// Size-rate table; only sheet 0 is read, whatever the course.
	/// </summary>
	InitFishingPointFishSizeExcelData mFishSizeData = null;

	/// <summary>
	/// Passed with the base position to SetFishScaleNum for every school placed at this point.
	/// </summary>
	[SerializeField, Tooltip("魚が出現する範囲")]
	public float mArea = 6f;

	/// <summary>
	/// Overwritten on every SetTargetFish call with four depth-specific percentages whose index is
	/// the target fish count (0 to 3), so the inspector value is replaced.
	/// </summary>
	[SerializeField, Tooltip("そのスポットで出現する魚の数確率 設定されている層で決める")]
	public int[] mSpotFishNumProbabilityShallow;

	[SerializeField, Tooltip("対象魚数")]
	public int mSpotTargetFishKindNum;

	[SerializeField, Tooltip("対象魚が二種類になる確率")]
	public int mSpotFishKindNumProbability;

	[SerializeField, Tooltip("対象魚種類番号")]
	public int[] mSpotTargetFishKind;

	[SerializeField, Tooltip("対象魚出現確率")]
	public int[] mSpotTargetProbability;

	[SerializeField, Tooltip("外道魚出現確率 設定されている層で決める")]
	public int[] mSpotNonTargetFishNumProbabilityShallow;

	/// <summary>
	/// Extra-fish count percentages used after a single target fish spawned, where entry i means i
	/// fish; the table below is used after two or more, and its entry i means i + 1 fish.
	/// </summary>
	[SerializeField, Tooltip("ターゲットが1匹の時")]
	public int[] mSpotNonTargetFishNumProbability;

	[SerializeField, Tooltip("ターゲットが2匹以上の時")]
	public int[] mSpotNonTargetFishNumProbability2;

	[SerializeField, Tooltip("外道種類数")]
	public int mSpotNonTargetFishKindNum;

	[SerializeField, Tooltip("外道種類番号")]
	public int[] mSpotNonTargetFishKind;

	[SerializeField, Tooltip("外道魚出現確率")]
	public int[] mSpotNonTargetProbability;

	/// <summary>
	/// Four size percentages per fish kind, laid out as kind * 4 + size, so the 48 entries cover
	/// kinds 0 to 11; filled in Awake.
	/// </summary>
	[SerializeField, Tooltip("そのスポットで出現する魚のサイズ")]
	public float[] mSpotFishSizeProbability;

	[SerializeField, Tooltip("チュートリアル用魚設定フラグ")]
	public bool mTutorialForcedFish = false;

	/// <summary>
	/// Target fish count from the last SetTargetFish call that spawned fish; SetNonTargetFish uses
	/// it to choose between the two count tables.
	/// </summary>
	int mMakeTargetFishNum = -1;
	/// <summary>
	/// Becomes true when the first school is placed and fixes mBasePosition; while false, the next
	/// placed school picks a new random base from its own SchoolController.
	/// </summary>
	bool mInitBasePosition = false;
	Vector3 mBasePosition = new Vector3(0, 0, 0);
	public Vector3 BasePosition { get { return mBasePosition; } }

	/// <summary>
	/// Index of the group being built in Awake's loop; a nonzero value makes both spawn methods
	/// report to the GameManager deep counters.
	/// </summary>
	int procGroupNum = 0;
	// Use this for initialization
	void Awake()
	{
		Singleton<GameManager>.Instance.TutorialForcedFishFlag = mTutorialForcedFish;

		//有効
		gameObject.SetActive(true);
		//ポイントの数
		Singleton<GameManager>.Instance.CountFishingPointNum++;

		// Both assets must exist under Resources; Resources.Load returns null for a missing one,
		// and the table reads below would then throw.
		mData = Resources.Load<InitFishingPointExcelData>("Data/InitFishingPointExcelData");
		mFishSizeData = Resources.Load<InitFishingPointFishSizeExcelData>("Data/InitFishPointFishSize");

		mSpotFishSizeProbability = new float[48];
		for (int i = 0; i < 48; i++)
		{
			// Below the level threshold every kind gets the same four rates, because i % 4 keeps
			// only the size slot: entries 5 and 9 both take rate 1.
			if (Singleton<GameManager>.Instance.PlayerLV < Singleton<DefineTable>.Instance.FishParame.SizeAppearanceRateMinimumLeve)
			{
				int temp = i % 4;
				mSpotFishSizeProbability[i] = Singleton<DefineTable>.Instance.FishParame.MinimumLevelSizeAppearanceRate[temp];
			}
			else
			{
				// From the threshold on, each entry comes from the column of sheet 0 that matches
				// this point's depth.
				switch (mFishInitPositionDepth)
				{
					case FishInitPositionDepth.shallow:
						mSpotFishSizeProbability[i] = mFishSizeData.sheets[0].mSpotFishSizeProbabilityShallow[i];
						break;
					case FishInitPositionDepth.deep:
						mSpotFishSizeProbability[i] = mFishSizeData.sheets[0].mSpotFishSizeProbabilityDeep[i];
						break;
					case FishInitPositionDepth.other:
						mSpotFishSizeProbability[i] = mFishSizeData.sheets[0].mSpotFishSizeProbabilityOther[i];
						break;
				}
			}
		}

		//最大距離
		const float TargetNearDistanceMax = 300f;

		//マップ分割数
		float targetNearDistance = 0f;
		int procNum = 1;
		// The nearest-school child is named after the first target kind of this course and season;
		// its spawn values decide how far apart groups are placed.
		string nearFishChildName = Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[mData.sheets[(int)Singleton<GameManager>.Instance.getCourseType()].list[(int)Singleton<GameManager>.Instance.getSeason()].mSpotTargetFishKind[0]];
		Transform nearFishTransform = transform.Find(nearFishChildName);
		GameObject nearFish = (nearFishTransform != null) ? nearFishTransform.gameObject : null;
		SchoolController nearFishController = null;
		//確率や深さの問題
		if (mFishInitPositionDepth == FishInitPositionDepth.deep)
		{
			//Deepの奴らだけチェック
			if (nearFish != null)
			{
				// The school's sphere value times its depth value is the distance measure; for
				// example 20 and 12 give 240, which falls in the 200 band and yields two groups.
				nearFishController = nearFish.GetComponent<SchoolController>();
				//海深さ＝ソナー可視距離
				float spawnSphere = nearFishController._spawnSphere;
				float spawnSphereDepth = nearFishController._spawnSphereDepth;
				//距離
				targetNearDistance = spawnSphere * spawnSphereDepth;
			}
			else
			{
				Debug.Log("Generation child is null");
			}

			//もっとも近い対象距離と比較
			//分割数を決める
			if (targetNearDistance >= TargetNearDistanceMax)
			{
				// 300 or more gives three groups, 200 up to 300 gives two, and anything lower or a
				// missing child keeps one.
				procNum = 3;
			}
			else if (targetNearDistance >= 200f)
			{
				procNum = 2; // ターゲットの近い加算
			}
		}
		if (procNum > 1)
		{
			// Groups beyond the first are announced to the GameManager before placement, while
			// each group that spawns target fish is counted later in SetTargetFish.
			Singleton<GameManager>.Instance.DeepFishGroupAddMax(procNum - 1);
		}
		for (procGroupNum = 0; procGroupNum < procNum; procGroupNum++)
		{
			// From the second group on the base is already set: group 1 takes a fresh random base
			// but replaces its x with the previous x moved one sphere toward zero, and group 2
			// moves both x and z of the previous base; a previous x of 15 with sphere 20 gives -5.
			if (mInitBasePosition)
			{
				if (nearFishController != null)
				{
					Vector3 BasePos = mBasePosition;
					if (procGroupNum == 1)
					{
						mBasePosition = nearFishController.GetRandomBasePosition();
						mBasePosition.x = (BasePos.x > 0) ? BasePos.x - nearFishController._spawnSphere : BasePos.x + nearFishController._spawnSphere;
					}
					else
					{
						mBasePosition.x = (BasePos.x > 0) ? BasePos.x - nearFishController._spawnSphere : BasePos.x + nearFishController._spawnSphere;
						mBasePosition.z = (BasePos.z > 0) ? BasePos.z - nearFishController._spawnSphereDepth : BasePos.z + nearFishController._spawnSphereDepth;
					}
				}
				else
				{
					// Without a controller the base is released, so the next group's first school
					// picks its own random base.
					mInitBasePosition = false;
				}
			}
			// The non-target pass runs second because it reads mMakeTargetFishNum and the returned
			// flag; tutorial points skip it so only the forced fish appear.
			bool flagFish = SetTargetFish();
			if (!mTutorialForcedFish)
			{
				SetNonTargetFish(flagFish);
			}
		}
		Singleton<GameManager>.Instance.LoadFishPlacementEnd = true;	// 配置完了 (InGameGUIManager が待つ)
	}

	/// <summary>
	/// A roll of 0 to 99 at or above the season's percentage deactivates this point, otherwise the
	/// point is counted; with 60, rolls from 60 to 99 turn it off.
	/// </summary>
	void ActiveFishPoint()
	{
		//生成しない
		if (Random.Range(0, 100) >= m_GenerationProbability[(int)Singleton<GameManager>.Instance.getSeason()])
		{
			//無効
			gameObject.SetActive(false);

			return;
		}
		else
		{
			//ポイント数の増加
			Singleton<GameManager>.Instance.CountFishingPointNum++;
		}
	}

	/// <summary>
	/// Refreshes the target tables, applies mission or tournament boosts, rolls the fish count and
	/// one or two kinds, then spawns one school per fish at the shared base. Returns false only
	/// when the count roll gives zero.
	/// </summary>
	public bool SetTargetFish()
	{

		mSpotFishNumProbabilityShallow = new int[4];

		int course = (int)Singleton<GameManager>.Instance.getCourseType();
		int season = (int)Singleton<GameManager>.Instance.getSeason();
		for (int i = 0; i < 4; i++)
		{
			switch (mFishInitPositionDepth)
			{
				case FishInitPositionDepth.shallow:
					mSpotFishNumProbabilityShallow[i] = mData.sheets[course].list[season].mSpotFishNumProbabilityShallow[i];
					break;
				case FishInitPositionDepth.deep:
					mSpotFishNumProbabilityShallow[i] = mData.sheets[course].list[season].mSpotFishNumProbabilityDeep[i];
					break;
				case FishInitPositionDepth.other:
				default:
					mSpotFishNumProbabilityShallow[i] = mData.sheets[course].list[season].mSpotFishNumProbabilityOther[i];
					break;
			}
		}

		mSpotTargetFishKindNum = mData.sheets[course].list[season].mSpotTargetFishKindNum;

		// The depth enum value indexes the per-depth chance of a second kind.
		mSpotFishKindNumProbability = mData.sheets[course].list[season].mSpotFishKindNumProbability[(int)mFishInitPositionDepth];

		mSpotTargetFishKind = new int[mSpotTargetFishKindNum];
		mSpotTargetProbability = new int[mSpotTargetFishKindNum];
		for (int i = 0; i < mSpotTargetFishKindNum; i++)
		{
			mSpotTargetFishKind[i] = mData.sheets[course].list[season].mSpotTargetFishKind[i];
			mSpotTargetProbability[i] = mData.sheets[course].list[season].mSpotTargetProbability[i];
		}

		int tempProbability = 0;
		int num = 0;
		int missionProb = 0;
		int missionValue = -1;
		int tournamentProb = 0;
		float magnification = 1.0f;
		MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
		// In missions with a specific target, the target kind trades probabilities with the most
		// likely kind and is scaled by the mission rate: [50, 30, 20] with the target at index 2
		// and rate 1.5 becomes [20, 30, 75]. If the target already holds the top value, it gets
		// that value times the rate.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && missionInfo.targetFishName != FishManager.FishType.Any)
		{
			GameManager.CourseType courseType = Singleton<GameManager>.Instance.getCourseType();
			if (courseType != GameManager.CourseType.LakeAcer)
			{
				if (Singleton<DefineTable>.Instance.FishParame.GetGeneratedNumberRate((int)courseType, Singleton<GameManager>.Instance.MissionNum) != 1f)
				{
					tempProbability = mSpotTargetProbability[0];
					for (int i = 0; i < mSpotTargetFishKindNum; i++)
					{
						if (tempProbability < mSpotTargetProbability[i])
						{
							tempProbability = mSpotTargetProbability[i];
							num = i;
						}

						if (mSpotTargetFishKind[i] == (int)missionInfo.targetFishName)
						{
							missionProb = mSpotTargetProbability[i];
							missionValue = i;
							magnification = Singleton<DefineTable>.Instance.FishParame.GetGeneratedNumberRate((int)courseType, Singleton<GameManager>.Instance.MissionNum);
							// In a sure-hit mission every kind slot becomes the target kind, so
							// whichever slots are picked spawn that fish.
							if (Singleton<DefineTable>.Instance.FishParame.IsSurehitGenerated((int)courseType, Singleton<GameManager>.Instance.MissionNum) == true)
							{
								for (int j = 0; j < mSpotTargetFishKind.Length; j++)
								{
									mSpotTargetFishKind[j] = (int)missionInfo.targetFishName;
								}
							}
						}
					}
					if (missionValue != -1)
					{
						mSpotTargetProbability[num] = missionProb;
						mSpotTargetProbability[missionValue] = (int)(tempProbability * magnification);
					}
				}
			}
		}

		// Tournaments do the same swap without scaling, checking the tournament's own course.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			if (Singleton<GameManager>.Instance.GetTournamentData.target != FishManager.FishType.Any)
			{
				GameManager.CourseType courseType = Singleton<GameManager>.Instance.GetTournamentData.course;
				if (courseType != GameManager.CourseType.LakeAcer)
				{
					tempProbability = mSpotTargetProbability[0];
					for (int i = 0; i < mSpotTargetFishKindNum; i++)
					{
						if (tempProbability < mSpotTargetProbability[i])
						{
							tempProbability = mSpotTargetProbability[i];
							num = i;
						}

						if (mSpotTargetFishKind[i] == (int)Singleton<GameManager>.Instance.GetTournamentData.target)
						{
							tournamentProb = mSpotTargetProbability[i];
							missionValue = i;
						}
					}
					if (missionValue != -1)
					{
						mSpotTargetProbability[missionValue] = tempProbability;
						mSpotTargetProbability[num] = tournamentProb;
					}
				}
			}
		}

		int random = Random.Range(0, 100);

		int targetfishflg = 0;

		int probnum = 0;

		// Entries are added until the sum exceeds the draw: with [20, 40, 30, 10] a draw of 55
		// gives 1 fish and 95 gives 3. If the entries sum to no more than the draw, the count
		// stays 0.
		random = Random.Range(0, 100);
		for (int i = 0; i < 4; i++)
		{
			probnum += mSpotFishNumProbabilityShallow[i];
			if (probnum > random)
			{
				targetfishflg = i;
				break;
			}
		}

		if (mTutorialForcedFish && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
		{
			targetfishflg = 3;
		}

		//魚を出現させない
		if (targetfishflg == 0)
		{
			return false;
		}

		// もっとも深い群
		if (procGroupNum != 0)
		{
			// 深い群
			Singleton<GameManager>.Instance.DeepFishGroupAdd();
			// Only groups after the first report to the deep counters.
			Singleton<GameManager>.Instance.DeepFishAdd(targetfishflg);
		}
		mMakeTargetFishNum = targetfishflg;

		random = Random.Range(0, 100);

		//魚の数
		int procFish = 0;
		// Two kinds need more than one fish and a draw not above the second-kind chance, so a
		// chance of 100 always allows two; a single fish is always one kind.
		if (targetfishflg != 1)
		{  //１匹は出現を確実にしている
			if (mSpotFishKindNumProbability >= random)
			{
				procFish = 2;
			}
			else
			{
				procFish = 1;
			}
		}
		else
		{
			procFish = 1;
		}

		//出現確率のある対象魚が1種類なら2種類目は選べない
		int kindNum = 0;
		// Kinds with zero probability are never picked, so fewer than two such kinds forces a
		// single kind.
		for (int i = 0; i < mSpotTargetFishKindNum; i++)
		{
			if (mSpotTargetProbability[i] != 0) kindNum++;
		}
		if (kindNum < 2)
		{
			procFish = 1;
		}

		random = Random.Range(0, 100);

		int firstnum = -1;
		int secondnum = -1;

		probnum = 0;
		int faknum = 0;
		// Weighted pick that skips zero entries and the first pick; the sum carries across passes
		// of the for loop, so the while loop needs at least one nonzero entry to end. After the
		// first pick the draw is redone below 100 minus its share: with [50, 30, 20] a draw of 60
		// picks index 1, then a draw of 40 from 0 to 69 picks index 0.
		while (faknum < procFish)
		{
			for (int i = 0; i < mSpotTargetFishKindNum; i++)
			{
				if (mSpotTargetProbability[i] == 0) continue;
				if (firstnum == i) continue;
				probnum += mSpotTargetProbability[i];
				if (probnum >= random)
				{
					if (firstnum == -1)
					{
						//１番目
						firstnum = i;
						faknum++;
						probnum = 0;
						int sss = 100 - mSpotTargetProbability[i];
						random = Random.Range(0, (100 - mSpotTargetProbability[i]));
						break;
					}
					else if (firstnum != -1 && secondnum == -1)
					{
						//2番目
						if (firstnum == i) continue;
						secondnum = i;
						faknum++;
						break;
					}
				}
			}
		}

		random = Random.Range(0, 100);

		int targetnum = -1;

		// One school per fish, with the count scaled by the mission rate and the bound left
		// fractional: 3 fish at rate 1.5 runs i from 0 to 4, five schools. The first school uses
		// the first kind, the second uses the second kind when two were picked, and the rest reuse
		// the first.
		for (int i = 0; i < (int)targetfishflg * magnification; i++)
		{
			if (i == 0)
			{
				targetnum = firstnum;
			}
			else if (i == 1)
			{
				//2匹の可能性
				if (procFish == 2)
				{
					targetnum = secondnum;
				}
				else
				{
					targetnum = firstnum;
				}
			}
			else if (i >= 2)
			{
				//2匹の可能性
				if (procFish == 2)
				{
					targetnum = firstnum;
				}
				else
				{
					targetnum = firstnum;
				}
			}

			if (targetnum == -1)
			{
				// Falls back to the first kind slot when no kind index was set.
				targetnum = 0;
			}

			int targetFishNum = mSpotTargetFishKind[targetnum];
			//チュートリアル用に魚種類固定
			if (mTutorialForcedFish && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
			{
				// In the tutorial the kind is fixed to 1 and, below, the size to Middle,
				// overriding the rolls.
				targetFishNum = 1;
			}


			DebugFishTypeNum(course, targetFishNum);//テスト用。ゲーム中影響なし

			// Each kind has a child object named from InitPosFishName; a missing one is logged and
			// that fish is skipped.
			string fishChildName = Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[targetFishNum];
			Transform fishParentTransform = transform.Find(fishChildName);
			GameObject fishParent = (fishParentTransform != null) ? fishParentTransform.gameObject : null;

			if (fishParent != null)
			{
				// 魚を生成する
				// 位置
				if (!mInitBasePosition)
				{
					// The first school placed at this point fixes the base position for every
					// later school, target or not.
					SchoolController schoolController = fishParent.GetComponent<SchoolController>();
					mBasePosition = schoolController.GetRandomBasePosition();
					mInitBasePosition = true;
				}

				// スケール
				SchoolChild.SizeType fishSize = getFiahSize(mSpotTargetFishKind[targetnum]);
				//チュートリアル用に魚サイズ固定
				if (mTutorialForcedFish && Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
				{
					fishSize = SchoolChild.SizeType.Middle;
				}
				// 群れ生成
				fishParent.GetComponent<SchoolController>().SetFishScaleNum(fishSize, mBasePosition, mArea);
			}
			else
			{
				Debug.LogError("GenerationProbability name");
			}
		}
		//生成した
		return true;
	}

	/// <summary>
	/// Reports the kind to StageFishNum for each of the five course slots it matches in
	/// GetFishFlgData, then compares the stage counts, slot 1 alone and the other slots summed,
	/// against CountFishingPointNum; the branches only read the count into a local, so they change
	/// no state.
	/// </summary>
	void DebugFishTypeNum(int Course, int fishNum)
	{
		int deepnum = 0;
		int shallownum = 0;
		for (int j = 0; j < 5; j++)
		{
			if (fishNum == Singleton<GameManager>.Instance.GetFishFlgData[Course, j])
			{
				Singleton<GameManager>.Instance.StageFishNum(j);
			}

			if (j != 1)
			{
				deepnum += Singleton<GameManager>.Instance.GetStageFishNum(j);
			}
			else
			{
				shallownum += Singleton<GameManager>.Instance.GetStageFishNum(j);
			}
		}

		if (deepnum != Singleton<GameManager>.Instance.CountFishingPointNum)
		{
			int tt = Singleton<GameManager>.Instance.CountFishingPointNum;
			tt = Singleton<GameManager>.Instance.CountFishingPointNum;
		}

		if (shallownum != Singleton<GameManager>.Instance.CountFishingPointNum)
		{
			int tt = Singleton<GameManager>.Instance.CountFishingPointNum;
			tt = Singleton<GameManager>.Instance.CountFishingPointNum;
		}
	}
	/// <summary>
	/// Refreshes the non-target tables, rolls how many extra fish join, scales that by the course's
	/// foreign rate, and spawns one weighted kind per fish. flag tells whether SetTargetFish placed
	/// fish in this group.
	/// </summary>
	public void SetNonTargetFish(bool flag)
	{
		int course = (int)Singleton<GameManager>.Instance.getCourseType();
		int season = (int)Singleton<GameManager>.Instance.getSeason();
		mSpotNonTargetFishNumProbabilityShallow = new int[3];
		mSpotNonTargetFishNumProbability = new int[3];
		mSpotNonTargetFishNumProbability2 = new int[3];

		for (int i = 0; i < 3; i++)
		{
			switch (mFishInitPositionDepth)
			{
				case FishInitPositionDepth.shallow:
					mSpotNonTargetFishNumProbabilityShallow[i] = mData.sheets[course].list[season].mSpotNonTargetFishNumProbabilityShallow[i];
					break;
				case FishInitPositionDepth.deep:
					mSpotNonTargetFishNumProbabilityShallow[i] = mData.sheets[course].list[season].mSpotNonTargetFishNumProbabilityDeep[i];
					break;
				case FishInitPositionDepth.other:
				default:
					mSpotNonTargetFishNumProbabilityShallow[i] = mData.sheets[course].list[season].mSpotNonTargetFishNumProbabilityOther[i];
					break;
			}
		}

		for (int i = 0; i < 3; i++)
		{
			mSpotNonTargetFishNumProbability[i] = mData.sheets[course].list[season].mSpotNonTargetFishNumProbability[i];
		}

		for (int i = 0; i < 3; i++)
		{
			mSpotNonTargetFishNumProbability2[i] = mData.sheets[course].list[season].mSpotNonTargetFishNumProbability2[i];
		}

		mSpotNonTargetFishKindNum = mData.sheets[course].list[season].mSpotNonTargetFishKindNum;

		mSpotNonTargetFishKind = new int[mSpotNonTargetFishKindNum];
		mSpotNonTargetProbability = new int[mSpotNonTargetFishKindNum];
		for (int i = 0; i < mSpotNonTargetFishKindNum; i++)
		{

			mSpotNonTargetFishKind[i] = mData.sheets[course].list[season].mSpotNonTargetFishKind[i];
			mSpotNonTargetProbability[i] = mData.sheets[course].list[season].mSpotNonTargetProbability[i];
		}

		int random = Random.Range(0, 100);

		if (flag)
		{

			int targetfishflg = 0;
			int probnum = 0;

			// After one target fish, index 0 means no extra fish; after two or more, each bucket
			// means one more than its index, so reaching any bucket adds at least one. A sum that
			// never passes the draw leaves 0.
			if (mMakeTargetFishNum == 1)
			{
				//1匹いない場合の出現数
				for (int i = 0; i < 3; i++)
				{
					probnum += mSpotNonTargetFishNumProbability[i];
					if (probnum > random)
					{
						targetfishflg = i;
						break;
					}
				}
			}
			else
			{
				//2匹いる場合の出現数
				for (int i = 0; i < 3; i++)
				{
					probnum += mSpotNonTargetFishNumProbability2[i];
					if (probnum > random)
					{
						//実数値
						targetfishflg = i + 1;
						break;
					}
				}
			}

			//出現しない
			if (targetfishflg == 0)
			{
				return;
			}

			GameManager.CourseType courseType = Singleton<GameManager>.Instance.getCourseType();
			// The count is scaled and truncated: 3 at rate 0.5 becomes 1, and 1 at rate 0.5
			// becomes 0, which places nothing.
			targetfishflg = (int)((float)targetfishflg * Singleton<DefineTable>.Instance.FishParame.GetForeignGeneratedRate((int)courseType, Singleton<GameManager>.Instance.MissionNum));

			random = Random.Range(0, 100);

			int counttarget = 0;
			probnum = 0;
			for (int k = 0; k < targetfishflg; k++)
			{
				random = Random.Range(0, 100);
				probnum = 0;
				// Each fish draws anew and takes the first kind whose running sum reaches the
				// draw; if none does, that fish is neither placed nor counted.
				for (int i = 0; i < mSpotNonTargetFishKindNum; i++)
				{
					probnum += mSpotNonTargetProbability[i];

					if (probnum >= random)
					{
						counttarget++;

						DebugFishTypeNum(course, mSpotNonTargetFishKind[i]);

						//名前探索
						string fishChildName = Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[mSpotNonTargetFishKind[i]];
						Transform fishParentTransform = transform.Find(fishChildName);
						GameObject fishParent = (fishParentTransform != null) ? fishParentTransform.gameObject : null;

						if (fishParent != null)
						{
							// 魚を生成する
							// 位置
							if (!mInitBasePosition)
							{
								SchoolController schoolController = fishParent.GetComponent<SchoolController>();
								mBasePosition = schoolController.GetRandomBasePosition();
								mInitBasePosition = true;
							}

							// スケール
							SchoolChild.SizeType fishSize = getFiahSize(mSpotNonTargetFishKind[i]);

							// 群れ生成
							fishParent.GetComponent<SchoolController>().SetFishScaleNum(fishSize, mBasePosition, mArea);
						}
						else
						{
							Debug.LogError("GenerationProbability name");
						}
						break;
					}
				}
			}

			// counttarget counts every kind picked, including ones whose child object was missing.
			if (procGroupNum != 0)
			{
				// 深い群 
				Singleton<GameManager>.Instance.DeepFishAdd(counttarget);
			}
		}
		else
		{
			int targetfishflg = 0;
			// Here the depth table is not summed: each entry is compared with the draw on its own,
			// so it holds ascending thresholds; with [40, 70, 100] a draw of 55 gives 1 fish, and
			// index 0 or no entry reaching the draw gives none.
			for (int i = 0; i < 3; i++)
			{
				//住み分け用魚出現数
				if (mSpotNonTargetFishNumProbabilityShallow[i] >= random)
				{
					targetfishflg = i;
					break;
				}
			}

			//出現しない
			if (targetfishflg == 0)
			{
				return;
			}

			GameManager.CourseType courseType = Singleton<GameManager>.Instance.getCourseType();
			targetfishflg = (int)((float)targetfishflg * Singleton<DefineTable>.Instance.FishParame.GetForeignGeneratedRate((int)courseType, Singleton<GameManager>.Instance.MissionNum));

			random = Random.Range(0, 100);
			int probtargetfish = 0;

			int counttarget = 0;
			probtargetfish = 0;
			for (int k = 0; k < targetfishflg; k++)
			{
				random = Random.Range(0, 100);
				probtargetfish = 0;
				for (int i = 0; i < mSpotNonTargetFishKindNum; i++)
				{
					probtargetfish += mSpotNonTargetProbability[i];

					if (probtargetfish >= random)
					{
						counttarget++;

						//名前探索
						string fishChildName = Bass3Define.InitPosChildName + Bass3Define.InitPosFishName[mSpotNonTargetFishKind[i]];
						Transform fishParentTransform = transform.Find(fishChildName);
						GameObject fishParent = (fishParentTransform != null) ? fishParentTransform.gameObject : null;

						if (fishParent != null)
						{
							// 位置
							if (!mInitBasePosition)
							{
								SchoolController schoolController = fishParent.GetComponent<SchoolController>();
								mBasePosition = schoolController.GetRandomBasePosition();
								mInitBasePosition = true;
							}

							// In this branch the tally runs only when the child object was found.
							DebugFishTypeNum(course, mSpotNonTargetFishKind[i]);

							// スケール


							SchoolChild.SizeType fishSize = getFiahSize(mSpotNonTargetFishKind[i]);

							// 群れ生成
							fishParent.GetComponent<SchoolController>().SetFishScaleNum(fishSize, mBasePosition, mArea);
						}
						else
						{
							Debug.LogError("GenerationProbability name");
						}
						break;
					}
				}
			}
			if (procGroupNum != 0)
			{
				// 深い群
				Singleton<GameManager>.Instance.DeepFishAdd(counttarget);
			}
		}
	}
	//ランダム
	public SchoolChild.SizeType getFiahSize(int fishNum)
	{
		float sizerandom = Random.Range(0f, 100f);//値幅広げて精度ヨクスル

		float sizeprobability = 0f;
		for (int i = 0; i < 4; i++)
		{
			//０＿３まで
			sizeprobability += mSpotFishSizeProbability[fishNum * 4 + i];
			if (sizeprobability >= sizerandom)
			{
				return (SchoolChild.SizeType)i;
			}
		}
		return SchoolChild.SizeType.Small;
	}

	/// <summary>
	/// The numeric value of each band indexes per-depth columns; num equals 3, the number of bands
	/// before it.
	/// </summary>
	enum FishInitPositionDepth
	{
		shallow,
		deep,
		other,
		num
	}
}
