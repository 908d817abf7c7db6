/*
 * Drives an NPC angler's face and body Animators through bool parameters and passes each casting
 * phase on to its NPCBassLure. setAnimator fills the two Animator slots, and every state method
 * then loops over both slots, skipping any that are empty. A cast runs StateCastHold, then
 * StateCastThrow, which AnimatorReceiveCastHoldEnd also triggers, while AnimatorReceiveLureMove
 * applies the lure's first force. StateWait clears the cast and retrieve flags and resets the
 * lure. The retrieve methods set a stand or retrieve flag, and the direction methods pick exactly
 * one of six direction flags.
 */
using UnityEngine;
using System.Collections;

public class ComputerModel : MonoBehaviour
{
    /// <summary>
    /// The values match the slots setAnimator writes: Face is slot 0 and Body is slot 1.
    /// </summary>
    public enum AnimatorType
    {
        Face = 0,
        Body = 1,
    }
    /// <summary>
    /// Sets the size of mAnimator and the bound of every loop, so it must stay equal to the number
    /// of AnimatorType entries.
    /// </summary>
    const int AnimatorMax = 2;

    [SerializeField]
    LureInfo.RodType _RodType;			    // ロッドの種類(リールの位置で変わるぞ)

    [SerializeField]
    private int _CastLoop = 3;					//キャストループ回数

    NonPlayerCharacter mPlayer;
    bool mAnimationReel;				        // リール回しているか

    /// <summary>
    /// Both slots are null until setAnimator runs. The `if (mAnimator[i])` checks use Unity's
    /// object truth test, which skips null or destroyed animators.
    /// </summary>
    private Animator[] mAnimator = new Animator[AnimatorMax];
    [SerializeField]
    private NPCBassLure     _BassLure;			    //プレイヤールアー

