/*
 * Moves event-ranking and player-profile data between GameManager and the NCMB cloud datastore.
 * Every public method first checks IsReachableNetwork, and when offline it sets isConnectError and
 * returns. Otherwise, unless a precondition stops it, the method starts one asynchronous NCMB call
 * whose callback writes results into GameManager fields. Each call raises a connecting counter
 * before it starts and lowers it at the end of its callback. Event records are compared through
 * RankingData, a number whose multiples of 1e12 mark the event period. Profile records pack
 * several stats into single integers, which SetProfileDataSub encodes and the Get methods decode.
 */
using System;

public partial class NCMBEventManager : Singleton<NCMBEventManager>
{
	/// <summary>
	/// Reads the player's own record for the current event by its stored object id and splits its
	/// RankingData into parts.
	/// </summary>
	public void RecieveMyEventData()
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		NCMB.NCMBObject nCMBObject = new NCMB.NCMBObject(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEvent]);
		nCMBObject.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent];
		// A missing id returns without touching isConnectError or the connecting counter.
		if (nCMBObject.ObjectId == null || nCMBObject.ObjectId == string.Empty)
		{
			return;
		}
		// Raised before the fetch and lowered at the end of the callback on both success and
		// error.
		this.AddSyncConnectingCount(1);
		nCMBObject.FetchAsync(delegate(NCMB.NCMBException e0)
		{
			if (e0 != null)
			{
				this.isConnectError = true;
			}
			else
			{
				this.isConnectError = false;
				// RankingData is read as a long and held as a double so the splits below can use
				// floating division; the values stay exact while they are under 2^53.
				double num = Convert.ToInt64(nCMBObject["RankingData"]);
				double num2 = 0.0;
				double num3 = 0.0;
				// Worked example: 3,000,012,345,678 gives period 3 here. Party events then split
				// the low twelve digits at 1e7 into 1 and 2,345,678, and the other listed events
				// split them at 1e6 into 12 and 345,678. Event types not listed leave both parts
				// at 0.
				double num4 = Math.Truncate(num / 1E+12);
				switch (Singleton<GameManager>.Instance.CurrentEvent)
				{
				case GameManager.EventType.MonsterFishParty:
				case GameManager.EventType.BigFishParty:
					num2 = Math.Truncate(num % 1E+12 * 1E-07);
					num3 = Math.Truncate(num % 1E+07);
					break;
				case GameManager.EventType.MissionClearChallenge:
				case GameManager.EventType.VSMissionChallenge:
				case GameManager.EventType.MissionEvaluationChallenge:
				case GameManager.EventType.CumulativeNumAnimals:
				case GameManager.EventType.BassHunter:
				case GameManager.EventType.LargeMouthBassHunter:
				case GameManager.EventType.PikeHunter:
				case GameManager.EventType.AcquisitionCoinRace:
				case GameManager.EventType.BluegillHunter:
				case GameManager.EventType.CrappieHunter:
				case GameManager.EventType.TilapiaHunter:
				case GameManager.EventType.HereticalDoctrineHunter:
				case GameManager.EventType.BingoSheet:
				case GameManager.EventType.BigFishContest:
				case GameManager.EventType.HeavyFishContest:
					num2 = Math.Truncate(num % 1E+12 * 1E-06);
					num3 = Math.Truncate(num % 1E+06);
					break;
				}
				UnityEngine.Debug.Log("RankingData:" + num);
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Sets EventMyRank to one plus the number of records in the current period that score higher
	/// than the player, or to -1 when no record id is stored or the count fails.
	/// </summary>
	public void RecieveMyEventRank()
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		NCMB.NCMBObject nCMBObject = new NCMB.NCMBObject(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEvent]);
		nCMBObject.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEvent];
		if (nCMBObject.ObjectId == null || nCMBObject.ObjectId == string.Empty)
		{
			Singleton<GameManager>.Instance.EventMyRank = -1;
			return;
		}
		// The lower bound is the player's own packed value, so only strictly higher scores are
		// counted and equal scores do not push the rank down.
		double eventIndexData = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEvent);
		// Period index from the course day. For example, EventCourseDay 30 with EventsMaxNumDays
		// 14 gives period 2 and an exclusive upper bound of 3e12, which keeps later periods out of
		// the count.
		int num = this.EventCourseDay / Bass3Define.EventsMaxNumDays;
		// (num + 1) is an int widened by the long literal, so the product is computed in long
		// before the cast to double.
		double num2 = (double)((num + 1) * 1000000000000L);
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEvent]);
		nCMBQuery.Limit = 1;
		nCMBQuery.OrderByDescending("RankingData");
		nCMBQuery.WhereLessThan("RankingData", num2);
		nCMBQuery.WhereGreaterThan("RankingData", eventIndexData);
		this.AddSyncConnectingCount(1);
		nCMBQuery.CountAsync(delegate(int count, NCMB.NCMBException e)
		{
			if (e != null)
			{
				Singleton<GameManager>.Instance.EventMyRank = -1;
			}
			else
			{
				// count + 1, so a player with nobody above is rank 1.
				Singleton<GameManager>.Instance.EventMyRank = count + 1;
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Same count as RecieveMyEventRank but for CurrentEventOld, with the course day moved back one
	/// EventHoldingPeriod. It writes EventMyOldRank and, unlike the current-event version, leaves
	/// it untouched when no record id is stored.
	/// </summary>
	public void RecieveMyOldEventRank()
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		NCMB.NCMBObject nCMBObject = new NCMB.NCMBObject(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEventOld]);
		nCMBObject.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int)Singleton<GameManager>.Instance.CurrentEventOld];
		if (nCMBObject.ObjectId == null || nCMBObject.ObjectId == string.Empty)
		{
			return;
		}
		double eventIndexData = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld);
		// For example, EventCourseDay 30, EventHoldingPeriod 7 and EventsMaxNumDays 14 give (30 -
		// 7) / 14 = 1, so the upper bound is 2e12.
		int num = (this.EventCourseDay - Bass3Define.EventHoldingPeriod) / Bass3Define.EventsMaxNumDays;
		double num2 = (double)((num + 1) * 1000000000000L);
		double num3 = num2;
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>(Bass3Define.NiftyEventClassName[(int)Singleton<GameManager>.Instance.CurrentEventOld]);
		nCMBQuery.Limit = 1;
		nCMBQuery.OrderByDescending("RankingData");
		nCMBQuery.WhereLessThan("RankingData", num3);
		nCMBQuery.WhereGreaterThan("RankingData", eventIndexData);
		this.AddSyncConnectingCount(1);
		nCMBQuery.CountAsync(delegate(int count, NCMB.NCMBException e)
		{
			if (e != null)
			{
				Singleton<GameManager>.Instance.EventMyOldRank = -1;
			}
			else
			{
				Singleton<GameManager>.Instance.EventMyOldRank = count + 1;
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Loads up to 25 records of the event class indexed by CurrentEvent whose RankingData lies
	/// inside one period, highest first, into GameManager.EventRanking, and sets EventRank to the
	/// number of rows filled.
	/// </summary>
	public void GetEventRankingData(int CurrentEvent, int mCheckNowEvent)
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		bool flag = true;
		// All 25 rows are reset before the query so rows beyond a short result keep nothing from
		// an earlier load; this bound must match the length of EventRanking and the query limit.
		for (int i = 0; i < 25; i++)
		{
			Singleton<GameManager>.Instance.EventRanking[i].Initialize();
		}
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>(Bass3Define.NiftyEventClassName[CurrentEvent]);
		// mCheckNowEvent moves the day back by that many holding periods: 0 gives the current
		// period and 1 the previous one. For example, day 30, period 7, max 14 and mCheckNowEvent
		// 1 give 23 / 14 = 1, so the range is strictly between 1e12 and 2e12.
		int num = Singleton<NCMBEventManager>.Instance.EventCourseDay - mCheckNowEvent * Bass3Define.EventHoldingPeriod;
		long value = (long)(num / Bass3Define.EventsMaxNumDays) * 1000000000000L;
		long value2 = (long)(num / Bass3Define.EventsMaxNumDays + 1) * 1000000000000L;
		nCMBQuery.Limit = 25;
		nCMBQuery.OrderByDescending("RankingData");
		nCMBQuery.WhereGreaterThan("RankingData", value);
		nCMBQuery.WhereLessThan("RankingData", value2);
		this.AddSyncConnectingCount(1);
		nCMBQuery.FindAsync(delegate(System.Collections.Generic.List<NCMB.NCMBObject> objList, NCMB.NCMBException e0)
		{
			// Set first so that an error leaves EventRank at 0 while the rows are already reset.
			Singleton<GameManager>.Instance.EventRank = 0;
			if (e0 != null)
			{
				this.isConnectError = true;
				// Error window 15 is opened only here and in GetMissionClearProfileData; the rank
				// queries instead report failure through -1.
				this.OpenErrorWindow(15, null);
			}
			else
			{
				this.isConnectError = false;
				int num3 = 0;
				foreach (NCMB.NCMBObject current in objList)
				{
					// Guards the fixed 25-row array in case the server returns more records than
					// Limit.
					if (num3 < 25)
					{
						if (current.ContainsKey("PlayerName"))
						{
							Singleton<GameManager>.Instance.EventRanking[num3].PlayerName = Convert.ToString(current["PlayerName"]);
						}
						else
						{
							Singleton<GameManager>.Instance.EventRanking[num3].PlayerName = string.Empty;
						}
						if (current.ContainsKey("avatarFace"))
						{
							Singleton<GameManager>.Instance.EventRanking[num3].AvatarFace = Convert.ToInt32(current["avatarFace"]);
						}
						else
						{
							Singleton<GameManager>.Instance.EventRanking[num3].AvatarFace = 0;
						}
						if (current.ContainsKey("avatarBody"))
						{
							Singleton<GameManager>.Instance.EventRanking[num3].AvatarClothes = Convert.ToInt32(current["avatarBody"]);
						}
						else
						{
							Singleton<GameManager>.Instance.EventRanking[num3].AvatarClothes = 0;
						}
						// No else branch here, so a record without ProfileId keeps whatever value
						// that row had after Initialize.
						if (current.ContainsKey("ProfileId"))
						{
							Singleton<GameManager>.Instance.EventRanking[num3].ProfileId = Convert.ToString(current["ProfileId"]);
						}
						if (current.ContainsKey("RankingData"))
						{
							Singleton<GameManager>.Instance.EventRanking[num3].RankingData = Convert.ToInt64(current["RankingData"]);
						}
						else
						{
							Singleton<GameManager>.Instance.EventRanking[num3].RankingData = -1.0;
						}
						num3++;
						// Updated after each row so EventRank always equals the count of filled
						// rows.
						Singleton<GameManager>.Instance.EventRank = num3;
					}
				}
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Looks up the stored ProfileId in ProfileData. No match leads to SetProfileData(true), which
	/// creates a fresh record. A match or a query error leads to SetProfileData(false), which looks
	/// the id up again before saving.
	/// </summary>
	public void CheckProfileIdSame()
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		string profileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>("ProfileData");
		nCMBQuery.Limit = 1;
		nCMBQuery.WhereEqualTo("objectId", profileId);
		this.AddSyncConnectingCount(1);
		nCMBQuery.FindAsync(delegate(System.Collections.Generic.List<NCMB.NCMBObject> objList, NCMB.NCMBException e)
		{
			if (e != null)
			{
				this.SetProfileData(false);
			}
			else if (objList.Count == 0)
			{
				this.SetProfileData(true);
			}
			else
			{
				this.SetProfileData(false);
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Sends the player's profile. It creates a record when isNew is set or no usable id is stored;
	/// otherwise it first checks that the stored id still exists. mIsSendProfileDataFlag blocks a
	/// second send while one is pending, and it is cleared on each failure path and in the save
	/// callback.
	/// </summary>
	public void SetProfileData(bool isNew = false)
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		if (!this.mIsSendProfileDataFlag)
		{
			this.mIsSendProfileDataFlag = true;
		}
		else
		{
			return;
		}
		// A null id or the literal "0" counts as no profile yet.
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0 || isNew)
		{
			this.SetProfileDataSub(true);
		}
		else
		{
			string profileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
			NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>("ProfileData");
			nCMBQuery.Limit = 1;
			nCMBQuery.WhereEqualTo("objectId", profileId);
			// This lookup uses the async connecting counter, unlike the lookups in the other
			// methods.
			this.AddAsyncConnectingCount(1);
			nCMBQuery.FindAsync(delegate(System.Collections.Generic.List<NCMB.NCMBObject> objList, NCMB.NCMBException e)
			{
				if (e != null)
				{
					this.isConnectError = true;
					// Clearing the flag here lets a later call retry; if it stayed set, the guard
					// above would return on every future send.
					this.SetSendCheck(NCMBEventManager.SEND_CHECK_NUM.PROFILE, false);
					this.mIsSendProfileDataFlag = false;
				}
				else if (objList.Count == 0)
				{
					// The stored id was not found on the server, so a new record is created rather
					// than an update sent to a missing one.
					this.SetProfileDataSub(true);
				}
				else
				{
					this.SetProfileDataSub(false);
				}
				this.AddAsyncConnectingCount(-1);
			});
		}
	}

	/// <summary>
	/// Builds a ProfileData object from GameManager state and saves it. Leaving ObjectId unset
	/// makes the save create a new record, whose id the callback writes back to NiftyCloudData;
	/// setting ObjectId updates that record.
	/// </summary>
	private void SetProfileDataSub(bool isNew)
	{
		NCMB.NCMBObject nCMBObject = new NCMB.NCMBObject("ProfileData");
		if (isNew)
		{
		}
		else
		{
			nCMBObject.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		}
		string defaultName = "Player" + UnityEngine.Random.Range(0, 10000).ToString();
		nCMBObject["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
		nCMBObject["Coin"] = Singleton<GameManager>.Instance.PlayerData.Money;
		nCMBObject["Rank"] = (int)Singleton<GameManager>.Instance.PlayerRank;
		nCMBObject["Lv"] = Singleton<GameManager>.Instance.PlayerData.LV;
		nCMBObject["Exp"] = Singleton<GameManager>.Instance.PlayerEXP;
		nCMBObject["AvatarID"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		nCMBObject["AvatarClothesID"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
		nCMBObject["AvatarBoatID"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat();
		nCMBObject["Version"] = UnityEngine.Application.version;
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
		{
			nCMBObject["Device"] = "Android";
		}
		else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
		{
			nCMBObject["Device"] = "iPhone";
		}
		else
		{
			nCMBObject["Device"] = "その他";
		}
		// Packs monster count and best weight as count * 1e7 plus the weight in hundredths,
		// truncated. For example, 3 monsters and 5.25 give 30,000,525. The Get methods reverse
		// this with % 1e7 * 0.01 and / 1e7, so the hundredths must stay below 1e7.
		nCMBObject["FishDataLMB"] = Singleton<GameManager>.Instance.monsterSizeFishing(0) * 10000000L + (long)(Singleton<GameManager>.Instance.getMaxWeight(0) * 100f);
		nCMBObject["FishDataSMB"] = Singleton<GameManager>.Instance.monsterSizeFishing(1) * 10000000L + (long)(Singleton<GameManager>.Instance.getMaxWeight(1) * 100f);
		// Clears times 1000 plus stars; this is read back with / 1000 and % 1000, so the star sum
		// must stay below 1000.
		nCMBObject["MissionClearStarNum"] = Singleton<GameManager>.Instance.getMissionClearNum() * 1000 + Singleton<GameManager>.Instance.getSumStarNum();
		int[] array = new int[10];
		for (int i = 0; i < 10; i++)
		{
			int goldTrophyNum = Singleton<GameManager>.Instance.getGoldTrophyNum(i);
			int silverTrophyNum = Singleton<GameManager>.Instance.getSilverTrophyNum(i);
			int bronzeTrophyNum = Singleton<GameManager>.Instance.getBronzeTrophyNum(i);
			array[i] = 0;
			// One packed trophy score per tournament, ten in all; GetOwnProfileData and
			// GetMissionClearProfileData read exactly ten entries back.
			array[i] = goldTrophyNum * Bass3Define.GOLDNUM + silverTrophyNum * Bass3Define.SILVERNUM + bronzeTrophyNum;
		}
		nCMBObject["TournamentRank"] = array;
		int sumGoldTrophy = Singleton<GameManager>.Instance.getSumGoldTrophy();
		int sumSilverTrophy = Singleton<GameManager>.Instance.getSumSilverTrophy();
		int sumBronzeTrophy = Singleton<GameManager>.Instance.getSumBronzeTrophy();
		int num = sumGoldTrophy * Bass3Define.GOLDNUM + sumSilverTrophy * Bass3Define.SILVERNUM + sumBronzeTrophy;
		nCMBObject["OnlineAchievement"] = num;
		// Writes the seven keys WeeklySort00 to WeeklySort06, only while isGetTime is set. Each
		// pass reads today's weekly slot (EventCourseDay % 7), whose value is a week number times
		// offsetWeeklyExp plus experience. The experience is kept only when that slot's day falls
		// within the seven days ending at EventCourseDay.
		for (int j = 0; j < 7; j++)
		{
			if (!this.isGetTime)
			{
				break;
			}
			int num2 = 7 - j;
			long num3 = 0L;
			int num4 = this.EventCourseDay % 7;
			int num5 = this.EventCourseDay / 7;
			for (int k = 0; k < num2; k++)
			{
				if (num4 - k < 0 && num5 <= 0)
				{
					break;
				}
				long weeklyExp = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp((7 + num4 - k) % 7);
				long num6 = weeklyExp / Bass3Define.offsetWeeklyExp;
				int num7 = (int)num6;
				// Rebuilds the slot's absolute day as week * 7 + weekday so it can be tested
				// against the seven-day window.
				int num8 = num7 * 7 + (7 + num4 - k) % 7;
				if (num8 >= 0 && num8 <= this.EventCourseDay && num8 > this.EventCourseDay - 7 && weeklyExp % Bass3Define.offsetWeeklyExp > num3)
				{
					num3 = weeklyExp % Bass3Define.offsetWeeklyExp;
				}
				long num9 = num3;
				// Key for the slot j days ahead of today; slots that wrap past the end of the week
				// get the next week number. For example, on day 10, j 0 writes WeeklySort03 with
				// week 1 and j 5 writes WeeklySort01 with week 2, each value being experience +
				// week * offsetWeeklyExp.
				int num10 = (num4 + j) % 7;
				if (num4 + j >= 7)
				{
					num5++;
				}
				num9 += (long)num5 * Bass3Define.offsetWeeklyExp;
				string key = "WeeklySort" + num10.ToString("D2");
				nCMBObject[key] = num9;
				break;
			}
		}
		int totalPoint = Singleton<GameManager>.Instance.GetMissionTotalPoint();
		int totalClear = Singleton<GameManager>.Instance.GetMissionTotalClear();
		// Total points times MissionRankingSortNum plus the clear count.
		// GetMissionClearProfileData splits it back with / and %, so the clear count must stay
		// below MissionRankingSortNum.
		long value = (long)(totalPoint * Bass3Define.MissionRankingSortNum + totalClear);
		nCMBObject["MissionRankingData"] = value;
		this.AddAsyncConnectingCount(1);
		nCMBObject.SaveAsync(delegate(NCMB.NCMBException e1)
		{
			if (e1 != null)
			{
				this.isConnectError = true;
				this.SetSendCheck(NCMBEventManager.SEND_CHECK_NUM.PROFILE, false);
				this.mIsSendProfileDataFlag = false;
			}
			else
			{
				this.isConnectError = false;
				this.mIsSendProfileDataFlag = false;
				this.SetSendCheck(NCMBEventManager.SEND_CHECK_NUM.PROFILE, true);
				if (isNew)
				{
					// Only a new record's server-assigned id is stored and persisted, so later
					// sends update that record instead of creating another.
					Singleton<GameManager>.Instance.NiftyCloudData.ProfileId = nCMBObject.ObjectId;
					Singleton<GameManager>.Instance.SaveNifty();
				}
				bool isProfileUpdateConnect = Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect;
				// The pending-update flag is cleared only after a successful save, so a failed
				// send leaves it set.
				if (isProfileUpdateConnect)
				{
					Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect = false;
					Singleton<GameManager>.Instance.Save();
				}
			}
			this.AddAsyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Fetches one ProfileData record by id into GameManager.WeeklySelectProfile, decoding the
	/// packed fields written by SetProfileDataSub. A missing field becomes -1 or 0, and Lv becomes
	/// 1. With no match, WeeklySelectProfile is left as it was.
	/// </summary>
	public void GetOwnProfileData(string profileId)
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>("ProfileData");
		nCMBQuery.Limit = 1;
		nCMBQuery.WhereEqualTo("objectId", profileId);
		this.AddSyncConnectingCount(1);
		nCMBQuery.FindAsync(delegate(System.Collections.Generic.List<NCMB.NCMBObject> objList, NCMB.NCMBException e0)
		{
			if (e0 != null)
			{
				this.isConnectError = true;
			}
			else
			{
				this.isConnectError = false;
				int num = 0;
				foreach (NCMB.NCMBObject current in objList)
				{
					if (current.ContainsKey("PlayerName"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mName = Convert.ToString(current["PlayerName"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mName = string.Empty;
					}
					if (current.ContainsKey("Rank"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mRank = Convert.ToInt32(current["Rank"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mRank = 0;
					}
					if (current.ContainsKey("AvatarID"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarID = Convert.ToInt32(current["AvatarID"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarID = 0;
					}
					if (current.ContainsKey("AvatarClothesID"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarClothes = Convert.ToInt32(current["AvatarClothesID"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarClothes = 0;
					}
					if (current.ContainsKey("FishDataLMB"))
					{
						long num2 = Convert.ToInt64(current["FishDataLMB"]);
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmaxWeight = (float)(num2 % 10000000L) * 0.01f;
						long num3 = num2 / 10000000L;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmonsterNum = (int)num3;
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmaxWeight = -1f;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmonsterNum = -1;
					}
					if (current.ContainsKey("FishDataSMB"))
					{
						long num4 = Convert.ToInt64(current["FishDataSMB"]);
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmaxWeight = (float)(num4 % 10000000L) * 0.01f;
						long num5 = num4 / 10000000L;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmonsterNum = (int)num5;
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmaxWeight = -1f;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmonsterNum = -1;
					}
					if (current.ContainsKey("MissionClearStarNum"))
					{
						int num6 = Convert.ToInt32(current["MissionClearStarNum"]);
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionStarNum = num6 % 1000;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionClearNum = num6 / 1000;
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionStarNum = -1;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionClearNum = -1;
					}
					if (current.ContainsKey("TournamentRank"))
					{
						// The array comes back as an ArrayList and must hold at least ten entries,
						// matching the ten written by SetProfileDataSub.
						System.Collections.ArrayList arrayList = (System.Collections.ArrayList)current["TournamentRank"];
						for (int i = 0; i < 10; i++)
						{
							Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum[i] = Convert.ToInt32(arrayList[i]);
						}
					}
					else
					{
						for (int j = 0; j < 10; j++)
						{
							Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum[j] = -1;
						}
					}
					if (current.ObjectId != string.Empty)
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mProfileId = current.ObjectId;
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mProfileId = string.Empty;
					}
					if (current.ContainsKey("OnlineAchievement"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentAllTrophyNum = Convert.ToInt32(current["OnlineAchievement"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentAllTrophyNum = -1;
					}
					if (current.ContainsKey("Lv"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLv = Convert.ToInt32(current["Lv"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLv = 1;
					}
					if (current.ContainsKey("Exp"))
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mExp = Convert.ToInt32(current["Exp"]);
					}
					else
					{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mExp = 0;
					}
				}
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Loads the top 25 profiles with positive MissionRankingData, highest first, into
	/// GameManager.SelectProfile, and sets RankingCount to the number of rows filled. Rows past the
	/// result count are not reset, so readers must stop at RankingCount.
	/// </summary>
	public void GetMissionClearProfileData()
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>("ProfileData");
		nCMBQuery.Limit = 25;
		nCMBQuery.OrderByDescending("MissionRankingData");
		nCMBQuery.WhereGreaterThan("MissionRankingData", 0);
		this.AddSyncConnectingCount(1);
		nCMBQuery.FindAsync(delegate(System.Collections.Generic.List<NCMB.NCMBObject> objList, NCMB.NCMBException e0)
		{
			Singleton<GameManager>.Instance.RankingCount = 0;
			if (e0 != null)
			{
				this.isConnectError = true;
				this.OpenErrorWindow(15, null);
			}
			else
			{
				this.isConnectError = false;
				int num = 0;
				foreach (NCMB.NCMBObject current in objList)
				{
					if (num < 25)
					{
						if (current.ContainsKey("PlayerName"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mName = Convert.ToString(current["PlayerName"]);
						}
						else
						{
							// Unlike in GetOwnProfileData, a missing name here becomes null rather
							// than an empty string.
							Singleton<GameManager>.Instance.SelectProfile[num].mName = null;
						}
						if (current.ContainsKey("Rank"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mRank = Convert.ToInt32(current["Rank"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mRank = -1;
						}
						if (current.ContainsKey("AvatarID"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarID = Convert.ToInt32(current["AvatarID"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarID = 0;
						}
						if (current.ContainsKey("AvatarClothesID"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarClothes = Convert.ToInt32(current["AvatarClothesID"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarClothes = 0;
						}
						if (current.ContainsKey("FishDataLMB"))
						{
							long num2 = Convert.ToInt64(current["FishDataLMB"]);
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmaxWeight = (float)(num2 % 10000000L) * 0.01f;
							long num3 = num2 / 10000000L;
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmonsterNum = (int)num3;
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmaxWeight = -1f;
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmonsterNum = -1;
						}
						if (current.ContainsKey("FishDataSMB"))
						{
							long num4 = Convert.ToInt64(current["FishDataSMB"]);
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmaxWeight = (float)(num4 % 10000000L) * 0.01f;
							long num5 = num4 / 10000000L;
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmonsterNum = (int)num5;
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmaxWeight = -1f;
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmonsterNum = -1;
						}
						if (current.ContainsKey("MissionClearStarNum"))
						{
							int num6 = Convert.ToInt32(current["MissionClearStarNum"]);
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionStarNum = num6 % 1000;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionClearNum = num6 / 1000;
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionStarNum = -1;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionClearNum = -1;
						}
						if (current.ContainsKey("TournamentRank"))
						{
							System.Collections.ArrayList arrayList = (System.Collections.ArrayList)current["TournamentRank"];
							for (int i = 0; i < 10; i++)
							{
								Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[i] = Convert.ToInt32(arrayList[i]);
							}
						}
						else
						{
							for (int j = 0; j < 10; j++)
							{
								Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[j] = -1;
							}
						}
						if (current.ObjectId != string.Empty)
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mProfileId = current.ObjectId;
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mProfileId = string.Empty;
						}
						if (current.ContainsKey("OnlineAchievement"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mTournamentAllTrophyNum = Convert.ToInt32(current["OnlineAchievement"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mTournamentAllTrophyNum = -1;
						}
						if (current.ContainsKey("Lv"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mLv = Convert.ToInt32(current["Lv"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mLv = 1;
						}
						if (current.ContainsKey("Exp"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mExp = Convert.ToInt32(current["Exp"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mExp = 0;
						}
						long num7 = 0L;
						if (current.ContainsKey("MissionRankingData"))
						{
							num7 = Convert.ToInt64(current["MissionRankingData"]);
							// Splits MissionRankingData back into total points and total clears.
							// For example, if MissionRankingSortNum were 1000, 42,017 would give
							// 42 points and 17 clears.
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionTotalPoint = (int)(num7 / (long)Bass3Define.MissionRankingSortNum);
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionTotalClearNum = (int)(num7 % (long)Bass3Define.MissionRankingSortNum);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionTotalPoint = 0;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionTotalClearNum = 0;
						}
						num++;
						Singleton<GameManager>.Instance.RankingCount = num;
					}
				}
			}
			this.AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Sets EventPlayerRank to one plus the number of profiles whose MissionRankingData is greater
	/// than the player's own packed value, or to -1 on error; players with equal values share a
	/// rank.
	/// </summary>
	public void GetMissionClearOwnRank()
	{
		if (!IsReachableNetwork())
		{
			this.isConnectError = true;
			return;
		}
		long value = (long)(Singleton<GameManager>.Instance.GetMissionTotalPoint() * Bass3Define.MissionRankingSortNum + Singleton<GameManager>.Instance.GetMissionTotalClear());	// MissionRankingData の形 (SetProfileDataSub)
		NCMB.NCMBQuery<NCMB.NCMBObject> nCMBQuery = new NCMB.NCMBQuery<NCMB.NCMBObject>("ProfileData");
		nCMBQuery.OrderByDescending("MissionRankingData");
		nCMBQuery.WhereGreaterThan("MissionRankingData", 0);
		nCMBQuery.WhereGreaterThan("MissionRankingData", value);
		this.AddSyncConnectingCount(1);
		nCMBQuery.CountAsync(delegate(int count, NCMB.NCMBException e)
		{
			if (e != null)
			{
				Singleton<GameManager>.Instance.EventPlayerRank = -1;
			}
			else
			{
				Singleton<GameManager>.Instance.EventPlayerRank = count + 1;
			}
			this.AddSyncConnectingCount(-1);
		});
	}
}
