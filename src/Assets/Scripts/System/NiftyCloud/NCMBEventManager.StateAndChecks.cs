/*
 * Builds and uploads tournament and profile records to the NCMB cloud store, checks network,
 * version and maintenance conditions before online play, and retries sends that failed. Each
 * upload raises a shared sync-connection counter before its async call and lowers it in the
 * callback, where isConnectError is also set from the result. A tournament entry goes to the cloud
 * class "TournamentData" plus a table index taken from (EventCourseDay + TournamentIndex) %
 * TournamentNum. Its "sort" field packs a period index scaled by FishNumIndexSort with a score
 * that depends on the tournament's condition. UpdateNPCEventData counts the NPC entries already
 * stored for the current period and calls SetNpcTournamentData for each table NPC when there are
 * none.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class NCMBEventManager : Singleton<NCMBEventManager> {
	
	public int RemainReleaseTime
	{
		get {
			// Gives the day count of releaseTimeSpan only after the time has been fetched
			// (isGetTime); until then it returns 100000 instead.
			return (isGetTime) ? releaseTimeSpan.Days:100000;
		}
	}
	
	public int RemainTime
	{
		get {
			return remainTime;
		}
	}
	
	public int RemainTimeHour
	{
		get {
			// remainTime packs hours and minutes as hours * 100 + minutes, so 1230 gives 12 here
			// and 30 from RemainTimeMinute.
			return remainTime / 100;
		}
	}
	
	public int RemainTimeMinute
	{
		get {
			return remainTime % 100;
		}
	}
	
	public RANKING_TYPE RankingType
	{
		get {
			return rankingType;
		}
	}

	/// <summary>
	/// ErrorCheck treats a state of 2 as maintenance.
	/// </summary>
	public int GetState()
	{
		return state;
	}

	
	/// <summary>
	/// Creates one randomized tournament entry for the local player and saves it asynchronously;
	/// returns at once with isConnectError set when the network is unreachable.
	/// </summary>
	public void SetTournamentDummyData()
	{
		if(!IsReachableNetwork()) { isConnectError = true;	return; }
		
		bool isNew = true;
		// Picks the tournament table by wrapping the day plus offset; with TournamentNum 3, day 7
		// and index 1 give (7 + 1) % 3 = 2.
		int targetTournamentIndex = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum;
		NCMB.NCMBObject tournamentData = new NCMB.NCMBObject("TournamentData" + targetTournamentIndex.ToString());

		//初期データセット時点でTournamentDataIdを保存していれば
		if((Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[targetTournamentIndex] != null) && 
		   (String.Compare (Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId [targetTournamentIndex], "0") != 0)) {
			
		} else {
			        }
		
		//ダミーの名前をランダムに。
		string playerName = "TDummy" + UnityEngine.Random.Range(0, MatchRankingDigitCorrection).ToString();
		
		// Avatar part ids are drawn with Unity's integer Random.Range, whose upper bound is
		// exclusive: face and body 0–19, boat 0–5.
		tournamentData["PlayerName"] = playerName;
		tournamentData["avatarFace"] = UnityEngine.Random.Range(0, 20);
		tournamentData["avatarBody"] = UnityEngine.Random.Range(0, 20);
		tournamentData["avatarBoat"] = UnityEngine.Random.Range(0, 6);
		// Platforms other than Android and iPhone get a fixed Japanese label.
		if(Application.platform == RuntimePlatform.Android)
		{ tournamentData["Device"] = ANDROID; }
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{ tournamentData["Device"] = IPHONE; }
		else { tournamentData["Device"] = "その他"; }
		tournamentData["appVersion"] = saveVersion;
		
		// Ties this entry to the local player's cloud profile id.
		tournamentData["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

		
		//自分のlvはランダムに作る。
		int courseDayMod = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum;
		// matchIndex is the quotient of the same sum used for the table index, so the level falls
		// in a band of ten per cycle: matchIndex 2 gives 20–25.
		int matchIndex = (Singleton<NCMBEventManager>.Instance.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) / Bass3Define.TournamentNum;
		int tournamentLv = matchIndex * 10 + UnityEngine.Random.Range(0, 6);
		//自分のlvをセット
		Singleton<GameManager>.Instance.SetPlayDataLvID(courseDayMod, tournamentLv);

		int[] playDataTime = new int[Bass3Define.ReplayDataNum];
		int[] playDataFishKind = new int[Bass3Define.ReplayDataNum];
		int[] PlayDataWeight = new int[Bass3Define.ReplayDataNum];
		int[] PlayDataLength = new int[Bass3Define.ReplayDataNum];
		int[] PlayDataSex = new int[Bass3Define.ReplayDataNum];

		// Between one and five slots are filled with generated catches.
		int fishNum = UnityEngine.Random.Range(1, 6);
		int timeBase = 0;
		
		// 最大5段入れる
		for(int i=0; i<Bass3Define.ReplayDataNum; i++ )
		{
			// Filled slots get increasing times, each 10–20 after the previous one.
			if(fishNum > i)
			{
				timeBase += UnityEngine.Random.Range(10, 21);
				playDataTime[i] = timeBase;
				// Fish kind is 0 when the tournament accepts any type, otherwise the tournament's
				// target type.
				if(Singleton<GameManager>.Instance.GetTournamentTargetFishNum(targetTournamentIndex) == FishManager.FishType.Any)
				{
					playDataFishKind[i] = 0;
				}
				else
				{
					playDataFishKind[i] = (int)Singleton<GameManager>.Instance.GetTournamentTargetFishNum(targetTournamentIndex);
				}
				
				// Weight is 200000–500000 and length 3000–5000 before the assignments below.
				PlayDataWeight[i] = (int)UnityEngine.Random.Range(200000, 500001);
				PlayDataLength[i] = (int)UnityEngine.Random.Range(3000, 5001);
				PlayDataSex[i] = 0;
			}
			else{
				playDataTime[i] = 0;
				playDataFishKind[i] = 0;
				PlayDataWeight[i] = 0;
				PlayDataLength[i] = 0;
				PlayDataSex[i] = 0;
			}

			// After the branch, every slot is given time 0, kind 0, weight 150000 and length 2600,
			// and these are the values that reach the arrays uploaded below.
			playDataTime[i] = 0;
			playDataFishKind[i] = 0;
			PlayDataWeight[i] = 150000;
			PlayDataLength[i] = 2600;
			PlayDataSex[i] = 0;

		}
		
		tournamentData["playDataLvID"] = tournamentLv;
		tournamentData["playDataTime"] = playDataTime;
		tournamentData["playDataFishKind"] = playDataFishKind;
		tournamentData["playDataWeight"] = PlayDataWeight;
		tournamentData["playDataLength"] = PlayDataLength;
		
		long DummyData = 0;
		
		// Period index for the high part of sort, from EventCourseDay alone.
		int monthIndex = EventCourseDay / Bass3Define.TournamentNum;

		// Packs the score under the period index according to the tournament condition.
		switch ( Singleton<GameManager>.Instance.GetTournamentCondition(targetTournamentIndex) ){
		case GameManager.TournamentConditionType.FishNum:

			int totalCount =0;
			int maxWeight = 0;
			for(int i=0; i<Bass3Define.ReplayDataNum; i++ )
			{
				if(playDataTime[i] != 0)
				{
					totalCount++;
				}
			}
			
			// Sorting and then reversing leaves the array in descending order, so index 0 holds
			// the heaviest weight.
			Array.Sort(PlayDataWeight);
			Array.Reverse(PlayDataWeight);
			
			maxWeight = PlayDataWeight[0];

			// With the fixed slot values above, every time is 0, so totalCount is 0 and sort
			// becomes the period base plus 150000.
			DummyData = monthIndex * Bass3Define.FishNumIndexSort + totalCount * Bass3Define.FishNum + maxWeight;
			break;
			
		case GameManager.TournamentConditionType.TotalWeight:
			int totalWeight = 0;
			
			Array.Sort(PlayDataWeight);
			Array.Reverse(PlayDataWeight);
			// Adds the three heaviest weights, so ReplayDataNum must be at least 3.
			for(int i=0; i<3; i++ )
			{
				totalWeight += PlayDataWeight[i];
			}
			
			DummyData = monthIndex * Bass3Define.FishNumIndexSort + totalWeight;	
			break;
		case GameManager.TournamentConditionType.MaxLength:
			int maxLength = 0;
			int saveWeight = 0;
			int saveIndex = 0;
			
			for(int i=0; i<Bass3Define.ReplayDataNum; i++ )
			{
				// Strict comparison keeps the first slot when lengths tie.
				if(maxLength < PlayDataLength[i])
				{
					maxLength = PlayDataLength[i];
					saveIndex = i;
				}
			}
			
			saveWeight = PlayDataWeight[saveIndex];
			// The middle part holds the slot position of the longest fish, and the low part holds
			// that fish's weight.
			DummyData = monthIndex * Bass3Define.FishNumIndexSort + saveIndex * Bass3Define.FishNum + saveWeight;
			break;
		}
		
		tournamentData["sort"] = DummyData;

		// オブジェクトをクラウドに保存 
		AddSyncConnectingCount(1);
		// The counter is lowered in both the error and the success path, so it returns to its
		// earlier value whichever way the save ends.
		tournamentData.SaveAsync((NCMB.NCMBException e1) =>
		                       {
			if(e1 != null)
			{
				isConnectError = true;
			}
			else {
				isConnectError = false;
				if(isNew) {
				}
			}

			AddSyncConnectingCount(-1);
		});
	}
	
	
	
	/// <summary>
	/// Creates one randomized ProfileData object with ranks, fish records, mission stars, medal
	/// counts and weekly scores, then saves it asynchronously.
	/// </summary>
	public void SetProfileDummyData()
	{
		if(!IsReachableNetwork()) { isConnectError = true;	return; }

		bool isNew = true;
		NCMB.NCMBObject profileData = new NCMB.NCMBObject("ProfileData");
		if((Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null) && 
		   (String.Compare (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") != 0)) {
						
				    } else {
				    }
              
		//ダミーの名前をランダムに。
		string playerName = "PDummy" + UnityEngine.Random.Range(0, MatchRankingDigitCorrection).ToString();
		
		profileData["PlayerName"] = playerName;
		// Ranges follow the exclusive upper bound: Rank 0–5, Lv 1–99, Exp 0–49999.
		profileData["Rank"] = UnityEngine.Random.Range(0, 6);
		profileData["Lv"] = UnityEngine.Random.Range(1, 100);
		profileData["Exp"] = UnityEngine.Random.Range(0, 50000);
		profileData["AvatarID"] = UnityEngine.Random.Range(0, 20);
		profileData["AvatarClothesID"] = UnityEngine.Random.Range(0, 20);
		profileData["AvatarBoatID"] = UnityEngine.Random.Range(0, 6);

		if(Application.platform == RuntimePlatform.Android)
		{ profileData["Device"] = ANDROID; }
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{ profileData["Device"] = IPHONE; }
		else { profileData["Device"] = "その他"; }
		
		
		
		// Packs a count of 1–100 scaled by FISHDATASOAT above a weight of 200000–499999.
		profileData["FishDataLMB"] = (long)(UnityEngine.Random.Range(1, 101) * FISHDATASOAT + UnityEngine.Random.Range(200000, 500000));
		profileData["FishDataSMB"] = (long)(UnityEngine.Random.Range(1, 101) * FISHDATASOAT + UnityEngine.Random.Range(200000, 500000));
		int missionCleared = UnityEngine.Random.Range(0, 121);
		int missionStarNum = UnityEngine.Random.Range(1, 4);
		// Encodes cleared missions times 1000 plus stars times cleared; 50 cleared with 2 stars
		// gives 50000 + 100 = 50100.
		profileData["MissionClearStarNum"] = missionCleared * 1000 + missionStarNum * missionCleared;
		
		
		
		int[] tournamentRank = new int[10];
		int gold = 0;
		int silver = 0;
		int steel = 0;
		
		// Each of the ten tournament slots packs gold, silver and third-place counts of 0–200 with
		// the GOLDNUM and SILVERNUM multipliers, while running totals are kept.
		for(int i = 0; i < 10; i++ )
		{
			int g = UnityEngine.Random.Range(0, 201);
			int s = UnityEngine.Random.Range(0, 201);
			int t = UnityEngine.Random.Range(0, 201);
			tournamentRank[i] = 0;
			tournamentRank[i] = g * Bass3Define.GOLDNUM + s * Bass3Define.SILVERNUM + t;
			
			gold += g;
			silver += s;
			steel += t;
		}
		profileData["TournamentRank"] = tournamentRank;

		// Totals across ten slots can reach 2000, so each is capped at 999 before packing into
		// OnlineAchievement.
		if(gold >= 999)
		{
			gold = 999;
		}
		if(silver >= 999)
		{
			silver = 999;
		}
		if(steel >= 999)
		{
			steel = 999;
		}
		
		
		int OnlineAchievement = gold * Bass3Define.GOLDNUM + silver * Bass3Define.SILVERNUM + steel;
		profileData["OnlineAchievement"] = OnlineAchievement;

		
		// Writes weekly sort scores only once the time is known. The inner loop ends with a break,
		// so each j runs it at most once.
		for(int j = 0; j < 7; j++ )
		{
			if(!isGetTime) { break; }
			int remainDay = 7 - j;
			long myData = 0;
			int countDay = EventCourseDay % 7;
			int weekDataIndex = EventCourseDay / 7;
			int k = 0;
			
			while(k < remainDay)
			{
				// Stops when the day would go before the first week.
				if( countDay - k < 0 && weekDataIndex <= 0) { break; }
				
				long DummyFishData = UnityEngine.Random.Range(0, 1000) * Bass3Define.offsetWeeklyExp;
				
				// Dividing by offsetWeeklyExp recovers the random factor drawn on the line above.
				long monthDay = DummyFishData / Bass3Define.offsetWeeklyExp;
				int modDay = (int) monthDay;
				// Rebuilds a course day from that factor and the weekday offset (7 + countDay - k)
				// % 7, which stays non-negative.
				int courseDay = modDay * 7 + (7 + countDay - k) % 7;
				if(courseDay >= 0 && courseDay <= EventCourseDay && courseDay > EventCourseDay - 7 &&
				   DummyFishData % Bass3Define.offsetWeeklyExp > myData)
				{
					myData = DummyFishData % Bass3Define.offsetWeeklyExp;
				}
		
				long Score = UnityEngine.Random.Range(0, 1000);
				
				// Chooses the weekday key by wrapping countDay + j. For EventCourseDay 10,
				// countDay is 3 and weekDataIndex is 1, so j = 5 gives key WeeklySort01 with
				// weekDataIndex raised to 2.
				int remainAddDay = ( countDay + j ) % 7;
				
				if(countDay + j >= 7)
				{
					weekDataIndex++;
				}
				// The week index sits above a random score of 0–999 in units of offsetWeeklyExp.
				Score += weekDataIndex * Bass3Define.offsetWeeklyExp;
				// "D2" pads the weekday to two digits, as in WeeklySort03.
				string weekStr = "WeeklySort" + remainAddDay.ToString("D2");
				profileData[weekStr] = Score;
				
				break;
				
			}
		}
		AddSyncConnectingCount(1);
		
		profileData.SaveAsync((NCMB.NCMBException e1) =>
		                      {
			if(e1 != null)
			{
				isConnectError = true;
			}
			else {
				isConnectError = false;
				if(isNew) {
				}
			}
			AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Runs the checks in priority order and opens a window for the first failing one, returning
	/// false; true means every check passed.
	/// </summary>
	public bool ErrorCheck()
	{
		if(!Singleton<NCMBEventManager>.Instance.IsPreparedNetwork())
		{
			// IsNetworkErrorNum 2 shows a network error and 1 an unreachable network; any other
			// value returns false with no window.
			if(Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ERROR_TYPE.NETWORK_ERROR);
			}
			else if(Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
			{
				Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ERROR_TYPE.UNREACHABLE_NETWORK_ERROR);
			}
			return false;
		}
		if(Singleton<NCMBEventManager>.Instance.IsConnectError())
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ERROR_TYPE.NETWORK_ERROR);
			return false;
		}
		// Update prompts appear only while OpenUpgradeOneDayFlag is unset; setting it and saving
		// the game stops the prompt from reappearing while the flag stays true.
		if(!Singleton<NCMBEventManager>.Instance.IsConnectError()
		   && Singleton<NCMBEventManager>.Instance.IsForcedUpdate()
		   && !Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag)
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ERROR_TYPE.FORCED_UPDATE);
			Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag = true;
			Singleton<GameManager>.Instance.Save();
			return false;
		}
		if(!Singleton<NCMBEventManager>.Instance.IsConnectError()
		   && !Singleton<NCMBEventManager>.Instance.IsLatestVersion()
		   && !Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag)
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ERROR_TYPE.NOT_FORCED_UPDATE);
			Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag = true;
			Singleton<GameManager>.Instance.Save();
			return false;
		}
		// A state of 2 blocks online play with the maintenance window.
		if(Singleton<NCMBEventManager>.Instance.GetState() == 2)
		{
			Singleton<NCMBEventManager>.Instance.OpenErrorWindow((int)ERROR_TYPE.MAINTENANCE);
			return false;
		}
		return true;
	}


	/// <summary>
	/// Records per data kind whether its send succeeded; the retry coroutine resends only kinds
	/// still marked false.
	/// </summary>
	public void SetSendCheck(SEND_CHECK_NUM sendDataKind, bool flag)
	{
		mSendCheckFlag[(int)sendDataKind] = flag;
	}


	public void OneMoreSendCheck()
	{
		StartCoroutine(UpdateOneMoreSendCheck());
	}
	
	/// <summary>
	/// When any sync is in flight, it yields one frame and ends without retrying; otherwise it
	/// resends only after a connection error.
	/// </summary>
	IEnumerator UpdateOneMoreSendCheck()
	{
		if(GetSyncConnectingCount() != 0) { yield return null; }
		else
		{
			if(isConnectError)
			{
				// Walks the four SEND_CHECK_NUM kinds by casting the loop index.
				for(int i = 0; i < 4; i++)
				{
					switch((SEND_CHECK_NUM)i)
					{
					case SEND_CHECK_NUM.PROFILE:
						if(!mSendCheckFlag[i])
						{
							CheckProfileIdSame();
						}
						break;
					case SEND_CHECK_NUM.EVENT:
						if(!mSendCheckFlag[i])
						{
							CheckEventProfileIdSame();
						}
						break;
					case SEND_CHECK_NUM.TOURNAMENT:
						if(!mSendCheckFlag[i])
						{
							CheckTournamentProfileIdSame();
						}
						break;
					case SEND_CHECK_NUM.FISH_DATA:
						if(!mSendCheckFlag[i])
						{
							// Re-sends fish data for each of the 13 weekly slots whose update flag
							// is set, and only when a non-empty ProfileId exists.
							for(int j = 0; j < 13; j++)
							{
								if(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null && Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != string.Empty
								   && Singleton<GameManager>.Instance.GetWeeklyFishDataUpdateFlag(j))
								{
									Singleton<NCMBEventManager>.Instance.CheckFishDataProfileIdSame(j);
								}
							}
						}
						break;
					default:
						break;
					}
				}
			}
			yield return 0;
		}
	}

	public void setIsFishLogFlag(bool flag)
	{
		// Forwards the flag to the error window.
		errorWindow.setIsFishLogFlag = flag;
	}
	
	/// <summary>
	/// Ascending comparer on sortWeight for List.Sort; reverse the list afterwards for descending
	/// order.
	/// </summary>
	static int SortFishWeight(TournamentSortData a, TournamentSortData b) {
		if (a.sortWeight > b.sortWeight)
			return 1;
		if (a.sortWeight < b.sortWeight)
			return -1;
		if (a.sortWeight == b.sortWeight)
			return 0;
		
		return 0;
	}
	
	/// <summary>
	/// Ascending comparer on sortLength; the MaxLength case reverses the result to put the longest
	/// fish first.
	/// </summary>
	static int SortFishLength(TournamentSortData a, TournamentSortData b) {
		if (a.sortLength > b.sortLength)
			return 1;
		if (a.sortLength < b.sortLength)
			return -1;
		if (a.sortLength == b.sortLength)
			return 0;

		return 0;
	}
	
	// 大会のNPCデータを更新する。今回の開催分が未登録なら、NPCテーブル全員分を登録する。
	// (呼び出し側は GameManager.TournamentIndex を tournamentIndex にしてから呼ぶ: SetNpcTournamentData がそれを使う)
	public void UpdateNPCEventData(int tournamentIndex)
	{
		// With no network it only flags a connection error, and nothing is counted or sent.
		if(!IsReachableNetwork()) { isConnectError = true;	return; }

		int targetTournamentIndex = (EventCourseDay + tournamentIndex) % Bass3Define.TournamentNum;
		int monthIndex = (EventCourseDay + tournamentIndex) / Bass3Define.TournamentNum;

		//今回の開催分のNPCデータ(ProfileIdが空、sortが開催番号分以上)を数える
		NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject>("TournamentData" + targetTournamentIndex.ToString());
		query.WhereEqualTo("ProfileId", string.Empty);
		// Entries of this period have sort values at or above the period base, so older periods'
		// NPC entries are not counted.
		query.WhereGreaterThanOrEqualTo("sort", (long)monthIndex * Bass3Define.FishNumIndexSort);

		AddSyncConnectingCount(1);
		// NPC entries are sent only when the count is zero. Their saves raise the counter before
		// this callback lowers it, so it does not reach zero in between.
		query.CountAsync((int count, NCMB.NCMBException e) =>
		{
			if(e != null)
			{
				isConnectError = true;
			}
			else {
				isConnectError = false;
				//未登録ならNPC全員分を送信
				if(count == 0)
				{
					TournamentNpcDataTbl tournamentNpcDataTbl = Singleton<GameManager>.Instance.GetTournamentNpcDataTbl(targetTournamentIndex);
					for(int i = 0; i < tournamentNpcDataTbl.getTournamentNpcData().Length; i++)
					{
						SetNpcTournamentData(i);
					}
				}
			}
			AddSyncConnectingCount(-1);
		});
	}

	// NPC用トーナメントデータを作る。
	public void SetNpcTournamentData(int npcNum)
	{
		// Builds the cloud entry for one NPC from its table row, scores it by the tournament
		// condition and saves it.
		if(!IsReachableNetwork()) { isConnectError = true;	return; }
		
		int targetTournamentIndex = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum;

		NCMB.NCMBObject tournamentData = new NCMB.NCMBObject("TournamentData" + targetTournamentIndex.ToString());

		//選ばれたトーナメントに合致したNPCたちのデータを取得
		TournamentNpcDataTbl tournamentNpcDataTbl = Singleton<GameManager>.Instance.GetTournamentNpcDataTbl(targetTournamentIndex);
		
		//データ送信前準備 NPCNum
		long DummyData = 0;
		
		//ダミーの名前をランダムに。
		string playerName = "Player" + UnityEngine.Random.Range(0, MatchRankingDigitCorrection).ToString();

		// Name and avatar ids come from NPC row npcNum of the selected table.
		tournamentData["PlayerName"] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mPlayerName;
		tournamentData["avatarFace"] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mAvatarFace;
		tournamentData["avatarBody"] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mAvatarBody;
		tournamentData["avatarBoat"] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mAvatarBoat;
		// NPCNum is stored one-based.
		tournamentData["NPCNum"] = npcNum + 1;
		// An empty ProfileId marks the entry as an NPC, which is what UpdateNPCEventData counts.
		tournamentData["ProfileId"] = string.Empty;

		int courseDayMod = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum;
		int monthIndex = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) / Bass3Define.TournamentNum;

		

		int[] playDataTime = new int[Bass3Define.ReplayDataNum];
		int[] playDataFishKind = new int[Bass3Define.ReplayDataNum];
		int[] playDataWeight = new int[Bass3Define.ReplayDataNum];
		int[] playDataLength = new int[Bass3Define.ReplayDataNum];

		//順位付け確認用(配列に入れないといけないので3)
		int[] TestComparing = new int[3];

		//結果ソート用
		List<TournamentSortData> TSDs = new List<TournamentSortData>();
		TournamentSortData tSD;

		//計量用
		List<int> weights = new List<int>();

		// Copies each replay slot into the upload arrays and into TSDs for sorting.
		for(int i=0; i<Bass3Define.ReplayDataNum; i++ )
		{
			playDataTime[i] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataTime;
			playDataFishKind[i] = (int)tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataFishKind;
			playDataWeight[i] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataWeight;
			playDataLength[i] = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataLength;

			tSD.sortWeight = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataWeight;
			tSD.sortLength = tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataLength;
			tSD.sortFishKind = (int)tournamentNpcDataTbl.getTournamentNpcData(npcNum).mTournamentNpcFishData[i].playDataFishKind;
			TSDs.Add(tSD);
		}
		
		TournamentDataTbl.TournamentData targetTournamentData = Singleton<GameManager>.Instance.GetTournamentDataTbl(courseDayMod);
		int totalFishNum = 0;
		int totalMaxWeight = 0;

		int maxLength = 0;

		// Uses the keeper size in centimetres when CheckLanguage is false and in inches otherwise.
		// Lengths are scaled by 0.01 for the comparison, so 3500 gives 35.0.
		float keeper = 0f;
		//keeperはパラメータデータとfinがややこしいので下記で場合分け
		if(!Singleton<GameManager>.Instance.CheckLanguage())
			keeper = targetTournamentData.KeeperSize_cm;
		else
			keeper = targetTournamentData.KeeperSize_in;


		// Every condition builds sort above this period base.
		DummyData = monthIndex * Bass3Define.FishNumIndexSort;
		
		switch (targetTournamentData.condition) {
		case GameManager.TournamentConditionType.FishNum:
			// Counts fish that match the target (or any type) and meet the keeper size, and tracks
			// the heaviest of them.
			for(int i = 0; i < Bass3Define.ReplayDataNum; i++ )
			{
				if(targetTournamentData.target == FishManager.FishType.Any) //Any
				{
					if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
	{
						totalFishNum++;

						if(playDataWeight[i] >= totalMaxWeight)
						{
							totalMaxWeight = playDataWeight[i];
						}
					}
				}
				else{
					if((int)targetTournamentData.target == playDataFishKind[i]) 
					{
						if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
		{
							totalFishNum++;
							
							if(playDataWeight[i] >= totalMaxWeight)
							{
								totalMaxWeight = playDataWeight[i];
							}
						}
					}
				}
				
			}
			// Five qualifying fish with a heaviest weight of 400000 give base + 5 * FishNum +
			// 400000.
			DummyData += totalFishNum * Bass3Define.FishNum + totalMaxWeight;
			break;
			
		case GameManager.TournamentConditionType.TotalWeight:
			// Clears the three top-weight slots so that unused ones add zero to the total.
			for(int j = 0; j < 3; j++ )
			{
				TestComparing[j] = 0;
			}
			
			for(int i = 0; i < Bass3Define.ReplayDataNum; i++ )
			{
				if(targetTournamentData.target == FishManager.FishType.Any) //Any
				{
					if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
	{
					weights.Add(TSDs[i].sortWeight);
				}
				}
				else{
					if((int)targetTournamentData.target == TSDs[i].sortFishKind) 
					{
						if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
						{
							if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
		{
								weights.Add(TSDs[i].sortWeight);
							}
						}
                    }
				}
				
			}
			// Qualifying weights sorted in descending order; the loop below keeps at most three.
			weights.Sort ();
			weights.Reverse ();
			int j_1 = 0;
			foreach(var c in weights)
			{
				totalFishNum++;
				TestComparing[j_1] = c;
				// Stops after the third weight; weights 400, 300, 200 and 100 sum to 900, and a
				// single fish of 400 sums to 400.
				if(totalFishNum >= 3)
				{
					break;
				}
				j_1++;
			}

			for(int j = 0; j < 3; j++ )
			{
				totalMaxWeight += TestComparing[j];
			}

			DummyData = monthIndex * Bass3Define.FishNumIndexSort;

			DummyData += totalMaxWeight;
			break;

		case GameManager.TournamentConditionType.MaxLength:
			// Sorted longest first, so the first qualifying entry is the longest, and the break
			// stops the search there.
			TSDs.Sort(SortFishLength);
			TSDs.Reverse();

			for(int i = 0; i < Bass3Define.ReplayDataNum; i++)
			{
				if(targetTournamentData.target == FishManager.FishType.Any) //Any
				{
					if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
					{
						if(maxLength < TSDs[i].sortLength)
						{
							maxLength = TSDs[i].sortLength;
							totalMaxWeight = TSDs[i].sortWeight;
						}
						break;
					}
}
				else{
					if((int)targetTournamentData.target == TSDs[i].sortFishKind) 
					{
						if((float)(TSDs[i].sortLength) * 0.01f >= keeper)
						{
							if(maxLength < TSDs[i].sortLength)
							{
								maxLength = TSDs[i].sortLength;
								totalMaxWeight = TSDs[i].sortWeight;
							}
							break;
						}
					}
}
}

			// When no fish qualifies, maxLength and the weight stay 0 and sort equals the period
			// base.
			DummyData = monthIndex * Bass3Define.FishNumIndexSort + maxLength * Bass3Define.FishNum + totalMaxWeight;
			break;
		}
		
		tournamentData["playDataTime"] = playDataTime;
		tournamentData["playDataFishKind"] = playDataFishKind;
		tournamentData["playDataWeight"] = playDataWeight;
		tournamentData["playDataLength"] = playDataLength;

		tournamentData["sort"] = DummyData;
		
		// オブジェクトをクラウドに保存 
		AddSyncConnectingCount(1);
		// The counter is lowered whether the save fails or succeeds.
		tournamentData.SaveAsync((NCMB.NCMBException e1) =>
		                       {
			if(e1 != null)
			{
				isConnectError = true;
			}
			else {
				isConnectError = false;
			}
			AddSyncConnectingCount(-1);
		});
		
	}
}
