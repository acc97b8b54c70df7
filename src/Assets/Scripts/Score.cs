/*
 * Keeps one static score that grows by plus per second in Update and by whole points through
 * AddScore, which also shows the last change and the truncated total in UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public Text Timer;
	public static Text TimerSt;
	public static float plus;
	private static float score;

	void Start () {
		TimerSt = Timer;
		plus = Static.velocity;
		if (Menu.PlusScore == null) {
			Menu.PlusScore = GameObject.Find ("PlusScore").GetComponent<Text> ();
		}
		score = 0;
	}
	void Update () {		 
		score += plus * Time.deltaTime;
	}

	public static void AddScore(int scr) {
		score += scr;
		try {
			if (scr > 0) {
				Menu.PlusScore.text = "+" + scr.ToString();
			} else {
				Menu.PlusScore.text = scr.ToString();
			}
			TimerSt.text = ((int)score).ToString();
		} catch {
			Menu.PlusScore = GameObject.Find ("PlusScore").GetComponent<Text> ();
			TimerSt = GameObject.Find("Timer").GetComponent<Text>();
		}
	}

	public static int GetScore(){
		return (int)score;
	}

	~Score() {
		Timer = null;
		TimerSt = null;
	}
}
