/*
 * Moves a sphere along a path of checkpoints and spawns obstacles, pickups and score lines ahead
 * of it from pre-built pools. Start reads the checkpoint positions and rotations, builds the pools
 * parked high above the scene, places the sphere and a "forward" marker, then starts several
 * self-rescheduling Invoke chains. FixedUpdate moves the sphere toward the next checkpoint and the
 * marker toward the one after it. It shifts the shared index by one when the marker arrives,
 * backwards when Static.isRevers is set, and counts laps down to a win. Each spawner places
 * objects plus checkpoints ahead of index through Ind, which stops its chain on the final lap.
 */
using UnityEngine;

public class GoCheck : MonoBehaviour
{
	/// <summary>
	/// Palette walked cyclically, wrapping at both ends, to colour obstacles.
	/// </summary>
	public Material[] mat2;
	/// <summary>
	/// Indexed in step with Tags, so it needs at least three entries.
	/// </summary>
	public Material[] matOfF;
	GameObject cam;
	/// <summary>
	/// Obstacle prefabs; each gets its own pool in Start.
	/// </summary>
	public Transform[] cubes;
	public Transform ScoreFeatures;
	public Transform ScoreAdds;
	Transform TargetOnSphere;
	Transform sphere;
	Transform forward;
	public int size;//длина массива:Устанавливается алгоритмом
	public float[] X;//|
	public float[] Y;//---координаты объектов Transform
	public float[] Z;//|

	public float[] XRot;
	public float[] YRot;
	public float[] ZRot;

	public float InvokeCreateDieMin = 1.0f;//временной промежуток препядствий от
	public float InvokeCreateDieMax = 2.0f;//временной промежуток препядствий до
	public float MinInvScoreAdds = 4.0f;   //временной промежуток от до AddsS
	public float MaxInvScoreAdds = 7.0f;
	/// <summary>
	/// Reset to 1 in Start and moved in 0.2 steps by Acceler and CancelAcceler.
	/// </summary>
	public static float AccelSpeed = 1f;
	public float speedKoef = 1;            //скорость выполнения сцен
	public float NewspeedKoef = 0.83f;     //менеятся в левелы1-0.9;1.5-0.9;1.7-0.88;1.9-0.86;2.0-0.83
	private float tempSpeedKoef;
	/// <summary>
	/// Next pool slot to reuse for each prefab in cubes.
	/// </summary>
	private int[] IndexOfCubes;
	private int IndexOfF;
	private int IndexOfSA;
	private Transform[][] TempCubes;
	private Transform[] TempF;
	private Transform[] TempScoreAdds;
	private string[] Tags = new string[3] {"ScoreCheck", "LifesPlus", "BulletPlus"};
	/// <summary>
	/// Current checkpoint of the sphere. It is static so other scripts can read it through
	/// GetIndex, and each Start resets it.
	/// </summary>
	private static int index;
	public int TempCupeLength = 17; //колличество временных препядствий
	public int TempFLength = 10;    //Features- AddedScore
	public int TempScoreAddsLength = 30;
	public int speed = 7;
	public int laps = 1;
	/// <summary>
	/// How many checkpoints ahead of index the spawners place objects.
	/// </summary>
	public int plus = 30;
	private static float allSpeed; //speed*speedKoef
	private bool isforw;
	/// <summary>
	/// Number of active boosts; the on-screen multiplier shows XInd + 1.
	/// </summary>
	private int XInd;
	private int cubeIndex;
	
