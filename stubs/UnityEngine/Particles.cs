// Stand-in for Unity's ParticleSystem: a data holder, no particles are simulated; a system plays from
// its creation (play on awake) and, unless it loops, stops when its duration has run out.
namespace UnityEngine
{
	public enum ParticleSystemCurveMode
	{
		Constant = 0,
		Curve = 1,
		TwoCurves = 2,
		TwoConstants = 3,
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_Loop = true;
		[SerializeField] float m_SimulationSpeed = 1f;
		[SerializeField] MinMaxCurve m_StartSize = 1f;
		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] int m_ParticleCount;
		bool m_Playing = true;
		bool m_Paused;
		float m_PlayStart = Time.time;
		float m_PauseTime;

		public struct MinMaxCurve
		{
			ParticleSystemCurveMode m_Mode;
			float m_ConstantMin;
			float m_ConstantMax;

			public MinMaxCurve(float constant)
			{
				m_Mode = ParticleSystemCurveMode.Constant;
				m_ConstantMin = 0f;
				m_ConstantMax = constant;
			}

			public ParticleSystemCurveMode mode { get { return m_Mode; } set { m_Mode = value; } }
			// As in Unity, constant and constantMax are the same value.
			public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
			public float constantMin { get { return m_ConstantMin; } set { m_ConstantMin = value; } }
			public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		// Writes through to its system, as in Unity.
		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
			public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public Color startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }

		public int particleCount { get { return m_ParticleCount; } set { m_ParticleCount = value; } }

		public bool isPlaying
		{
			get
			{
				if (m_Playing && !m_Loop && (Time.time - m_PlayStart) * m_SimulationSpeed >= m_Duration) m_Playing = false;
				return m_Playing;
			}
		}

		/// <summary>
		/// Unity's IsAlive also stays true while particles remain. Here particleCount plays no
		/// part, so a stopped system that still has particles reports not alive.
		/// </summary>
		public bool IsAlive() { return isPlaying || m_Paused; }

		public void Play()
		{
			if (m_Paused) m_PlayStart += Time.time - m_PauseTime;
			else if (!isPlaying) m_PlayStart = Time.time;
			m_Playing = true;
			m_Paused = false;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			m_Playing = false;
			m_Paused = true;
			m_PauseTime = Time.time;
		}

		public void Clear() { m_ParticleCount = 0; }

		/// <summary>
		/// The count has no limit here; Unity caps it at the main module's maxParticles.
		/// </summary>
		public void Emit(int count) { m_ParticleCount += count; }
	}
}
