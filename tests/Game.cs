using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a new run of the host does, with saved prefs of the test's own.
static class Game
{
	static string prefs;

	public static void Start(bool restart = false)
	{
		if (!restart) prefs = Path.Combine(Path.GetTempPath(), "tuberide-test-" + Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		foreach (Assembly a in new[] { typeof(Static).Assembly, typeof(Player).Assembly, typeof(Scenes).Assembly })
			foreach (Type t in a.GetTypes())
				if (!t.ContainsGenericParameters) t.TypeInitializer?.Invoke(null, null);
		Scenes.Register();
		Player.Reset();
		Player.Load("Menu");
		Player.Step(1f / 60);
	}

	// Opens a level from the menu and leaves its task list: play goes on.
	public static void Play(string button)
	{
		Do("click " + button, "run 0.05", "click back");
	}

	public static string Do(params string[] commands)
	{
		string output = "";
		foreach (string c in commands) output += Commands.Run(c);
		Assert.Empty(Player.Errors);
		return output;
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static bool Shown(string name) { return Get<Image>(name).enabled; }
	public static LevelTask Tasks { get { return Get<LevelTask>("Main Camera"); } }
}