    private int mCastLoopCount = 0;				//キャストループカウンター

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Clears the six cast and retrieve bools on both animators. With isForcePlay it also jumps
    /// straight to the "boat_sitting" state instead of waiting for the controller's transitions.
    /// </summary>
    public void StateWait( bool isForcePlay )
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsCast", false );
                mAnimator[i].SetBool( "IsCastLoop", false );
                mAnimator[i].SetBool( "IsCastFront", false );
                mAnimator[i].SetBool( "IsCastBack", false );
                mAnimator[i].SetBool( "IsCastThrow", false );
                mAnimator[i].SetBool( "IsRitriave", false );

            }
        }

        if(isForcePlay)
        {
            for ( int i = 0; i < AnimatorMax; ++i )
            {
                if ( mAnimator[i])
                {
                    mAnimator[i].Play( "boat_sitting" );
                }
            }
        }
        // Runs even when no animator is set, so the lure returns to its start state in every case.
        _BassLure.Reset();
    }

    /// <summary>
    /// 指定アニメーション
    /// </summary>
    /// <param name="animation"></param>
    public void startAnimation(string animation)
    {
        // Plays the named state at once on every animator that is set, bypassing the bool-driven
        // transitions.
        for (int i = 0; i < AnimatorMax; ++i)
        {
            if (mAnimator[i])
            {
                mAnimator[i].Play(animation);
            }
        }
    }


    /// <summary>
    /// Turns on the loop and clears both swing flags, and zeroes the counter that
    /// AnimationCastingChage increases.
    /// </summary>
    public void StateCastLoop()
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsCastLoop", true );
                mAnimator[i].SetBool( "IsCastFront" , false );
                mAnimator[i].SetBool( "IsCastBack" , false );
           }
        }

        mCastLoopCount = 0;

        _BassLure.StartCastLoop();
    }

    /// <summary>
    /// Waits one second and then flips the swing direction. If IsCastFront was set, it moves to
    /// back and counts one loop; otherwise it moves to front.
    /// </summary>
    IEnumerator AnimationCastingChage()
    {
        float timer = 0.0f;
        bool isFront = false;

        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                // Each assignment overwrites the one before, so when both animators exist the
                // body's flag decides the direction.
                isFront = mAnimator[i].GetBool( "IsCastFront" );
            }
        }

        if ( isFront )
        {
            timer = 1f;
        }
        else
        {
            timer = 1f;
        }

        // WaitForSeconds uses scaled time, so Time.timeScale stretches this delay.
        yield return new WaitForSeconds( timer );

        if ( isFront )
        {
            for ( int i = 0; i < AnimatorMax; ++i )
            {
                if ( mAnimator[i])
                {
                    mAnimator[i].SetBool( "IsCastFront", false );
                    mAnimator[i].SetBool( "IsCastBack", true );
                }
            }

            // Only front-to-back flips are counted. Starting from front, two calls go front→back
            // (count 1) and then back→front (count still 1).
            mCastLoopCount++;
        }
        else
        {
            for ( int i = 0; i < AnimatorMax; ++i )
            {
                if ( mAnimator[i])
                {
                    mAnimator[i].SetBool( "IsCastFront", true );
                    mAnimator[i].SetBool( "IsCastBack", false );
                }
            }
        }
    }

    /// <summary>
    /// Raises IsCast on both animators and starts the lure's hold phase.
    /// </summary>
    public void StateCastHold()
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsCast", true );
            }
        }

        _BassLure.StartCastHold();
    }

    /// <summary>
    /// Sets IsCastThrow and then launches the lure, so the model and the lure start the throw
    /// together.
    /// </summary>
    public void StateCastThrow()
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsCastThrow", true );
            }
        }

        // ルアー投げ
        _BassLure.StartCastThrow();
    }

    /// <summary>
    /// 初回キャスティング中
    /// </summary>
    public void AnimatorReceiveLureMove()
    {
        // Gives the lure its first push once the casting motion reaches the release.
        _BassLure.FirstAddFource();
    }

    /// <summary>
    /// キャスティングホールドモーション終了
    /// </summary>
    public void AnimatorReceiveCastHoldEnd()
    {
        // Ending the hold moves straight into the throw.
        StateCastThrow();
    }

    public void AnimatorReceiveCastThrowEnd()
    {
    }

    // 待機＆発見
    public void StateWaitRitriave()
    {
        // Sets IsStandRitriave on both animators. Other flags are left as they are.
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsStandRitriave", true );
            }
        }
    }

    // モーションを指定
    public void WaitRitriaveDirection( NonPlayerCharacter.NPCDirection direction )
    {
        // 全てのフラグをリセットする
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            // Clears all six direction flags first, so only the flag set below stays true.
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "FlgRitriaveF", false );
                mAnimator[i].SetBool( "FlgRitriaveL", false );
                mAnimator[i].SetBool( "FlgRitriaveR", false );

                mAnimator[i].SetBool( "FlgRitriaveFU", false );
                mAnimator[i].SetBool( "FlgRitriaveLU", false );
                mAnimator[i].SetBool( "FlgRitriaveRU", false );
            }
        }

        // Sets playback back to normal speed so an earlier SetMotionSpeed value does not carry
        // over into the new direction.
        SetMotionSpeed( 1f );

        // Coroutines started by name can be stopped by that name. Stopping first keeps a single
        // AnimationChangeWait running and restarts its 0.8-second wait.
        StopCoroutine( "AnimationChangeWait" );
        StartCoroutine( "AnimationChangeWait" );

        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                // Sets exactly one flag for the six listed directions; any other value leaves all
                // six cleared.
                switch ( direction )
                {
                case NonPlayerCharacter.NPCDirection.Front:
                    mAnimator[i].SetBool( "FlgRitriaveF", true );
                    break;
                case NonPlayerCharacter.NPCDirection.Left:
                    mAnimator[i].SetBool( "FlgRitriaveL", true );
                    break;
                case NonPlayerCharacter.NPCDirection.Right:
                    mAnimator[i].SetBool( "FlgRitriaveR", true );
                    break;

                case NonPlayerCharacter.NPCDirection.FrontUp:
                    mAnimator[i].SetBool( "FlgRitriaveFU", true );
                    break;
                case NonPlayerCharacter.NPCDirection.LeftUp:
                    mAnimator[i].SetBool( "FlgRitriaveLU", true );
                    break;
                case NonPlayerCharacter.NPCDirection.RightUp:
                    mAnimator[i].SetBool( "FlgRitriaveRU", true );
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets IsRitriave; StateWait is what clears it again.
    /// </summary>
    public void StateRitriave()
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsRitriave", true );
            }
        }
    }
    /// <summary>
    /// Follows the same steps as WaitRitriaveDirection: clear the six flags, reset the speed,
    /// restart the wait, then set one flag.
    /// </summary>
    public void RitriaveDirection( NonPlayerCharacter.NPCDirection direction )
    {
        // 全てのフラグをリセットする
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "FlgRitriaveF", false );
                mAnimator[i].SetBool( "FlgRitriaveL", false );
                mAnimator[i].SetBool( "FlgRitriaveR", false );

                mAnimator[i].SetBool( "FlgRitriaveFU", false );
                mAnimator[i].SetBool( "FlgRitriaveLU", false );
                mAnimator[i].SetBool( "FlgRitriaveRU", false );
            }
        }

        SetMotionSpeed( 1f );

        StopCoroutine( "AnimationChangeWait" );
        StartCoroutine( "AnimationChangeWait" );

        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                switch ( direction )
                {
                case NonPlayerCharacter.NPCDirection.Front:
                    mAnimator[i].SetBool( "FlgRitriaveF", true );
                    break;
                case NonPlayerCharacter.NPCDirection.Left:
                    mAnimator[i].SetBool( "FlgRitriaveL", true );
                    break;
                case NonPlayerCharacter.NPCDirection.Right:
                    mAnimator[i].SetBool( "FlgRitriaveR", true );
                    break;

                case NonPlayerCharacter.NPCDirection.FrontUp:
                    mAnimator[i].SetBool( "FlgRitriaveFU", true );
                    break;
                case NonPlayerCharacter.NPCDirection.LeftUp:
                    mAnimator[i].SetBool( "FlgRitriaveLU", true );
                    break;
                case NonPlayerCharacter.NPCDirection.RightUp:
                    mAnimator[i].SetBool( "FlgRitriaveRU", true );
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Scales the playback rate of both animators; 1 is normal speed and 0 freezes them.
    /// </summary>
    public void SetMotionSpeed( float speed )
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].speed = speed;
            }
        }
    }

    // リトリーブのモーション変更待機
    IEnumerator AnimationChangeWait()
    {
        // Only waits 0.8 seconds and sets no state, so whether it is running is the only thing it
        // tracks.
        yield return new WaitForSeconds( 0.8f );
    }

    public LureInfo.RodType RodType
    {
        get { return _RodType;}
    }

    public NPCBassLure Lure
    {
        get { return _BassLure; }
    }

    /// <summary>
    /// Write-only; it just stores the reel flag.
    /// </summary>
    public bool AnimationReel
    {
        set { mAnimationReel = value; }
    }

    /// <summary>
    /// Clears IsCast, IsCastThrow, IsStandRitriave and FlgRitriaveF on both animators.
    /// </summary>
    public void testMotion()
    {
        for ( int i = 0; i < AnimatorMax; ++i )
        {
            if ( mAnimator[i])
            {
                mAnimator[i].SetBool( "IsCast", false );
                mAnimator[i].SetBool( "IsCastThrow", false );
                mAnimator[i].SetBool( "IsStandRitriave", false );
                mAnimator[i].SetBool( "FlgRitriaveF", false );
            }
        }
    }

    /// <summary>
    /// Face goes into slot 0 and body into slot 1. Either may be null, and loops then skip that
    /// slot.
    /// </summary>
    public void setAnimator( Animator face, Animator body )
    {
        mAnimator[0] = face;
        mAnimator[1] = body;
    }
}
