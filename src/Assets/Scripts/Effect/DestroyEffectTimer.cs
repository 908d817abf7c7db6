/*
 * Destroys this GameObject in the first Update where the serialized timer is at or below zero,
 * only if a ParticleSystem is attached.
 */
using UnityEngine;

//--------------------------------------------------------
// エフェクトが終了を検知してDestroyする
//--------------------------------------------------------
public class DestroyEffectTimer : MonoBehaviour {
	ParticleSystem m_particle;
	[SerializeField] float mTimer = 0.5f;
	
	void Awake () {
		m_particle = GetComponent<ParticleSystem>();
	}

	void Update () {
		if( m_particle ){
			if( mTimer <= 0 ){
				Destroy(this.gameObject);
			}
		}
		// This runs after the check, so destruction comes one frame after the timer passes zero.
		mTimer -= Time.deltaTime;
	}
}
