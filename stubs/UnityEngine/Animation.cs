// Stand-in for Unity's Mecanim animation (Animator, clips, controllers): data holders, no animation engine;
// the Animator keeps its parameters and its current state, whose time runs with Time.time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal
	{
		LeftFoot = 0,
		RightFoot = 1,
		LeftHand = 2,
		RightHand = 3,
	}

	public class Motion : Object
	{
	}

	public class AnimationClip : Motion
	{
		[SerializeField] float m_Length;

		public float length { get { return m_Length; } set { m_Length = value; } }
	}

	public class RuntimeAnimatorController : Object
	{
		[SerializeField] AnimationClip[] m_AnimationClips = new AnimationClip[0];

		public AnimationClip[] animationClips { get { return m_AnimationClips; } set { m_AnimationClips = value ?? new AnimationClip[0]; } }
	}

	public struct AnimatorStateInfo
	{
		int m_FullPathHash;
		int m_ShortNameHash;
		float m_NormalizedTime;
		float m_Length;

		internal AnimatorStateInfo(string layerName, string stateName, float normalizedTime, float length)
		{
			m_FullPathHash = Animator.StringToHash(layerName + "." + stateName);
			m_ShortNameHash = Animator.StringToHash(stateName);
			m_NormalizedTime = normalizedTime;
			m_Length = length;
		}

		public int fullPathHash { get { return m_FullPathHash; } }
		public int shortNameHash { get { return m_ShortNameHash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }

		// The state's name, or its name with the layer ("Base Layer.Idle").
		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == m_FullPathHash || hash == m_ShortNameHash;
		}
	}

	public class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController m_Controller;
		[SerializeField] float m_Speed = 1f;
		// Parameters and the current state are runtime values, as in Unity.
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly HashSet<string> m_Triggers = new HashSet<string>();
		string m_State = "";
		float m_StateTime;
		float m_StateStart = Time.time;
		readonly Vector3[] m_IKPositions = new Vector3[4];
		readonly float[] m_IKPositionWeights = new float[4];
		readonly Quaternion[] m_IKRotations = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
		readonly float[] m_IKRotationWeights = new float[4];

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

		public float speed
		{
			get { return m_Speed; }
			set
			{
				m_StateTime = NormalizedTime();
				m_StateStart = Time.time;
				m_Speed = value;
			}
		}

		// A stable hash of the name (FNV-1a).
		public static int StringToHash(string name)
		{
			uint hash = 2166136261u;
			foreach (char c in name ?? "")
			{
				hash ^= c;
				hash *= 16777619u;
			}
			return (int)hash;
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		// Negative infinity, as in Unity: from the start unless the state is already playing.
		public void Play(string stateName, int layer, float normalizedTime)
		{
			stateName = stateName ?? "";
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (stateName == m_State) return;
				normalizedTime = 0f;
			}
			// The layer argument is ignored, so the whole Animator keeps a single current state.
			m_State = stateName;
			m_StateTime = normalizedTime;
			m_StateStart = Time.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// layerIndex is ignored and the layer name is always Base Layer, unlike Unity, where
			// each layer has its own current state.
			return new AnimatorStateInfo("Base Layer", m_State, NormalizedTime(), StateLength());
		}

		// The clip of the controller named as the state gives the length; else one second.
		float StateLength()
		{
			if (m_Controller != null)
				foreach (AnimationClip clip in m_Controller.animationClips)
					if (clip != null && clip.name == m_State && clip.length > 0f) return clip.length;
			return 1f;
		}

		float NormalizedTime() { return m_StateTime + (Time.time - m_StateStart) * m_Speed / StateLength(); }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return m_Bools.TryGetValue(name, out value) ? value : m_Triggers.Contains(name);
		}

		public void SetInteger(string name, int value) { m_Integers[name] = value; }

		public int GetInteger(string name)
		{
			int value;
			return m_Integers.TryGetValue(name, out value) ? value : 0;
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }

		public float GetFloat(string name)
		{
			float value;
			return m_Floats.TryGetValue(name, out value) ? value : 0f;
		}

		/// <summary>
		/// A set trigger stays set until ResetTrigger, unlike Unity, where a transition that uses
		/// the trigger also clears it.
		/// </summary>
		public void SetTrigger(string name) { m_Triggers.Add(name); }
		public void ResetTrigger(string name) { m_Triggers.Remove(name); }

		/// <summary>
		/// IK goals are only stored and nothing reads them, unlike Unity, where goals set during
		/// OnAnimatorIK move the avatar's limbs.
		/// </summary>
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { m_IKPositions[(int)goal] = goalPosition; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { m_IKPositionWeights[(int)goal] = value; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { m_IKRotations[(int)goal] = goalRotation; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { m_IKRotationWeights[(int)goal] = value; }
	}
}
