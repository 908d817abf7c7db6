/*
 * Spawns effect prefabs chosen by an EffectType and drives one GUI particle system. Each enum
 * value, as an integer, indexes the serialized m_Effect array. Start multiplies that GUI system's
 * maximum start size by the horizontal resolution scale and uses the result as its constant size.
 * callEffect_GUI later sets its simulation speed and shows or hides it.
 */
using UnityEngine;

/// <summary>
/// エフェクトマネージャー
/// 
/// 必ず、turikichi_title.unityで取得できるようにしておく事！
/// </summary>
public class EffectManager : Singleton<EffectManager> {
	[SerializeField] GameObject[] m_Effect;

	[SerializeField][Header("GUIのエフェクト")] ParticleSystem m_GUIEffects;

	public enum EffectType{
		Appeal,
		Splash00,
		Splash01,
		Ripple,
		Spray00,
		Spray01,
		Spray02,
		Spray03,
		Spray04,
		Spray05,
		Spray06,
		Flash,
		Bubble,
		Bubble_fish,
		Bubble_fish_00,
	}

	void Start()
	{
		ParticleSystem.MainModule mainModule = this.m_GUIEffects.main;
		{
			ParticleSystem.MinMaxCurve startSize = mainModule.startSize;
			// Example: a constantMax of 1 with a scale x of 2 gives a constant start size of 2.
			startSize.constantMax *= Utility.GetResolutionScale().x;
			startSize.constant = startSize.constantMax;
			mainModule.startSize = startSize;
		}
	}

	void Update () {
	}

	// 手元のエフェクトを呼出し
	// 親子関係
	public GameObject callEffect(EffectType effectType, GameObject parent){
		// Every enum value needs a slot in m_Effect. An empty slot returns null instead of an
		// effect.
		if( m_Effect[(int)effectType] != null ){
			// 作成
			GameObject tmpObj = Instantiate( m_Effect[(int)effectType], this.transform.position, Quaternion.identity) as GameObject;
			// 親子関係
			tmpObj.transform.parent = parent.transform;
			// 表示場所の初期化(起点を親と同じ場所)
			tmpObj.transform.position = parent.transform.position;
			return tmpObj;

		}
		return null;
	}

	// 手元のエフェクトを呼出し
	// 場所指定
	public GameObject callEffect(EffectType effectType, Vector3 position){
		if( m_Effect[(int)effectType] != null ){
			// 作成
			GameObject tmpObj = Instantiate( m_Effect[(int)effectType], this.transform.position, Quaternion.identity) as GameObject;
			// 表示場所の初期化(起点を親と同じ場所)
			tmpObj.transform.position = position;
			return tmpObj;
		}
		return null;
	}

	// GUIのエフェクトを呼出し
	public void callEffect_GUI(float speed, bool active){
		ParticleSystem.MainModule mainModule = this.m_GUIEffects.main;
		{
			mainModule.simulationSpeed = speed;
		}
		// The speed is set even when hiding, so it applies the next time the system is shown.
		this.m_GUIEffects.gameObject.SetActive( active );
	}
}
