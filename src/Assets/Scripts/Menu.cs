/*
 * Runs the in-level HUD and pause, win and lose screens. Start sizes and places the buttons and
 * texts from the screen size, keeps the audio object alive across scene loads, resets the shared
 * Static flags and time scale, and starts the LevelTask on the same object. Pausing, losing and
 * winning all go through HideUnHide, which swaps the play controls for the menu buttons, freezes
 * or restores time and audio, and on pause pushes the current distances into the level tasks. Lose
 * and Win then turn the Timer text into a result panel, and a win also stores best values and
 * unlocks the next level in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;



public class Menu : MonoBehaviour
{
	public Image PausedBackGround;
	public Button AccelerationL;
	public Button AccelerationR;
	public Image Shield;
	public Text SizeOfLifes;

	public Text Timer;
	/// <summary>
	/// Static so other code can reach the task text without a reference; Start reassigns it in
	/// every level.
	/// </summary>
	public static Text Tasks;
	public Text TimerToDie;

	public Button reload;
	public Button up;
	public Button back;
	public Button menu;
	public Button pause;
    public Button nextLevel;

	public GameObject aud;
	private Button shoot;
    public static Text PlusScore;

    public LevelTask levelTask;

	void Start()
	{
		if (Static.isSound)
		{
			
			// DontDestroyOnLoad keeps this object through later LoadLevel calls, so the same audio
			// carries on between scenes.
			aud = GameObject.Find("AllAudio");
			DontDestroyOnLoad(aud);
			if (!Static.isPlayingSound && Static.isMusicAndSFX)
				aud.GetComponent<Audio>().Play();
		}
		Application.targetFrameRate = 80;
		Static.isLose = false;
		Static.isPaused = false;
		// -1 is SleepTimeout.NeverSleep, so the screen stays on during play.
		Screen.sleepTimeout = -1;
		// Time.timeScale is global and survives scene loads, so a level loaded from the pause or
		// result screen would start frozen at 0 without this reset.
		Time.timeScale = 1;
		if (GameObject.Find("Shoot"))
		{
			shoot = GameObject.Find("Shoot").GetComponent<Button>();
			// Offsets come from screen height so the insets scale with it; at 1920x1080 shoot sits
			// at (1740, 360) and up mirrors it at (180, 360).
			shoot.GetComponent<RectTransform>().position = new Vector3(Screen.width - Screen.height / 6, Screen.height / 3, 0);
		}
		up.GetComponent<RectTransform>().position = new Vector3(Screen.height / 6, Screen.height / 3, 0);
		pause.GetComponent<RectTransform>().position = new Vector3(Screen.height / 10, Screen.height - Screen.height/10, 0);
		back.GetComponent<RectTransform>().position = new Vector3(Screen.width / 5.5f, Screen.height - Screen.height / 3.5f, 0);
		reload.GetComponent<RectTransform>().position = new Vector3(Screen.width / 5.5f, Screen.height / 2, 0);
		menu.GetComponent<RectTransform>().position = new Vector3(Screen.width / 5.5f, Screen.height / 3.5f , 0);

		AccelerationL = GameObject.Find("AccelerationL").GetComponent<Button>();
		AccelerationR = GameObject.Find("AccelerationR").GetComponent<Button>();
		AccelerationL.GetComponent<RectTransform>().position = new Vector3(Screen.height / 7, Screen.height / 1.5f, 0);
		AccelerationR.GetComponent<RectTransform>().position = new Vector3(Screen.width - Screen.height / 7, Screen.height / 1.5f, 0);
		// Acceleration buttons are shown only while a network is reachable; unpausing repeats this
		// check.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			AccelerationL.image.enabled = true;
			AccelerationR.image.enabled = true;
		}
		else
		{
			AccelerationL.image.enabled = false;
			AccelerationR.image.enabled = false;
		}

		Timer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 6);
		Timer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 12);
		Timer.fontSize = Screen.width / 17;
		Timer.GetComponent<RectTransform>().position = new Vector3(Screen.width - Screen.width / 12, Screen.height-Screen.width /26, 0);

		TimerToDie.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 8);
		TimerToDie.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 15);
		TimerToDie.fontSize = Screen.width / 18;
		TimerToDie.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2.7f, Screen.height - Screen.width / 30, 0);

        // Shield and its life counter are looked up only when the Shield object exists, and both
        // get the same rect, so the count overlays the icon.
        if (GameObject.Find("Shield"))
		{
			Shield = GameObject.Find("Shield").GetComponent<Image>();
			SizeOfLifes = GameObject.Find("SizeOfLifes").GetComponent<Text>();
		}
		if (Shield)
		{
			Shield.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 12);
			Shield.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 12);
			Shield.GetComponent<RectTransform>().position = new Vector3(Screen.width / 5, Screen.height - Screen.width / 20);

			SizeOfLifes.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 12);
			SizeOfLifes.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 12);
			SizeOfLifes.GetComponent<RectTransform>().position = new Vector3(Screen.width / 5, Screen.height - Screen.width / 20);

		}

		// These lookups assume PlusScore, PausedBackGround and Task objects exist in the scene; a
		// missing one throws here.
		PlusScore = GameObject.Find("PlusScore").GetComponent<Text>();
		PlusScore.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width/5);
		PlusScore.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width /8.5f);
		PlusScore.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2, Screen.height - Screen.width/17, 0);
        
        PausedBackGround = GameObject.Find("PausedBackGround").GetComponent<Image>();
		Tasks = GameObject.Find("Task").GetComponent<Text>();

		levelTask = gameObject.GetComponent<LevelTask>();
		levelTask.MyStart();
		// Set by NextLevel, so a level reached that way opens on the pause screen; the flag is
		// cleared first so a reload does not pause again.
		if (Static.toShowPause)
		{
			Static.toShowPause = false;
			PauseOn();
		}

    }

	void Update()
	{
		// Escape only opens the pause screen; resuming goes through PauseOff.
		if(Input.GetKeyDown(KeyCode.Escape))
			if(!Static.isPaused && !Static.isLose)
				PauseOn();

	}

	public void GoToMainMenu()
	{
		if (Static.isSound)
		{
			if (Static.isMusicAndSFX)
				aud.GetComponent<Audio>().Play();
			// After the rename, a later GameObject.Find("AllAudio") no longer returns this
			// persistent object.
			aud.name = "AllAudio2";
		}
		Application.LoadLevel("Menu");
	}

	public void ReloadLevel()
	{
		reload.transform.rotation = Quaternion.Euler(0, 0, 90);
		Application.LoadLevel(Application.loadedLevelName);
	}

    public void NextLevel()
    {
        // The level index is advanced before the scene name is built from stage and level; an odd
        // stageInd uses the stage entry of the index before it, so stageInd 3 loads "level" +
        // stage[2] + level[3].
        Static.level[Static.stageInd]++;
		Static.toShowPause = true;

		if (Static.stageInd % 2 == 0)
			Application.LoadLevel("level" + Static.stage[Static.stageInd] + Static.level[Static.stageInd]);
		else
			Application.LoadLevel("level" + Static.stage[Static.stageInd-1] + Static.level[Static.stageInd]);
    }

	public void PauseOn()
	{
		HideUnHide(true);
	}

	public void PauseOff()
	{
		HideUnHide(false);
	}

	/// <summary>
	/// isP true shows the pause menu and hides the play HUD; false does the reverse.
	/// </summary>
	private void HideUnHide(bool isP)
	{
        Static.isPaused = isP;

		if (Static.isMusicAndSFX)
		{
			if (isP)
				aud.GetComponent<Audio>().Pause();
			else
				aud.GetComponent<Audio>().Play();
		}
		pause.image.enabled = !isP;
		if (Shield && SizeOfLifes)
		{
			Shield.enabled = !isP;
			SizeOfLifes.enabled = !isP;
		}
		back.image.enabled = isP;
		reload.image.enabled = isP;
		menu.image.enabled = isP;
		PausedBackGround.enabled = isP;
		up.image.enabled = !isP;
        // When PlusScore is null it is only looked up again, so its visibility is left unchanged
        // on this call.
        if (PlusScore)
            PlusScore.enabled = !isP;
        else
            PlusScore = GameObject.Find("PlusScore").GetComponent<Text>();
        if (TimerToDie.gameObject.activeSelf)
        {
            TimerToDie.enabled = !isP;
        }
		if (isP)
		{
			Time.timeScale = 0;
			if (shoot)
				shoot.image.enabled = false;
		    AccelerationL.image.enabled = false;
			AccelerationR.image.enabled = false;
			
			Tasks.enabled = isP;

			// Each unfinished active task gets its running distance: seconds since its last reset
			// times total speed times distanceKoef, cut to int, e.g. 4 s × 5 × 0.5 = 10. Pushing
			// these before SetText keeps the shown progress current.
			if (levelTask.toRotateOnlyLeft && !levelTask.RotateOnlyLeft.HasDone)
				levelTask.RotateOnlyLeft.SetTempMust((int)((Time.timeSinceLevelLoad - GetComponent<Control>().prevTimeOnlyLeft) * GoCheck.GetAllSpeed() * GetComponent<Control>().distanceKoef));
			if (levelTask.toRotateOnlyRight && !levelTask.RotateOnlyRight.HasDone)
				levelTask.RotateOnlyRight.SetTempMust((int)((Time.timeSinceLevelLoad - GetComponent<Control>().prevTimeOnlyRight) * GoCheck.GetAllSpeed() * GetComponent<Control>().distanceKoef));
			if (levelTask.toRotateOnlyLeftWithoutCrash && !levelTask.RotateOnlyLeftWithoutCrash.HasDone)
				levelTask.RotateOnlyLeftWithoutCrash.SetTempMust((int)((Time.timeSinceLevelLoad - GetComponent<Control>().prevTimeOnlyLeftWithoutCrash) * GoCheck.GetAllSpeed() * GetComponent<Control>().distanceKoef));
			if (levelTask.toRotateOnlyRightWithoutCrash && !levelTask.RotateOnlyRightWithoutCrash.HasDone)
				levelTask.RotateOnlyRightWithoutCrash.SetTempMust((int)((Time.timeSinceLevelLoad - GetComponent<Control>().prevTimeOnlyRightWithoutCrash) * GoCheck.GetAllSpeed() * GetComponent<Control>().distanceKoef));
			if (levelTask.toRunWithoutCrash && !levelTask.RunWithoutCrash.HasDone)
				levelTask.RunWithoutCrash.SetTempMust((int)((Time.timeSinceLevelLoad - GetComponent<Control>().prevTimeCrash) * GoCheck.GetAllSpeed() * GetComponent<Control>().distanceKoef));
			levelTask.SetText();

		}
		else
		{
			Time.timeScale = 1;
			// Offline, the acceleration buttons stay hidden as Start left them.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				AccelerationL.image.enabled = true;
				AccelerationR.image.enabled = true;
			}
			Tasks.enabled = isP;
			Tasks.text = null;
			// The shoot button returns only if bullets remain and none is being fired.
			if (shoot && gameObject.GetComponent<Bullet>().sizeOfBullet > 0 && !gameObject.GetComponent<Bullet>().IsShooting())
				shoot.image.enabled = true;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// The automatic pause on app suspension applies only on the WP8Player platform.
		if (!Static.isPaused && Application.platform == RuntimePlatform.WP8Player)
			PauseOn();
	}

	public void BeforeLose()
	{
		// isLose is set at once so Escape cannot open the pause menu during the 0.2 s before Lose
		// runs.
		Static.isLose = true;
		Invoke("Lose", 0.2f);
	}

	private void Lose()
	{
		HideUnHide(true);
		// Reuses the pause layout, then hides back so only reload and menu remain.
		LoseWin(true);
		back.image.enabled = false;
	}

	public void Win()
	{
		HideUnHide(true);
		LoseWin(false);
		back.image.enabled = false;

        // The next-level button appears only below the stage maximum and takes the back button's
        // spot from Start.
        if (Static.level[Static.stageInd] < Static.Maxlevel[Static.stageInd])
        {
            nextLevel.image.enabled = true;
            nextLevel.transform.position = new Vector3(Screen.width / 5.5f, Screen.height - Screen.height / 3.5f, 0);

        }

        // Unlocks only when this level is the highest opened: openLevel 3 and a win on 3 gives 4,
        // while a win on 2 leaves it at 3.
        if (PlayerPrefs.GetInt("openLevel" + Static.stage[Static.stageInd]) == Static.level[Static.stageInd])
        {
            PlayerPrefs.SetInt("openLevel" + Static.stage[Static.stageInd], Static.level[Static.stageInd]+1);
        }
        PlayerPrefs.Save();
	}

	private void LoseWin(bool lose)
	{
		int score = Score.GetScore();
		// A win adds 10 per remaining life, so 150 points with 3 lives shows 180.
		if(!lose)
			score += gameObject.GetComponent<Control>().lifes * 10;
        
		Tasks.color = new Color32(0, 0, 0, 55);
		Timer.color = new Color(0, 0, 0, 255);
		if(lose)
			Timer.text = "You lose\nyour score:"+score.ToString();
		else
			Timer.text = "You win\nyour score:"+score.ToString();

		// At 1920x1080 the result panel is 1066x384, centered near (1129, 635).
		Timer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width / 1.8f);
		Timer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.width / 5);
		Timer.fontSize = Screen.width / 18;
		Timer.GetComponent<RectTransform>().position = new Vector3(Screen.width / 1.7f, Screen.height/1.7f, 0);

		if(!lose)
		{
			// Score and completed task count are stored per stage and level, and only on a win.
			SaveScore("Score" + Static.stage[Static.stageInd] + Static.level[Static.stageInd], score);
			SaveScore("Tasks" + Static.stage[Static.stageInd] + Static.level[Static.stageInd], Task.DoneCount);
		}
	}

	private void SaveScore(string key, int value)
	{
		// Writes only when the new value beats the stored one (0 if absent) and adds a "best
		// score" line for each key it beats, so a win can add two.
		if (PlayerPrefs.GetInt(key, 0) < value)
		{
			Timer.text += "\nbest score";
			PlayerPrefs.SetInt(key, value);
		}
	}

	~Menu()
	{
		PausedBackGround = null;
		reload = null;
		PlusScore = null;
		aud = null;
		up = null;
		back = null;
		menu = null;
		pause = null;
		Timer = null;
		TimerToDie = null;
		Shield = null;
		shoot = null;
		AccelerationL = null;
		AccelerationR = null;
		SizeOfLifes = null;
		levelTask = null;
	}
}
