using UnityEngine;

// Moves the right hand toward an arbitrary target object and turns the hand IK on/off.
[RequireComponent(typeof(Animator))]
public class IKCtrl : MonoBehaviour
{
	protected Animator animator;

	public bool ikActive = false;					// Set to true to enable the IK processing
	public Transform rightHandObj = null;			// The object the right hand is reaching towards

	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		OnAnimatorIK();
	}

	//a callback for calculating IK
	void OnAnimatorIK()
	{
		if (animator)
		{
			//if the IK is active, set the position and rotation directly to the goal. 
			if (ikActive)
			{
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1.0f);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1.0f);

				if (rightHandObj != null)
				{
					Singleton<DebugManager>.Instance.DebugLog("IK");
					animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
				}
			}
			//if the IK is not active, set the position and rotation of the hand back to the original position
			else
			{
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
			}
		}
	}
}
