/*
 * Fades a UI Text's alpha with an iTween value tween from its current alpha to lastAlpha over
 * scalingTime, optionally when Start runs. iTween calls OnAnimationUpdate at each step to write
 * the tweened alpha back into the text color, then OnAnimationCompleted, which forwards a
 * SendMessage to a configured object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SpriteAlphaBouncingAnimationUnityText : MonoBehaviour {

	[SerializeField]
	private Text text;
    [SerializeField]
	private float lastAlpha;

    [SerializeField]
	private iTween.EaseType easeType		= iTween.EaseType.linear;
	[SerializeField]
	private iTween.LoopType loopType		= iTween.LoopType.none;

    [SerializeField]
	private float scalingTime;

    [SerializeField]
    private bool beginningStart	= false;

	[SerializeField]
	private GameObject targetObject;
	[SerializeField]
	private string methodName;

	// Use this for initialization
	public void Start () {
		if(beginningStart) StartAnimation();
	}
	
	public void StartAnimation()
	{
		Hashtable _hash = new Hashtable();
		
		// The start value is read when StartAnimation runs, so calling it again tweens from
		// whatever alpha the text has at that moment.
		_hash.Add("from", text.color.a);
		_hash.Add("to", lastAlpha);
		_hash.Add("time", scalingTime);
		_hash.Add("looptype", loopType);
		_hash.Add("easetype", easeType);
		_hash.Add("onupdate", "OnAnimationUpdate");
		_hash.Add("oncomplete", "OnAnimationCompleted");
		
		iTween.ValueTo(gameObject, _hash);
	}

	public void OnAnimationUpdate(float value)
	{
		Color color = text.color;
		color.a = value;
		text.color = color;
	}
	public void OnAnimationCompleted()
	{
		if(targetObject == null || methodName == null) return;
		targetObject.SendMessage(methodName);
	}
	public void SetlastAlpha(float value)
	{
		lastAlpha = value;
	}
}
