/*
 * Pushes the hook's Rigidbody forward along the parent lure while the player reels in, and pins
 * the hook's local y and z while the lure is in an action. Awake must record the starting local
 * position before Update uses it.
 */
using UnityEngine;

/// <summary>
/// フックへの物理ジョイントの力を追加するクラス（ルアー用のみ）
/// </summary>
public class HookAddForce : MonoBehaviour {
	

	[SerializeField]
	private GameObject m_ParentLure;	// このクラスが定義されたオブジェクトの親オブジェクトのルアー

	[SerializeField]
	private float m_Force;	// ルアーから追加される力

	private Vector3 mInitLocalPosition;


	[SerializeField]
	private bool m_IsDebugForceTest = true;


	void Awake (){
		mInitLocalPosition = transform.localPosition;
	}

	void Update ()
	{
        // アクション中はローカル位置を固定
        if( Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction )
        {
    		// Only x stays free; y and z snap back to the values recorded in Awake.
    		transform.localPosition = new Vector3( transform.localPosition.x,
                                                   mInitLocalPosition.y,
                                                   mInitLocalPosition.z );
        }

		// リールを巻いている間はルアーの前方へ力を加える
		if( Singleton<PlayerManager>.Instance.Player.ReelIn
		   && ( m_ParentLure != null ) 
		   && ( GetComponent<Rigidbody>() != null ))
		{
			// VelocityChange ignores mass, so each frame adds m_Force units of velocity along the
			// lure's forward axis.
			GetComponent<Rigidbody>().AddForce( m_ParentLure.transform.forward * m_Force, ForceMode.VelocityChange );
		}
	}
}
