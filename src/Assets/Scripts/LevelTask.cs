/*
 * Builds a level's goal list from Inspector flags and values and shows it as numbered text in
 * Menu.Tasks. MyStart walks the enabled flags in a fixed order, taking each goal size from must in
 * turn and creating a Task. SetText must run after it and lists the same tasks in the same order.
 * Each Task counts progress and, once its round count is reached, marks itself done, bumps a
 * shared done counter and calls Score.AddScore(1000).
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTask : MonoBehaviour 
{

	public bool toComboPickScore = false;
	public bool toStayAtLine = false;
	public bool toGetObjects = false;
	public bool toRunWithoutCrash = false;
	public bool toPickUpBlue = false;
	public bool toPickUpPink = false;
	public bool toPickUpYellow = false;
	public bool toGetObjectsInOneShoot = false;
	public bool toRotateOnlyLeft = false;
	public bool toRotateOnlyRight = false;
	public bool toRotateOnlyLeftWithoutCrash = false;
	public bool toRotateOnlyRightWithoutCrash = false;

	/// <summary>
	/// Goal sizes, one per enabled flag in declaration order; mustCount holds round counts for the
	/// combo and one-shot goals.
	/// </summary>
	public int[] must;
	public int[] mustCount;

	public Task ComboPickScore;
	public Task StayAtLine;
	public Task GetObjects;
	public Task RunWithoutCrash;
	public Task PickUpBlue;
	public Task PickUpPink;
	public Task PickUpYellow;
	public Task GetObjectsInOneShoot;
	public Task RotateOnlyLeft;
	public Task RotateOnlyRight;
	public Task RotateOnlyLeftWithoutCrash;
	public Task RotateOnlyRightWithoutCrash;

	private int i;

	public void MyStart()
	{
		// i indexes must and x indexes mustCount, both advancing only as tasks are created.
		i = 0;
		int x = 0;
		Menu.Tasks.text = string.Empty;
		// With both multi-round goals on but fewer than two counts given, or either on with none,
		// mustCount becomes {3, 3}; e.g. {5} with both flags becomes {3, 3}.
		if ((mustCount.Length == 0 && (toComboPickScore || toGetObjectsInOneShoot)) || (mustCount.Length < 2 && toComboPickScore && toGetObjectsInOneShoot)) {
			mustCount = new int[2];
			for (int com = 0; com < mustCount.Length; com++) {
				mustCount[com] = 3;
			}
		}
		if (toComboPickScore) {
			ComboPickScore = new Task ("Collect combo " + must [i] + "x score " + mustCount[x] + " times.", must [i], mustCount[x]);
			x++;
			// Stops as soon as must runs out, so later enabled flags get no Task.
			if ((++i) >= must.Length) {return;}
		}
		if (toStayAtLine) {
			// Scales the goal by the GoCheck laps value in place, so calling MyStart again would
			// multiply must[i] again; e.g. 4 with 3 laps becomes 12.
			must [i] *= gameObject.GetComponent<GoCheck> ().laps;
			StayAtLine = new Task ("Stay at line " + must [i] + " times.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toGetObjects) {
			must [i] *= gameObject.GetComponent<GoCheck> ().laps;
			GetObjects = new Task (must [i] + " times to hit(shoot) into objects.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toRunWithoutCrash) {
			RunWithoutCrash = new Task (must [i] + " meters run without crashing.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toPickUpBlue) {
			must [i] *= gameObject.GetComponent<GoCheck> ().laps;
			PickUpBlue = new Task ("Collect " + must [i] + " blue chips.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toPickUpPink) {
			must [i] *= gameObject.GetComponent<GoCheck> ().laps;
			PickUpPink = new Task ("Collect " + must [i] + " pink chips.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toPickUpYellow) {
			must [i] *= gameObject.GetComponent<GoCheck> ().laps;
			PickUpYellow = new Task ("Collect " + must [i] + " yellow chips.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toGetObjectsInOneShoot) {
			// x is 1 here if the combo goal took mustCount[0], otherwise 0.
			GetObjectsInOneShoot = new Task ("Fall into " + must [i] + " objects per shot " + mustCount[x] + " times.", must [i], mustCount[x]);
			if ((++i) >= must.Length) {return;}
		}
		if (toRotateOnlyLeft) {
			RotateOnlyLeft = new Task ("Turning only the left " + must [i] + " meters.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toRotateOnlyRight) {
			RotateOnlyRight = new Task ("Turning only the right " + must [i] + " meters.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toRotateOnlyLeftWithoutCrash) {
			RotateOnlyLeftWithoutCrash = new Task ("Turning only the left " + must [i] + " meters without crashing.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		if (toRotateOnlyRightWithoutCrash) {
			RotateOnlyRightWithoutCrash = new Task ("Turning only the right " + must [i] + " meters without crashing.", must [i]);
			if ((++i) >= must.Length) {return;}
		}
		// Reaching here with entries left means must has more values than enabled goals.
		if (i < must.Length) {
			Debug.Log("Error task");
		}
	}

	public void SetText()
	{
		// Restarts i as the visible 1-based item number, and each TaskName already ends with a
		// newline.
		i = 1;
		Menu.Tasks.text = "Level tasks:\n";
		if (toComboPickScore) {Menu.Tasks.text += i++ + ") "+ComboPickScore.TaskName;}
		if (toStayAtLine) {Menu.Tasks.text += i++ + ") "+StayAtLine.TaskName;}
		if (toGetObjects) {Menu.Tasks.text += i++ + ") "+GetObjects.TaskName;}
		if (toRunWithoutCrash) {Menu.Tasks.text += i++ + ") "+RunWithoutCrash.TaskName;}
		if (toPickUpBlue) {Menu.Tasks.text += i++ + ") "+PickUpBlue.TaskName;}
		if (toPickUpPink) {Menu.Tasks.text += i++ + ") "+PickUpPink.TaskName;}
		if (toPickUpYellow) {Menu.Tasks.text += i++ + ") "+PickUpYellow.TaskName;}
		if (toGetObjectsInOneShoot) {Menu.Tasks.text += i++ + ") "+GetObjectsInOneShoot.TaskName;}
		if (toRotateOnlyLeft) {Menu.Tasks.text += i++ + ") "+RotateOnlyLeft.TaskName;}
		if (toRotateOnlyRight) {Menu.Tasks.text += i++ + ") "+RotateOnlyRight.TaskName;}
		if (toRotateOnlyLeftWithoutCrash) {Menu.Tasks.text += i++ + ") "+RotateOnlyLeftWithoutCrash.TaskName;}
		if (toRotateOnlyRightWithoutCrash) {Menu.Tasks.text += i++ + ") "+RotateOnlyRightWithoutCrash.TaskName;}
	}

	~LevelTask()
	{
		must = null;
		mustCount = null;
		ComboPickScore = null;
		StayAtLine = null;
		GetObjects = null;
		RunWithoutCrash = null;
		PickUpBlue = null;
		PickUpPink = null;
		PickUpYellow = null;
		GetObjectsInOneShoot = null;
		RotateOnlyLeft = null;
		RotateOnlyRight = null;
		RotateOnlyLeftWithoutCrash = null;
		RotateOnlyRightWithoutCrash = null;
	}
}

/// <summary>
/// Tracks one goal: tempMust counts toward must within a round and nowCount counts finished rounds
/// toward mustCount.
/// </summary>
public class Task
{
	private string taskName;
	private int tempMust;
	private int nowCount;
	private readonly int must;
	private readonly int mustCount;
	private bool hasDone;
	public int Must {
		get {
			return must;
		}
	}

	public Task(string taskNm, int mst, int cnt = 1)
	{
		must = mst;
		tempMust = 0;
		nowCount = 0;
		mustCount = cnt;
		taskName = taskNm;
		hasDone = false;
	}

	public string TaskName {
		get {
			string s;
			string b = string.Empty;
			if (hasDone) {b = " Done! +1000";}
			// Single-round goals show raw progress like (3/5), and multi-round goals show rounds
			// done like (1/3).
			if (mustCount == 1) {
				s = taskName +" ("+ tempMust +"/"+ must +")"+ b +"\n";
			} else {
				s = taskName +" ("+ nowCount +"/"+ mustCount +")"+ b +"\n";
			}
			return s;
		}

	}

	public void PlusTempMust(int plus = 1)
	{
		tempMust += plus;
		Check();
	}

	public void SetTempMust(int set)
	{
		tempMust = set;
		Check();
	}

	/// <summary>
	/// Worked case: must 5, mustCount 3. Each time tempMust reaches 5, nowCount rises and tempMust
	/// resets to 0. On the third round tempMust is held at 5, the task is marked done and 1000
	/// score is added.
	/// </summary>
	private void Check()
	{
		if (tempMust >= must) {
			nowCount++;
			if (nowCount >= mustCount) {
				tempMust = must;
				hasDone = true;
				doneCount++;
				Score.AddScore(1000);
			} else {
				tempMust = 0;
			}
		}
	}

	/// <summary>
	/// Shared by every Task, and only Check increments it.
	/// </summary>
	private static int doneCount = 0;
	public static int DoneCount {
		get {return doneCount;}
	}
	public int TempMust {get{return tempMust;}}
	public bool HasDone {get{ return hasDone;}}

	~Task()
	{
		taskName = null;
	}
}
