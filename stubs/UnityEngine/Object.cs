// Stand-in for Unity's UnityEngine.Object: names, destroyed-is-null comparison, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceId = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		public int GetInstanceID() { return m_InstanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && IsNull(this)); }

		public override int GetHashCode() { return m_InstanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroy happens at the end of the current frame, as in Unity.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			StandInEngine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			StandInEngine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go == null) return;
			// The flag goes on the top of the hierarchy, so a call on a child keeps its whole tree
			// here; Unity only honours root objects and warns for a child.
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in StandInEngine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in StandInEngine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				// Only components are gathered, so asking for GameObject gives an empty array in
				// this stub, whereas Unity returns the active GameObjects.
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = ((Component)original).gameObject;
			if (source == null)
			{
				// assets such as materials and text: a shallow copy of the holder
				Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
				// Every instance field is copied, serialized or not, and reference fields end up
				// shared by original and copy; Unity's Instantiate of an asset copies only
				// serialized fields and gives the clone its own copies of nested
				// serializable-class values.
				foreach (FieldInfo f in AllFields(original.GetType(), typeof(object)))
					f.SetValue(copy, f.GetValue(original));
				copy.m_InstanceId = ++s_NextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopySerializedFields(pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false);
			if (placed) { root.transform.position = position; root.transform.rotation = rotation; }
			StandInEngine.RegisterTree(root);
			if (root.activeInHierarchy) StandInEngine.Activate(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			map[source] = copy;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			Transform st = source.transform;
			if (st is RectTransform) copy.ReplaceTransform(new RectTransform { sizeDelta = ((RectTransform)st).sizeDelta });
			Transform ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			for (int i = 1; i < source.m_Components.Count; i++)
			{
				Component c = source.m_Components[i];
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = copy;
				copy.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_Children.ToArray())
				CloneTree(child.gameObject, map).transform.SetParent(ct, false);
			return copy;
		}

		static readonly HashSet<Type> s_CoreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static IEnumerable<FieldInfo> AllFields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && !s_CoreTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		// Unity copies serialized fields: public or [SerializeField], not static, readonly or [NonSerialized].
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in AllFields(from.GetType(), typeof(object)))
				if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		// As Unity's serializer leaves them: a serialized field of a [Serializable] class is never null,
		// nor an element of a serialized array or list of them.
		internal static void FillSerializable(object target, int depth)
		{
			// Filling stops below depth 7 here, while Unity's serializer goes down to 10 levels.
			if (depth > 7) return;
			foreach (FieldInfo f in AllFields(target.GetType(), typeof(object)))
			{
				if (!IsSerialized(f)) continue;
				Type type = f.FieldType;
				object value = f.GetValue(target);
				if (IsSerializableClass(type))
				{
					if (value == null) { value = NewSerializable(type); f.SetValue(target, value); }
					if (value != null) FillSerializable(value, depth + 1);
				}
				else if (value is Array && IsSerializableClass(type.GetElementType()))
				{
					Array array = (Array)value;
					for (int i = 0; i < array.Length; i++)
					{
						if (array.GetValue(i) == null) array.SetValue(NewSerializable(type.GetElementType()), i);
						if (array.GetValue(i) != null) FillSerializable(array.GetValue(i), depth + 1);
					}
				}
			}
		}

		static bool IsSerializableClass(Type type)
		{
			return type != null && type.IsClass && type.IsSerializable && !type.IsArray && type != typeof(string)
				&& !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericType;
		}

		static object NewSerializable(Type type)
		{
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : null;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (depth > 7) return value;
			Type type = value.GetType();
			if (value is Array)
			{
				Array source = (Array)value;
				Array copy = (Array)source.Clone();
				if (source.Rank == 1)
					for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (type.IsValueType || type.IsSerializable)
			{
				object copy = type.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in AllFields(type, typeof(object)))
					f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