	void Start ()
	{
		// If CheckLevel01 is absent, isCalcCheck stays true and the X..ZRot arrays are used
		// exactly as assigned on the component.
		bool isCalcCheck = true;
		if (GameObject.Find ("CheckLevel01"))
		{
			isCalcCheck = false;

			// The count starts at 200, so size is at least 200. If CheckLevel201 exists but
			// CheckLevel202 does not, size becomes 201.
			int j = 200;
			while (true) 
			{
				if (!GameObject.Find("CheckLevel" + (j + 1)))
				{
					size = j;
					break;
				}
				j++;
			}

			X = new float[size]; Y = new float[size]; Z = new float[size];
			XRot = new float[size]; YRot = new float[size]; ZRot = new float[size];

			for (int i = 0; i < size; i++) 
			{
                GameObject f;
                // Names below ten are zero-padded: i = 8 finds CheckLevel09, i = 9 finds
                // CheckLevel10.
                if (i < 9)
                    f = GameObject.Find("CheckLevel0" + (i + 1));
                else
				    f = GameObject.Find ("CheckLevel" + (i + 1));
				X[i] = f.transform.position.x; Y[i] = f.transform.position.y; Z[i] = f.transform.position.z;
				XRot[i] = f.transform.rotation.eulerAngles.x; YRot[i] = f.transform.rotation.eulerAngles.y; ZRot[i] = f.transform.rotation.eulerAngles.z;
			}
		}

		index = 0;
		TargetOnSphere = GameObject.Find ("TargetOnSphere").GetComponent<Transform> ();
		forward = GameObject.Find ("Forward").GetComponent<Transform> ();
		sphere = GameObject.Find ("Sphere").GetComponent<Transform> ();
		cam = gameObject;

		// Every prefab gets TempCupeLength copies parked at y = 400. The spawners reuse them in
		// ring order, so the oldest copy is moved first.
		TempCubes = new Transform[cubes.Length][];
		IndexOfCubes = new int[TempCubes.Length];
		for (int j = 0; j < TempCubes.Length; j++) 
		{
			TempCubes [j] = new Transform[TempCupeLength];
			for (int i = 0; i < TempCubes[j].Length; i++)
			{
				TempCubes [j] [i] = (Transform)Instantiate (cubes[j], new Vector3(0, 400, 0), cubes[j].rotation);
			}
			IndexOfCubes[j] = 0;
		}

		TempF = new Transform[TempFLength];
		IndexOfF = 0;
		for (int i = 0; i < TempF.Length; i++)
		{
			TempF [i] = (Transform)Instantiate (ScoreFeatures, new Vector3(0, 450, 0), ScoreFeatures.rotation);
		}
		TempScoreAdds = new Transform[TempScoreAddsLength];
		IndexOfSA = 0;
		for (int i = 0; i < TempScoreAdds.Length; i++)
		{
			TempScoreAdds[i] = (Transform)Instantiate (ScoreAdds, new Vector3(0, 420, 0), ScoreAdds.rotation);
		}

		if (isCalcCheck) { 
			cubes = null; ScoreFeatures = null;  ScoreAdds = null;
		}

		sphere.transform.position = new Vector3 (X[index], Y[index], Z[index]);
		TargetOnSphere.transform.position = sphere.transform.position;
		// The marker starts one checkpoint ahead in the travel direction so that LookAt faces
		// along the path. Reverse runs start from the last index.
		if (!Static.isRevers) forward.transform.position = new Vector3 (X[index + 1], Y[index + 1], Z[index + 1]);
		else
		{
			index = size - 1;
			forward.transform.position = new Vector3 (X[size - 2], Y[size - 2], Z[size - 2]);
		}
		sphere.transform.LookAt (forward.transform.position);

		// The target factor, for example 1 * 0.83 * velocity 1 = 0.83, is kept in tempSpeedKoef.
		// speedKoef is zeroed so that Acceleration ramps it up from rest.
		AccelSpeed = 1f;
		speedKoef *= (NewspeedKoef * Static.velocity);
		tempSpeedKoef = speedKoef;
		speedKoef = 0;

		allSpeed = AccelSpeed * tempSpeedKoef * speed;

		cam.transform.localPosition = new Vector3 (0f, -6.2f, 0f);

		// Picks the first obstacle pool and the direction the pools are cycled in for this run.
		cubeIndex = UnityEngine.Random.Range(0,IndexOfCubes.Length);
		isforw = UnityEngine.Random.Range (0, 2) == 1;

		Invoke("AddSpeed",20f);
		Acceleration();
		Invoke("CreateNewCubeNew", 1);
		Invoke("CreateNewScoreFeatures", 2);
		CreateNewScoreAdds();	
	}
	
