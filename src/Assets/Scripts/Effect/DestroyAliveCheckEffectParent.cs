/*
 * Destroys the parent GameObject once the ParticleSystem on this object reports IsAlive as false;
 * without a ParticleSystem nothing is destroyed.
 */
using UnityEngine;

//--------------------------------------------------------
// エフェクトが終了を検知してDestroyする(再生終了後自動で変更したエフェクトを対象)
//--------------------------------------------------------
public class DestroyAliveCheckEffectParent : MonoBehaviour {
	ParticleSystem m_particle;
	
	void Awake () {
		m_particle = GetComponent<ParticleSystem>();
	}
	
	void LateUpdate () {
		if( m_particle ){
			if( !m_particle.IsAlive() ){
				Destroy(transform.parent.gameObject);
			}
		}
	}
}
