/*
 * Highlights one random track object and gives the player MaxTime seconds to touch it; each touch
 * scores 10, advances the stay-on-line task and picks a new object, while running out calls the
 * camera Menu's BeforeLose.
 */
using UnityEngine;
using UnityEngine.UI;

public class StayAtTrack : MonoBehaviour {
	public GameObject[] obj;
	public Material mLine;
	public Material mTrack;
	public int MaxTime = 6;
	private Text timerToDieText;
	public int min;
	private float timeToDie;
	private int ind;
	private int max;
	private GameObject cam;
	private LevelTask levelTask;

	void Start () {
		timerToDieText = GameObject.Find("TimerToDie").GetComponent<Text>();
		max = min + obj.Length;
		ind = min;
		for (int i = 0; i < obj.Length; i++) {
			// Names are two-digit and 1-based: with min 7, i 0 and 1 give Object08 and Object09,
			// and i 2 gives Object10.
			if (min + i <9) {
				obj[i] = GameObject.Find( "Object0"+ (min + i + 1));
			} else {
				obj[i] = GameObject.Find("Object"+ (min + i + 1));
			}
		}
        Change();
		cam = GameObject.Find("Main Camera");
		levelTask = cam.GetComponent<LevelTask>();
	}
	
	
	void Update () {
		timeToDie += Time.deltaTime;
		timerToDieText.text = string.Format("{0,3:F1}",(MaxTime - timeToDie));
		if (timeToDie >= MaxTime) {
			// This repeats every frame after the limit, since only Change resets timeToDie.
			cam.GetComponent<Menu>().BeforeLose();
		}
	}
	
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.name == obj[ind - min].name) {
			if (levelTask.toStayAtLine && !levelTask.StayAtLine.HasDone) {
				levelTask.StayAtLine.PlusTempMust(1);
			}
			Change();
			Score.AddScore(10);

		}
	}

	void Change () {
		int t = ind;
		// Redraws until the index differs from the previous one, so obj needs at least two
		// entries.
		do {
			ind = Random.Range(min, max);
		} while (ind == t);
		obj[ind - min].GetComponent<MeshRenderer>().material = mLine;
		obj[t - min].GetComponent<MeshRenderer>().material  = mTrack;
        timeToDie = 0;
	}

	~StayAtTrack() {
		obj = null;
		mLine = null;
		mTrack = null;
		timerToDieText = null;
		cam = null;
	}
}
