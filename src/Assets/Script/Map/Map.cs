/*
 * Sets the wave speed on the wave material and makes sure the start point's move data has at least
 * one point. It then registers itself with the map manager and with the current mission, if there
 * is one, and tells the start point that preparation is done. The nested MovePoint and MoveData
 * classes hold the per-point line data. GetMoveData passes this data through from the start point.
 */
using UnityEngine;

/// <summary>
/// ステージの各種ギミックを持つスクリプト
/// </summary>
public class Map : MonoBehaviour
{
    // 波のマテリアルと波の速度
    [SerializeField]
    private Material _WaveMaterial = null;
    [SerializeField]
    private Vector4 _WaveSpeed;

    [SerializeField]
    private StartPoint _StartPoint = null;



    // Use this for initialization
    void Start ()
    {
        if (_WaveMaterial != null)
        {
            _WaveMaterial.SetVector("WaveSpeed",  _WaveSpeed);
        }

        if (this._StartPoint.GetMapData().movePoint.Length == 0)
        {
            Debug.LogWarning(this.gameObject.name + " : MoveData.movePoint = 0!!!");
            // Replaces the empty array with a one-slot array whose entry is null, so later code
            // reading Length sees 1 instead of 0.
            this._StartPoint.SetMovePont(new MovePoint[1]);
        }

        // マネージャとミッションに登録して、準備ができたらスタート地点に知らせる
        Singleton<MapManager>.Instance.RegisterMap(this);
        if (Singleton<MissionManager>.Instance.Mission != null)
        {
            Singleton<MissionManager>.Instance.Mission.RegisterMap(this);
        }
        // SendMessage reaches the private ReceiveCompletePreparation by name; it comes last so the
        // map is registered before the start data is passed on.
        this._StartPoint.SendMessage("ReceiveCompletePreparation");
    }

    #region 公開関数

    /// <summary>
    /// 自分の持つMoveDataを送る関数
    /// </summary>
    /// <returns> MoveDataクラス </returns>
    public MoveData GetMoveData()
    {
        return this._StartPoint.GetMapData();
    }

    #endregion




    #region 定義

    /// <summary>
    /// 船が通るライン上の各ポイントのデータをまとめた構造体
    /// </summary>
    [System.Serializable]
    public class MovePoint
    {
        // 座標
        [SerializeField]
        public Transform point;

        // 中心からの左移動限界値
        [SerializeField]
        public float leftLimit;
        // 中心からの右移動限界値
        [SerializeField]
        public float rightLimit;

        // 移動制限
        [SerializeField]
        public float leftLimitPoint;
        [SerializeField]
        public float brendPoint;
        [SerializeField]
        public float rightLimitPoint = 1.0f;

        // 内カーブ / 外カーブ
        [SerializeField]
        public int insideOutsideFlg = 1;
    };

    /// <summary>
    /// 船を制御するスクリプトが使用するデータをまとめた構造体
    /// </summary>
    [System.Serializable]
    public class MoveData
    {
        // 座標
        [SerializeField]
        public MovePoint[] movePoint = null;
        // 中心線の回転角度
        [SerializeField]
        public float limitAngle;
    };

    #endregion
}
