/*
 * Drives a physics motorbike and its rider. Each frame, Update reads three kinds of input:
 * touch-button flags, keyboard or joystick keys, and device tilt. It turns them into motor torque,
 * brake torque, drag, air-control pushes and flip torque on the rigidbody, and blends the rider's
 * lean animation from the bike's pitch. Flips are counted by summing local angular velocity into
 * `total`. The landing after a flip is graded by the delay between back-wheel and front-wheel
 * contact, which feeds score, the on-fire state and achievement progress. A crash swaps bike and
 * rider for ragdolls that setUpMax pre-builds off-course in menu mode, and a coroutine later
 * rebuilds them and returns to a checkpoint.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
	public UIProgressBar acProgressBar;
	public bool trickPlaying;
	public bool releaseDuckToJump = true;
	public GameObject trickBtn;
	/// <summary>
	/// These press flags are written only by the button callbacks below. Update polls them every
	/// frame, so a held button keeps acting until its release callback clears the flag.
	/// </summary>
	private bool GasState = false;
	private bool BrakeState = false;
	public bool DuckState = false;
	private bool FFState = false;
	private bool FBState = false;

	private bool TrickState = false;

	/// <summary>
	/// While true, Update pulls the rigidbody centre of mass back toward defaultCenterOfMass.
	/// flip() clears it during a wheelie so the shifted centre of mass stays in place.
	/// </summary>
	private bool BalanceTheBike = true;
	public float defaultCenterOfMass = (float) -0.7;
	/// <summary>
	/// Working vertical centre of mass. Flip and balance calls set it to 1 while airborne, and it
	/// eases 10% per frame back toward defaultCenterOfMass when no flip input is present.
	/// </summary>
	public float CenterOfMass = (float) -1.5;
	public float comZ = (float) -0.03;
	/// <summary>
	/// With throttle applied on the ground, drag becomes clamp01(speed / dragDivider). For example,
	/// 30 units/s with a divider of 100 gives drag 0.3.
	/// </summary>
	public int dragDivider = 100;
	public float EngineTorque = (float) 40.0;
	public float MaxEngineRPM = (float) 30.0;
	public float rpm = (float) 0.1;
	public float maxRpm = (float) 50.0;
	/// <summary>
	/// Becomes the Y component of Physics.gravity in Start.
	/// </summary>
	public int gravity = -20;
	public enum ControlsA {iPhone, GUIcontrol, Keyboard, Android};
	private AndroidJavaObject currentConfig;
	public ControlsA controls;
	public enum ControlsB {AccelSpeed, AccelFlip, none};
	public ControlsB accel;
	/// <summary>
	/// When set to 0, gas() and brake() return at once.
	/// </summary>
	public int controlsStatus = 1;
	public Transform com;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackWheel;
	public Animation biker;
	public GameObject bikerGO;
	/// <summary>
	/// Seconds a wheelie may last while airborne before doingWheelie is cleared and the window
	/// refills to 0.2.
	/// </summary>
	private float wheelieTimeWindow = (float) 0.2;
	public bool Reposition =  false;
	public float EngineRPM;
	/// <summary>
	/// Throttle direction: 1 for gas, -1 for brake, 0 for none. It multiplies EngineTorque on both
	/// wheels and selects the skid branches in Update.
	/// </summary>
	private int mouseDown;
	private bool bothButtonsPressed;
	private bool speededUp;
	private bool speededDown;
	private bool RagDollSpawned;
	private GameObject ragdoll;
	private GameObject ragdollbike;
	/// <summary>
	/// Jump state: j() sets it to 1, the first airborne frame afterwards makes it 2, and the next
	/// grounded frame returns it to 0. The 40 units/s speed cap is skipped while it is non-zero.
	/// </summary>
	public int hasJumped;
	public bool airborne;
	private int jumpCount;
	public GameObject gasbtn;
	public scoreCount ScoreCount;
	private float airTimeStart;
	private float airTime;
	private float highestAirTime;
	private int flipsForward;
	private int flipsBackward;
	/// <summary>
	/// Radians turned about the bike's local x axis since the last landing or counted flip.
	/// Reaching +5 or -5 counts a flip and restarts it at the opposite sign's 1, so the next flip
	/// in the same direction needs another 6 radians.
	/// </summary>
	public float total;
	private bool doingWheelie;
	/// <summary>
	/// Set to 1 while the matching flip input is active that frame, and cleared when no flip input
	/// is present. While both are 0 in the air, the bike is eased level.
	/// </summary>
	public int flipBack;
	public int flipForw;
	/// <summary>
	/// Set by gas()/brake() and cleared when neither is pressed. While false, Update zeroes
	/// mouseDown and eases ground drag toward 6.
	/// </summary>
	public  bool throttleBtnActive;
	public GameObject SlipPrefab;
	private WheelHit CorrespondingGroundHit;
	public int fadeSkidSound;
	private float slipVolume;
	private AudioSource skidSource;
	public AudioClip skid;
	private AudioSource crashSource;
	public AudioClip crash;
	private AudioSource bumpSource;
	public AudioClip bump;
	private AudioSource TrickSource;
	public AudioClip TrickSound;
	private AudioSource WooHoo;
	public AudioClip wooHooClip;
	/// <summary>
	/// Limits the air shout to one per airborne stretch. Reset on landing.
	/// </summary>
	private int maxVoice = 0;
	public GameObject neck;
	private GameObject hips;
	private AnimationState rotAnimation;
	public UILabel acText;
	public UILabel fsText;
	public UILabel smText;
	private float AC;
	private float FS;
	private float SM;
	public Projector shadowProjector;
	public levelLoad levelKeeper;
	/// <summary>
	/// Added to acProgressBar.value every frame while trickPlaying. The trick completes once the
	/// bar reaches 1.
	/// </summary>
	private float trickProgressValue;
	public GameObject gui;
	public string course;
	
	private float animRotation;
	private float toAnimRotation;
	private int bikeDirection;
	
	//tutorial stuff
	
	public GameObject tutPanel;
	public playNextTut tutScript;
	
	// perfect landings
	private float perfectLandingBackWheelHit = 0;
	private float perfectlandingFrontWheelHit = 0;
	public int perfectLandingActive = 0;
	/// <summary>
	/// Count of consecutive perfect landings. The second one in a row sets the player on fire.
	/// </summary>
	private int perfectLandingsInaRaw = 0;
	public UILabel landingText;
	public ParticleEmitter starsGood;
	public ParticleEmitter starsPerfetc;
	public ParticleEmitter wheelsFire;
	
	public GameObject onFireGO;
	/// <summary>
	/// Counts down every frame. Once it drops below zero while on fire, the fire ends and the fire
	/// bonus is scored.
	/// </summary>
	private float onFireTimeWindow = 6;
	private float maxFireTime = 6;
	
	public int jumpDuck = 0;
	private int clickJCount;
	/// <summary>
	/// Seconds of low-speed air push remaining after choosing an air direction. It counts down only
	/// while airControling is non-zero and refills from airControlMaxWindow when the throttle is
	/// released.
	/// </summary>
	public float airControlWindow = 0.005f;
	public float airControlMaxWindow = 0.005f;
	/// <summary>
	/// Direction of the last low-speed air push: 1 for gas, -1 for brake, 0 for none. Reset on
	/// landing.
	/// </summary>
	public int airControling = 0;
	private bool ducked = false;
	public int trickPlayed = 0;
	
	public GameObject wheelieCounterGraphic;
	public PackedSprite wheelieCounterAnimation;
	/// <summary>
	/// wheelieCount is the level shown on the counter graphic, ranging 0 to 32. wheelieCounter
	/// counts frames, rising during a wheelie and falling afterwards.
	/// </summary>
	public int wheelieCount = 0;
	private int wheelieCounter = 0;

	/// <summary>
	/// The callbacks ignore their argument: a press sets the flag and a release clears it.
	/// </summary>
	public void OnGasPress(bool isPressed) { GasState = true; }
	public void OnGasRelease(bool isPressed) { GasState = false; }
	public void OnBrakePress(bool isPressed) { BrakeState = true; }
	public void OnBrakeRelease(bool isPressed) { BrakeState = false; }
	
	public void OnFFlipPress(bool isPressed) { FFState = true; }
	public void OnFFlipRelease(bool isPressed) { FFState = false; }
	
	public void OnBFlipPress(bool isPressed) { FBState = true; }
	public void OnBFlipRelease(bool isPressed) { FBState = false; }
	public void DuckPress(bool isPressed) { DuckState = true;}
	public void DuckRelease(bool isPressed) { DuckState = false;}
	public void TrickPress(bool isPressed) { TrickState = true;}
	public void TrickRelease(bool isPressed) { TrickState = false;}

	/// <summary>
	/// Makes a child object named after the clip under the "Audio" child, at zero local offset. It
	/// holds a non-looping AudioSource at volume 0, so callers must set the volume themselves. With
	/// play true the source starts silent; the skid source is started this way and later made
	/// audible through slipVolume.
	/// </summary>
	AudioSource CreateAudioSource(AudioClip clip, bool play) {
		GameObject go = new GameObject(clip.name);
		go.transform.parent = transform.FindChild("Audio");
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.AddComponent(typeof(AudioSource));
		go.audio.clip = clip;
		go.audio.loop = false;
		go.audio.playOnAwake = false;
		go.audio.volume = 0.0f;
		if (play) {
			go.audio.Play();
		}
		
		return go.audio;
	}

	/// <summary>
	/// On certain device models this stores flag 1 in PlayerPrefs and starts polling the Android
	/// configuration; on all others it stores 0.
	/// </summary>
	void Awake() {
		if (SystemInfo.deviceModel.Contains("Sony Ericsson") && (SystemInfo.deviceModel.Contains("R800") || SystemInfo.deviceModel.Contains("Z1i"))) {
			PlayerPrefs.SetInt("SonyEricssonDevice", 1);
			InitAndroidConfigLink();
			StartCoroutine(CheckForPhoneSlidedStatus());
		} else {
			PlayerPrefs.SetInt("SonyEricssonDevice", 0);
		}
	}

	/// <summary>
	/// Fetches the current Android Configuration through the Unity player activity and keeps it in
	/// currentConfig for the polling coroutine.
	/// </summary>
	void InitAndroidConfigLink() {
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			currentConfig = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
		}
	}

	/// <summary>
	/// Runs for the object's lifetime, checking every 2 seconds. In Android's Configuration,
	/// navigationHidden 1 means navigation is exposed, which switches to keyboard controls and
	/// hides the touch GUI. Values 2 (hidden) and 0 (undefined) restore the touch GUI.
	/// </summary>
	IEnumerator CheckForPhoneSlidedStatus() {
		while(true) {
			int nav = currentConfig.Get<int>("navigationHidden");
			print("NAV:" + nav);
			if(nav == 2 || nav == 0) {
				gui.SetActive(true);
				controls = ControlsA.iPhone;
			} else if(nav == 1) {
				gui.SetActive(false);
				controls = ControlsA.Keyboard;
			}
			yield return new WaitForSeconds(2);
		}
	}
	
	void Start () {
		// GameData must be initialised and loaded before setUpMax reads items, tricks and stats.
		GameData.init ();
		GameData.loadState ();
		GameData.initTutorialFlags ();
		
		Application.targetFrameRate = 60;
		Physics.gravity = new Vector3(0, gravity, 0);
		// Restores normal time, because the pause methods leave timeScale near zero.
		Time.timeScale = 1.0f;
		
		hips = bikerGO.transform.Find("group1/pasted__group/pasted__pasted__Character1_Reference/Max_Hips").gameObject;
		
		if(SystemInfo.deviceModel.IndexOf("R800i") > 0 || SystemInfo.deviceModel.IndexOf("Experia") > 0) {
			controls = ControlsA.Keyboard;
		}

		// The skid source starts silent; skid events raise its volume through slipVolume.
		skidSource = CreateAudioSource(skid, true);
		
		crashSource = CreateAudioSource(crash, false);
		crashSource.pitch = (float) 1.25;
		crashSource.volume = (float) 0.6;
		
		bumpSource = CreateAudioSource(bump, false);
		bumpSource.volume = (float)0.7;
		
		TrickSource = CreateAudioSource(TrickSound, false);
		TrickSource.volume =  (float)1.0;
		
		// WooHoo exists only outside editor mode, and the air-time code checks the same mode
		// before using it.
		if(GameData.Mode != GameData.GameStatus.Editor) {
			WooHoo = CreateAudioSource(wooHooClip, false);
			WooHoo.volume = (float)0.2;
		}
		
		setUpMax();

	}
	
	public void setLevelId(string levelId) {
	}
	
	/// <summary>
	/// Dresses the rider with the equipped helmet, uniform texture and bike texture from
	/// GameData.items, configures the trick button and loads the stat values.
	/// </summary>
	void setUpMax () {
		if(GameData.activeBikerTrick > 0)
			trickProgressValue = GameData.bikerTricks[GameData.activeBikerTrick].progressValue;
		// Replaces the placeholder helmet with an instance at the same pose, and gives it the old
		// name so later lookups for "ActiveHelmet" still find it.
		GameObject rh = neck.transform.FindChild("ActiveHelmet").gameObject;
		GameObject h = (GameObject)Instantiate(Resources.Load("items/" + GameData.items[GameData.helmet].item, typeof(GameObject)), rh.transform.position, rh.transform.rotation);
		
		Destroy(rh);
		h.transform.parent = neck.transform;
		h.name = "ActiveHelmet";
		hips.renderer.material.mainTexture = (Texture2D)Resources.Load("items/" + GameData.items[GameData.uniform].item, typeof(Texture2D));
		renderer.material.mainTexture = (Texture2D)Resources.Load("items/" + GameData.items[GameData.bike].item, typeof(Texture2D));
		
		// Labels the button with the active trick. If there is none, it falls back to
		// lastActivetrick and consumes it. If neither exists, the button is hidden.
		if(GameData.bikerTricks[GameData.activeBikerTrick] != null) {
			trickBtn.transform.FindChild("TrickText").GetComponent<UILabel>().text = "[ffff00]" + GameData.bikerTricks[GameData.activeBikerTrick].trickName;
		} else if(GameData.lastActivetrick != 0) {
			GameData.activeBikerTrick = GameData.lastActivetrick;
			trickBtn.transform.FindChild("TrickText").GetComponent<UILabel>().text = "[ffff00]" + GameData.bikerTricks[GameData.activeBikerTrick].trickName;
			GameData.lastActivetrick = 0;
		} else if(GameData.bikerTricks[GameData.activeBikerTrick] == null && GameData.lastActivetrick == 0) {
			NGUITools.SetActive(trickBtn, false);
		}
		
		SM = GameData.fullsm;
		FS = GameData.fullfs;
		AC = GameData.fullac;

		// SM and FS are one above the stored values; for example, fullsm 0.5 yields a multiplier
		// of 1.5. All three values are written back to GameData.
		SM += 1;
		FS += 1;

		GameData.ac = AC;
		GameData.fs = FS;
		GameData.sm = SM;
		
		// In menu mode, values are capped per course: beach 1.3 (SM) and 1.2 (AC), docks 1.6 and
		// 2.4, and 3 elsewhere. For example, SM 2 on beach becomes 1.3, the label shows "x2
		// cap:1.3", and levelCaped is set.
		if(GameData.Mode == GameData.GameStatus.Menu) {
			acText.text = "-" + AC + "s";
			smText.text = "x" + SM;
			float capSM = 0;
			float capAC = 0;
			
			switch(course) {
			case "beach" :
				capSM = (float) 1.3;
				capAC = (float) 1.2;
				break;
				
			case "docks" :
				capSM = (float) 1.6;
				capAC = (float) 2.4;
				break;
				
			default:
				capSM = 3;
				capAC = 3;
				break;
			}

			if(GameData.sm > capSM) {
				smText.text = smText.text + " cap:" + capSM;
				GameData.sm = SM = capSM;
				levelKeeper.levelCaped = 1;
			}
			
			if(GameData.ac > capAC) {
				acText.text = acText.text + " cap:" + capAC + "s";
				GameData.ac = AC = capAC;
				levelKeeper.levelCaped = 1;
			}
			// Ragdolls are built only in menu mode.
			setUpRagDolls();
		}
		// Saving happens after any caps are applied, so the capped values are what gets stored.
		GameData.saveState(this);
	}
	
	/// <summary>
	/// Instantiates rider and bike ragdolls far off-course at x = -500, kinematic so they hang
	/// still until a crash, and gives them the player's helmet and textures. It also runs after
	/// every crash to replace the used pair.
	/// </summary>
	void setUpRagDolls () {
		ragdoll = (GameObject)Instantiate(Resources.Load("ragdoll"));
		ragdoll.transform.position = new Vector3(-500, 15, 0);
		ragdoll.rigidbody.isKinematic = true;
		
		ragdollbike = (GameObject)Instantiate(Resources.Load("ragdollBike"));
		ragdollbike.transform.position = new Vector3(-500, 10, 0);
		ragdollbike.rigidbody.isKinematic = true;

		GameObject rh = ragdoll.transform.FindChild("Max_Spine/max_Spine1/max_Neck/ActiveHelmet").gameObject;
		GameObject h = (GameObject)Instantiate(Resources.Load("items/" + GameData.items[GameData.helmet].item, typeof(GameObject)), rh.transform.position, rh.transform.rotation);
		h.transform.localScale = new Vector3(1,1,1);
		h.transform.parent = rh.transform.parent;
		Destroy(rh);
		h.name = "RagdollHead";
		ragdoll.renderer.material.mainTexture = (Texture2D)Resources.Load("items/" + GameData.items[GameData.uniform].item, typeof(Texture2D));
		ragdollbike.renderer.material.mainTexture = (Texture2D)Resources.Load("items/" + GameData.items[GameData.bike].item, typeof(Texture2D));
	}
	
	/// <summary>
	/// Each id picks a text index, tutorial flags and tutScript call. All of them slide the panel
	/// to the same local y over 1.5 s while ignoring timescale, so the slide also runs while
	/// paused. Ids 1, 4 and 5 pause the game once the slide finishes.
	/// </summary>
	void showTut(int id) {
		
		UILabel lab = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
		
		if(id == 1) {
			GameData.tutorialFlags[6] = 1;
			string text = LanguageModule.returnText(10);
			lab.text = text;
			iTween.MoveTo(tutPanel, iTween.Hash("y" , -86.93f, "islocal" , true, "easetype" , "EaseOutBack", "time", 1.5f, "ignoretimescale", true, "oncomplete", "pauseGameAfterTransition"));
			tutScript.hideBigCollider();
		}
		
		if(id == 2) {
			GameData.tutorialFlags[7] = 1;
			string text = LanguageModule.returnText(11);
			lab.text = text;
			iTween.MoveTo(tutPanel, iTween.Hash("y" , -86.93f, "islocal" , true, "easetype" , "EaseOutBack", "time", 1.5f, "ignoretimescale", true));
			tutScript.endTutorial(2);
		}
		
		if(id == 3) {
			string text = LanguageModule.returnText(12);
			lab.text = text;
			iTween.MoveTo(tutPanel, iTween.Hash("y" , -86.93f, "islocal" , true, "easetype" , "EaseOutBack", "time", 1.5f, "ignoretimescale", true));
			tutScript.endTutorial();
		}
		
		if(id == 4) {
			GameData.tutorialFlags[6] = 1;
			GameData.tutorialFlags[8] = 0;
			string text = LanguageModule.returnText(13);
			lab.text = text;
			iTween.MoveTo(tutPanel, iTween.Hash("y" , -86.93f, "islocal" , true, "easetype" , "EaseOutBack", "time", 1.5f, "ignoretimescale", true, "oncomplete", "pauseGameAfterTransition"));
		}
		
		if(id == 5) {
			GameData.tutorialFlags[11] = 1;
			string text = LanguageModule.returnText(25);
			lab.text = text;
			iTween.MoveTo(tutPanel, iTween.Hash("y" , -86.93f, "islocal" , true, "easetype" , "EaseOutBack", "time", 1.5f, "ignoretimescale", true, "oncomplete", "pauseGameAfterTransition"));
		}
		if(id == 6) {
			string text = LanguageModule.returnText(27);
			lab.text = text;
			iTween.MoveTo(tutPanel, iTween.Hash("y" , -86.93f, "islocal" , true, "easetype" , "EaseOutBack", "time", 1.5f, "ignoretimescale", true));
			tutScript.endTutorial();
		}

	}
	
	/// <summary>
	/// Uses a tiny non-zero timescale. j() treats anything below 0.1 as paused.
	/// </summary>
	void pauseGameAfterTransition() {
		if(GameData.Mode == GameData.GameStatus.Menu) {
			ScoreCount.StartTimer(false, true, 0);
		}
		
		Time.timeScale = 0.0000001f;
		if(GameData.tutorialFlags[11] == 1 && GameData.tutorialFlags[12] == 0) {
			tutScript.playNext(18);
		}
	}
	
	void unpauseGame() {
		if(GameData.Mode == GameData.GameStatus.Menu) {
			ScoreCount.StartTimer(false, false, 0);
		}
		Time.timeScale = 1.0f;
	}
	
	void pauseGame() {
		if(GameData.Mode == GameData.GameStatus.Menu) {
			ScoreCount.StartTimer(false, true, 0);
		}
		Time.timeScale = (float) 0.0000001;
	}
	
	/// <summary>
	/// Order matters here. Button flags, keyboard and tilt can all call gas/brake/flip in the same
	/// frame and their pushes add up. Torque is applied from mouseDown only after all of them have
	/// run.
	/// </summary>
	void Update () {

		if(GasState) { gas(); }
		if(BrakeState) { brake(); }
		
		if(FFState) { 
			flipForward();
		} else if(FBState) { 
			flipBackward();
		}
		if(!GasState && !BrakeState) { throttleBtnActive = false; }
		
		// On-fire expiry: the fire visuals stop and the bonus is scored once the window runs out.
		onFireTimeWindow -= Time.deltaTime;
		
		if(onFireTimeWindow < 0 && ScoreCount.onFire == 1) {
			ScoreCount.onFire = 0;
			wheelsFire.emit = false;
			onFireGO.SetActive(false);
			ScoreCount.addOnFireScore();
		}

		// airborne still holds last frame's value at this point; it is recomputed further down.
		if (hasJumped == 1 && airborne) {
			hasJumped = 2;
		} else if (hasJumped == 2 && !airborne) {
			hasJumped = 0;
		}

		// Keeps the com marker on the rigidbody's current centre of mass.
		com.localPosition = rigidbody.centerOfMass;

		// Holding w or joystick button 0/2 ducks, and releasing it goes through idle(), which
		// jumps. Releasing s gives an upward velocity change of 10 and clears the duck.
		if(controls == ControlsA.Keyboard) {
			if(Input.GetKey("w") || Input.GetKey("joystick button 2") || Input.GetKey("joystick button 0")) { goDuck(); }
			if(Input.GetKeyUp("s")) { rigidbody.AddForce(Vector3.up * 10, ForceMode.VelocityChange); rigidbody.drag = 0; ducked = false;}
			if(Input.GetKeyUp("w") || Input.GetKeyUp("joystick button 2") || Input.GetKeyUp("joystick button 0")) { releaseDuckToJump = true; idle(); }
		}
		
		// Converts pitch to the range -180..180; for example, 350 becomes -10.
		bikeDirection = (int)transform.rotation.eulerAngles.x;
		if (bikeDirection > 180) 
			bikeDirection -= 360;
		
		// When switching between the air and ground lean clips, the new clip takes the old clip's
		// time so the pose does not jump.
		if(airborne) { 
			if (rotAnimation != biker["RotationAir"]) {
				rotAnimation = biker["RotationAir"];
				rotAnimation.time = biker["RotationGround"].time;
			}
		} else {
			if (rotAnimation != biker["RotationGround"]) { 
				rotAnimation = biker["RotationGround"];
				rotAnimation.time = biker["RotationAir"].time;
			}
		}
		
		// Target clip time is mid-clip shifted 3.6 s per 90° of pitch. For example, with a 10 s
		// clip, 45° of pitch and 20 units/s forward on ground: 5 - 1.8 + 0.6 = 3.8. During an
		// airborne flip input the pitch term adds instead of subtracting.
		if (rotAnimation == biker["RotationGround"] || (flipBack == 0 && flipForw == 0)) {
			animRotation = rotAnimation.length / 2 - (bikeDirection / 90f) * (float)3.6 + (rigidbody.velocity.x > 0 ? rigidbody.velocity.x * (float)0.03 : 0);
		} else {
			animRotation = rotAnimation.length / 2 + (bikeDirection / 90f) * (float)3.6;
		}
		
		// Eases toward the target by 5×deltaTime each frame, about 8% at 60 fps.
		toAnimRotation = Mathf.Lerp (rotAnimation.time, animRotation, 5 * Time.deltaTime);
		
		rotAnimation.time = toAnimRotation;
		
		// The lean clip is faded in and frozen (speed 0, clamped) only when no action clip or
		// airborne trick is playing. Otherwise it is parked at its midpoint.
		if((!trickPlaying || !airborne) && !speededUp && !biker.IsPlaying("SpeedUp") && !biker.IsPlaying("wheelie") && !biker.IsPlaying("Brake") && !biker.IsPlaying("Jump") && !biker.IsPlaying("StartAnim") && !biker.IsPlaying("Duck")) {
			biker.CrossFade (rotAnimation.name);
			rotAnimation.speed = 0;
			rotAnimation.wrapMode = WrapMode.ClampForever;
		} else {
			rotAnimation.time = rotAnimation.length / 2;
		}
		
		// Time to go backwards

		
		if(BackWheel.rpm < -100 && BackWheel.isGrounded &&  !ducked) {
			biker["backwards"].speed =  1;
			biker.Play("backwards");
		}
		
		//================= perfect landing start
		
		if(BackWheel.isGrounded && (perfectLandingActive == 1) && perfectLandingBackWheelHit == 0) {
			perfectLandingBackWheelHit = Time.time;
		} 
		
		if(FrontRightWheel.isGrounded && (perfectLandingActive == 1) && perfectlandingFrontWheelHit == 0) {
			perfectlandingFrontWheelHit = Time.time;
		}
		
		if(perfectLandingBackWheelHit > 0 && perfectlandingFrontWheelHit > 0) {
			// timediff is front contact minus back contact. Between 0.02 and 0.05 counts as
			// perfect; for example, back at 10.00 and front at 10.03 gives 0.03. From -0.021 to
			// 0.020, or from 0.05 to 0.065, counts as good; for example, front first by 0.01 gives
			// -0.01. Larger gaps are awful.
			float timediff = perfectlandingFrontWheelHit - perfectLandingBackWheelHit;
			
			if(timediff > 0.02f && timediff < 0.05f) {
				starsPerfetc.Emit(100);	
				// A second perfect landing in a row sets the player on fire and restarts the 6 s
				// window. A single perfect landing while already on fire only extends the window.
				perfectLandingsInaRaw += 1;
				if(perfectLandingsInaRaw == 2) {
					ScoreCount.onFire = 1;
					wheelsFire.emit = true;
					onFireGO.SetActive(true);
					onFireTimeWindow = maxFireTime;
					perfectLandingsInaRaw = 0;
				} else if(perfectLandingsInaRaw == 1 && ScoreCount.onFire == 1){
					onFireTimeWindow = maxFireTime;
					perfectLandingsInaRaw = 0;
				}
				sayPerfect();
				ScoreCount.addTrick("PERFECT LANDING", 1000, "[00ff00]");
			} else if((timediff >= -0.021f && timediff <= 0.020f) | (timediff >= 0.05f && timediff < 0.065f)) {
				starsGood.Emit(100);
				perfectLandingsInaRaw = 0;
				sayGood();
				ScoreCount.addTrick("GOOD LANDING", 300, "[ffff00]");
			} else if(timediff >  0.065f || timediff < -0.021f) {
				perfectLandingsInaRaw = 0;
				sayBad();
			}
			// Disarms the check and clears both timestamps so the next flip starts fresh.
			perfectLandingActive = 0;
			perfectLandingBackWheelHit = 0;
			perfectlandingFrontWheelHit = 0;
		}
		
		//================== perfect landing end
		
		if(!airborne && RagDollSpawned) RagDollSpawned = false;
		EngineRPM = BackWheel.rpm;
		// A grounded wheel or a kinematic body counts as landed. The block inside runs only on the
		// first landed frame: it resets air counters, plays the land and bump sounds and breaks
		// the air combo.
		if(BackWheel.isGrounded || FrontRightWheel.isGrounded || rigidbody.isKinematic) {
			if(airborne) {
				airControling = 0;
				maxVoice = 0;
				AudioClip clip =  Resources.Load("FX/land", typeof(AudioClip)) as AudioClip;
				audio.volume = 0.2f;
				audio.PlayOneShot(clip);
				airTime = 0;
				jumpCount = 0;
				flipsForward = 0;
				flipsBackward = 0;
				if(ScoreCount != null)
					ScoreCount.breakAirCombo();
				bumpSource.volume = 0.3f;
				bumpSource.Play();
			}
			airborne = false;
			total = 0;
		} else {
			
			// While airborne, the air-control window drains only after a direction is chosen, and
			// drag drops to 0.1.
			if(airControling != 0) airControlWindow -= Time.deltaTime;
			if(airControlWindow < 0) airControlWindow = 0.0f;
			airborne = true;
			rigidbody.drag = 0.1f;
			BalanceTheBike = true;
			
			// An airTime of 0 marks the first airborne frame. It records the start time and primes
			// airTime to 0.1 so later frames compute elapsed time. The shout plays once per
			// flight, only after 0.2 s of air, above height 5 and faster than 25 forward.
			if(airTime > 0) {
				airTime = Time.time - airTimeStart;
				if(GameData.Mode != GameData.GameStatus.Editor) {
					if(airTime > 0.2 && !WooHoo.isPlaying) {
						if(transform.position.y > 5 && (maxVoice == 0)) {
							if(rigidbody.velocity.x > 25) {
								WooHoo.Play();
								maxVoice = 1;	
							}
						}
					}
				}
			} else {
				airTimeStart = Time.time;
				airTime = (float) 0.1;
			}
		} 

		// d or joystick 3 flips forward; a or joystick 1 flips backward. With neither held, the
		// centre of mass eases back and the flip and wheelie state is cleared.
		if(controls == ControlsA.Keyboard) {
			if(Input.GetKey("d") || Input.GetKey("joystick button 3")) {
				flipForward();
			} else if(Input.GetKey("a") || Input.GetKey("joystick button 1")) {
				flipBackward();
			} else {
				CenterOfMass = Mathf.Lerp(CenterOfMass, defaultCenterOfMass, 0.1f);
				BalanceTheBike = true;
				flipBack = 0;
				flipForw = 0;
				doingWheelie = false;

			}
			// In menu mode, holding e plays the trick and releasing e rewinds it.
			if(Input.GetKey("e") && GameData.Mode == GameData.GameStatus.Menu) {
				playTrick();
			} 
			if(Input.GetKeyUp("e") && GameData.Mode == GameData.GameStatus.Menu) {
				rewindTrick(true);
			}
			
			// Arrow keys or shifts drive throttle. With neither held and no touch throttle, the
			// throttle is cut and any speed-up pose is reversed.
			if(Input.GetKey(KeyCode.RightArrow)  || Input.GetKey(KeyCode.RightShift)) {
				gas();
			} else if(Input.GetKey(KeyCode.LeftArrow)  || Input.GetKey(KeyCode.LeftShift)) {
				brake();
			} else if(!GasState && !BrakeState) {
				throttleBtnActive = false;
				mouseDown = 0;
				if(speededUp) {
					revertSpeedUpFast();
							
				}
				speededDown = false;
			} 

		}
		
		//======== android tilt ctrl start
		
		float accelDeadZone = 0.05f;
		float accelValue = 0f;
		float accelTilt = Input.acceleration.y;
		
		if(Mathf.Abs(accelTilt) > accelDeadZone) {
			accelValue = Mathf.Sign (accelTilt);
			
			if(accelValue > 0) {
				
				if(accel == ControlsB.AccelFlip) {
					flipBackward();
				} else if(accel == ControlsB.AccelSpeed) {
					brake();
				} 
				
			} else {
				if(accel == ControlsB.AccelFlip) {
					flipForward(); 
				} else if(accel == ControlsB.AccelSpeed) {
					gas();
				}  
			}
			
		} else if(airborne) {
			if(controls == ControlsA.iPhone && accel == ControlsB.AccelFlip) {
				flipBack = 0;
				flipForw = 0;
				// The direction reduces to (150, 0, 0), so the bike eases toward facing +x at 3×
				// rate.
				Vector3 levelDirection = transform.position + new Vector3(150, 0, 0) - transform.position;
				Quaternion levelRotation = Quaternion.LookRotation(levelDirection);
				transform.rotation = Quaternion.Lerp(transform.rotation, levelRotation, Time.deltaTime * 3f);
			}
		} else if(accel == ControlsB.AccelFlip) {
			// stop all actions
			CenterOfMass = Mathf.Lerp(CenterOfMass, defaultCenterOfMass, 0.1f);
			BalanceTheBike = true;
			flipBack = 0;
			flipForw = 0;
			doingWheelie = false;
		} else if(accel == ControlsB.AccelSpeed && controls == ControlsA.iPhone) {
			throttleBtnActive = false;
			mouseDown = 0;
			if(speededUp) {
				revertSpeedUpFast();
				
			}
			speededDown = false;
			slowDownToHalt();
		}
		
		//======== android tilt ctrl end
		
		if(controls != ControlsA.Keyboard && !FFState && !FBState) {
			CenterOfMass = Mathf.Lerp(CenterOfMass, defaultCenterOfMass, 0.1f);
			BalanceTheBike = true;
			flipBack = 0;
			flipForw = 0;
			doingWheelie = false;
		}
		
		// In the air with no flip input, the bike slowly rotates toward facing +x.
		if(airborne && flipBack == 0 && flipForw == 0 ) {
			Vector3 targetPos = new Vector3(150, 0, 0);
			Quaternion targetRot = Quaternion.LookRotation(targetPos);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * 0.5f);
		}
		
		// On the ground, CenterOfMass is applied to the rigidbody unless a wheelie currently owns
		// the centre of mass.
		if(!doingWheelie) {
			if(!airborne) {
				rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, CenterOfMass, comZ);
			}
		}
		
		BackWheel.motorTorque = EngineTorque * mouseDown;
		FrontRightWheel.motorTorque = EngineTorque * mouseDown;
		
		Vector3 speed = rigidbody.velocity;
		// A squared speed of 1600 equals 40 units/s. Speed is clamped to 40 only on the ground and
		// outside a jump.
		if(speed.sqrMagnitude >= 1600.0f && hasJumped == 0 && airborne == false) {
			rigidbody.velocity = speed.normalized * 40;
		}
		
		if(mouseDown != 0 && airborne == false) {
			rigidbody.drag = Mathf.Clamp01(rigidbody.velocity.magnitude / dragDivider);
		}  
		
		rpm = BackWheel.rpm;
		
		// Braking while rolling forward on both wheels sets drag 5 and brake torque 40. Above 200
		// front-wheel rpm it also leaves a skid mark and starts the skid sound at 1.5 s with
		// slipVolume 0.7.
		if (mouseDown == -1 && BackWheel.rpm > 100 && BackWheel.isGrounded &&  FrontRightWheel.isGrounded ) {
			rigidbody.drag = 5;
			BackWheel.brakeTorque = 40;
			FrontRightWheel.brakeTorque = 40;
			
			if(FrontRightWheel.rpm > 200) {
				FrontRightWheel.GetGroundHit(out CorrespondingGroundHit);
				Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
				
				if(!skidSource.isPlaying) {
					skidSource.time = (float) 1.5;
					skidSource.pitch = 1;
					skidSource.Play();
					slipVolume = (float) 0.7;
				}
			} 
		}
		
		// Mirror case: gas while rolling backward on both wheels, with brake torque 50 and the
		// skid keyed on back-wheel rpm below -200.
		if(mouseDown == 1 && BackWheel.rpm < -100 && BackWheel.isGrounded &&  FrontRightWheel.isGrounded ) {
			rigidbody.drag = 5;
			BackWheel.brakeTorque = 50;
			FrontRightWheel.brakeTorque = 50;
			
			if(BackWheel.rpm < -200) {
				BackWheel.GetGroundHit(out CorrespondingGroundHit);
				Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
				
				if(!skidSource.isPlaying) {
					skidSource.time = (float) 1.5;
					skidSource.pitch = 1;
					skidSource.Play();
					slipVolume = (float) 0.7;
				}
			} 
		}
		
		// Brake torque is released whenever the skid sound is not playing.
		if(!skidSource.isPlaying) {
			BackWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque = 0;
		}
		
		// Angular velocity in local space times deltaTime gives the radians turned this frame,
		// which are summed into total.
		Vector3 localRotation = transform.InverseTransformDirection(rigidbody.angularVelocity);
		
		localRotation *= Time.deltaTime;
		
		total += localRotation.x ;
		
		// The shadow narrows as rotation builds; for example, total 4 gives a field of view of 8.
		shadowProjector.fieldOfView = 14 - Mathf.Abs(total * 1.5f);
		
		// A counted front flip arms the landing grade and increments the persistent counter.
		// Progress is reported at 125, 250, 375 and 500 flips as 25, 50, 75 and 100 percent.
		if(total >= 5) {
			flipsForward++;
			perfectLandingActive = 1;
			if(GameData.Mode == GameData.GameStatus.Menu) {
				ScoreCount.addTrick("FRONTFLIP", 1000, "[0cfd17]");
			}
			total = -1;
			int flips = PlayerPrefs.GetInt("frontflips");
			PlayerPrefs.SetInt("frontflips", flips +1);
			
			switch(flips+1) {
			case 125 :
				Social.ReportProgress("frontflip", 25, (bool success) => {});
				break;
			case 250 :
				Social.ReportProgress("frontflip", 50, (bool success) => {});
				break;
			case 375 :
				Social.ReportProgress("frontflip", 75, (bool success) => {});
				break;
			case 500 :
				Social.ReportProgress("frontflip", 100, (bool success) => {});
				break;
			}
			
			if(!levelKeeper.crowd.isPlaying)
				levelKeeper.crowd.Play();
			
		}
		
		// Mirror of the front flip, for backward rotation.
		if(total <= -5) {
			flipsBackward++;
			perfectLandingActive = 1;
			if(GameData.Mode == GameData.GameStatus.Menu) {
				ScoreCount.addTrick("BACKFLIP", 1000, "[e65211]");
			}
			total = 1;
			int flips = PlayerPrefs.GetInt("backflips");
			PlayerPrefs.SetInt("backflips", flips +1);
			
			switch(flips+1) {
			case 125 :
				Social.ReportProgress("backflip", 25, (bool success) => {});
				break;
			case 250 :
				Social.ReportProgress("backflip", 50, (bool success) => {});
				break;
			case 375 :
				Social.ReportProgress("backflip", 75, (bool success) => {});
				break;
			case 500 :
				Social.ReportProgress("backflip", 100, (bool success) => {});
				break;
			}
			
			if(GameData.Mode == GameData.GameStatus.Menu) {
				if(!levelKeeper.crowd.isPlaying)
					levelKeeper.crowd.Play();
			}
			
		}
		
		// In the air the centre of mass is recentred on x and nudged 10% toward default; on the
		// ground it is set straight to default.
		if(BalanceTheBike) {
			if(airborne) {
				rigidbody.centerOfMass = new Vector3(0, Mathf.Lerp(CenterOfMass, defaultCenterOfMass, 0.1f), comZ);
			} else {
				rigidbody.centerOfMass = new Vector3(rigidbody.centerOfMass.x, defaultCenterOfMass, comZ);
			}
		}
		
		if(flipForw == 0 && flipBack == 0) {
			BalanceTheBike = true;
		}
		
		// With no throttle, the air window refills, torque drops to zero and ground drag eases
		// toward 6.
		if(!throttleBtnActive) {
			airControlWindow = airControlMaxWindow;
			mouseDown = 0;
			speededDown = false;
			slowDownToHalt();
		}

		// The skid volume eases toward 0.1 at 3×deltaTime; from 0.7 at 60 fps it falls to about
		// 0.67 after one frame. At 0.2 or below it snaps to 0 and releases the brakes. Below 0.3
		// the pitch drifts toward 1.1.
		if(slipVolume > 0) {
			slipVolume = Mathf.Lerp (slipVolume, 0.1f, Time.deltaTime * 3);
			if(slipVolume <= 0.2) {
				slipVolume = 0;
				BackWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;
				
			}
			skidSource.volume = slipVolume;
			
			if(slipVolume <= 0.3) {
				skidSource.pitch = Mathf.Lerp(skidSource.pitch, (float) 1.1, Time.deltaTime * 2);
			}
		}
		
		// An airborne wheelie ends after its 0.2 s window and the window refills.
		if(doingWheelie && airborne) {
			wheelieTimeWindow -= Time.deltaTime;
			if(wheelieTimeWindow <= 0) {
				doingWheelie = false;
				wheelieTimeWindow = (float) 0.2;
			}
		}
		
		if(trickPlaying) {
			acProgressBar.value += trickProgressValue;
		}
		
		
		// Completes the trick once: emits stars, rewinds the clip, grants the first-trick
		// achievement guarded by a PlayerPrefs flag, scores in menu mode and sets trickPlayed.
		if(acProgressBar.value >= 1 && trickPlayed != 1) {
			trickBtn.transform.FindChild("stars").GetComponent<ParticleEmitter>().Emit(50);
			rewindTrick(true);
			if(PlayerPrefs.GetInt("firsttrick") == 0) {
				GameData.postAchiev("trickster", 100, "Trickster", "10 points for doing your first trick");
				PlayerPrefs.SetInt("firsttrick", 1);
			}
			if(GameData.bikerTricks[GameData.activeBikerTrick] != null && trickPlayed != 1 && GameData.Mode == GameData.GameStatus.Menu) {
				ScoreCount.addTrick(GameData.bikerTricks[GameData.activeBikerTrick].trickName, GameData.bikerTricks[GameData.activeBikerTrick].trickScore, "[ffec00]");
			}
			trickPlayed = 1;
		}
		
		RaycastHit hit;
		
		// During a trick, any ground within 1 unit below, other than Target or Coin objects,
		// forces a duck.
		if(trickPlaying && Physics.Raycast(transform.position, Vector3.down, out hit, 1)) {
	       string nameOfObj = hit.collider.transform.parent.gameObject.name;
			if(nameOfObj != "Target" && nameOfObj != "Coin") goDuck();
	    }
		
		if(DuckState && !airborne) {
			goDuck();
		}
		
		// Wheelie decay: the frame counter drops every frame off-wheelie. In menu mode, each time
		// it reaches a multiple of 10 the level drops by 1 and the counter animation plays in
		// reverse. The graphic hides at level 1 or below.
		if(!doingWheelie && wheelieCount > 0) {
			if(biker.IsPlaying("wheelie")) {
				biker["wheelie"].wrapMode = WrapMode.Once;
				biker["wheelie"].speed = -1;
				biker.Play("wheelie");
			}
			wheelieCounter -= 1;
			
			if(wheelieCount <= 1) {
				wheelieCounterGraphic.SetActive(false);
			}
			
			if(GameData.Mode == GameData.GameStatus.Menu) {
				if((wheelieCounter % 10) == 0) {
					wheelieCount -= 1;
					wheelieCounterAnimation.PlayAnimInReverse(0, wheelieCount);
				}
			}
		}
		
	}
	
	
	public void breakAir() {  
		jumpCount = 0;
		if(GameData.Mode == GameData.GameStatus.Menu) {
			ScoreCount.breakAirCombo();
		}
	}
	
	/// <summary>
	/// The label slides up from 35 units below over 1.5 s and its alpha fades to 0 over 2 s.
	/// sayGood and sayBad work the same way.
	/// </summary>
	void sayPerfect() {
		landingText.text = "PERFECT!";
		Color firstColor = new Color(0, 230, 0, 1);
		Color secondColor = new Color(0, 230, 0, 0);
		landingText.color = firstColor;
		Vector3 curPos = landingText.transform.localPosition;
		Vector3 newPos = new Vector3(curPos.x, curPos.y - 35, curPos.z);
		iTween.MoveFrom(landingText.gameObject, iTween.Hash("time", 1.5f, "easetype", "EaseOutExpo", "position", newPos, "islocal", true, "ignoretimescale", false));
		TweenColor.Begin(landingText.gameObject, 2, secondColor);
	}
	
	void sayGood() {
		Color firstColor = new Color(255, 255, 0, 1);
		Color secondColor = new Color(255, 255, 0, 0);
		landingText.text = "GOOD";
		landingText.color = firstColor;
		Vector3 curPos = landingText.transform.localPosition;
		Vector3 newPos = new Vector3(curPos.x, curPos.y - 35, curPos.z);
		iTween.MoveFrom(landingText.gameObject, iTween.Hash("time", 1.5f, "easetype", "EaseOutExpo", "position", newPos, "islocal", true, "ignoretimescale", false));
		TweenColor.Begin(landingText.gameObject, 2, secondColor);
	}
	
	void sayBad() {
		landingText.text = "Awful";
		Color firstColor = new Color(230, 0, 0, 1);
		Color secondColor = new Color(230, 0, 0, 0);
		landingText.color = firstColor;
		Vector3 curPos = landingText.transform.localPosition;
		Vector3 newPos = new Vector3(curPos.x, curPos.y - 35, curPos.z);
		iTween.MoveFrom(landingText.gameObject, iTween.Hash("time", 1.5f, "easetype", "EaseOutExpo", "position", newPos, "islocal", true, "ignoretimescale", false));
		TweenColor.Begin(landingText.gameObject, 2, secondColor);
	}
	
	/// <summary>
	/// While paused, the first call still jumps and arms clickJCount, and further calls return
	/// until an unpaused call resets it. This gives one jump per pause.
	/// </summary>
	public void j() { 
		if(Time.timeScale < 0.1 && clickJCount == 0) { 
			clickJCount = 1;
		} else if(Time.timeScale < 0.1 && clickJCount == 1) { 
			return;
		} else {
			clickJCount = 0;
		}
		
		hasJumped = 1;

		if(GameData.tutorialFlags[12] == 1 && GameData.tutorialFlags[11] == 1) { 
			unpauseGame();
			GameData.tutorialFlags[12] = 2;
			showTut(6);
		}
		
		jumpCount += 1;
		
		// jumpCount is reset on landing. With GameData.jumpCount 2, the ground jump counts 1, one
		// air jump is allowed at 2, and a third is refused. Downward velocity is zeroed first so
		// an air jump gets the full 10 units/s upward.
		if(jumpCount <= GameData.jumpCount || BackWheel.isGrounded) {
			rigidbody.drag = 0;
			AudioClip clip =  Resources.Load("FX/jump", typeof(AudioClip)) as AudioClip;
			audio.PlayOneShot(clip);
			if (rigidbody.velocity.y < 0.0f) {
				rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0.0f, rigidbody.velocity.z);
			};
			
			rigidbody.AddForce(Vector3.up * 10, ForceMode.VelocityChange);
		}
		
		if(trickPlaying) {
			print ("noliftoff");
		}

		ducked = false;
		if(!trickPlaying) {
			biker["Jump"].speed = 1;
			biker.Play("Jump");
		}
		
	}
	
	/// <summary>
	/// On the ground this only sets forward torque. In the air below 15 |x| speed, switching from
	/// brake halves x velocity and refills the window. It then pushes +x by 20×doubleControl per
	/// second while the window lasts, plus a second unconditional push, which gives about 0.67
	/// units/s per frame at 60 fps with doubleControl 1.
	/// </summary>
	public void gas() {
		if(controlsStatus == 0) return;
		
		throttleBtnActive = true;
		
		if(airborne == false) {
			mouseDown = 1;
		} else {
			float curentSpeed = Mathf.Abs(rigidbody.velocity.x);
			
			if(curentSpeed < 15) {
				
				if(airControling <= 0) {
					airControlWindow = airControlMaxWindow;
					if(airControling == -1) {
						Vector3 winddWhenBraking = rigidbody.velocity;
						winddWhenBraking.x = winddWhenBraking.x/2;
						if(!rigidbody.isKinematic)
							rigidbody.velocity = winddWhenBraking;
					}
					airControling = 1;
				}
				if(airControlWindow > 0) {
					rigidbody.AddForce (-Vector3.left * 20 * GameData.doubleControl * Time.deltaTime, ForceMode.VelocityChange);
				}
			}  else if(rigidbody.velocity.x < 0) {
				rigidbody.AddForce (-Vector3.left * 60 * Time.deltaTime, ForceMode.VelocityChange);
				airControlMaxWindow = 1;
			}
			
			if(curentSpeed < 15) {
				rigidbody.AddForce (-Vector3.left * 20 * GameData.doubleControl * Time.deltaTime, ForceMode.VelocityChange);
			}  else if(rigidbody.velocity.x < 0) {
				rigidbody.AddForce (-Vector3.left * 20 * Time.deltaTime, ForceMode.VelocityChange);
			}
		}
	}
	
	/// <summary>
	/// Mirror of gas() pushing toward -x, with a single push instead of two. On the ground above
	/// 0.3 forward speed it starts the Brake clip once, guarded by speededDown.
	/// </summary>
	public void brake() {
		if(controlsStatus == 0) return;
		throttleBtnActive = true;
		if(airborne == false) {
			mouseDown = -1;
		} else {
			float curentSpeed = Mathf.Abs(rigidbody.velocity.x);
			
			if(curentSpeed < 15) {
				
				if(airControling >= 0) {
					if(airControling == 1) {
						Vector3 winddWhenBraking = rigidbody.velocity;
						winddWhenBraking.x = winddWhenBraking.x/2;
						if(!rigidbody.isKinematic)
							rigidbody.velocity = winddWhenBraking;
					}
					airControlWindow = airControlMaxWindow;
					airControling = -1;
				}
				if(airControlWindow > 0) {
					rigidbody.AddForce (Vector3.left * 20 * GameData.doubleControl * Time.deltaTime, ForceMode.VelocityChange);
				}
			} else if(rigidbody.velocity.x > 0) {
				rigidbody.AddForce (Vector3.left * 60 * Time.deltaTime, ForceMode.VelocityChange);
				airControlMaxWindow = 1;
			}
		}
		
		if(!biker.IsPlaying ("Brake") && !speededDown && !ducked && !airborne){
			if(rigidbody.velocity.x > 0.3) {
				speedDown();
			}
		}
	}
	
	public void spawnRagdoll() {
		spawnRagdoll(false, Vector3.zero);
	}
	
	void spawnRagdoll(bool isBomb, Vector3 pos) {
		// The guard stops repeated contacts during one crash from re-triggering it until Update
		// clears the flag on a grounded frame.
		if(RagDollSpawned || GameData.Mode == GameData.GameStatus.Editor) return;
		
		// Death count feeds two progress values; for example, 5 deaths report 50% and 2.5%.
		int timesDied = PlayerPrefs.GetInt("timesDied") + 1;
		PlayerPrefs.SetInt("timesDied", timesDied);
		GameData.postProgress("partoftheprocess", ((double)timesDied/10) * 100);
		GameData.postProgress("deathbecomesyou", ((double)timesDied/200) * 100);
		
		acProgressBar.value = 0;
		// Half-speed time for the crash; spawnAngel restores it.
		Time.timeScale = 0.5f;

		if(GameData.Mode == GameData.GameStatus.Menu) {
			ScoreCount.kill();
		}

		RagDollSpawned = true;
		
		// Moves the pre-built ragdolls to the rider's and bike's pose and makes them physical.
		Vector3 oldPosB = bikerGO.transform.position;
		Quaternion oldRotB = bikerGO.transform.rotation;
		
		Transform ragPelvis = ragdoll.transform;
		ragPelvis.position = oldPosB;
		ragPelvis.rotation = oldRotB;
		
		ragdoll.rigidbody.isKinematic = false;
		
		ragdoll.transform.FindChild("Smoke Trail").GetComponent<ParticleEmitter>().Emit(1);
		
		ragdollbike.transform.position = rigidbody.position + new Vector3(0, 0, 0);
		ragdollbike.transform.rotation = rigidbody.transform.rotation;
		ragdollbike.rigidbody.isKinematic = false;
		
		// In a normal crash the bike parts inherit velocity and spin at mass 250. The rider's
		// colliders are off for 0.1 s and the rider gets half the velocity, a spin and an upward
		// force of 1200.
		if(!isBomb) {
			Vector3 speed = rigidbody.velocity;
			Vector3 torq = rigidbody.angularVelocity;
		
			foreach(Rigidbody rb in ragdollbike.GetComponentsInChildren<Rigidbody>()){
				rb.mass = 250;
				rb.drag = 0f;
				rb.velocity = speed;
				rb.angularVelocity = torq;
			}
			
			StartCoroutine(onOffColliders(ragdoll.GetComponentsInChildren<Collider>()));
			
			ragdoll.rigidbody.AddTorque(Vector3.forward * 1500);
		
			foreach(Rigidbody rb in ragdoll.GetComponentsInChildren<Rigidbody>()){
				rb.velocity = speed/2;
				rb.angularVelocity = torq/2;
				rb.AddForce(Vector3.up * 1200);
			}
		} else {
			// In a bomb crash the bike's joints break and every part flies from the bomb position
			// with radius 100 and upward modifier 2.
			foreach(FixedJoint fj in ragdollbike.GetComponents<FixedJoint>()) {
				fj.breakForce = 0;
			}
			foreach(Rigidbody rb in ragdollbike.GetComponentsInChildren<Rigidbody>()){
				rb.mass = 2;
				rb.AddExplosionForce (3000, pos, 100, 2);
			}
			foreach(Rigidbody rb in ragdoll.GetComponentsInChildren<Rigidbody>()){
				rb.mass = 2;
				rb.AddExplosionForce (4000, pos, 100, 2);
			}
			
		}
		
		
		// The camera follows the ragdoll while the real bike and rider are parked far away.
		CameraControl camControlQ = (CameraControl) Camera.main.GetComponent(typeof(CameraControl));
		camControlQ.target = ragdoll.transform;

		transform.position = new Vector3(10000, 10000, 10000);
		bikerGO.transform.position = new Vector3(10000, 10000, 10000);

		crashSource.Play();
		StartCoroutine(spawnAngel());
		
	}
	
	IEnumerator onOffColliders(Collider[] cols) {
		foreach(Collider col in cols) {
			col.enabled = false;
		}
		yield return new WaitForSeconds(0.1f);
		foreach(Collider col in cols) {
			col.enabled = true;
		}
	}

	
	/// <summary>
	/// The first wait runs in scaled time at 0.5 timescale, about 3 real seconds. Crash objects are
	/// found by their instantiated clone names and destroyed before setUpRagDolls builds
	/// replacements.
	/// </summary>
	IEnumerator spawnAngel() {
		yield return new WaitForSeconds(1.5f);
		
		
		// Only a non-kinematic body gets the angel and the checkpoint return; a kinematic one only
		// has its ragdolls rebuilt.
		if(!rigidbody.isKinematic) {

			ragdoll.BroadcastMessage ("spawnAngel");
		
			Time.timeScale = 1f;
			yield return new WaitForSeconds(2f);
		
		
			CameraControl camControlQ = (CameraControl) Camera.main.GetComponent(typeof(CameraControl));
			Destroy(GameObject.Find ("ragdoll(Clone)"));
			Destroy(GameObject.Find ("ragdollBike(Clone)"));
			Destroy(GameObject.Find ("Angel(Clone)"));
			setUpRagDolls();
			airTime = highestAirTime;
			if(!rigidbody.isKinematic) {
				levelKeeper.returnToCheckpoint();
				camControlQ.revert(transform);
			}
		} else {
			Destroy(GameObject.Find ("ragdoll(Clone)"));
			Destroy(GameObject.Find ("ragdollBike(Clone)"));
			Destroy(GameObject.Find ("Angel(Clone)"));
			setUpRagDolls();
			airTime = highestAirTime;
		}

	}
	
	/// <summary>
	/// On the ground, drag eases toward 6 at 2×deltaTime, bringing the bike to rest.
	/// </summary>
	void slowDownToHalt() {
		if(!airborne) {
			rigidbody.drag = Mathf.Lerp (rigidbody.drag, 6, Time.deltaTime * 2);
		}
	}
	
	public void flipF(string w) {
		// int.Parse throws FormatException on non-numeric text.
		flipForw = int.Parse(w);
	}
	
	public void flipB(string w) {
		flipBack = int.Parse(w);
	}
	
	public void setThrottleBtn(string w) {
		// bool.Parse accepts only "True" or "False", ignoring case and surrounding whitespace.
		throttleBtnActive = bool.Parse(w);
	}
	
	/// <summary>
	/// Airborne and off-wheelie only: sets the centre of mass to 1 and adds spin about z.
	/// balanceRight spins the other way.
	/// </summary>
	public void balanceLeft() {
		if(airborne && !doingWheelie) {
			CenterOfMass = 1;
			rigidbody.AddTorque(Vector3.forward * 10, ForceMode.Acceleration);
		}
	}
	
	public void balanceRight() {
		if(airborne && !doingWheelie) {
			CenterOfMass = 1;
			rigidbody.AddTorque(-Vector3.forward * 10, ForceMode.Acceleration);
		}
	}
	
	
	public void flipForward() {
		// Ignored while options are open. On the first use it clears the hold-to-flip prompt and
		// restores time.
		if(levelKeeper.optionsShowing == 1) return;
		if(GameData.pressTutorial == 2 && levelKeeper.optionsShowing == 0) {
			GameData.pressTutorial = 0;
			Time.timeScale = 1;
			GameObject bgr = GameObject.Find("HoldToFlip");
			foreach(Transform child in bgr.transform) {
				child.gameObject.SetActive(false);
			}
		}
		flipForw = 1;
		
		// Opposing z spin is cancelled before torque is added, so reversing direction takes effect
		// at once. Torque is 2000×doubleFlip per second, about 33 per frame at 60 fps.
		if(airborne && !doingWheelie) {
			CenterOfMass = 1;
			if (rigidbody.angularVelocity.z > 0) {
				rigidbody.angularVelocity = Vector3.zero;
			}
			rigidbody.AddTorque(-Vector3.forward * ( 2000 * GameData.doubleFlip ) * Time.deltaTime, ForceMode.Acceleration);
		}
	}
	
	public void flipBackward() {
	
		if(levelKeeper.optionsShowing == 1) return;

		if(GameData.pressTutorial == 2 && levelKeeper.optionsShowing == 0) {
			GameData.pressTutorial = 0;
			Time.timeScale = 1;
			GameObject bgr = GameObject.Find("HoldToFlip");
			foreach(Transform child in bgr.transform) {
				child.gameObject.SetActive(false);
			}
		}
		
		flipBack = 1;
		
		if(airborne && !doingWheelie) {
			CenterOfMass = 1;
			if (rigidbody.angularVelocity.z < 0) {
				rigidbody.angularVelocity = Vector3.zero;
			}
			rigidbody.AddTorque(Vector3.forward * ( 2000 * GameData.doubleFlip ) * Time.deltaTime, ForceMode.Acceleration);
		} else if(GameData.canDoWheelie == 1 && mouseDown == 1) {
			flip ( -1f );
		} else {
			doingWheelie = false;
		}
	}
	
	
	/// <summary>
	/// Only trick indices 2 and above animate. The trick plays forward until completed; after that
	/// it is stopped.
	/// </summary>
	public void playTrick () {
		if(GameData.activeBikerTrick >= 2) {
			if(trickPlayed == 0) {
				trickPlaying = true;
				biker[GameData.bikerTricks[GameData.activeBikerTrick].trickName].speed = 1;
				biker.Play(GameData.bikerTricks[GameData.activeBikerTrick].trickName);
			} else {
				biker.Stop(GameData.bikerTricks[GameData.activeBikerTrick].trickName);
			}
		}
	}
	
	public void rewindTrick (int some) {
		rewindTrick(false);
	}
	
	/// <summary>
	/// Progress below 1 on an uncompleted trick is zeroed, so the reverse playback from 0.3 s runs
	/// only when progress survives.
	/// </summary>
	public void rewindTrick (bool success) {
		if(trickPlayed == 0 && acProgressBar.value < 1) { 
			acProgressBar.value = 0;
		}
		if(GameData.activeBikerTrick >= 2) {
			trickPlaying = false;
			trickBtn.transform.FindChild("stars").GetComponent<ParticleEmitter>().emit = false;
			if(GameData.bikerTricks[GameData.activeBikerTrick] != null && acProgressBar.value > 0) {
				biker[GameData.bikerTricks[GameData.activeBikerTrick].trickName].time = (float) 0.3;	
				biker[GameData.bikerTricks[GameData.activeBikerTrick].trickName].speed = -1;
				biker.Play(GameData.bikerTricks[GameData.activeBikerTrick].trickName);
			} 
		}
	}
	
	/// <summary>
	/// Plays SpeedUp backward from 0.35 s. This version runs at -0.2, slower than
	/// revertSpeedUpFast's -0.6.
	/// </summary>
	public void revertSpeedUpSlow() {  
		print ("ReverseSpeedUp");
		biker["SpeedUp"].time = (float) 0.35;
		biker["SpeedUp"].speed = (float) -0.2;
		biker.Play ("SpeedUp");  
		speededUp = false;

	}
	
	public void revertSpeedUpFast() {
		biker["SpeedUp"].time = (float) 0.35;
		biker["SpeedUp"].speed = (float) -0.6;
		biker.Play ("SpeedUp");  
		speededUp = false;
		
	}
	
	void speedDown() {
		if(!ducked) {
			speededDown = true;
			biker.Rewind("Brake");
			biker["Brake"].speed = 1;
			biker.CrossFade ("Brake");
		}
		
	}
	
	void speedUp() {
	if(!ducked) {
			biker["SpeedUp"].speed = 1;
			biker["SpeedUp"].wrapMode = WrapMode.Once;
			biker.Play ("SpeedUp");  
			speededUp = true;
		}
		
	}
	
	/// <summary>
	/// Ducks mid-air and cancels any trick flag, at 1.5× speed held on the last frame.
	/// </summary>
	public void jumpDuckNow() {
		trickPlaying = false;
		biker["Duck"].speed = (float)1.5;
		biker["Duck"].wrapMode = WrapMode.ClampForever;
		biker.Play ("Duck");  
		ducked = true;
	}
	
	public void goDuck() {
		// After a jump in the air, the trick is tried first. Execution falls through to ducking
		// only when the trick has completed and the active trick index is 0.
		if(airborne && hasJumped >= 1) {
			playTrick();
			if(trickPlayed == 0 || GameData.activeBikerTrick != 0)
				return;
		} else if(!airborne && trickPlaying) {
			rewindTrick(false);
		}
		
		if(GameData.pressTutorial == 1 && levelKeeper.optionsShowing == 0) {
			GameData.pressTutorial = 0;
			Time.timeScale = 1;
			GameObject bgr = GameObject.Find("HoldToDuck");
			foreach(Transform child in bgr.transform) {
				child.gameObject.SetActive(false);
			}
		}
		
		// The duck clip starts once per duck; idle() or a jump clears ducked.
		if(!ducked) {
			if(GameData.tutorialFlags[6] == 1 && GameData.tutorialFlags[7] == 0) {
				unpauseGame();
			}
			biker["Duck"].speed = 2;
			biker["Duck"].wrapMode = WrapMode.ClampForever;
			biker.Play ("Duck");  
			ducked = true;
		}
		 
	}
	
	/// <summary>
	/// Releasing duck cancels a playing trick; otherwise, if releaseDuckToJump is set, it jumps.
	/// </summary>
	public void idle() {
		if(trickPlaying) {
			rewindTrick(false);
			return;
		}
		if(releaseDuckToJump) {
			ducked = false;
			jumpDuck = 0;
			j();
		}
	}

	void goJumpButton() {
		rigidbody.AddForce(Vector3.up * 11, ForceMode.VelocityChange);
		rigidbody.drag = 0;
		ducked = false;
			biker["Jump"].speed = 1;
		biker.Play ("Jump");  
	}
	
	void goJump () {
		// An impulse's effect depends on mass, unlike the fixed 11 units/s change in goJumpButton.
		rigidbody.AddForce(0, 10000, 0, ForceMode.Impulse);
		ducked = false;
		biker.Rewind("Jump");
		biker["Jump"].speed = 1;
		biker.Play ("Jump");  
	}
	
	void flip(float power) {
		
		// Takes over the centre of mass for the wheelie, at z -0.8 with y 0, and counts wheelie
		// frames.
		BalanceTheBike = false;
		
		if(power > 0) { power = power * 1.6f; } 
		else {
			power = power * (float) 1.1;
		}
		
		doingWheelie = true;
		rigidbody.centerOfMass = new Vector3(0, 0, (float) -0.8);
		
		wheelieCounter += 1;
		
		if(wheelieCount > 0 && !wheelieCounterGraphic.activeSelf) {
			wheelieCounterGraphic.SetActive(true);
		}
		
		// In menu mode every 5th frame scores 10, or 200 at full level. Every 3rd frame raises the
		// level by 1, up to 32, so 96 frames reach the maximum and start the wheelie clip.
		if(GameData.Mode == GameData.GameStatus.Menu) {
			if((wheelieCounter % 5) == 0) {
				if(wheelieCount < 32) {
					ScoreCount.addTrick("WHEELIE", 10,  "[4edad9]");
				} else {
					ScoreCount.addTrick("MAX WHEELIE", 200,  "[FFee00]");
				}
			}
			
			if((wheelieCounter % 3) == 0) {
			
				wheelieCount += 1;
				
				if(wheelieCount > 32) wheelieCount = 32;
				
				if(wheelieCount == 32 && !biker.IsPlaying("wheelie")) {
					biker["wheelie"].wrapMode = WrapMode.ClampForever;
					biker["wheelie"].speed = 1;
					biker.Play("wheelie");
				}
				
				wheelieCounterAnimation.PlayAnim(0, wheelieCount);
			}
		}
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if(!ducked){
			// A hard vertical impact above 15 plays the Brake clip as a bump, unless ducking.
			if (collision.relativeVelocity.y > 15) {
				biker.Rewind("Brake");
				biker["Brake"].time = (float)0.1;
				biker["Brake"].speed = (float)1.3;
				biker.CrossFade ("Brake");  
			}
		}
		
		foreach (ContactPoint contact in collision.contacts) {
			// Only contacts on the neck collider matter. Tube grandchildren, Cube and cone are
			// ignored. Ark1 when not ducking, or Hammer, always crashes. Anything else crashes
			// when not ducking and either squared angular speed exceeds 20 or speed exceeds about
			// 2.24.
			if (contact.thisCollider.name == "max_Neck") {
				if(contact.otherCollider.transform.parent.parent != null && contact.otherCollider.transform.parent.parent.gameObject.name == "Tube") {
					return;
				}
				
				if(contact.otherCollider.gameObject.name == "Cube" || contact.otherCollider.gameObject.name == "cone") {
					return;
				}
				
				if((contact.otherCollider.gameObject.name == "Ark1" && !ducked) || (contact.otherCollider.gameObject.name == "Hammer")) {
					if(GameData.tutorialFlags[6] == 1 && GameData.tutorialFlags[7] == 0) {
						GameData.tutorialFlags[6] = 0;
						GameData.tutorialFlags[8] = 1;
						showTut(3);
						
					}
					spawnRagdoll();
				} else if(!ducked) {
					float angVelocity = rigidbody.angularVelocity.sqrMagnitude;
					float vel = rigidbody.velocity.sqrMagnitude;
					
					if(angVelocity > 20 || vel > 5) {
						spawnRagdoll();
					}
				}
					
			}
		}
		return;
	}
	
	void OnTriggerEnter(Collider collision) {
		if(collision.name == "obstacleTrigger" && GameData.tutorialFlags[7] == 0 && GameData.tutorialFlags[6] == 1) {
			showTut(2);
		}
		
		// Spikes kick the bike and crash it. Flame or Saw stops the bike, pops it up by 15 and
		// crashes it after 0.01 s. Bomb crashes with an explosion from the bomb and punch-scales
		// it.
		if(collision.transform.parent.gameObject.name == "Spikes") {
			rigidbody.AddForce(new Vector3 (1,1,0) * 10, ForceMode.VelocityChange);
			spawnRagdoll();
		}
		
		if(collision.gameObject.name == "Flame" || collision.transform.parent.gameObject.name == "Saw") {
			rigidbody.velocity = Vector3.zero;
			rigidbody.AddForce(new Vector3 (0,1,0) * 15, ForceMode.VelocityChange);
			StartCoroutine(waitToDie());
		}
		
		if(collision.transform.parent.gameObject.name == "Bomb") {
			spawnRagdoll(true, collision.transform.position);
			PunchScale.Do(collision.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 1f, 0, null, returnToScale);
		}
		
	}
	
	/// <summary>
	/// Restores the punched object to unit scale when the scale tween finishes.
	/// </summary>
	void returnToScale(EZAnimation ez) {
		GameObject ob = ez.GetSubject() as GameObject;
		ob.transform.localScale = new Vector3(1,1,1);
	}
	
	IEnumerator waitToDie() {
		yield return new WaitForSeconds(0.01f);
		spawnRagdoll();
	}
}
