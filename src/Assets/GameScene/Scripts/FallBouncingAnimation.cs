/*
 * Moves its GameObject through targetPositions with iTween.MoveTo, one leg at a time. Each leg's x
 * and y are multiplied by mPositionScale and timed by the moveTimes entry with the same index.
 * Most start paths reset mAnimCount to 0 and start leg 0 through StartTween;
 * StartAnimation(Vector2) and StartAnimation(LoopType, Vector2) first capture or restore the start
 * position via CheckStarted. StartTween's completion callback advances through the legs and, after
 * each one, can SendMessage methodName to targetObject. The parameterless StartAnimation uses
 * StartTween2 instead: its callback runs no further legs and only sends the message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 落下バウンドアニメーション
/// </summary>
public class FallBouncingAnimation : MonoBehaviour {
    /// <summary>
    /// Leg destinations, scaled by mPositionScale before being given to iTween.
    /// </summary>
    [SerializeField]
    private Vector2[] targetPositions = null;

	/// <summary>
	/// Indexed by mAnimCount together with targetPositions, so it needs an entry for every leg that
	/// is run.
	/// </summary>
	[SerializeField]
    private float[] moveTimes = null;

    [SerializeField]
    private iTween.EaseType easeType = default(iTween.EaseType);
    [SerializeField]
    private GameObject targetObject = null;
    [SerializeField]
    private string methodName = null;
    [SerializeField]
    private iTween.LoopType loopType = default(iTween.LoopType);

	/// <summary>
	/// Index of the leg currently being tweened.
	/// </summary>
	private int mAnimCount;
    private Vector2 mPositionScale;
    /// <summary>
    /// False until the first CheckStarted captures startPosition; later calls restore that position
    /// instead.
    /// </summary>
    private bool started = false;
    
    private Vector3 startPosition;


    /// <summary>
    /// Awake
    /// </summary>
    void Awake () {
        mPositionScale = Vector2.one;
	}

    /// <summary>
    /// スタート位置を決める
    /// </summary>
    void CheckStarted () {
        // On the first call, AutoScaleSpriteXY runs Scaling(false) before the position is
        // captured.
        if (started == false) {
            var autoscale = GetComponent<AutoScaleSpriteXY>();
            if (autoscale != null) {
                autoscale.Scaling(false);
            }
			startPosition = new Vector3(transform.position.x, transform.position.y , transform.position.z);
            started = true;
        } else {
            // On later calls, the object snaps back to the captured start before a new run begins.
            ResetPosition();
        }
    }

    /// <summary>
    /// 落下アニメーションを開始する
    /// </summary>
    public void StartAnimation () {
        CheckStarted();
		//エフェクトアニメーション遷移
		mAnimCount = 0;
		mPositionScale = new Vector2(1.0f, 1.0f);
		StartTween2();
	}

    /// <summary>
    /// 落下アニメーションを開始する
    /// </summary>
    /// <param name="scale">スケール</param>
    public void StartAnimation (Vector2 scale) {
        CheckStarted();
		//エフェクトアニメーション遷移
		mAnimCount = 0;
		mPositionScale = scale;
		StartTween();
	}

    /// <summary>
    /// 落下アニメーションを開始する
    /// </summary>
    /// <param name="type">ループのタイプ</param>
    /// <param name="scale">スケール</param>
    public void StartAnimation (iTween.LoopType type, Vector2 scale) {
        CheckStarted();
        // Stops any tweens already on this object before restarting with the new loop type.
        iTween.Stop(gameObject);
		//エフェクトアニメーション遷移
		mAnimCount = 0;
		mPositionScale = scale;
        loopType = type;
        StartTween();
	}

    /// <summary>
    /// 落下アニメーションを開始する
    /// </summary>
    public void StartAnimationAutoScale () {
        // Unlike the other start paths, this one skips CheckStarted, so startPosition is neither
        // captured nor restored. The scale is read after Scaling(false).
        var autoscale = gameObject.GetComponent<AutoScaleSprite>();
		mAnimCount = 0;
        autoscale.Scaling(false);
        mPositionScale = autoscale.Scale;
        StartTween();
	}

    /// <summary>
    /// 落下アニメーションを開始する
    /// </summary>
    public void StartAnimationAutoScaleXY () {
		AutoScaleSpriteXY autoscale = gameObject.GetComponent<AutoScaleSpriteXY>();
		mAnimCount = 0;
        autoscale.Scaling(false);
        mPositionScale = autoscale.Scale;
        StartTween();
	}

    /// <summary>
    /// Animation Completed
    /// </summary>
    public void OnAnimationCompleted () {
        // Only a non-looping run advances the index. With another loop type, a callback restarts
        // the same leg.
        if (loopType == iTween.LoopType.none) {
            mAnimCount++;
        }
        // With three legs: after leg 0 the count becomes 1 and leg 1 starts; after leg 2 it
        // becomes 3 and no further tween starts.
        if (mAnimCount < targetPositions.Length) {
            StartTween();
        }
        // The message is sent after every completed leg, not only the last, and only when both a
        // receiver and a method name are set.
        if (targetObject == null || methodName == null) return;
		if (!string.IsNullOrEmpty(methodName)) {
			targetObject.SendMessage(methodName);
		}
    }

    /// <summary>
    /// Start tween
    /// </summary>
    void StartTween () {
        Hashtable ht = new Hashtable();
        // Example: target (2, -1) with scale (1.5, 1) moves the object to x 3, y -1.
        ht.Add("x", targetPositions[mAnimCount].x * mPositionScale.x);
        ht.Add("y", targetPositions[mAnimCount].y * mPositionScale.y);
        ht.Add("time", moveTimes[mAnimCount]);
        ht.Add("easetype", easeType);
        ht.Add("looptype", loopType);
        // iTween calls this method by name on this object when the leg finishes.
        ht.Add("oncomplete", "OnAnimationCompleted");
        iTween.MoveTo(gameObject, ht);
    }

	void StartTween2() {
		Hashtable ht = new Hashtable();
		ht.Add("x", targetPositions[mAnimCount].x * mPositionScale.x);
		ht.Add("y", targetPositions[mAnimCount].y * mPositionScale.y);
		ht.Add("time", moveTimes[mAnimCount]);
		ht.Add("easetype", easeType);
		ht.Add("looptype", loopType);
		// Same as StartTween except for the completion callback.
		ht.Add("oncomplete", "OnAnimationCompleted2");
		iTween.MoveTo(gameObject, ht);
	}

	
	/// <summary>
	/// Starts no further leg and never changes mAnimCount; it only forwards the message.
	/// </summary>
	public void OnAnimationCompleted2() {
		if (loopType == iTween.LoopType.none && mAnimCount < targetPositions.Length) {
		}
		if(targetObject == null || methodName == null) return;
		if(!string.IsNullOrEmpty(methodName)) {
            //スライドアニメが終了したとき呼び出し
            targetObject.SendMessage(methodName);
        }
	}

    /// <summary>
    /// Stop the tween
    /// </summary>
    public void StopTween () {
        // Calls iTween.Stop only when an iTween component is on this object.
        iTween tween = gameObject.GetComponent<iTween>();
		if (tween != null) {
			iTween.Stop(gameObject);
		}
    }

    /// <summary>
    /// Pause the tween
    /// </summary>
    public void PauseTween () {
        // Called without a target, so it pauses every iTween in the scene; ResumeTween likewise
        // resumes all of them.
        iTween.Pause();
    }

    /// <summary>
    /// Resume the tween
    /// </summary>
    public void ResumeTween () {
        iTween.Resume();
    }

    /// <summary>
    /// Reset the object position
    /// </summary>
    public void ResetPosition () {
        // If CheckStarted has never run and StartPosition was not called, this moves the object to
        // the zero vector.
        transform.position = startPosition;
    }

    public void SetTargetPos(Vector2 val) {
        // Only the first leg is replaced; the other entries stay as set in the inspector.
        this.targetPositions[0] = val;
    }

    public void SetTargetPos(Vector3 val) {
        this.targetPositions[0] = (Vector2)val;
    }

    public void SetMoveTime(float val) {
        this.moveTimes[0] = val;
    }

    public string MethodName {
        set { this.methodName = value; }
    }

    public GameObject TargetObject {
        set { this.targetObject = value; }
    }

    public void SetAnimCount(int val) {
        // Sets which leg the next StartTween call reads.
        this.mAnimCount = val;
    }

    public void StartPosition(Vector3 val) {
        // Overrides the captured start that later CheckStarted and ResetPosition calls return to.
        this.startPosition = val;
    }
}
