/*
 * Tints a UI Image with a random opaque color. Unless Once is set, it keeps drifting each RGB
 * channel toward random targets, stepping about every 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColorize : MonoBehaviour {
	
	public bool Once = false;
	
	private Image image;
	private float[] color;
	private byte[] toColor;
	private float time;

	void Start () {
		image = gameObject.GetComponent<Image> ();
		color = new float[3];
		toColor = new byte[3];
		// toColor[a] is still 0 when the loop checks it, so b ends false and each channel starts
		// and aims within 70–254.
		for (int a = 0; a < 3; a++) {
			bool b = true;
			for (int i = a; i >= 0; i--) {
				if (toColor [i] < 70) {b = false;break;}
			}
			if (b) {
				toColor[a] = (byte)Random.Range(10,255);
				color[a] = Random.Range(10,255);
			} else {
				toColor[a] = (byte)Random.Range(70,255);
				color[a] = Random.Range(70,255);
			}
		}
		image.color = new Color32((byte)color[0], (byte)color[1], (byte)color[2], 255);
		if (Once) {
			color = null;
			toColor = null;
			image = null;
			Destroy(gameObject.GetComponent<ImageColorize>());
		}
	}
	
	void Update () {
		if (time < 0.1f) {
			time += Time.deltaTime;
		} else {
			for (int a = 0; a < 3; a++) {
				// A channel climbs while more than 10 below its target and falls while above it;
				// inside that band it gets a new target from 10–254.
				if (color[a] < toColor[a] - 10) {
					color[a] += Time.deltaTime * 130;
				} else if (color [a] > toColor [a]) {
					color[a] -= Time.deltaTime * 130;
				} else {
					toColor[a] = (byte)Random.Range(10,255);
				}
			}
			image.color = new Color32((byte)color[0], (byte)color[1], (byte)color[2], 255);
			time = 0;
		}
	}

	~ImageColorize () {
		image = null;
		color = null;
		toColor = null;
	}
}