	void FixedUpdate()
	{
		if (!Static.isRevers)
		{
			// Sphere and marker take the same step, so their gap along the path holds. The step is
			// zero until Acceleration raises speedKoef.
			sphere.position = Vector3.MoveTowards (sphere.position, new Vector3(X[index+1],Y[index+1],Z[index+1]), 
			                                                    (speed * AccelSpeed * speedKoef * Time.fixedDeltaTime));
			forward.position = Vector3.MoveTowards (forward.position, new Vector3(X[index+2],Y[index+2],Z[index+2]), 
                                                                (speed * AccelSpeed * speedKoef * Time.fixedDeltaTime));
		}
		else
		{//задняя дистанция вычисл. положения vector3(x[index - 1] )
			sphere.position = Vector3.MoveTowards (sphere.position, new Vector3(X[index-1],Y[index-1],Z[index-1]), 
			                                       (speed * AccelSpeed * speedKoef * Time.fixedDeltaTime));
			forward.position = Vector3.MoveTowards (forward.position, new Vector3(X[index-2],Y[index-2],Z[index-2]), 
			                                        (speed * AccelSpeed * speedKoef * Time.fixedDeltaTime));
			
		}
		sphere.LookAt (forward.transform.position);

		TargetOnSphere.position = sphere.transform.position;
		// Copies the sphere's pitch and yaw but keeps the target's own roll.
		TargetOnSphere.rotation = Quaternion.Euler (sphere.rotation.eulerAngles.x , 
		                     sphere.rotation.eulerAngles.y , TargetOnSphere.rotation.eulerAngles.z);

		if (!Static.isRevers)
		{
			// Stopping at index = size - 3 keeps index + 2 inside the arrays. With size 200, index
			// 197 reaches point 199, then the lap ends.
			if (Vector3.Distance (forward.position, new Vector3 (X [index + 2], Y [index + 2], Z [index + 2])) < 0.08f) 
			{
				if (index < size - 3) index++;
				else 
				{
					laps--;
					if (laps == 0) cam.GetComponent<Menu> ().Win ();
					else index = 0;
				}
			}
		}
		else
		{	
			if (Vector3.Distance (forward.position, new Vector3 (X [index - 2], Y [index - 2], Z [index - 2])) < 0.08f) 
			{
				// In reverse, index stops at 2, so index - 2 reaches point 0.
				if (index > 2) index--;
				else 
				{
					laps--;
					if (laps == 0) cam.GetComponent<Menu> ().Win ();
					else index = size - 1;
				}
			} 
		}

	}

	/// <summary>
	/// Acceler and CancelAcceler undo each other exactly, so calls must pair up for AccelSpeed and
	/// Score.plus to return to their base values.
	/// </summary>
	public void Acceler()
	{
		if (Static.isSFX) GameObject.Find ("AllAudio").GetComponent<Audio> ().PlayAcceleration (true);
		AccelSpeed += 0.2f; Score.plus += 1.8f; allSpeed = speed * speedKoef * AccelSpeed;
		XInd++;
		Menu.PlusScore.text = (XInd + 1) + "X";
	}
	public void CancelAcceler()
	{
		if (Static.isSFX) GameObject.Find ("AllAudio").GetComponent<Audio> ().PlayAcceleration (false);
		AccelSpeed -= 0.2f; Score.plus -= 1.8f; allSpeed = speed * speedKoef * AccelSpeed;
		XInd--;
		Menu.PlusScore.text = (XInd + 1) + "X";
	}
	/// <summary>
	/// First runs 20 s after Start, then every 13 s. From the default 7 it adds 11 steps to reach
	/// 18, where it stops rescheduling.
	/// </summary>
	void AddSpeed()
	{
		if (speed < 18)
		{
			speed++;allSpeed = speed * speedKoef * AccelSpeed;
			Invoke("AddSpeed",13f);
		}
	}

	/// <summary>
	/// Adds 0.05 every 0.1 s until within 0.06 of the target, then snaps to it. For a target of
	/// 0.83 it climbs 0 → 0.80 in 16 steps, then sets 0.83.
	/// </summary>
	void Acceleration()
	{
		if (speedKoef <= tempSpeedKoef - 0.05f - 0.01f) 
		{
			speedKoef += 0.05f;
			Invoke("Acceleration",0.1f);}
		else
		{
			speedKoef = tempSpeedKoef;
		}
	}

