// Drives the game as the example program does: the example's scenes, the engine stand-in's frames,
// keys and touches. The engine is one static world, so tests run one at a time.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>A new run with an empty save, on the given scene.</summary>
	public static void Load(int scene)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "platformer-test-prefs.txt");
		File.Delete(PlayerPrefs.path);
		Engine.Reset();
		Scenes.Register();
		Random.InitState(1);
		Engine.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>A fresh game: Opening hands over to Opening_House and the hero can move.</summary>
	public static void NewGame()
	{
		Load(1);
		Frames(40);
	}

	public static void Frames(int n = 1)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	public static void Seconds(float s) => Frames((int)(s * 60) + 1);

	public static void Key(KeyCode key, int frames = 1)
	{
		Engine.Press(key);
		Frames(frames);
		Engine.Release(key);
	}

	/// <summary>A finger down on the object for a frame, then up for a frame.</summary>
	public static void Tap(Component target)
	{
		Engine.Touch(Camera.main.WorldToScreenPoint(target.transform.position));
		Frames();
		Engine.Lift();
		Frames();
	}

	public static GameObject Hero => GameObject.FindGameObjectWithTag("Player");
	public static CharacterStats Stats => Hero.GetComponent<CharacterStats>();
	public static CharacterInputs Inputs => Hero.GetComponent<CharacterInputs>();
	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
