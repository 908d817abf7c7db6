/*
 * Wraps a scene to load, either by name or by build index, behind one LoadLevel call, so callers
 * can hold either kind as a SceneIdentifier. Each load also writes a debug log line.
 */
using UnityEngine;

public abstract class SceneIdentifier
{
    // Method
    public abstract void LoadLevel();
};

public class SceneName : SceneIdentifier
{
    // Field
    private string sceneName;
    
	// Constructor
    public SceneName(string sceneName)
    {
        this.sceneName = sceneName;
    }

    // Method
    public override void LoadLevel()
    {
        Application.LoadLevel(sceneName);
        Singleton<DebugManager>.Instance.DebugLog("LoadNextScene(nameId):" + sceneName);
    }

    /// <summary>
    /// Returns the stored name unchanged; SceneIndex has no matching getter for its index.
    /// </summary>
    public string GetSceneName()
    {
        return sceneName;
    }
};

public class SceneIndex : SceneIdentifier
{
    // Field
    private int sceneIndex;

    // Constructor
    public SceneIndex(int sceneIndex)
    {
        this.sceneIndex = sceneIndex;
    }
    
    // Method
    public override void LoadLevel()
    {
        Application.LoadLevel(sceneIndex);
		Singleton<DebugManager>.Instance.DebugLog ("LoadNextScene(indexId):" + sceneIndex);
		Singleton<DebugManager>.Instance.DebugLog ("LoadedLevel = " + Application.loadedLevel);
    }
};
