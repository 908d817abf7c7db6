/*
 * Builds and refreshes the on-screen goal panel for solo missions, and does nothing unless the
 * game is in mission status and the current mission is of the solo type. Start reads the mission
 * record from GameManager, turns on only the panel that matches its condition type, and fills in
 * the target, unit and fish label or icon. UpdateScore is called from outside and rewrites the
 * progress text for that same condition. Update keeps the remaining-casts counter current every
 * frame, and HideSoloMissionUi toggles the same panels. Each method re-reads the mission record
 * instead of caching it, so it follows whatever GameManager holds at call time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoloMissionGUI : Singleton<SoloMissionGUI>
{

	/// <summary>
	/// Panel and widgets for the fish-count condition; the kind text and the icon are alternatives,
	/// and only one of them is shown.
	/// </summary>
	[SerializeField]
	private GameObject mFishNum;
	
	[SerializeField]
	private Text mFishNumNow;
	
	[SerializeField]
	private Text mFishNumNecessary;
	
	[SerializeField]
	private AutoTextSetter mFishNumKind;
	
	[SerializeField]
	private tk2dSprite mFishNumIcon;

	
	/// <summary>
	/// Panel for the species-count condition, laid out the same way as the fish-count panel.
	/// </summary>
	[SerializeField]
	private GameObject mFishKindNum;
	
	[SerializeField]
	private Text mFishKindNumNow;
	
	[SerializeField]
	private Text mFishKindNumNecessary;
	
	[SerializeField]
	private AutoTextSetter mFishKindNumKind;
	
	[SerializeField]
	private tk2dSprite mFishKindIcon;

	
	/// <summary>
	/// Panel for the total-weight condition; the unit text switches between the English and
	/// Japanese weight units.
	/// </summary>
	[SerializeField]
	private GameObject mTotalWeight;
	
	[SerializeField]
	private Text mTotalWeightNow;
	
	[SerializeField]
	private Text mTotalWeightNecessary;
	
	[SerializeField]
	private AutoTextSetter mTotalWeightFishKind;
	
	[SerializeField]
	private Text mTotalWeightUnit;
	
	[SerializeField]
	private tk2dSprite mTotalWeightFishIcon;
	
	
	/// <summary>
	/// Panel for the condition that combines a required weight with a required fish count, showing
	/// weight, unit and count together.
	/// </summary>
	[SerializeField]
	private GameObject mOverWeight;
	
	[SerializeField]
	private Text mOverWeightNecessary;
	
	[SerializeField]
	private Text mOverWeightFishNumNow;
	
	[SerializeField]
	private Text mOverWeightFishNumNecessary;
	
	[SerializeField]
	private AutoTextSetter mOverWeightFishKind;
	
	[SerializeField]
	private Text mOverWeightUnit;
	
	[SerializeField]
	private tk2dSprite mOverWeightFishIcon;
	
	
	/// <summary>
	/// Remaining-casts panel, activated only when the mission's castingRestriction is above zero.
	/// </summary>
	[SerializeField]
	private GameObject mCastingNum;
	
	[SerializeField]
	private Text mCastingNumResidue;
	
	/// <summary>
	/// Label file prefix; a two-digit fish type number is appended, so fish type 3 gives
	/// common/fish_name_03.
	/// </summary>
	private const string fileName = "common/fish_name_";
	
	private const string fileNameAny = "common/fish_name_any";
	
	private const string fileNameSpecies = "common/fish_name_species";
	
	/// <summary>
	/// Icon sprite prefix, suffixed the same way as the label prefix, so fish type 3 gives
	/// fish_icon_lb_03.
	/// </summary>
	private const string fileFishIconTexture = "fish_icon_lb_";
	
	private const string fileFishIconNoneTexture = "fish_icon_none";

	// Use this for initialization
	void Start ()
	{
		// Panels are only switched on here and never off, so a panel that does not match the
		// condition keeps whatever active state the scene gave it.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			// Progress starts at zero; UpdateScore replaces these texts once catches are counted.
			int fishNum = 0;
			
			float weightNum = 0.0f;
			
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			
			if (missionInfo.missionType == MissionInfoTbl.MissionType.Solo)
			{				
				float necessaryWeight = 0;
				
				switch(missionInfo.conditionType){
				// For Any fish type, the generic text label is shown and the icon is hidden. For a
				// specific type, its icon is shown and the text is hidden, though the text file is
				// still assigned.
				case GameManager.ConditionType.Solo_FishNum:
					mFishNum.SetActive(true);
					
					mFishNumNow.text = fishNum.ToString();
					
					mFishNumNecessary.text = missionInfo.necessaryFishNum.ToString();
					
					if(missionInfo.targetFishName == FishManager.FishType.Any)
					{
						mFishNumKind.setTextFileName(fileNameAny, 0);
						mFishNumKind.gameObject.SetActive(true);
						
						mFishNumIcon.SetSprite(fileFishIconNoneTexture);
						mFishNumIcon.gameObject.SetActive (false);
					}else{
						// ToString("D2") pads the enum value to two digits so it matches the
						// numbered asset names, for example 7 becomes 07.
						mFishNumKind.setTextFileName(fileName + ((int)missionInfo.targetFishName).ToString("D2"), 0);
						mFishNumKind.gameObject.SetActive(false);
						
						mFishNumIcon.SetSprite(fileFishIconTexture + ((int)missionInfo.targetFishName).ToString("D2"));
						mFishNumIcon.gameObject.SetActive (true);
					}
					break;
					
				// For Any, the species goal uses the species label instead of the generic any
				// label.
				case GameManager.ConditionType.Solo_FishNumKide:
					mFishKindNum.SetActive(true);
						
					mFishKindNumNow.text = fishNum.ToString();
							
					mFishKindNumNecessary.text = missionInfo.necessaryFishNum.ToString();
							
					if(missionInfo.targetFishName == FishManager.FishType.Any)
							{
						mFishKindNumKind.setTextFileName(fileNameSpecies, 0);
						mFishKindNumKind.gameObject.SetActive(true);
						
						mFishKindIcon.SetSprite(fileFishIconNoneTexture);
						mFishKindIcon.gameObject.SetActive (false);
					}else{
						mFishKindNumKind.setTextFileName(fileName + ((int)missionInfo.targetFishName).ToString("D2"), 0);
						mFishKindNumKind.gameObject.SetActive(false);						
						
						mFishKindIcon.SetSprite(fileFishIconTexture + ((int)missionInfo.targetFishName).ToString("D2"));
						mFishKindIcon.gameObject.SetActive (true);
					}

					break;
					
				case GameManager.ConditionType.Solo_FishTotalWeigtht:
					
					mTotalWeight.SetActive(true);
					
					mTotalWeightNow.text = weightNum.ToString("f2");
					
					// When CheckLanguage() is true, drawLbs and the English unit replace the gross
					// weight and the Japanese unit.
					necessaryWeight = missionInfo.fishGrossWeight;
					
					if(Singleton<GameManager>.Instance.CheckLanguage())
					{
						necessaryWeight = missionInfo.drawLbs;
						mTotalWeightUnit.text = Bass3Define.WeightUnit_en;
						
					}else{
						necessaryWeight = missionInfo.fishGrossWeight;
						mTotalWeightUnit.text = Bass3Define.WeightUnit_jp;
					}
					
					// The target is shown with two decimals, so 5 appears as 5.00.
					mTotalWeightNecessary.text = necessaryWeight.ToString("f2");
					
					if(missionInfo.targetFishName == FishManager.FishType.Any)
					{
						mTotalWeightFishKind.setTextFileName(fileNameAny, 0);
						mTotalWeightFishKind.gameObject.SetActive(true);
						
						mTotalWeightFishIcon.SetSprite(fileFishIconNoneTexture);
						mTotalWeightFishIcon.gameObject.SetActive (false);
					}else{
						mTotalWeightFishKind.setTextFileName(fileName + ((int)missionInfo.targetFishName).ToString("D2"), 0);
						mTotalWeightFishKind.gameObject.SetActive(false);
						
						mTotalWeightFishIcon.SetSprite(fileFishIconTexture + ((int)missionInfo.targetFishName).ToString("D2"));
						mTotalWeightFishIcon.gameObject.SetActive (true);
					}
					break;
					
				case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
					
					mOverWeight.SetActive(true);
				
					necessaryWeight = missionInfo.necessaryFishWeight;
					
					if(Singleton<GameManager>.Instance.CheckLanguage()){
						necessaryWeight = missionInfo.drawLbs;
						mOverWeightUnit.text = Bass3Define.WeightUnit_en;
					}else{
						necessaryWeight = missionInfo.necessaryFishWeight;
						mOverWeightUnit.text = Bass3Define.WeightUnit_jp;
					}
				
					// Unlike the total-weight panel, this weight uses default formatting, so 5
					// shows as 5 and not 5.00.
					mOverWeightNecessary.text = necessaryWeight.ToString();
					
					mOverWeightFishNumNow.text = fishNum.ToString();
							
					mOverWeightFishNumNecessary.text = missionInfo.necessaryFishNum.ToString();
				
					if(missionInfo.targetFishName == FishManager.FishType.Any)
					{
						mOverWeightFishKind.setTextFileName(fileNameAny, 0);
						mOverWeightFishKind.gameObject.SetActive(true);
						
						mOverWeightFishIcon.SetSprite(fileFishIconNoneTexture);
						mOverWeightFishIcon.gameObject.SetActive (false);
					}else{
						mOverWeightFishKind.setTextFileName(fileName + ((int)missionInfo.targetFishName).ToString("D2"), 0);
						mOverWeightFishKind.gameObject.SetActive(false);
			
						mOverWeightFishIcon.SetSprite(fileFishIconTexture + ((int)missionInfo.targetFishName).ToString("D2"));
						mOverWeightFishIcon.gameObject.SetActive (true);
					}
					break;
				}
				
				// A casting limit of zero or less means no limit, and the casts panel is left as
				// the scene set it.
				if(missionInfo.castingRestriction > 0){
					mCastingNum.SetActive(true);
					
					mCastingNumResidue.text = missionInfo.castingRestriction.ToString();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Recomputes the remaining casts every frame as the limit minus the player's casts so far;
		// a limit of 10 after 3 casts shows 7.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
				
			if (missionInfo.missionType == MissionInfoTbl.MissionType.Solo){
				if(missionInfo.castingRestriction > 0){
					int nowCasting = Singleton<PlayerManager>.Instance.Player.GetCastingNum();
					
					mCastingNumResidue.text = (missionInfo.castingRestriction - nowCasting).ToString();
				}
			}
		}
	}
	
	/// <summary>
	/// Recomputes the progress text for the current condition from PlayerManager tallies. It must
	/// be called from outside whenever the score changes, because Update refreshes only the cast
	/// counter.
	/// </summary>
	public void UpdateScore()
	{
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			
			float weight = 0;
			
			if (missionInfo.missionType == MissionInfoTbl.MissionType.Solo){
				switch(missionInfo.conditionType){
				
				case GameManager.ConditionType.Solo_FishNum:
					
					// The weight threshold passed to getFishNum follows the display language:
					// necessaryFishWeightLbs when CheckLanguage() is true, necessaryFishWeight
					// otherwise.
					if(Singleton<GameManager>.Instance.CheckLanguage()){
						weight = missionInfo.necessaryFishWeightLbs;
					}else{
						weight = missionInfo.necessaryFishWeight;
					}
					
					if(missionInfo.targetFishName == FishManager.FishType.Any)
					{
						mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(weight).ToString();
					}else{
						mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(missionInfo.targetFishName, weight).ToString();
					}
					
					break;
					
				case GameManager.ConditionType.Solo_FishNumKide:
					// The species count takes neither a weight threshold nor a target type.
					mFishKindNumNow.text = Singleton<PlayerManager>.Instance.getFishKindNum().ToString();
					break;
					
				case GameManager.ConditionType.Solo_FishTotalWeigtht:
					if(missionInfo.targetFishName == FishManager.FishType.Any)
					{
						// In English mode the total is divided by Bass3Define.OneLbs to convert it
						// to pounds before display.
						weight = Singleton<PlayerManager>.Instance.getTotalWeight();
						
						if(Singleton<GameManager>.Instance.CheckLanguage())
						{
							weight /= Bass3Define.OneLbs;
						}
						
						// Multiplying by 100 and casting to int truncates to two decimals instead
						// of rounding. For example, 1.239 becomes 123 and then 1.23, where f2
						// alone would show 1.24.
						int tmpVal = (int)(100 * weight);

						float retVal = (float)tmpVal / 100;

						mTotalWeightNow.text = retVal.ToString("f2");
					
					}else{
						weight = Singleton<PlayerManager>.Instance.getTotalWeight(missionInfo.targetFishName);
						
						if(Singleton<GameManager>.Instance.CheckLanguage())
						{
							weight /= Bass3Define.OneLbs;
						}

						int tmpVal = (int)(100 * weight);
						
						float retVal = (float)tmpVal / 100;

						mTotalWeightNow.text = retVal.ToString("f2");
						
					}
					
					break;
					
				case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
					
					if(Singleton<GameManager>.Instance.CheckLanguage()){
						weight = missionInfo.necessaryFishWeightLbs;
					}else{
						weight = missionInfo.necessaryFishWeight;
					}
					 
					if(missionInfo.targetFishName == FishManager.FishType.Any)
					{
						mOverWeightFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(weight).ToString();
					}else{
						mOverWeightFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(missionInfo.targetFishName, weight).ToString();
					}
					
					break;
				}
				
				// The cast counter is also refreshed here, so it is current right after a score
				// update without waiting for Update.
				if(missionInfo.castingRestriction > 0){
					int nowCasting = Singleton<PlayerManager>.Instance.Player.GetCastingNum();
					
					mCastingNumResidue.text = (missionInfo.castingRestriction - nowCasting).ToString();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows or hides only the condition panel that Start activated, plus the casts panel when a
	/// limit exists, so passing true can reactivate them after a hide.
	/// </summary>
	public void HideSoloMissionUi(bool valFlag)
	{
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
			
			if (missionInfo.missionType == MissionInfoTbl.MissionType.Solo){
				switch(missionInfo.conditionType){
				
				case GameManager.ConditionType.Solo_FishNum:
					mFishNum.SetActive(valFlag);
					break;
					
				case GameManager.ConditionType.Solo_FishNumKide:
					mFishKindNum.SetActive(valFlag);
					break;
					
				case GameManager.ConditionType.Solo_FishTotalWeigtht:
					mTotalWeight.SetActive(valFlag);
					break;
					
				case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
					mOverWeight.SetActive(valFlag);
					break;
				}
				
				if(missionInfo.castingRestriction > 0){
					mCastingNum.SetActive(valFlag);
				}
			}
		}
	}
}
