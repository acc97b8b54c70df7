/*
 * Plays levels through the host's text commands, each test from a fresh Game.Start, and checks the
 * rules of a ride. The tests cover the task list that pauses a level at its start, moving through
 * checkpoints to a win, steering, crashes and lives, pickups and combos, boost, bullets, jump,
 * pause, saved best scores and open levels, leaving and reloading, tasks, the time score, and the
 * space-level line. Game.Play clicks back past the task list, so most tests begin with time
 * running.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	static Vector3 Position(string name) { return Game.Get<Transform>(name).position; }

	[Fact]
	public void L1_LevelStartsPausedWithItsTasksAndOneMoreLifeOnline()
	{
		Game.Start();
		// With the network on, the level starts with 4 lives, one more than the scene's label.
		Game.Do("net on", "click playLevel1", "run 0.05");
		Assert.Equal(0, Time.timeScale);
		// While the task list is shown, time is stopped and the boost buttons are hidden.
		Assert.StartsWith("Level tasks:\n1) ", Game.Text("Task"));
		Assert.Equal("4", Game.Text("SizeOfLifes"));
		Assert.False(Game.Shown("AccelerationL"));
		Game.Do("click back");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.Shown("AccelerationL"));
		Assert.False(Game.Get<Text>("Task").enabled);
	}

	[Fact]
	public void L2_RideRunsThroughTheCheckpointsPlacesObjectsAndWinsAtTheEnd()
	{
		Game.Start();
		Game.Play("playLevel1");
		Vector3 start = Position("Sphere");
		Game.Do("run 3");
		// Three seconds of riding carry the sphere more than 5 units and past checkpoint 10.
		Assert.True(Vector3.Distance(start, Position("Sphere")) > 5);
		Assert.True(GoCheck.GetIndex() > 10);
		// Objects below height 100 count as placed on the track, which leaves out the parked
		// bullet at 500.
		Assert.Contains(Player.Objects, g => g.tag == "Die" && g.transform.position.y < 100);
		Assert.Contains(Player.Objects, g => g.tag == "ScoreCheckNew" && g.transform.position.y < 100);
		// About 43 seconds in all are enough to reach the end of level 1.
		Game.Do("run 40");
		Assert.StartsWith("You win", Game.Text("Timer"));
	}

	[Fact]
	public void L2_ReversRidesBackwardsAndEveryLapIsRidden()
	{
		Game.Start();
		// This builder runs after Scenes.Build on every load, so the level about to open has 2
		// laps.
		Player.SceneBuilder += name => GameObject.Find("Main Camera").GetComponent<GoCheck>().laps = 2;
		Game.Do("click right");
		Game.Play("playLevelR1");
		Game.Do("run 3");
		// Riding in reverse counts the index down from the top, so after 3 seconds it lies between
		// 140 and 230.
		Assert.InRange(GoCheck.GetIndex(), Scenes.Checkpoints - 100, Scenes.Checkpoints - 10);
		// After 30 seconds the two-lap ride is still running, and the index is above half of 240.
		Game.Do("run 27");
		Assert.Equal(1, Time.timeScale);
		Assert.True(GoCheck.GetIndex() > Scenes.Checkpoints / 2);
		Game.Do("run 40");
		Assert.StartsWith("You win", Game.Text("Timer"));
	}

	[Fact]
	public void L3_SteeringButtonsAndTiltTurnTheRide()
	{
		Game.Start();
		Game.Play("playLevel1");
		Game.Do("down right", "run 0.2");
		// Holding right turns TargetOnSphere to a z angle between 1 and 180 degrees.
		Assert.InRange(Game.Get<Transform>("TargetOnSphere").rotation.eulerAngles.z, 1, 180);
		Game.Do("run 1.8", "up right", "click pause");
		// Having steered only right so far marks RotateOnlyRight done and leaves RotateOnlyLeft
		// open.
		Assert.True(Game.Tasks.RotateOnlyRight.HasDone);
		Assert.False(Game.Tasks.RotateOnlyLeft.HasDone);
		// A tilt of 0.5 turns the same way as the right button.
		Game.Do("click back", "tilt 0.5", "run 0.2");
		Assert.InRange(Game.Get<Transform>("TargetOnSphere").rotation.eulerAngles.z, 1, 180);
	}

	[Fact]
	public void L3_TiltTurnsTheOtherWayWithTheDeviceHeldLandscapeRight()
	{
		Game.Start();
		// With the device held landscape right, the same tilt gives a z angle between 180 and 359.
		Game.Do("screen right");
		Game.Play("playLevel1");
		Game.Do("tilt 0.5", "run 0.2");
		Assert.InRange(Game.Get<Transform>("TargetOnSphere").rotation.eulerAngles.z, 180, 359);
	}

	[Fact]
	public void L4_CrashCostsALifeWithAShortShieldAndTheLastLifeLoses()
	{
		Game.Start();
		Game.Play("playLevel1");
		// The first crash prints nothing and costs one life, 3 to 2; it shows −10, turns the
		// shield red, vibrates, plays the crash effect and runs the crash animation once.
		Assert.Equal("", Game.Do("run 0.1", "hit Die"));
		Assert.Equal("2", Game.Text("SizeOfLifes"));
		Assert.Equal("-10", Game.Text("PlusScore"));
		Assert.Equal(Color.red, Game.Get<Image>("Shield").color);
		Assert.Contains("vibrated", Player.Events);
		Assert.Contains("effect crash", Player.Events);
		Assert.Equal(1, Game.Get<Animator>("CrashedCanvas").played);
		// A second hit while the shield is red costs no life; about 0.5 seconds after the first
		// crash, the shield is white again.
		Game.Do("hit Die", "run 0.2");
		Assert.Equal("2", Game.Text("SizeOfLifes"));
		Game.Do("run 0.2");
		Assert.Equal(Color.white, Game.Get<Image>("Shield").color);
		// Hits spaced wider than the shield time take the last two lives; a loss shows no best
		// score.
		Game.Do("hit Die", "run 0.4", "hit Die", "run 0.3");
		Assert.StartsWith("You lose", Game.Text("Timer"));
		Assert.DoesNotContain("best score", Game.Text("Timer"));
	}

	[Fact]
	public void L5_PickUpsScoreWithAComboThatResetsAndLivesStopAtFour()
	{
		Game.Start();
		Game.Play("playLevel1");
		// Two pickups in a row show the combo total +20; after a second's pause the combo restarts
		// at +10.
		Game.Do("hit ScoreCheckNew", "hit ScoreCheckNew");
		Assert.Equal("+20", Game.Text("PlusScore"));
		Game.Do("run 1", "hit ScoreCheckNew");
		Assert.Equal("+10", Game.Text("PlusScore"));
		// A blue chip shows +40 and counts toward the blue chip task.
		Game.Do("hit ScoreCheck");
		Assert.Equal("+40", Game.Text("PlusScore"));
		Assert.Equal("Collect 2 blue chips. (1/2)\n", Game.Tasks.PickUpBlue.TaskName);
		// A life pickup raises the lives to 4; at 4 another one adds +20 to the score instead.
		Game.Do("hit LifesPlus");
		Assert.Equal("4", Game.Text("SizeOfLifes"));
		Game.Do("hit LifesPlus");
		Assert.Equal("4", Game.Text("SizeOfLifes"));
		Assert.Equal("+20", Game.Text("PlusScore"));
		Game.Do("hit BulletPlus");
		Assert.Equal(1, Game.Get<Bullet>("Main Camera").sizeOfBullet);
	}

	[Fact]
	public void L6_BoostSpeedsTheRideAndTheScoreWhileHeld()
	{
		Game.Start();
		Game.Do("net on");
		Game.Play("playLevel1");
		Game.Do("run 3");
		float speed = GoCheck.GetAllSpeed();
		Game.Do("down AccelerationL");
		Assert.Equal("2X", Game.Text("PlusScore"));
		Assert.True(GoCheck.GetAllSpeed() > speed);
		// While the boost is held, Score.plus is 1 + 1.8 = 2.8; on release the speed drops back to
		// what it was.
		Assert.Equal(1 + 1.8f, Score.plus, 3);
		Assert.Contains("play acceleration", Player.Events);
		Game.Do("up AccelerationL");
		Assert.Equal("1X", Game.Text("PlusScore"));
		Assert.Equal(speed, GoCheck.GetAllSpeed(), 3);
		Assert.Contains("stop acceleration", Player.Events);
	}

	[Fact]
	public void L7_YellowChipGivesABulletThatFliesAheadAndKnocksAnObstacle()
	{
		Game.Start();
		Game.Play("playLevel1");
		// Without a flying bullet, bullet-hit only reports that no bullet is flying.
		Assert.Equal("no bullet is flying", Game.Do("run 2", "bullet-hit"));
		Assert.False(Game.Shown("Shoot"));
		Game.Do("hit BulletPlus", "hit BulletPlus");
		Assert.True(Game.Shown("Shoot"));
		Game.Do("click Shoot", "run 0.1");
		Bullet bullet = Game.Get<Bullet>("Main Camera");
		Assert.True(bullet.IsShooting());
		Assert.False(Game.Shown("Shoot"));
		// Within 0.1 seconds the bullet is already more than 0.5 units from the sphere.
		Assert.True(Vector3.Distance(bullet.bullet.position, Position("Sphere")) > 0.5f);
		Game.Do("bullet-hit");
		// A hit scores +15 and advances both shooting tasks one step.
		Assert.Equal("+15", Game.Text("PlusScore"));
		Assert.Equal("2 times to hit(shoot) into objects. (1/2)\n", Game.Tasks.GetObjects.TaskName);
		Assert.Equal("Fall into 1 objects per shot 2 times. (1/2)\n", Game.Tasks.GetObjectsInOneShoot.TaskName);
		// After 3 seconds the flight has ended and the second bullet shows the button again.
		Game.Do("run 3");
		Assert.False(bullet.IsShooting());
		Assert.True(Game.Shown("Shoot"));
		// Once the last bullet is spent, the button stays hidden, and calling Shoot directly does
		// not start a flight.
		Game.Do("click Shoot", "run 3");
		Assert.Equal("Shoot is not shown", Game.Do("click Shoot"));
		bullet.Shoot();
		Assert.False(bullet.IsShooting());
	}

	[Fact]
	public void L8_JumpRaisesTheCameraAndBringsItBack()
	{
		Game.Start();
		Game.Play("playLevel1");
		Game.Do("click up", "run 0.15");
		// The camera rests at local height −6.2; a jump lifts it more than 1 above that, and it is
		// back within about a second.
		Assert.True(Game.Get<Transform>("Main Camera").localPosition.y > -6.2f + 1);
		Game.Do("run 1");
		Assert.Equal(-6.2f, Game.Get<Transform>("Main Camera").localPosition.y, 3);
	}

	[Fact]
	public void L9_PauseStopsTimeAndShowsTheTasksUntilBack()
	{
		Game.Start();
		Game.Play("playLevel1");
		Game.Do("run 0.5", "click pause");
		Vector3 at = Position("Sphere");
		Game.Do("run 1");
		// While paused the sphere stays put, the task list shows and the music stops.
		Assert.Equal(at, Position("Sphere"));
		Assert.StartsWith("Level tasks:", Game.Text("Task"));
		Assert.False(Game.Get<Audio>("AllAudio").music.isPlaying);
		Assert.False(Game.Shown("pause"));
		Game.Do("click back", "run 0.5");
		Assert.NotEqual(at, Position("Sphere"));
		Assert.True(Game.Get<Audio>("AllAudio").music.isPlaying);
		// Escape pauses the level again, just as the pause button does.
		Game.Do("key Escape", "run 0.05");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void L10_WinSavesABestScoreOnlyWhenHigherAndOpensTheNextLevel()
	{
		Game.Start();
		// The stored best of 1000000 stays, since the new score is lower; the win text still names
		// one best score.
		PlayerPrefs.SetInt("Score2", 1000000);
		Game.Play("playLevel2");
		Game.Do("run 45");
		Assert.StartsWith("You win", Game.Text("Timer"));
		Assert.Equal(1, Game.Text("Timer").Split("best score").Length - 1);
		Assert.Equal(1000000, PlayerPrefs.GetInt("Score2"));
		// Winning level 2 opens level 3, and winning it again leaves openLevel at 3.
		Assert.Equal(3, PlayerPrefs.GetInt("openLevel"));
		Assert.True(Game.Shown("nextLevel"));
		Game.Do("click reload", "run 0.05", "click back", "run 45");
		Assert.Equal(3, PlayerPrefs.GetInt("openLevel"));
	}

	[Fact]
	public void L11_LeavingGoesToTheMenuReloadsOrGoesToTheNextLevel()
	{
		Game.Start();
		Game.Play("playLevel2");
		// The next-level button loads level3 with its task list showing.
		Game.Do("run 45", "click nextLevel", "run 0.05");
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.StartsWith("Level tasks:", Game.Text("Task"));
		// Reloading keeps the same level; afterwards the pause button shows and the pause menu's
		// buttons are hidden.
		Game.Do("click reload", "run 0.05");
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.True(Game.Shown("pause"));
		Assert.False(Game.Shown("back") || Game.Shown("reload") || Game.Shown("menu"));
		Audio audio = Game.Get<Audio>("AllAudio");
		// Returning to the menu keeps the first Audio object, with no second one, and its music
		// keeps playing.
		Game.Do("click pause", "click menu", "run 0.05");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Same(audio, Game.Get<Audio>("AllAudio"));
		Assert.Single(Player.Objects, g => g.GetComponent<Audio>() != null);
		Assert.True(audio.music.isPlaying);
		Assert.Equal(Color.white, Game.Get<Image>("playLevel3").color);
	}

	[Fact]
	public void L12_TasksDoneAreCountedAndSavedWithTheScore()
	{
		Game.Start();
		Game.Play("playLevel1");
		// Finishing the yellow chip task adds 1000 to the score at once.
		int score = Score.GetScore();
		Game.Do("hit BulletPlus");
		Assert.Equal("Collect 1 yellow chips. (1/1) Done! +1000\n", Game.Tasks.PickUpYellow.TaskName);
		Assert.Equal(score + 1000, Score.GetScore());
		Game.Do("run 45");
		// A win saves Task.DoneCount under the key Tasks1.
		Assert.Equal(Task.DoneCount, PlayerPrefs.GetInt("Tasks1"));
		Assert.True(Task.DoneCount >= 1);
	}

	[Fact]
	public void L13_ScoreGrowsWithTimeAndEachChangeIsShown()
	{
		Game.Start();
		Game.Play("playLevel1");
		Game.Do("run 2");
		// Two seconds of riding give a score of 1 or 2, and the Timer label shows the score.
		Assert.InRange(Score.GetScore(), 1, 2);
		Game.Do("hit ScoreCheck");
		Assert.Equal("+40", Game.Text("PlusScore"));
		Assert.Equal(Score.GetScore().ToString(), Game.Text("Timer"));
	}

	[Fact]
	public void L14_TouchingTheLitLineScoresAndAnUnlitLineDoesNot()
	{
		Game.Start();
		// Two clicks on right in the menu reach the space stage.
		Game.Do("click right", "click right");
		Game.Play("playLevelSpace1");
		Game.Do("run 3");
		// Three seconds in, the countdown before death reads 3.0.
		Assert.Equal("3.0", Game.Text("TimerToDie"));
		string lit = Player.Objects.First(g => g.name.StartsWith("Object") && g.GetComponent<MeshRenderer>().material.name == "Line").name;
		string dark = Player.Objects.First(g => g.name.StartsWith("Object") && g.name != lit).name;
		int score = Score.GetScore();
		// Touching an unlit line leaves the score as it was.
		Game.Do("collide " + dark);
		Assert.Equal(score, Score.GetScore());
		// The lit line scores +10, counts toward StayAtLine and turns back to the Track material.
		Game.Do("collide " + lit);
		Assert.Equal("+10", Game.Text("PlusScore"));
		Assert.Equal("Stay at line 2 times. (1/2)\n", Game.Tasks.StayAtLine.TaskName);
		Assert.Equal("Track", Game.Get<MeshRenderer>(lit).material.name);
		Game.Do("run 1");
		// One second after the touch the countdown reads 5.0, and 5.5 more seconds without a touch
		// lose the ride.
		Assert.Equal("5.0", Game.Text("TimerToDie"));
		Game.Do("run 5.5");
		Assert.StartsWith("You lose", Game.Text("Timer"));
	}
}
