// Stand-in for iTween (Pixelplacement): a small working replacement for the tweens the scripts start, run over the engine stand-in's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only move, scale, rotate and value tweens exist here. iTween's punch, shake, look, fade, colour,
/// audio and path tweens are absent, and so are its overloads that take plain values instead of a
/// Hashtable.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> s_Tweens = new List<iTween>();

	Hashtable m_Args;
	string m_Type;		// move, scale, rotate, value
	string m_Method;	// to, add
	float m_Time;
	float m_Delay;
	float m_DelayLeft;
	float m_RunningTime;
	float m_Percentage;
	EaseType m_EaseType;
	LoopType m_LoopType;
	bool m_UseRealTime;
	bool m_IsLocal;
	bool m_Running;
	bool m_Reverse;
	bool m_Loop;
	bool m_Disposed;
	Vector3[] m_Vectors;	// from, to, current, last applied (RotateAdd)
	float[] m_Floats;		// from, to

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	// position: a Vector3, or a Transform whose position is taken now; else x, y, z.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (args["position"] is Transform) args["position"] = ((Transform)args["position"]).position;
		Launch(target, args, "move", "to");
	}

	// scale: a Vector3, or a Transform whose localScale is taken now; else x, y, z.
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (args["scale"] is Transform) args["scale"] = ((Transform)args["scale"]).localScale;
		Launch(target, args, "scale", "to");
	}

	// rotation: Euler angles as a Vector3, or a Transform whose eulerAngles are taken now; else x, y, z.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (args["rotation"] is Transform) args["rotation"] = ((Transform)args["rotation"]).eulerAngles;
		Launch(target, args, "rotate", "to");
	}

	// amount: Euler angles to add as a Vector3; else x, y, z.
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), "rotate", "add");
	}

	// Sends onupdate the value eased from "from" to "to" (floats).
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (!args.Contains("onupdate") || !args.Contains("from") || !args.Contains("to"))
		{
			Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			return;
		}
		if (!(args["from"] is float) || !(args["to"] is float))
		{
			Debug.LogError("iTween Error: ValueTo() 'from' and 'to' must be floats here.");
			return;
		}
		Launch(target, args, "value", "to");
	}

	public static void Stop()
	{
		foreach (iTween tween in s_Tweens.ToArray())
			if (tween) tween.Dispose();
		s_Tweens.Clear();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	public static void Pause()
	{
		foreach (iTween tween in s_Tweens.ToArray())
			if (tween) tween.enabled = false;
	}

	public static void Resume()
	{
		foreach (iTween tween in s_Tweens.ToArray())
			if (tween) tween.enabled = true;
	}

	// Copies the args with lower-case keys and ints and doubles as floats, as iTween does.
	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int) v = (float)(int)v;
			else if (v is double) v = (float)(double)v;
			clean[e.Key.ToString().ToLower()] = v;
		}
		return clean;
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		s_Tweens.RemoveAll(t => !t);
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args = args;
		tween.m_Type = type;
		tween.m_Method = method;
		tween.RetrieveArgs();
		s_Tweens.Add(tween);
	}

	void RetrieveArgs()
	{
		// Only time sets the duration. A speed argument, which iTween turns into a time from the
		// distance to cover, is ignored, so such a tween runs for the default 1 second.
		m_Time = m_Args.Contains("time") ? Convert.ToSingle(m_Args["time"]) : 1f;
		m_Delay = m_DelayLeft = m_Args.Contains("delay") ? Convert.ToSingle(m_Args["delay"]) : 0f;
		m_EaseType = EaseType.easeOutExpo;
		object ease = m_Args["easetype"];
		if (ease is EaseType) m_EaseType = (EaseType)ease;
		else if (ease is string && !Enum.TryParse((string)ease, true, out m_EaseType)) m_EaseType = EaseType.easeOutExpo;
		m_LoopType = LoopType.none;
		object loop = m_Args["looptype"];
		if (loop is LoopType) m_LoopType = (LoopType)loop;
		else if (loop is string && !Enum.TryParse((string)loop, true, out m_LoopType)) m_LoopType = LoopType.none;
		m_UseRealTime = m_Args["ignoretimescale"] is bool && (bool)m_Args["ignoretimescale"];
		m_IsLocal = m_Args["islocal"] is bool && (bool)m_Args["islocal"];
	}

	void Update()
	{
		if (m_Disposed) return;
		if (!m_Running)
		{
			if (m_DelayLeft > 0f)
			{
				m_DelayLeft -= Time.deltaTime;
				if (m_DelayLeft > 0f) return;
			}
			TweenStart();
			if (m_Disposed) return;
		}
		if (m_Reverse ? m_Percentage > 0f : m_Percentage < 1f) TweenUpdate();
		else TweenComplete();
	}

	void OnDestroy() { s_Tweens.Remove(this); }

	void TweenStart()
	{
		CallBack("onstart");
		if (!m_Loop)
		{
			ConflictCheck();
			if (m_Disposed) return;
			GenerateTargets();
		}
		m_Running = true;
	}

	void TweenUpdate()
	{
		Apply();
		CallBack("onupdate");
		m_RunningTime += m_UseRealTime ? Time.unscaledDeltaTime : Time.deltaTime;
		m_Percentage = m_Reverse ? 1f - m_RunningTime / m_Time : m_RunningTime / m_Time;
	}

	void TweenComplete()
	{
		m_Running = false;
		m_Percentage = m_Percentage > 0.5f ? 1f : 0f;
		Apply();
		if (m_Type == "value") CallBack("onupdate");
		if (m_LoopType == LoopType.none) Dispose();
		else
		{
			if (m_LoopType == LoopType.loop)
			{
				m_Percentage = 0f;
				Apply();
			}
			else m_Reverse = !m_Reverse;
			m_RunningTime = 0f;
			m_DelayLeft = m_Delay;
			m_Loop = true;
		}
		CallBack("oncomplete");
	}

	// A running tween of the same kind on this object gives way to this one, unless both are identical: then this one goes.
	void ConflictCheck()
	{
		foreach (iTween item in GetComponents<iTween>())
		{
			if (item.m_Type == "value") return;
			if (item == this || item.m_Disposed || !item.m_Running || item.m_Type != m_Type) continue;
			if (item.m_Method != m_Method) return;
			bool same = item.m_Args.Count == m_Args.Count;
			foreach (DictionaryEntry e in m_Args)
				if (same && (!item.m_Args.Contains(e.Key) || !Equals(item.m_Args[e.Key], e.Value))) same = false;
			if (same) Dispose();
			else item.Dispose();
			return;
		}
	}

	void GenerateTargets()
	{
		Transform t = transform;
		if (m_Type == "value")
		{
			m_Floats = new float[] { (float)m_Args["from"], (float)m_Args["to"] };
			return;
		}
		m_Vectors = new Vector3[4];
		Vector3 from;
		if (m_Type == "move") from = m_IsLocal ? t.localPosition : t.position;
		else if (m_Type == "scale") from = t.localScale;
		else if (m_Method == "to") from = m_IsLocal ? t.localEulerAngles : t.eulerAngles;
		else from = t.eulerAngles;
		Vector3 to = from;
		string key = m_Type == "move" ? "position" : m_Type == "scale" ? "scale" : m_Method == "to" ? "rotation" : "amount";
		if (m_Args.Contains(key)) to = m_Method == "add" ? from + (Vector3)m_Args[key] : (Vector3)m_Args[key];
		else
		{
			Vector3 xyz = m_Method == "add" ? Vector3.zero : from;
			if (m_Args.Contains("x")) xyz.x = Convert.ToSingle(m_Args["x"]);
			if (m_Args.Contains("y")) xyz.y = Convert.ToSingle(m_Args["y"]);
			if (m_Args.Contains("z")) xyz.z = Convert.ToSingle(m_Args["z"]);
			to = m_Method == "add" ? from + xyz : xyz;
		}
		// RotateTo turns the shortest way.
		if (m_Type == "rotate" && m_Method == "to") to = new Vector3(Clerp(from.x, to.x), Clerp(from.y, to.y), Clerp(from.z, to.z));
		m_Vectors[0] = from;
		m_Vectors[1] = to;
		m_Vectors[3] = from;
	}

	void Apply()
	{
		Transform t = transform;
		if (m_Type == "value")
		{
			m_Args["onupdateparams"] = m_Percentage == 1f ? m_Floats[1] : Ease(m_Floats[0], m_Floats[1], m_Percentage);
			return;
		}
		Vector3 v = new Vector3(Ease(m_Vectors[0].x, m_Vectors[1].x, m_Percentage), Ease(m_Vectors[0].y, m_Vectors[1].y, m_Percentage), Ease(m_Vectors[0].z, m_Vectors[1].z, m_Percentage));
		if (m_Type == "rotate" && m_Method == "add")
		{
			// Always turns in the object's own space, because the space argument that iTween's
			// RotateAdd accepts is ignored.
			t.Rotate(v - m_Vectors[3], Space.Self);
			m_Vectors[3] = v;
			return;
		}
		if (m_Percentage == 1f) v = m_Vectors[1];
		if (m_Type == "move")
		{
			if (m_IsLocal) t.localPosition = v;
			else t.position = v;
		}
		else if (m_Type == "scale") t.localScale = v;
		else if (m_IsLocal) t.localRotation = Quaternion.Euler(v);
		else t.rotation = Quaternion.Euler(v);
	}

	void CallBack(string callbackType)
	{
		if (!m_Args.Contains(callbackType)) return;
		GameObject target = m_Args.Contains(callbackType + "target") ? (GameObject)m_Args[callbackType + "target"] : gameObject;
		if (m_Args[callbackType] is string) target.SendMessage((string)m_Args[callbackType], m_Args[callbackType + "params"], SendMessageOptions.DontRequireReceiver);
		else
		{
			Debug.LogError("iTween Error: Callback method references must be passed as a String!");
			Dispose();
		}
	}

	void Dispose()
	{
		m_Disposed = true;
		s_Tweens.Remove(this);
		Destroy(this);
	}

	// The end of an angle reached from start the shortest way round.
	static float Clerp(float start, float end)
	{
		if (end - start < -180f) return end + 360f;
		if (end - start > 180f) return end - 360f;
		return end;
	}

	float Ease(float start, float end, float value) { return start + (end - start) * Curve(m_EaseType, value); }

	// iTween's (Robert Penner's) easing curves, from 0 at value 0 to 1 at value 1.
	static float Curve(EaseType type, float v)
	{
		const float back = 1.70158f;
		const float period = 0.3f;
		const float twoPi = 2f * Mathf.PI;
		switch (type)
		{
			case EaseType.easeInQuad: return v * v;
			case EaseType.easeOutQuad: return -v * (v - 2f);
			case EaseType.easeInOutQuad:
				v *= 2f;
				if (v < 1f) return 0.5f * v * v;
				v--;
				return -0.5f * (v * (v - 2f) - 1f);
			case EaseType.easeInCubic: return v * v * v;
			case EaseType.easeOutCubic: v--; return v * v * v + 1f;
			case EaseType.easeInOutCubic:
				v *= 2f;
				if (v < 1f) return 0.5f * v * v * v;
				v -= 2f;
				return 0.5f * (v * v * v + 2f);
			case EaseType.easeInQuart: return v * v * v * v;
			case EaseType.easeOutQuart: v--; return -(v * v * v * v - 1f);
			case EaseType.easeInOutQuart:
				v *= 2f;
				if (v < 1f) return 0.5f * v * v * v * v;
				v -= 2f;
				return -0.5f * (v * v * v * v - 2f);
			case EaseType.easeInQuint: return v * v * v * v * v;
			case EaseType.easeOutQuint: v--; return v * v * v * v * v + 1f;
			case EaseType.easeInOutQuint:
				v *= 2f;
				if (v < 1f) return 0.5f * v * v * v * v * v;
				v -= 2f;
				return 0.5f * (v * v * v * v * v + 2f);
			case EaseType.easeInSine: return 1f - Mathf.Cos(v * (Mathf.PI / 2f));
			case EaseType.easeOutSine: return Mathf.Sin(v * (Mathf.PI / 2f));
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * v) - 1f);
			case EaseType.easeInExpo: return Mathf.Pow(2f, 10f * (v - 1f));
			case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * v);
			case EaseType.easeInOutExpo:
				v *= 2f;
				if (v < 1f) return 0.5f * Mathf.Pow(2f, 10f * (v - 1f));
				v--;
				return 0.5f * (2f - Mathf.Pow(2f, -10f * v));
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - v * v);
			case EaseType.easeOutCirc: v--; return Mathf.Sqrt(1f - v * v);
			case EaseType.easeInOutCirc:
				v *= 2f;
				if (v < 1f) return -0.5f * (Mathf.Sqrt(1f - v * v) - 1f);
				v -= 2f;
				return 0.5f * (Mathf.Sqrt(1f - v * v) + 1f);
			case EaseType.linear: return Mathf.Clamp01(v);
			case EaseType.spring:
				v = Mathf.Clamp01(v);
				return (Mathf.Sin(v * Mathf.PI * (0.2f + 2.5f * v * v * v)) * Mathf.Pow(1f - v, 2.2f) + v) * (1f + 1.2f * (1f - v));
			case EaseType.easeInBounce: return 1f - Curve(EaseType.easeOutBounce, 1f - v);
			case EaseType.easeOutBounce:
				if (v < 1f / 2.75f) return 7.5625f * v * v;
				if (v < 2f / 2.75f) { v -= 1.5f / 2.75f; return 7.5625f * v * v + 0.75f; }
				if (v < 2.5f / 2.75f) { v -= 2.25f / 2.75f; return 7.5625f * v * v + 0.9375f; }
				v -= 2.625f / 2.75f;
				return 7.5625f * v * v + 0.984375f;
			case EaseType.easeInOutBounce:
				if (v < 0.5f) return Curve(EaseType.easeInBounce, v * 2f) * 0.5f;
				return Curve(EaseType.easeOutBounce, v * 2f - 1f) * 0.5f + 0.5f;
			case EaseType.easeInBack: return v * v * ((back + 1f) * v - back);
			case EaseType.easeOutBack: v--; return v * v * ((back + 1f) * v + back) + 1f;
			case EaseType.easeInOutBack:
			{
				float s = back * 1.525f;
				v *= 2f;
				if (v < 1f) return 0.5f * (v * v * ((s + 1f) * v - s));
				v -= 2f;
				return 0.5f * (v * v * ((s + 1f) * v + s) + 2f);
			}
			case EaseType.easeInElastic:
				if (v == 0f || v == 1f) return v;
				v--;
				return -(Mathf.Pow(2f, 10f * v) * Mathf.Sin((v - period / 4f) * twoPi / period));
			case EaseType.easeOutElastic:
				if (v == 0f || v == 1f) return v;
				return Mathf.Pow(2f, -10f * v) * Mathf.Sin((v - period / 4f) * twoPi / period) + 1f;
			case EaseType.easeInOutElastic:
				if (v == 0f || v == 1f) return v;
				v = v * 2f - 1f;
				if (v < 0f) return -0.5f * (Mathf.Pow(2f, 10f * v) * Mathf.Sin((v - period / 4f) * twoPi / period));
				return Mathf.Pow(2f, -10f * v) * Mathf.Sin((v - period / 4f) * twoPi / period) * 0.5f + 1f;
			case EaseType.punch:
				// iTween's punch curve: out towards the end and back to the start.
				if (v == 0f || v == 1f) return 0f;
				return Mathf.Pow(2f, -10f * v) * Mathf.Sin(v * twoPi / period);
		}
		return v;
	}
}
