/*
 * On touching a collider tagged Die, plays a sound if effects are on, advances each active
 * unfinished collect task by one, adds 15 points and shifts the hit object away.
 */
using UnityEngine;

public class OnBullet : MonoBehaviour {
	private Audio aud;
	private LevelTask levelTask;
	void Start () {
		if (Static.isSFX) {
			aud =  GameObject.Find("AllAudio").GetComponent<Audio>();
		}
		levelTask = GameObject.Find("Main Camera").GetComponent<LevelTask>();
	}
	
    void OnTriggerEnter(Collider col) {
        if (col.tag == "Die") {
			if (Static.isSFX) {
				aud.PlayBulletDie();
			}
			//levelTask
			if (levelTask.toGetObjects && !levelTask.GetObjects.HasDone) {
				levelTask.GetObjects.PlusTempMust(1);
			}
			if (levelTask.toGetObjectsInOneShoot && !levelTask.GetObjectsInOneShoot.HasDone) {
				levelTask.GetObjectsInOneShoot.PlusTempMust(1);
			}
			Score.AddScore(15);
            // Shifts the hit object 10 units along its own x and z rather than destroying it.
            col.transform.Translate(10.0f, 0.0f, 10.0f);
        }
    }

	~OnBullet() {
		levelTask = null;
	}
}
