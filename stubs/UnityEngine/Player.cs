// Stand-in for the Unity engine: the player's frame loop and scene loading, the part that the host and the tests drive.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		class Pending
		{
			public MonoBehaviour behaviour;
			public string method;
			public float at;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		static List<Pending> invokes = new List<Pending>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedClock;
		internal static float clock, realClock;
		internal static string levelToLoad;

		// Fills a scene that is being loaded, by its name.
		public static Action<string> SceneBuilder;
		// What the device did: URLs opened, vibrations, sounds played.
		public static List<string> Events = new List<string>();
		// Exceptions that the scripts threw; as in Unity, the frame goes on.
		public static List<Exception> Errors = new List<Exception>();

		public static GameObject[] Objects { get { return scene.ToArray(); } }

		// Back to a new start: no scene, no time passed, no input, the saved prefs read again.
		public static void Reset()
		{
			foreach (GameObject g in Objects) Object.Destroy(g);
			invokes.Clear();
			Events.Clear();
			Errors.Clear();
			fixedClock = clock = realClock = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			levelToLoad = null;
			Input.EndFrame();
			PlayerPrefs.Load();
		}

		// Keeps an object and its children out of the scene until Instantiate clones it.
		public static void MakePrefab(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		// Loads a scene now: every object but those kept with DontDestroyOnLoad goes; the new scene's scripts awake and start in the next frame.
		public static void Load(string name)
		{
			foreach (GameObject g in Objects)
			{
				GameObject root = g;
				while (root.transform.parent) root = root.transform.parent.gameObject;
				if (!root.persistent) Object.Destroy(g);
			}
			invokes.RemoveAll(p => !p.behaviour);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			SceneBuilder?.Invoke(name);
		}

		// Runs frames at 60 a second for that long.
		public static void Step(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds * 60));
			for (int i = 0; i < frames; i++) Frame(1f / 60);
		}

		static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			realClock += dt;
			Time.timeSinceLevelLoad += Time.deltaTime;
			StartAll();
			for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
			{
				float d = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				Time.deltaTime = d;
			}
			Send("Update");
			RunInvokes();
			Input.EndFrame();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		// Awake for each script that came into the scene, then Start for each enabled one, until none is new.
		static void StartAll()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours(b => !b.awoken))
				{
					b.awoken = any = true;
					Call(b, "Awake", null);
				}
				foreach (MonoBehaviour b in Behaviours(b => b.enabled && !b.started))
				{
					b.started = any = true;
					Call(b, "Start", null);
				}
			}
		}

		static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> which)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour b && which(b)) list.Add(b);
			return list;
		}

		// To each started script that is still enabled, on an active object, when its turn comes.
		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours(b => b.enabled && b.started))
				if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		internal static void Invoke(MonoBehaviour b, string method, float time)
		{
			invokes.Add(new Pending { behaviour = b, method = method, at = clock + time });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			invokes.RemoveAll(p => p.behaviour == b && p.method == method);
		}

		static void RunInvokes()
		{
			List<Pending> due = invokes.FindAll(p => p.at <= clock);
			due.Sort((p, q) => p.at.CompareTo(q.at));
			foreach (Pending p in due)
			{
				if (!invokes.Remove(p)) continue;
				if (p.behaviour) Call(p.behaviour, p.method, null);
			}
		}

		// Calls a script's message, private or public, found by its name.
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), name), out m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
