/*
 * Each time the object is enabled, shows the player's current level from GameManager as e.g. "Lv
 * 5" and restarts the PopAnimation state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpGUI : MonoBehaviour
{
	[SerializeField]
	private Text mLevelText;

	[SerializeField]
	private Animator mAnimator;

	private void Start ()
	{
	}

	private void OnEnable()
	{
		this.mLevelText.text = "Lv " + Singleton<GameManager>.Instance.PlayerLV;
		this.mAnimator.Play("PopAnimation");	
	}

	private void Update ()
	{
	}
}
