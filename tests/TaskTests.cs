/*
 * Checks task counting, completion text, the score bonus and the assignment of must values by
 * LevelTask on level 1.
 */
using Xunit;

public class TaskTests
{
	[Fact]
	public void TaskCountsUpToItsMustAndIsDoneOnceWithTheBonus()
	{
		Game.Start();
		Game.Play("playLevel1");
		Task t = Game.Tasks.PickUpBlue;
		// The count must reach 2. Reaching it sets HasDone, adds 1000 to the score and raises the
		// static DoneCount to 1.
		t.PlusTempMust(1);
		Assert.Equal("Collect 2 blue chips. (1/2)\n", t.TaskName);
		int score = Score.GetScore();
		t.PlusTempMust(1);
		Assert.True(t.HasDone);
		Assert.Equal("Collect 2 blue chips. (2/2) Done! +1000\n", t.TaskName);
		Assert.Equal(score + 1000, Score.GetScore());
		Assert.Equal(1, Task.DoneCount);
	}

	[Fact]
	public void MultiCountTaskCountsEachTimeTheMustIsReachedAndStartsAgain()
	{
		Game.Start();
		Game.Play("playLevel1");
		Task combo = Game.Tasks.ComboPickScore;
		// Only values of 3 or more count, which is why 2 does not count but 4 and 3 do. A count
		// resets TempMust to 0, except the last one, which leaves it at 3.
		combo.SetTempMust(2);
		Assert.Equal("Collect combo 3x score 2 times. (0/2)\n", combo.TaskName);
		combo.SetTempMust(4);
		Assert.Equal(0, combo.TempMust);
		Assert.Equal("Collect combo 3x score 2 times. (1/2)\n", combo.TaskName);
		combo.SetTempMust(3);
		Assert.True(combo.HasDone);
		Assert.Equal(3, combo.TempMust);
	}

	[Fact]
	public void MyStartGivesTheMustValuesInTaskOrderAndStopsWhenTheyRunOut()
	{
		Game.Start();
		Game.Do("click playLevel1", "run 0.05");
		Assert.StartsWith("Level tasks:\n1) Collect combo 3x score 2 times. (0/2)\n2) Stay at line 2 times. (0/2)\n", Game.Text("Task"));
		LevelTask tasks = Game.Tasks;
		Assert.Equal(30, tasks.RunWithoutCrash.Must);
		// Values are given in task order. GetObjects has no entry in the array, so it keeps its
		// must of 2.
		tasks.must = new[] { 5, 6 };
		tasks.MyStart();
		Assert.Equal(5, tasks.ComboPickScore.Must);
		Assert.Equal(6, tasks.StayAtLine.Must);
		Assert.Equal(2, tasks.GetObjects.Must);
	}
}
