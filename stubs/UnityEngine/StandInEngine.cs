// Stand-in for the Unity player loop: the one entry a host (the start program, the tests) uses
// to run frames. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandInEngine
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		class PendingDestroy
		{
			public Object target;
			public float due;
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly List<Action> s_Posted = new List<Action>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static GameObject s_MouseTarget;
		static HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();

		/// <summary>Seconds of game time one frame advances (before Time.timeScale).</summary>
		public static float step = 1f / 30f;

		/// <summary>Scene names in build order, for Application.loadedLevel and LoadScene(int).</summary>
		public static readonly List<string> buildScenes = new List<string>();

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static void RegisterTree(GameObject go)
		{
			s_Objects.Add(go);
			foreach (Transform child in go.transform.m_Children) RegisterTree(child.gameObject);
		}

		internal static GameObject[] SceneObjects()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			return s_Objects.ToArray();
		}

		/// <summary>Makes a GameObject tree an asset (a prefab): out of the scene, no messages; Instantiate copies it in.</summary>
		public static void MakeAsset(GameObject go)
		{
			if (go.activeInHierarchy) Deactivate(go);
			go.m_IsAsset = true;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) { t.gameObject.m_IsAsset = true; s_Objects.Remove(t.gameObject); }
		}

		/// <summary>Activates a scene's inactive roots as a scene load does: all are active before the first Awake runs.</summary>
		public static void ActivateScene(params GameObject[] roots)
		{
			List<GameObject> woken = new List<GameObject>();
			foreach (GameObject go in roots)
				if (!go.m_ActiveSelf) { go.m_ActiveSelf = true; woken.Add(go); }
			foreach (GameObject go in woken)
				if (go.activeInHierarchy) Activate(go);
		}

		/// <summary>Runs one frame: Start, FixedUpdate, OnTriggerEnter, mouse messages, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene loads.</summary>
		public static void Frame()
		{
			Time.Advance(step);
			Input.BeginFrame();
			Action[] posted = s_Posted.ToArray();
			s_Posted.Clear();
			foreach (Action a in posted) a();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Started && Alive(mb))
				{
					mb.m_Started = true;
					CallMessage(mb, "Start", null);
				}
			// FixedUpdate runs exactly once per frame here, whatever Time.fixedDeltaTime is. Unity
			// runs it zero or more times per frame, as elapsed time requires.
			Phase("FixedUpdate");
			TriggerEvents();
			MouseEvents();
			Phase("Update");
			RunInvokes();
			RunCoroutines(false);
			Phase("LateUpdate");
			Phase("OnGUI");
			RunCoroutines(true);
			RunDestroys();
			SceneManager.ProcessPending();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>Runs frames for the given seconds of scaled game time (at least one frame).</summary>
		public static void RunSeconds(float seconds)
		{
			float end = Time.time + seconds;
			int guard = 0;
			do { Frame(); } while (Time.time < end - 1e-4f && ++guard < 1000000 && Time.timeScale > 0f);
		}

		/// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// <summary>Runs the action at the start of the next frame (service callbacks use it).</summary>
		public static void Post(Action action) { s_Posted.Add(action); }

		/// <summary>Destroys every object and clears time, input, screen size, the host's Application values, invokes, PlayerPrefs' cache and registered resources.</summary>
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (ReferenceEquals(go.transform.m_Parent, null)) DestroyNow(go);
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Posted.Clear();
			s_MouseTarget = null;
			s_Overlaps.Clear();
			Time.ResetTime();
			Input.ResetInput();
			Screen.SetResolution(960, 640, true);
			Application.ResetHostValues();
			PlayerPrefs.Reload();
			Resources.Clear();
			SceneManager.ResetScenes();
		}

		static bool Alive(Behaviour b) { return !b.m_Destroyed && b.m_Enabled && b.m_GameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_Enabled) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Phase(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && Alive(mb)) CallMessage(mb, message, null);
		}

		// OnMouseDown on the collider under the mouse (cameras by depth), then OnMouseDrag while held, OnMouseUp on release.
		static void MouseEvents()
		{
			// Only down, drag and up are raised here. Unity also sends OnMouseEnter, OnMouseOver,
			// OnMouseExit and OnMouseUpAsButton.
			if (Input.GetMouseButtonDown(0))
			{
				s_MouseTarget = null;
				List<Camera> cameras = new List<Camera>(Object.FindObjectsOfType<Camera>());
				cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
				RaycastHit hit;
				foreach (Camera camera in cameras)
					if (camera.enabled && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
					{
						s_MouseTarget = hit.collider.gameObject;
						break;
					}
				MouseMessage("OnMouseDown");
			}
			else if (Input.GetMouseButton(0)) MouseMessage("OnMouseDrag");
			else if (Input.GetMouseButtonUp(0))
			{
				MouseMessage("OnMouseUp");
				s_MouseTarget = null;
			}
		}

		// OnTriggerEnter to both, once, when a collider with a rigidbody first overlaps (by bounds) an enabled trigger collider.
		static void TriggerEvents()
		{
			// Only OnTriggerEnter is raised, from overlapping bounds boxes rather than real
			// shapes. There is no OnTriggerStay, OnTriggerExit or collision message as in Unity. A
			// pair is reported once while it stays in s_Overlaps, and again after it separates and
			// meets anew.
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			foreach (Collider trigger in colliders)
				foreach (Collider other in colliders)
					if (trigger.isTrigger && trigger.enabled && other != trigger && other.enabled && other.attachedRigidbody != null
						&& !now.Contains((other, trigger)) && trigger.bounds.Intersects(other.bounds) && now.Add((trigger, other)) && !s_Overlaps.Contains((trigger, other)))
					{
						trigger.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						other.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
					}
			s_Overlaps = now;
		}

		static void MouseMessage(string message)
		{
			if (s_MouseTarget == null || !s_MouseTarget.activeInHierarchy) return;
			foreach (Component c in s_MouseTarget.m_Components.ToArray())
				if (c is MonoBehaviour && Alive((MonoBehaviour)c)) CallMessage((MonoBehaviour)c, message, null);
		}

		// --- messages ---

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		internal static bool CallMessage(Behaviour target, string name, object value)
		{
			return Call(target, name, value) != null;
		}

		// Calls a message method found by reflection, private ones included; returns null when there is none.
		internal static object Call(Behaviour target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value ?? DefaultOf(ps[0].ParameterType) };
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator) ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
				return r ?? (object)true;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return true;
			}
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static object InvokeMethod(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
		}

		/// <summary>Sends a message to every active behaviour (OnApplicationPause, OnApplicationQuit...).</summary>
		public static void Broadcast(string message, object value = null)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Alive(mb)) CallMessage(mb, message, value);
		}

		// --- activation and destruction ---

		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				if (b is MonoBehaviour) CallMessage(b, "Awake", null);
			}
			if (b.m_Enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy && b is MonoBehaviour) CallMessage(b, "OnEnable", null);
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				foreach (Coroutine co in mb.m_Coroutines.ToArray()) co.Stop();
				if (mb.m_Awoken && mb.m_Enabled) CallMessage(mb, "OnDisable", null);
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			s_Destroys.Add(new PendingDestroy { target = obj, due = Time.time + t });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in s_Destroys.ToArray())
				if (d.due <= Time.time + 1e-6f)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.target);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				Transform p = go.transform.m_Parent;
				if (!ReferenceEquals(p, null)) p.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
				Behaviour b = c as Behaviour;
				if (b != null && b.m_Awoken && b.m_Enabled && b.m_GameObject.activeInHierarchy) CallMessage(b, "OnDisable", null);
				EndBehaviour(c);
				c.m_GameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components.ToArray()) EndBehaviour(c);
			go.m_Destroyed = true;
		}

		static void EndBehaviour(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				foreach (Coroutine co in mb.m_Coroutines.ToArray()) co.Stop();
				CancelInvoke(mb, null);
				if (mb.m_Awoken) CallMessage(mb, "OnDestroy", null);
			}
			c.m_Destroyed = true;
		}

		// --- coroutines ---

		internal static void StartCoroutine(Coroutine co)
		{
			s_Coroutines.Add(co);
			Step(co);
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.m_Done)
			{
				co.Stop();
				s_Coroutines.Remove(co);
				return;
			}
			object wait = co.m_Routine.Current;
			co.m_Wait = wait;
			co.m_ReadyFrame = Time.frameCount + 1;
			if (wait is WaitForSeconds) co.m_WaitUntil = Time.time + ((WaitForSeconds)wait).m_Seconds;
			else if (wait is WaitForSecondsRealtime) co.m_WaitUntil = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)wait).m_Seconds;
			else if (wait is IEnumerator) co.m_Wait = co.m_Owner.StartCoroutine((IEnumerator)wait);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					if (co.m_Done || co.m_Owner.m_Destroyed) s_Coroutines.Remove(co);
					continue;
				}
				// A yielded WaitForFixedUpdate, like any value not tested below, resumes on the
				// next frame's Update pass. Unity resumes WaitForFixedUpdate after FixedUpdate.
				object w = co.m_Wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.m_WaitUntil - 1e-5f;
				else if (w is WaitForSecondsRealtime) ready = Time.realtimeSinceStartup >= co.m_WaitUntil - 1e-5f;
				else if (w is Coroutine) ready = ((Coroutine)w).m_Done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = Time.frameCount >= co.m_ReadyFrame;
				if (ready) Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// --- Invoke ---

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Invokes.Exists(i => i.target == target && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.target.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (!s_Invokes.Contains(i) || i.due > Time.time + 1e-5f || !i.target.m_GameObject.activeInHierarchy) continue;
				if (i.repeat > 0f) i.due += i.repeat;
				else s_Invokes.Remove(i);
				if (!CallMessage(i.target, i.method, null))
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// --- scenes ---

		internal static void UnloadScene()
		{
			foreach (GameObject go in SceneObjects())
				if (ReferenceEquals(go.transform.m_Parent, null) && !go.m_DontDestroyOnLoad) DestroyNow(go);
			s_Destroys.RemoveAll(d => d.target.m_Destroyed);
		}

		internal static void LevelWasLoaded(int level)
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToArray())
						if (c is MonoBehaviour && !c.m_Destroyed) CallMessage((MonoBehaviour)c, "OnLevelWasLoaded", level);
		}
	}
}
