/*
 * Drives the player's body and face Animators together and swaps the face model and the face and
 * clothes textures. Awake takes the body Animator. ChangeDressTexture instantiates the face under
 * the body, and Start calls it with the equipped items when no face exists yet. Each state method
 * sets the same Animator bools on both slots, skipping empty ones. startAnimation records the last
 * state, so a newly swapped face joins the body's motion.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのモデル（顔・体のアニメーションと着せ替え）
/// </summary>
public class PlayerModel : MonoBehaviour
{
	public enum AnimatorType
	{
		Face = 0,
		Body = 1,
	}
	/// <summary>
	/// Must equal the number of AnimatorType values, because it sizes mAnimator and bounds every
	/// loop.
	/// </summary>
	const int AnimatorMax = 2;

	[SerializeField]
	private DressInfoTbl	m_DressInfoTbl;			//着せ替え情報テーブル
	[SerializeField]
	private GameObject		m_Body;					//体（顔はこの下に生成する）

	private GameObject		m_Face;
	private Animator[]		mAnimator = new Animator[AnimatorMax];
	/// <summary>
	/// The last state passed to startAnimation, replayed on a new face.
	/// </summary>
	private string			mCurrentAnimation = "boat_sitting";

	void Awake()
	{
		if( m_Body )
		{
			mAnimator[(int)AnimatorType.Body] = m_Body.GetComponent<Animator>();
		}
	}

	void Start()
	{
		// 顔がまだなければ装備中の顔・服にする
		if( m_Face == null && Singleton<GameManager>.IsCreateAlive )
		{
			// Skipped when a face already exists or GameManager is not alive. In that case no face
			// appears until ChangeDressTexture is called from outside.
			ChangeDressTexture( Singleton<GameManager>.Instance.PlayerData.getEquipFace(),
			                    Singleton<GameManager>.Instance.PlayerData.getEquipClothes() );
		}
	}

	/// <summary>
	/// 顔モデルと顔・服のテクスチャを変える
	/// </summary>
	public void ChangeDressTexture( int face, int clothes )
	{
		// Without the table or the body nothing changes, and the old face is kept as well.
		if( m_DressInfoTbl == null || m_Body == null )
		{
			return;
		}

		DressInfoTbl.DressInfo faceInfo = m_DressInfoTbl.getDressInfo( face );
		DressInfoTbl.DressInfo clothesInfo = m_DressInfoTbl.getDressInfo( clothes );

		// The old face and its Animator slot are cleared before loading. If the new model fails to
		// load, only the body animates.
		if( m_Face )
		{
			Destroy( m_Face );
			m_Face = null;
			mAnimator[(int)AnimatorType.Face] = null;
		}

		// The table's model name both loads the prefab and, below, finds the face mesh child.
		GameObject faceModel = Resources.Load<GameObject>( "Face/" + faceInfo.faceUseModel );
		if( faceModel )
		{
			m_Face = (GameObject)Instantiate( faceModel, Vector3.zero, Quaternion.Euler( 0.0f, 0.0f, 0.0f ) );
			// Parenting and then resetting the local pose puts the face at the body's origin,
			// whatever world pose Instantiate used.
			m_Face.transform.parent = m_Body.transform;
			m_Face.transform.localPosition = Vector3.zero;
			m_Face.transform.localRotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );

			Transform faceMesh = m_Face.transform.Find( "orj_ctr:" + faceInfo.faceUseModel );
			if( faceMesh && faceMesh.GetComponent<SkinnedMeshRenderer>() )
			{
				// Accessing .material gives this renderer its own material instance before the
				// texture is set.
				faceMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load( "Texture/Face/" + faceInfo.faceTexturePath ) as Texture;
			}
			mAnimator[(int)AnimatorType.Face] = m_Face.GetComponent<Animator>();
		}

		Transform bodyMesh = m_Body.transform.Find( "orj_ctr:bass3_pl_body00" );
		if( bodyMesh && bodyMesh.GetComponent<SkinnedMeshRenderer>() )
		{
			bodyMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load( "Texture/Clothes/" + clothesInfo.bodyTexturePath ) as Texture;
		}

		// 付け替えた顔も体と同じモーションにする
		if( mAnimator[(int)AnimatorType.Face] )
		{
			mAnimator[(int)AnimatorType.Face].Play( mCurrentAnimation );
		}
	}

	/// <summary>
	/// 指定アニメーション
	/// </summary>
	public void startAnimation( string animation )
	{
		mCurrentAnimation = animation;
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				mAnimator[i].Play( animation );
			}
		}
	}

	/// <summary>
	/// Clears every cast and retrieve bool. With isForcePlay it also plays boat_sitting through
	/// startAnimation, which records it as current.
	/// </summary>
	public void StateWait( bool isForcePlay )
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				mAnimator[i].SetBool( "IsCast", false );
				mAnimator[i].SetBool( "IsCastLoop", false );
				mAnimator[i].SetBool( "IsCastFront", false );
				mAnimator[i].SetBool( "IsCastBack", false );
				mAnimator[i].SetBool( "IsCastThrow", false );
				mAnimator[i].SetBool( "IsStandRitriave", false );
				mAnimator[i].SetBool( "IsRitriave", false );
			}
		}

		if( isForcePlay )
		{
			startAnimation( "boat_sitting" );
		}
	}

	public void StateCastLoop()
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				mAnimator[i].SetBool( "IsCastLoop", true );
				mAnimator[i].SetBool( "IsCastFront", false );
				mAnimator[i].SetBool( "IsCastBack", false );
			}
		}
	}

	public void StateCastThrow()
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				mAnimator[i].SetBool( "IsCast", true );
				mAnimator[i].SetBool( "IsCastThrow", true );
			}
		}
	}

	// 待機＆発見
	public void StateWaitRitriave()
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				mAnimator[i].SetBool( "IsCastLoop", false );
				mAnimator[i].SetBool( "IsCastThrow", false );
				mAnimator[i].SetBool( "IsStandRitriave", true );
			}
		}
	}

	public void StateRitriave()
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				mAnimator[i].SetBool( "IsRitriave", true );
			}
		}
	}

	// リトリーブのモーションの向きを指定
	public void RitriaveDirection( Player.Direction direction )
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				// A listed direction sets exactly one flag true. Any other Direction value clears
				// all six.
				mAnimator[i].SetBool( "FlgRitriaveF", direction == Player.Direction.Front );
				mAnimator[i].SetBool( "FlgRitriaveL", direction == Player.Direction.Left );
				mAnimator[i].SetBool( "FlgRitriaveR", direction == Player.Direction.Right );

				mAnimator[i].SetBool( "FlgRitriaveFU", direction == Player.Direction.FrontUp );
				mAnimator[i].SetBool( "FlgRitriaveLU", direction == Player.Direction.LeftUp );
				mAnimator[i].SetBool( "FlgRitriaveRU", direction == Player.Direction.RightUp );
			}
		}
	}

	public void SetMotionSpeed( float speed )
	{
		for( int i = 0; i < AnimatorMax; ++i )
		{
			if( mAnimator[i] )
			{
				// Sets the same playback speed on both animators; 1 is normal speed.
				mAnimator[i].speed = speed;
			}
		}
	}
}
