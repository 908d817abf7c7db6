/*
 * Syncs the local player with the NCMB cloud backend through four request flows: a profile
 * recovery handshake, purchase receipt logging, all-time EXP leaderboards and weekly EXP
 * leaderboards. Every public method first checks network reachability and sets isConnectError when
 * offline. Results are written into the GameManager singleton instead of being returned, and most
 * requests raise AddSyncConnectingCount before sending and lower it in their callback. Recovery
 * runs in this order: GetProfileRecovery reads the ProfileRecovery row; if there is none,
 * SetProfileRecovery creates one; if its flag is set, GetOwnProfileDataOverWrite replaces local
 * data from ProfileData, and EndRecovery then resets the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NCMB;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class NCMBEventManager : Singleton<NCMBEventManager>
{
	/// <summary>
	/// プロフィールデータ取得
	/// </summary>
	public void GetOwnProfileDataOverWrite()
	{
		//ネットワークチェック
		if (!IsReachableNetwork())
		{
			// When the network is unreachable no request is sent and the counter is not touched,
			// so the caller learns of the failure only through isConnectError.
			isConnectError = true;
			return;
		}

		//プロフィール
		NCMBQuery<NCMBObject>  query = new NCMBQuery<NCMBObject>("ProfileData");
		// The query filters on objectId, so at most one ProfileData row can match, and the limit
		// caps it the same way.
		query.Limit = 1;
		// ProfileId holds this player's ProfileData objectId, so this fetches the player's own
		// server copy.
		query.WhereEqualTo("objectId",Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);

		//通信中+1
		AddSyncConnectingCount();

		// Each field below replaces local GameManager state, and a default is written when the
		// server row lacks the key, so the local profile ends up matching the server row rather
		// than being merged with it.
		query.FindAsync ((List<NCMBObject> objList ,NCMBException e0) => {
			if (e0 != null) {
				//エラー処理
				isConnectError = true;
			} else {
				
				isConnectError = false;

				// Declared outside the loop, but it is only used as scratch space for each
				// tournament entry.
				int tournamentCount = 0;

				foreach (NCMBObject obj in objList) {
					//プレイヤー名
					if( obj.ContainsKey("PlayerName"))
						Singleton<GameManager>.Instance.PlayerData.Name = System.Convert.ToString(obj["PlayerName"]);
					else
						Singleton<GameManager>.Instance.PlayerData.Name = string.Empty;

					//ランク
					if( obj.ContainsKey ("Rank"))
						Singleton<GameManager>.Instance.PlayerData.PlayerRank = (GameManager.PlayerRankNum)System.Convert.ToInt32 (obj ["Rank"]);
					else
						Singleton<GameManager>.Instance.PlayerData.PlayerRank = GameManager.PlayerRankNum.Beginner;

					//顔ID
					if( obj.ContainsKey ("AvatarID"))
						Singleton<GameManager>.Instance.PlayerData.setEquipFace (System.Convert.ToInt32 (obj ["AvatarID"]));
					else
						Singleton<GameManager>.Instance.PlayerData.setEquipFace (0);

					//服ID
					if( obj.ContainsKey ("AvatarClothesID"))
						Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(System.Convert.ToInt32 (obj ["AvatarClothesID"]));
					else
						Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(0);

					//皇帝 魚の最大サイズ 魚のサイズ
					if( obj.ContainsKey ("FishDataLMB")){
						// The value is packed. The remainder modulo MatchRankingRoundOffset is the
						// weight in hundredths and the quotient is the size. For a stored value of
						// size*MatchRankingRoundOffset + 1234, the weight becomes 12.34. Index 0
						// selects the first fish slot.
						long _fishInformationLMB = System.Convert.ToInt64 (obj ["FishDataLMB"]); 
						Singleton<GameManager>.Instance.setMaxWeight(0,(float)(_fishInformationLMB % MatchRankingRoundOffset) * 0.01f);
						long _size = _fishInformationLMB / MatchRankingRoundOffset;
						Singleton<GameManager>.Instance.setMonsterSizeFishing(0,(int)_size);
					}else{
						// A value of -1 in both the weight and the size marks slot 0 as having no
						// record.
						Singleton<GameManager>.Instance.setMaxWeight(0,-1.0f);
						Singleton<GameManager>.Instance.setMonsterSizeFishing(0,-1);
					}

					//王国 魚の最大サイズ 魚のサイズ
					if( obj.ContainsKey ("FishDataSMB")){
						// Uses the same packing as FishDataLMB, but stores the result into slot 1.
						long _fishInformationSMB = System.Convert.ToInt64 (obj ["FishDataSMB"]); 
						Singleton<GameManager>.Instance.setMaxWeight(1,(float)(_fishInformationSMB % MatchRankingRoundOffset) * 0.01f);
						long _size = _fishInformationSMB / MatchRankingRoundOffset;
						Singleton<GameManager>.Instance.setMonsterSizeFishing(1,(int)_size);
					}else{
						Singleton<GameManager>.Instance.setMaxWeight(1,-1.0f);
						Singleton<GameManager>.Instance.setMonsterSizeFishing(1,-1);
					}

					//ミッション
					Singleton<GameManager>.Instance.checkErrorMissionData();

					//チャンピオン.トロフィーNum
					if (obj.ContainsKey ("TournamentRank") && obj ["TournamentRank"] is ArrayList) {
						// Holds one entry per tournament, and each entry is a single count that is
						// split into gold, silver and bronze below.
						ArrayList _rankList = (ArrayList)obj ["TournamentRank"];
						for (int i = 0; i < Bass3Define.TournamentNum; i++) {
							// Tournaments past the end of the stored list get -1 for all three
							// trophy counts.
							if (i >= _rankList.Count) {
								Singleton<GameManager>.Instance.setGoldTrophyNum (i,-1);
								Singleton<GameManager>.Instance.setSilverTrophyNum (i,-1);
								Singleton<GameManager>.Instance.setBronzeTrophyNum (i,-1);
								continue;
							}
							tournamentCount = System.Convert.ToInt32 (_rankList [i]);

							// Integer division splits the count. For example, if GOLDNUM were 100
							// and SILVERNUM 10, a count of 234 gives gold 234/100 = 2, silver
							// (234-200)/10 = 3 and bronze 234%10 = 4.
							int gold = tournamentCount / Bass3Define.GOLDNUM;
							int silver = (tournamentCount - gold*Bass3Define.GOLDNUM) / Bass3Define.SILVERNUM;
							int bronze = tournamentCount % Bass3Define.SILVERNUM;

							Singleton<GameManager>.Instance.setGoldTrophyNum (i,gold);
							Singleton<GameManager>.Instance.setSilverTrophyNum (i,silver);
							Singleton<GameManager>.Instance.setBronzeTrophyNum (i,bronze);
						}
					} else {
						// When the trophy field is missing or is not a list, every tournament is
						// reset to -1 instead of keeping stale local counts.
						for (int i = 0; i < Bass3Define.TournamentNum; i++) {
							Singleton<GameManager>.Instance.setGoldTrophyNum (i,-1);
							Singleton<GameManager>.Instance.setSilverTrophyNum (i,-1);
							Singleton<GameManager>.Instance.setBronzeTrophyNum (i,-1);
						}
					}

					//レベル
					if( obj.ContainsKey ("Lv"))
						Singleton<GameManager>.Instance.PlayerLV = System.Convert.ToInt32 (obj ["Lv"]);
					else
						Singleton<GameManager>.Instance.PlayerLV = 1;
					
					//経験値
					if( obj.ContainsKey ("Exp"))
						Singleton<GameManager>.Instance.PlayerEXP = System.Convert.ToInt32 (obj ["Exp"]);
					else
						Singleton<GameManager>.Instance.PlayerEXP = 0;
				}
				
			}
			// The counter is released before EndRecovery sends its own counted request.
			// EndRecovery runs only when the query succeeded and returned a row, so the recovery
			// flag is cleared only after local data was actually overwritten.
			AddSyncConnectingCount(-1);
			if (e0 == null && objList != null && objList.Count > 0)
				EndRecovery();
		});
	}


	/// <summary>
	// Profileリカバリデータ取得
	/// </summary>
	public void GetProfileRecovery()
	{
		//ネットワークチェック
		if (!IsReachableNetwork())
		{
			// This is the same offline exit as above: no request is sent and the counter is left
			// unchanged.
			isConnectError = true;
			return;
		}

		//ProfileIdを持ってない場合は比較しない
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null ||
			string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0)
		{
			// A null ProfileId or the literal "0" means there is no profile to look up, so the
			// method returns silently without touching isConnectError.
			return;
		}


		//リカバリーオブジェクト取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileRecovery");
		// No limit is set on the query; only the first returned row is read below.
		query.WhereEqualTo("profileId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);

		//通信中+1
		AddSyncConnectingCount();

		query.FindAsync((List<NCMBObject> objList, NCMBException e0) => {

			// Holds the coinPresent value read from the server row.
			int coinPresentFlag = 0;

			//エラーの場合
			if (e0 != null)
			{
				isConnectError = true;
			}
			else
			{
				//データがない場合（データを持たないサーバーにつないだときなど）--リカバリーオブジェクトを作る
				if (objList.Count == 0)
				{
					// No recovery row exists for this profile yet, so one is created with both
					// flags at zero, and nothing is overwritten in this pass.
					SetProfileRecovery();
				}
				else
				{
					//コインプレゼントデータ取得
					NCMBObject obj = objList[0];
					if (obj.ContainsKey("coinPresent"))
					{
						// A value counts only if it is nonzero and differs from the local copy. It
						// is then stored locally and PersonCoinPresentFlag is raised. Because the
						// value is stored, the same server value does not trigger again on the
						// next check.
						coinPresentFlag = System.Convert.ToInt32(obj["coinPresent"]);
						if (coinPresentFlag != 0)
						{
							//端末のパラメーターと比較
							if (coinPresentFlag != Singleton<GameManager>.Instance.PlayerData.PersonCoinPresent)
							{
								Singleton<GameManager>.Instance.PlayerData.PersonCoinPresent = coinPresentFlag;
								Singleton<GameManager>.Instance.PersonCoinPresentFlag = true;
							
							}
						}
					}

					if (obj.ContainsKey("recoveryFlag"))
					{
						// A positive recoveryFlag starts the overwrite chain:
						// GetOwnProfileDataOverWrite reloads the profile and, on success,
						// EndRecovery resets the flag to 0 so later checks do not reload again.
						int rec = System.Convert.ToInt32(obj["recoveryFlag"]);
						if (rec > 0)
						{
							GetOwnProfileDataOverWrite();
						}
					}

				}
			}

			//通信終了
			AddSyncConnectingCount(-1);

		});
	}

	/// <summary>
	// Profileリカバリデータ設定
	/// </summary>
	void SetProfileRecovery()
	{
		//ProfileIdを持ってない場合は比較しない
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null ||
			string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0)
		{
			// This guard keeps a recovery row from being created for a null ProfileId or the
			// literal "0".
			return;
		}


		//リカバリーオブジェクト
		NCMBObject obj = new NCMBObject("ProfileRecovery");
		obj["playerName"] = Singleton<GameManager>.Instance.PlayerName;
		obj["profileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		// A new row starts with both flags at 0, so GetProfileRecovery neither reloads nor reports
		// a coin present until these fields hold nonzero values.
		obj["recoveryFlag"] = 0;
		obj["coinPresent"] = 0;

		//通信中+1
		AddSyncConnectingCount();

		// Failure sets isConnectError and success clears it; in both cases the counter is lowered.
		obj.SaveAsync((NCMBException e1) =>
		{
			//エラーの場合
			if (e1 != null)
			{
				isConnectError = true;
			}
			else
			{
				isConnectError = false;
			}

			//通信中-1
			AddSyncConnectingCount(-1);
		});
	}


	/// <summary>
	//  Profileリカバリ終了
	/// </summary>
	void EndRecovery()
	{
		//ProfileIdでリカバリーオブジェクト取得
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileRecovery");
		// The recovery row is looked up again by profile id, because GetProfileRecovery does not
		// keep the row object it read.
		query.WhereEqualTo("profileId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);

		//通信中+1
		AddSyncConnectingCount();

		query.FindAsync((List<NCMBObject> objList, NCMBException e0) => {

			//エラーの場合
			if (e0 != null)
			{
				isConnectError = true;
			}
			else
			{
				if (objList.Count > 0)
				{
					// Only the first matching row is reset; the row is saved even when it has no
					// recoveryFlag key.
					NCMBObject obj = objList[0];

					if (obj.ContainsKey("recoveryFlag"))
					{
						obj["recoveryFlag"] = 0;
					}

					// The save has no callback. The counter below is released when the query
					// finishes rather than when the save completes, and a failed save does not set
					// isConnectError.
					obj.SaveAsync();
				}
			}
			
			//通信終了
			AddSyncConnectingCount(-1);
		});

	}


	/// <summary>
	// 決済記録
	// </summary>
	public void SetPurchaseRecord(int coinType, GooglePlayReceipt googleReceipt = null,AppleInAppPurchaseReceipt iosReceipt = null)
	{
		//ネットワークチェック
		if (!IsReachableNetwork())
		{
			isConnectError = true;
			return;
		}

		//決済記録オブジェクト
		NCMBObject obj = new NCMBObject("PurchaseData_Google");
		obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerData.Name;
		obj["Version"] = Application.version;

		string _coinString = string.Empty;
		// A coinType below 6 indexes BayCoinList, a value of 6 records an upgrade, and larger
		// values get the error label.
		if (coinType != 6 && 6 > coinType)
			_coinString = Bass3Define.BayCoinList [coinType].ToString ();
		else if (coinType == 6)
			_coinString = "Upgrade";
		else
			_coinString = "Error Or InjusticeReceipt";

		// Every record gets a Coin text value from the branch above.
		obj["Coin"] = _coinString;
		
		//ProfileId
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null ||
			string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0)
		{
			//ご購入ありがとうございましたウィンドウを使わない場合影響がある
		}
		else
		{
			//本来ProfileDataのObjectId
			obj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		}

		// LocalId is written whenever ProfileId is non-null, including the "0" case in which
		// ProfileId itself is left out.
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null)
		{
			//すべてきている
			obj ["LocalId"] = Singleton<GameManager>.Instance.NiftyCloudData.UserId;
		}

		//Google
		if (googleReceipt != null)
		{
			//購入リセイブデータ取得
			if (googleReceipt.productID != null)
			{
				obj["ProductID"] = googleReceipt.productID;
			}

			// purchaseState is written on every Google receipt, stored as its string form.
			obj["PurchaseState"] = googleReceipt.purchaseState.ToString ();

			if (googleReceipt.purchaseToken != null)
			{
				obj["PurchaseToken"] = googleReceipt.purchaseToken;
			}

			if (googleReceipt.transactionID != null)
			{
				obj["TransactionID"] = googleReceipt.transactionID;
			}
		}

		//Apple
		if (iosReceipt != null)
		{
			//購入リセイブデータ取得
			if (iosReceipt.productID != null)
			{
				obj["ProductID"] = iosReceipt.productID;
			}

			if (iosReceipt.transactionID != null)
			{
				obj["TransactionID"] = iosReceipt.transactionID;
			}

			if (iosReceipt.originalTransactionIdentifier != null)
			{
				obj["OriginalTransactionIdentifier"] = iosReceipt.originalTransactionIdentifier;
			}

			// These two dates are stored through DateTime.ToString, so their text follows the
			// device's current culture.
			obj["SubscriptionExpirationDate"] = iosReceipt.subscriptionExpirationDate.ToString();
			obj["CancellationDate"] = iosReceipt.cancellationDate.ToString();
			obj["Quantity"] = iosReceipt.quantity;
		}


		// On success, the object id the server assigned to this record is kept in
		// AccountingObjectId, and GameManager.Save is called right after.
		obj.SaveAsync ((NCMBException e) => {
			//エラーの場合
			if (e != null) {
				isConnectError = true;

				// 失敗時の処理
			} else {
				//・PurchaseData_Googleのアカウントオブジェクト保存

				// 成功時の処理
				Singleton<GameManager>.Instance.NiftyCloudData.AccountingObjectId = obj.ObjectId;
				Singleton<GameManager>.Instance.Save();

			}

			//通信終了
			AddSyncConnectingCount(-1);
		});
	}

	//ランキング
	public void GetExpRanking()
	{
		//ネットワークチェック
		if ( !IsReachableNetwork() )
		{
			isConnectError = true;
			return;
		}
		// Reads ProfileData rows sorted by Exp, highest first.
		NCMBQuery<NCMBObject> rankingquery = new NCMBQuery<NCMBObject> ("ProfileData");
		// The limit of 25 matches the num < 25 guard in the callback, which keeps writes inside
		// SelectProfile slots 0 to 24.
		rankingquery.Limit = 25;
		rankingquery.OrderByDescending ("Exp");
		//通信中+1
		AddSyncConnectingCount();

		// The count is reset before the error check. A failed request therefore reports zero
		// entries while the old SelectProfile contents stay in place.
		rankingquery.FindAsync ((List<NCMBObject> objList, NCMBException e0) => {
			
			//リスト空にする
			Singleton<GameManager>.Instance.RankingCount = 0;

			if (e0 != null) {
				isConnectError = true;
				OpenErrorWindow(15);

			} else {

				isConnectError = false;

				//順位
				int num = 0;

				foreach (NCMBObject obj in objList) {
					// currentDay selects which of the seven WeeklySort columns is read. For
					// example, EventCourseDay 16 gives 16 % 7 = 2, and the "D2" format pads it to
					// the key "WeeklySort02".
					int currentDay = EventCourseDay % 7;

					//ランキング人数制限
					if( num < 25 ){

						//ユーザー名
						if( obj. ContainsKey("PlayerName"))
							Singleton<GameManager>.Instance.SelectProfile[num].mName = System.Convert.ToString(obj["PlayerName"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mName = null;

						//ランク
						if( obj. ContainsKey("Rank"))
							Singleton<GameManager>.Instance.SelectProfile[num].mRank = System.Convert.ToInt32(obj["Rank"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mRank = -1;

						//顔ID
						if(	obj. ContainsKey ("AvatarID"))
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarID = System.Convert.ToInt32 (obj ["AvatarID"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarID = 0;

						//服ID
						if( obj.ContainsKey ("AvatarClothesID"))
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarClothes = System.Convert.ToInt32 (obj ["AvatarClothesID"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarClothes = 0;

						// Uses the same packed fish format as GetOwnProfileDataOverWrite, but
						// fills this leaderboard entry instead of the local player.
						if (obj.ContainsKey ("FishDataLMB")) {
							long _fishInformation = System.Convert.ToInt64 (obj ["FishDataLMB"]); 
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmaxWeight = (float)(_fishInformation % MatchRankingRoundOffset) * 0.01f;
							long _size = _fishInformation / MatchRankingRoundOffset;
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmonsterNum = (int)_size;
						} else {
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmaxWeight = -1.0f;
							Singleton<GameManager>.Instance.SelectProfile[num].mLMBmonsterNum = -1;
						}

						//王国 魚の最大サイズ 魚のサイズ
						if (obj.ContainsKey ("FishDataSMB")) {
							long _fishInformation = System.Convert.ToInt64 (obj ["FishDataSMB"]); 
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmaxWeight = (float)(_fishInformation % MatchRankingRoundOffset) * 0.01f;
							long _size = _fishInformation / MatchRankingRoundOffset;
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmonsterNum = (int)_size;
						} else {
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmaxWeight = -1.0f;
							Singleton<GameManager>.Instance.SelectProfile[num].mSMBmonsterNum = -1;
						}

						//ミッション
						if( obj.ContainsKey ("MissionClearStarNum")){
							// The value is packed in base 1000. For example, 12034 gives 34 stars
							// (the remainder) and 12 clears (the quotient).
							int _clearStarNum = System.Convert.ToInt32(obj["MissionClearStarNum"]);
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionStarNum = _clearStarNum % 1000;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionClearNum = _clearStarNum / 1000;
						}else{
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionStarNum = -1;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionClearNum = -1;
						}
							
						//チャンピオン
						if( obj.ContainsKey ("TournamentRank") && obj["TournamentRank"] is ArrayList){
							// Unlike the local profile, each entry keeps the raw per-tournament
							// counts for the first 10 tournaments without splitting them;
							// positions past the list end get -1.
							ArrayList _rankList = (ArrayList)obj["TournamentRank"];
							for (int i = 0; i < 10; i++) {
								if (i < _rankList.Count)
									Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[i] = System.Convert.ToInt32( _rankList[i] );
								else
									Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[i] = -1;
							}
						}else{
							for (int i = 0; i < 10; i++) {
								Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[i] = -1;
							}
						}

						// The row's objectId is copied into the entry as its profile id.
						if (obj.ObjectId != string.Empty) {
							Singleton<GameManager>.Instance.SelectProfile [num].mProfileId = obj.ObjectId;
						} else {
							Singleton<GameManager>.Instance.SelectProfile [num].mProfileId = string.Empty;
						}

						//チャンピオン トロフィー数
						if( obj.ContainsKey ("OnlineAchievement"))
							Singleton<GameManager>.Instance.SelectProfile[num].mTournamentAllTrophyNum = System.Convert.ToInt32(obj["OnlineAchievement"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mTournamentAllTrophyNum = -1;


						//レベル
						if( obj.ContainsKey ("Lv"))
							Singleton<GameManager>.Instance.SelectProfile[num].mLv = System.Convert.ToInt32(obj["Lv"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mLv = 1;

						//経験値
						if( obj.ContainsKey ("Exp"))
							Singleton<GameManager>.Instance.SelectProfile[num].mExp = System.Convert.ToInt32(obj["Exp"]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mExp = 0;


						//週間経験値
						if( obj.ContainsKey("WeeklySort" + currentDay.ToString("D2")))
							Singleton<GameManager>.Instance.SelectProfile[num].mWeeklyExp = System.Convert.ToInt32(obj[ "WeeklySort" + currentDay.ToString("D2")]);
						else
							Singleton<GameManager>.Instance.SelectProfile[num].mWeeklyExp = 0;

						//数カウント	
						num++;
						// RankingCount is updated after each filled entry, so it equals the number
						// of slots written so far.
						Singleton<GameManager>.Instance.RankingCount = num;
					}
				}
			}

			//通信終了
			AddSyncConnectingCount(-1);
		}
		);
	}


	//自分の順位
	public void GetExpOwnRank()
	{
		//ネットワークチェック
		if ( !IsReachableNetwork() )
		{
			isConnectError = true;
			return;
		}

		// The player's all-time Exp is compared against the same column on the server.
		long _exp = Singleton<GameManager>.Instance.PlayerEXP;

		//ランキングデータ検索
		NCMBQuery<NCMBObject> ownrankingquery = new NCMBQuery<NCMBObject> ("ProfileData");
		ownrankingquery.Limit = 1;
		ownrankingquery.OrderByDescending ("Exp");
		// Counts only profiles with strictly greater Exp, so players tied with this one share its
		// rank. For example, 3 higher profiles gives rank 4.
		ownrankingquery.WhereGreaterThan ("Exp", _exp);

		//通信中+1
		AddSyncConnectingCount();

		ownrankingquery.CountAsync ((int count, NCMBException e) => {
			if (e != null) {
				// On error the rank becomes -1, and isConnectError is not changed here.
				Singleton<GameManager>.Instance.EventPlayerRank = -1;
				
		    	//エラーの場合
			} else {
				// 成功時の処理
				Singleton<GameManager>.Instance.EventPlayerRank = count + 1;
			}
			//通信終了
			AddSyncConnectingCount(-1);
		});
	}
	//-------
	/// 週間
	/// ----


	//ランキング
	public void GetExpRankingWeekly()
	{
		//ネットワークチェック
		if ( !IsReachableNetwork() )
		{
			isConnectError = true;
			return;
		}

		// EventCourseDay splits into a day within the week (the remainder) and a week number (the
		// quotient).
		int currentDay = EventCourseDay % 7;

		// The strict bounds keep only values in the current week's band. For example,
		// EventCourseDay 16 is week 2, day 2, so only WeeklySort02 values above 2*offsetWeeklyExp
		// and below 3*offsetWeeklyExp match.
		long min = ( EventCourseDay / 7 ) * Bass3Define.offsetWeeklyExp;
		long max = ( EventCourseDay / 7 + 1 ) * Bass3Define.offsetWeeklyExp;

		NCMBQuery<NCMBObject> rankingquery = new NCMBQuery<NCMBObject> ("ProfileData");
		// The column being sorted and the column being filtered are the same, so the top entries
		// of this week's band come first.
		rankingquery.OrderByDescending ("WeeklySort" + currentDay.ToString("D2"));
		rankingquery.WhereGreaterThan ("WeeklySort" + currentDay.ToString("D2"), min);
		rankingquery.WhereLessThan ("WeeklySort" + currentDay.ToString("D2"), max);
		rankingquery.Limit = 25;

		//通信中+1
		AddSyncConnectingCount();

		// This is the same reset-before-error-check as in the all-time list, applied to
		// WeeklyRankingCount.
		rankingquery.FindAsync ((List<NCMBObject> objList, NCMBException e0) => {
			
			//リスト空にする
			Singleton<GameManager>.Instance.WeeklyRankingCount = 0;

			if (e0 != null) {
				isConnectError = true;
				// Both leaderboard requests open the same error window number when they fail.
				OpenErrorWindow(15);

			} else {

				isConnectError = false;

				//順位
				int num = 0;

				foreach (NCMBObject obj in objList) {
					
					// Recomputed from EventCourseDay for each row. It equals currentDay unless
					// EventCourseDay changes between the request and the callback.
					int currentDay2 = EventCourseDay % 7;

					//ランキング人数制限
					if( num < 25 ){

						//ユーザー名
						if( obj. ContainsKey("PlayerName"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mName = System.Convert.ToString(obj["PlayerName"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mName = null;

						//ランク
						if( obj. ContainsKey("Rank"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mRank = System.Convert.ToInt32(obj["Rank"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mRank = -1;

						//顔ID
						if(	obj. ContainsKey ("AvatarID"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarID = System.Convert.ToInt32 (obj ["AvatarID"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarID = 0;

						//服ID
						if( obj.ContainsKey ("AvatarClothesID"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarClothes = System.Convert.ToInt32 (obj ["AvatarClothesID"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarClothes = 0;

						// Uses the same packed weight-and-size format as the all-time leaderboard.
						if (obj.ContainsKey ("FishDataLMB")) {
							long _fishInformation = System.Convert.ToInt64 (obj ["FishDataLMB"]); 
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmaxWeight = (float)(_fishInformation % MatchRankingRoundOffset) * 0.01f;
							long _size = _fishInformation / MatchRankingRoundOffset;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmonsterNum = (int)_size;
						} else {
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmaxWeight = -1.0f;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmonsterNum = -1;
						}

						//王国 魚の最大サイズ 魚のサイズ
						if (obj.ContainsKey ("FishDataSMB")) {
							long _fishInformation = System.Convert.ToInt64 (obj ["FishDataSMB"]); 
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmaxWeight = (float)(_fishInformation % MatchRankingRoundOffset) * 0.01f;
							long _size = _fishInformation / MatchRankingRoundOffset;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmonsterNum = (int)_size;
						} else {
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmaxWeight = -1.0f;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmonsterNum = -1;
						}

						//ミッション
						if( obj.ContainsKey ("MissionClearStarNum")){
							// Same base-1000 split as the all-time list: the remainder is stars
							// and the quotient is clears.
							int _clearStarNum = System.Convert.ToInt32(obj["MissionClearStarNum"]);
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionStarNum = _clearStarNum % 1000;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionClearNum = _clearStarNum / 1000;
						}else{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionStarNum = -1;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionClearNum = -1;
						}
							
						//チャンピオン
						if( obj.ContainsKey ("TournamentRank") && obj["TournamentRank"] is ArrayList){
							// Same raw 10-tournament copy as the all-time list; positions past the
							// list end get -1.
							ArrayList _rankList = (ArrayList)obj["TournamentRank"];
							for (int i = 0; i < 10; i++) {
								if (i < _rankList.Count)
									Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentTrophyNum[i] = System.Convert.ToInt32( _rankList[i] );
								else
									Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentTrophyNum[i] = -1;
							}
						}else{
							for (int i = 0; i < 10; i++) {
								Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentTrophyNum[i] = -1;
							}
						}

						// The row's objectId is copied into the weekly entry as its profile id.
						if (obj.ObjectId != string.Empty) {
							Singleton<GameManager>.Instance.SelectProfileWeekly [num].mProfileId = obj.ObjectId;
						} else {
							Singleton<GameManager>.Instance.SelectProfileWeekly [num].mProfileId = string.Empty;
						}

						//チャンピオン トロフィー数
						if( obj.ContainsKey ("OnlineAchievement"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentAllTrophyNum = System.Convert.ToInt32(obj["OnlineAchievement"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentAllTrophyNum = -1;


						//レベル
						if( obj.ContainsKey ("Lv"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLv = System.Convert.ToInt32(obj["Lv"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLv = 1;

						//経験値
						if( obj.ContainsKey ("Exp"))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mExp = System.Convert.ToInt32(obj["Exp"]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mExp = 0;


						//週間経験値
						if( obj.ContainsKey("WeeklySort" + currentDay2.ToString("D2")))
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mWeeklyExp = System.Convert.ToInt32(obj[ "WeeklySort" + currentDay2.ToString("D2")]);
						else
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mWeeklyExp = 0;

						//数カウント	
						num++;
						// WeeklyRankingCount tracks the number of weekly slots filled so far.
						Singleton<GameManager>.Instance.WeeklyRankingCount = num;
					}
				}
			}

			//通信終了
			AddSyncConnectingCount(-1);
		}
		);
	}


	//自分の順位
	public void GetExpOwnRankWeekly()
	{
		//ネットワークチェック
		if ( !IsReachableNetwork() )
		{
			isConnectError = true;
			return;
		}

		int currentDay = EventCourseDay % 7;
		// This is the local player's value for today's WeeklySort column, compared below against
		// the same column on the server.
		long myExp = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp (currentDay);

		// Only the upper bound of the current week is applied here.
		long max = ( EventCourseDay / 7 + 1 ) * Bass3Define.offsetWeeklyExp;

		//ランキングデータ検索
		NCMBQuery<NCMBObject> ownrankingquery = new NCMBQuery<NCMBObject> ("ProfileData");
		ownrankingquery.Limit = 1;

		ownrankingquery.OrderByDescending ("WeeklySort" + currentDay.ToString("D2"));
		// Counts entries that are strictly above the player's value and below the week's upper
		// bound, so ties share a rank.
		ownrankingquery.WhereGreaterThan ("WeeklySort" + currentDay.ToString("D2"), myExp);
		ownrankingquery.WhereLessThan ("WeeklySort" + currentDay.ToString("D2"), max);

		//通信中+1
		AddSyncConnectingCount();

		// The rank is stored as count + 1, or -1 on error, in WeeklyPlayerRank; isConnectError is
		// not changed here.
		ownrankingquery.CountAsync ((int count, NCMBException e) => {
			if (e != null) {
				Singleton<GameManager>.Instance.WeeklyPlayerRank = -1;
				
				//エラーの場合
			} else {
				// 成功時の処理
				Singleton<GameManager>.Instance.WeeklyPlayerRank = count + 1;
			}
			//通信終了
			AddSyncConnectingCount(-1);
		});
	}

}
