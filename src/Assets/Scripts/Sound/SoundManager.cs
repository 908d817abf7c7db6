/*
 * Plays looping BGM on one AudioSource per channel and SE on a growing pool of AudioSources. Clips
 * are loaded by name from Resources and cached. Update runs the BGM fades: each frame a channel's
 * fade rate moves by its fade speed, and the volume is set to rate times the master BGM volume. A
 * fade-out that reaches zero stops the track and fades in any queued next track. Only the
 * singleton instance survives scene loads, and sources are created as children when first needed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンド管理(BGM・SE)
/// BGMは Resources/Sound/BGM/、SEは Resources/Sound/SE/ のクリップを名前で鳴らす
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	//==========================================================================
	//定数定義
	//==========================================================================
	private const string BGMPath = "Sound/BGM/";
	private const string SEPath = "Sound/SE/";

	// BGMの再生チャンネル
	public enum BGMType {
		Primary = 0,
		Num = 1,
	}

	// BGMのフェード状態
	private enum FadeState {
		None = 0,
		FadeOut = 1,	// フェードアウト後に停止(次の曲があれば続けてフェードイン)
		FadeIn = 2,
	}

	// 止めるまで鳴り続けるSE(StopSEで止めている音)
	[SerializeField]
	private string[] m_LoopSEName = new string[]{ "seBoatmove", "seReel" };

	/// <summary>
	/// The properties clamp these master volumes to 0..1.
	/// </summary>
	private float mBGMVolume = 1f;
	private float mSEVolume = 1f;

	private AudioSource[] mBGMSource = new AudioSource[(int)BGMType.Num];
	private string[] mBGMName = new string[(int)BGMType.Num];
	private string[] mNextBGMName = new string[(int)BGMType.Num];
	private FadeState[] mFadeState = new FadeState[(int)BGMType.Num];
	/// <summary>
	/// The fade speed is applied per frame, so fade length depends on frame rate: speed 0.02 takes
	/// 50 frames to go from 1 to 0.
	/// </summary>
	private float[] mFadeSpeed = new float[(int)BGMType.Num];		// 1フレームの音量変化(0-1)
	/// <summary>
	/// This has one element set to 1. Its length must match BGMType.Num because every loop indexes
	/// it by channel.
	/// </summary>
	private float[] mFadeRate = new float[]{ 1f };					// BGMVolumeに掛ける割合(0-1) BGMType.Num分

	private List<AudioSource> mSESource = new List<AudioSource>();
	/// <summary>
	/// Parallel to mSESource: entry i names the SE last started on source i, or null after a stop.
	/// </summary>
	private List<string> mSEName = new List<string>();
	/// <summary>
	/// Keys include the folder, so a BGM and an SE with the same name do not collide.
	/// </summary>
	private Dictionary<string, AudioClip> mClip = new Dictionary<string, AudioClip>();

	void Awake()
	{
		// A second manager destroys itself, so only the singleton instance is kept across scene
		// loads.
		if( this == Instance )
		{
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			return;
		}
	}

	void Update()
	{
		for( int i = 0; i < (int)BGMType.Num; ++i ) {
			if( mBGMSource[i] == null ) {
				continue;
			}
			switch( mFadeState[i] ) {
			case FadeState.FadeOut:
				// For example, rate 1 with speed 0.25 reaches 0 on the fourth frame. The track
				// then stops, and a queued name starts its fade-in from rate 0.
				mFadeRate[i] -= mFadeSpeed[i];
				if( mFadeRate[i] <= 0f ) {
					mFadeRate[i] = 0f;
					mBGMSource[i].Stop();
					mBGMName[i] = null;
					mFadeState[i] = FadeState.None;
					if( mNextBGMName[i] != null ) {
						string next = mNextBGMName[i];
						mNextBGMName[i] = null;
						StartFadeIn( (BGMType)i, next );
					}
				}
				break;
			case FadeState.FadeIn:
				mFadeRate[i] += mFadeSpeed[i];
				if( mFadeRate[i] >= 1f ) {
					mFadeRate[i] = 1f;
					mFadeState[i] = FadeState.None;
				}
				break;
			}
			// The volume is rewritten every frame even with no fade, keeping it at rate times
			// master.
			mBGMSource[i].volume = mFadeRate[i] * mBGMVolume;
		}
	}

	//==========================================================================
	// 音量(0-1)
	//==========================================================================
	public float BGMVolume {
		get {
			return mBGMVolume;
		}
		set {
			mBGMVolume = Mathf.Clamp01( value );
			for( int i = 0; i < (int)BGMType.Num; ++i ) {
				if( mBGMSource[i] != null ) {
					mBGMSource[i].volume = mFadeRate[i] * mBGMVolume;
				}
			}
		}
	}
	public float SEVolume {
		get {
			return mSEVolume;
		}
		set {
			mSEVolume = Mathf.Clamp01( value );
			for( int i = 0; i < mSESource.Count; ++i ) {
				// The new volume applies at once to every pooled source, including ones that are
				// playing.
				mSESource[i].volume = mSEVolume;
			}
		}
	}

	//==========================================================================
	// BGM
	//==========================================================================
	// すぐに再生する(同じ曲が流れていればそのまま)
	public void PlayBGM( string bgmName, BGMType type )
	{
		int index = (int)type;
		AudioSource source = GetBGMSource( type );
		// Cancels any fade and queued track and restores the full rate before playing.
		mFadeState[index] = FadeState.None;
		mNextBGMName[index] = null;
		mFadeRate[index] = 1f;
		// The same track, if still playing, is left running and only its volume is reset.
		if( mBGMName[index] == bgmName && source.isPlaying ) {
			source.volume = mBGMVolume;
			return;
		}
		AudioClip clip = LoadClip( BGMPath, bgmName );
		// An empty or missing name returns here, after the fade state above has already been
		// reset.
		if( clip == null ) {
			return;
		}
		source.clip = clip;
		source.loop = true;
		source.volume = mBGMVolume;
		source.Play();
		mBGMName[index] = bgmName;
	}
	// 音量を指定して再生する
	public void PlayBGM( string bgmName, BGMType type, float volume )
	{
		// Sets the master BGM volume, which affects every channel.
		BGMVolume = volume;
		PlayBGM( bgmName, type );
	}

	// 今の曲をフェードアウトしてからフェードインで再生する
	// フェード中は受け付けずfalseを返す
	public bool PlayFadeBGM( string bgmName, BGMType type, float fadeSpeed )
	{
		int index = (int)type;
		// Any fade in progress rejects the request with false.
		if( mFadeState[index] != FadeState.None ) {
			return false;
		}
		AudioSource source = GetBGMSource( type );
		if( mBGMName[index] == bgmName && source.isPlaying ) {
			return true;
		}
		mFadeSpeed[index] = fadeSpeed;
		// A playing track is faded out with the new name queued, and this returns true before the
		// clip is loaded. A missing clip only shows up when the fade-in starts.
		if( source.isPlaying ) {
			mNextBGMName[index] = bgmName;
			mFadeState[index] = FadeState.FadeOut;
			return true;
		}
		// With nothing playing, the fade-in starts at once, returning false if the clip cannot be
		// loaded.
		return StartFadeIn( type, bgmName );
	}

	// フェードアウトして止める
	public void FadeBGM( BGMType type, float fadeSpeed )
	{
		int index = (int)type;
		AudioSource source = GetBGMSource( type );
		// Clears any queued track so the fade-out ends in silence.
		mNextBGMName[index] = null;
		if( !source.isPlaying ) {
			mFadeState[index] = FadeState.None;
			mBGMName[index] = null;
			return;
		}
		mFadeSpeed[index] = fadeSpeed;
		mFadeState[index] = FadeState.FadeOut;
	}

	// 全BGMを止めて破棄する
	public void BGMDelete()
	{
		for( int i = 0; i < (int)BGMType.Num; ++i ) {
			if( mBGMSource[i] != null ) {
				mBGMSource[i].Stop();
				mBGMSource[i].clip = null;
			}
			mBGMName[i] = null;
			mNextBGMName[i] = null;
			mFadeState[i] = FadeState.None;
			mFadeRate[i] = 1f;
		}
		// The keys are copied first so the dictionary is not changed while being enumerated. Only
		// BGM clips are dropped and SE stay cached.
		List<string> keys = new List<string>( mClip.Keys );
		foreach( string key in keys ) {
			if( key.StartsWith( BGMPath ) ) {
				mClip.Remove( key );
			}
		}
	}

	//==========================================================================
	// SE
	//==========================================================================
	public void PlaySE( string seName )
	{
		AudioClip clip = LoadClip( SEPath, seName );
		if( clip == null ) {
			return;
		}
		int index = GetFreeSESource();
		AudioSource source = mSESource[index];
		source.clip = clip;
		// An SE loops only when its name is in m_LoopSEName. A looping SE plays until StopSE or
		// StopAllSE.
		source.loop = System.Array.IndexOf( m_LoopSEName, seName ) >= 0;
		source.volume = mSEVolume;
		source.Play();
		mSEName[index] = seName;
	}

	public void StopSE( string seName )
	{
		for( int i = 0; i < mSESource.Count; ++i ) {
			// Stops every source tagged with this name, so overlapping copies all stop.
			if( mSEName[i] == seName ) {
				mSESource[i].Stop();
				mSEName[i] = null;
			}
		}
	}

	public void StopAllSE()
	{
		for( int i = 0; i < mSESource.Count; ++i ) {
			mSESource[i].Stop();
			mSEName[i] = null;
		}
	}

	//==========================================================================
	// 内部処理
	//==========================================================================
	private bool StartFadeIn( BGMType type, string bgmName )
	{
		int index = (int)type;
		AudioClip clip = LoadClip( BGMPath, bgmName );
		if( clip == null ) {
			return false;
		}
		AudioSource source = GetBGMSource( type );
		source.clip = clip;
		source.loop = true;
		// The track starts silent at rate 0, and Update raises it each frame.
		mFadeRate[index] = 0f;
		source.volume = 0f;
		source.Play();
		mBGMName[index] = bgmName;
		mFadeState[index] = FadeState.FadeIn;
		return true;
	}

	// チャンネルのAudioSource(子オブジェクト)を必要になった時に作る
	private AudioSource GetBGMSource( BGMType type )
	{
		int index = (int)type;
		if( mBGMSource[index] == null ) {
			GameObject obj = new GameObject( "BGM_" + type.ToString() );
			obj.transform.parent = transform;
			AudioSource source = obj.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.loop = true;
			// A new source starts at the channel's current rate times the master volume.
			source.volume = mFadeRate[index] * mBGMVolume;
			mBGMSource[index] = source;
		}
		return mBGMSource[index];
	}

	// 鳴っていないSE用AudioSourceを返す(無ければ増やす)
	private int GetFreeSESource()
	{
		// A finished source is reused, and PlaySE overwrites its old name entry.
		for( int i = 0; i < mSESource.Count; ++i ) {
			if( !mSESource[i].isPlaying ) {
				return i;
			}
		}
		// The pool grows without limit while every source is busy. D2 gives names such as SE_00
		// and SE_01.
		GameObject obj = new GameObject( "SE_" + mSESource.Count.ToString( "D2" ) );
		obj.transform.parent = transform;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.volume = mSEVolume;
		mSESource.Add( source );
		mSEName.Add( null );
		return mSESource.Count - 1;
	}

	private AudioClip LoadClip( string path, string clipName )
	{
		if( string.IsNullOrEmpty( clipName ) ) {
			return null;
		}
		AudioClip clip;
		// A cached clip that was destroyed compares equal to null in Unity, so it is loaded again.
		if( mClip.TryGetValue( path + clipName, out clip ) && clip != null ) {
			return clip;
		}
		clip = Resources.Load<AudioClip>( path + clipName );
		// Missing clips are not cached, so each request tries Resources.Load again and logs the
		// warning again.
		if( clip == null ) {
			Debug.LogWarning( "SoundManager: " + path + clipName + " がありません" );
			return null;
		}
		mClip[path + clipName] = clip;
		return clip;
	}
}
