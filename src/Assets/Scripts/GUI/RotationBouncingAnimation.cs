/*
 * Rotates this object by rotationVector with iTween.RotateAdd, using the configured time, loop
 * type and easing. The rotation starts from Start when beginningStart is set, or when
 * StartAnimation is called. On completion, iTween calls OnAnimationCompleted, which sends
 * methodName to targetObject. The setters only affect the next StartAnimation call.
 */
using UnityEngine;
using System.Collections;

public class RotationBouncingAnimation : MonoBehaviour {
	
	[SerializeField]
	private float rotationTime;
	[SerializeField]
	private Vector3 rotationVector;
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
		Hashtable args = new Hashtable();
		args.Add("x", rotationVector.x);
		args.Add("y", rotationVector.y);
		args.Add("z", rotationVector.z);
		args.Add("looptype",loopType);
		args.Add("easetype",easeType);
		args.Add("time",rotationTime);
		args.Add("oncomplete","OnAnimationCompleted");
		
		// RotateAdd adds to the current rotation, so each call turns the object further rather
		// than to a fixed angle.
		iTween.RotateAdd(this.gameObject, args);
	}
	
	public void OnAnimationCompleted(){
		// 登録が無ければreturn
		if(targetObject == null || methodName == null)
			return;
		// SendMessage needs a receiver with that name on targetObject.
		targetObject.SendMessage(methodName);
	}
	
	public Vector3 RotationVector{
		set{rotationVector = value;}
	}
	
	public string MethodName{
		set{methodName = value;}
	}
	
	public float RotationTime{
		set{rotationTime = value;}
	}
}
