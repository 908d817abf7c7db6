// Stand-in for Unity's audio (AudioClip, AudioSource, AudioListener): data holders, nothing is heard;
// a source plays in real (unscaled) time and, unless it loops, stops at the end of its clip.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float m_Length;

		public float length { get { return m_Length; } set { m_Length = value; } }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_PlayOnAwake = true;
		bool m_Playing;
		float m_StartTime;
		float m_PausedTime;
		AudioClip m_LastOneShot;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

		/// <summary>Stand-in only: the clip last given to PlayOneShot.</summary>
		public AudioClip lastOneShotClip { get { return m_LastOneShot; } }

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !m_Loop && (m_Clip == null || Elapsed() > m_Clip.length)) m_Playing = false;
				return m_Playing;
			}
		}

		// Seconds into the clip.
		public float time
		{
			get
			{
				if (!m_Playing) return m_PausedTime;
				float t = Mathf.Max(0f, Elapsed());
				if (m_Clip != null && m_Clip.length > 0f) t = m_Loop ? t % m_Clip.length : Mathf.Min(t, m_Clip.length);
				return t;
			}
			set
			{
				m_PausedTime = value;
				m_StartTime = Time.unscaledTime - value / (m_Pitch != 0f ? m_Pitch : 1f);
			}
		}

		float Elapsed() { return (Time.unscaledTime - m_StartTime) * m_Pitch; }

		public void Play()
		{
			if (m_Clip == null) return;
			m_StartTime = Time.unscaledTime;
			m_PausedTime = 0f;
			m_Playing = true;
		}

		public void PlayDelayed(float delay)
		{
			if (m_Clip == null) return;
			m_StartTime = Time.unscaledTime + delay;
			m_PausedTime = 0f;
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_PausedTime = 0f;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			m_PausedTime = time;
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// volumeScale is ignored and nothing plays or changes isPlaying, unlike Unity, which plays
		/// the clip over whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { m_LastOneShot = clip; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
