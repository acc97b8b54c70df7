/*
 * Runs the main menu. Awake and Start load saved settings from PlayerPrefs into the shared Static
 * fields and size and place the UI in proportion to the screen. Start also builds a grid of level
 * buttons for each stage by finding scene objects by name. Stages sit side by side, one screen
 * width apart, and Right and Left slide every button by a screen width while moving
 * Static.stageInd. HideUnH switches between the main view and an overlay that shows the link
 * buttons with the leaderboard or about text. Update spins the loading image, scrolls whatever the
 * finger drags, and snaps it back into bounds after release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewMenu : MonoBehaviour
{

	public Button LeaderBoard, Acel, Vibro, RollUp, Sound, WH, IR, Away, About, right, left;
	public Slider slider;
	public Slider velocitySlider;
	public Sprite AcelOn, AcelOff, VibroOn, VibroOff, SoundOn, SoundOff, SFX;
	public Text[] leaderBoardText;
	public Text AboutText, StageName, acelSensitText, velocityText;
	/// <summary>
	/// Indexed as [stage index][level number - 1]; filled in Start, so every button callback that
	/// touches it needs Start to have run first.
	/// </summary>
	Button[][] playButtons;
	public Transform  loadingImage;
	public Image darkBackGround;

	/// <summary>
	/// The isScroled flags are set while dragging and cleared by Update on the first frame without
	/// a single touch, after clamping positions; leadEndScroll turns on inertial scrolling of a
	/// leaderboard column.
	/// </summary>
	bool isLoading, isScroled, isScroledLead, leadEndScroll;
	/// <summary>
	/// Remaining inertial scroll step for the leaderboard, divided by 1.1 each frame while it is
	/// applied.
	/// </summary>
	float leadScrollingEnd;

	/// <summary>
	/// Decided when a touch begins, from whether it starts inside the vertical band that holds the
	/// level buttons.
	/// </summary>
	bool canScrollPlayB = true;

	#region buntons methods
	/// <summary>
	/// Stores the chosen level for the current stage, then tries to load it.
	/// </summary>
	public void GoLevel(int i)
	{
		Static.level[Static.stageInd] = i;
		GoToLevel ();
	}

	public void Revers(bool isR)
	{
		Static.isRevers = isR;
	}

	void GoToLevel()
	{
		 int lev = Static.level[Static.stageInd];
		// A level opens when the stage's saved openLevel is at least its number, and level 1
		// always opens; Awake seeds openLevel with 2 for each stage.
		if(PlayerPrefs.GetInt("openLevel" + Static.stage[Static.stageInd])>=lev    ||  lev == 1){
			// With sound off, the audio object that persists across scenes is destroyed before the
			// level scene loads.
			if(!Static.isSound)
				Destroy(GameObject.Find("AllAudio"));

			// Odd stage indices load the scene of the stage before them; e.g. stageInd 3 with
			// level 5 builds the name from Static.stage[2] and 5.
			if(Static.stageInd%2 == 0){
				ShowLoading();
				Application.LoadLevelAsync("level"+Static.stage[Static.stageInd]+lev);
			}
			else {
				ShowLoading();
				Application.LoadLevelAsync( "level"+ Static.stage[Static.stageInd - 1] + lev);
			}
		}
		
	}
	/// <summary>
	/// isLoading makes Update rotate loadingImage every frame from now on.
	/// </summary>
	void ShowLoading()
	{
		loadingImage.gameObject.SetActive (true);
		darkBackGround.enabled = true;
		isLoading = true;
	}

	/// <summary>
	/// MaxStageCount is used as the last valid index, since the arrays are sized MaxStageCount + 1.
	/// Start places stage j at an x offset of Screen.width * j, so moving all buttons left by one
	/// screen width brings the next stage into view.
	/// </summary>
	public void Right()
	{
		if (Static.stageInd + 1 <= Static.MaxStageCount) {
			Static.stageInd++;
			StageName.text = Static.stageName [Static.stageInd];
			for (int i = 0; i < playButtons.Length; i++) {
				for (int j = 0; j < playButtons[i].Length; j++) {
					playButtons[i][j].transform.position = new Vector3(playButtons[i][j].transform.position.x - Screen.width,playButtons[i][j].transform.position.y);
				}	
			}
			
			// At the last stage the right arrow hides; the left arrow shows, because a previous
			// stage now exists.
			if (Static.stageInd >= Static.MaxStageCount) {
				right.image.enabled = false;
			}
			left.image.enabled = true;
		}
	}//right
	/// <summary>
	/// Mirror of Right: moves every button one screen width to the right and hides the left arrow
	/// at stage 0.
	/// </summary>
	public void Left()
	{
		if (Static.stageInd - 1 >= 0) {
			Static.stageInd--;
			StageName.text = Static.stageName [Static.stageInd];


			for (int i = 0; i < playButtons.Length; i++) {
				for (int j = 0; j < playButtons[i].Length; j++) {
					playButtons[i][j].transform.position = new Vector3(playButtons[i][j].transform.position.x + Screen.width,playButtons[i][j].transform.position.y);
				}	
			}
				if (Static.stageInd <= 0) {
					left.image.enabled = false;
				}
				right.image.enabled = true;
			}
	}//

	/// <summary>
	/// The three Set helpers keep the sound flags consistent with one another and with the Sound
	/// sprite; isStartedPlay is true only in the music-and-SFX mode.
	/// </summary>
	void SetMusicAndSFX()
	{
		Sound.image.sprite = SoundOn;
		Static.isStartedPlay = true;
		Static.isSound = true;
		Static.isMusicAndSFX = true;
		Static.isSFX = true;
		Static.isSFXonly = false;
	}
	void SetSFXonly()
	{
		Sound.image.sprite = SFX;
		Static.isStartedPlay = false;
		Static.isSound = true;
		Static.isSFXonly = true;
		Static.isSFX = true;
		Static.isMusicAndSFX = false;
	}
	void SetSoundOff()
	{
		Sound.image.sprite = SoundOff;
		Static.isStartedPlay = false;
		Static.isSound = false;
		Static.isSFX = false;
		Static.isSFXonly = false;
		Static.isMusicAndSFX = false;
	}
	/// <summary>
	/// Cycles music+SFX to SFX only, then to off, then back to music+SFX. It saves Sound as 1, 0
	/// and 2, the values Start reads back. Leaving music mode plays one sound, then pauses the
	/// music.
	/// </summary>
	public void SoundChange()
	{
		GameObject audio = GameObject.Find("AllAudio");
		if (Static.isMusicAndSFX) {
			PlayerPrefs.SetInt ("Sound", 1);
			audio.GetComponent<Audio>().PlayPickF();
			DontDestroyOnLoad(audio);
			SetSFXonly();
			audio.GetComponent<Audio>().Pause();
			audio.GetComponent<Audio>().DontRepeat();

		} else if(Static.isSFXonly) { 
			PlayerPrefs.SetInt ("Sound", 0);
			SetSoundOff();
		} else{
			PlayerPrefs.SetInt ("Sound", 2);
			DontDestroyOnLoad(audio);
			SetMusicAndSFX();
			audio.GetComponent<Audio>().ChangeSong();
		}
		PlayerPrefs.Save ();
	}//sound on/off

	/// <summary>
	/// Saves the opposite of the current state before flipping Static.isVibro, so the stored value
	/// matches the new state.
	/// </summary>
	public void VibroOnOff()
	{
		if (Static.isVibro) {
			PlayerPrefs.SetInt ("Vibro", 0);
			Vibro.image.sprite = VibroOff;

		} else{ 
			PlayerPrefs.SetInt ("Vibro", 1);
			Vibro.image.sprite = VibroOn;
		}
		Static.isVibro = !Static.isVibro;
		PlayerPrefs.Save ();

	}//vibro

	/// <summary>
	/// Enlarges the slider handle on every call, then toggles the accelerometer. The sensitivity
	/// slider and its label are shown only while it is on.
	/// </summary>
	public void SetAcel()
	{	slider.handleRect.localScale = new Vector3( 1.3f, 1.3f, 1f);
		if (Static.isAcel) {
			PlayerPrefs.SetInt ("Acel", 0);
			Acel.image.sprite = AcelOff;
			slider.gameObject.SetActive(false);
			acelSensitText.enabled = false;
			
		} else {
			PlayerPrefs.SetInt ("Acel", 1);
			Acel.image.sprite = AcelOn;
			slider.gameObject.SetActive(true);
			acelSensitText.enabled = true;
		}
		Static.isAcel = !Static.isAcel;
		PlayerPrefs.Save ();

	}
	/// <summary>
	/// Copies the slider value to Static.koef and saves it under "koef", which Start restores.
	/// </summary>
	public void ChangeAcel()
	{
		Static.koef = slider.value;
		PlayerPrefs.SetFloat ("koef", Static.koef);
		PlayerPrefs.Save ();		
	}

	/// <summary>
	/// Same pattern as ChangeAcel for the velocity slider and the "velocity" key.
	/// </summary>
	public void ChangeVelocity()
	{
		Static.velocity = velocitySlider.value;
		PlayerPrefs.SetFloat ("velocity", Static.velocity);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Switches to the overlay and fills one text per stage with each level's saved Score and
	/// Tasks. It relies on Static.Maxlevel, set in Start, and on leaderBoardText holding at least
	/// MaxStageCount + 1 entries.
	/// </summary>
	public void GoToLeaderBoard()
	{
		HideUnH (true);
		for (int i=0; i <= Static.MaxStageCount; i++) {
			leaderBoardText [i].enabled = true;
			leaderBoardText [i].text = Static.stageName[i] + ":\n\n";
			for (int j = 1; j <= Static.Maxlevel[i]; j++) {
				leaderBoardText [i].text += (" level " + j +": "+ PlayerPrefs.GetInt("Score" + Static.stage[i] + j) + "\n tasks: " +PlayerPrefs.GetInt("Tasks" + Static.stage [i] +j)+"\n");
			}
		}
	}
	public void GoToAbout()
	{
			// Switches to the overlay and shows the product name and version with the rotation
			// note.
			HideUnH (true);
			AboutText.enabled = true;
			AboutText.text = null;
			AboutText.text = Application.productName + " v" + Application.version + "\ncontact@gamestudio.example\n\nIf you want to change the screen rotation, you need to restart the game with the device in the position in which you want to play";
	}

	/// <summary>
	/// h = true shows the link buttons and hides the main view; false does the reverse. The sliders
	/// always hide with the main view, but the sensitivity slider reappears only when the
	/// accelerometer is on. Each arrow changes only if a stage exists on that side. Only the
	/// current stage's buttons are toggled, because the others are off screen.
	/// </summary>
	void HideUnH(bool h)
	{
			RollUp.image.enabled = h;
			WH.image.enabled = h;
			IR.image.enabled = h;
			Away.image.enabled = h;
			h = !h;
			StageName.enabled = h;
			LeaderBoard.image.enabled = h;
			About.image.enabled = h;
			Vibro.image.enabled = h;
			Sound.image.enabled = h;
			Acel.image.enabled = h;
			if ((h &&Static.isAcel) ||!h) {
				slider.gameObject.SetActive(h);
				acelSensitText.enabled = h; 	
			}
			if(Static.stageInd<Static.MaxStageCount)
				right.image.enabled = h;
			if (Static.stageInd > 0) {
				left.image.enabled = h;
			}

			velocityText.enabled = h;
			velocitySlider.gameObject.SetActive(h);

			for (int i = 0; i < playButtons[Static.stageInd].Length; i++) {
				playButtons[Static.stageInd][i].gameObject.SetActive(h);
			}	
			// Returning to the main view clears the overlay texts.
			if (!h) {
				for (int i=0; i <= Static.MaxStageCount; i++) {
					leaderBoardText [i].text = null;
				}
				AboutText.text = null;
			}
	}

	/// <summary>
	/// Opens an external web page in the system browser.
	/// </summary>
	public void GoVK()
	{
		Application.OpenURL("http://vk.com/gamestudio_page");
	}
	/// <summary>
	/// These four methods each open a store page.
	/// </summary>
	public void GoToRollUp()
	{	Application.OpenURL("https://play.google.com/store/apps/details?id=com.vk.gamestudio");}
	public void GoToWH()
	{	Application.OpenURL("https://play.google.com/store/apps/details?id=com.wh.gamestudio");}
	public void GoToIR()
	{	Application.OpenURL("https://play.google.com/store/apps/details?id=com.ir.gamestudio");}
	public void GoToAway()
	{	Application.OpenURL("https://play.google.com/store/apps/details?id=com.away.gamestudio");}
	#endregion buntons methods

	/// <summary>
	/// Index of the leaderboard column being scrolled, picked from the quarter of screen width
	/// where the touch began.
	/// </summary>
	int ind;
	/// <summary>
	/// Keeps autorotation to whichever landscape side the app started in, which is why the about
	/// text says a restart is needed to change orientation.
	/// </summary>
	void Awake () {
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
						Screen.autorotateToLandscapeRight = false;
						Screen.orientation = ScreenOrientation.LandscapeLeft;
				} else {
						Screen.autorotateToLandscapeLeft = false;
						Screen.orientation = ScreenOrientation.LandscapeRight;
				}

				for (int i=0; i<=Static.MaxStageCount; i++) {
						if (!PlayerPrefs.HasKey ("openLevel" + Static.stage [i])) {
								PlayerPrefs.SetInt ("openLevel" + Static.stage [i], 2);
						}
				}//for (int i=0; i<=Static.MaxStageCount; i++)
				// A first run defaults to mode 2, so Start enters music-and-SFX mode.
				if (!PlayerPrefs.HasKey ("Sound")) {
						PlayerPrefs.SetInt ("Sound", 2);
				}
				PlayerPrefs.Save ();
	}//awaek

	void Start () {
		// Resets the time scale, stage and Revers flag each time the menu scene starts.
		Time.timeScale = 1f;

		Static.toShowPause = true;
		Static.stageInd = 0;
				Static.isRevers = false;
		// The accelerometer counts as on unless "Acel" is stored as 0.
		if (PlayerPrefs.HasKey ("Acel") && PlayerPrefs.GetInt ("Acel") == 0) {
			Acel.image.sprite = AcelOff;
			Static.isAcel = false;
			slider.gameObject.SetActive(false);
			acelSensitText.enabled = false;
		} else {
			Acel.image.sprite = AcelOn;
			acelSensitText.enabled = true;
			Static.isAcel = true;
		}
		// Awake guarantees the key exists; a value outside 0 to 2 leaves the sound flags as they
		// were.
		int soundMode = PlayerPrefs.GetInt ("Sound");
			
			if (soundMode==2) {
				SetMusicAndSFX();
			} else if(soundMode==1){
				SetSFXonly();
			} else if (soundMode==0){ 
				SetSoundOff();
			}

		//////Vibro
		if (PlayerPrefs.HasKey ("Vibro") && PlayerPrefs.GetInt ("Vibro") == 0) {
			Vibro.image.sprite = VibroOff;
			Static.isVibro = false;
		} else {
			Vibro.image.sprite = VibroOn;
			Static.isVibro = true;
		}

	//accel sensitive
		if (PlayerPrefs.HasKey ("koef")) {
			Static.koef = PlayerPrefs.GetFloat ("koef");
			slider.value = Static.koef;
	
		} else {
			Static.koef = 3.5f;
			slider.value = Static.koef;
	
		}
////velocity
		if (PlayerPrefs.HasKey ("velocity")) {
			Static.velocity = PlayerPrefs.GetFloat ("velocity");
			velocitySlider.value = Static.velocity;
		} else {
			Static.velocity = 1f;
			velocitySlider.value = Static.velocity;
		}

		PlayerPrefs.Save ();
		if(Static.isSound){
			GameObject audio;
			// If an object named AllAudio2 exists, it replaces AllAudio and takes its name, so
			// later lookups by "AllAudio" find it. Otherwise the existing AllAudio is kept across
			// loads and starts a song in music mode.
			if ((audio = GameObject.Find ("AllAudio2"))) {
				Destroy (GameObject.Find ("AllAudio"));
				audio.name = "AllAudio";
				DontDestroyOnLoad (audio);
			}else{
				GameObject audi = GameObject.Find("AllAudio");
				DontDestroyOnLoad(audi);
				if(Static.isMusicAndSFX){ 
					audi.GetComponent<Audio>().ChangeSong();
					}
			}
		}//start Sound pick

		//position buttons
		float i1 = 8f;
		// About sits bottom-left and LeaderBoard bottom-right, each inset by a screen height over
		// 8. The settings row and the link row share the y of height * 8 / 9, and HideUnH shows
		// only one row at a time.
		About.GetComponent<RectTransform>().position = new Vector3(Screen.height/i1, Screen.height/i1, 0f);
		LeaderBoard.GetComponent<RectTransform>().position = new Vector3(Screen.width-Screen.height/i1, Screen.height/i1, 0f);

		Vibro.GetComponent<RectTransform>().position = new Vector3(Screen.width/2-Screen.width/7, Screen.height-Screen.height/9, 0f);
		Sound.GetComponent<RectTransform>().position = new Vector3(Screen.width/2, Screen.height-Screen.height/9, 0f);
		Acel.GetComponent<RectTransform>().position = new Vector3(Screen.width/2+Screen.width/7, Screen.height-Screen.height/9, 0f);

		RollUp.GetComponent<RectTransform>().position = new Vector3(Screen.width/2-Screen.width/5.7f, Screen.height-Screen.height/9, 0f);
		WH.GetComponent<RectTransform>().position = new Vector3(Screen.width/2-Screen.width/16, Screen.height-Screen.height/9, 0f);
		IR.GetComponent<RectTransform>().position = new Vector3(Screen.width/2+Screen.width/16, Screen.height-Screen.height/9, 0f);
		Away.GetComponent<RectTransform>().position = new Vector3(Screen.width/2+Screen.width/5.7f, Screen.height-Screen.height/9, 0f);

		loadingImage.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 10);
		loadingImage.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.width / 10);

		slider.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 4.3f);
		slider.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.width / 31);
		slider.handleRect.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 31);

		velocitySlider.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 4.3f);
		velocitySlider.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.width / 31);
		velocitySlider.handleRect.GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 31);

		// For each stage, names are probed from 1 upward until one is missing, and i-- turns that
		// into the count; e.g. buttons 1 to 12 stop the probe at 13, giving 12. The leaderboard
		// text height scales with the count: 12 levels give 12 * width / 12, one screen width.
		playButtons = new Button[Static.MaxStageCount + 1][];
		for (int j = 0; j <= Static.MaxStageCount; j++){
			int i = 1;
			while(true){
				if(GameObject.Find("playLevel"+Static.stage[j]+i)==null){
					i--;
					// When the stage has no Score for level 1, missing Score keys are seeded with
					// 0, for p from 1 to i - 1.
					if (!PlayerPrefs.HasKey("Score"+Static.stage[j]+"1")) {
						for (int p = 1; p < i; p++) {
							if(!PlayerPrefs.HasKey("Score"+Static.stage[j]+p)){
								PlayerPrefs.SetInt("Score"+Static.stage[j]+p, 0);
							}
						}
					}

					leaderBoardText[j].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width/5.2f);
					leaderBoardText[j].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, i*Screen.width/12);
					leaderBoardText[j].GetComponent<RectTransform>().anchoredPosition = (new Vector3(-Screen.width/40, 0f));
					playButtons[j] = new Button[i];
					Static.Maxlevel[j] = i;
					break; }else{
						i++;
				}//else
			}//while buttons
		}
	
		// Lays buttons out four per row: s is the column (0 to 3) and k the row starting at 1. The
		// fifth button has s reset to 0 and k = 2, so it starts the second row. x adds
		// Screen.width * j to place each stage on its own screen.
		for (int j = 0; j < playButtons.Length; j++) {
			int k = 1;
			int s =0;
			for(int i = 0; i<playButtons[j].Length; i++){
				
				playButtons[j][i] = GameObject.Find("playLevel"+Static.stage[j]+(i+1)).GetComponent<Button>();

				playButtons[j][i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width/6.6f);
				playButtons[j][i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height/7.5f);

				playButtons[j][i].GetComponent<RectTransform>().position = new Vector3(Screen.width*s/5.5f+Screen.width/4.5f + Screen.width*j, Screen.height-Screen.height/3.5f-Screen.height*k/6, 0f);
				playButtons[j][i].GetComponentInChildren<Text>().text = "level"+(i+1);
				// Levels beyond the stage's saved openLevel are tinted grey (170, 170, 170).
				if(PlayerPrefs.GetInt ("openLevel"+Static.stage[j]) < (i+1)){
					byte col = 170;
					playButtons[j][i].image.color = new Color32(col, col, col, 255);
				}
				if((i+1)%4 == 0){ k++;}
				if(++s == 4){
					s=0;
				}
			}
		}
		
	}//start

	/// <summary>
	/// Moves column ind by touchDelta only while its anchored y is within 0 to rect height - width
	/// / 4 in the direction of travel; otherwise it ends any inertial scroll.
	/// </summary>
	void LeadScroll(float touchDelta)
	{
		if ((touchDelta > 0 && leaderBoardText [ind].GetComponent<RectTransform>().anchoredPosition.y < leaderBoardText [ind].GetComponent<RectTransform>().rect.height - Screen.width / 4) || (touchDelta < 0 && leaderBoardText [ind].GetComponent<RectTransform>().anchoredPosition.y > 0)) {
			isScroledLead = true;
			leaderBoardText [ind].transform.position += new Vector3 (0f, touchDelta);
		} else {
			leadEndScroll = false; 
		}
	}

	void Update() {
		if (isLoading) {
			loadingImage.Rotate(Vector3.back, 100f * Time.deltaTime);
		}
		if (Input.touchCount == 1) { //Scroll buttons
			Touch touch = Input.GetTouch(0);
			// The finger's vertical movement is amplified five times.
			float touchDelta = touch.deltaPosition.y * 5f;
			// The first leaderboard text being enabled marks the leaderboard overlay as showing.
			if (leaderBoardText [0].enabled) {

				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					if (Input.GetTouch(0).position.x < Screen.width / 4)
						ind = 0;
					else if (Input.GetTouch(0).position.x > Screen.width / 4 && Input.GetTouch(0).position.x < Screen.width / 2) {
						ind = 1;
					} else if (Input.GetTouch(0).position.x > Screen.width / 2 && Input.GetTouch(0).position.x < 3 * Screen.width / 4) { 
						ind = 2;
					} else
						ind = 3;
				} else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) {
					// On release the last delta times 7 becomes the inertia; e.g. a delta of 4
					// gives 28, then shrinks by 1.1 each frame until it is no more than 0.05.
					if (Mathf.Abs (touchDelta) > 0f) {
						leadScrollingEnd = touchDelta * 7;
						leadEndScroll = true;
					} else
						leadEndScroll = false;
				}
				
				LeadScroll (touchDelta);
				
				
			} else { 
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					// Play buttons scroll only for touches that start between height / 4.9 and
					// height - height / 4.8.
					if (Input.GetTouch(0).position.y >= Screen.height / 4.9f && Input.GetTouch (0).position.y <= Screen.height - Screen.height / 4.8f) {
						canScrollPlayB = true;
					} else {
						canScrollPlayB = false;
					}
				}

				// && binds tighter than ||. Scrolling down is allowed while the first button is at
				// or above its top resting y, and scrolling up while the last button is at or
				// below height / 3.
				if (touchDelta < 0 && playButtons [Static.stageInd] [0].GetComponent<RectTransform> ().position.y >= Screen.height - Screen.height / 3.5f - Screen.height / 6 || touchDelta > 0 && playButtons [Static.stageInd] [playButtons [Static.stageInd].Length - 1].GetComponent<RectTransform> ().position.y <= Screen.height / 3) {
					
					// Stages with no more than two rows of four buttons never scroll.
					if (playButtons [Static.stageInd].Length > 8 && canScrollPlayB) {//scroll buttons
										for (int i = 0; i<playButtons[Static.stageInd].Length; i++) {
											playButtons [Static.stageInd] [i].transform.position += new Vector3 (0f, touchDelta);
										}
					isScroled = true;
				}}	
			}//scroll buttons
		} else if (leaderBoardText [0].enabled) {
			if (leadEndScroll && Mathf.Abs (leadScrollingEnd )> 0.05f) {
				leadScrollingEnd /= 1.1f;
				LeadScroll (leadScrollingEnd);
			}
			// After a drag ends, clamps the column's anchored y back into 0 to rect height - width
			// / 4.
			if (isScroledLead) {
				if (leaderBoardText [ind].GetComponent<RectTransform>().anchoredPosition.y > leaderBoardText [ind].GetComponent<RectTransform>().rect.height - Screen.width / 4)
					leaderBoardText [ind].GetComponent<RectTransform> ().anchoredPosition = new Vector2(leaderBoardText [ind].GetComponent<RectTransform>().anchoredPosition.x,
					    	leaderBoardText [ind].GetComponent<RectTransform>().rect.height - Screen.width / 4);
				else if (leaderBoardText [ind].GetComponent<RectTransform>().anchoredPosition.y < 0f) {
					leaderBoardText [ind].GetComponent<RectTransform> ().anchoredPosition = new Vector2(leaderBoardText [ind].GetComponent<RectTransform>().anchoredPosition.x, 0f);
				}

				isScroledLead = false;
			}//leadEndScroll
		} else if (isScroled) {
			// After a drag ends, lifts all buttons by the gap if the first one fell below its top
			// resting y. Otherwise, if the last one rose above height / 3, lowers them all by the
			// excess.
			if (playButtons [Static.stageInd] [0].GetComponent<RectTransform> ().position.y < Screen.height - Screen.height / 3.5f - Screen.height / 6) {
				float h = Screen.height - Screen.height / 3.5f - Screen.height / 6 - playButtons [Static.stageInd] [0].GetComponent<RectTransform> ().position.y;
				for (int i = 0; i < playButtons [Static.stageInd].Length; i++) {
					playButtons [Static.stageInd] [i].transform.position += new Vector3 (0f, h);
				}//for playButtons
			}//if < height
			else if (playButtons [Static.stageInd] [playButtons [Static.stageInd].Length - 1].GetComponent<RectTransform> ().position.y > Screen.height / 3) {
				float i =  playButtons [Static.stageInd] [playButtons [Static.stageInd].Length - 1].GetComponent<RectTransform> ().position.y - Screen.height / 3;
				for (int j = 0; j < playButtons [Static.stageInd].Length; j++) {
					playButtons [Static.stageInd] [j].transform.position -= new Vector3 (0f, i);
				}//for playButtons
			}//else if doen;
			isScroled = false;
		}
		// RollUp is visible only in the overlay, so Escape closes the overlay and returns to the
		// main view.
		if (Input.GetKeyDown (KeyCode.Escape) && RollUp.image.enabled) {
			for (int i=0; i<leaderBoardText.Length; i++) {
				leaderBoardText[i].enabled = false;
			}
			AboutText.enabled = false;
			HideUnH (false);
		}
	}//update

	/// <summary>
	/// Drops the references to the inspector-assigned UI objects.
	/// </summary>
	~NewMenu()
	{
		LeaderBoard = null;
		playButtons = null;
		Acel = null;
		Vibro = null;
		RollUp = null;
		Sound = null;
		WH = null;
		IR = null;
		Away = null;
		About = null;
		slider = null;
		AcelOn = null;
		AcelOff = null;
		VibroOn = null;
		VibroOff = null;
		SoundOn = null;
		SoundOff = null;
		leaderBoardText = null;
		StageName = null;
		AboutText = null;
		loadingImage = null;
		darkBackGround = null;
	}
}
