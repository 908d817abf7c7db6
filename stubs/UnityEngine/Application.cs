// Stand-in for Unity's Application: platform, language and network values a host may set.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage { Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string text, LogType type)
		{
			// The stack trace is always empty here, unlike Unity, which passes the message's stack
			// trace.
			if (logMessageReceived != null) logMessageReceived(text, "", type);
		}

		static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0.0";
		public static string identifier { get; set; } = "jp.bass3";
		/// <summary>
		/// Fixed at false and true here, where Unity reports whether it runs in the editor and
		/// whether it is in play mode.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>The last URL the game asked to open (a host reads it; nothing is opened).</summary>
		public static string openedURL { get; private set; }

		/// <summary>True once the game asked to quit.</summary>
		public static bool quitRequested { get; private set; }

		// A host may point it at another folder (tests use a temporary one); PlayerPrefs follows.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
			set { s_PersistentDataPath = value; PlayerPrefs.Reload(); }
		}

		/// <summary>
		/// The same folder as persistentDataPath, unlike Unity, which keeps a separate cache
		/// folder.
		/// </summary>
		public static string temporaryCachePath { get { return persistentDataPath; } }

		// StandInEngine.Reset: back to the defaults above.
		internal static void ResetHostValues()
		{
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.Japanese;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			openedURL = null;
			quitRequested = false;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Debug.Log("OpenURL " + url);
		}

		/// <summary>
		/// Nothing exits here, unlike a Unity player.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
			StandInEngine.Broadcast("OnApplicationQuit");
		}

		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
	}
}
