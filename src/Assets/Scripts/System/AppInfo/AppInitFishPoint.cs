/*
 * One persistent instance loads the InitFishingPointExcelData asset and copies the shallow-water
 * fish-count probabilities of its first sheet into a 4x4 table indexed by kind, then count. Awake
 * fills only that table; the other public fields keep their null or zero starting values unless
 * set elsewhere.
 */
using UnityEngine;

public class AppInitFishPoint : Singleton<AppInitFishPoint>
{
	InitFishingPointExcelData mData;

	/// <summary>
	/// Unity does not serialize int[,] fields, so this table exists only once Awake builds it.
	/// </summary>
	[SerializeField] [Tooltip ( "そのスポットで出現する魚の数確率 浅場" )]public int[,] mSpotFishNumProbabilityShallow = null;
	[SerializeField] [Tooltip ( "そのスポットで出現する魚の数確率 深場" )]public int[] mSpotFishNumProbabilityDeep = null;
	[SerializeField] [Tooltip ( "そのスポットで出現する魚の数確率 その他" )]public int[] mSpotFishNumProbabilityOther = null;

	[SerializeField] [Tooltip ("対象魚数" )]public int mSpotTargetFishKindNum = 0;  
	[SerializeField] [Tooltip ("対象魚が二種類になる確率" )]public int[] mSpotFishKindNumProbability = null;  
	[SerializeField] [Tooltip ("対象魚種類番号" )]public int[] mSpotTargetFishKind = null;    
	[SerializeField] [Tooltip ("対象魚出現確率" )]public int[] mSpotTargetProbability = null;

	[SerializeField] [Tooltip ("外道魚出現確率 浅場" )]public int[] mSpotNonTargetFishNumProbabilityShallow = null;  
	[SerializeField] [Tooltip ("外道魚出現確率 深場" )]public int[] mSpotNonTargetFishNumProbabilityDeep = null;
	[SerializeField] [Tooltip ("外道魚出現確率 その他" )]public int[] mSpotNonTargetFishNumProbabilityOther = null;
	[SerializeField] [Tooltip ("ターゲットが1匹以上の時" )]public int[] mSpotNonTargetFishNumProbability = null;     
	[SerializeField] [Tooltip ("外道種類数" )]public int mSpotNonTargetFishKindNum = 0;    
	[SerializeField] [Tooltip ("外道種類番号" )]public int[] mSpotNonTargetFishKind = null; 
	[SerializeField] [Tooltip ("外道魚出現確率" )]public int[] mSpotNonTargetProbability = null;
	
	void Awake()
	{
		if(this != Instance){
			Destroy(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
		
		GameObject GUICameraObject = GameObject.Find( "GUICamera" );
		tk2dCamera camera = GUICameraObject.GetComponent< tk2dCamera >();
		
		mData = Resources.Load<InitFishingPointExcelData>("Data/InitFishingPointExcelData");
		// sheets[0].list needs at least four rows, each with at least four shallow entries, or the
		// copy throws IndexOutOfRangeException.
		mSpotFishNumProbabilityShallow = new int[4,4];

		for (int kind = 0; kind < 4; kind++) {

			for (int num = 0; num < 4; num++) {

				// Row kind of the sheet fills row kind of the table, so entry 3 of list[2] lands
				// at [2,3].
				mSpotFishNumProbabilityShallow[ kind, num ] = mData.sheets[0].list[kind].mSpotFishNumProbabilityShallow[num];
			}

		}

	}
}