	/// <summary>
	/// Takes the next pool in the cycle direction and reuses its oldest copy, placing it plus
	/// checkpoints ahead. A -1 from Ind ends the chain without rescheduling.
	/// </summary>
	void CreateNewCubeNew()
	{
		int ind = Ind(plus, "CreateNewCubeNew");
		if (ind == -1) return;//Если "уровень" закончился
		
		if (isforw)
		{
			if (cubeIndex < IndexOfCubes.Length - 1) cubeIndex++;
			else cubeIndex = 0;
		}
		else
		{ 
			if (cubeIndex > 0) cubeIndex--;
			else cubeIndex = IndexOfCubes.Length - 1;
		}
		CrtObj (ref TempCubes [cubeIndex][IndexOfCubes[cubeIndex]], ind);
		// Random roll about the checkpoint's local forward; outside reverse mode the obstacle is
		// also turned 180° to face the sphere.
		TempCubes[cubeIndex][IndexOfCubes[cubeIndex]].Rotate (Vector3.forward, UnityEngine.Random.Range (0, 360));
		if (!Static.isRevers) TempCubes [cubeIndex][IndexOfCubes[cubeIndex]].Rotate (Vector3.up, 180);//поворот 

		// Pool 5 is colored per child object; every other prefab is colored per material slot of
		// its own renderer.
		if (cubeIndex != 5)
		{
			int arrleng = TempCubes[cubeIndex][IndexOfCubes[cubeIndex]].GetComponent<MeshRenderer>().materials.Length;
			Material[] mats = new Material[arrleng];
			bool isLeft = (UnityEngine.Random.Range (0,2) == 1);
			int i = UnityEngine.Random.Range(0, mat2.Length);
			// Consecutive slots get neighbouring palette entries. With four materials, start 3 and
			// isLeft, three slots get entries 0, 1, 2.
			for (int j = 0; j < arrleng; j++)
			{
				if (isLeft)
				{
					if (i < mat2.Length - 1) i++;
					else i = 0;
				}
				else
				{
					if (i > 0) i--;
					else i = mat2.Length - 1;
				}
				mats[j] = mat2[i];
			}
			TempCubes[cubeIndex][IndexOfCubes[cubeIndex]].GetComponent<MeshRenderer>().materials = mats;
		}
		else
		{
			int arrleng = TempCubes[cubeIndex][IndexOfCubes[cubeIndex]].childCount;
			int k = UnityEngine.Random.Range(0, mat2.Length);
			bool isLeft = (UnityEngine.Random.Range (0,2) == 1);
			for (int i = 0; i < arrleng; i++)
			{
				// Children are re-centered each time because the pooled copy is reused.
				TempCubes[cubeIndex][IndexOfCubes[cubeIndex]].GetChild(i).localPosition = Vector3.zero;
				if (isLeft)
				{
					if (k < mat2.Length - 1) k++;
					else k = 0;
				}
				else
				{
					if (k > 0) k--;
					else k = mat2.Length - 1;
				}
				TempCubes[cubeIndex][IndexOfCubes[cubeIndex]].GetChild(i).GetComponent<MeshRenderer>().material = mat2[k];
			}
		}
		if (IndexOfCubes[cubeIndex] < TempCubes[cubeIndex].Length - 1) IndexOfCubes[cubeIndex]++;
		else IndexOfCubes[cubeIndex] = 0;
		Invoke("CreateNewCubeNew", UnityEngine.Random.Range(InvokeCreateDieMin, InvokeCreateDieMax)); //1-2
	}
	void CreateNewScoreFeatures()
	{
		int ind = Ind(plus, "CreateNewScoreFeatures");
		if (ind == -1) return;
		
		CrtObj (ref TempF [IndexOfF], ind);
		TempF [IndexOfF].Rotate (Vector3.forward, UnityEngine.Random.Range (0, 360));
		TempF[IndexOfF].Translate(UnityEngine.Random.Range(-0.04f, 0.04f),UnityEngine.Random.Range(-0.94f, 0.04f),UnityEngine.Random.Range(-0.04f, 0.04f));
		// j is 0–8: 0–3 gives tag 0 (4 in 9), 4–6 gives tag 2 (3 in 9), 7–8 gives tag 1 (2 in 9).
		// The material and tag always share i.
		int j = UnityEngine.Random.Range (0,9);
		int i;
		if (j < 4) i = 0;
		else if (j < 7) i = 2;
		else i = 1;
		TempF [IndexOfF].GetComponent<MeshRenderer> ().material = matOfF[i];
		TempF [IndexOfF].tag = Tags [i];
		if (IndexOfF < TempF.Length - 1) IndexOfF++;
		else IndexOfF = 0;
		// With the defaults the next pickup comes after 1/1.4 ≈ 0.71 s to 2/1.6 = 1.25 s.
		Invoke ("CreateNewScoreFeatures", UnityEngine.Random.Range(InvokeCreateDieMin / 1.4f, InvokeCreateDieMax / 1.6f));
	}


