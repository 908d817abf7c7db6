/*
 * Holds one camera component per CameraType in an array indexed by the enum, filled through the
 * Register methods, and switches among them so the chosen camera is shown and the others are
 * hidden. ChangeCamera reads every slot, so all cameras must be registered first;
 * isCompletePreparation reports when that is done. On a switch it also turns on a companion camera
 * for some types, swaps the fighting fish's materials when moving between underwater and surface
 * views, and applies per-course fog and ambient colours. In debug mode Update reapplies those
 * colours every frame.
 */
using UnityEngine;

public class StageCameraManager : Singleton<StageCameraManager>
{
	/// <summary>
	/// Each value is an index into mCamera, and Num is the slot count, so Num must stay last; a new
	/// type also needs a Register method, or isCompletePreparation never returns true.
	/// </summary>
	public enum CameraType
	{
		PlayerCamera,
		FishHitCamera,
        FightCamera,
		BoatCamera,
        AnotherWindowCamera,
		CastingCamera,
        CastingMoveCamera,
		UnderwaterFightCamera,
        AquaticCamera,
        CastPointCamera,
        FightPlayerCamera,
        FishJumpCamera,
        LandingCamera,
        FishViewCamera,
		Num,
	}

	/// <summary>
	/// Slots are null until their Register method runs; each is read with (int)CameraType as the
	/// index.
	/// </summary>
	private CameraBase[] mCamera = new CameraBase[(int)CameraType.Num];

    public Transform m_StageCameraManager;

    public GameObject m_UnderwaterFightCamera;

    [SerializeField]
    private Camera m_GUICamera;

    [SerializeField]
    private CastPointCamera m_CastPointCamera;

    /// <summary>
    /// Kept apart from the array; SetRewardsUnderwaterFightCameraMode, InitMoveTime and
    /// RewardsUnderwaterFightCamera use only this reference.
    /// </summary>
    [SerializeField]
    private UnderwaterFightCamera mRewardsUnderwaterFightCamera;

    /// <summary>
    /// Starts as PlayerCamera (value 0) until the first ChangeCamera call.
    /// </summary>
    private CameraType mCameraType;

    #region debug用
    /// <summary>
    /// These fog components and cameras receive per-course values from the GameManager parameter
    /// tables in Update and ChangeCamera.
    /// </summary>
    [SerializeField]
    private FogOnCamera mUnderFightCameraFog;

    [SerializeField]
    private FogOnCamera mCastPointCameraFog;

    [SerializeField]
    private Camera mCastPointCamera;

    [SerializeField]
    private Camera mUnderFightCamera;

    [SerializeField]
    private Light mLightFishUnderWater;
    #endregion

    /// <summary>
    /// Underwater flag of the last selected camera, false at start, so fish materials are swapped
    /// only when the flag changes and not on every switch.
    /// </summary>
    private bool mIsUnderWaterCamera;

    bool mIsFullScreen;

    void Start()
    {
       
    }

