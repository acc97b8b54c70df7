/*
 * Spins the object about axis v at a steady rate in degrees per second, chosen once in Start:
 * Rand0_L1_R2 = 1 gives min to max, 0 either sign at random, any other value the negative range.
 */
using UnityEngine;

public class Die : MonoBehaviour {

	private Transform die;
	private float speed;
	public int Rand0_L1_R2;
	public Vector3 v = Vector3.forward;
	public float min = 15, max = 34;
	void Start () {
		die = gameObject.GetComponent<Transform> ();
		if (Rand0_L1_R2 == 0)
		{
			if (UnityEngine.Random.Range (0, 2) == 0) 
				speed = UnityEngine.Random.Range (min, max);
			else 
				speed = UnityEngine.Random.Range (-max, -min);
		}
		else if (Rand0_L1_R2 == 1)
			speed = UnityEngine.Random.Range(min, max);
		else speed = UnityEngine.Random.Range(-max, -min);

	}

	void Update () {
		die.Rotate (v, speed * Time.deltaTime);


	}

	~Die()
	{
		die = null;
	}
}
