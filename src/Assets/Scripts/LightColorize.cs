/*
 * Cycles a Light's color through random RGB values, moving each channel toward its own target
 * about every 0.08 seconds.
 */
using UnityEngine;

public class LightColorize : MonoBehaviour {

	private Light lightSource;
	private float[] color;
	private byte[] toColor;
	private float time;

	// Use this for initialization
	void Start () {
		lightSource = gameObject.GetComponent<Light> ();
		color = new float[3];
		toColor = new byte[3];
		// Start always uses 70–254 for both the first color and the first targets.
		for (int a = 0; a < 3; a++) {
			toColor [a] = (byte)Random.Range (70, 255);
			color [a] = Random.Range (70, 255);
		}
		lightSource.color = new Color32 ((byte)color [0], (byte)color [1], (byte)color [2], 255);
	}
	
	// Update is called once per frame
	void Update () {
		if (time < 0.08f) {
			time += Time.deltaTime;
		} else {
			for (int a = 0; a < 3; a++) {
				if (color [a] < toColor [a] - 10) {
					color [a] += Time.deltaTime * 110;
				} else if (color [a] > toColor [a]) {
					color [a] -= Time.deltaTime * 110;
				} else {
					// A new target may go as low as 0 only when this channel's current target and
					// every lower-index target are at least 70; e.g. a red target of 30 keeps
					// green and blue targets in 70–254.
					bool b = true;
					for (int i = a; i >= 0; i--) {
						if (toColor [i] < 70) {b = false;break;}
					}
					if (b) {
						toColor [a] = (byte)Random.Range (0, 255);
					} else {
						toColor [a] = (byte)Random.Range (70, 255);
					}
				}
			}
			lightSource.color = new Color32 ((byte)color [0], (byte)color [1], (byte)color [2], 255);
			time = 0;
		}
	}

	~LightColorize () {
		lightSource = null;
		color = null;
		toColor = null;
	}
}
