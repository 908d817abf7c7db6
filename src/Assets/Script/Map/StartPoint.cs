/*
 * Holds the centre-line move data and the start position data for a stage. Map reads and patches
 * the move data through GetMapData and SetMovePont. Once Map has registered itself, it sends
 * ReceiveCompletePreparation by message, and that handler passes the start data to the player
 * manager.
 */
using UnityEngine;


public class StartPoint : MonoBehaviour
{
    #region 定義

    /// <summary>
    /// スタート地点で使用する回転方法
    /// </summary>
    public enum StartRotationType
    {
        Front = 0, // 正面
        Free = 1   // 任意の角度
    }

    /// <summary>
    /// 開始地点のデータをまとめた構造体
    /// </summary>
    [System.Serializable]
    public class StartData
    {
        // スタート地点の始点区間のポイント番号
        [SerializeField]
        public int pointNum;

        // スタート地点の始点区間の線上の座標
        [SerializeField]
        public float percent;

        // スタート地点の回転方式
        [SerializeField]
        public StartRotationType type;

        // 始点区間の角度
        [SerializeField]
        public float rotation;
    }
    

    #endregion

    #region メンバー変数

    // 外/内 カーブのデータ
	[SerializeField]
    private Map.MoveData moveData = null;

    // 開始地点の開始座標と回転方法の情報
    [SerializeField]
    private StartData startData = null;
    
    #endregion

    #region スタート/アップデート関数

    // Use this for initialization
    void Start ()
    {
        /*マップマネージャでの準備が完了したら下記関数がよばれる*/
    }
    
    #endregion

    #region 非公開関数

    /// <summary>
    /// マップマネージャでの準備が完了したら、プレイヤーマネージャに開始データを通知する関数
    /// </summary>
    private void ReceiveCompletePreparation()
    {
        // This hands over the serialized startData reference. It is invoked by name through
        // SendMessage, so renaming it would stop it from being called.
        Singleton<PlayerManager>.Instance.SetStartData(this.startData);
        return;
    }
    
    #endregion

    #region 公開関数

    /// <summary>
    /// 中心線の情報を送る関数
    /// </summary>
    /// <returns>  </returns>
    public Map.MoveData GetMapData()
    {
        // A missing move data object is logged through the debug manager and null goes back to the
        // caller, which has to handle it.
        if (this.moveData == null)
        {
            Singleton<DebugManager>.Instance.DebugLog("MapData is NULL");
            return null;
        }
        return this.moveData;
    }

    public void SetMovePont(Map.MovePoint[] point)
    {
        this.moveData.movePoint = point;
    }

    #endregion
}
