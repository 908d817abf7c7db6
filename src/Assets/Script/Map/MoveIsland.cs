/*
 * Moves and rotates this object through a list of targets with iTween. Start begins a move and a
 * matching rotation toward the first target. When a move finishes, iTween calls
 * MoveCompleteHandler by name, which steps to the next target and wraps back to the first. If the
 * current target's loop type is not none, iTween keeps repeating that leg and the index stays put.
 * Stop halts every tween on the object.
 */
using UnityEngine;
using System.Collections;

public class MoveIsland : MonoBehaviour
{
    // 定義
    [System.Serializable]
    public class MoveInfo
    {
        public Transform position;              // 移動先target
        public float time;                      // 移動時間
        public float delay;                     // 移動開始までの時間
        public iTween.LoopType loopType;        // 繰り返し設定
        public iTween.EaseType easeType = iTween.EaseType.linear; // 移動様式
    }



    // メンバー変数
    [SerializeField]
    private MoveInfo[] moveTargets;

    /// <summary>
    /// Index of the target now being tweened; only MoveCompleteHandler advances it after the first
    /// move.
    /// </summary>
    private int mIslandIndex = 0;  // 番号


    void Start()
    {
        mIslandIndex = 0;

        if (moveTargets.Length > 0)
        {
            MoveToTarget(mIslandIndex);
            RotateToTarget(mIslandIndex);
        }
    }

    public void MoveToTarget(int index)
    {
        Hashtable args = new Hashtable();
        args.Add("position", moveTargets[index].position);
        args.Add("time", moveTargets[index].time);
        args.Add("delay", moveTargets[index].delay);
        // Only the move tween names a completion callback, so finishing the rotation never
        // advances the index.
        args.Add("oncomplete", "MoveCompleteHandler");
        args.Add("looptype", moveTargets[index].loopType);
        args.Add("easetype", moveTargets[index].easeType);
        iTween.MoveTo(gameObject, args);
    }

    public void RotateToTarget(int index)
    {
        Hashtable args = new Hashtable();
        Vector3 targetAngle = moveTargets[index].position.rotation.eulerAngles;
        args.Add("x", targetAngle.x);
        args.Add("y", targetAngle.y);
        args.Add("z", targetAngle.z);
        args.Add("time", moveTargets[index].time);
        args.Add("delay", moveTargets[index].delay);
        args.Add("looptype", moveTargets[index].loopType);
        args.Add("easetype", moveTargets[index].easeType);
        iTween.RotateTo(gameObject, args);
    }

    // 移動終了後に呼ばれる関数
    public void MoveCompleteHandler()
    {
        // loopをやめる
        if (iTween.LoopType.none != moveTargets[mIslandIndex].loopType) return;
        // With 3 targets, index 2 becomes 3, which reaches Length, so it resets to 0 and the cycle
        // starts again.
        mIslandIndex++;
        if(mIslandIndex >= moveTargets.Length)
        {
            mIslandIndex = 0;
        }
        MoveToTarget(mIslandIndex);
        RotateToTarget(mIslandIndex);
    }

    // 移動を停止する関数
    public void Stop()
    {
        iTween.Stop(gameObject);
    }
}