    void Update()
    {
      

        // Re-reads the parameter tables every frame, so values changed at run time take effect
        // without switching camera. Each slot below is read without a null check, so this needs
        // all four cameras registered.
        if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode) 
        {
            if(mCamera[(int)CameraType.CastPointCamera].isActiveAndEnabled) 
            {
             
                // The course type cast to int indexes the per-course arrays; a course with no
                // entry throws IndexOutOfRangeException.
                int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

                mCastPointCameraFog.SetFogEndDistance(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().CastPointCameraFogParam[_CourseType]);

                mCastPointCameraFog.SetFogColor(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().CastPointFogOnColor[_CourseType]);

                mCastPointCamera.backgroundColor = Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().CastPointCameraFogColor[_CourseType];

                // Ambient sky colour is a global render setting, so when several of these cameras
                // are active the last block that runs wins. For example, with both LandingCamera
                // and FishJumpCamera active, the Landing block runs last.
                RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishFightLightColor[_CourseType];
            }
       

            if(mCamera[(int)CameraType.UnderwaterFightCamera].isActiveAndEnabled) 
            {
              
                int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

                mUnderFightCameraFog.SetFogEndDistance(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().UnderFightCameraFogParam[_CourseType]);

                mUnderFightCameraFog.SetFogColor(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().UnderFightFogOnColor[_CourseType]);

                mUnderFightCamera.backgroundColor = Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().UnderFightCameraFogColor[_CourseType];

                RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishFightLightColor[_CourseType];
            }

            if (mCamera[(int)CameraType.FishJumpCamera].isActiveAndEnabled)
            {
                int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

                // FishJumpCamera and LandingCamera both use the jump light colour, not the fight
                // colour.
                RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishJumpLightColor[_CourseType];
            }

            if (mCamera[(int)CameraType.LandingCamera].isActiveAndEnabled)
            {
                int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

                RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishJumpLightColor[_CourseType];
            }
        }
    }

    /// <summary>
    /// Scans all Num slots without stopping early and returns false if any is still null.
    /// </summary>
    public bool isCompletePreparation()
    {
        bool ret = true;
        foreach (CameraBase camera in mCamera)
        {
            if (camera == null)
            {
                ret = false;
            }
        }

        return ret;
    }

	public void ChangeCamera(CameraType cameraType)
	{
        mCameraType = cameraType;
		mCamera[(int)CameraType.PlayerCamera].SetActive(false);
        // Sets every slot active or inactive and calls PhaseInit on each camera, hidden ones
        // included, so every camera's phase restarts on each switch. An unregistered slot throws
        // here.
        for (int type = 0; type < (int)CameraType.Num; type++)
        {
            if((int)cameraType == type)
            {
                mCamera[type].SetActive(true);
            }
            else
            {
                mCamera[type].SetActive(false);
            }
            mCamera[type].PhaseInit();
        }

        // Materials change only when the new camera's flag differs from the stored one. If the
        // previous camera reported false and the new one true, the underwater material is applied
        // once and the flag becomes true. Switching again to another true camera does nothing.
        if(mIsUnderWaterCamera != mCamera[(int)mCameraType].IsUnderWaterCamera)
        {
            if(mCamera[(int)mCameraType].IsUnderWaterCamera)
            {
                Singleton<FishManager>.Instance.ChangeFightFishUnderWaterMaterial();
            }
            else
            {
                Singleton<FishManager>.Instance.ChangeFightFishAquaticMaterial();
            }

            mIsUnderWaterCamera = mCamera[(int)mCameraType].IsUnderWaterCamera;
        }

        // These checks run after the loop, so each one is true only for the camera just selected.
        // Choosing BoatCamera therefore leaves both it and AnotherWindowCamera active.
        if(mCamera[(int)CameraType.BoatCamera].isActiveAndEnabled)
        {
            mCamera[(int)CameraType.AnotherWindowCamera].SetActive(true);
		}

		// Choosing CastingCamera also shows CastPointCamera and applies its fog at once, without
		// waiting for debug mode in Update.
		if (mCamera[(int)CameraType.CastingCamera].isActiveAndEnabled)
		{
			mCamera[(int)CameraType.CastPointCamera].SetActive(true);

            #region デバッグ用
            int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

            mCastPointCameraFog.SetFogEndDistance(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().CastPointCameraFogParam[_CourseType]);

            mCastPointCameraFog.SetFogColor(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().CastPointFogOnColor[_CourseType]);

            mCastPointCamera.backgroundColor = Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().CastPointCameraFogColor[_CourseType];
 
            RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishFightLightColor[_CourseType];
            #endregion

        }

        #region デバッグ用
        // No companion turns this camera on, so this block runs only when UnderwaterFightCamera
        // itself was selected.
        if (mCamera[(int)CameraType.UnderwaterFightCamera].isActiveAndEnabled)
        {
            int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

            mUnderFightCameraFog.SetFogEndDistance(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().UnderFightCameraFogParam[_CourseType]);

            mUnderFightCameraFog.SetFogColor(Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().UnderFightFogOnColor[_CourseType]);

            mUnderFightCamera.backgroundColor = Singleton<GameManager>.Instance.getCameraSettingParamTbl.getCameraSettingParam().UnderFightCameraFogColor[_CourseType];
 
            RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishFightLightColor[_CourseType];
        }
        #endregion

        // Choosing LandingCamera also shows FishViewCamera.
        if (mCamera[(int)CameraType.LandingCamera].isActiveAndEnabled)
        {
            mCamera[(int)CameraType.FishViewCamera].SetActive(true);

            #region デバッグ用
            int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

            RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishJumpLightColor[_CourseType];
            #endregion
        }

        if (mCamera[(int)CameraType.FishJumpCamera].isActiveAndEnabled)
        {
            #region デバッグ用
            int _CourseType = (int)Singleton<GameManager>.Instance.getCourseType();

            RenderSettings.ambientSkyColor = Singleton<GameManager>.Instance.getFishLightTbl.getFishLightParam().FishJumpLightColor[_CourseType];
            #endregion
        }
      
	}

    /// <summary>
    /// Returns whatever the slot holds, which is null if the selected type was never registered.
    /// </summary>
    public CameraBase getCurrentCamera()
    {
        return mCamera[(int)mCameraType];
    }

    /// <summary>
    /// Returns the same value as getCameraType_Type, cast to int.
    /// </summary>
    public int getCameraType()
    {
        return (int)mCameraType;
    }

    public CameraType getCameraType_Type()
    {
        return mCameraType;
    }

    public CastPointCamera getCastPointCamera()
    {
        return m_CastPointCamera;
    }

    public Camera getGUICamera()
    {
        return m_GUICamera;
    }
    
    /// <summary>
    /// Forwards to the camera in the slot; an unregistered slot throws.
    /// </summary>
    public void UpdateImmediately(CameraType cameraType)
    {
        mCamera[(int)cameraType].UpdateImmediately();
    }

    /// <summary>
    /// activeSelf reads only the object's own flag. It can be true while a parent is inactive,
    /// which isActiveAndEnabled in Update and ChangeCamera would report as false.
    /// </summary>
    public bool IsCameraActive(CameraType cameraType)
    {
        if(mCamera[(int)cameraType] == null)
        {
            return false;
        }
        return mCamera[(int)cameraType].gameObject.activeSelf;
    }

    public CameraBase GetCameraBase(CameraType cameraType)
    {
        if(mCamera[(int)cameraType] == null)
        {
            return null;
        }
        return mCamera[(int)cameraType];
    }

    /// <summary>
    /// The cast cannot fail once registered, because RegisterPlayerCamera accepts only a
    /// PlayerCamera. An empty slot is ignored.
    /// </summary>
    public void ChangePlayerCameraState(PlayerCamera.StateType state)
    {
        if (mCamera[(int)CameraType.PlayerCamera] == null)
        {
            return;
        }

        ((PlayerCamera)mCamera[(int)CameraType.PlayerCamera]).State = state;
    }

	/// <summary>
	/// Does nothing when the slot is empty.
	/// </summary>
	public void cameraSwing(CameraType cameraType)
	{
        if (mCamera[(int)cameraType] == null)
        {
            return;
        }

		mCamera[(int)cameraType].cameraSwing();
	}

	/// <summary>
	/// The first non-null registration wins; later calls and null arguments leave the slot as it
	/// is. Every Register method below follows this rule.
	/// </summary>
	public void RegisterPlayerCamera(PlayerCamera playerCamera)
	{
		if (mCamera[(int)CameraType.PlayerCamera] != null || playerCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.PlayerCamera] = playerCamera;
		// Only the PlayerCamera, FishHitCamera and FightCamera registrations hide the object at
		// once; the others keep their scene state until the next ChangeCamera.
		mCamera[(int)CameraType.PlayerCamera].gameObject.SetActive(false);
	}

	public void RegisterFishHitCamera(FishHitCamera fishHitCamera)
	{
		if (mCamera[(int)CameraType.FishHitCamera] != null || fishHitCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.FishHitCamera] = fishHitCamera;
		mCamera[(int)CameraType.FishHitCamera].gameObject.SetActive(false);
	}

	public void RegisterFightCamera(FightCamera fightCamera)
	{
		if (mCamera[(int)CameraType.FightCamera] != null || fightCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.FightCamera] = fightCamera;
		mCamera[(int)CameraType.FightCamera].gameObject.SetActive(false);
	}

	public void RegisterBoatCamera(BoatCamera boatCamera)
	{
		if (mCamera[(int)CameraType.BoatCamera] != null || boatCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.BoatCamera] = boatCamera;
	}

	public void RegisterAnotherWindowCamera(AnotherWindowCamera anotherWindowCamera)
	{
		if (mCamera[(int)CameraType.AnotherWindowCamera] != null || anotherWindowCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.AnotherWindowCamera] = anotherWindowCamera;
	}

	public void RegisterCastingCamera(CastingCamera castingCamera)
	{
		if (mCamera[(int)CameraType.CastingCamera] != null || castingCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.CastingCamera] = castingCamera;
	}

	public void RegisterCastingMoveCamera(CastingMoveCamera castingMoveCamera)
	{
		if (mCamera[(int)CameraType.CastingMoveCamera] != null || castingMoveCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.CastingMoveCamera] = castingMoveCamera;
	}

	public void RegisterUnderwaterFightCamera(UnderwaterFightCamera underwaterFightCamera)
	{
		if (mCamera[(int)CameraType.UnderwaterFightCamera] != null || underwaterFightCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.UnderwaterFightCamera] = underwaterFightCamera;
	}

	public void RegisterCastPointCamera(CastPointCamera castPointCamera)
	{
		if (mCamera[(int)CameraType.CastPointCamera] != null || castPointCamera == null)
		{
			return;
		}
		mCamera[(int)CameraType.CastPointCamera] = castPointCamera;
	}

    public void RegisterFightPlayerCamera(FightPlayerCamera fightPlayerCamera)
    {
        if (mCamera[(int)CameraType.FightPlayerCamera] != null || fightPlayerCamera == null)
        {
            return;
        }
        mCamera[(int)CameraType.FightPlayerCamera] = fightPlayerCamera;
    }

    public void RegisterAquaticCamera(AquaticCamera aquaticCamera)
    {
        if (mCamera[(int)CameraType.AquaticCamera] != null || aquaticCamera == null)
        {
            return;
        }
        mCamera[(int)CameraType.AquaticCamera] = aquaticCamera;
    }

    public void RegisterFishJumpCamera(FishJumpCamera fishJumpCamera)
    {
        if (mCamera[(int)CameraType.FishJumpCamera] != null || fishJumpCamera == null)
        {
            return;
        }
        mCamera[(int)CameraType.FishJumpCamera] = fishJumpCamera;
    }

    public void RegisterLandingCamera(LandingCamera landingCamera)
    {
        if (mCamera[(int)CameraType.LandingCamera] != null || landingCamera == null)
        {
            return;
        }
        mCamera[(int)CameraType.LandingCamera] = landingCamera;
    }

    public void RegisterFishViewCamera(FishViewCamera fishViewCamera)
    {
        if (mCamera[(int)CameraType.FishViewCamera] != null || fishViewCamera == null)
        {
            return;
        }
        mCamera[(int)CameraType.FishViewCamera] = fishViewCamera;
    }

	/// <summary>
	/// No null guard, unlike IsCameraActive, so this throws if CastingCamera is not registered.
	/// </summary>
	public bool getCastingCameraAcitive()
	{
		return mCamera[(int)CameraType.CastingCamera].gameObject.activeSelf;
	}

    public Transform getStageCameraManagerTransform()
    {
        return m_StageCameraManager;
    }

    /// <summary>
    /// Returns null both when the object is missing and when it is inactive, so callers can test a
    /// single value.
    /// </summary>
    public GameObject UnderwaterFightCamera
    {
        get{ if(m_UnderwaterFightCamera != null && m_UnderwaterFightCamera.activeSelf)  return m_UnderwaterFightCamera;  else  return null; }
    }

	/// <summary>
	/// Gives the underwater and surface fight cameras the same rotation value; neither slot is
	/// null-checked.
	/// </summary>
	public void SurfaceAndUnderCameraRotationReset(float rotation)
	{
		mCamera[(int)CameraType.UnderwaterFightCamera].ResetRotation(rotation);
		mCamera[(int)CameraType.FightCamera].ResetRotation(rotation);
	}

    /// <summary>
    /// Acts on the separately serialized mRewardsUnderwaterFightCamera, not on the
    /// UnderwaterFightCamera slot.
    /// </summary>
    public void SetRewardsUnderwaterFightCameraMode(UnderwaterFightCamera.Phase value)
    {
        mRewardsUnderwaterFightCamera.SetHookOffCameraMode(value);
    }

    public void InitMoveTime()
    {
        mRewardsUnderwaterFightCamera.InitMoveTime();
    }

    public GameObject GetFishJumpCamera()
    {
        return mCamera[(int)CameraType.FishJumpCamera].gameObject;
    }

    /// <summary>
    /// The cast holds because RegisterFishJumpCamera accepts only a FishJumpCamera; an empty slot
    /// returns null.
    /// </summary>
    public FishJumpCamera GetFishJumpCamera_CameraBase()
    {
        return (FishJumpCamera)mCamera[(int)CameraType.FishJumpCamera];
    }

    public Camera GetUnderFightCamera
    {
        get
        {
            return mUnderFightCamera;
        }
    }

    /// <summary>
    /// Reads from the serialized m_CastPointCamera, not from the registered CastPointCamera slot.
    /// </summary>
    public Vector3 GetFishRangeBoxPos()
    {
        return m_CastPointCamera.GetFishRangeBoxPos();
    }

    public UnderwaterFightCamera RewardsUnderwaterFightCamera
    {
        get
        {
            return mRewardsUnderwaterFightCamera;
        }
    }

    /// <summary>
    /// Only stored here; nothing in this class reads it.
    /// </summary>
    public bool IsFullScreen
    {
        get
        {
            return mIsFullScreen;
        }

        set
        {
            mIsFullScreen = value;
        }
    }
}
