/*
 * Assigns textures to the materials in m once at start, either all randomly without repeats or a
 * preset set plus random fill-ins. It then releases its arrays and destroys the TextureToMaterial
 * object.
 */
using UnityEngine;

public class ImageToMat : MonoBehaviour {

	public bool randomize;
	public Texture2D[] t;
	public Material[] m;

	public Texture2D[] matBlue;
	public Texture2D[] matRed;
	public Texture2D[] matTusk;
	
	void Start () {
		// b is -5..4: without randomize, six values shuffle, 1–3 pick a preset, and 4 leaves the
		// materials as they were.
		int a, j, b = Random.Range (-5, 5);
		if (b <= 0 || randomize) {
			for (a = 0; a < m.Length; a++) {
				// Used textures are nulled so none repeats, and the loop ends only while t still
				// holds a non-null entry.
				while (true) {
					j = Random.Range (0, t.Length);
					if (t [j]) {
						m [a].mainTexture = t [j];
						t [j] = null;
						break;
					}
				}
			}
		} else if (b == 1) {
			Set (matBlue);
		} else if (b == 2) {
			Set (matRed);
		} else if (b == 3) {
			Set (matTusk);
		}
		t = null;
		m = null;
		matBlue = null;
		matRed = null;
		matTusk = null;
		Destroy (GameObject.Find ("TextureToMaterial"));
	}

	private void Set(Texture2D[] tp){
		int a, j, i;
		i = tp.Length;
		for (int b = 0; b < i; b++) {
			m [b].mainTexture = tp[b];
		}
		for (a = i; a < m.Length; a++) {
			while (true) {
				j = Random.Range (0, t.Length);
				if (t[j]) {
					m[a].mainTexture = t[j];
					t[j] = null;
					break;
				}
			}
		}
	}

	~ImageToMat () {
		t = null;
		m = null;
		matBlue = null;
		matRed = null;
		matTusk = null;
	}

}
