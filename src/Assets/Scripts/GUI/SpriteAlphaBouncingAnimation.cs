/*
 * Fades the alpha of a tk2d sprite with iTween.ValueTo, from its current alpha to lastAlpha.
 * OnAnimationUpdate writes each tweened value into the sprite colour, and OnAnimationCompleted
 * forwards methodName to targetObject. isAnimation tracks a started fade that GetisAnimation
 * reports. SetlastAlpha and SetTime only affect the next StartAnimation.
 */
using UnityEngine;
using System.Collections;

public class SpriteAlphaBouncingAnimation : MonoBehaviour {

	[SerializeField]
	tk2dSprite sprite;
	[SerializeField]
	private float lastAlpha;
	[SerializeField]
	private iTween.LoopType loopType;
	[SerializeField]
	private float scalingTime;
	[SerializeField]
	private iTween.EaseType easeType = iTween.EaseType.linear;
	[SerializeField]
	private bool beginningStart;
	
	[SerializeField]
	private GameObject targetObject;
	[SerializeField]
	private string methodName;
	
	[SerializeField]
	private bool isAnimation = false;
	
	// Use this for initialization
	public void Start () {
		if(beginningStart){
			StartAnimation();
		}
	}
	
	public void StartAnimation(){
		// ハッシュでパラメータをセットしながらTweenさせる
		Hashtable args = new Hashtable();
		// The fade starts from the alpha at call time, so a restart mid-fade continues from the
		// current value.
		args.Add("from", sprite.color.a);
		args.Add("to", lastAlpha);
		args.Add("time",scalingTime);
		args.Add("looptype",loopType);
		args.Add("easetype",easeType);
		args.Add("onupdate","OnAnimationUpdate");
		args.Add("oncomplete","OnAnimationCompleted");
		
		// Set true here; OnAnimationCompleted clears it only after its target check passes.
		isAnimation = true;
		iTween.ValueTo(this.gameObject, args);
	}
	
	public void OnAnimationUpdate(float value){
		// Color is a struct, so it is copied, changed and assigned back to keep the RGB values and
		// update the sprite.
		Color tmpColor = sprite.color;
		tmpColor.a = value;
		
		sprite.color = tmpColor;
	}
	
	public void OnAnimationCompleted(){
		// 登録が無ければreturn
		if(targetObject == null || methodName == null)
			return;
		// Cleared before the message is sent, so a receiver sees the animation as finished.
		isAnimation = false;
		targetObject.SendMessage(methodName);
	}
	
	public void SetlastAlpha(float value){
		this.lastAlpha = value;
	}
	
	public bool GetisAnimation{
		get{
			return isAnimation;
		}
	}
	
	public void SetTime(float time){
		this.scalingTime = time;
	}
}
