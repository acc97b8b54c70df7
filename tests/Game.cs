using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a new run of the host does: statics as at the program's start, saved prefs of the test's own.
static class Game
{
	static string prefs;
	static Dictionary<FieldInfo, object> initial;

	/// <summary>
	/// Arrays are cloned so a test's writes never reach the saved start values.
	/// </summary>
	static object Copy(object value) { return value is Array a ? a.Clone() : value; }

	public static void Start(bool restart = false)
	{
		// A restart keeps the same prefs file; a new start gets a fresh one.
		if (!restart) prefs = Path.Combine(Path.GetTempPath(), "tuberide-test-" + Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		// Snapshot taken once, on the first Start in the process. Literal and readonly fields are
		// skipped because they cannot be set.
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Assembly a in new[] { typeof(Static).Assembly, typeof(Player).Assembly, typeof(Scenes).Assembly })
				foreach (Type t in a.GetTypes())
					if (!t.ContainsGenericParameters)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
		}
		// The scripts' finalizers clear statics (~Menu: PlusScore): let the last test's run now, not in this one.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, Copy(field.Value));
		// Must come before Load, which builds the scene through SceneBuilder.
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
		// Any error logged while the commands run fails the test.
		Assert.Empty(Player.Errors);
		return output;
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static bool Shown(string name) { return Get<Image>(name).enabled; }
	public static LevelTask Tasks { get { return Get<LevelTask>("Main Camera"); } }
}
