// The start: does what the engine does at launch. Loads the Title scene (the host creates its objects),
// runs frames until the title is up, taps the screen; a returning player's MainMenu load is done the
// same way. Prints the game's log, then the active scene and what is on screen; exits 1 if the game threw.
//   dotnet run --project example [-- --save <folder>]   (where the save is kept; by default beside the program)
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		int at = Array.IndexOf(args, "--save");
		Application.persistentDataPath = at >= 0 && at + 1 < args.Length ? args[at + 1] : Path.Combine(AppContext.BaseDirectory, "save");
		Console.WriteLine("Save folder: " + Application.persistentDataPath);
		int exceptions = 0;
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) exceptions++; };

		TitleGameGUI title = Start();
		Console.WriteLine("Title is up. Tap.");
		Tap(title);

		Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) Print(t, "  ");
		if (exceptions > 0) Console.WriteLine(exceptions + " exception(s) in the game's code.");
		return exceptions > 0 ? 1 : 0;
	}

	/// <summary>Loads the Title scene as the engine does at launch and runs frames until the title is up (fade-in done, BGM playing).</summary>
	public static TitleGameGUI Start()
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Title") SceneSetup.BuildTitle();
			else if (scene.name == "MainMenu") SceneSetup.BuildMainMenu();
		};
		SceneManager.LoadScene("Title");
		StandInEngine.Frame();
		GameObject fade = ((GameObject)SceneSetup.Get(Singleton<Fade>.Instance, "filter"));
		StandInEngine.RunUntil(() => !fade.activeSelf && BgmPlaying(), 300);
		return UnityEngine.Object.FindObjectOfType<TitleGameGUI>();
	}

	static bool BgmPlaying()
	{
		foreach (AudioSource source in Singleton<SoundManager>.Instance.GetComponentsInChildren<AudioSource>())
			if (source.isPlaying && source.loop) return true;
		return false;
	}

	/// <summary>Taps the title's touch filter as a player would, and runs frames until the first-start window or MainMenu is up.</summary>
	public static void Tap(TitleGameGUI title)
	{
		((tk2dButton)SceneSetup.Get(title, "mFilter")).Press();
		StandInEngine.RunUntil(() => !title || !title.gameObject.activeSelf, 600);
		StandInEngine.RunSeconds(1f);
	}

	static void Print(Transform t, string indent)
	{
		Text text = t.GetComponent<Text>();
		Console.WriteLine(indent + t.name + (text != null ? ": \"" + text.text + "\"" : ""));
		foreach (Transform child in t)
			if (child.gameObject.activeInHierarchy && child.childCount + (child.GetComponent<Text>() != null ? 1 : 0) > 0) Print(child, indent + "  ");
	}
}
