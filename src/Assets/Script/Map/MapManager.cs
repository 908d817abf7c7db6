using UnityEngine;

public class MapManager : Singleton<MapManager>
{
    #region メンバー変数

	private Map mMap;                     // マップ

    #endregion

    #region スタート/アップデート関数

    void Awake()
    {
    
    }
    
	// Use this for initialization
	void Start ()
    {
	    
	}

    #endregion

    #region 公開関数
    
	/// <summary>
	/// マップの準備が完了しているかチェックする関数
	/// </summary>
	/// <returns>The prepration.</returns>
	public bool isCompletePreparation()
	{
		// マップの準備が完了
		bool isComplete = true;
		
		// マップがNULL。またはマップが非アクティブ
		if (mMap == null || mMap.gameObject.activeSelf == false )
		{
			isComplete = false;
		}
		
		return isComplete;
	}

    /// <summary>
    /// Mapの登録
    /// </summary>
    /// <param name="map"> Mapクラス </param>
    public void RegisterMap(Map map)
    {
        if (map == null)
        {
            return;
        }

        // すでに登録されていたら、
        if (mMap != null)
        {
            // 非アクティブ化する。 
            mMap.gameObject.SetActive(false);
        }

        mMap = map;
    }

    #endregion

    #region プロパティ

    public Map Map
    {
        get { return this.mMap; }
    }

    #endregion
}
