// Stand-in for Unity's SceneManager: a load destroys the roots not kept by DontDestroyOnLoad, sets the
// active scene and raises sceneLoaded, where the host creates that scene's objects.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string m_Name;
		internal int m_BuildIndex;

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_BuildIndex; } }
		public bool isLoaded { get { return m_Name != null; } }
		public bool IsValid() { return m_Name != null; }
	}

	public static class SceneManager
	{
		class PendingLoad
		{
			public string name;
			public AsyncOperation operation;
		}

		static Scene s_Active = new Scene { m_Name = "", m_BuildIndex = -1 };
		static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return s_Active; }

		public static int sceneCountInBuildSettings { get { return StandInEngine.buildScenes.Count; } }

		// As in Unity, the load completes at the end of the frame.
		public static void LoadScene(string sceneName) { Queue(sceneName); }

		public static void LoadScene(int sceneBuildIndex) { Queue(StandInEngine.buildScenes[sceneBuildIndex]); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(StandInEngine.buildScenes[sceneBuildIndex]); }

		static AsyncOperation Queue(string sceneName)
		{
			PendingLoad load = new PendingLoad { name = sceneName, operation = new AsyncOperation() };
			s_Pending.Add(load);
			return load.operation;
		}

		internal static void ProcessPending()
		{
			if (s_Pending.Count == 0) return;
			PendingLoad load = s_Pending[0];
			if (!load.operation.allowSceneActivation)
			{
				load.operation.m_Progress = 0.9f;
				return;
			}
			s_Pending.RemoveAt(0);
			StandInEngine.UnloadScene();
			// A name that is not in buildScenes still loads here, with buildIndex -1. Unity
			// refuses a scene that is not in the build settings.
			s_Active = new Scene { m_Name = load.name, m_BuildIndex = StandInEngine.buildScenes.IndexOf(load.name) };
			Time.LevelLoaded();
			Debug.Log("Scene loaded: " + load.name);
			// Every load counts as Single here, so Additive loading is not available.
			if (sceneLoaded != null) sceneLoaded(s_Active, LoadSceneMode.Single);
			StandInEngine.LevelWasLoaded(s_Active.buildIndex);
			load.operation.m_Progress = 1f;
			load.operation.m_IsDone = true;
		}

		internal static void ResetScenes()
		{
			s_Pending.Clear();
			s_Active = new Scene { m_Name = "", m_BuildIndex = -1 };
			sceneLoaded = null;
		}
	}
}
