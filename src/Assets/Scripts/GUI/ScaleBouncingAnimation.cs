/*
 * Tweens this object's scale to lastScale with iTween.ScaleTo, using the configured time, loop
 * type and easing. The tween starts from Start when beginningStart is set, or when either start
 * method is called. When a tween completes, OnAnimationCompleted forwards methodName to
 * targetObject by SendMessage, if both are set.
 */
using UnityEngine;
using System.Collections;

public class ScaleBouncingAnimation : MonoBehaviour {

	[SerializeField]
	private Vector2 lastScale;
	[SerializeField]
	private float scalingTime;
	[SerializeField]
	private iTween.LoopType loopType;
	[SerializeField]
	private iTween.EaseType easeType = iTween.EaseType.linear;
	[SerializeField]
	private bool beginningStart;
	
	[SerializeField]
	private GameObject targetObject;
	[SerializeField]
	private string methodName;
	
	// Use this for initialization
	void Start () {
		if(beginningStart){
			StartAnimation();
		}
	}
	
	public void StartAnimation(){
		// ハッシュでパラメータをセットしながらTweenさせる
		Hashtable args = new Hashtable();
		// Only x and y are passed, so z is not part of the tween.
		args.Add("x", lastScale.x);
		args.Add("y", lastScale.y);
		args.Add("looptype",loopType);
		args.Add("easetype",easeType);
		args.Add("time",scalingTime);
		args.Add("oncomplete","OnAnimationCompleted");
		
		// ScaleTo targets an absolute scale, so repeated calls end at the same size.
		iTween.ScaleTo(this.gameObject, args);
	}
	
	// 遅延ありで実行（バグ対策）
	public void StartAnimationDeray(){
		// ハッシュでパラメータをセットしながらTweenさせる
		Hashtable args = new Hashtable();
		args.Add("x", lastScale.x);
		args.Add("y", lastScale.y);
		args.Add("looptype",loopType);
		args.Add("easetype",easeType);
		args.Add("time",scalingTime);
		// The only difference from StartAnimation is this 0.01-second delay before the tween
		// begins.
		args.Add("delay",0.01f);
		args.Add("oncomplete","OnAnimationCompleted");
		
		iTween.ScaleTo(this.gameObject, args);
	}
	
	public void OnAnimationCompleted(){
		// 登録が無ければreturn
		if(targetObject == null || methodName == null)
			return;
		targetObject.SendMessage(methodName);
	}
}
