/*
 * Reads and writes fish and tournament rankings in the cloud data store and copies the results
 * into shared GameManager state. Each network method first checks reachability, and when offline
 * it sets isConnectError and returns without a request. Otherwise it raises the sync-connecting
 * counter before the async call and lowers it in the callback, so the connecting overlay and the
 * timeout in Update follow outstanding requests. Rankings are descending sort keys that pack
 * several values into one long, and own rank is the count of rows with a larger key plus one. When
 * CheckTournamentProfileIdSame has cached the player's tournament row id, SetTournamentData
 * updates that row; otherwise it saves a new row and caches the id it gets back.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using NCMB;
using UnityEngine;
using UnityEngine.UI;

public partial class NCMBEventManager : Singleton<NCMBEventManager>
{
    #region 週間データ
    /// <summary>
    /// 週間データの順位を計算 自分の順位を取得
    /// </summary>
    /// <param name="valFishTypeNum">魚の種類番号</param>
    public void GetWeeklyFishDataOwnRank(int valFishTypeNum)
    {
        // Offline: flag the error and return, leaving WeeklyPlayerRank at its previous value
        // because no query is sent.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // The day count picks one of seven weekly columns; for example EventCourseDay 23 gives
        // slot 2, so the column is "WeeklySort02" ("D2" pads to two digits).
        int week = this.EventCourseDay % 7;      //週番号

        //自身の週間最大値
        long maxWeeklyValue = Singleton<GameManager>.Instance.getWeeklyFishData(valFishTypeNum, week);

        //週間魚データの開始週（週番号0~4）ソート用番号を取得
        long weekMaxSort = ((this.EventCourseDay / 7) + 1) * WEEKLYSORT;

        //検索を開始する
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("FishRanking_" + fishType[valFishTypeNum]);

        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query.Limit = 1;
        //検索条件：魚ランキングテーブルの値を降順にソート
        query.OrderByDescending("WeeklySort" + week.ToString("D2"));

        //検索条件：週間値の範囲指定　?~自分の最大値
        query.WhereGreaterThan("WeeklySort" + week.ToString("D2"), maxWeeklyValue);

        //検索条件：週間値の範囲指定　開始指示週番号以降の値を取る
        query.WhereLessThan("WeeklySort" + week.ToString("D2"), weekMaxSort);

        //検索を実行
        AddSyncConnectingCount(1);
        // The count is the number of rows whose weekly key lies strictly between the player's
        // value and the upper bound; for example, 4 such rows make the player 5th.
        query.CountAsync((count, e) =>
        {
            // A failed count stores -1 as the rank; isConnectError is not changed here.
            if (e != null)
            {
                ////検索失敗時の処理
                Singleton<GameManager>.Instance.WeeklyPlayerRank = -1;
            }
            else
            {
                //検索成功時の処理：最大値より大きいデータ数+自分の順位
                Singleton<GameManager>.Instance.WeeklyPlayerRank = count + 1;
            }

            // Lowered in both branches so that the increment made before the query is always
            // balanced.
            AddSyncConnectingCount(-1);
        });

    }

    /// <summary>
    /// 週間データのランキングを取得する
    /// </summary>
    /// <param name="valFishTypeNum">魚の種類番号</param>
    public void GetAllFishData(int valFishTypeNum)
    {

        // Offline returns before the slots are cleared, so the previous ranking stays in place.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        //全ランキングデータを初期化
        foreach (var i in Enumerable.Range(0, 25))
        {
            // All 25 slots are reset first, so entries from an earlier query don't remain when
            // fewer rows come back; AllRanking must hold at least 25 entries.
            Singleton<GameManager>.Instance.AllRanking[i].Initialize();
        }

        //値の検索を開始する
        NCMBQuery<NCMBObject> query1 = new NCMBQuery<NCMBObject>("FishRanking_" + fishType[valFishTypeNum]);

        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query1.Limit = 25;                                          //ランキング25位までを取得
        // AllSort packs weight hundredths times WEEKLYWEIGHTSORT plus length hundredths, as
        // GetAllFishDataOwnRank builds it, so descending order ranks by weight and uses length
        // only to break ties.
        query1.OrderByDescending("AllSort");

        //検索を実行
        AddSyncConnectingCount(1);
        // AllRankingCount is zeroed before the result is checked, so after a failure the list
        // reads as empty.
        query1.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {
            //総合ランキングの行数を0にする
            Singleton<GameManager>.Instance.AllRankingCount = 0;

            // On failure the error window opens and all slots keep their just-initialised values.
            if (e != null)
            {
                //検索失敗時の処理
                isConnectError = true;
                OpenErrorWindow(15);
            }
            else
            {
                //検索成功した場合の処理
                isConnectError = false;

                // count is both the slot index and, after each row, the number of filled rows.
                int count = 0;
                ////取得したデータを档ナル枠内に入れる
                foreach (NCMBObject rank in objList)
                {
                    // Extra guard that keeps writes inside the 25 slots even if more rows come
                    // back than the limit.
                    if (count < 25)
                    {
                        // These three values depend only on EventCourseDay, so every row is
                        // decoded with the same week column and offset.
                        int week = this.EventCourseDay % 7;
                        // Number of whole weeks elapsed; each week adds one WEEKLYSORT to the
                        // stored weekly key.
                        int nowTopValueidx = this.EventCourseDay / 7;
                        string weekSortKey = "WeeklySort" + week.ToString("D2");
                        //週間ソートキー
                        if (rank.ContainsKey(weekSortKey))
                        {
                            // Raw weekly key as stored, still carrying the week offset.
                            long weekSortValue = System.Convert.ToInt64(rank[weekSortKey]);

                            //週データを戻すときは、ソートに追加した値分を引かないといけない
                            weekSortValue -= nowTopValueidx * WEEKLYSORT;

                            // Decoding example: day 23 gives offset 3×WEEKLYSORT; a remainder of
                            // 123405678 gives 123405678/100000 = 1234, which becomes 12.34 for
                            // weight. Integer division runs before the float multiply, so
                            // hundredths below the length part are discarded.
                            Singleton<GameManager>.Instance.AllRanking[count].WeeklyWeight = weekSortValue / WEEKLYWEIGHTSORT * 0.01f;
                            // The remainder after dividing by WEEKLYWEIGHTSORT holds the length;
                            // in the same example 5678 becomes 56.78.
                            Singleton<GameManager>.Instance.AllRanking[count].WeeklyLength = weekSortValue % WEEKLYWEIGHTSORT * 0.01f;
                        }
                        else
                        {
                            // -1 marks a row with no weekly value for the current week column.
                            Singleton<GameManager>.Instance.AllRanking[count].WeeklyWeight = -1;
                            Singleton<GameManager>.Instance.AllRanking[count].WeeklyLength = -1;
                        }


                        //オールソートキー
                        if (rank.ContainsKey("AllSort"))
                        {
                            // AllSort carries no week offset, so it is decoded directly.
                            long allSortValue = System.Convert.ToInt64(rank["AllSort"]);
                            // Same split as the weekly value: 125004025 gives weight 12.5 and
                            // length 40.25.
                            Singleton<GameManager>.Instance.AllRanking[count].AllWeight = allSortValue / WEEKLYWEIGHTSORT * 0.01f;
                            // Length part; it stays correct only while length hundredths stay
                            // below WEEKLYWEIGHTSORT.
                            Singleton<GameManager>.Instance.AllRanking[count].AllLength = allSortValue % WEEKLYWEIGHTSORT * 0.01f;
                        }
                        else
                        {
                            // -1 marks a row that has no all-time key.
                            Singleton<GameManager>.Instance.AllRanking[count].AllWeight = -1;
                            Singleton<GameManager>.Instance.AllRanking[count].AllLength = -1;
                        }

                        //プレイヤー名キー確認
                        if (rank.ContainsKey("PlayerName"))
                        {
                            // Rows without a name get an empty string rather than keeping a value
                            // from before.
                            Singleton<GameManager>.Instance.AllRanking[count].PlayerName = System.Convert.ToString(rank["PlayerName"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.AllRanking[count].PlayerName = "";
                        }

                        //プロファイルIDキー確認
                        if (rank.ContainsKey("ProfileId"))
                        {
                            // There is no else branch, so a missing ProfileId keeps whatever
                            // Initialize left in the slot.
                            Singleton<GameManager>.Instance.AllRanking[count].ProfileId = System.Convert.ToString(rank["ProfileId"]);
                        }

                        //顔キー確認
                        if (rank.ContainsKey("AvatarID"))
                        {
                            // AvatarID and AvatarClothesID default to 0 when the row lacks them.
                            Singleton<GameManager>.Instance.AllRanking[count].AvatarID = System.Convert.ToInt32(rank["AvatarID"]);
                        }
                        else
                        {
                            // Fallback avatar when the key is missing.
                            Singleton<GameManager>.Instance.AllRanking[count].AvatarID = 0;
                        }

                        //衣キー確認
                        if (rank.ContainsKey("AvatarClothesID"))
                        {
                            // Clothes id read the same way as the face id.
                            Singleton<GameManager>.Instance.AllRanking[count].AvatarClothesID = System.Convert.ToInt32(rank["AvatarClothesID"]);
                        }
                        else
                        {
                            // Fallback clothes when the key is missing.
                            Singleton<GameManager>.Instance.AllRanking[count].AvatarClothesID = 0;
                        }

                        // Advanced only for rows actually written, so it never exceeds 25.
                        count++;//カウントを増やす
                        // Updated on each row, so after the loop it equals the number of filled
                        // slots.
                        Singleton<GameManager>.Instance.AllRankingCount = count;  //現在データの入っている行数格納
                    }
                }
            }

            // Balances the increment made before FindAsync on both paths.
            AddSyncConnectingCount(-1);
        });//query1.FindAsyncの終了

    }

    /// <summary>
    /// 総合データの自分の順位を計算
    /// </summary>
    /// <param name="valFishTypeNum">魚の種類番号</param>
    public void GetAllFishDataOwnRank(int valFishTypeNum)
    {
        // Offline returns without changing AllPlayerRank.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        //最大値を呼び出し
        long maxScore1 = (long)(Singleton<GameManager>.Instance.getMaxWeight(valFishTypeNum) * 100);
        // Both maxima are scaled to hundredths and truncated. For example, weight 12.5 and length
        // 40.25 give 1250 and 4025, so the key is 1250×100000+4025 = 125004025, which matches how
        // GetAllFishData decodes AllSort.
        long maxScore2 = (long)(Singleton<GameManager>.Instance.getMaxLength(valFishTypeNum) * 100);

        //ソートキーの生成
        long sortScore = maxScore1 * WEEKLYWEIGHTSORT + maxScore2;

        // Each fish type has its own ranking class, named by appending the fishType entry.
        NCMBQuery<NCMBObject> query2 = new NCMBQuery<NCMBObject>("FishRanking_" + fishType[valFishTypeNum]);

        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query2.Limit = 1;
        //検索条件：AllSortカラムを降順にソート
        query2.OrderByDescending("AllSort");

        //検索条件：自分のソート値より大きい値
        query2.WhereGreaterThan("AllSort", sortScore);

        //検索を実行
        AddSyncConnectingCount(1);
        // Counts rows with a strictly larger AllSort; rows that tie with the player are not
        // counted, so equal scores share a rank. For example, 3 larger rows give rank 4.
        query2.CountAsync((count, e) =>
        {
            // -1 marks a failed count; no error window is shown here.
            if (e != null)
            {
                //検索失敗時の処理
                Singleton<GameManager>.Instance.AllPlayerRank = -1;
            }
            else
            {
                //検索成功時の処理
                Singleton<GameManager>.Instance.AllPlayerRank = count + 1;

            }
            // Balances the increment made before CountAsync.
            AddSyncConnectingCount(-1);
        });//query2.CountAsyncの終了

    }
    #endregion

    #region 大会開催期間の設定
    /// <summary>
    /// ニフティと自分のIDのリストを比較して自分がどの番号と一致するか確認する
    /// </summary>
    public void CheckTournamentProfileIdSame()
    {
        //大会開催中かを調べる
        int worldNum        = ((this.EventCourseDay + 0) % Bass3Define.TournamentNum);
        // Both today's and tomorrow's tournament slot are accepted. With a TournamentNum of 10,
        // day 23 accepts tournaments 3 and 4.
        int worldNumNext    = ((this.EventCourseDay + 1) % Bass3Define.TournamentNum);
        // The tournament the player selected, compared with the two slots above.
        int tempTournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
        int tempStartTournamentDayNum = Singleton<GameManager>.Instance.GetStartTournamentDayNum;

        // When neither slot matches, the error window opens and no query is sent.
        if (worldNum != tempTournamentNum && worldNumNext != tempTournamentNum)
        {
            OpenErrorWindow(0x9);           //大会開催期間外エラー
            return;
        }

        // The player's profile id is the key used to find their row in the tournament class.
        string ownerProfileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

        //先にニフティに接続してどこの大会番号が一致するかを調べる
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TournamentData" + tempTournamentNum.ToString());

        // At most one row per profile is looked up.
        query.Limit = 1;
        // Matches on the ProfileId column, not on the row's objectId.
        query.WhereEqualTo("ProfileId", ownerProfileId);

        //検索を実行
        AddSyncConnectingCount(1);
        // The callback caches the found row id so that SetTournamentData can update that row
        // instead of creating a duplicate.
        query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {
            // A failed lookup leaves the cached id and isConnectError unchanged.
            if (e != null)
            {
                //検索失敗時は何もしない

            }
            else
            {
                //ニフティに存在するプロファイルIDを調べる
                foreach (NCMBObject item in objList)
                {
                    // Only rows that actually carry ProfileId are accepted.
                    if (item.ContainsKey("ProfileId"))
                    {
                        // The id is stored per tournament number in TournamentDataId; no save call
                        // follows here.
                        Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum] = item.ObjectId;
                    }

                }//foreachの終了
            }

            // Balances the increment made before the lookup.
            AddSyncConnectingCount(-1);
        });//query.FindAsyncの終了
    }

    /// <summary>
    /// トーナメントデータをセットする
    /// </summary>
    public void SetTournamentData()
    {

        // Offline exits before the send guard is set, so a later retry is not blocked.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            // Error window for the no-network case.
            Singleton<NCMBEventManager>.Instance.OpenErrorWindow(NCMBEventManager.EVENT_KIND_NUM);
            // Returning here leaves mIsSendTournamentDataFlag untouched.
            return;
        }

        // 連続通信禁止.
        if(mIsSendTournamentDataFlag == false)
            mIsSendTournamentDataFlag = true;
        else
            return;

        //大会開催中かを調べる
        int worldNum = ((this.EventCourseDay + 0) % Bass3Define.TournamentNum);
        // Same today-or-tomorrow window check as in CheckTournamentProfileIdSame.
        int worldNumNext = ((this.EventCourseDay + 1) % Bass3Define.TournamentNum);
        // Tournament chosen by the player.
        int tempTournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
        // Read but not used by the window check below.
        int tempStartTournamentDayNum = Singleton<GameManager>.Instance.GetStartTournamentDayNum;


        // Outside the window the send is abandoned.
        if (worldNum != tempTournamentNum && worldNumNext != tempTournamentNum)
        {
            // The guard set just above is cleared so that later sends are not locked out.
            mIsSendTournamentDataFlag = false;
            // Requests an NPC data refresh for the current tournament index before showing the
            // out-of-period error.
            Singleton<GameManager>.Instance.IsCheckNPCUpdataFlag = true;
            // The refresh is keyed by TournamentIndex.
            Singleton<NCMBEventManager>.Instance.UpdateNPCEventData(Singleton<GameManager>.Instance.TournamentIndex);
            // Out-of-period error window.
            OpenErrorWindow(0x9);           //大会開催期間外エラー
            // No tournament row is written on this path.
            return;
        }

        //ローカルに記述したニフティ側のオブジェクトIDに記載ある場合はそのオブジェクトIDのデータを置き換える
        if (Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum] == null ||
            Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum] == "" ||
            string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum], "0") == 0)
        {
            // A null, empty or "0" cached id means there is no known row, so a new one is created.
            SetTournamentSub(true);
        }
        else
        {
            // With a cached id, the row is fetched first to confirm that it still exists on the
            // server.
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TournamentData" + tempTournamentNum.ToString());

            // Only one row is expected for an objectId.
            query.Limit = 1;
            // Matches on objectId, the id cached by an earlier save or lookup.
            query.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum]);

            //検索を実行
            AddSyncConnectingCount(1);
            // Picks create or update based on whether the cached row was found.
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                // On failure the send guard is released and the TOURNAMENT send check is set
                // false, so the next SetTournamentSub resends the locally stored score.
                if (e != null)
                {
                    //検索失敗時の処理
                    isConnectError = true;
                    // Clearing the guard allows another attempt.
                    mIsSendTournamentDataFlag = false;
                    // Error window for the failed lookup.
                    Singleton<NCMBEventManager>.Instance.OpenErrorWindow(NCMBEventManager.EVENT_KIND_NUM);
					// Marks the last tournament send as not confirmed.
					SetSendCheck(SEND_CHECK_NUM.TOURNAMENT, false);
                }
                else
                {
                    // The cached id no longer matches any row, so a new row is saved and its id
                    // replaces the cached one.
                    if (objList.Count == 0)
                    {
                        //突然オブジェクトが見つからなかった場合は新規作成にいてん
                        SetTournamentSub(true);
                    }
                    else
                    {
                        //検索成功時の処理
                        SetTournamentSub(false);
                    }
                }

                // Balances the increment made before the lookup.
                AddSyncConnectingCount(-1);
            });//query.FindAsyncの終了
        }
    }

    /// <summary>
    /// Builds the tournament row for the selected tournament and saves it, either as a new row
    /// (isNew) or over the cached objectId. It marks participation first, then picks the score,
    /// skips the send if that score is below the last one the server confirmed, and on success
    /// records the sent score and row id locally.
    /// </summary>
    private void SetTournamentSub(bool isNew)
    {
        // Score sent as the ranking's "sort" column.
        long sort;

        // Tournament number that selects both the class name and the cached id slot.
        int tempTournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
        // Read here but not used later in this method.
        int tempStartTournamentDayNum = Singleton<GameManager>.Instance.GetStartTournamentDayNum;

        //ランキングに参加しているflag
        Singleton<GameManager>.Instance.PlayerData.setTournamentParticipationIndex(tempTournamentNum, (this.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) / Bass3Define.TournamentNum);
        // Participation is recorded before the score check, so it is set even when the send is
        // then skipped. The index above is (EventCourseDay + TournamentIndex) / TournamentNum,
        // which is the year count used by the readers.
        Singleton<GameManager>.Instance.PlayerData.setTournamentParticipationFlag(tempTournamentNum, true);

        // Class "TournamentData" followed by the tournament number; the readers query the same
        // name.
        NCMBObject data = new NCMBObject("TournamentData" + tempTournamentNum.ToString());

        // A new row leaves ObjectId unset so that the store assigns one on save.
        if (isNew)
        {
        }
        else
        {
            // Setting ObjectId makes SaveAsync write over the existing row.
            data.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum];
        }

        // While the last tournament send is confirmed (Awake starts all checks true), a fresh
        // score comes from PlayerManager; after a failed send, the stored ranking score is resent
        // instead.
        if (mSendCheckFlag[(int)SEND_CHECK_NUM.TOURNAMENT])
        {
            // Fresh score produced by PlayerManager.
            sort = Singleton<PlayerManager>.Instance.SetSendTournamentData();
        }
        else
        {
            // Locally stored score for this tournament, used to retry after a failure.
            sort = Singleton<GameManager>.Instance.getTournamentRankingScore(tempTournamentNum);
        }

		// 連続送信禁止.
        if (sort < Singleton<GameManager>.Instance.getTournamentRankingScore2(tempTournamentNum))
		{
			// A score lower than the last server-confirmed score is not sent, but an equal one is;
			// releasing the guard lets a later call try again.
			mIsSendTournamentDataFlag = false;
			// Nothing is saved on this path.
			return;
		}

        // Column names here (PlayerName, avatarFace, avatarBody, avatarBoat, sort, ProfileId) are
        // the ones the ranking readers in this class look up.
        data["PlayerName"] = (string)Singleton<GameManager>.Instance.PlayerName;
        //顔
        data["avatarFace"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipFace();
        //衣装
        data["avatarBody"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
        //ボート
        data["avatarBoat"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat();


        //ランキングのソート格納
        data["sort"] = sort;

        //端末の格納
        if (Application.platform == RuntimePlatform.Android)
        {
            // Platform text stored in the Device column.
            data["Device"] = ANDROID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS devices store the IPHONE constant.
            data["Device"] = IPHONE;
        }
        else
        {
            // Any other platform stores the literal shown.
            data["Device"] = "その他";
        }

        //アプリのバージョン
        data["appVersion"] = saveVersion;

        // プロファイルID格納
        data["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;

        //テストデータ送信切り替え
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            // Debug mode packs identifiers into one number: EventCourseDay×10000000 +
            // GetStartTournamentDayNum×1000 + (GetTournamentNum+1)×10 + TournamentIndex.
            long worldNumData = Singleton<GameManager>.Instance.TournamentIndex;//大会数
            // Tournament number plus one, shifted into the tens place.
            long tImeventCourseDayData = (Singleton<GameManager>.Instance.GetTournamentNum + 1) * 10;//大会数
            // Start day shifted into the thousands place.
            long jicalTimeData = Singleton<GameManager>.Instance.GetStartTournamentDayNum * 1000;//サーバー日時
            // Day count shifted to the highest place.
            long eventCourseDayData = this.EventCourseDay * 10000000L;//サーバー日時

            // For example, day 23, start day 5, tournament 3 and index 1 give 230000000+5000+40+1
            // = 230005041; the parts stay separate only while each one fits below the next
            // multiplier.
            data["PlayTournamentNum"] = eventCourseDayData + jicalTimeData + tImeventCourseDayData + worldNumData;
        }

        

        //今回挑戦する番号（開催番号1だった場合に、ランキング参照に開催番号が1つずれている為トーナメントNo分も足す必要がある）
        int nowTournanemntNum = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum;

        //リプレイ用トーナメントデータの処理
        int intPlayDataLvID_Ranking = Singleton<GameManager>.Instance.GetPlayDataLvID(nowTournanemntNum);
        // Level id of the player's own replay, compared with the one stored for this tournament.
        int intPlayDataLvID_Player = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataLvID;

        //プレイヤーのスコアがデータ上のスコアより勝るか、同等の場合上書き
        if(intPlayDataLvID_Player >= intPlayDataLvID_Ranking)
        {
            // The local record takes the player's level id before the send, even if the save later
            // fails.
            Singleton<GameManager>.Instance.SetPlayDataLvID(nowTournanemntNum, intPlayDataLvID_Player);

            // Fresh int arrays are filled from the player's replay, ReplayDataNum entries each.
            int[] intPlayDataTime = new int[Bass3Define.ReplayDataNum];
            // Fish kind entries of the replay.
            int[] intPlayDataFishKind = new int[Bass3Define.ReplayDataNum];
            // Weight entries of the replay.
            int[] intPlayDataWeight = new int[Bass3Define.ReplayDataNum];
            // Length entries of the replay.
            int[] intPlayDataLength = new int[Bass3Define.ReplayDataNum];
            // Filled below but not sent in this method.
            int[] intPlayFishSize = new int[Bass3Define.ReplayDataNum];

            // Copies ReplayDataNum entries; each source array must hold at least that many.
            for (int i = 0; i < Bass3Define.ReplayDataNum; i++)
            {
                // Time entries of the replay.
                intPlayDataTime[i] = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataTime[i];
                // Fish kind entries of the replay.
                intPlayDataFishKind[i] = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataFishKind[i];
                // Weight entries of the replay.
                intPlayDataWeight[i] = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataWeight[i];
                // Length entries of the replay.
                intPlayDataLength[i] = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataLength[i];
                // Fish size entries of the replay.
                intPlayFishSize[i] = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayFishSize[i];
            }
            //ニフティに値を送信
            data["playDataLvID"] = Singleton<GameManager>.Instance.TournamentReplayDataPlayer.PlayDataLvID;
            // Stored as arrays; GetTournamentReplayDataNpc reads them back as ArrayList.
            data["playDataTime"] = intPlayDataTime;
            // Fish kind array of the replay.
            data["playDataFishKind"] = intPlayDataFishKind;
            // Weight array of the replay.
            data["playDataWeight"] = intPlayDataWeight;
            // Length array of the replay.
            data["playDataLength"] = intPlayDataLength;
        }

        // Raised before the save and lowered in its callback.
        AddSyncConnectingCount(1);
        // Creates or updates the row depending on whether ObjectId was set.
        data.SaveAsync((e1) =>
        {
            // On failure the guard is released and the send check set false, so the next call
            // resends the stored score.
            if (e1 != null)
            {
                //保存失敗時の処理
                isConnectError = true;
                // Clearing the guard allows another attempt.
                mIsSendTournamentDataFlag = false;
                // Error window for the failed save.
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(NCMBEventManager.EVENT_KIND_NUM);
				// Marks the tournament send as not confirmed.
				SetSendCheck(SEND_CHECK_NUM.TOURNAMENT, false);
            }
            else
            {
                //保存成功時の処理

                isConnectError = false;
                // Success releases the guard, and the sent score becomes the floor checked before
                // the next send.
                mIsSendTournamentDataFlag = false;
                //送信完了したらローカルにも記述
                Singleton<GameManager>.Instance.setTournamentRankingScore2(tempTournamentNum, sort);
                //途中セーブポイント
				SetSendCheck(SEND_CHECK_NUM.TOURNAMENT, true);
                // Game data is saved after the send check is marked as confirmed.
                Singleton<GameManager>.Instance.Save();

                // Only a newly created row has an id worth caching.
                if (isNew)
                {
                    //データを送信して保存した終わり際にINDEXをGAME側に格納
                    Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tempTournamentNum] = data.ObjectId;

                    // The new row id is cached and persisted, so the next send updates this row.
                    Singleton<GameManager>.Instance.SaveNifty();
                }
            }

            // Balances the increment made before SaveAsync.
            AddSyncConnectingCount(-1);

        });//data.SaveAsyncの終了


    }
    #endregion

    #region トーナメントランキング
    /// <summary>
    /// トーナメントのランキング情報を取得。
    /// </summary>
    /// <param name="day">トーナメント開催日数。</param>
    public void GetTournamentRankingData(int day)
    {
        // Offline returns before the slots are cleared.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        //トーナメントデータを初期化
        foreach (var i in Enumerable.Range(0, 25))
        {
            // Clears all 25 slots so that rows from an earlier query don't linger.
            Singleton<GameManager>.Instance.TournamentRanking[i].Initialize();
        }

        // The day splits into a tournament slot and a year. With a TournamentNum of 10, day 23
        // gives class TournamentData3 and year 2.
        int worldNum = day % Bass3Define.TournamentNum;
        // Year count, the same quantity SetTournamentSub stores as the participation index.
        int year = day / Bass3Define.TournamentNum;

        //1~10のトーナメント番号にそれぞれの時間をつけたのがデータ保存用、
        //その為ソート時に有効数字を除いて、検索をかける
        long dayValue = year * Bass3Define.FishNumIndexSort;

        //値の検索を開始する
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TournamentData" + worldNum.ToString());
        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query.Limit = 25;     //ランキング25位までを取得
        // Highest scores come first.
        query.OrderByDescending("sort");             //sortカラムを降順にソート
        // Scores from earlier years fall below year×FishNumIndexSort and are excluded; in the
        // example the floor is 2×FishNumIndexSort.
        query.WhereGreaterThanOrEqualTo("sort", dayValue);

        // Zeroed before the query, so it stays 0 after a failure and counts filled rows after a
        // success.
        Singleton<GameManager>.Instance.TournamentRank = 0;
        // Raised before the query and lowered in its callback.
        AddSyncConnectingCount(1);
        //検索を実行
        query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {
            // On failure the error window opens and the slots stay empty.
            if (e != null)
            {
                //検索失敗時の処理
                isConnectError = true;
                // Error window for the failed ranking fetch.
                OpenErrorWindow(15);
            }
            else
            {
                //検索成功した場合の処理
                isConnectError = false;
                // Slot index and running row count.
                int count = 0;

                // 取得したデータを档ナル枠内に入れる
                foreach (NCMBObject rank in objList)
                {
                    // Guard that keeps writes within the 25 slots.
                    if (count < 25)
                    {
                        //プレイヤー名キー確認
                        if (rank.ContainsKey("PlayerName"))            //PlayerNameのキーがあるかどうか
                        {
                            // Name column read into the slot.
                            Singleton<GameManager>.Instance.TournamentRanking[count].PlayerName = System.Convert.ToString(rank["PlayerName"]);
                           
                        }
                        else
                        {
                            // Missing names become an empty string.
                            Singleton<GameManager>.Instance.TournamentRanking[count].PlayerName = "";

                        }

                        //顔キー確認
                        if (rank.ContainsKey("avatarFace"))
                        {
                            // Face, body and boat ids default to 0 when the column is missing.
                            Singleton<GameManager>.Instance.TournamentRanking[count].AvatarFace = System.Convert.ToInt32(rank["avatarFace"]);
                        }
                        else
                        {
                            // Fallback face id.
                            Singleton<GameManager>.Instance.TournamentRanking[count].AvatarFace = 0;
                        }

                        //衣キー確認
                        if (rank.ContainsKey("avatarBody"))
                        {
                            // Body id column.
                            Singleton<GameManager>.Instance.TournamentRanking[count].AvatarBody = System.Convert.ToInt32(rank["avatarBody"]);
                        }
                        else
                        {
                            // Fallback body id.
                            Singleton<GameManager>.Instance.TournamentRanking[count].AvatarBody = 0;
                        }

                        //ボートキー確認
                        if (rank.ContainsKey("avatarBoat"))
                        {
                            // Boat id column.
                            Singleton<GameManager>.Instance.TournamentRanking[count].AvatarBoat = System.Convert.ToInt32(rank["avatarBoat"]);
                        }
                        else
                        {
                            // Fallback boat id.
                            Singleton<GameManager>.Instance.TournamentRanking[count].AvatarBoat = 0;
                        }

                        //プロフィールIDキー確認
                        if (rank.ContainsKey("ProfileId"))
                        {
                            // Profile id column.
                            Singleton<GameManager>.Instance.TournamentRanking[count].ProfileId = System.Convert.ToString(rank["ProfileId"]);
                        }
                        else
                        {
                            // Unlike the fish ranking, a missing ProfileId is reset to empty here.
                            Singleton<GameManager>.Instance.TournamentRanking[count].ProfileId = "";
                        }

                        // The raw packed sort value is kept as the score; it is not decoded here.
                        if (rank.ContainsKey("sort"))           //trueならば
                        {
                            //ソートキーがあれば値をスコアに格納する
                            Singleton<GameManager>.Instance.TournamentRanking[count].RankingData = System.Convert.ToInt64(rank["sort"]);
                            
                        }

                        else
                        {
                            //ソートキーがなければ-1をセットする
                            Singleton<GameManager>.Instance.TournamentRanking[count].RankingData = -1;
                        }

                        // Advanced only for rows written.
                        count++;//カウントを増やす
                        // TournamentRank here holds the number of filled rows, not a player's
                        // position.
                        Singleton<GameManager>.Instance.TournamentRank = count; //現在データの入っている行数格納

                    }
                } // foreachの終了
            }

            AddSyncConnectingCount(-1);
        });//query.FindAsyncの終了
    }

    /// <summary>
    /// トーナメントのランキング情報上位3名の情報を取得。
    /// </summary>
    /// <param name="index">トーナメント開催日数。</param>
    public void GetTournamentTopRankerData(int index)
    {
        // Offline returns before the top-ranker slots are cleared.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        //トーナメントデータを初期化
        foreach (int i in Enumerable.Range(0, Bass3Define.TopRankerDataNum))
        {
            // Resets the TopRankerDataNum slots that the rows below fill.
            Singleton<GameManager>.Instance.setTournamentTopRankerData[i].Initialize();
        }

        // Same slot and year split as GetTournamentRankingData.
        int worldNum = index % Bass3Define.TournamentNum;
        // Year count used for the score floor.
        int year = index / Bass3Define.TournamentNum;

        //1~10のトーナメント番号にそれぞれの時間をつけたのがデータ保存用、
        //その為ソート時に有効数字を除いて、検索をかける
        long dayValue = year * Bass3Define.FishNumIndexSort;

        //値の検索を開始する
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TournamentData" + worldNum.ToString());
        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query.Limit = Bass3Define.TopRankerDataNum;     //上位ランカー数までを取得
        // Highest scores come first.
        query.OrderByDescending("sort");             //sortカラムを降順にソート
        // Excludes rows from earlier years.
        query.WhereGreaterThanOrEqualTo("sort", dayValue);

        // Raised before the query and lowered in its callback.
        AddSyncConnectingCount(1);
        //検索を実行
        query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {
            // A failure only sets the error flag; no window opens, and TournamentTopRankerDataNum
            // keeps its previous value.
            if (e != null)
            {
                //検索失敗時の処理
                isConnectError = true;
            }
            else
            {
                //検索成功した場合の処理
                isConnectError = false;
                // Slot index and running row count.
                int count = 0;
                //取得したデータを档ナル枠内に入れる
                foreach (NCMBObject rank in objList)
                {
                    // Keeps writes within TopRankerDataNum slots.
                    if (count < Bass3Define.TopRankerDataNum)
                    {
                        //プレイヤー名キー確認
                        if (rank.ContainsKey("PlayerName"))            //PlayerNameのキーがあるかどうか
                        {
                            //プレイヤー名キーがあれば値を格納する
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].PlayerName = System.Convert.ToString(rank["PlayerName"]);
                        }
                        else
                        {
                            // Missing names become an empty string.
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].PlayerName = "";

                        }

                        //顔キー確認
                        if (rank.ContainsKey("avatarFace"))       //trueならば
                        {
                            //顔IDキーがある場合値を格納
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].AvatarFace = System.Convert.ToInt32(rank["avatarFace"]);
                        }
                        else
                        {
                            // Fallback face id when the column is missing.
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].AvatarFace = 0;
                        }

                        //衣キー確認
                        if (rank.ContainsKey("avatarBody"))      //trueならば
                        {
                            //体IDキーがある場合値を格納
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].AvatarClothes = System.Convert.ToInt32(rank["avatarBody"]);
                        }
                        else
                        {
                            // The avatarBody column lands in AvatarClothes; boat and ProfileId are
                            // not read for top rankers.
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].AvatarClothes = 0;
                        }

                        // Raw packed sort value kept as the score.
                        if (rank.ContainsKey("sort"))           //trueならば
                        {
                            //ソートキーがあれば値をスコアに格納する
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].RankingData = System.Convert.ToInt64(rank["sort"]);
                        }

                        else
                        {
                            //ソートキーがなければ-1をセットする
                            Singleton<GameManager>.Instance.setTournamentTopRankerData[count].RankingData = -1;
                        }

                        // Advanced only for rows written.
                        count++;//カウントを増やす
                        // Ends equal to the number of filled slots.
                        Singleton<GameManager>.Instance.TournamentTopRankerDataNum = count; //現在データの入っている行数格納

                    }
                } // foreachの終了
            }
            AddSyncConnectingCount(-1);
        });//query.FindAsyncの終了
    }
    #endregion

    #region トーナメント順位計算
    /// <summary>
    /// トーナメントの自分の順位を計算
    /// </summary>
    /// <param name="day">トーナメント開催日数。</param>
    /// <param name="place">実行する場所。</param>
    public void GetTournamentRankingDataOwnRank(int day, int place)
    {
        // Offline returns without changing TournamentPlayerRank.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // Class slot taken from the day, as in the other tournament readers.
        int worldNum = day % Bass3Define.TournamentNum;//ソートカラムの開催番号を求める

        //開催年ごとのソート値の下限
        long dayValue = (day / Bass3Define.TournamentNum) * Bass3Define.FishNumIndexSort;

        // Tournament class for this slot.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TournamentData" + worldNum.ToString());
        // The player's stored score for this day; rows are compared against it.
        long score = Singleton<GameManager>.Instance.getTournamentRankingScore(day);//現在のワールドナンバーに挑戦中のスコアを求める

        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query.Limit = 1;
        //検索条件：sortカラムを降順にソート
        query.OrderByDescending("sort");

        //検索条件：自分のスコアより大きい値
        query.WhereGreaterThan("sort", score);
        // Both lower bounds apply together, so rows must beat the player's score and also belong
        // to the current year. With score S and floor F, only rows above max(S, F−1) are counted.
        query.WhereGreaterThanOrEqualTo("sort", dayValue);

        //検索を実行
        AddSyncConnectingCount(1);
        // Rank is the count of rows above the player plus one; tied rows are not counted.
        query.CountAsync((count, e) =>
        {
            // On failure the rank becomes -1; the error window opens only when place is 0, and
            // other places fail silently.
            if (e != null)
            {
                // -1 marks an unknown rank.
                Singleton<GameManager>.Instance.TournamentPlayerRank = -1;
                //場所がランキングなら、エラーを出さない
                if (place == 0)
                    Singleton<NCMBEventManager>.Instance.OpenErrorWindow(20);

            }
            else
            {
                //ランキング表示行数より、自分のスコア表示行数を計算する                        
                Singleton<GameManager>.Instance.TournamentPlayerRank = count + 1;
            }

            // Balances the increment made before CountAsync.
            AddSyncConnectingCount(-1);
        });//query.CountAsyncの終了
    }
    #endregion

    #region トーナメントリプレイ
    /// <summary>
    /// NPC（他プレイヤー）のリプレイデータを取得
    /// </summary>
    public void GetTournamentReplayDataNpc()
    {
        // Offline returns before the NPC slots are cleared.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        //トーナメントデータを初期化
        foreach (int i in Enumerable.Range(0, Bass3Define.SelectReplayData))
        {
            // Resets the SelectReplayData slots that the rows below fill.
            Singleton<GameManager>.Instance.TournamentReplayDataNpc[i].Initialize();
        }

        //大会開催中かを調べる
        int worldNum = ((this.EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum);

        //値の検索を開始する
        NCMBQuery<NCMBObject> query2 = new NCMBQuery<NCMBObject>("TournamentData" + worldNum.ToString());
        //検索条件：返ってくるJSONデータの結果に含まれるオブジェクト数の上限
        query2.Limit = Bass3Define.SelectReplayData;     //リプレイデータ数までを取得
        // The strongest rows are taken first as NPC opponents.
        query2.OrderByDescending("sort");             //sortカラムを降順にソート
        // Excludes the player's own row. There is no year floor, so rows from any year in this
        // slot can be chosen.
        query2.WhereNotEqualTo("ProfileId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);


        // Raised before the query and lowered in its callback.
        AddSyncConnectingCount(1);
        //検索を実行
        query2.FindAsync((List<NCMBObject> objList, NCMBException e) =>
        {
            // A failure only sets the error flag, leaving the cleared slots and the previous
            // TournamentReplayDataNumNpc.
            if (e != null)
            {
                //検索失敗時の処理
                isConnectError = true;

            }
            else
            {
                //検索成功した場合の処理
                isConnectError = false;
                // Slot index and running row count.
                int count = 0;
                //取得したデータを档ナル枠内に入れる
                foreach (NCMBObject rank in objList)
                {
                    // Keeps writes within SelectReplayData slots.
                    if (count < Bass3Define.SelectReplayData)
                    {
                        //プレイヤー名キー確認
                        if (rank.ContainsKey("PlayerName"))            //PlayerNameのキーがあるかどうか
                        {
                            // Name column read into the slot.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayerName = System.Convert.ToString(rank["PlayerName"]);
                        }
                        else
                        {
                            // Missing names become an empty string.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayerName = "";
                        }

                        //顔キー確認
                        if (rank.ContainsKey("avatarFace"))            //trueならば
                        {
                            // Face, body and boat default to 0 when missing.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].AvatarFace = System.Convert.ToInt32(rank["avatarFace"]);
                        }
                        else
                        {
                            // Fallback face id.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].AvatarFace = 0;
                        }

                        //衣キー確認
                        if (rank.ContainsKey("avatarBody"))            //trueならば
                        {
                            // Body id column.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].AvatarBody = System.Convert.ToInt32(rank["avatarBody"]);
                        }
                        else
                        {
                            // Fallback body id.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].AvatarBody = 0;
                        }

                        //ボートキー確認
                        if (rank.ContainsKey("avatarBoat"))            //trueならば
                        {
                            // Boat id column.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].AvatarBoat = System.Convert.ToInt32(rank["avatarBoat"]);
                        }
                        else
                        {
                            // Fallback boat id.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].AvatarBoat = 0;
                        }

                        //プロフィールIDキー確認
                        if (rank.ContainsKey("ProfileId"))
                        {
                            // No else branch: a missing ProfileId keeps the value Initialize left.
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].ProfileId = System.Convert.ToString(rank["ProfileId"]);
                        }


                        //スコアキーがあれば値をスコアに格納する
                        if (rank.ContainsKey("sort"))
                        {
                            //スコアを格納
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].RankingData = System.Convert.ToInt64(rank["sort"]);
                        }
                        else
                        {
                            //スコアキーがなければ0をセットする
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].RankingData = 0;
                        }

                        //レベルIDキーがあれば値を格納する
                        if (rank.ContainsKey("playDataLvID"))
                        {
                            //プレイヤーデータのデータデータを格納
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataLvID = System.Convert.ToInt32(rank["playDataLvID"]);
                        }
                        else
                        {
                            //レベルIDキーがなければ0をセットする
                            Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataLvID = 0;
                        }

                        //int時間値get
                        System.Collections.ArrayList tcTime;
                        // The replay arrays come back from the store as ArrayList and are cast
                        // directly; a missing column becomes null.
                        if (rank.ContainsKey("playDataTime"))
                        {
                            // Time array of the stored replay.
                            tcTime = (System.Collections.ArrayList)rank["playDataTime"];
                        }
                        else
                        {
                            // Null makes the copy loop write zeros.
                            tcTime = null;
                        }
                        //int魚ID値get
                        System.Collections.ArrayList tcFishKind;
                        // Fish kind array of the stored replay.
                        if (rank.ContainsKey("playDataFishKind"))
                        {
                            // Cast straight to ArrayList.
                            tcFishKind = (System.Collections.ArrayList)rank["playDataFishKind"];
                        }
                        else
                        {
                            // Null makes the copy loop write zeros.
                            tcFishKind = null;
                        }
                        //int重さ値get
                        System.Collections.ArrayList tcWeightWeek;
                        // Weight array of the stored replay.
                        if (rank.ContainsKey("playDataWeight"))
                        {
                            // Cast straight to ArrayList.
                            tcWeightWeek = (System.Collections.ArrayList)rank["playDataWeight"];
                        }
                        else
                        {
                            // Null makes the copy loop write zeros.
                            tcWeightWeek = null;
                        }
                        //int長さ値get
                        System.Collections.ArrayList tcLengthWeek;
                        // Length array of the stored replay.
                        if (rank.ContainsKey("playDataLength"))
                        {
                            // Cast straight to ArrayList.
                            tcLengthWeek = (System.Collections.ArrayList)rank["playDataLength"];
                        }
                        else
                        {
                            // Null makes the copy loop write zeros.
                            tcLengthWeek = null;
                        }

                        //詰替し
                        for (int i = 0; i < Bass3Define.ReplayDataNum; i++)
                        {
                            //int時間値set
                            if (tcTime != null)
                            {
                                // Reads indexes 0 to ReplayDataNum−1, so each stored array must
                                // hold at least ReplayDataNum entries; absent arrays fill the slot
                                // with zeros.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataTime[i] = System.Convert.ToInt32(tcTime[i]);
                            }
                            else
                            {
                                // Zero when the time array is missing.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataTime[i] = 0;
                            }

                            //int魚ID値set
                            if (tcFishKind != null)
                            {
                                // Fish kind entry converted to int.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataFishKind[i] = System.Convert.ToInt32(tcFishKind[i]);
                            }
                            else
                            {
                                // Zero when the fish kind array is missing.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataFishKind[i] = 0;
                            }

                            //int重さ値set
                            if (tcWeightWeek != null)
                            {
                                // Weight entry converted to int.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataWeight[i] = System.Convert.ToInt32(tcWeightWeek[i]);
                            }
                            else
                            {
                                // Zero when the weight array is missing.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataWeight[i] = 0;
                            }

                            //int長さ値set
                            if (tcLengthWeek != null)
                            {
                                // Length entry converted to int.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataLength[i] = System.Convert.ToInt32(tcLengthWeek[i]);
                            }
                            else
                            {
                                // Zero when the length array is missing.
                                Singleton<GameManager>.Instance.TournamentReplayDataNpc[count].PlayDataLength[i] = 0;
                            }
                        }

                        // Advanced only for rows written.
                        count++;//カウントを増やす
                        // Ends equal to the number of NPC slots filled.
                        Singleton<GameManager>.Instance.TournamentReplayDataNumNpc = count; //現在データの入っている行数格納

                    }
                } // foreachの終了
            }
            AddSyncConnectingCount(-1);
        });//query2.FindAsyncの終了
    }
    #endregion

    #region 総合レベルランキング


    //一時的に射れておくよう
    /// <summary>
    /// 最終総合ランキングの取得初期化処理
    /// </summary>
    public void SetInit()
    {

        // Offline returns before any query.
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // Reads ProfileData rows ordered by the first event's key, smallest first.
        NCMBQuery<NCMBObject> pdQuery = new NCMBQuery<NCMBObject>("ProfileData");
        // Ascending order, so the smallest Event0Sort values come first.
        pdQuery.OrderByAscending("Event0Sort");
        // Outer counter held until the query callback.
        AddSyncConnectingCount(1);
        // The callback rewrites event keys on the returned rows.
        pdQuery.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
        {
            // Failure sets the error flag only.
            if (e0 != null)
            {
                // Connection error flag for the failed query.
                isConnectError = true;
            }
            else
            {
                // Success clears the error flag before the rewrites start.
                isConnectError = false;
                // Number of rows rewritten so far.
                int count = 0;
                // Rows are taken in the order the query returned them.
                foreach (NCMBObject profile in objList)
                {
                    // Only the first 20 returned rows are rewritten.
                    if (count < 20)
                    {
                        // One key per event kind, Event0Sort to Event11Sort.
                        for (int i = 0; i < EVENT_KIND_NUM; ++i)
                        {
                            // Range(0, 10) on ints excludes 10, so each digit is 0–9, placed at
                            // the millions, thousands and ones positions.
                            uint item1 = (uint)UnityEngine.Random.Range(0, 10) * (uint)Math.Pow(10, 6);
                            // Thousands digit.
                            uint item2 = (uint)UnityEngine.Random.Range(0, 10) * (uint)Math.Pow(10, 3);
                            // Ones digit.
                            uint item3 = (uint)UnityEngine.Random.Range(0, 10);
                            // For example, digits 3, 7 and 5 give 1000000000+3000000+7000+5 =
                            // 1003007005.
                            uint item = (uint)Math.Pow(10, 9) + item1 + item2 + item3;
                            // Key name built from the event index.
                            profile["Event" + i.ToString() + "Sort"] = item;
                        }
                        // Each save holds its own count, so the overlay stays until every save has
                        // answered.
                        AddSyncConnectingCount(1);
                        // Saves the rewritten row.
                        profile.SaveAsync((NCMBException e1) =>
                        {
                            // The flag ends up reflecting whichever save answered last.
                            if (e1 != null)
                            {
                                //保存失敗時の処理
                                isConnectError = true;
                            }
                            else
                            {
                                //保存成功時の処理
                                isConnectError = false;
                            }
                            // Balances the increment for this save.
                            AddSyncConnectingCount(-1);
                        });
                        // Counted only for rows that were sent.
                        ++count;
                    }
                }
            }
            // Runs as soon as the saves are started; the per-save increments keep the counter
            // positive until they finish.
            AddSyncConnectingCount(-1);
        });
    }
    #endregion
}
