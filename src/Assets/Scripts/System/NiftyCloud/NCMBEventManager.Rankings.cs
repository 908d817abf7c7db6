/*
 * Reads leaderboards from and writes leaderboards to the NCMB cloud backend, and fills the shared
 * GameManager ranking arrays from the results. The LMB, SMB and trophy readers each fetch the top
 * 25 "ProfileData" rows in descending order of one packed score field and decode every row into
 * SelectProfile, with RankingCount tracking how many rows are filled. Their OwnRank partners count
 * the rows scoring strictly above the local player and store the rank in EventPlayerRank. For the
 * per-fish-type weekly board, CheckFishDataProfileIdSame finds the player's existing row,
 * SendFishData chooses between creating it and updating it, SendFishDataSub packs and saves the
 * record, and GetWeeklyFishData reads today's slot back into WeeklyRanking. Each network call is
 * bracketed by a +1/-1 on a connecting counter inside its callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NCMB;
using System;

public partial class NCMBEventManager : Singleton<NCMBEventManager> {

  /// <summary>
  /// Fills SelectProfile with the top 25 profiles ranked by the packed "FishDataLMB" score. Results
  /// arrive later in the FindAsync callback, so callers must wait for the connecting counter to
  /// drop before reading SelectProfile or RankingCount.
  /// </summary>
  public void GetLMBMonsterData()
  {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      // Returns without touching the counter or the ranking arrays, so the previous contents stay
      // in place.
      isConnectError = true;
      return;
    }
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
    // The limit of 25 matches the number of SelectProfile slots that the callback writes, indices
    // 0 to 24.
    query.Limit = 25;
    query.OrderByDescending("FishDataLMB");

    // Raised before the request and lowered at the end of the callback on both the error and the
    // success path, which keeps the counter balanced.
    AddSyncConnectingCount(1);
    query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
      // Reset on every callback, error included, so a failed fetch reports zero rows while the old
      // SelectProfile entries remain in memory.
      Singleton<GameManager>.Instance.RankingCount = 0;
      if (e != null) {
        //エラー処理
        isConnectError = true;
        OpenErrorWindow(15, null);
      } else {
        //取得成功
        isConnectError = false;
        int GetDataCnt = 0;
        foreach (NCMBObject obj in objList) {
          // Second bound on the row index, which keeps SelectProfile from being indexed past 24
          // even if more rows arrive than the limit asks for.
          if(GetDataCnt >= 25) {
            break;
          }
          if (obj.ContainsKey ("OnlineAchievement")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mName = System.Convert.ToString (obj ["PlayerName"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mName = string.Empty;
          }
          if (obj.ContainsKey ("Rank")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mRank = System.Convert.ToInt32 (obj ["Rank"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mRank = -1;
          }
          if (obj.ContainsKey ("AvatarID")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarID = System.Convert.ToInt32 (obj ["AvatarID"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarID = 0;
          }
          if (obj.ContainsKey ("AvatarClothesID")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarClothes = System.Convert.ToInt32 (obj ["AvatarClothesID"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarClothes = 0;
          }
          if (obj.ContainsKey ("FishDataLMB")) {
            
            // The field packs two values as MonsterNum * MatchRankingRoundOffset + weight*100. For
            // example, with an offset larger than 4521, a stored value of 3*offset+4521 decodes to
            // monster count 3 and a max weight of 45.21.
            long FishData = System.Convert.ToInt64( obj ["FishDataLMB"] );
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmaxWeight = (float)(FishData % MatchRankingRoundOffset) * .01f;
            long MonsterNum = FishData / MatchRankingRoundOffset;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmonsterNum = (int)MonsterNum;
          } else {
            // A value of -1 marks a profile that has no LMB record, so the display can tell it
            // apart from a real zero.
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmaxWeight = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmonsterNum = -1;
          }
          if (obj.ContainsKey ("FishDataSMB")) {
            long FishData = System.Convert.ToInt64(obj ["FishDataSMB"] );
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmaxWeight = (float)(FishData % MatchRankingRoundOffset) * .01f;
            long MonsterNum = FishData / MatchRankingRoundOffset;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmonsterNum = (int)MonsterNum;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmaxWeight = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmonsterNum = -1;
          }
          if (obj.ContainsKey ("MissionClearStarNum")) {
            // Packed as clears*1000 + stars. For example, 12034 gives 34 stars and 12 clears, so a
            // star count must stay below 1000 to decode correctly.
            int MissionData = System.Convert.ToInt32 (obj ["MissionClearStarNum"] );
            Singleton<GameManager>.Instance.SelectProfile[GetDataCnt].mMissionStarNum = MissionData % 1000;
            Singleton<GameManager>.Instance.SelectProfile[GetDataCnt].mMissionClearNum = MissionData / 1000;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mMissionStarNum = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mMissionClearNum = -1;
          }
          if (obj.ContainsKey ("TournamentRank")) {
            ArrayList classification  ;
            // The value is cast to an ArrayList and its first 10 elements are read, so the stored
            // array must hold at least 10 numbers.
            classification = (ArrayList)obj ["TournamentRank"];
            for(int classificationCnt = 0;classificationCnt < 10;classificationCnt++)
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentTrophyNum[classificationCnt] = System.Convert.ToInt32 ( classification[classificationCnt] );
          } else {
            for(int classificationCnt = 0;classificationCnt < 10;classificationCnt++)
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentTrophyNum[classificationCnt] = -1;
          }
          if (obj.ObjectId != string.Empty) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mProfileId = obj.ObjectId;
          }
          else {
            obj.ObjectId = string.Empty;
          }
          if (obj.ContainsKey ("OnlineAchievement")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentAllTrophyNum = System.Convert.ToInt32 (obj ["OnlineAchievement"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentAllTrophyNum = -1;
          }
          if (obj.ContainsKey ("Lv")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLv = System.Convert.ToInt32 (obj ["Lv"] );
          } else {
            // Missing level defaults to 1 and missing experience to 0, unlike most other fields,
            // which fall back to -1.
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLv = 1;
          }
          if (obj.ContainsKey ("Exp")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mExp = System.Convert.ToInt32 (obj ["Exp"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mExp = 0;
          }
            // RankingCount is updated after every row, so at any moment it equals the number of
            // SelectProfile entries written by this fetch.
            GetDataCnt++;
            Singleton<GameManager>.Instance.RankingCount = GetDataCnt;
        }
      }
      AddSyncConnectingCount(-1);
    });
  }
  /// <summary>
  /// Computes the player's LMB position as one plus the number of profiles whose FishDataLMB is
  /// strictly greater than the player's own packed score.
  /// </summary>
  public void GetLMBMonsterOwnRank()
  {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      isConnectError = true;
      return;
    }
    // Packs the local score the same way the server field is read: monster count times
    // FISHDATASOAT plus max weight*100, truncated to a long.
    long DB = Singleton<GameManager>.Instance.monsterSizeFishing (0) * (long)FISHDATASOAT + (long)(Singleton<GameManager>.Instance.getMaxWeight (0) * 100);
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
    query.OrderByDescending("FishDataLMB");
    query.WhereGreaterThan("FishDataLMB",DB);
    AddSyncConnectingCount(1);
    // Tied scores are not counted, so every player sharing a score gets the same rank. For
    // example, 3 profiles strictly above the player give rank 4. A failed count stores -1.
    query.CountAsync((int count, NCMBException e) => {
      if (e != null) {
        Singleton<GameManager>.Instance.EventPlayerRank = -1;
      } else {
        Singleton<GameManager>.Instance.EventPlayerRank = count + 1;
      }
      AddSyncConnectingCount(-1);
    });
  }
  /// <summary>
  /// Same flow as the LMB fetch, but the rows are ordered by "FishDataSMB" and the same
  /// SelectProfile slots and RankingCount are overwritten.
  /// </summary>
  public void GetSMBMonsterData()
  {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      isConnectError = true;
      return;
    }
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
    query.Limit = 25;
    query.OrderByDescending("FishDataSMB");
    AddSyncConnectingCount(1);
    query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
      Singleton<GameManager>.Instance.RankingCount = 0;
      if (e != null) {
        //エラー処理
        isConnectError = true;
        OpenErrorWindow(15, null);
      } else {
        //取得成功
        isConnectError = false;
        int GetDataCnt = 0;
        foreach (NCMBObject obj in objList) {
          if(GetDataCnt >= 25) {
            break;
          }
          if (obj.ContainsKey ("OnlineAchievement")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mName = System.Convert.ToString (obj ["PlayerName"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mName = string.Empty;
          }
          if (obj.ContainsKey ("Rank")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mRank = System.Convert.ToInt32 (obj ["Rank"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mRank = -1;
          }
          if (obj.ContainsKey ("AvatarID")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarID = System.Convert.ToInt32 (obj ["AvatarID"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarID = 0;
          }
          if (obj.ContainsKey ("AvatarClothesID")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarClothes = System.Convert.ToInt32 (obj ["AvatarClothesID"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarClothes = 0;
          }
          if (obj.ContainsKey ("FishDataLMB")) {
            
            long FishData = System.Convert.ToInt64( obj ["FishDataLMB"] );
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmaxWeight = (float)(FishData % MatchRankingRoundOffset) * .01f;
            long MonsterNum = FishData / MatchRankingRoundOffset;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmonsterNum = (int)MonsterNum;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmaxWeight = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmonsterNum = -1;
          }
          if (obj.ContainsKey ("FishDataSMB")) {
            long FishData = System.Convert.ToInt64( obj ["FishDataSMB"] );
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmaxWeight = (float)(FishData % MatchRankingRoundOffset) * .01f;
            long MonsterNum = FishData / MatchRankingRoundOffset;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmonsterNum = (int)MonsterNum;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmaxWeight = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmonsterNum = -1;
          }
          if (obj.ContainsKey ("MissionClearStarNum")) {
            int MissionData  = System.Convert.ToInt32 (obj ["MissionClearStarNum"] );
            Singleton<GameManager>.Instance.SelectProfile[GetDataCnt].mMissionStarNum = MissionData % 1000;
            Singleton<GameManager>.Instance.SelectProfile[GetDataCnt].mMissionClearNum = MissionData / 1000;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mMissionStarNum = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mMissionClearNum = -1;
          }
          if (obj.ContainsKey ("TournamentRank")) {
            
            ArrayList classification  ;
            classification = (ArrayList)obj ["TournamentRank"];
            for(int classificationCnt = 0;classificationCnt < 10;classificationCnt++)
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentTrophyNum[classificationCnt] = System.Convert.ToInt32 ( classification[classificationCnt]);
          } else {
            for(int classificationCnt = 0;classificationCnt < 10;classificationCnt++)
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentTrophyNum[classificationCnt] = -1;
          }
          if (obj.ObjectId != string.Empty) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mProfileId = obj.ObjectId;
          }
          else {
            obj.ObjectId = string.Empty;
          }
          if (obj.ContainsKey ("OnlineAchievement")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentAllTrophyNum = System.Convert.ToInt32 (obj ["OnlineAchievement"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentAllTrophyNum = -1;
          }
          if (obj.ContainsKey ("Lv")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLv = System.Convert.ToInt32 (obj ["Lv"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLv = 1;
          }
          if (obj.ContainsKey ("Exp")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mExp = System.Convert.ToInt32 (obj ["Exp"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mExp = 0;
          }
          GetDataCnt++;
          Singleton<GameManager>.Instance.RankingCount = GetDataCnt;
        }
      }
      AddSyncConnectingCount(-1);
    });
  }
  /// <summary>
  /// SMB counterpart of the LMB rank query, built from fish index 1 instead of 0 and compared
  /// against "FishDataSMB".
  /// </summary>
  public void GetSMBMonsterOwnRank()
  {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      isConnectError = true;
      return;
    }
    // Same packing as the LMB rank: monsterSizeFishing(1) times FISHDATASOAT plus
    // getMaxWeight(1)*100.
    long DB = Singleton<GameManager>.Instance.monsterSizeFishing (1) * (long)FISHDATASOAT + (long)(Singleton<GameManager>.Instance.getMaxWeight (1) * 100);
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
    query.OrderByDescending("FishDataSMB");
    query.WhereGreaterThan("FishDataSMB",DB);

    AddSyncConnectingCount(1);
    query.CountAsync((int count, NCMBException e) => {
      if (e != null) {
        Singleton<GameManager>.Instance.EventPlayerRank = -1;
      } else {
        Singleton<GameManager>.Instance.EventPlayerRank = count + 1;
      }
      AddSyncConnectingCount(-1);
    });
  }

  /// <summary>
  /// Same row decoding as the LMB and SMB fetches, with the top 25 profiles taken by descending
  /// "OnlineAchievement".
  /// </summary>
  public void GetTrophyData() 
  {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      isConnectError = true;
      return;
    }
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
    query.Limit = 25;
    query.OrderByDescending("OnlineAchievement");
    AddSyncConnectingCount(1);
    query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
      Singleton<GameManager>.Instance.RankingCount = 0;
      if (e != null) {
        //エラー処理
        isConnectError = true;
        OpenErrorWindow(15, null);
      } else {
        //取得成功
        isConnectError = false;
        int GetDataCnt = 0;
        foreach (NCMBObject obj in objList) {
          if(GetDataCnt >= 25) {
            break;
          }
          if (obj.ContainsKey ("OnlineAchievement")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mName = System.Convert.ToString (obj ["PlayerName"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mName = string.Empty;
          }
          if (obj.ContainsKey ("Rank")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mRank = System.Convert.ToInt32 (obj ["Rank"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mRank = -1;
          }
          if (obj.ContainsKey ("AvatarID")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarID = System.Convert.ToInt32 (obj ["AvatarID"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarID = 0;
          }
          if (obj.ContainsKey ("AvatarClothesID")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarClothes = System.Convert.ToInt32 (obj ["AvatarClothesID"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mAvatarClothes = 0;
          }
          if (obj.ContainsKey ("FishDataLMB")) {
            
            long FishData = System.Convert.ToInt64( obj ["FishDataLMB"] );
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmaxWeight = (float)(FishData % MatchRankingRoundOffset) * .01f;
            long MonsterNum = FishData / MatchRankingRoundOffset;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmonsterNum = (int)MonsterNum;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmaxWeight = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLMBmonsterNum = -1;
          }
          if (obj.ContainsKey ("FishDataSMB")) {
            long FishData = System.Convert.ToInt64( obj ["FishDataSMB"] );
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmaxWeight = (float)(FishData % MatchRankingRoundOffset) * .01f;
            long MonsterNum = FishData / MatchRankingRoundOffset;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmonsterNum = (int)MonsterNum;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmaxWeight = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mSMBmonsterNum = -1;
          }
          if (obj.ContainsKey ("MissionClearStarNum")) {
            int MissionData = System.Convert.ToInt32 (obj ["MissionClearStarNum"] );
            Singleton<GameManager>.Instance.SelectProfile[GetDataCnt].mMissionStarNum = MissionData % 1000;
            Singleton<GameManager>.Instance.SelectProfile[GetDataCnt].mMissionClearNum = MissionData / 1000;
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mMissionStarNum = -1;
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mMissionClearNum = -1;
          }
          if (obj.ContainsKey ("TournamentRank")) {
            ArrayList classification  ;
            classification = (ArrayList)obj ["TournamentRank"];
            for(int classificationCnt = 0;classificationCnt < 10;classificationCnt++)
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentTrophyNum[classificationCnt] = System.Convert.ToInt32 ( classification[classificationCnt] );
          } else {
            for(int classificationCnt = 0;classificationCnt < 10;classificationCnt++)
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentTrophyNum[classificationCnt] = -1;
          }
          if (obj.ObjectId != string.Empty) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mProfileId = obj.ObjectId;
          }
          else {
            obj.ObjectId = string.Empty;
          }
          if (obj.ContainsKey ("OnlineAchievement")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentAllTrophyNum = System.Convert.ToInt32 (obj ["OnlineAchievement"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mTournamentAllTrophyNum = -1;
          }
          if (obj.ContainsKey ("Lv")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLv = System.Convert.ToInt32 (obj ["Lv"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mLv = 1;
          }
          if (obj.ContainsKey ("Exp")) {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mExp = System.Convert.ToInt32 (obj ["Exp"] );
          } else {
            Singleton<GameManager>.Instance.SelectProfile [GetDataCnt].mExp = 0;
          }
          GetDataCnt++;
          Singleton<GameManager>.Instance.RankingCount = GetDataCnt;
        }
      }
      AddSyncConnectingCount(-1);
    });
  }

  /// <summary>
  /// Ranks the local player by weighted trophy total against the "OnlineAchievement" field of every
  /// profile.
  /// </summary>
  public void GetTrophyOwnRank() {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      isConnectError = true;
      return;
    }
    
    int GoldNum = Singleton<GameManager>.Instance.getSumGoldTrophy ();
    int SilverNum = Singleton<GameManager>.Instance.getSumSilverTrophy ();
    int BronzeNum = Singleton<GameManager>.Instance.getSumBronzeTrophy ();

    // Gold and silver counts are scaled by the Bass3Define weights and bronze counts once, and
    // this weighted sum is compared directly with the stored OnlineAchievement value.
    int AllNum = GoldNum * Bass3Define.GOLDNUM + SilverNum * Bass3Define.SILVERNUM + BronzeNum;
    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
    query.OrderByDescending("OnlineAchievement");
    query.WhereGreaterThan("OnlineAchievement",AllNum);

    AddSyncConnectingCount(1);
    // As in the other rank queries, rank = count of strictly higher totals + 1, or -1 on error.
    query.CountAsync((int count, NCMBException e) => {
      if (e != null) {
        Singleton<GameManager>.Instance.EventPlayerRank = -1;
      } else {
        Singleton<GameManager>.Instance.EventPlayerRank = count + 1;
      }
      AddSyncConnectingCount(-1);
    });
  }
  
	/// <summary>
	/// Looks up the row in the per-fish ranking class that carries this player's ProfileId,
	/// remembers its objectId locally, and then hands off to SendFishData.
	/// </summary>
	public void CheckFishDataProfileIdSame(int valFishTypeNum)
	{
		//オフラインならエラー
		if(!IsReachableNetwork()){
			isConnectError = true;
			return;
		}
		string checkProfileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

		// fishType[valFishTypeNum] selects the class name, so each fish type has its own
		// "FishRanking_" table.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("FishRanking_" + fishType[valFishTypeNum]);
		query.Limit = 1;
		query.WhereEqualTo("ProfileId", checkProfileId);
		AddSyncConnectingCount(1);
		query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
			if (e != null) {
			} else {
				if(objList.Count == 0) {
				}else{
					foreach (NCMBObject obj in objList) {
						if(obj.ContainsKey ("ProfileId")) {
							// Storing and saving the found objectId makes SendFishData update this
							// row rather than create another row for the same profile.
							Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum] = obj.ObjectId; 
							Singleton<GameManager>.Instance.SaveNifty ();
						}
					}
					
				}
				// Runs only when the lookup succeeds, whether a row was found or not. On a lookup
				// error nothing is sent.
				SendFishData(valFishTypeNum);
			}
			AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// Decides whether the weekly record for one fish type needs a new row or an update, then
	/// delegates to SendFishDataSub.
	/// </summary>
	public void SendFishData(int valFishTypeNum)
	{
		//オフラインならエラー
		if(!IsReachableNetwork()){
			isConnectError = true;
			return;
		}
		//他処理を行っていたら抜ける
		if(!mIsSendFishDataFlag[valFishTypeNum]) {
			mIsSendFishDataFlag[valFishTypeNum] = true;
		}else{
			return;
		}

		// A null, empty or "0" stored id means no row is known yet, so a new one is created
		// without querying the server.
		if (Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum] == null
		    || Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum] == string.Empty
		    || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum], "0") == 0)	{
			SendFishDataSub(valFishTypeNum, true);
		}else{

			NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("FishRanking_" + fishType[valFishTypeNum]);
			query.Limit = 1;
			// Checks that the remembered objectId still exists on the server before updating it.
			// If it is gone, a fresh row is created.
			query.WhereEqualTo("objectId",Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum]);
			// Uses the async counter rather than the sync counter that the ranking reads use.
			AddAsyncConnectingCount(1);
			query.FindAsync ((List<NCMBObject> objList, NCMBException e) => {
				if (e != null) {
					// A lookup failure only releases the busy flag. No save is attempted, so the
					// caller must call SendFishData again to retry.
					mIsSendFishDataFlag[valFishTypeNum] = false;
				}else if(objList.Count == 0) {
					SendFishDataSub(valFishTypeNum, true);
				}else{
					SendFishDataSub(valFishTypeNum, false);
				}
				AddAsyncConnectingCount(-1);
			});


		}

	}

  /// <summary>
  /// Builds and saves one "FishRanking_" row: player info, the all-time packed record in "AllSort",
  /// and up to seven "WeeklySortNN" day slots each tagged with a week number.
  /// </summary>
  void SendFishDataSub(int valFishTypeNum, bool isNew) {
    
    NCMBObject obj_;
    obj_ = new NCMBObject ("FishRanking_" + fishType[valFishTypeNum]);
    if (isNew) {
      //新規作成		
    } else {
      //更新
      obj_.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum];
    }
    
    //名前を送る
    obj_ ["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
    //アバター情報の送信
    obj_ ["AvatarID"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
    obj_ ["AvatarClothesID"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
    
    //デバイス情報を取得
    if (Application.platform == RuntimePlatform.Android) {
      obj_ ["Device"] = ANDROID;
    } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
      obj_ ["Device"] = IPHONE;
    } else {
      obj_ ["Device"] = "その他";
    }
    obj_ ["AppVersion"] = saveVersion;
    obj_ ["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

    //全期間ソートはそのまま
    long AllWeightSort = (long)(Singleton<GameManager>.Instance.getMaxWeight( valFishTypeNum ) * 100);
    long AllLengthSort = (long)(Singleton<GameManager>.Instance.getMaxLength( valFishTypeNum ) * 100);
    obj_ ["AllSort"] = AllWeightSort * WEEKLYWEIGHTSORT + AllLengthSort;


    // Iteration i writes the slot for the day i days after today. That day's 7-day window so far
    // covers only today and the 6-i days before it, which is why 7-i days are scanned.
    for (int i = 0; i <7; i++) {
      // Without the event time, no weekly keys are written and only the profile fields and AllSort
      // are saved.
      if (!isGetTime) {
        break;
      }

	  //何日前までの記録を更新？
		int tempok = 7 - i;


	  long RecordSort = 0;

	  // EventCourseDay is an absolute day count, split into a weekday slot 0 to 6 and a week
	  // index. These are re-derived on each outer pass, so the week increment below does not carry
	  // over to the next i.
	  int NowEventCourseDay = EventCourseDay % 7;
	  int NowEventCourseWeek = EventCourseDay / 7;

	  // Walks backwards from today over tempok days and keeps the best record whose stored day
	  // falls inside the last 7 days.
	  for (int day= 0; day < tempok; day++) {
		// Stepping before slot 0 in week 0 would reach days that do not exist, so the scan stops
		// there. In later weeks it wraps to the previous week's slots.
		if(NowEventCourseDay - day < 0){
			if(NowEventCourseWeek <= 0){
				break;
			}
		}


	    // (7 + NowEventCourseDay - day) % 7 wraps the slot index. For example, today in slot 1 and
	    // day 3 gives slot 5 of the previous week.
	    long temp_ = Singleton<GameManager>.Instance.getWeeklyFishData (valFishTypeNum,((7 + NowEventCourseDay - day) % 7));

			// Each stored daily value carries its own week in the quotient by WEEKLYSORT, so
			// RecordWeek rebuilds the absolute day the record was made. Stale slot contents from
			// older weeks can then be rejected.
			long x = temp_ / WEEKLYSORT;
			int y = (int)x;
			int RecordWeek = (y * 7) + ((7 + NowEventCourseDay - day) % 7);

	    // Accepts only records dated in (EventCourseDay-7, EventCourseDay] and keeps the larger
	    // packed value, which ranks by weight first and then by length.
	    if (RecordWeek >= 0 && RecordWeek <= EventCourseDay && RecordWeek > (EventCourseDay - 7) && (temp_ % WEEKLYSORT) > RecordSort) {
	      RecordSort = temp_ % WEEKLYSORT;
	    }
	  }

	  //固有の記録を登録する
	  long TargetSort = RecordSort;

	  // Example with EventCourseDay 10 (slot 3, week 1): i=2 writes WeeklySort05 with week 1,
	  // while i=5 gives slot 8 % 7 = 1 and crosses into week 2, which is absolute day 15.
	  int WeeklySortDay = (NowEventCourseDay + i) % 7;


	  //今の日にちが7を超えたら増やす
      if (( NowEventCourseDay + i) >= 7) {
			// A target slot past day 6 belongs to the next week, so its week tag is increased to
			// keep the range queries in GetWeeklyFishData consistent.
			NowEventCourseWeek++;
      }
	    
	  // The week tag goes in the high part so that a range query on one week isolates that week's
	  // entries, while the ordering within a week still follows the record.
	  TargetSort += NowEventCourseWeek * WEEKLYSORT;

      // "D2" zero-pads the slot, giving keys from "WeeklySort00" to "WeeklySort06".
      string key = "WeeklySort" + WeeklySortDay.ToString("D2");
      
      obj_ [key] = TargetSort;
    }
    
    AddAsyncConnectingCount(1);
    // On failure, the weekly update flag is set again and the send check is marked false. On
    // success both are cleared or marked done.
    obj_.SaveAsync ((NCMBException e1) => {
      if (e1 != null) {
        //エラー処理
        isConnectError = true;
        Singleton<GameManager>.Instance.SetWeeklyFishDataUpdateFlag(valFishTypeNum, true);
        SetSendCheck(SEND_CHECK_NUM.FISH_DATA, false);
		mIsSendFishDataFlag[valFishTypeNum] = false;
      } else {
        //成功時の処理

        isConnectError = false;
        mIsSendFishDataFlag[valFishTypeNum] = false;
        Singleton<GameManager>.Instance.SetWeeklyFishDataUpdateFlag(valFishTypeNum, false);
        SetSendCheck(SEND_CHECK_NUM.FISH_DATA, true);
        // A newly created row has its server-assigned id stored and saved, so the next send takes
        // the update path.
        if(isNew){
          Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[valFishTypeNum] = obj_.ObjectId;
          Singleton<GameManager>.Instance.SaveNifty ();
        }
      }
      AddAsyncConnectingCount(-1);
    });
    
    
  }

	
  /// <summary>
  /// Loads the top 25 weekly entries for one fish type from today's slot and current week into
  /// WeeklyRanking, decoding the weekly and all-time weight and length.
  /// </summary>
  public void GetWeeklyFishData(int valFishTypeNum)
  {
    //オフラインならエラー
    if(!IsReachableNetwork()){
      isConnectError = true;
      return;
    }
    
    //リストの初期化
    for (int i = 0; i < 25; i++) {
      // Cleared before the request, so stale rows are gone even if the query fails or returns
      // fewer than 25 entries.
      Singleton<GameManager>.Instance.WeeklyRanking[i].Initialize ();	
    }


	// The accepted range is strictly between week*WEEKLYSORT and (week+1)*WEEKLYSORT. For week 1,
	// only values tagged as week 1 qualify, and a week-1 value with a zero record is excluded by
	// the strict comparison.
	int SortDay = EventCourseDay % 7;
	long QueryRequestStartLimit = (EventCourseDay / 7) * WEEKLYSORT;
	long QueryRequestEndLimit = ((EventCourseDay / 7) + 1) * WEEKLYSORT;

    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("FishRanking_" + fishType[valFishTypeNum]);
    query.Limit = 25;
    // Rows are sorted by today's slot key, so the order follows the packed weight-then-length
    // value written by SendFishDataSub.
    query.OrderByDescending("WeeklySort" + SortDay.ToString("D2"));
		query.WhereGreaterThan("WeeklySort" + SortDay.ToString("D2"),QueryRequestStartLimit);
		query.WhereLessThan("WeeklySort" + SortDay.ToString("D2"),QueryRequestEndLimit);
		AddSyncConnectingCount(1);
    query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
      isConnectError = false;
      int CheckWeek;
      int GetDataCnt = 0;
      // WeeklyRankingCount restarts at 0 in the callback and then grows with each filled entry, as
      // RankingCount does in the profile fetches.
      Singleton<GameManager>.Instance.WeeklyRankingCount = GetDataCnt;
      if (e != null) {
        //エラー処理
        isConnectError = true;
				OpenErrorWindow(15, null);
      } else {
        //成功時の処理
        foreach (NCMBObject obj in objList) {

          CheckWeek = (int)(QueryRequestStartLimit / WEEKLYSORT);
          if(CheckWeek != (EventCourseDay / 7)){
            continue;
          }

          // Keeps the WeeklyRanking index within its 25 slots.
          if(GetDataCnt >= 25) {
            break;
          }


			int SortDa = EventCourseDay % 7;
			int SortWe = EventCourseDay / 7;
			string key = "WeeklySort" + SortDa.ToString("D2");
            if (obj.ContainsKey (key)) {
              long temp_ = System.Convert.ToInt64(obj [key] );
			// Removing the week tag leaves the packed record. Dividing and taking the remainder by
			// WEEKLYWEIGHTSORT then gives weight*100 and length*100, which are scaled back by
			// 0.01.
			temp_ -= (SortWe * WEEKLYSORT);
			Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].WeeklyWeight = (float)(temp_ / WEEKLYWEIGHTSORT) * .01f;
			Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].WeeklyLength = (float)(temp_ % WEEKLYWEIGHTSORT) * .01f;
            }else{
              Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].WeeklyWeight = -1;
              Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].WeeklyLength = -1;
            }
          // Same split applied to the all-time value. A missing field becomes -1 for both weight
          // and length.
          if (obj.ContainsKey ("AllSort")) {
            long temp_ = System.Convert.ToInt64(obj ["AllSort"]);
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AllWeight = (float)(temp_ / WEEKLYWEIGHTSORT) * .01f;
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AllLength = (float)(temp_ % WEEKLYWEIGHTSORT) * .01f;
          }else{
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AllWeight = -1;
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AllLength = -1;
          }
          if (obj.ContainsKey ("AllSort")) {
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].PlayerName = System.Convert.ToString(obj ["PlayerName"] );
          }else{
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].PlayerName = string.Empty;
          }
          // With no ProfileId key, this slot keeps the value left by Initialize.
          if (obj.ContainsKey ("ProfileId")) {
			Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].ProfileId = System.Convert.ToString (obj ["ProfileId"] );
			}
          if (obj.ContainsKey ("AvatarID")) {
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AvatarID = System.Convert.ToInt32 (obj ["AvatarID"] );
          }else{
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AvatarID = 0;
          }
          if (obj.ContainsKey ("AvatarClothesID")) {
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AvatarClothesID = System.Convert.ToInt32 (obj ["AvatarClothesID"]);
          }else{
            Singleton<GameManager>.Instance.WeeklyRanking [GetDataCnt].AvatarClothesID = 0;
          }
            // Counted after the row is fully written, so WeeklyRankingCount never covers a
            // half-filled entry.
            GetDataCnt++;
            Singleton<GameManager>.Instance.WeeklyRankingCount = GetDataCnt;
        }

      }
      // Lowered once per callback, matching the single increment made before FindAsync.
      AddSyncConnectingCount(-1);
    });
  }
}
