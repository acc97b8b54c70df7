// The Unity player's part: builds each scene in code with the objects that the scripts look up, and wires the buttons as the scenes do.
// Sprites, textures, materials and sound clips are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the scenes that Player.Load asks for; Register must run before the first Load, because
/// Load builds a scene only through the SceneBuilder delegate that Register sets.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The level track is a ring of 240 checkpoints spaced 0.5 apart, so its length is 120;
	/// BuildLevel derives the ring's radius from these two constants, and the tests read
	/// Checkpoints to bound the ride index.
	/// </summary>
	public const int Checkpoints = 240;
	public const float Spacing = 0.5f;

	// Buttons held down: what the scene calls on the press and on the release.
	public static Dictionary<Button, Action> Down = new Dictionary<Button, Action>(), Up = new Dictionary<Button, Action>();

	/// <summary>
	/// Assigning Build replaces any earlier builder; tests then add their own builders with +=, and
	/// those run after Build on every later Load.
	/// </summary>
	public static void Register()
	{
		Application.productName = "Tube Ride";
		Application.version = "1.0";
		Player.SceneBuilder = Build;
	}

	/// <summary>
	/// Clearing Down and Up first drops the held buttons of the scene that Load has just destroyed.
	/// Any name starting with "level" builds a level, and "levelSpace1" also takes that branch with
	/// the space extras on; any other name builds nothing.
	/// </summary>
	static void Build(string name)
	{
		Down.Clear();
		Up.Clear();
		if (name == "Menu") BuildMenu();
		else if (name.StartsWith("level")) BuildLevel(name.StartsWith("levelSpace"));
	}

	/// <summary>
	/// The scenes pass a null parent for root objects; the components given are created with the
	/// object, so callers can fetch them at once with GetComponent.
	/// </summary>
	static GameObject Go(string name, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		g.transform.SetParent(parent);
		return g;
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text t = Go(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Picture(string name, Transform parent)
	{
		Image i = Go(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		i.sprite = Blank(name);
		return i;
	}

	/// <summary>
	/// A null click adds no listener, which is how Hold makes buttons whose actions live only in
	/// Down and Up.
	/// </summary>
	static Button Btn(string name, Transform parent, Action click)
	{
		Button b = Picture(name, parent).gameObject.AddComponent<Button>();
		if (click != null) b.onClick.AddListener(click);
		return b;
	}

	/// <summary>
	/// A held button is keyed by its Button in Down and Up; if the same Button is passed again, the
	/// later actions replace the earlier ones.
	/// </summary>
	static Button Hold(string name, Transform parent, Action down, Action up)
	{
		Button b = Btn(name, parent, null);
		Down[b] = down;
		Up[b] = up;
		return b;
	}

	/// <summary>
	/// The slider gets a Picture child named Handle as its handle; the listener drops the new
	/// value, so the changed action reads the slider itself.
	/// </summary>
	static Slider Slide(string name, Transform parent, Action changed)
	{
		Slider s = Go(name, parent, typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
		s.handleRect = (RectTransform)Picture("Handle", s.transform).transform;
		s.onValueChanged.AddListener(v => changed());
		return s;
	}

	/// <summary>
	/// Every placeholder sprite gets a 1024 by 512 rect, whatever its name.
	/// </summary>
	static Sprite Blank(string name) { return new Sprite { name = name, rect = new Rect(0, 0, 1024, 512) }; }
	static Material Mat(string name) { return new Material { name = name }; }
	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	static Texture2D[] Textures(string name, int count)
	{
		Texture2D[] t = new Texture2D[count];
		// Names count from 1, so Textures("Blue", 2) gives Blue1 and Blue2.
		for (int i = 0; i < count; i++) t[i] = new Texture2D(256, 256) { name = name + (i + 1) };
		return t;
	}

	static void BuildMenu()
	{
		GameObject all = Go("AllAudio", null);
		Audio audio = all.AddComponent<Audio>();
		// The song lengths are in seconds; the sound test runs just past the first clip's length
		// to see the next song start.
		audio.songs = new[] { Clip("song1", 150), Clip("song2", 180), Clip("song3", 120) };
		audio.pickF = Clip("pickF", 0.3f);
		audio.crash = Clip("crash", 0.5f);
		audio.scoreAdds = Clip("scoreAdds", 0.2f);
		audio.acceleration = Clip("acceleration", 2);
		audio.bulletDie = Clip("bulletDie", 0.4f);
		// Music, effects and the acceleration sound each get their own AudioSource on the same
		// AllAudio object.
		audio.music = all.AddComponent<AudioSource>();
		audio.sfx = all.AddComponent<AudioSource>();
		audio.accelSource = all.AddComponent<AudioSource>();

		Transform canvas = Go("Canvas", null, typeof(RectTransform)).transform;
		Picture("BackGround", canvas).gameObject.AddComponent<ImageColorize>();
		NewMenu menu = canvas.gameObject.AddComponent<NewMenu>();
		menu.LeaderBoard = Btn("LeaderBoard", canvas, menu.GoToLeaderBoard);
		menu.Acel = Btn("Acel", canvas, menu.SetAcel);
		menu.Vibro = Btn("Vibro", canvas, menu.VibroOnOff);
		menu.RollUp = Btn("RollUp", canvas, menu.GoToRollUp);
		menu.Sound = Btn("Sound", canvas, menu.SoundChange);
		menu.WH = Btn("WH", canvas, menu.GoToWH);
		menu.IR = Btn("IR", canvas, menu.GoToIR);
		menu.Away = Btn("Away", canvas, menu.GoToAway);
		menu.About = Btn("About", canvas, menu.GoToAbout);
		menu.right = Btn("right", canvas, menu.Right);
		menu.left = Btn("left", canvas, menu.Left);
		// VK sits 60 pixels in from the right edge and 60 up from the bottom.
		Btn("VK", canvas, menu.GoVK).transform.position = new Vector3(Screen.width - 60, 60, 0);
		// These five buttons start with their images hidden.
		foreach (Button b in new[] { menu.RollUp, menu.WH, menu.IR, menu.Away, menu.left }) b.image.enabled = false;
		menu.slider = Slide("Sensitivity", canvas, menu.ChangeAcel);
		menu.velocitySlider = Slide("Velocity", canvas, menu.ChangeVelocity);
		menu.AcelOn = Blank("AcelOn");
		menu.AcelOff = Blank("AcelOff");
		menu.VibroOn = Blank("VibroOn");
		menu.VibroOff = Blank("VibroOff");
		menu.SoundOn = Blank("SoundOn");
		menu.SoundOff = Blank("SoundOff");
		menu.SFX = Blank("SFX");
		menu.leaderBoardText = new Text[4];
		// Four leaderboard labels, named LeaderBoardText1 to LeaderBoardText4, start empty and
		// disabled.
		for (int i = 0; i < 4; i++) (menu.leaderBoardText[i] = Label("LeaderBoardText" + (i + 1), canvas, "")).enabled = false;
		(menu.AboutText = Label("AboutText", canvas, "")).enabled = false;
		menu.StageName = Label("StageName", canvas, "Tube stage");
		// The V4 test expects this label's font size to equal Screen.height / 20 and the FontSize
		// component to be gone after the first frame.
		menu.StageName.gameObject.AddComponent<FontSize>().size = 20;
		menu.acelSensitText = Label("acelSensitText", canvas, "Sensitivity");
		menu.velocityText = Label("velocityText", canvas, "Speed");
		menu.loadingImage = Picture("Loading", canvas).transform;
		menu.loadingImage.gameObject.SetActive(false);
		(menu.darkBackGround = Picture("DarkBackGround", canvas)).enabled = false;

		// One button per level up to Static.Maxlevel[s] for each stage; the name joins the stage
		// string and the level number, so stage name X with level 2 gives playLevelX2.
		for (int s = 0; s < Static.stage.Length; s++)
			for (int n = 1; n <= Static.Maxlevel[s]; n++)
			{
				// The values are copied into locals declared inside the loop body, so each lambda
				// keeps its own stage parity and level. Capturing s or n directly would give every
				// button the loop's final values.
				bool isRevers = s % 2 == 1;
				int level = n;
				Button b = Btn("playLevel" + Static.stage[s] + n, canvas, () => { menu.Revers(isRevers); menu.GoLevel(level); });
				Label("Text", b.transform, "");
			}
	}

	static void BuildLevel(bool space)
	{
		// radius = 240 × 0.5 / (2π) ≈ 19.1, so the ring's circumference equals the 120 that the
		// checkpoints span.
		float radius = Checkpoints * Spacing / (2 * (float)Math.PI);
		for (int i = 0; i < Checkpoints; i++)
		{
			// Each step adds 2π/240, which is 1.5 degrees.
			double a = 2 * Math.PI * i / Checkpoints;
			// The "00" format pads to two digits: CheckLevel01 up to CheckLevel99, then
			// CheckLevel100 to CheckLevel240.
			Transform c = Go("CheckLevel" + (i + 1).ToString("00"), null).transform;
			c.position = new Vector3(radius * (float)Math.Cos(a), 0, radius * (float)Math.Sin(a));
			// For position (r·cos a, 0, r·sin a), the direction (−sin a, 0, cos a) is the ring's
			// tangent as a grows, so each checkpoint faces toward the next one.
			c.rotation = Quaternion.LookRotation(new Vector3(-(float)Math.Sin(a), 0, (float)Math.Cos(a)), Vector3.up);
		}

		GameObject sphere = Go("Sphere", null, typeof(Collider));
		Go("Forward", null);
		Transform target = Go("TargetOnSphere", null).transform;
		// All level scripts share one Main Camera object under TargetOnSphere, so their
		// GetComponent calls on their own gameObject find one another.
		GameObject cam = Go("Main Camera", target, typeof(RectTransform), typeof(Control), typeof(GoCheck), typeof(Menu),
			typeof(LevelTask), typeof(Score), typeof(Bullet), typeof(Jump));
		Control control = cam.GetComponent<Control>();
		GoCheck check = cam.GetComponent<GoCheck>();
		Menu menu = cam.GetComponent<Menu>();
		Bullet bullet = cam.GetComponent<Bullet>();

		check.mat2 = new[] { Mat("Blue"), Mat("Red"), Mat("Tusk") };
		check.matOfF = new[] { Mat("BlueChip"), Mat("PinkChip"), Mat("YellowChip") };
		check.cubes = new Transform[6];
		// Six obstacle prefabs; obstacle i gets i % 3 + 1 material slots, which gives 1, 2, 3, 1,
		// 2, 3.
		for (int i = 0; i < 6; i++)
		{
			GameObject die = Go("Obstacle" + (i + 1), null, typeof(Die), typeof(MeshRenderer), typeof(Collider));
			die.tag = "Die";
			die.GetComponent<MeshRenderer>().materials = new Material[i % 3 + 1];
			// The condition i == 5 makes this loop run only for the sixth obstacle, which gets
			// three child parts, each also tagged Die.
			for (int k = 0; i == 5 && k < 3; k++) Go("Part" + (k + 1), die.transform, typeof(MeshRenderer), typeof(Collider)).tag = "Die";
			// Prefabs leave the scene along with their children, so only copies made with
			// Instantiate take part in play.
			Player.MakePrefab(die);
			check.cubes[i] = die.transform;
		}
		GameObject chip = Go("Chip", null, typeof(MeshRenderer), typeof(Collider));
		GameObject bit = Go("ScoreBit", null, typeof(MeshRenderer), typeof(Collider));
		bit.tag = "ScoreCheckNew";
		Player.MakePrefab(chip);
		Player.MakePrefab(bit);
		check.ScoreFeatures = chip.transform;
		check.ScoreAdds = bit.transform;

		// The bullet waits at height 500, off the track; Bullet.Update puts it back there when a
		// flight ends.
		bullet.bullet = Go("Bullet", null, typeof(OnBullet), typeof(Collider)).transform;
		bullet.bullet.position = new Vector3(0, 500, 0);
		Go("Light", null, typeof(Light), typeof(LightColorize));
		MeshRenderer tube = Go("Tube", null, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		tube.materials = new[] { Mat("Tube1"), Mat("Tube2"), Mat("Tube3") };
		ImageToMat textures = Go("TextureToMaterial", null, typeof(ImageToMat)).GetComponent<ImageToMat>();
		// The texture script receives the tube's own materials array, the same one set on the line
		// above.
		textures.m = tube.materials;
		textures.t = Textures("Texture", 6);
		textures.matBlue = Textures("Blue", 2);
		textures.matRed = Textures("Red", 2);
		textures.matTusk = Textures("Tusk", 2);

		Transform canvas = Go("Canvas", null, typeof(RectTransform)).transform;
		menu.SizeOfLifes = Label("SizeOfLifes", canvas, "3");
		menu.Shield = Picture("Shield", canvas);
		Picture("BackGround", canvas);
		Go("CrashedCanvas", canvas, typeof(RectTransform), typeof(Animator));
		// Both boost buttons call Acceler on press and CancelAcceler on release.
		menu.AccelerationL = Hold("AccelerationL", canvas, check.Acceler, check.CancelAcceler);
		menu.AccelerationR = Hold("AccelerationR", canvas, check.Acceler, check.CancelAcceler);
		Label("PlusScore", canvas, "");
		(menu.PausedBackGround = Picture("PausedBackGround", canvas)).enabled = false;
		Label("Task", canvas, "");
		// Menu and Score are given the same Timer label.
		menu.Timer = cam.GetComponent<Score>().Timer = Label("Timer", canvas, "0");
		menu.TimerToDie = Label("TimerToDie", canvas, "");
		// The death countdown label stays active only in space levels.
		menu.TimerToDie.gameObject.SetActive(space);
		Btn("Shoot", canvas, bullet.Shoot);
		menu.pause = Btn("pause", canvas, menu.PauseOn);
		(menu.back = Btn("back", canvas, menu.PauseOff)).image.enabled = false;
		(menu.reload = Btn("reload", canvas, menu.ReloadLevel)).image.enabled = false;
		(menu.menu = Btn("menu", canvas, menu.GoToMainMenu)).image.enabled = false;
		menu.up = Btn("up", canvas, cam.GetComponent<Jump>().jump);
		(menu.nextLevel = Btn("nextLevel", canvas, menu.NextLevel)).image.enabled = false;
		// The steering buttons call the same action on press and on release; they sit at one third
		// and two thirds of the screen width, an eighth of the height up.
		Hold("left", canvas, control.Left, control.Left).transform.position = new Vector3(Screen.width / 3, Screen.height / 8, 0);
		Hold("right", canvas, control.Right, control.Right).transform.position = new Vector3(Screen.width * 2 / 3, Screen.height / 8, 0);

		LevelTask tasks = cam.GetComponent<LevelTask>();
		// All twelve task flags are turned on; must holds twelve target counts and mustCount holds
		// two.
		tasks.toComboPickScore = tasks.toStayAtLine = tasks.toGetObjects = tasks.toRunWithoutCrash = true;
		tasks.toPickUpBlue = tasks.toPickUpPink = tasks.toPickUpYellow = tasks.toGetObjectsInOneShoot = true;
		tasks.toRotateOnlyLeft = tasks.toRotateOnlyRight = tasks.toRotateOnlyLeftWithoutCrash = tasks.toRotateOnlyRightWithoutCrash = true;
		tasks.must = new[] { 3, 2, 2, 30, 2, 1, 1, 1, 20, 20, 10, 10 };
		tasks.mustCount = new[] { 2, 2 };

		// The line objects and StayAtTrack below exist only in space levels.
		if (!space) return;
		StayAtTrack stay = sphere.AddComponent<StayAtTrack>();
		stay.obj = new GameObject[8]; // StayAtTrack.Start fills it by name: Object01..Object08
		stay.mLine = Mat("Line");
		stay.mTrack = Mat("Track");
		for (int i = 0; i < stay.obj.Length; i++)
		{
			// Eight lines, Object01 to Object08, all start with the Track material at x = radius,
			// with z running from −4 to 3.
			GameObject line = Go("Object" + (i + 1).ToString("00"), null, typeof(MeshRenderer), typeof(Collider));
			line.transform.position = new Vector3(radius, 0, i - 4);
			line.GetComponent<MeshRenderer>().material = stay.mTrack;
		}
	}
}