	void CreateNewScoreAdds()
	{
		int ind = Ind(plus, "CreateNewScoreAdds");
		if (ind == -1) return;
		
		// Range with ints excludes 12, and the loop runs j = 0..invokeShotline, so each line has 9
		// to 12 items.
		int invokeShotline = UnityEngine.Random.Range(8,12);
		int tempAddsRot;
		if (UnityEngine.Random.Range (0, 2) == 0) tempAddsRot = UnityEngine.Random.Range (15, 70);
		else tempAddsRot = UnityEngine.Random.Range (-70, -15);
		
		bool isVert;
		if (UnityEngine.Random.Range (0, 3) == 0) isVert = true;
		else isVert = false;
		// Flat lines take every second checkpoint and twist j * tempAddsRot degrees, giving a
		// spiral. Vertical lines (1 in 3) take consecutive checkpoints and shift 0.1 * j down
		// their local up axis.
		for (int j = 0; j <= invokeShotline; j++)
		{
			if (!isVert) ind = Ind (plus + 2 * j, "CreateNewScoreAdds");
			else ind = Ind (plus + j, "CreateNewScoreAdds");
			if (ind == -1) return;
			CrtObj (ref TempScoreAdds [IndexOfSA], ind);
			TempScoreAdds [IndexOfSA].Rotate (Vector3.forward, j*tempAddsRot);
			if (isVert) TempScoreAdds [IndexOfSA].Translate (-Vector3.up * j * 0.1f);
			if (IndexOfSA < TempScoreAdds.Length - 1) IndexOfSA++;
			else IndexOfSA = 0;
		}
		
		Invoke ("CreateNewScoreAdds", UnityEngine.Random.Range(MinInvScoreAdds, MaxInvScoreAdds));
	}
	/// <summary>
	/// Wraps the target across the lap seam while laps remain. For example, index 195, Plus 30 and
	/// size 200 give 225, which becomes 25. On the last lap it cancels the caller's pending Invoke
	/// and returns -1.
	/// </summary>
	private int Ind(int Plus, string str)
	{
		int ind;
		if (!Static.isRevers)
		{
			ind = index + Plus;
			if (ind > size - 1)//must to create first
			{
				if (laps > 1) ind -= size;
				else {CancelInvoke(str); return -1; }
			}
		}
		else
		{
			ind = index - Plus;
			if (ind < 0)//must to create first
			{
				if (laps > 1) ind = size + ind;
				else {CancelInvoke(str); return -1; }
			}
		}
		return ind;
	}
	/// <summary>
	/// Copies the checkpoint's pose, then pitches 90° about local right.
	/// </summary>
	private void CrtObj(ref Transform t, int ind)
	{
		t.position = new Vector3(X[ind], Y[ind], Z[ind]);
		t.rotation = Quaternion.Euler (new Vector3 (XRot [ind], YRot [ind], ZRot [ind]));
		t.Rotate (Vector3.right, 90);
	}
	public static int GetIndex() { return index;}
	public static float GetAllSpeed() { return allSpeed;}
	/// <summary>
	/// While the ramp is still near zero it falls back to the target factor, then to 0.7.
	/// </summary>
	public float GetSpeedKoef() { if (speedKoef > 0.1f) return speedKoef; else if (tempSpeedKoef > 0.1f) return tempSpeedKoef; else return 0.7f;}
	/// <summary>
	/// Length of the first path segment, between checkpoints 0 and 1.
	/// </summary>
	public float GetCheckDist() { return Vector3.Distance (new Vector3 (X[0], Y[0], Z[0]), new Vector3 (X[1], Y[1], Z[1]));}
	
	/// <summary>
	/// Runs only when the garbage collector finalizes the instance; it clears references held in
	/// the fields.
	/// </summary>
	~GoCheck()
	{
		mat2 = null;
		cam = null;
		cubes = null;
		TempCubes = null;
		ScoreAdds = null;
		TempScoreAdds = null;
		TargetOnSphere = null;
		sphere = null;
		forward = null;
		X = null; Y = null; Z = null;
		XRot = null; YRot = null; ZRot = null;
	}

}
