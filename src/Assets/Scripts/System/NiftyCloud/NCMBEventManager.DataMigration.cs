/*
 * Copies the player's save state to and from one record of the cloud data-store class
 * "DataMigrationData_Google" through the NCMB SDK, so that progress can move from one device to
 * another. SetDataMigrationData reads the GameManager singleton, flattens it into a single object
 * and saves it. GetDataMigrationData finds that object by migration ID, checks the password,
 * writes every field back into GameManager and saves locally. The two sides talk through the
 * ReceiveParameter field: SetDataMigrationParameter writes a DATAMIGRATION_TYPE code into it, and
 * GetMYDataMigrationData polls it. DeleteDataMigrationData removes the record and clears the local
 * IDs. Each network method first checks reachability, raises the sync connection counter before
 * its async call and lowers it in the callback, and reports through the shared isConnectError
 * flag.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class NCMBEventManager :  Singleton<NCMBEventManager>
{
    /* セーブしたデータの利用 */
    public void SetDataMigrationData(string id,string password)
    {
        // When the network is unreachable, only the error flag is set. No counter is raised, so
        // IsSyncConnecting does not report a pending request.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // isNew stays true unless a stored takeover object id is reused below. The save callback
        // uses it to decide whether the server-assigned ObjectId must be remembered.
        bool isNew = true;

		// With no ObjectId, SaveAsync creates a new record in this class. With an ObjectId set,
		// the same call updates that existing record.
		NCMB.NCMBObject dataMigrationObj= new NCMB.NCMBObject("DataMigrationData_Google");

        // The earlier record is reused only when there is a ProfileId other than "0" and a stored
        // takeover object id that is non-null, not "0" and non-empty. In every other case a fresh
        // record is created.
        if (   Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null
            && string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") != 0)
        {
            if (   Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId != null
                && string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId, "0") != 0
                && string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId, string.Empty) != 0)
            {
                isNew = false;
                // Reusing the id makes repeated sends overwrite one cloud record instead of adding
                // new ones.
                dataMigrationObj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId;
            }
		}

        // パスワードをランダムで作成(現在は記入する必要なし)
		string password1 = "Player" + UnityEngine.Random.Range(0, MatchRankingDigitCorrection).ToString();

        /* 保存するパラメータ */

        // プレイヤデータの初期化
        dataMigrationObj["Coin"] = Singleton<GameManager>.Instance.PlayerData.Money;
        // Scalar player fields are stored directly. The Rank and boat enums are cast to int here,
        // and the read side casts them back.
        dataMigrationObj["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
        dataMigrationObj["Rank"] = (int)Singleton<GameManager>.Instance.PlayerRank;
        dataMigrationObj["Lv"] = Singleton<GameManager>.Instance.PlayerData.LV;
        dataMigrationObj["Exp"] = Singleton<GameManager>.Instance.PlayerEXP;
        dataMigrationObj["AvatarFaceID"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
        dataMigrationObj["AvatarClothesID"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
        dataMigrationObj["AvatarBoatID"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat();

        // 釣果データ
        dataMigrationObj["FishDataLMB"] = Singleton<GameManager>.Instance.monsterSizeFishing((int)Bass3Define.FishType.LMB) * FISHDATASOAT
                                        + Singleton<GameManager>.Instance.getMaxWeight((int)Bass3Define.FishType.LMB) * 100;

        // Each bass type is packed into one number: monster-size catch count times FISHDATASOAT,
        // plus max weight times 100. For example, 3 catches and a max weight of 2.5 give 3 *
        // FISHDATASOAT + 250. GetDataMigrationData splits it again by quotient and remainder.
        dataMigrationObj["FishDataSMB"] = Singleton<GameManager>.Instance.monsterSizeFishing((int)Bass3Define.FishType.SMB) * FISHDATASOAT
                                        + Singleton<GameManager>.Instance.getMaxWeight((int)Bass3Define.FishType.SMB) * 100;            

        // トーナメントデータ
        int[] rank = new int[Bass3Define.TournamentNum];
        // Each tournament's trophies are packed as gold * GOLDNUM + silver * SILVERNUM + bronze.
        // The read side recovers gold by dividing by GOLDNUM, silver from what remains divided by
        // SILVERNUM, and bronze as the remainder by SILVERNUM. The round trip is exact only while
        // bronze < SILVERNUM and silver * SILVERNUM + bronze < GOLDNUM.
        for (int m = 0; m < Bass3Define.TournamentNum; m++) {
            int goldnum = Singleton<GameManager>.Instance.getGoldTrophyNum(m);		// 金
            int silvernum = Singleton<GameManager>.Instance.getSilverTrophyNum(m);	// 銀
            int bronzenum = Singleton<GameManager>.Instance.getBronzeTrophyNum(m);	// 銅
            rank[m] = 0;
            rank[m] = goldnum * Bass3Define.GOLDNUM + silvernum * Bass3Define.SILVERNUM + bronzenum;
        }
        dataMigrationObj["TournamentRank"] = rank;
        
        // 週間データ
        long[] WeeklyExpSortArray = new long[Bass3Define.Weekly];

        // When isGetTime is false, the loop exits at once and every weekly slot is sent as 0.
        for (int j = 0; j < Bass3Define.Weekly; j++) {

            // jによって切捨てなしの場合と切捨てありの場合がある
            if ( !isGetTime ) break;

            // sortNum shrinks from Weekly down to 1 as j grows, which sets how many slots the
            // inner loop may look back.
            int sortNum = Bass3Define.Weekly - j;
            long allWeekNum = 0;

            // js is the day within a 7-day cycle and i is the count of whole 7s elapsed. For
            // example, EventCourseDay 17 gives js = 3 and i = 2.
            int js = EventCourseDay % 7;
            int i = EventCourseDay / 7;
            for (int d = 0; d < sortNum; d++ ){
                // This stops the look-back from going before day 0 while still in the first cycle.
                if( (js - d) < 0 && i <= 0 ){
                    break;
                }

                // Stored weekly values carry a cycle number in the quotient by offsetWeeklyExp and
                // the experience in the remainder. The slot read is (Weekly + js - d) % Weekly,
                // which wraps backwards.
                long oneWeekNum = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp((Bass3Define.Weekly + js - d) % Bass3Define.Weekly);
                long castM = oneWeekNum / Bass3Define.offsetWeeklyExp;
                int castI = (int)castM;
                // realDay rebuilds the absolute day from that cycle number and the slot. Only
                // entries falling within the last Weekly days up to EventCourseDay are counted.
                int realDay = castI * Bass3Define.Weekly + (Bass3Define.Weekly + js - d) % Bass3Define.Weekly;

                if (realDay >= 0 && realDay <= EventCourseDay && realDay > EventCourseDay - Bass3Define.Weekly) {
                    // Of the entries that qualify, the largest experience remainder is kept.
                    if (oneWeekNum % Bass3Define.offsetWeeklyExp > allWeekNum) {
                        allWeekNum = oneWeekNum % Bass3Define.offsetWeeklyExp;
                    }
                }
                long oneWeekNumTemp = allWeekNum;
                // The target slot is (js + j) % Weekly. When js + j runs past the end, i is
                // increased, so the written value is allWeekNum + i * offsetWeeklyExp, the same
                // layout that is read.
                int index = (js + j) % Bass3Define.Weekly;

                if(js+j >= Bass3Define.Weekly){
                    i++;
                }
                oneWeekNumTemp += i * Bass3Define.offsetWeeklyExp;

                WeeklyExpSortArray[index] = oneWeekNumTemp;
                // This break ends the inner loop after its first pass, so for each j only d = 0 is
                // examined.
                break;
            }
        }

        dataMigrationObj["WeeklyExpSortArray"] = WeeklyExpSortArray;

        // 所持アイテム数
        int[] ownerItemNum = new int[Bass3Define.ItemKindMax];
        // The read side walks the same ItemKindMax bound, so the number of stored entries must be
        // at least that large.
        for (int v = 0; v < Bass3Define.ItemKindMax; v++)
        {
            ownerItemNum[v] = Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(v);
        }

        dataMigrationObj["PossessionItemNum"] = ownerItemNum;

        // 各ボートの購入確認
        bool[] boats = new bool[(int)Bass3Define.BoatType.MAX];
        for (int v = 0; v < (int)Bass3Define.BoatType.MAX; v++)
        {
            // The array is sized by Bass3Define.BoatType.MAX, but each index is passed as a
            // BoatManager.BoatType value.
            boats[v] = Singleton<GameManager>.Instance.PlayerData.getBoatPurchased((BoatManager.BoatType)v);
        }

        dataMigrationObj["BoatBuyInformation"] = boats;


        // 各顔の購入確認
        bool[] faces = new bool[Bass3Define.AvatarFaceArrayLength];
        // Purchase flags are stored per index. The read side restores them in the same order with
        // setFacePurchasedFlag.
        for (int v = 0; v < Bass3Define.AvatarFaceArrayLength; v++)
        {
            faces[v] = Singleton<GameManager>.Instance.PlayerData.getFacePurchased(v);
        }

        dataMigrationObj["FaceBuyInformation"] = faces;

        // 各服の購入確認
        bool[] cloth = new bool[Bass3Define.AvatarFaceArrayLength];
        for (int v = 0; v < Bass3Define.AvatarFaceArrayLength; v++)
        {
            cloth[v] = Singleton<GameManager>.Instance.PlayerData.getClothesPurchased(v);
        }

        dataMigrationObj["ClothesBuyInformation"] = cloth;

        // ルアーレベル
        int[] lureLv = new int[Bass3Define.LureNum];
        // Lure levels are stored by index 0..LureNum-1 and restored with setLureLv in the same
        // order.
        for (int v = 0; v < Bass3Define.LureNum; v++)
        {
            lureLv[v] = Singleton<GameManager>.Instance.PlayerData.getLureLv(v);
        }
        dataMigrationObj["LureLevel"] = lureLv;


        // 旧企業情報
        dataMigrationObj["AccountingObjectId"] = Singleton<GameManager>.Instance.NiftyCloudData.AccountingObjectId;
        // UserId is stored under the key AccountingLocalId, and GetDataMigrationData restores
        // UserId from that key.
        dataMigrationObj["AccountingLocalId"] = Singleton<GameManager>.Instance.NiftyCloudData.UserId;

        // ビッグフィッシュランキング
		int typenum = Bass3Define.BigFishNum + 1;
        // There are typenum = BigFishNum + 1 entries. Each one is weight * 100 and length * 100,
        // truncated to long and packed as weight * WEEKLYWEIGHTSORT + length. For example, 3.25
        // and 45.5 give 325 * WEEKLYWEIGHTSORT + 4550. The length part must stay below
        // WEEKLYWEIGHTSORT to decode.
        long[] bigFishAll = new long[typenum];
        for (int i = 0; i < typenum; i++) {
			long weight = (long)(Singleton<GameManager>.Instance.getMaxWeight(i) * 100);
			long height = (long)(Singleton<GameManager>.Instance.getMaxLength(i) * 100);
			bigFishAll[i] = weight * WEEKLYWEIGHTSORT + height;
        }

        dataMigrationObj["BigFishRankingData_All"] = bigFishAll;

        // The array is indexed [week, type]. The read side treats the stored value as one flat
        // list and reads it at j + i * typenum, with i as the week and j as the type.
        long[,] bigFishWeekly = new long[Bass3Define.Weekly, typenum];
        for (int j = 0; j < typenum; j++) {
            for (int i = 0; i < Bass3Define.Weekly; i++) {
                long val = Singleton<GameManager>.Instance.getWeeklyFishData(j, i);
                bigFishWeekly[i, j] = val;
            }
        }

        dataMigrationObj["BigFishRankingData_Weekly"] = bigFishWeekly;

        // 釣り場解放条件フラグ
        int courceNum = Bass3Define.CourcepNum;
        // Mission play flags and star counts are kept per course and mission. On read they are
        // indexed flat as i * MissionMaxNum + j.
        bool[,] onMission = new bool[courceNum, Bass3Define.MissionMaxNum];
        int[,] starNum = new int[courceNum, Bass3Define.MissionMaxNum];
        for (int i = 0; i < courceNum; i++) {
            for (int j = 0; j < Bass3Define.MissionMaxNum; j++) {
                // こことはリンクしない
                onMission[i, j] = Singleton<GameManager>.Instance.getOncePlay((GameManager.CourseType)i, j);
                starNum[i, j] = Singleton<GameManager>.Instance.getStarNum((GameManager.CourseType)i, j);
            }
        }

        dataMigrationObj["MissionPlayFlag"] = onMission;
        dataMigrationObj["MissionStarNum"] = starNum;

        // 釣り場に行けるフラグ
        bool[,] fishFlag = new bool[courceNum, Bass3Define.FishMax];
        // Fishing-spot flags are kept per course and fish. The read side indexes them flat as i *
        // FishMax + j.
        for (int i = 0; i < courceNum; i++) {
            for (int j = 0; j < Bass3Define.FishMax; j++) {
                // こことはリンクしない
                fishFlag[i, j] = Singleton<GameManager>.Instance.getFishFlag(i, j);
            }
        }
        dataMigrationObj["FishingIconFlag"] = fishFlag;

        // 次モデルデータ

        // トーナメントランキングで使用したスコアを計算するパラメータ
        long[] rankingScore = new long[Bass3Define.TournamentNum];
        // One ranking score parameter is stored per tournament, and setTournamentRankingScoreIndex
        // restores it.
        for (int i = 0; i < Bass3Define.TournamentNum; i++) {
            rankingScore[i] = Singleton<GameManager>.Instance.getTournamentRankingScoreIndex(i);
        }
        dataMigrationObj["TournamentRankingScore"] = rankingScore;

        // イベントで利用するフラグ
        int[] eventRewardFlag = new int[Bass3Define.EventNum];
        // Event index data is kept as double. On read it is converted with ToInt64 before
        // setEventIndexData.
        double[] eventIndexData = new double[Bass3Define.EventNum];
        for (int i = 0; i < Bass3Define.EventNum; i++) {
            eventRewardFlag[i] = Singleton<GameManager>.Instance.getEventRewardFlagIndex(i);
            eventIndexData[i] = Singleton<GameManager>.Instance.getEventIndexDataIndex(i);
        }
        dataMigrationObj["EventRewardFlag"] = eventRewardFlag;
        dataMigrationObj["EventIndexData"] = eventIndexData;

        // イベントで利用するフラグ
        dataMigrationObj["StartEventDay"] = Singleton<GameManager>.Instance.getStartEventDay();
        // The three bingo arrays share the index range 0..BingoMax-1 and are restored together in
        // one loop.
        bool[] isBingoHole = new bool[Bass3Define.BingoMax];
        int[] bingoType = new int[Bass3Define.BingoMax];
        bool[] tempBingoHole = new bool[Bass3Define.BingoMax];
        for (int i = 0; i < Bass3Define.BingoMax; i++) {
            isBingoHole[i] = Singleton<GameManager>.Instance.getHoleBingo(i);
            bingoType[i] = (int)Singleton<GameManager>.Instance.getBingoType(i);
            tempBingoHole[i] = Singleton<GameManager>.Instance.getTempHoleBingo(i);
        }
        dataMigrationObj["IsBingoHole"] = isBingoHole;
        dataMigrationObj["BingoType"] = bingoType;
        dataMigrationObj["IsTempBingoHole"] = tempBingoHole;

        /* ニフティ上でしか使用しないフラグID */
        string[] eventdataId = new string[Bass3Define.EventNum];
        // NiftyCloudData.EventDataId must hold at least EventNum entries, or this loop throws.
        for (int i = 0; i < Bass3Define.EventNum; i++) {
            eventdataId[i] = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[i];
        }
        dataMigrationObj["EventDataId"] = eventdataId;

        // The loop runs while i <= BigFishNum, which fills all BigFishNum + 1 slots of the array.
        string[] weeklyFishDataId = new string[Bass3Define.BigFishNum + 1];
        for (int i = 0; i <= Bass3Define.BigFishNum; i++) {
            weeklyFishDataId[i] = Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[i];
        }
        dataMigrationObj["WeeklyFishDataId"] = weeklyFishDataId;

        string[] tournamentDataId = new string[Bass3Define.TournamentNum];
        for (int i = 0; i < Bass3Define.TournamentNum; i++) {
            tournamentDataId[i] = Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[i];
        }
        dataMigrationObj["TournamentDataId"] = tournamentDataId;

        dataMigrationObj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

        // データ移行パスワード
        dataMigrationObj["DataMigrationID"] = id;
        // The password is stored as given. The read side compares it as a string with the password
        // the user enters.
        dataMigrationObj["Password"] = password;

        // ReceiveParameter starts at 0. The receiving device later overwrites it with a
        // DATAMIGRATION_TYPE code, which the sender reads with GetMYDataMigrationData.
        int sendParameter = 0;
        dataMigrationObj["ReceiveParameter"] = sendParameter;

        dataMigrationObj["BuyUpgrade"] = Singleton<GameManager>.Instance.PlayerData.BuyUpgrade;
        dataMigrationObj["BuyCoin"] = Singleton<GameManager>.Instance.IsBuyCoin;
        dataMigrationObj["FirstStart"] = Singleton<GameManager>.Instance.PlayerData.FirstStart;
        // Volumes are scaled by 100 and truncated. For example, 0.755 becomes 75, and the read
        // side multiplies by 0.01 to get 0.75.
        int bgmVolume = (int)(Singleton<GameManager>.Instance.BGMVolume * 100.0f);
        int seVolume = (int)(Singleton<GameManager>.Instance.SEVolume * 100.0f);
        dataMigrationObj["BGMVolume"] = bgmVolume;
        dataMigrationObj["SEVolume"] = seVolume;
        dataMigrationObj["EventBonusNum"] = Singleton<GameManager>.Instance.EventBonusNum;
        // The DateTime values are stored as objects and converted back with Convert.ToDateTime on
        // read.
        dataMigrationObj["NowDayTime"] = Singleton<GameManager>.Instance.NowDayTime;
        dataMigrationObj["BonusDayTime"] = Singleton<GameManager>.Instance.BonusDayTime;
        dataMigrationObj["ReleaseMemorialFlag"] = Singleton<GameManager>.Instance.PlayerData.ReleaseMemorialFlag;

        // 各コース解放フラグの確認
        bool[] isCourseRes = new bool[(int)GameManager.CourseType.NUM];
        // Course release flags are copied for every course type below CourseType.NUM.
        for (int v = 0; v < (int)GameManager.CourseType.NUM; v++)
        {
            isCourseRes[v] = Singleton<GameManager>.Instance.CourseReleaseFlag[v];
        }

        dataMigrationObj["CorseReleaseFlag"] = isCourseRes;

        // トーナメント参加回数
        int[] tournamentParticipationIndex = new int[Bass3Define.TournamentNum];
        // One participation count is stored per tournament. The read side restores it only when
        // the key is present.
        for (int i = 0; i < Bass3Define.TournamentNum; i++) {
            tournamentParticipationIndex[i] = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(i);
        }
        dataMigrationObj["TournamentParticipationIndex"] = tournamentParticipationIndex;

        // トーナメントランキングで使用したスコアを計算するパラメータ
        long[] rankingScore2 = new long[Bass3Define.TournamentNum];
        for (int i = 0; i < Bass3Define.TournamentNum; i++) {
            rankingScore2[i] = Singleton<GameManager>.Instance.getTournamentRankingScore2(i);
        }
        dataMigrationObj["TournamentRankingScore_Second"] = rankingScore2;

        // データを新規作成 or 新規保存
        AddSyncConnectingCount(1);
        // The counter was raised just before this call, so IsSyncConnecting stays true until this
        // callback runs.
        dataMigrationObj.SaveAsync((NCMB.NCMBException e1) =>
        {

            if (e1 != null)
            {
                // 新規登録に失敗した場合
                //データ保存失敗
                isConnectError = true;
                // A failed save clears DataTakeoverFlag, so callers can tell that the upload did
                // not complete.
                Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = false;

            }
            else
            {
                isConnectError = false;
                if (isNew)
                {
                    // On first creation, the server-assigned ObjectId is kept and persisted with
                    // SaveNifty, so later sends update the same record.
                    Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId = dataMigrationObj.ObjectId;
                    Singleton<GameManager>.Instance.SaveNifty();
                }
                Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = true;
            }

            // The counter is lowered on both the success and the failure path.
            AddSyncConnectingCount(-1);
        });
    }

    /// <summary>
    /// The receiving side of the transfer: it looks up the record by migration ID, checks the
    /// password and overwrites local state with the stored values.
    /// </summary>
    public void GetDataMigrationData(string id, string password)
    {
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // 作成したクラスは第一引数に指定して使用する
        NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject>("DataMigrationData_Google");

        // 検索条件の作成
        query.WhereEqualTo("DataMigrationID", id);

        // With Limit 1, the foreach below handles at most one record.
        query.Limit = 1;

        AddSyncConnectingCount(1);
        query.FindAsync((List<NCMB.NCMBObject> objList, NCMB.NCMBException e0) =>
        {
            // On query failure, CONNECT_ERROR is written with the migration id passed as the
            // object id, and the error flag is set.
            if (e0 != null)
            {
                // 検索失敗時の処理

                // 送信側へIDが間違っていることの伝達
                // 送信側は値を見てデータを送信
                SetDataMigrationParameter(id, DATAMIGRATION_TYPE.CONNECT_ERROR);

                // 検索失敗
                isConnectError = true;

            }
            else
            {
                // 検索成功の処理
                isConnectError = false;
                // A wrong password writes PASSWORD_ERROR onto that record and skips the restore. A
                // match restores every field, saves locally and then writes SUCCESS.
                foreach (NCMB.NCMBObject obj in objList)
                {
                    // The stored password is converted to a string and compared to the entered one
                    // with ordinal string equality.
                    if (System.Convert.ToString(obj["Password"]) != password)
                    {
                        SetDataMigrationParameter(obj.ObjectId, DATAMIGRATION_TYPE.PASSWORD_ERROR);
                        continue;
                    }
                    // プレイヤデータの初期化
                    Singleton<GameManager>.Instance.PlayerData.Money = System.Convert.ToInt32(obj["Coin"]);

                    // 所持アイテム数
                    ArrayList itemNum = (ArrayList)obj["PossessionItemNum"];
                    // Each stored list must have at least as many entries as the loop bound, or
                    // indexing the ArrayList throws.
                    for (int i = 0; i < Bass3Define.ItemKindMax; i++)
                    {
                        int itemOwner = System.Convert.ToInt32(itemNum[i]);
                        Singleton<GameManager>.Instance.PlayerData.setItemPossessionNum(i, itemOwner);
                    }
                    // ボートのフラグ
                    ArrayList boatBuy = (ArrayList)obj["BoatBuyInformation"];
                    for (int i = 0; i < (int)Bass3Define.BoatType.MAX; i++)
                    {
                        bool isBuy = System.Convert.ToBoolean(boatBuy[i]);
                        Singleton<GameManager>.Instance.PlayerData.setBoatPurchasedFlag((BoatManager.BoatType)i, isBuy);
                    }

                    // 顔のフラグ
                    ArrayList facesBuy = (ArrayList)obj["FaceBuyInformation"];
                    for (int i = 0; i < Bass3Define.AvatarFaceArrayLength; i++)
                    {
                        bool isBuy = System.Convert.ToBoolean(facesBuy[i]);
                        Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag(i, isBuy);
                    }

                    // 服のフラグ
                    ArrayList clothBuy = (ArrayList)obj["ClothesBuyInformation"];
                    for (int i = 0; i < Bass3Define.AvatarFaceArrayLength; i++)
                    {
                        bool isBuy = System.Convert.ToBoolean(clothBuy[i]);
                        Singleton<GameManager>.Instance.PlayerData.setClothesPurchasedFlag(i, isBuy);
                    }

                    Singleton<GameManager>.Instance.PlayerName = System.Convert.ToString(obj["PlayerName"]);
                    Singleton<GameManager>.Instance.PlayerLV = System.Convert.ToInt32(obj["Lv"]);
                    Singleton<GameManager>.Instance.PlayerEXP = System.Convert.ToInt32(obj["Exp"]);
                    // Rank is cast back to the GameManager.PlayerRankNum enum from the int it was
                    // stored as.
                    Singleton<GameManager>.Instance.PlayerData.PlayerRank = (GameManager.PlayerRankNum)System.Convert.ToInt32(obj["Rank"]);

                    // 週間ソートデータ
                    ArrayList weeklyExpTemp = (ArrayList)obj["WeeklyExpSortArray"];
                    // Weekly values are restored as the encoded longs, with the cycle number and
                    // experience still packed together.
                    for (int i = 0; i < Bass3Define.Weekly; i++)
                    {
                        long weekly = System.Convert.ToInt64(weeklyExpTemp[i]);
                        Singleton<GameManager>.Instance.PlayerData.setWeeklyExpIndex(i, weekly);
                    }

                    Singleton<GameManager>.Instance.PlayerData.setEquipFace(System.Convert.ToInt32(obj["AvatarFaceID"]));
                    Singleton<GameManager>.Instance.PlayerData.setEquipClothes(System.Convert.ToInt32(obj["AvatarClothesID"]));
                    // The boat id is cast back to BoatManager.BoatType before it is equipped.
                    Singleton<GameManager>.Instance.PlayerData.setEquipBoat((BoatManager.BoatType)System.Convert.ToInt32(obj["AvatarBoatID"]));

                    // ルアーレベルの設置
                    ArrayList lureLessVol = (ArrayList)obj["LureLevel"];
                    for (int i = 0; i < Bass3Define.LureNum; i++)
                    {
                        int lureLvTemp = System.Convert.ToInt32(lureLessVol[i]);
                        Singleton<GameManager>.Instance.PlayerData.setLureLv(i, lureLvTemp);
                    }


                    // 旧社員IDデータ
                    Singleton<GameManager>.Instance.NiftyCloudData.AccountingObjectId = System.Convert.ToString(obj["AccountingObjectId"]);
                    Singleton<GameManager>.Instance.NiftyCloudData.UserId = System.Convert.ToString(obj["AccountingLocalId"]);


                    // ビッグフィッシュランキング
                    int typenum = Bass3Define.BigFishNum + 1;
                    ArrayList fishAllValue = (ArrayList)obj["BigFishRankingData_All"];
                    for (int i = 0; i < typenum; i++) {
                        long val = System.Convert.ToInt64(fishAllValue[i]);
						// Quotient and remainder reverse the packing. For example, 325 *
						// WEEKLYWEIGHTSORT + 4550 yields 325 and 4550, which become 3.25 and 45.5
						// after the 0.01 scaling.
						long tempWeight = val / WEEKLYWEIGHTSORT;
						long tempHeight = val % WEEKLYWEIGHTSORT;
                        Singleton<GameManager>.Instance.setMaxWeight(i, tempWeight * 0.01f);
                        Singleton<GameManager>.Instance.setMaxLength(i, tempHeight * 0.01f);
                    }
                    ArrayList fishWeeklyValue = (ArrayList)obj["BigFishRankingData_Weekly"];
                    for (int i = 0; i < Bass3Define.Weekly; i++) {
                        for (int j = 0; j < typenum; j++) {
                            // The flat index j + i * typenum reads week i and fish type j.
                            long val = System.Convert.ToInt64(fishWeeklyValue[j + i * typenum]);
                            Singleton<GameManager>.Instance.setWeeklyFishDataIndex(i, j, val);
                        }
                    }

                    // 釣果データ
                    long lmbData = System.Convert.ToInt64(obj["FishDataLMB"]);
                    // The remainder by MatchRankingRoundOffset is taken as the weight in
                    // hundredths and the quotient as the monster-size count. For the LMB index,
                    // this setMaxWeight runs after the big-fish loop above, so its value is the
                    // one kept.
                    long lmbmaxWight = lmbData % MatchRankingRoundOffset;
                    Singleton<GameManager>.Instance.setMaxWeight((int)Bass3Define.FishType.LMB, (float)(lmbmaxWight) * 0.01f);
                    long lmbfishnum = lmbData / MatchRankingRoundOffset;
                    Singleton<GameManager>.Instance.setMonsterSizeFishing((int)Bass3Define.FishType.LMB, (int)lmbfishnum);

                    long smbData = System.Convert.ToInt64(obj["FishDataSMB"]);
                    long smbmaxWight = smbData % MatchRankingRoundOffset;
                    Singleton<GameManager>.Instance.setMaxWeight((int)Bass3Define.FishType.SMB, (float)(smbmaxWight) * 0.01f);
                    long smbfishnum = smbData / MatchRankingRoundOffset;
                    Singleton<GameManager>.Instance.setMonsterSizeFishing((int)Bass3Define.FishType.SMB, (int)smbfishnum);

                    // トーナメント記録
                    ArrayList tournamentMemory = (ArrayList)obj["TournamentRank"];
                    for (int i = 0; i < Bass3Define.TournamentNum; i++) {
                        int rank = System.Convert.ToInt32(tournamentMemory[i]);

                        // For example, gold 2, silver 1 and bronze 3 stored as 2 * GOLDNUM +
                        // SILVERNUM + 3 decode back to 2, 1 and 3, as long as the limits noted on
                        // the write side hold.
                        int rankGold = rank / Bass3Define.GOLDNUM;//除
                        int rankSilver = (rank - rankGold * Bass3Define.GOLDNUM) / Bass3Define.SILVERNUM;
                        int rankBronze = rank % Bass3Define.SILVERNUM;

                        Singleton<GameManager>.Instance.setGoldTrophyNum(i, rankGold);
                        Singleton<GameManager>.Instance.setSilverTrophyNum(i, rankSilver);
                        Singleton<GameManager>.Instance.setBronzeTrophyNum(i, rankBronze);
                    }

                    // 解放フラグの初期化
                    int courceNum = Bass3Define.CourcepNum;
                    ArrayList onMission = (ArrayList)obj["MissionPlayFlag"];
                    ArrayList starNum = (ArrayList)obj["MissionStarNum"];
                    for (int i = 0; i < courceNum; i++) {
                        for (int j = 0; j < Bass3Define.MissionMaxNum; j++) {
                            // Both lists use the same course-major flat index, i * MissionMaxNum +
                            // j.
                            bool onmission = System.Convert.ToBoolean(onMission[i * Bass3Define.MissionMaxNum + j]);
                            int stnum = System.Convert.ToInt32(starNum[i * Bass3Define.MissionMaxNum + j]);
                            // こことはリンクしない
                            Singleton<GameManager>.Instance.setOncePlayFlag((GameManager.CourseType)i, j, onmission);
                            Singleton<GameManager>.Instance.setStarNum((GameManager.CourseType)i, j, stnum);
                        }
                    }

                    // 釣り場に行けるフラグ
                    ArrayList fishFlag = (ArrayList)obj["FishingIconFlag"];
                    for (int i = 0; i < courceNum; i++) {
                        for (int j = 0; j < Bass3Define.FishMax; j++) {
                            // The flat index is i * FishMax + j, the same course-major order that
                            // was written.
                            bool iconFlag = System.Convert.ToBoolean(fishFlag[i * Bass3Define.FishMax + j]);
                            Singleton<GameManager>.Instance.setFishFlag(i, j, iconFlag);
                        }
                    }

                    // 次に入るデータはすべて最後に追加
                    ArrayList tournamentRanking = (ArrayList)obj["TournamentRankingScore"];
                    // Ranking scores are converted with ToInt64 and restored per tournament index.
                    for (int i = 0; i < Bass3Define.TournamentNum; i++) {
                        long score = System.Convert.ToInt64(tournamentRanking[i]);
                        Singleton<GameManager>.Instance.setTournamentRankingScoreIndex(i, score);
                    }

                    ArrayList eventReward = (ArrayList)obj["EventRewardFlag"];
                    ArrayList eventIndex = (ArrayList)obj["EventIndexData"];
                    for (int i = 0; i < Bass3Define.EventNum; i++) {
                        int rewardFlag = System.Convert.ToInt32(eventReward[i]);
                        long dataIndex = System.Convert.ToInt64(eventIndex[i]);
                        Singleton<GameManager>.Instance.setEventRewardFlag(i, rewardFlag);
                        Singleton<GameManager>.Instance.setEventIndexData(i, dataIndex);

                        // eventDayTemp is the current event period, EventCourseDay /
                        // EventsMaxNumDays. The quotient of the stored index data by 1000000000000
                        // is compared with it.
                        int eventDayTemp = EventCourseDay / Bass3Define.EventsMaxNumDays;
                        long eventDayTemp2 = 0;

                        // An index value of zero leaves the period at 0 without dividing.
                        if (Singleton<GameManager>.Instance.getEventIndexData(i) != 0) {
                            eventDayTemp2 = (long)Singleton<GameManager>.Instance.getEventIndexData(i) / 1000000000000;
                        }
                        // Counters are restored only for the event that is current now and only
                        // when the stored period matches the current one.
                        if (eventDayTemp2 == eventDayTemp && (int)Singleton<GameManager>.Instance.CurrentEvent == i) {

                            // eventData2 is computed the same way as eventData and then has it
                            // subtracted, so it is 0 before the switch.
                            double eventData = Singleton<GameManager>.Instance.getEventIndexData(i) - eventDayTemp2 * 1000000000000;
                            double eventData2 = Singleton<GameManager>.Instance.getEventIndexData(i) - eventDayTemp2 * 1000000000000;
                            eventData2 = eventData2 - eventData;
                            // The switch splits the remainder into two counters, with a divisor
                            // that depends on the event type. Because the division is in double,
                            // 12000034 with divisor 1000000 gives 12.000034 and remainder 34, and
                            // the int casts below give 12 and 34. Types not listed keep the whole
                            // remainder in eventData and 0 in eventData2.
                            switch ((GameManager.EventType)i) {
                                case GameManager.EventType.MonsterFishParty:
                                case GameManager.EventType.BigFishParty:
                                    eventData2 = eventData % 10000000;
                                    eventData = eventData / 10000000;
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
                                    eventData2 = eventData % 1000000;
                                    eventData = eventData / 1000000;
                                    break;
                            }
                            Singleton<GameManager>.Instance.setEventData00((int)eventData);
                            Singleton<GameManager>.Instance.setEventData01((int)eventData2);
                        }
                    }

                    // The bingo state is restored entry by entry, with the type cast back to
                    // EventBingoCardGUI.BingoType.
                    Singleton<GameManager>.Instance.setStartEventDay(System.Convert.ToInt32(obj["StartEventDay"]));
                    ArrayList isBingoHole = (ArrayList)obj["IsBingoHole"];
                    ArrayList bingoType = (ArrayList)obj["BingoType"];
                    ArrayList tempBingoHole = (ArrayList)obj["IsTempBingoHole"];
                    for (int i = 0; i < Bass3Define.BingoMax; i++) {
                        bool isBingo = System.Convert.ToBoolean(isBingoHole[i]);
                        int bingoT = System.Convert.ToInt32(bingoType[i]);
                        bool tempBingo = System.Convert.ToBoolean(tempBingoHole[i]);
                        Singleton<GameManager>.Instance.setHoleBingo(i, isBingo);
                        Singleton<GameManager>.Instance.setBingoType(i, (EventBingoCardGUI.BingoType)bingoT);
                        Singleton<GameManager>.Instance.setTempIsBingoHole(i, tempBingo);
                    }

                    /* ユニークIDの保存 */
                    ArrayList TournamentDataId = (ArrayList)obj["TournamentDataId"];
                    // The per-record IDs used elsewhere on the cloud side are copied back into
                    // NiftyCloudData.
                    for (int i = 0; i < Bass3Define.TournamentNum; i++) {
                        string dataId = System.Convert.ToString(TournamentDataId[i]);
                        Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[i] = dataId;
                    }

                    Singleton<GameManager>.Instance.NiftyCloudData.ProfileId = System.Convert.ToString(obj["ProfileId"]);

                    ArrayList WeeklyFishDataId = (ArrayList)obj["WeeklyFishDataId"];
                    for (int i = 0; i <= Bass3Define.BigFishNum; i++) {
                        string dataId = System.Convert.ToString(WeeklyFishDataId[i]);
                        Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[i] = dataId;
                    }
                    Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = System.Convert.ToBoolean(obj["BuyUpgrade"]);

                    // Keys guarded this way may be absent on a record and are then skipped. Keys
                    // read without a guard are expected on every record.
                    if (obj.ContainsKey("BuyCoin") && obj["BuyCoin"] != null) {
                        Singleton<GameManager>.Instance.IsBuyCoin = System.Convert.ToBoolean(obj["BuyCoin"]);
                    }

                    Singleton<GameManager>.Instance.PlayerData.FirstStart = System.Convert.ToBoolean(obj["FirstStart"]);
                    Singleton<GameManager>.Instance.BGMVolume = (int)System.Convert.ToInt32(obj["BGMVolume"]) * 0.01f;
                    Singleton<GameManager>.Instance.SEVolume = (int)System.Convert.ToInt32(obj["SEVolume"]) * 0.01f;
                    Singleton<GameManager>.Instance.EventBonusNum = System.Convert.ToInt32(obj["EventBonusNum"]);
                    Singleton<GameManager>.Instance.NowDayTime = System.Convert.ToDateTime(obj["NowDayTime"]);
                    Singleton<GameManager>.Instance.BonusDayTime = System.Convert.ToDateTime(obj["BonusDayTime"]);
                    Singleton<GameManager>.Instance.PlayerData.ReleaseMemorialFlag = System.Convert.ToBoolean(obj["ReleaseMemorialFlag"]);
                    // Only true flags lead to an AddCourseReleaseFlag call, and false entries make
                    // no call at all.
                    if (obj.ContainsKey("CorseReleaseFlag") && obj["CorseReleaseFlag"] != null) {
                        ArrayList isCourseRes = (ArrayList)obj["CorseReleaseFlag"];
                        for (int i = 0; i < (int)GameManager.CourseType.NUM; i++) {
                            bool coruseFlag = System.Convert.ToBoolean(isCourseRes[i]);
                            if (coruseFlag) {
                                Singleton<GameManager>.Instance.AddCourseReleaseFlag((GameManager.CourseType)i);

                            }
                        }
                    }

                    if (obj.ContainsKey("TournamentParticipationIndex") && obj["TournamentParticipationIndex"] != null) {
                        ArrayList tournamentParticipationIndex = (ArrayList)obj["TournamentParticipationIndex"];
                        for (int i = 0; i < Bass3Define.TournamentNum; i++) {
                            Singleton<GameManager>.Instance.PlayerData.setTournamentParticipationIndex(i, System.Convert.ToInt32(tournamentParticipationIndex[i]));
                        }
                    }

                    if (obj.ContainsKey("TournamentRankingScore_Second") && obj["TournamentRankingScore_Second"] != null) {
                        ArrayList tournamentRankingScore_Second = (ArrayList)obj["TournamentRankingScore_Second"];
                        for (int i = 0; i < Bass3Define.TournamentNum; i++) {
                            Singleton<GameManager>.Instance.setTournamentRankingScore2(i, System.Convert.ToInt64(tournamentRankingScore_Second[i]));
                        }
                    }

                    if (obj.ContainsKey("EventDataId") && obj["EventDataId"] != null) {
                        ArrayList EventDataId = (ArrayList)obj["EventDataId"];
                        for (int i = 0; i < Bass3Define.EventNum; i++) {
                            Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[i] = System.Convert.ToString(EventDataId[i]);
                        }
                    }

                    /* データを保存する 必須*/
                    Singleton<GameManager>.Instance.Save();

                    // データ受信したことを送信
                    SetDataMigrationParameter(obj.ObjectId, DATAMIGRATION_TYPE.SUCCESS);
                }

                // An empty result means no record has this migration ID, so ID_ERROR is written
                // using that id.
                if (objList.Count == 0)
                {
                    // IDが存在しない場合
                    SetDataMigrationParameter(id, DATAMIGRATION_TYPE.ID_ERROR);
                }
            }

            // The counter is lowered once, after every branch of the callback.
            AddSyncConnectingCount(-1);
        });
    }

    /* データ送信を完了した場合のempty処理 */
    public void DeleteDataMigrationData(string profileId)
    {
        // Removes a migration record once the transfer is done. profileId is used as the record's
        // ObjectId.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // With a null profileId, nothing is sent and the counter is not raised.
        if (profileId != null)
        {
            NCMB.NCMBObject obj = new NCMB.NCMBObject("DataMigrationData_Google");
            obj.ObjectId = profileId;
            AddSyncConnectingCount(1);
            obj.DeleteAsync((NCMB.NCMBException e1) =>
            {
                if (e1 != null)
                {
                    //削除失敗
                    isConnectError = true;

                }
                else
                {
                    //削除成功
                    isConnectError = false;

                    /* データ移行を完了したので
                     * DataMigrationIDなどを削除する */
                    Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationId = string.Empty;
                    Singleton<GameManager>.Instance.NiftyCloudData.DataMigrationPassword = string.Empty;
                    // Clearing the takeover object id means the next SetDataMigrationData leaves
                    // isNew true and creates a fresh record.
                    Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId = string.Empty;

                    Singleton<GameManager>.Instance.Save();
                }
                AddSyncConnectingCount(-1);
            });
        }
    }

    /* Niftycloud上のパラメータを変更する */
    public void SetDataMigrationParameter(string id, DATAMIGRATION_TYPE type)
    {
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

		// This object carries only an ObjectId and ReceiveParameter, so saving it changes that one
		// field of the existing record.
		NCMB.NCMBObject obj = new NCMB.NCMBObject("DataMigrationData_Google");
        obj.ObjectId = id;
        // The local ReceiveDataTakeoverSendState is set to the same code before the request is
        // sent, whatever the request's outcome.
        obj["ReceiveParameter"] = (int)type;

        /* 送る側のパラメータも変更 */
        Singleton<GameManager>.Instance.ReceiveDataTakeoverSendState = (int)type;

        // The counter is raised for the save and lowered in its callback.
        AddSyncConnectingCount(1);
        obj.SaveAsync((NCMB.NCMBException e1) =>
        {
            if (e1 != null)
            {
                //更新失敗
                isConnectError = true;
            }
            else
            {
                //更新成功
                isConnectError = false;
            }
            AddSyncConnectingCount(-1);
        });
    }

    /// <summary>
    /// The sending device polls here. It reads its own record by objectId and picks up the status
    /// the receiver wrote into ReceiveParameter.
    /// </summary>
    public void GetMYDataMigrationData(string profileId, string password)
    {
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        if (profileId != null)
        {
			NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject>("DataMigrationData_Google");
            // The match is on the record's objectId, not on DataMigrationID.
            query.WhereEqualTo("objectId", profileId);

            AddSyncConnectingCount(1);
            query.FindAsync((List<NCMB.NCMBObject> objList, NCMB.NCMBException e0) =>
            {
                if (e0 != null)
                {
                    // 検索失敗時の処理
                    //取得失敗
                    isConnectError = true;
                }
                else
                {
                    // 検索成功の処理
                    //取得成功
                    isConnectError = false;

                    /* パスワードが一致したら、読み込む */
                    foreach (NCMB.NCMBObject obj in objList)
                    {
                        // Only when the password matches is ReceiveParameter copied into
                        // ReceiveDataTakeoverSendState.
                        if (password == System.Convert.ToString(obj["Password"]))
                        {
                            // 取得した値を使用したい場合はobjectから値を取り出す
                            Singleton<GameManager>.Instance.ReceiveDataTakeoverSendState = System.Convert.ToInt32(obj["ReceiveParameter"]);
                        }
                        else
                        {
                            // A password mismatch reports as a connection error and leaves the
                            // state unchanged.
                            isConnectError = true;
                        }
                    }
                }

                AddSyncConnectingCount(-1);
            });
        }
    }

    /// <summary>
    /// True while any request started in this class is still waiting for its callback.
    /// </summary>
    public bool IsSyncConnecting()
    {
        return syncConnectingCount > 0;
    }

    /// <summary>
    /// asyncConnectingCount is read here but not changed anywhere in this file.
    /// </summary>
    public bool IsAsyncConnecting()
    {
        return asyncConnectingCount > 0;
    }
    public bool IsConnectError()
    {
        return isConnectError;
    }

    /// <summary>
    /// Lowers the sync counter and clears the error flag before showing the dialog, so the error
    /// state is consumed when the window opens.
    /// </summary>
    public void OpenErrorWindow(int windowType = 0, GameObject callObject = null)
    {
        AddSyncConnectingCount(-1);
        isConnectError = false;
        errorWindow.openDialog(windowType, callObject);
    }

    /// <summary>
    /// Read-only access to eventCourseDay, which drives the weekly and event period arithmetic
    /// above.
    /// </summary>
    public int EventCourseDay
    {
        get { return eventCourseDay; }

    }
    // おすすめバージョンかどうか
    public bool IsLatestVersion()
    {
        // Only the last five digits of VersionInfo are compared. For example, 1230105 gives 30105,
        // and a recommended version above that returns false.
        if (version > Singleton<GameManager>.Instance.VersionInfo % 100000)
        {
            return false;
        }
        return true;
    }
    // 強制アップデートバージョン判定
    public bool IsForcedUpdate()
    {
        // Uses the same five-digit comparison: a forced version above the installed one means an
        // update is required.
        if (forcedVersion > Singleton<GameManager>.Instance.VersionInfo % 100000)
        {
            return true;
        }
        return false;
    }
    // イベントの開催日数
    public int EventLastDay
    {
        // Read-only access to eventLastDay.
        get { return eventLastDay; }
    }
}
