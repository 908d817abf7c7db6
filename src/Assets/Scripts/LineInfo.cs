/*
 * Holds the shared fishing-line state kept on PlayerManager. Line reads and writes the mode,
 * visibility, sag vector hari, total length len, and the two line ends.
 */
using UnityEngine;

[System.Serializable]
public class LineInfo
{
    //--- public ---//
    //--- 公開変数 ---//
    public bool isVisible;
    public Line.Mode mode;
    public Vector3 trans;
    public Vector3 hari;
    public float len;
    public bool isInit;

    //--- LinePos class ---//
    //--- LinePosクラス ---//
    [System.Serializable]
    public class LinePos
    {
        public Vector3 pos;
        public Vector3 posk;
        public Vector3 pos2;
        public GameObject obj;

        //--- 初期化 ---//
        //--- Init ---//
        public LinePos()
        {

        }
    }

    /// <summary>
    /// Index 0 is the rod-tip end and index 1 is the lure end. The constructor creates both entries
    /// before Clear runs.
    /// </summary>
    public LinePos[] line = new LinePos[2];

    //--- 初期化 ---//
    //--- Init ---//
    public LineInfo()
    {
        for (int i = 0; i < 2; i++)
            line[i] = new LinePos();

        Clear();
    }

    //--- 全クリア ---//
    //--- Clear ---//
    private void Clear()
    {
    }
}
