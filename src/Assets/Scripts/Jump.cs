/*
 * Moves its RectTransform up to local y 0 and back down to -6.2 when jump() is called, ignoring
 * calls until the previous hop has landed.
 */
using UnityEngine;

public class Jump : MonoBehaviour {
	
	private RectTransform cam;
	private float camPosY = -6.2f;
	private bool up = false, isUped = true;

	void Start () {
		cam = gameObject.GetComponent<RectTransform> ();	
	}

	void Update () {
		if (!isUped) {
			if (up) {
				if (cam.localPosition.y < 0) {
					// MoveTowards the origin also pulls x and z to 0, at 20 units per second.
					cam.localPosition = Vector3.MoveTowards(cam.localPosition, Vector3.zero, Time.deltaTime * 20);
				} else {
					up = false;
				}
			} else {
				if (cam.localPosition.y > camPosY) {
					cam.localPosition = Vector3.MoveTowards(cam.localPosition, new Vector3(0,camPosY,0), Time.deltaTime * 20);
				} else {
					cam.localPosition = new Vector3(0,camPosY,0);
					isUped = true;
				}
			}
		}
	}

	public void jump() {
		if (isUped) {
			up = true;
			isUped = false;
		}
	}

	~Jump () {
		cam = null;
	}

}
