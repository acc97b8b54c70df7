/*
 * Drives the menu scene through the Game helper, which starts or restarts it, runs scripted
 * actions written as strings such as "click X", "slide X v", "drag", "key" and "run seconds", and
 * looks up components by object name. Each test begins with Game.Start and then checks sprite
 * names, slider values, PlayerPrefs keys, static fields and events recorded on Player. Tests that
 * pass restart: true depend on settings made earlier in the same test still holding after the
 * restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void M1_MenuShowsTheDefaultsOnFirstRun()
	{
		Game.Start();
		Assert.Equal("SoundOn", Game.Get<Image>("Sound").sprite.name);
		Assert.Equal("VibroOn", Game.Get<Image>("Vibro").sprite.name);
		Assert.Equal("AcelOn", Game.Get<Image>("Acel").sprite.name);
		Assert.Equal(3.5f, Game.Get<Slider>("Sensitivity").value);
		Assert.Equal(1f, Game.Get<Slider>("Velocity").value);
		Assert.Equal("level1", Game.Get<Button>("playLevel1").GetComponentInChildren<Text>().text);
		// The open level button is white, while playLevel3 is grey and, as M7 shows, clicking it
		// leaves the Menu scene loaded.
		Assert.Equal(Color.white, Game.Get<Image>("playLevelSpaceR2").color);
		Assert.Equal((Color)new Color32(170, 170, 170, 255), Game.Get<Image>("playLevel3").color);
		Assert.True(Game.Get<Audio>("AllAudio").music.isPlaying);
	}

	[Fact]
	public void M2_SoundButtonCyclesMusicEffectsOnlyAndOff()
	{
		Game.Start();
		AudioSource music = Game.Get<Audio>("AllAudio").music;
		// The stored Sound value cycles 2 to 1 to 0 and back to 2: the first click gives 1 with
		// the SFX sprite and stops the music, the second gives 0, and the third restores 2 and
		// restarts the same music source.
		Game.Do("click Sound");
		Assert.Equal("SFX", Game.Get<Image>("Sound").sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.False(music.isPlaying);
		Game.Do("click Sound");
		Assert.Equal("SoundOff", Game.Get<Image>("Sound").sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Game.Do("click Sound");
		Assert.Equal("SoundOn", Game.Get<Image>("Sound").sprite.name);
		Assert.Equal(2, PlayerPrefs.GetInt("Sound"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void M3_VibrationOffIsKeptAndACrashThenDoesNotVibrate()
	{
		Game.Start();
		Game.Do("click Vibro");
		Game.Start(restart: true);
		Assert.Equal("VibroOff", Game.Get<Image>("Vibro").sprite.name);
		Game.Play("playLevel1");
		Game.Do("run 0.1");
		// Events are cleared just before the crash, so the check only sees what the crash itself
		// records. With vibration off, the life count still drops to 2.
		Player.Events.Clear();
		Game.Do("hit Die");
		Assert.DoesNotContain("vibrated", Player.Events);
		Assert.Equal("2", Game.Text("SizeOfLifes"));
	}

	[Fact]
	public void M4_TiltSwitchHidesTheSensitivitySliderAndTheSliderIsSaved()
	{
		Game.Start();
		Game.Do("click Acel");
		// GameObject.Find only returns active objects, so null here means the slider was hidden.
		Assert.Null(GameObject.Find("Sensitivity"));
		Assert.Equal("AcelOff", Game.Get<Image>("Acel").sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Acel"));
		// A second click turns tilt back on (1), and the slider value 5 is expected to come back
		// after the restart in both Static.koef and the slider.
		Game.Do("click Acel", "slide Sensitivity 5");
		Game.Start(restart: true);
		Assert.True(Static.isAcel);
		Assert.Equal(5f, Static.koef);
		Assert.Equal(5f, Game.Get<Slider>("Sensitivity").value);
	}

	[Fact]
	public void M5_SpeedSliderSetsTheRideSpeedAndTheScoreRate()
	{
		Game.Start();
		Game.Do("slide Velocity 2");
		Assert.Equal(2f, PlayerPrefs.GetFloat("velocity"));
		Game.Play("playLevel1");
		Game.Do("run 0.1");
		// The expected speed is 7 * 0.83 * 2 = 11.62, compared to 3 decimal places, and the score
		// increment equals the slider value.
		Assert.Equal(7 * 0.83f * 2, GoCheck.GetAllSpeed(), 3);
		Assert.Equal(2f, Score.plus);
	}

	[Fact]
	public void M6_StageArrowsMoveTheLevelButtonsAndStopAtTheEnds()
	{
		Game.Start();
		float x = Game.Get<Transform>("playLevelR1").position.x;
		Assert.Equal("left is not shown", Game.Do("click left"));
		Game.Do("click right");
		Assert.Equal("Tube revers", Game.Text("StageName"));
		// Each right click shifts the level buttons left by one screen width.
		Assert.Equal(x - Screen.width, Game.Get<Transform>("playLevelR1").position.x);
		Assert.True(Game.Shown("left"));
		Game.Do("click right", "click right");
		Assert.Equal("Space revers", Game.Text("StageName"));
		Assert.False(Game.Shown("right"));
		// After three right clicks the right arrow is hidden, and calling Right directly still
		// leaves the index at 3, so the index stops at the last stage.
		Game.Get<NewMenu>("Canvas").Right();
		Assert.Equal(3, Static.stageInd);
		Game.Do("click left");
		Assert.Equal("Space stage", Game.Text("StageName"));
		Assert.True(Game.Shown("right"));
	}

	[Fact]
	public void M7_OpenLevelLoadsItsSceneAndALockedOneDoesNothing()
	{
		Game.Start();
		Game.Do("click playLevel3", "run 0.05");
		Assert.Equal("Menu", Application.loadedLevelName);
		Game.Do("click right", "click playLevelR2");
		// The reversed button on the second stage shows the loading object first and then loads
		// scene level2 with Static.isRevers set.
		Assert.True(GameObject.Find("Loading"));
		Game.Do("run 0.05");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.True(Static.isRevers);
	}

	[Fact]
	public void M7_WithSoundOffTheLevelLoadsWithoutAllAudio()
	{
		Game.Start();
		// Two Sound clicks give the value 0, so the space level must load with no AllAudio object
		// and no recorded errors.
		Game.Do("click Sound", "click Sound", "click right", "click right", "click playLevelSpace1", "run 0.05");
		Assert.Equal("levelSpace1", Application.loadedLevelName);
		Assert.Null(GameObject.Find("AllAudio"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void M8_LeaderboardShowsScoresAndTasksScrollsAndEscapeGoesBack()
	{
		Game.Start();
		// The scores are stored before the leaderboard opens, so its text is built from these
		// keys.
		PlayerPrefs.SetInt("ScoreSpace2", 345);
		PlayerPrefs.SetInt("TasksSpace2", 4);
		Game.Do("click LeaderBoard");
		Assert.Contains(" level 2: 345\n tasks: 4\n", Game.Text("LeaderBoardText3"));
		Assert.True(Game.Shown("RollUp"));
		Assert.False(Game.Shown("Sound"));
		Game.Do("drag 100 300 10");
		Assert.True(Game.Get<RectTransform>("LeaderBoardText1").anchoredPosition.y > 0);
		// Escape alone is not enough to close the panel; the short run lets the close take effect
		// before the panels are checked.
		Game.Do("key Escape", "run 0.05");
		Assert.False(Game.Get<Text>("LeaderBoardText3").enabled);
		Assert.True(Game.Shown("Sound"));
		Assert.False(Game.Shown("RollUp"));
	}

	[Fact]
	public void M9_AboutShowsNameVersionAndContact()
	{
		Game.Start();
		Game.Do("click About");
		Assert.StartsWith("Tube Ride v1.0\ncontact@", Game.Text("AboutText"));
		Assert.Contains("screen rotation", Game.Text("AboutText"));
		Game.Do("key Escape", "run 0.05");
		Assert.False(Game.Get<Text>("AboutText").enabled);
	}

	[Fact]
	public void M10_OtherGamesAndStudioButtonsOpenTheirPages()
	{
		Game.Start();
		Game.Do("click About", "click RollUp", "click WH", "click IR", "click Away", "click VK");
		// Only events that start with "opened" are kept, and the list is compared as a whole, so
		// an extra or reordered page fails the test.
		Assert.Equal(new[] { "opened https://play.google.com/store/apps/details?id=com.vk.gamestudio",
			"opened https://play.google.com/store/apps/details?id=com.wh.gamestudio",
			"opened https://play.google.com/store/apps/details?id=com.ir.gamestudio",
			"opened https://play.google.com/store/apps/details?id=com.away.gamestudio",
			"opened http://vk.com/gamestudio_page" }, Player.Events.FindAll(e => e.StartsWith("opened")));
	}

	[Fact]
	public void M11_DragScrollsTheLevelButtonsAndSnapsBackAtTheEnd()
	{
		Game.Start();
		// Game.Do returns a message when the button cannot be clicked and an empty string when it
		// can. Here the drag brings playLevel20 to Screen.height / 3, an integer division.
		Assert.Equal("playLevel20 is not shown", Game.Do("click playLevel20"));
		Game.Do("drag 600 360 20");
		Assert.Equal(Screen.height / 3, Game.Get<Transform>("playLevel20").position.y, 3);
		Assert.Equal("", Game.Do("click playLevel20"));
	}
}
