// Stand-in for Unity's device and platform odds and ends (SystemInfo, TouchScreenKeyboard, Android bridge,
// Handheld, ScriptableObject, Profiler, Gizmos): fixed answers, no device.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "StandIn"; } }
		// The same on every run.
		public static string deviceUniqueIdentifier { get { return "5d41402a-bc4b-2a76-b971-9d911017c592"; } }
		public static bool supportsVibration { get { return false; } }
		public static int systemMemorySize { get { return 4096; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7,
		NintendoNetworkAccount = 8,
		Social = 9,
		Search = 10,
	}

	// No keyboard shows: the text stays as opened until a host sets text or done.
	public class TouchScreenKeyboard
	{
		string m_Text;
		bool m_Done;
		bool m_Active;

		TouchScreenKeyboard(string text)
		{
			m_Text = text ?? "";
			m_Active = true;
		}

		public static bool hideInput { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false)
		{
			return new TouchScreenKeyboard(text);
		}

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public bool active { get { return m_Active; } set { m_Active = value; } }

		public bool done
		{
			get { return m_Done; }
			set
			{
				m_Done = value;
				if (value) m_Active = false;
			}
		}
	}

	// No Java here: calls do nothing and return default values, but for the game's own language plug-in,
	// which answers the device language (1 English, 2 Japanese, as GameManager.CheckLanguage reads it).
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void Call(string methodName, params object[] args) { }

		public T Call<T>(string methodName, params object[] args)
		{
			if (m_ClassName == "jp.raldatia.language.CheckLanguage" && methodName == "GetLanguage" && typeof(T) == typeof(int))
				return (T)(object)(Application.systemLanguage == SystemLanguage.Japanese ? 2 : 1);
			return default(T);
		}
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Handheld
	{
		/// <summary>Stand-in only: how many times Vibrate was called.</summary>
		public static int vibrateCount { get; private set; }

		public static void Vibrate() { vibrateCount++; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		// uint, as in Unity (the game divides it into a uint).
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }

		public static long GetTotalAllocatedMemoryLong() { return GC.GetTotalMemory(false); }
	}
}
