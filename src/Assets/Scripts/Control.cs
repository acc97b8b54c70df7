/*
 * Steers the player by rotating TargetOnSphere from two toggled direction flags or from device
 * tilt, and turns the background the opposite way. It also handles trigger hits for crashes and
 * pickups, keeps the lives count, and runs a time-limited score multiplier. Start caches the scene
 * objects, and Update reads them every frame. Steering time and pickups are reported to LevelTask
 * goals only while each goal is enabled and not yet done.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class Control : MonoBehaviour
{
	private Text SizeOfLifes;
	private Image Shield;
	private Transform BackGround;
	private GameObject cam;
	private Transform TargetOnSphere;
	private bool left, right;
	public byte lifes = 3;
	public int VelocityMax = 2;//максимальная скорость вращения at lvl1 = 2;
	private float velocity = 1.0f;	
	public float distanceKoef = 3;
	private float velos = 290;
	
	private LevelTask levelTask;
	public float prevTimeCrash;
	public float prevTimeOnlyLeft;
	public float prevTimeOnlyRight;
	//withoutCrashTask
	public float prevTimeOnlyLeftWithoutCrash;
	public float prevTimeOnlyRightWithoutCrash;
	
	
	private Animator crashAnimation;
	
	private Audio aud;

	private bool canCrash = true;
	private bool isLeftLandscape; //если поворот гаджета, то меняем угл и поворота
	private int mulScore = 1; 

	private float timeForReset;
	void Start()
	{
		if (Static.isSFX) aud = GameObject.Find ("AllAudio").GetComponent<Audio>();
		GameObject go = GameObject.Find ("SizeOfLifes");
		if (go)
			SizeOfLifes = go.GetComponent<Text> ();
		go = GameObject.Find("Shield");
		if (go)
			Shield = go.GetComponent<Image> ();
		// When lifes isn't 1 and the label exists, one extra life is granted if the network is
		// reachable, so 3 becomes 4.
		if (lifes != 1 && SizeOfLifes)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable) 
				lifes++;
			SizeOfLifes.text = lifes.ToString ();
		}

		go = GameObject.Find ("BackGround");
		if (go)
			BackGround = go.GetComponent<Transform> ();
		if (BackGround)
		{
			// The background is 1.2 screen widths wide, and its height follows the sprite's
			// aspect: a 1000 px screen with a 2:1 sprite gives 1200 by 600.
			BackGround.GetComponent<RectTransform>().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width * 1.2f);
			float c = BackGround.GetComponent<Image> ().sprite.rect.width / 
				BackGround.GetComponent<Image> ().sprite.rect.height;
			BackGround.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.width * 1.2f / c);
		}
		
		TargetOnSphere = GameObject.Find ("TargetOnSphere").GetComponent<Transform> ();
		cam = gameObject;
		levelTask = cam.GetComponent<LevelTask>();
			
		// Any orientation other than the two landscapes is forced to LandscapeLeft.
		// isLeftLandscape picks the rotation axes used under tilt control.
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) isLeftLandscape = true;
		else if (Screen.orientation == ScreenOrientation.LandscapeRight) isLeftLandscape = false;
		else
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToLandscapeLeft = true;
			isLeftLandscape = true;
		}
		
		crashAnimation = GameObject.Find("CrashedCanvas").GetComponent<Animator>();
		// The animator stays off until the first crash turns it on.
		crashAnimation.enabled = false;

		prevTimeCrash = 0;
	}

	void Update()
	{
		// Only one flag may be set: with both set, neither branch rotates anything.
		if (right && !left) {//движение влево
			// Speed grows by 5 per second from 1, so with VelocityMax 2 it reaches the cap in 0.2
			// s. It can pass the cap by one frame's step.
			if (velocity <= VelocityMax)
				velocity += Time.deltaTime*5;
			OnlyLeftTask (true);
			OnlyLeftTaskWithoutCrash (true);
			TargetOnSphere.Rotate(Vector3.forward, 100*velocity*Time.deltaTime);
			if (BackGround)
				BackGround.Rotate (Vector3.back, 60*velocity*Time.deltaTime);
		}
		if (left && !right) {//движение вправо
			if (velocity <= VelocityMax)
				velocity += Time.deltaTime*5;
			OnlyRightTask (true);
			OnlyRightTaskWithoutCrash (true);
			TargetOnSphere.Rotate(Vector3.back, 100*velocity*Time.deltaTime);
			if (BackGround)
				BackGround.Rotate (Vector3.forward, 60*velocity*Time.deltaTime);
		}
		
		if (Static.isAcel) {
			Vector3 v = Vector3.zero;
			// Sideways tilt becomes the rotation amount. Normalizing keeps its magnitude at or
			// below 1.
			v.z = Input.acceleration.x;

			if (v.sqrMagnitude > 1) v.Normalize();

			if (v.z > 0) {
				OnlyLeftTask(true);
				OnlyLeftTaskWithoutCrash(true);
			}
			else if (v.z < 0){
				OnlyRightTask(true);
				OnlyRightTaskWithoutCrash(true);
			}

			// Strong tilt lowers velos by 70 per second down to 100+60/Static.koef (160 when koef
			// is 1). Weak tilt snaps it back to 290.
			if (Mathf.Abs(v.z) > 0.33f)
			{
				if (velos > 100+60f/Static.koef) velos-= Time.deltaTime*70;
			}
			else velos =  290;
			if (isLeftLandscape) {
				TargetOnSphere.Rotate(Vector3.forward, velos * v.z * Static.koef * Time.deltaTime);
				if (BackGround)
					BackGround.Rotate (Vector3.forward, -110 * v.z * Static.koef * Time.deltaTime);
			}
			else {
				TargetOnSphere.Rotate(Vector3.back, velos * v.z * Static.koef * Time.deltaTime);
				if (BackGround)
					BackGround.Rotate (Vector3.back, -110 * v.z * Static.koef * Time.deltaTime);
			}
		}

		// The multiplier resets once 0.8 s pass without a ScoreCheckNew pickup.
		if (timeForReset < 0.8f) timeForReset+=Time.deltaTime;
		else if (mulScore != 1) ResetMul();
	}
	/// <summary>
	/// Progress is the seconds since prevTimeOnlyLeft times GoCheck.GetAllSpeed() times
	/// distanceKoef, truncated to an int: 2 s at speed 5 with koef 3 gives 30. With change true,
	/// the next stretch is measured from now.
	/// </summary>
	public void OnlyLeftTask(bool change)
	{	if (levelTask.toRotateOnlyLeft && !levelTask.RotateOnlyLeft.HasDone) {
			levelTask.RotateOnlyLeft.SetTempMust((int)((Time.timeSinceLevelLoad - prevTimeOnlyLeft) * GoCheck.GetAllSpeed() * distanceKoef));
			if (change) prevTimeOnlyLeft = Time.timeSinceLevelLoad;
		}
	}
	public void OnlyRightTask(bool change)
	{	if (levelTask.toRotateOnlyRight && !levelTask.RotateOnlyRight.HasDone) {
			levelTask.RotateOnlyRight.SetTempMust((int)((Time.timeSinceLevelLoad - prevTimeOnlyRight) * GoCheck.GetAllSpeed() * distanceKoef));
			if (change) prevTimeOnlyRight = Time.timeSinceLevelLoad;
		}
	}
	public void OnlyLeftTaskWithoutCrash(bool change)
	{
		if (levelTask.toRotateOnlyLeftWithoutCrash && !levelTask.RotateOnlyLeftWithoutCrash.HasDone) {
			levelTask.RotateOnlyLeftWithoutCrash.SetTempMust((int)((Time.timeSinceLevelLoad - prevTimeOnlyLeftWithoutCrash) * GoCheck.GetAllSpeed() * distanceKoef));
			if (change) prevTimeOnlyLeftWithoutCrash = Time.timeSinceLevelLoad;
		}
	}
	public void OnlyRightTaskWithoutCrash(bool change)
	{
		if (levelTask.toRotateOnlyRightWithoutCrash && !levelTask.RotateOnlyRightWithoutCrash.HasDone) {
			levelTask.RotateOnlyRightWithoutCrash.SetTempMust((int)((Time.timeSinceLevelLoad - prevTimeOnlyRightWithoutCrash) * GoCheck.GetAllSpeed() * distanceKoef));
			if (change) prevTimeOnlyRightWithoutCrash = Time.timeSinceLevelLoad;
		}
	}
	/// <summary>
	/// Called with true on each crash, so the crash-free stretch restarts from that moment.
	/// </summary>
	public void RunWithoutCrashTask(bool change)
	{
		if (levelTask.toRunWithoutCrash && !levelTask.RunWithoutCrash.HasDone) {
			levelTask.RunWithoutCrash.SetTempMust((int)((Time.timeSinceLevelLoad - prevTimeCrash) * GoCheck.GetAllSpeed() * distanceKoef));
			if (change) prevTimeCrash = Time.timeSinceLevelLoad;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// canCrash stays false for 0.3 s after a hit, until Change runs. Die hits in that window
		// fall into the else branch.
		if (col.tag == "Die" && canCrash)
		{
			if (Static.isVibro) Handheld.Vibrate ();
			if (Static.isSFX) aud.PlayCrash();

			if (!crashAnimation.enabled) crashAnimation.enabled = true;
			crashAnimation.Play(String.Empty);

			lifes--;
			OnlyLeftTaskWithoutCrash(true);
			OnlyRightTaskWithoutCrash(true);
			RunWithoutCrashTask(true);
			Score.AddScore(-10);
			canCrash = false;
			SizeOfLifes.text = lifes.ToString();
			// lifes is a byte, so this test only matches 0.
			if (lifes <= 0) {
				cam.GetComponent<Menu> ().BeforeLose ();
				SizeOfLifes.text = String.Empty;
			}
			else {
				Shield.color = Color.red; Invoke ("Change", 0.3f);
			}

		}
		else {
			// With SFX on, ScoreCheckNew plays its own sound instead of the generic pick sound.
			// Every other trigger in this branch plays the generic one.
			bool isMul = true;
			if (col.tag == "ScoreCheckNew")
			{
				if (Static.isSFX) { isMul = false; aud.PlayScoreAdds();}
				// Consecutive pickups score 10, 20, 30 and so on while each comes within 0.8 s of
				// the last.
				Score.AddScore(10*mulScore);
				mulScore++;
				timeForReset = 0;
			}

			if (Static.isSFX && isMul) aud.PlayPickF();
			if (col.tag == "ScoreCheck")
			{
				if (levelTask.toPickUpBlue && !levelTask.PickUpBlue.HasDone) {
					levelTask.PickUpBlue.PlusTempMust(1);
				}
				Score.AddScore(40);
			}
			if (col.tag == "LifesPlus") {
				// Lives are capped at 4. A pickup at the cap gives 20 points instead.
				if (lifes < 4) {
					lifes++;
					if (SizeOfLifes && Shield) {
						SizeOfLifes.text = lifes.ToString ();
						Shield.color = Color.green; Invoke ("ShieldColor", 0.3f);
					}
				} else {
					Score.AddScore (20);
				}
				
				if (levelTask.toPickUpPink && !levelTask.PickUpPink.HasDone) {
					levelTask.PickUpPink.PlusTempMust(1);
				}

			}
			if (col.tag == "BulletPlus")
			{
				if (levelTask.toPickUpYellow && !levelTask.PickUpYellow.HasDone) {
					levelTask.PickUpYellow.PlusTempMust(1);
				}
				cam.GetComponent<Bullet>().AddBullet();
			}
		}
	}

	/// <summary>
	/// Reports the multiplier reached to the combo goal, then clears it: three quick pickups report
	/// 4.
	/// </summary>
	private void ResetMul()
	{
		if (levelTask.toComboPickScore && !levelTask.ComboPickScore.HasDone) {
			levelTask.ComboPickScore.SetTempMust(mulScore);
		}
		
			mulScore = 1;
		if (levelTask.toComboPickScore && !levelTask.ComboPickScore.HasDone) {
			levelTask.ComboPickScore.SetTempMust(0);
		}
	}

	private void ShieldColor() {Shield.color = Color.white;}

	
	private void Change()
	{
		if (Shield)
			Shield.color = Color.white;
		canCrash = true;
	}

	/// <summary>
	/// Each call flips the flag and restarts the speed ramp from 1.
	/// </summary>
	public void Right()
	{
		right = !right;
		velocity = 1.0f;
	}
	public void Left()
	{
		left = !left;
		velocity = 1.0f;
	}

	~Control()
	{
		SizeOfLifes = null;
		TargetOnSphere = null;
		Shield = null;
	}

}
