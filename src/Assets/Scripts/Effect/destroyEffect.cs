/*
 * Destroys this GameObject when its ParticleSystem holds no particles during Update, or as soon as
 * the component is disabled.
 */
using UnityEngine;

//--------------------------------------------------------
// エフェクトが終了を検知してDestroyする
//--------------------------------------------------------
public class destroyEffect : MonoBehaviour {
	ParticleSystem m_particle;
	void Awake () {
		m_particle = GetComponent<ParticleSystem>();
	}

	private void OnDisable() {
		Destroy(gameObject);
	}

	void Update () {
		if( m_particle ){
			// particleCount is zero whenever no particle exists, including frames before the first
			// one is emitted.
			if( m_particle.particleCount == 0 ){
				Destroy(gameObject);
			}
		}
	}
}
