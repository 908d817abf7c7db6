/*
 * Shows the fish-on and hook-off pop-up messages during a fight. Each start method resets scale
 * and alpha to 1, restarts the scale and alpha bounce animations and triggers vibration.
 * endHookOffMessage decides whether retries are used up. If so, it either opens a rectangle ad,
 * pauses the stage timer and registers closeRectangle to be called by name, or restores the
 * mission or tournament HUD right away. closeRectangle undoes the pause and restores the same HUD.
 */
using UnityEngine;

public class MessageGUI : MonoBehaviour
{
	[SerializeField]
	private GameObject m_FishOnMessage;

	[SerializeField]
	private GameObject m_HookOffMessage;

	[SerializeField]
	private tk2dSprite mBackRectangle;

	private void Awake()
	{
		// Activating the fish-on object here and hiding it again in Start lets its components run
		// Awake before it is first shown.
		m_FishOnMessage.SetActive(true);
	}

	private void Start()
	{
		m_FishOnMessage.SetActive(false);
	}

	private void Update()
	{
	}

	public void startFishOnMessage()
	{
		m_FishOnMessage.SetActive(true);
		// Scale and alpha are reset to 1 so each showing starts from the same look, wherever the
		// earlier animation stopped.
		m_FishOnMessage.transform.localScale = new Vector3(1f, 1f, 1f);
		Color color = m_FishOnMessage.GetComponent<tk2dSprite>().color;
		m_FishOnMessage.GetComponent<tk2dSprite>().color = new Color(color.r, color.g, color.b, 1f);
		m_FishOnMessage.GetComponent<ScaleBouncingAnimation>().StartAnimation();
		m_FishOnMessage.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
		// Resets the virtual pad's analog key point as the fight begins.
		Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
		Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_FishOn);
	}

	public void endFishOnMessage()
	{
		// Sets the tutorial flag only in Tutorial status; in other modes this method does nothing.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
		{
			Singleton<InGameGUIManager>.Instance.IsFishOnMessageEnd = true;
		}
	}

	public void startHookOffMessage()
	{
		Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_HookOff);
		m_HookOffMessage.SetActive(true);
		m_HookOffMessage.transform.localScale = new Vector3(1f, 1f, 1f);
		Color color = m_HookOffMessage.GetComponent<tk2dSprite>().color;
		m_HookOffMessage.GetComponent<tk2dSprite>().color = new Color(color.r, color.g, color.b, 1f);
		m_HookOffMessage.GetComponent<ScaleBouncingAnimation>().StartAnimation();
		m_HookOffMessage.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
		// Hides the hook-off GUI, moves the underwater camera to its hook-off phase and marks the
		// fight-end touch flag.
		Singleton<InGameGUIManager>.Instance.HookOffGUI(false);
		Singleton<StageCameraManager>.Instance.SetRewardsUnderwaterFightCameraMode(UnderwaterFightCamera.Phase.HookOffMove);
		Singleton<InGameGUIManager>.Instance.FightEndTouchFlag = true;
	}

	public void endHookOffMessage()
	{
		Fish fishGameObject = Singleton<FishManager>.Instance.FightFishGameObject;
		bool isMaxRetry = false;
		// Retries count as used up when the reward is not ready or the restart count has reached
		// the maximum. For example, a maximum of 1 with one restart gives true. A debug option can
		// force this back to false, and then nothing happens here.
		if (!Singleton<InGameGUIManager>.Instance.RewardIsReady)
		{
			isMaxRetry = true;
		}
		if (Singleton<InGameGUIManager>.Instance.ReStartFightNum >= Singleton<InGameGUIManager>.Instance.GetReStartFightMaxNum)
		{
			isMaxRetry = true;
		}
		if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebugForcedRetryHookOff)
		{
			isMaxRetry = false;
		}
		if (isMaxRetry)
		{
			if (!Singleton<GameManager>.Instance.IsAdNoDisplay)
			{
				Singleton<GameManager>.Instance.OpenRectangle();
				// The back rectangle is shown only if the company rectangle is not already
				// displaying. The stage timer stays paused until closeRectangle runs.
				if (!OnesCompanyRectangle.Instance.IsDisplay)
				{
					mBackRectangle.gameObject.SetActive(true);
				}
				Singleton<StageFlow>.Instance.IsTimeTimer = false;
				OnesCompanyRectangle.Instance.SetSendObject(base.gameObject, "closeRectangle");
			}
			else
			{
				// Without ads, the HUD is restored at once. VS missions and tournaments get the
				// move GUI and NPC fish icons back, and other missions get the solo mission UI
				// back.
				Singleton<InGameGUIManager>.Instance.NotCoveredFishType();
				if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
				{
					if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
					{
						Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
						Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
					}
					else
					{
						Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
					}
				}
				else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
				{
					Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
					Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
				}
			}
		}
	}

	/// <summary>
	/// Callback registered in endHookOffMessage. It hides the back rectangle, restarts the stage
	/// timer, closes the ad and restores the same HUD as the no-ad path.
	/// </summary>
	private void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		Singleton<GameManager>.Instance.CloseRectangle();
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			if (Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission)
			{
				Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
				Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
			}
			else
			{
				Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi(true);
			}
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
			Singleton<NpcGetFishIconGUI>.Instance.HideSprite(true);
		}
		Singleton<InGameGUIManager>.Instance.NotCoveredFishType();
	}
}
