/*
 * Destroys the parent GameObject in LateUpdate once the ParticleSystem on this object holds no
 * particles; without a ParticleSystem nothing happens.
 */
using UnityEngine;

//--------------------------------------------------------
// エフェクトが終了を検知してDestroyする
//--------------------------------------------------------
public class destroyEffectParent : MonoBehaviour {
	ParticleSystem m_particle;
	void Awake () {
		m_particle = GetComponent<ParticleSystem>();
	}
	
	void LateUpdate () {
		if( m_particle ){
			if( m_particle.particleCount == 0 ){
				Destroy(transform.parent.gameObject);
			}
		}
	}
}
