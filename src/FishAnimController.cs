/*
 * Drives a fish's Animator from a fixed table of motion names, each used both as a bool parameter
 * and as a state name. changeMotion and Play clear every bool, pick one motion by index, and
 * record the previous and current names. The other members query the Animator's bools, its speed,
 * or whether a jump has finished. Most methods use the Animator found in Awake without checking
 * it.
 */
using UnityEngine;

public class FishAnimController : MonoBehaviour {

	//Animation assign
	private Animator		m_Animator;
	private float			mDelayTime			= 0f;


	//Motions
	private string[]		MotionName = new string[]{"Swim00", "Swim02", "Swim03", "Abare00", "Abare01", "Abare02", "Jump00", "Jump01", "Jump02", "TurnLeft", "TurnRight", "Landing00"};
	private string 			mOldMotion = string.Empty;
	private string 			mNowMotion = string.Empty;



	void Awake ()
	{
		if( GetComponent<Animator>() )					m_Animator = GetComponent<Animator>();
	}


	void Start ()
	{

	}


	void Update ()
	{

	}




	//--- Functions ---
	public bool		isEndJumpAnimation()
	{
		// The timer accumulates across calls, so the first 0.5 s after a reset report false. After
		// that, the result is true only while layer 0's normalizedTime is between 1.0 and 1.5, and
		// a true result resets the timer.
		mDelayTime +=Time.deltaTime;
		if( mDelayTime <= 0.5f )
		{
			return false;
		}
		else
		{
			if( 1.0f <= m_Animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime ) 
			{
				if( m_Animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime <= 1.5f ) 
				{
					mDelayTime = 0f;
					return true;
				}
			}
		}
		return false;
	}


	public void		changeMotion( int motionIndex )
	{
		mOldMotion = mNowMotion;

		for( int i=0 ; i<MotionName.Length ; i++ )
			m_Animator.SetBool( MotionName[i], false );

		// motionIndex must be 0 to 11; for example, 6 selects "Jump00".
		m_Animator.SetBool( MotionName[motionIndex], true );
		mNowMotion = MotionName[motionIndex];
	}


	public bool		GetBool( string motionName )
	{
		return m_Animator.GetBool( motionName );
	}

	
	public string	GetNowMotion()
	{
		string nowMotion = string.Empty;
		// If several bools are set, the last one in table order wins; if none is set, the result
		// is empty.
		for( int i=0 ; i<MotionName.Length ; i++ )
		{
			if( m_Animator.GetBool( MotionName[i] ) )
				nowMotion = MotionName[i];
		}

		return nowMotion;
	}


	public void		Play( int motionIndex )
	{
		mOldMotion = mNowMotion;

		for( int i=0 ; i<MotionName.Length ; i++ )
			m_Animator.SetBool( MotionName[i], false );

		// Play switches directly to the state and leaves every bool false.
		m_Animator.Play( MotionName[motionIndex] );
		mNowMotion = MotionName[motionIndex];
	}
	public void		setAnimSpeed( float speed )
	{
		if( m_Animator )
		{
			m_Animator.speed = speed;
		}
	}
	public float	GetSpeed
	{
		get
		{
			if( m_Animator )
			{
				return m_Animator.speed;
			}
			// A speed of -1 means no Animator was found.
			return -1;
		}
	}


	public bool 	GetIsRampageMotion()
	{
		if( m_Animator.GetBool( "Abare00" ) ) return true;
		if( m_Animator.GetBool( "Abare01" ) ) return true;
		if( m_Animator.GetBool( "Abare02" ) ) return true;
		
		return false;
	}

	public string OldMotion{
		get{ return mOldMotion;} 
	}

	public string NowMotion{
		get{ return mNowMotion;} 
	}

}
