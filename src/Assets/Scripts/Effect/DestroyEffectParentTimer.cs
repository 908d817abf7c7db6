/*
 * Counts a serialized timer down by frame time and destroys the parent GameObject once it reaches
 * zero, but only when a ParticleSystem is attached; disabling the component also destroys the
 * parent.
 */
using UnityEngine;

//--------------------------------------------------------
// エフェクトが終了を検知してDestroyする
//--------------------------------------------------------
public class DestroyEffectParentTimer : MonoBehaviour {
	ParticleSystem m_particle;
	[SerializeField] float mTimer = 0.5f;
	
	void Awake () {
		m_particle = GetComponent<ParticleSystem>();
	}

	void OnDisable(){
		Destroy(transform.parent.gameObject);
	}

	void LateUpdate () {
		if( m_particle ){
			if( mTimer <= 0){
				Destroy(transform.parent.gameObject);
			}
		}
		// This runs after the check, so with 0.5 the parent goes on the frame after the total
		// reaches 0.5 seconds.
		mTimer -= Time.deltaTime;
	}
}
