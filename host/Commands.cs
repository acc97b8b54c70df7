// The player's input and the screen, as typed commands and printed text: one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads as a half on any machine; "0,5" or "abc"
	/// throws FormatException, which Run turns into its wrong-argument reply.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Returns what the command prints; a command it does not know, or a name it cannot find, says so.
	public static string Run(string line)
	{
		// Runs of spaces count as one separator. A blank or all-space line returns nothing, and
		// Program prints nothing for it.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// A name may hold spaces ("Main Camera"): it is the rest of the line.
		string name = line.Trim().Substring(w[0].Length).Trim();
		try
		{
			switch (w[0])
			{
				// click presses and releases at once; down and up split this so a button can be
				// held across run commands.
				case "click": return Press(name, true, true);
				case "down": return Press(name, true, false);
				case "up": return Press(name, false, true);
				// The last word is the value and every word between it and the command is the
				// slider name: "slide Music Volume 0.5" sets "Music Volume" to 0.5. A bare "slide"
				// gives a count of -1, whose ArgumentOutOfRangeException is caught below.
				case "slide": return Slide(string.Join(" ", w, 1, w.Length - 2), Number(w[w.Length - 1]));
				case "key": return Key(w[1]);
				// Sets only the x axis of the tilt, with y and z at zero, and it holds until the
				// next tilt command.
				case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); return "";
				case "drag": return Drag(Number(w[1]), Number(w[2]), Number(w[3]));
				case "net": Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; return "";
				case "screen": Screen.orientation = w[1] == "right" ? ScreenOrientation.LandscapeRight : ScreenOrientation.LandscapeLeft; return "";
				case "hit": return Hit(w[1]);
				case "bullet-hit": return BulletHit();
				case "collide": return Collide(name);
				// Player.Step rounds the seconds to whole 60 Hz frames and runs at least one, so
				// "run 0" still advances a frame.
				case "run": Player.Step(Number(w[1])); return "";
				case "show": return w.Length > 1 ? Show(name) : Show();
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "missing or wrong argument: " + line;
		}
		return "unknown command: " + w[0];
	}

	static GameObject Named(string name)
	{
		// Find sees only active objects; the fallback searches the whole scene list, inactive
		// objects included, so show can describe something hidden.
		return GameObject.Find(name) ?? Array.Find(Player.Objects, g => g.name == name);
	}

	// Only a shown button on the screen takes a touch.
	static bool Shown(Button b)
	{
		// Only the transform's position is tested, not the button's size: a button centred at x
		// 1300 on the 1280-wide screen counts as off screen.
		Vector3 p = b.transform.position;
		return b.gameObject.activeInHierarchy && b.image.enabled && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static string Press(string name, bool down, bool up)
	{
		// Find skips inactive objects, so a button under a hidden parent answers "no button"
		// rather than "is not shown".
		GameObject g = GameObject.Find(name);
		Button b = g ? g.GetComponent<Button>() : null;
		if (!b) return "no button " + name;
		if (!Shown(b)) return name + " is not shown";
		// A button listed in Scenes.Down runs that action on press and its Scenes.Up action on
		// release. Any other button only fires onClick on release, so "down" alone does nothing to
		// it.
		if (Scenes.Down.ContainsKey(b))
		{
			if (down) Scenes.Down[b]();
			if (up) Scenes.Up[b]();
		}
		else if (up) b.onClick.Invoke();
		return "";
	}

	static string Slide(string name, float value)
	{
		GameObject g = GameObject.Find(name);
		Slider s = g ? g.GetComponent<Slider>() : null;
		if (!s) return "no slider " + name;
		s.value = value;
		return "";
	}

	static string Key(string name)
	{
		// Escape is the only value KeyCode has, so every other name is refused.
		if (name != "Escape") return "unknown key: " + name;
		Input.PressKey(KeyCode.Escape);
		return "";
	}

	static string Drag(float x, float y, float dy)
	{
		// Input is cleared after each frame, so one touch is fed per frame. "drag 100 200 10"
		// gives Began at y 200, Moved at y 210 to 240 and Ended at 250, each after the first with
		// a delta of 10.
		for (int i = 0; i < 6; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved;
			Input.AddTouch(new Touch { position = new Vector2(x, y + dy * i), deltaPosition = new Vector2(0, i == 0 ? 0 : dy), phase = phase });
			Player.Step(1f / 60);
		}
		// One more frame with no touch, so the game sees the finger lifted.
		Player.Step(1f / 60);
		return "";
	}

	static GameObject Nearest(string tag, Vector3 to)
	{
		// Only active objects with that tag count. OrderBy is stable, so on equal distances the
		// earlier object in scene order wins; with no match the result is null.
		return Player.Objects.Where(g => g.tag == tag && g.activeInHierarchy)
			.OrderBy(g => Vector3.Distance(g.transform.position, to)).FirstOrDefault();
	}

	static Collider ColliderOf(GameObject g)
	{
		return g.GetComponent<Collider>() ?? g.AddComponent<Collider>();
	}

	// As Unity's physics would: nothing touches while the game stands still.
	static string Hit(string tag)
	{
		GameObject cam = GameObject.Find("Main Camera");
		if (!cam) return "no Main Camera in this scene";
		if (Time.timeScale == 0) return "the game is paused";
		GameObject g = Nearest(tag, cam.transform.position);
		// With nothing of that tag in the scene, a new object named and tagged after it, carrying
		// a Collider, is made and stays, so later hits find it.
		if (!g) (g = new GameObject(tag, typeof(Collider))).tag = tag;
		cam.SendMessage("OnTriggerEnter", ColliderOf(g));
		return "";
	}

	static string BulletHit()
	{
		GameObject cam = GameObject.Find("Main Camera");
		Bullet bullet = cam ? cam.GetComponent<Bullet>() : null;
		if (!bullet || !bullet.IsShooting()) return "no bullet is flying";
		GameObject die = Nearest("Die", bullet.bullet.position);
		if (!die) return "no obstacle to hit";
		// The message goes to the scripts on the bullet's object, not the camera, with the nearest
		// active Die-tagged object's collider.
		bullet.bullet.gameObject.SendMessage("OnTriggerEnter", ColliderOf(die));
		return "";
	}

	static string Collide(string name)
	{
		GameObject sphere = GameObject.Find("Sphere"), g = GameObject.Find(name);
		if (!sphere || !g) return "no object " + (sphere ? name : "Sphere");
		sphere.SendMessage("OnCollisionEnter", new Collision(g));
		return "";
	}

	static string Show()
	{
		List<string> lines = new List<string> { "scene: " + Application.loadedLevelName };
		List<string> buttons = new List<string>(), sliders = new List<string>();
		foreach (GameObject g in Player.Objects)
		{
			if (!g.activeInHierarchy) continue;
			Text t = g.GetComponent<Text>();
			Button b = g.GetComponent<Button>();
			Slider s = g.GetComponent<Slider>();
			if (s) sliders.Add(g.name + " " + s.value.ToString(CultureInfo.InvariantCulture));
			// A Text under a button is left out here because the button line shows it; in text of
			// several lines, the later lines are indented by two spaces.
			if (t && t.enabled && !string.IsNullOrEmpty(t.text) && !(g.transform.parent && g.transform.parent.GetComponent<Button>()))
				lines.Add(g.name + ": " + t.text.TrimEnd().Replace("\n", "\n  "));
			if (b && Shown(b))
			{
				Text label = b.GetComponentInChildren<Text>();
				// The label is the first Text on the button or its active children; a red channel
				// below 1, as in colour (0.5, 0.5, 0.5), marks the button grey.
				buttons.Add(g.name + (label && !string.IsNullOrEmpty(label.text) ? " (" + label.text + ")" : "") + (b.image.color.r < 1 ? " grey" : ""));
			}
		}
		lines.Add("buttons: " + string.Join(", ", buttons));
		if (sliders.Count > 0) lines.Add("sliders: " + string.Join(", ", sliders));
		if (Player.Events.Count > 0) lines.Add("device: " + string.Join(", ", Player.Events));
		// Clearing after each listing makes the device line show only what happened since the
		// previous show or reset.
		Player.Events.Clear();
		return string.Join("\n", lines);
	}

	static string Show(string name)
	{
		GameObject g = Named(name);
		if (!g) return "no object " + name;
		Transform tr = g.transform;
		List<string> lines = new List<string> { name + ": position " + tr.position + ", rotation " + tr.rotation.eulerAngles + ", active " + g.activeInHierarchy };
		Text t = g.GetComponent<Text>();
		if (t) lines.Add("text: \"" + t.text + "\", size " + t.fontSize + ", colour " + t.color + (t.enabled ? "" : ", hidden"));
		Image i = g.GetComponent<Image>();
		if (i) lines.Add("image: sprite " + (i.sprite ? i.sprite.name : "none") + ", colour " + i.color + (i.enabled ? "" : ", hidden"));
		Light l = g.GetComponent<Light>();
		if (l) lines.Add("light: colour " + l.color);
		MeshRenderer r = g.GetComponent<MeshRenderer>();
		// An empty material slot prints as none; a texture name follows in brackets when the
		// material has one.
		if (r) lines.Add("materials: " + string.Join(", ", r.materials.Select(m => m ? m.name + (m.mainTexture ? " (" + m.mainTexture.name + ")" : "") : "none")));
		Animator a = g.GetComponent<Animator>();
		if (a) lines.Add("animator: " + (a.enabled ? "on" : "off") + ", played " + a.played);
		AudioSource s = g.GetComponent<AudioSource>();
		if (s) lines.Add("music: " + (s.clip ? s.clip.name : "none") + (s.isPlaying ? ", playing" : ", stopped"));
		return string.Join("\n", lines);
	}
}
