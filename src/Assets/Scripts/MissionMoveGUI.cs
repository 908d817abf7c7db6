/*
 * Drives an on-screen ranking panel for VS missions and tournaments: m_MissionMove holds one row
 * per participant (the player at index 0, NPC n at n+1), and the ranking arrays map each slot to a
 * participant. Start lays out the rows, names, avatars and the score group for the current
 * condition. Update polls GameManager's current and previous rankings, queues any changes, and
 * when idle plans which rows rise or fall. The move then runs as a chain of FallBouncingAnimation
 * steps ending in RankUpEndMove. UpdateScore rewrites every row's score text each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Derives from Singleton, so like the managers it reads it is reached through
/// Singleton&lt;MissionMoveGUI&gt;.Instance.
/// </summary>
public class MissionMoveGUI : Singleton<MissionMoveGUI>
{
	/// <summary>
	/// One row object per participant, indexed by participant number; each needs AutoScalePosition
	/// and FallBouncingAnimation components and a Canvas child holding the name and score groups.
	/// </summary>
	[SerializeField]
	private GameObject[] m_MissionMove;
	/// <summary>
	/// Score text holders indexed like m_MissionMove; each entry is read through its Text
	/// component. The weight, length and rank arrays below use the same participant indexing.
	/// </summary>
	[SerializeField]
	private GameObject[] m_MissionDisplayFishNum;
	[SerializeField]
	private GameObject[] m_MissionDisplayWeight;
	/// <summary>
	/// Unit labels that Start sets to the English or Japanese weight unit, depending on
	/// CheckLanguage.
	/// </summary>
	[SerializeField]
	private Text[] m_MissionDisplayWeightUnit;
	[SerializeField]
	private GameObject[] m_MissionDisplayLength;
	[SerializeField]
	private GameObject[] m_MissionDisplayRank;
	[SerializeField]
	private Text[] m_MissionDisplayLengthUnit;
	
	/// <summary>
	/// Resting x of a row; every row sits here except the main climber while it is offset.
	/// </summary>
	const float mPosX = 0f;
	/// <summary>
	/// Sideways offset the climbing row slides out to before changing slot, multiplied by the row's
	/// AutoScalePosition x scale.
	/// </summary>
	const float mMoveRight = 50f;
	/// <summary>
	/// Duration given to every step of one rank animation; it is picked in RankUpStartMoveRight.
	/// </summary>
	float mMoveTime;
	/// <summary>
	/// Step duration used when the climbing row is an NPC; a climbing player row uses zero.
	/// </summary>
	const float mMoveRightTime = 0.5f;
	/// <summary>
	/// Participant whose row plays the slide-out, climb and slide-back sequence; -1 until a
	/// planning pass finds a climber.
	/// </summary>
	private int mRankUpIndex;
	/// <summary>
	/// Slot the climber ends in, re-read from the live ranking before each step.
	/// </summary>
	private int mRankUpIndexMovePoint;
	/// <summary>
	/// Slot the climber held before the change; its slide-out happens at this slot's height.
	/// </summary>
	private int mRankUpNowPoint;
	/// <summary>
	/// A second climber found in the same change, moved straight to its slot without the sideways
	/// offset; -1 when there is none.
	/// </summary>
	private int mRankUpMiddleIndex;
	private int mRankUpMiddleIndexMovePoint;
	private int mRankMiddleUpNowPoint;
	/// <summary>
	/// True from planning until RankUpEndMove or an early exit, so Update does not start a second
	/// animation over a running one.
	/// </summary>
	private bool mIsAnimetion = false;
	/// <summary>
	/// Marks that the main climber was already taken during one planning pass; it is reset right
	/// after the pass.
	/// </summary>
	private bool mIsRankUp = false;
	/// <summary>
	/// Set when a ranking difference has been seen but not yet animated and acknowledged; while it
	/// is set, further differences are queued instead of replacing the snapshot.
	/// </summary>
	private bool mRankChangeFlag = false;
	/// <summary>
	/// Local y of slots 0, 1 and 2, spaced 61 apart like the row spacing in Start, and scaled per
	/// row by AutoScalePosition.
	/// </summary>
	private readonly float[] mPosY = { 0f,-61f,-122f };
	/// <summary>
	/// Up to three participants that fell in the current change, paired with the slot each drops
	/// to; -1 marks a free entry, and RankUpEndMove clears them all.
	/// </summary>
	private int[] mRankDownIndex = { -1,-1,-1};
	private int[] mRankDownIndexMovePoint = { -1, -1, -1 };
	[SerializeField]
	private int[] mMissionRankingNow = { -1, -1, -1 }; 
	[SerializeField]
	private int[] mTempMissionRankingNow = { -1, -1, -1 };
	[SerializeField]
	private int[] mMissionRankingOld = { -1, -1, -1 };
	[SerializeField]
	private int[] mCulMissionRanking = { -1, -1, -1 };
	[SerializeField]
	private int[] mCulMissionRankingOld = { -1, -1, -1 };
	
	/// <summary>
	/// Replay indices of the two tournament opponents shown in rows 1 and 2.
	/// </summary>
	int mNpcAId = -1;
	int mNpcBId = -1;
	
	/// <summary>
	/// Three queued ranking rows for changes that arrive while an animation is pending. Entries of
	/// -1 are empty, and mNextRankIndex picks the row that RankUpEndMove applies.
	/// </summary>
	private int[][] mNextRank;
	private int mNextRankIndex;
	
	#region MonoBehaviour methods
	/// <summary>
	/// Does anything only in mission or tournament status. It resets the animation state and the
	/// queue, then builds each row for VS missions and tournaments; any other mission type clears
	/// mIsUpdate, so Update only refreshes scores.
	/// </summary>
	void Start()
	{
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
			Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
		{
			mRankUpIndex = -1;
			mIsAnimetion = false;
			mUpdateRankingFlag = false;
			
			mNextRank = new int[3][];
			for( int i =0; i < 3; i++ ) 
			{
				mNextRank[i] = new int[3];
				for( int j = 0; j < 3; j++ )
				{
					mNextRank[i][j] = -1;
				}
			}
			mNextRankIndex = -1;
			
			mRankChangeFlag = false;
			
			// Enabled here by default, and reset below when the mission is not a VS type.
			mIsUpdate = true;
			MissionInfoTbl.MissionInfo missionInformation = Singleton<GameManager>.Instance.GetMissionInformation;
			NPCInfoTbl npcInfoTbl =  Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl( (int)Singleton<GameManager>.Instance.getCourseType() );
			if( missionInformation.missionType == GameManager.MissionType.VS_Mission || 
				Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
			{
				GameObject tempObj, tempObj2;
				float posY = 0;
				float posX = 0;
				int roopCount = 0;
				
				if( missionInformation.missionType == GameManager.MissionType.VS_Mission && 
					Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
				{
					// Player row plus one row per NPC in the mission data; for example, two NPCs
					// give three rows.
					roopCount = missionInformation.npcDataNum.Length + 1;
				}
				else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
				{
					// Tournament rows are the player plus NpcMaxNum opponents.
					roopCount = Bass3Define.NpcMaxNum + 1;
				}
				
				for( int i = 0; i < roopCount; i++ )
				{
					m_MissionMove[i].SetActive(true);
					Vector2 scale = m_MissionMove[i].GetComponent<AutoScalePosition>().Scale;
					Vector3 pos = m_MissionMove[i].transform.position;
					// Stacks the rows 61 units apart: row i takes its own y minus i*61, multiplied
					// by the row's y scale, so before scaling row 2 sits 122 units below row 0.
					m_MissionMove[i].transform.SetLocalPositionY((pos.y - (i * 61f)) * scale.y );
					if( i != 0 )
					{
						tempObj = m_MissionMove[i].transform.Find("Canvas").gameObject;
						tempObj2 = tempObj.transform.Find("missionRankerName").gameObject;
						if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
						{
							// Tournament opponents come from the replay data: row 1 uses NpcAId
							// and row 2 uses NpcBId.
							if( i == 1)
							{
								mNpcAId = Singleton<GameManager>.Instance.NpcAId;
								tempObj2.GetComponent<Text>().text = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayerName;
								
								// An empty name is only logged; the row keeps whatever text was
								// assigned.
								if( Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayerName == null ||
									Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayerName == string.Empty )
								{
									Singleton<DebugManager>.Instance.DebugLog("TournamentNPCError mNpcAId");
								}
								
								int npcFaceNumber = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].AvatarFace;
								// Sprite names pad the avatar number to three digits, so face 7
								// selects icon_character007.
								mFaceTexture[i].SetSprite("icon_character" + npcFaceNumber.ToString("D3"));
								int npcClothesNumber = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].AvatarBody;
								mClothesTexture[i].SetSprite("icon_character_body" + npcClothesNumber.ToString("D3"));
							}
							else if( i == 2 )
							{
								mNpcBId = Singleton<GameManager>.Instance.NpcBId;
								tempObj2.GetComponent<Text>().text = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayerName;
								
								if( Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayerName == null ||
									Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayerName == string.Empty )
								{
									Singleton<DebugManager>.Instance.DebugLog("TournamentNPCError mNpcBId");
								}
								
								int npcFaceNumber = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].AvatarFace;
								mFaceTexture[i].SetSprite("icon_character" + npcFaceNumber.ToString("D3"));
								int npcClothesNumber = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].AvatarBody;
								mClothesTexture[i].SetSprite("icon_character_body" + npcClothesNumber.ToString("D3"));
							}
						}
						else
						{
							// Mission NPC row i looks up its NPC through npcDataNum[i-1], because
							// row 0 is the player. The name is handed to AutoTextSetter as a text
							// file name rather than as literal text.
							tempObj2.GetComponent<AutoTextSetter>().setTextFileName( npcInfoTbl.getFishInfo( missionInformation.npcDataNum[i-1].npcActorNum ).NpcNamePass, 0 );
							int npcFaceNumber = npcInfoTbl.getFishInfo(missionInformation.npcDataNum[i-1].npcActorNum).npcFaceNumber;
							mFaceTexture[i].SetSprite("icon_character" + npcFaceNumber.ToString("D3"));
							int npcClothesNumber = npcInfoTbl.getFishInfo(missionInformation.npcDataNum[i-1].npcActorNum).npcClothesNumber;
							mClothesTexture[i].SetSprite("icon_character_body" + npcClothesNumber.ToString("D3"));
						}
					}
					else
					{
						tempObj = m_MissionMove[i].transform.Find("Canvas").gameObject;
						tempObj2 = tempObj.transform.Find("missionRankerName").gameObject;
						// Row 0 is always the player, shown with the equipped face and clothes.
						tempObj2.GetComponent<Text>().text = Singleton<GameManager>.Instance.PlayerData.Name;
						int faceNum = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
						mFaceTexture[i].SetSprite("icon_character" + faceNum.ToString("D3"));
						int clothesNum = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
						mClothesTexture[i].SetSprite("icon_character_body" + clothesNum.ToString("D3"));
					}
					
					// Only the score group that matches the win condition is shown.
					if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
					{
						switch( missionInformation.conditionType ) 
						{
						case GameManager.ConditionType.VS_FishNum:
						case GameManager.ConditionType.VS_SpeedFishingNum:
							tempObj2 = tempObj.transform.Find("FishNum").gameObject;
							tempObj2.SetActive(true);
							// Row 0 is the layout reference: the first child's world y goes into
							// posY and the second child's into posX. Later rows then set the local
							// y of their matching children to those values.
							if( i == 0 )
							{
								posY = tempObj2.transform.Find("missionRankerFish").gameObject.transform.position.y;
								posX = tempObj2.transform.Find("missionRankerFishX").gameObject.transform.position.y;
							}
							else
							{
								tempObj2.transform.Find("missionRankerFish").gameObject.transform.SetLocalPositionY(posY);
								tempObj2.transform.Find("missionRankerFishX").gameObject.transform.SetLocalPositionY(posX);
								// The count text follows the height of the multiplier mark.
								tempObj2.transform.Find("missionRankerFishNum").gameObject.transform.SetLocalPositionY(posX);
							}
							break;
						case GameManager.ConditionType.VS_MaxWeight:
						case GameManager.ConditionType.VS_SpeedFishingWeight:
							tempObj2 = tempObj.transform.Find("Weight").gameObject;
							tempObj2.SetActive(true);
							if( i == 0 )
							{
								posY = tempObj2.transform.Find("missionRankerWeight").gameObject.transform.position.y;
								posX = tempObj2.transform.Find("missionRankerWeightUnit").gameObject.transform.position.y;
							}
							else
							{
								tempObj2.transform.Find("missionRankerWeight").gameObject.transform.SetLocalPositionY(posY);
								tempObj2.transform.Find("missionRankerWeightUnit").gameObject.transform.SetLocalPositionY(posX);
							}
							// CheckLanguage true selects the English unit label; UpdateScore
							// converts the values to match.
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_en;
							}
							else
							{
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_jp;
							}
							break;
						case GameManager.ConditionType.VS_MaxLength:
						case GameManager.ConditionType.VS_SpeedFishingLength:
							tempObj2 = tempObj.transform.Find("Length").gameObject;
							tempObj2.SetActive(true);
							if( i == 0 )
							{
								posY = tempObj2.transform.Find("missionRankerLength").gameObject.transform.position.y;
								posX = tempObj2.transform.Find("missionRankerLengthUnit").gameObject.transform.position.y;
							}
							else
							{
								tempObj2.transform.Find("missionRankerLength").gameObject.transform.SetLocalPositionY(posY);
								tempObj2.transform.Find("missionRankerLengthUnit").gameObject.transform.SetLocalPositionY(posX);
							}
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_en;
							}
							else
							{
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_jp;
							}
							break;
						}
					}
					else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
					{
						// Tournament conditions map onto the same three score groups as the
						// mission conditions.
						switch( Singleton<GameManager>.Instance.GetTournamentData.condition )
						{
						case GameManager.TournamentConditionType.TotalWeight:
							tempObj2 = tempObj.transform.Find("Weight").gameObject;
							tempObj2.SetActive(true);
							if( i == 0 )
							{
								posY = tempObj2.transform.Find("missionRankerWeight").gameObject.transform.position.y;
								posX = tempObj2.transform.Find("missionRankerWeightUnit").gameObject.transform.position.y;
							}
							else
							{
								tempObj2.transform.Find("missionRankerWeight").gameObject.transform.SetLocalPositionY(posY);
								tempObj2.transform.Find("missionRankerWeightUnit").gameObject.transform.SetLocalPositionY(posX);
							}
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_en;
							}
							else
							{
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_jp;
							}
							break;
						case GameManager.TournamentConditionType.FishNum:
							tempObj2 = tempObj.transform.Find("FishNum").gameObject;
							tempObj2.SetActive(true);
							if( i == 0 )
							{
								posY = tempObj2.transform.Find("missionRankerFish").gameObject.transform.position.y;
								posX = tempObj2.transform.Find("missionRankerFishX").gameObject.transform.position.y;
							}
							else
							{
								tempObj2.transform.Find("missionRankerFish").gameObject.transform.SetLocalPositionY(posY);
								tempObj2.transform.Find("missionRankerFishX").gameObject.transform.SetLocalPositionY(posX);
								tempObj2.transform.Find("missionRankerFishNum").gameObject.transform.SetLocalPositionY(posX);
							}
							break;
						case GameManager.TournamentConditionType.MaxLength:
							tempObj2 = tempObj.transform.Find("Length").gameObject;
							tempObj2.SetActive(true);
							if( i == 0 )
							{
								posY = tempObj2.transform.Find("missionRankerLength").gameObject.transform.position.y;
								posX = tempObj2.transform.Find("missionRankerLengthUnit").gameObject.transform.position.y;
							}
							else
							{
								tempObj2.transform.Find("missionRankerLength").gameObject.transform.SetLocalPositionY(posY);
								tempObj2.transform.Find("missionRankerLengthUnit").gameObject.transform.SetLocalPositionY(posX);
							}
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_en;
							}
							else
							{
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_jp;
							}
							break;
						}
					}
				}
			}
			else
			{
				// Non-VS missions have no ranking to animate.
				mIsUpdate = false;
			}
		}
	}
	#endregion
	#region 得点更新フラグ
	/// <summary>
	/// Enables Update's ranking polling; Start sets it only for VS missions and tournaments.
	/// </summary>
	private bool mIsUpdate = false;
	#endregion
	#region MonoBehaviour methods    
	/// <summary>
	/// Every frame, when ranking polling is on, copies the live and previous rankings, records any
	/// change, and if nothing is animating plans and launches the rank animation. The score text is
	/// refreshed in all cases.
	/// </summary>
	void Update()
	{
		#region マルチプレイモード
		if(mIsUpdate)
		{
			// CopyTo copies the values into local arrays of length three, so GameManager's arrays
			// must hold no more than three entries or CopyTo throws.
			Singleton<GameManager>.Instance.getRanking().CopyTo(mMissionRankingNow, 0);
			Singleton<GameManager>.Instance.getRankingOld().CopyTo(mMissionRankingOld, 0);
			
			for( int i = 0; i < 3; i++ )
			{
				// Slot-by-slot comparison; any mismatch means GameManager moved someone since the
				// last acknowledged ranking.
				if( mMissionRankingNow[i] != mMissionRankingOld[i] )
				{
					// On the first change, the new and old orders are snapshotted for planning and
					// scanning stops for this frame.
					if( !mRankChangeFlag )
					{
						mRankChangeFlag = true;
						for( int j = 0; j < 3; j++ )
						{
							mTempMissionRankingNow[j] = mMissionRankingNow[j];
							mCulMissionRanking[j] = mMissionRankingNow[j];
							mCulMissionRankingOld[j] = mMissionRankingOld[j];
						}
						break;
					}
					else
					{
						// A change arrived while another is pending. The code looks for the first
						// queue row j whose entry k differs from the live ranking at a slot where
						// the live ranking also differs from the last recorded one; setting j to 3
						// ends the outer loop too. Example: recorded {1,0,2}, live {1,2,0} and an
						// empty queue select row 0.
						bool findFlag = false;
						for( int j = 0; j < 3; j++ )
						{
							for( int k = 0; k < 3; k++ )
							{
								if( mTempMissionRankingNow[k] != mMissionRankingNow[k] )
								{
									if( mNextRank[j][k] != mMissionRankingNow[k] )
									{
										findFlag = true;
										mNextRankIndex = j;
										j = 3;
										break;
									}
								}
							}
						}
						if( findFlag )
						{
							// Only empty entries of the chosen row are filled, so a value already
							// queued is never overwritten. The recorded values also go into
							// mTempMissionRankingNow, so the next comparison treats those slots as
							// recorded.
							for( int j = 0; j < 3; j++ )
							{
								if( mNextRank[mNextRankIndex][j] == -1 )
								{
									mNextRank[mNextRankIndex][j] = mMissionRankingNow[j];
									mTempMissionRankingNow[j] = mMissionRankingNow[j];
								}
							}
						}
					}
				}
			}
			
			// A new animation starts only when none is running here and the NPC fish icon GUI is
			// not animating; otherwise the pending change waits for a later frame.
			if( mRankChangeFlag )
			{
				if( mIsAnimetion == false && 
					Singleton<NpcGetFishIconGUI>.Instance.AnimationFlag == false )
				{
					mIsAnimetion = true;
					
					// Only the middle climber is cleared before planning; mRankUpIndex is
					// overwritten only when a climber is found.
					mRankUpMiddleIndex = -1;
					mRankUpMiddleIndexMovePoint = -1;
					mRankMiddleUpNowPoint = -1;
					
					// For each new slot i, find the participant's old slot j. Example: old {0,1,2}
					// and new {1,0,2} make participant 1 a climber from slot 1 to 0 (j-i = 1) and
					// participant 0 a faller from 0 to 1 (j-i = -1); participant 2 stays and is
					// left out.
					for( int i = 0; i < 3; i++ )
					{
						for( int j = 0; j < 3; j++ )
						{
							if( mCulMissionRanking[i] == mCulMissionRankingOld[j] )
							{
								if( j - i < 0 )
								{
									for( int k = 0; k < 3; k++ )
									{
										// Each faller takes the first free entry, together with
										// the slot it moves to.
										if( mRankDownIndex[k] == -1 )
										{
											mRankDownIndex[k] = mCulMissionRankingOld[j];
											mRankDownIndexMovePoint[k] = i;
											break;
										}
									}
								}
								else if( j - i > 0 )
								{
									// The first climber gets the full slide-out sequence; the
									// break leaves the inner search once that climber is taken.
									if( mIsRankUp == false )
									{
										mRankUpIndex = mCulMissionRankingOld[j];
										mRankUpIndexMovePoint = i;
										mRankUpNowPoint = j;
										mIsRankUp = true;
										break;
									}
									else if( mIsRankUp == true )
									{
										// Any later climber becomes the middle climber, so when
										// there are several, only the last one found is kept.
										mRankUpMiddleIndex = mCulMissionRankingOld[j];
										mRankUpMiddleIndexMovePoint = i;
										mRankMiddleUpNowPoint = j;
									}
								}
							}
						}
					}
					// Cleared so that the next planning pass starts with no main climber chosen.
					if( mIsRankUp == true )
					{
						mIsRankUp = false;
					}
					
					if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
					{
						MissionInfoTbl.MissionInfo missionInformation = Singleton<GameManager>.Instance.GetMissionInformation;
						NPCInfoTbl npcInfoTbl =  Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl( (int)Singleton<GameManager>.Instance.getCourseType() );
						//テクスチャー更新
						for( int i = 0; i < missionInformation.npcDataNum.Length+1; i++ )
						{
							// Rank is the 1-based slot that holds participant i, or 0 if no slot
							// does; with the new order {1,0,2}, participant 0 gets num_b_2.
							int rank = 0;
							for( int j = 0; j < missionInformation.npcDataNum.Length+1; j++ )
							{
								if( i == mCulMissionRanking[j] )
								{
									rank = j+1;
								}
							}
							m_MissionDisplayRank[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + rank);
						}
					}
					else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
					{
						//テクスチャー更新
						for( int i = 0; i < Bass3Define.NpcMaxNum+1; i++ )
						{
							// Same lookup over the NpcMaxNum+1 tournament participants.
							int rank = 0;
							for( int j = 0; j < Bass3Define.NpcMaxNum+1; j++ )
							{
								if( i == mCulMissionRanking[j] )
								{
									rank = j+1;
								}
							}
							m_MissionDisplayRank[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + rank);
						}
					}
					
					// Passes the live ranking, so the climber's destination reflects the newest
					// order, which may be ahead of the planning snapshot.
					RankUpStartMoveRight( mMissionRankingNow );
				}
			}
			else
			{
				// While no change is pending, the NPC fish icon animation is resumed each frame.
				Singleton<NpcGetFishIconGUI>.Instance.ReStartAnimation();
			}
		}
		#endregion
		
		// Scores are refreshed every frame, whether or not ranking polling is on.
		UpdateScore();
		
	}
	#endregion    
	#region Update Score
	/// <summary>
	/// Cleared at the end of each animation, and settable from outside through
	/// SetUpdateRankingFlag.
	/// </summary>
	private bool mUpdateRankingFlag = false;
	private bool mUpdateRankingMiddleFlag = false;
	/// <summary>
	/// Clears the flag first, so the check that follows always passes. Each call therefore marks
	/// the ranking as updating and asks GameManager to recompute it; any resulting change in
	/// getRanking is picked up by Update's comparison.
	/// </summary>
	public void UpdateFlag()
	{
		mUpdateRankingFlag = false;
		
		if( mUpdateRankingFlag == false )
		{
			mUpdateRankingFlag = true;
			Singleton<GameManager>.Instance.UpdateMissionRanking();
		}
	}
	
	
	/// <summary>
	/// Renderers and texts that RenderEnabled toggles together.
	/// </summary>
	[SerializeField]
	private MeshRenderer[] m_HideTexture;
	[SerializeField]
	private Text[] m_HideText;
	/// <summary>
	/// Shows or hides every listed MeshRenderer and Text without deactivating their objects, so the
	/// rows keep their state and positions.
	/// </summary>
	public void RenderEnabled( bool valFlag )
	{
		for( int i = 0; i < m_HideTexture.Length; i++ )
		{
			m_HideTexture[i].enabled = valFlag;
		}
		
		for( int i = 0; i < m_HideText.Length; i++ )
		{
			m_HideText[i].enabled = valFlag;
		}
	}
	
	/// <summary>
	/// Writes each participant's score text for the current condition: row 0 reads PlayerManager,
	/// and row i reads NPCManager with NPC index i-1. Nothing is written until an NPCManager
	/// instance exists.
	/// </summary>
	void UpdateScore()
	{
		if( Singleton<NPCManager>.Instance == null )
		{
			return;
		}
		
		float weight	= 0.0f;
		float length	= 0.0f;
		
		int weightTmp			= 0;
		float displayWeight		= 0.0f;
		int lengthTmp			= 0;
		float displayLength		= 0.0f;
		
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )
		{
			MissionInfoTbl.MissionInfo missionInformation = Singleton<GameManager>.Instance.GetMissionInformation;
			NPCInfoTbl npcInfoTbl =  Singleton<NPCInfoTblManager>.Instance.GetNPCInfoTbl( (int)Singleton<GameManager>.Instance.getCourseType() );
		
			for( int i = 0; i < missionInformation.npcDataNum.Length+1; i++ )
			{
				switch( missionInformation.conditionType ) 
				{
				case GameManager.ConditionType.VS_FishNum:
				case GameManager.ConditionType.VS_SpeedFishingNum:
					// For fish-count conditions, weight is a threshold passed to getFishNum: the
					// Lbs field when CheckLanguage is false, and necessaryFishWeight when it is
					// true.
					if( Singleton<GameManager>.Instance.CheckLanguage() == false )
					{
						weight = missionInformation.necessaryFishWeightLbs;
					}
					else
					{
						weight = missionInformation.necessaryFishWeight;
					}
					
					if( i == 0 )
					{
						// FishType.Any uses the overloads that take no fish type.
						if( missionInformation.targetFishName == FishManager.FishType.Any )
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum( weight ).ToString();
						}
						else
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum( missionInformation.targetFishName, weight ).ToString();
						}
					}
					else
					{
						if( missionInformation.targetFishName == FishManager.FishType.Any )
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i-1, weight ).ToString();
						}
						else
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i-1, missionInformation.targetFishName, weight ).ToString();
						}
					}
					break;
				case GameManager.ConditionType.VS_MaxWeight:
				case GameManager.ConditionType.VS_SpeedFishingWeight:
					if( i == 0 )
					{
						if( missionInformation.targetFishName == FishManager.FishType.Any )
						{
							weight = Singleton<PlayerManager>.Instance.getTotalWeight();
							// CheckLanguage true divides by Bass3Define.OneLbs, matching the unit
							// label chosen in Start.
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							// The value is cut, not rounded, to two decimals before display:
							// 3.4567 becomes (int)345.67 = 345, then 3.45, whereas f2 alone would
							// show 3.46.
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
						else
						{
							weight = Singleton<PlayerManager>.Instance.getTotalWeight( missionInformation.targetFishName );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
					}
					else
					{
						if( missionInformation.targetFishName == FishManager.FishType.Any )
						{
							weight = Singleton<NPCManager>.Instance.getTotalWeight( i-1 );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
						else
						{
							weight = Singleton<NPCManager>.Instance.getTotalWeight( i-1, missionInformation.targetFishName );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
					}
					break;
				case GameManager.ConditionType.VS_MaxLength:
				case GameManager.ConditionType.VS_SpeedFishingLength:
					if( i == 0 )
					{
						if( missionInformation.targetFishName == FishManager.FishType.Any )
						{
							// Length conditions show the longest fish, divided by
							// Bass3Define.OneInch when CheckLanguage is true, then cut to two
							// decimals as for weight.
							length = Singleton<PlayerManager>.Instance.getMaxLength();
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
						else
						{
							length = Singleton<PlayerManager>.Instance.getMaxLength( missionInformation.targetFishName );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
					}
					else
					{
						if( missionInformation.targetFishName == FishManager.FishType.Any )
						{
							length = Singleton<NPCManager>.Instance.getMaxLength( i-1 );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
						else
						{
							length = Singleton<NPCManager>.Instance.getMaxLength( i-1, missionInformation.targetFishName );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
					}
					break;
				}
			}
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
		{
			// Tournament scores cover the player and NpcMaxNum NPCs.
			for( int i = 0; i < Bass3Define.NpcMaxNum+1; i++ )
			{
				switch( Singleton<GameManager>.Instance.GetTournamentData.condition ) 
				{
				case GameManager.TournamentConditionType.TotalWeight:
					if( i == 0 )
					{
						if( Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )
						{
							// Tournament weight uses the Top3 totals from PlayerManager and
							// NPCManager, converted and cut to two decimals like mission weights.
							weight = Singleton<PlayerManager>.Instance.getTournamentTotalWeightTop3();
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
						else
						{
							weight = Singleton<PlayerManager>.Instance.getTournamentTotalWeightTop3( Singleton<GameManager>.Instance.GetTournamentData.target );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
					}
					else
					{
						if( Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )
						{
							weight = Singleton<NPCManager>.Instance.getTournamentTotalWeightTop3( i-1 );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
						else
						{
							weight = Singleton<NPCManager>.Instance.getTournamentTotalWeightTop3( i-1, Singleton<GameManager>.Instance.GetTournamentData.target );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								weight = weight / Bass3Define.OneLbs;
							}
							weightTmp = (int)(weight * 100.0f);
							displayWeight = (float)weightTmp / 100.0f;
							m_MissionDisplayWeight[i].GetComponent<Text>().text = displayWeight.ToString("f2");
						}
					}
					break;
				case GameManager.TournamentConditionType.FishNum:
					if( i == 0 )
					{
						if( Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )
						{
							// Tournament fish counts pass no weight threshold.
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum().ToString();
						}
						else if( Singleton<GameManager>.Instance.GetTournamentData.target != FishManager.FishType.Any )
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum( Singleton<GameManager>.Instance.GetTournamentData.target ).ToString();
						}
						else
						{
							Singleton<DebugManager>.Instance.DebugLog("MissionMoveGUI UpdateScore case GameManager.ConditionType.VS_FishNum if( i == 0 )");
						}
					}
					else
					{
						if( Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i-1 ).ToString();
						}
						else
						{
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i-1, Singleton<GameManager>.Instance.GetTournamentData.target ).ToString();
						}
					}
					break;
				case GameManager.TournamentConditionType.MaxLength:
					if( i == 0 )
					{
						if( Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )
						{
							// Tournament length scoring uses the same getMaxLength calls as
							// missions.
							length = Singleton<PlayerManager>.Instance.getMaxLength();
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
						else
						{
							length = Singleton<PlayerManager>.Instance.getMaxLength( Singleton<GameManager>.Instance.GetTournamentData.target );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
					}
					else
					{
						if( Singleton<GameManager>.Instance.GetTournamentData.target == FishManager.FishType.Any )
						{
							length = Singleton<NPCManager>.Instance.getMaxLength( i-1 );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
						else if( Singleton<GameManager>.Instance.GetTournamentData.target != FishManager.FishType.Any )
						{
							length = Singleton<NPCManager>.Instance.getMaxLength( i-1, Singleton<GameManager>.Instance.GetTournamentData.target );
							if( Singleton<GameManager>.Instance.CheckLanguage() == true)
							{
								length = length / Bass3Define.OneInch;
							}
							lengthTmp = (int)(length * 100.0f);
							displayLength = (float)lengthTmp / 100.0f;
							m_MissionDisplayLength[i].GetComponent<Text>().text = displayLength.ToString("f2");
						}
						else
						{
							Singleton<DebugManager>.Instance.DebugLog("MissionMoveGUI UpdateScore case GameManager.ConditionType.VS_MaxLength");
						}
					}
					break;
				}
			}
		}
	}
	#endregion

	#region ランキング切り替わりアニメーション
	/// <summary>
	/// First step of the animation. It slides the climber's row right by mMoveRight at its old
	/// slot's height, then hands over to RankUpAndRankDownMoveStart. With no climber (mRankUpIndex
	/// below 0), it ends the change at once by clearing the animation flags.
	/// </summary>
	private void RankUpStartMoveRight( int[] missionRankingNow ) 
	{
		// A climbing player row gets zero duration for every step; an NPC climber gets
		// mMoveRightTime, which is 0.5.
		if( mRankUpIndex == 0 )
		{
			mMoveTime = 0.0f;
		}
		else
		{
			mMoveTime = mMoveRightTime;
		}

		int newPoint = 0;
		// Finds the climber's slot in the passed ranking; if the climber is absent, the slot falls
		// back to 0.
		for( int j = 0; j < missionRankingNow.Length; j++ )
		{
			if( missionRankingNow[j] == mRankUpIndex )
			{
				newPoint = j;
				break;
			}
		}
		if( newPoint != mRankUpIndexMovePoint )
		{
			mRankUpIndexMovePoint = newPoint;
		}
		
		if( mRankUpIndex >= 0 )
		{
			Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
			
			// Target x is the right offset, while y stays at the old slot, mPosY[mRankUpNowPoint].
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mMoveRight * scale.x, mPosY[mRankUpNowPoint] * scale.y ) );
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
			// Names the method to run when this move ends. The string must match a method of this
			// class, as every chained step name here does.
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().MethodName = "RankUpAndRankDownMoveStart";
			
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
		}
		else
		{
			mIsAnimetion = false;
			mRankChangeFlag = false;
			mUpdateRankingFlag = false;
		}
	}
	/// <summary>
	/// Second step for the climber, started together with the fallers and the middle climber. It
	/// re-reads GameManager's ranking, so a change during the slide-out still lands the row in its
	/// newest slot. It then moves the row from the right offset at its old slot to the same offset
	/// at the new slot.
	/// </summary>
	public void RankUpEndMoveRight() 
	{
		Singleton<GameManager>.Instance.getRanking().CopyTo(mMissionRankingNow, 0);
		int newPoint = 0;
		for( int i = 0; i < mMissionRankingNow.Length; i++ )
		{
			if( mMissionRankingNow[i] == mRankUpIndex )
			{
				newPoint = i;
				break;
			}
		}
		if( newPoint != mRankUpIndexMovePoint )
		{
			mRankUpIndexMovePoint = newPoint;
		}
		
		Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
		
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetAnimCount(0);
		// The start position is set explicitly, so the move begins exactly at the slide-out
		// target.
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartPosition( new Vector3( mMoveRight * scale.x, mPosY[mRankUpNowPoint] * scale.y, 0.0f ) );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mMoveRight * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y ) );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().MethodName = "RankUpEndMoveUp";
		
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
	}
	/// <summary>
	/// Third step: slides the climber back from the right offset to x = mPosX at its new slot, then
	/// hands over to RankUpEndMove.
	/// </summary>
	private void RankUpEndMoveUp() 
	{
		Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;

		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartPosition( new Vector3( mMoveRight * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y, 0.0f ) );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mPosX * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y ) );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().MethodName = "RankUpEndMove";
		
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
	}
	/// <summary>
	/// Last step. It refreshes the rank numbers from mMissionRankingNow, pins the climber, clears
	/// the fallers, and then either starts the queued ranking or acknowledges the one shown.
	/// </summary>
	private void RankUpEndMove() 
	{
		//テクスチャー更新
		for( int i = 0; i < Bass3Define.NpcMaxNum+1; i++ )
		{
			// Rank sprites use the ranking read at the start of the second step, which can be
			// newer than the planning snapshot.
			int rank = 0;
			for( int j = 0; j < Bass3Define.NpcMaxNum+1; j++ )
			{
				if( i == mMissionRankingNow[j] )
				{
					rank = j+1;
				}
			}
			m_MissionDisplayRank[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + rank);
		}

		Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
		// Pins the row at its resting place, x = mPosX at its new slot.
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartPosition( new Vector2( mPosX * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y ) );

		// Fallers are cleared so that the next planning pass fills entries from the start.
		for( int i = 0; i < 3; i++ )
		{
			mRankDownIndex[i] = -1;
			mRankDownIndexMovePoint[i] = -1;
		}
		
		mRankChangeFlag = false;
		
		// A queued row, if there is one, becomes the next snapshot: its entries become the new
		// order and the previous order becomes the old one. mRankChangeFlag stays set, so the next
		// Update plans another animation. Only non-empty entries are copied, and each is emptied
		// afterwards.
		for( int i = 0; i < 3; i++ )
		{
			if( mNextRankIndex != -1 )
			{
				if( mNextRank[mNextRankIndex][i] != -1 ) 
				{
					mMissionRankingNow[i] = mNextRank[mNextRankIndex][i];
					mTempMissionRankingNow[i] = mNextRank[mNextRankIndex][i];
					mCulMissionRankingOld[i] = mCulMissionRanking[i];
					mCulMissionRanking[i] = mMissionRankingNow[i];
					mNextRank[mNextRankIndex][i] = -1;
					mRankChangeFlag = true;
				}
			}
		}

		// With nothing queued, the shown order is written into the array getRankingOld returns,
		// which Update compares against, so the difference is acknowledged.
		if( !mRankChangeFlag )
		{
			for( int i = 0; i < 3; i++ )
			{
				Singleton<GameManager>.Instance.getRankingOld()[i] = mMissionRankingNow[i];
			}
		}
		
		// Frees the panel for the next animation and resumes the NPC fish icon animation that
		// Update waited on.
		mIsAnimetion = false;
		mUpdateRankingFlag = false;
		
		Singleton<NpcGetFishIconGUI>.Instance.ReStartAnimation();

	}
	/// <summary>
	/// Runs when the slide-out ends. The climber's vertical move, the fallers and the middle
	/// climber all start together with the same mMoveTime.
	/// </summary>
	private void RankUpAndRankDownMoveStart() 
	{
		RankUpEndMoveRight();
		RankDownMove();
		MiddleRankUpMove();
	}
	/// <summary>
	/// Moves the middle climber straight to its new slot at x = mPosX, with no sideways offset.
	/// </summary>
	private void MiddleRankUpMove( ) 
	{
		if( mRankUpMiddleIndex != -1 )
		{
			Vector2 scale = m_MissionMove[mRankUpMiddleIndex].GetComponent<AutoScalePosition>().Scale;
			
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mPosX * scale.x, mPosY[mRankUpMiddleIndexMovePoint] * scale.y ) );
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().MethodName = "MiddleRankUpEndMove";
			
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
		}
	}
	/// <summary>
	/// Pins the middle climber at its final position when its move ends.
	/// </summary>
	private void MiddleRankUpEndMove() 
	{
		if( mRankUpMiddleIndex != -1 )
		{
			Vector2 scale = m_MissionMove[mRankUpMiddleIndex].GetComponent<AutoScalePosition>().Scale;

			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().StartPosition( new Vector2( mPosX * scale.x, mPosY[mRankUpMiddleIndexMovePoint] * scale.y ) );
		}
	}
	/// <summary>
	/// Moves each recorded faller straight to its new slot at x = mPosX.
	/// </summary>
	private void RankDownMove( ) 
	{
		for( int i = 0; i < 3; i++ )
		{
			if( mRankDownIndex[i] != -1 )
			{
				Vector2 scale = m_MissionMove[mRankDownIndex[i]].GetComponent<AutoScalePosition>().Scale;
				
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mPosX * scale.x, mPosY[mRankDownIndexMovePoint[i]] * scale.y ) );
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().MethodName = "RankDownEndMove";
				
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().StartAnimation();
			}
		}
	}
	/// <summary>
	/// Pins each faller still recorded at its final position; entries that RankUpEndMove has
	/// already cleared are skipped.
	/// </summary>
	private void RankDownEndMove() 
	{
		for( int i = 0; i < 3; i++ )
		{
			if( mRankDownIndex[i] != -1 )
			{
				Vector2 scale = m_MissionMove[mRankDownIndex[i]].GetComponent<AutoScalePosition>().Scale;
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().StartPosition( new Vector2( mPosX * scale.x, mPosY[mRankDownIndexMovePoint[i]] * scale.y ) );
			}
		}
	}
	
	/// <summary>
	/// Exposes the running-animation flag; setting it to false from outside lets Update start a new
	/// animation.
	/// </summary>
	public bool IsAnimetion 
	{
		get { return mIsAnimetion; }
		set { mIsAnimetion = value; }
	}
	/// <summary>
	/// Ignored while a ranking change is pending, so outside code cannot change this flag during an
	/// animation.
	/// </summary>
	public void SetUpdateRankingFlag( bool valFlag )
	{
		if( mRankChangeFlag == false )
		{
			mUpdateRankingFlag = valFlag;
		}
	}
	/// <summary>
	/// Skips any animation and lays the rows out to GameManager's current ranking at once. It stops
	/// the rows' tweens, places each ranked participant at its slot with x 0, writes the ranking
	/// back as the previous ranking, and refreshes the rank numbers.
	/// </summary>
	public void SetForcingRanking()
	{
		Singleton<GameManager>.Instance.getRanking().CopyTo(mMissionRankingNow, 0);
		
		for( int i = 0; i < 3; i++ )
		{
			// DestroyImmediate removes each row's iTween component in the same frame, so no tween
			// keeps moving a row after it is placed; only rows 0 to 2 are handled.
			DestroyImmediate( m_MissionMove[i].GetComponent<iTween>() );
		}
		
		for( int i = 0; i < 3; i++ )
		{
			// An empty slot (-1) has no row to place.
			if( mMissionRankingNow[i] != -1 )
			{
				Vector2 scale = m_MissionMove[mMissionRankingNow[i]].GetComponent<AutoScalePosition>().Scale;
				Vector3 localPos = m_MissionMove[mMissionRankingNow[i]].transform.localPosition;
				localPos.y = mPosY[i] * scale.y;
				localPos.x = 0.0f;
				m_MissionMove[mMissionRankingNow[i]].transform.localPosition = localPos;
			}
		}
		
		// Writing the previous ranking makes Update see no difference, so no animation follows the
		// jump.
		for( int i = 0; i < 3; i++ )
		{
			Singleton<GameManager>.Instance.getRankingOld()[i] = mMissionRankingNow[i];
		}

		for( int i = 0; i < Bass3Define.NpcMaxNum+1; i++ )
		{
			int rank = 0;
			for( int j = 0; j < Bass3Define.NpcMaxNum+1; j++ )
			{
				if( i == mMissionRankingNow[j] )
				{
					rank = j+1;
				}
			}
			m_MissionDisplayRank[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + rank);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Face avatar sprites per participant row, set in Start from the player's equipment or from
	/// the NPC data.
	/// </summary>
	[Tooltip("顔アバター変更用")]
	[SerializeField]
	private tk2dSprite[] mFaceTexture;
	/// <summary>
	/// Body avatar sprites, indexed like mFaceTexture.
	/// </summary>
	[Tooltip("服アバター変更用")]
	[SerializeField]
	private tk2dSprite[] mClothesTexture;
};
