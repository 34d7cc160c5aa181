// The start: the levelSelect and levelHUB scenes, and the prefabs a level instantiates.
using System;
using UnityEngine;

static partial class Scenes
{
	// Small shapes used by the level scenes.
	static class Lv
	{
		/// <summary>
		/// Gives the label back with its text already set; with no text given it starts empty,
		/// while the HUD score starts at "0" and the finish panel's notices start with their
		/// sentences.
		/// </summary>
		public static UILabel L(string name, Transform p, string text = "") { UILabel l = Add<UILabel>(name, p); l.text = text; return l; }
		public static UISprite S(string name, Transform p) { return Add<UISprite>(name, p); }
		public static ParticleEmitter P(string name, Transform p) { return Add<ParticleEmitter>(name, p); }
		public static AudioSource A(string name, Transform p) { return Add<AudioSource>(name, p); }
		public static GameObject G(string name, Transform p, params Type[] t) { return Obj(name, p, t); }
		/// <summary>
		/// Hides the object and gives back the same object, so it can wrap a maker call inside an
		/// assignment, as the HUD and the finish panel do.
		/// </summary>
		public static GameObject Off(GameObject g) { g.SetActive(false); return g; }
		/// <summary>
		/// Same wiring as the editor's EdBtn, without a caption: a tap calls method on target. A
		/// null target is allowed and set later, as Button_Lock does.
		/// </summary>
		public static UIButton B(string name, Transform p, MonoBehaviour target, string method)
		{
			UIButton b = Add<UIButton>(name, p);
			b.scriptWithMethodToInvoke = target;
			b.methodToInvoke = method;
			return b;
		}
		// The scene's wiring of a control button: held, it sends name+"Press" to target; lifted, name+"Release".
		public static void Hold(GameObject button, GameObject target, string name)
		{
			// For example, Hold(Button_Arrow_F, MainBody, "OnGas") makes a press send
			// OnGasPress(true) to MainBody and a lift send OnGasRelease(false).
			ButtonMessages m = button.AddComponent<ButtonMessages>();
			m.target = target;
			m.press = name + "Press";
			m.release = name + "Release";
		}
		/// <summary>
		/// Adds a new BoxCollider rather than reusing one, so an object built by LevelObj with
		/// rootTrigger ends up with two box colliders on its root: this trigger and the editor's
		/// collider.
		/// </summary>
		public static BoxCollider Trigger(GameObject g) { BoxCollider c = g.AddComponent<BoxCollider>(); c.isTrigger = true; return c; }
		// Children by a slash path, made as needed; gives the last.
		public static Transform Path(Transform t, string path)
		{
			// Each step reuses a child of that name if one exists, so for the ragdoll,
			// "Max_Spine/max_Spine1/max_Neck" builds three nested children and gives back
			// max_Neck; a second call with the same path makes nothing new.
			foreach (string n in path.Split('/')) t = t.Find(n) ?? G(n, t).transform;
			return t;
		}
		/// <summary>
		/// The text label is added before the messenger component, so the child already exists when
		/// the component is added.
		/// </summary>
		public static messenger Messenger() { GameObject m = G("Messenger", null); L("text", m.transform); return m.AddComponent<messenger>(); }
		public static Notifications Alert()
		{
			// Builds a title, a text and two buttons, and each button gets its own child label
			// named "label".
			GameObject n = G("Notifications", null);
			Notifications a = n.AddComponent<Notifications>();
			a.spriteTitle = L("title", n.transform);
			a.spriteText = L("text", n.transform);
			a.btn1 = G("btn1", n.transform, typeof(UIButton));
			a.btn2 = G("btn2", n.transform, typeof(UIButton));
			L("label", a.btn1.transform);
			L("label", a.btn2.transform);
			return a;
		}
		// A level object: root tagged LevelObject with the editor's collider, Dragable and MeshFilter; child 0 `object` turns.
		public static GameObject LevelObj(string name, bool rootTrigger, params Type[] scripts)
		{
			// The object child is the first child made under the root, so GetChild(0) on a level
			// object always reaches it; Coin, Target and CheckPoint depend on that.
			GameObject root = G(name, null);
			root.tag = "LevelObject";
			GameObject o = G("object", root.transform, typeof(MeshRenderer));
			// rootTrigger picks where the trigger collider and the scripts go: false puts them on
			// the turning child, true puts them on the root itself, as CheckPoint does.
			GameObject live = rootTrigger ? root : o;
			Trigger(live);
			foreach (Type t in scripts) live.AddComponent(t);
			// This editor collider is added after the trigger, so when rootTrigger is false it is
			// the root's only BoxCollider and PickUp can find it.
			root.AddComponent<BoxCollider>();
			root.AddComponent<Dragable>();
			root.AddComponent<MeshFilter>();
			return root;
		}
		// A pick-up is no ground: its editor collider is a trigger.
		public static GameObject PickUp(GameObject root) { root.GetComponent<BoxCollider>().isTrigger = true; return root; }
		public static GameObject Course(string name)
		{
			// The ground box is 1 tall and centred at -0.5, so its top face lies at y 0; LevelHUB
			// puts the bike at y 0.5, just above it.
			GameObject c = G(name, null);
			BoxCollider g = G("ground", c.transform).AddComponent<BoxCollider>();
			g.center = new Vector3(0, -0.5f, 0);
			g.size = new Vector3(2000, 1, 50);
			// Only the beach gets the two tutorial triggers; docks and simpleCourse are the ground
			// alone.
			if (name != "beach") return c;
			Trigger(G("DuckTut", c.transform, typeof(DuckTut)));
			Trigger(G("FlipTut", c.transform, typeof(FlipTut)));
			return c;
		}
		// An item of the career list: the children career.cs reads by index and by name.
		public static GameObject Item(string kind)
		{
			GameObject i = G(kind, null);
			// LockedLevel and Challenge items hold flat children; any other kind, here OpenLevel,
			// holds four badge sprites, a Challenge child and a texts group.
			if (kind == "LockedLevel") { G("img", i.transform, typeof(UITexture)); L("levelName", i.transform); L("Fame", i.transform); }
			else if (kind == "Challenge") { L("status", i.transform); L("Fame", i.transform); G("img", i.transform, typeof(UITexture)); }
			else
			{
				G("img", i.transform, typeof(UITexture));
				foreach (string b in new[] { "TimeTrial", "AllCoins", "AllLandings", "Score" }) S(b, i.transform);
				G("Challenge", i.transform);
				Transform t = G("texts", i.transform).transform;
				L("levelName", t); L("Score", t); L("Time", t);
			}
			return i;
		}
	}

	static void LevelPrefabs()
	{
		// Each course key, such as "courses/beach", gets a factory that builds a fresh course on
		// every call; n keeps the name for its own factory.
		foreach (string c in new[] { "beach", "docks", "simpleCourse" }) { string n = c; prefabs["courses/" + n] = () => Lv.Course(n); }
		prefabs["LevelObjects/Coin"] = () =>
		{
			GameObject r = Lv.PickUp(Lv.LevelObj("Coin", false, typeof(objPickup), typeof(AudioSource)));
			// The helmet model goes under child 0, the object child, while the stars sit on the
			// root.
			Lv.G("helmet", r.transform.GetChild(0), typeof(MeshRenderer));
			Lv.P("stars", r.transform);
			return r;
		};
		// Unlike Coin, the Target's stars go under the object child rather than the root.
		prefabs["LevelObjects/Target"] = () => { GameObject r = Lv.PickUp(Lv.LevelObj("Target", false, typeof(targetHit), typeof(AudioSource))); Lv.P("stars", r.transform.GetChild(0)); return r; };
		prefabs["LevelObjects/Dollar"] = () => Lv.PickUp(Lv.LevelObj("Dollar", false, typeof(dollarHit)));
		// Spikes skip PickUp, so their editor collider stays solid, and their object child gets a
		// trigger with no scripts.
		prefabs["LevelObjects/Spikes"] = () => Lv.LevelObj("Spikes", false);
		prefabs["LevelObjects/FinishLine"] = () => Lv.LevelObj("FinishLine", false, typeof(finishLine));
		prefabs["LevelObjects/CheckPoint"] = () =>
		{
			// With rootTrigger set, checkpointScript sits on the root, and its material object is
			// the object child at index 0.
			GameObject r = Lv.LevelObj("CheckPoint", true, typeof(checkpointScript));
			r.GetComponent<checkpointScript>().checkpointMaterial = r.transform.GetChild(0).gameObject;
			return r;
		};
		prefabs["ragdoll"] = () =>
		{
			GameObject r = Lv.G("ragdoll", null, typeof(Rigidbody), typeof(MeshRenderer), typeof(BoxCollider), typeof(spawn));
			Transform neck = Lv.Path(r.transform, "Max_Spine/max_Spine1/max_Neck");
			neck.gameObject.AddComponent<BoxCollider>();
			Lv.G("ActiveHelmet", neck);
			Lv.P("Smoke Trail", r.transform);
			return r;
		};
		// A ragdoll bike with a body, a mesh and one box collider, and no child parts.
		prefabs["ragdollBike"] = () => Lv.G("ragdollBike", null, typeof(Rigidbody), typeof(MeshRenderer), typeof(BoxCollider));
		prefabs["angel"] = () => { GameObject a = Lv.G("Angel", null); Lv.Path(a.transform, "group1/pasted__group/pasted__pasted__Character1_Reference/Max_Hips"); return a; };
		// The ten helmet names come from splitting one string on spaces; each becomes an "items/"
		// prefab with only a MeshRenderer.
		foreach (string h in "HelmetRed HelmetThunder HelmetFireRed HelmetSpeed HelmetFireBlack HelmetArmy RugbyHelmet HelmetGreek HelmetCross HelmetSkeleton".Split(' '))
		{ string n = h; prefabs["items/" + n] = () => Lv.G(n, null, typeof(MeshRenderer)); }
		prefabs["Challenge"] = () => { GameObject c = Lv.G("Challenge", null); Lv.G("target", c.transform); Lv.G("lost", c.transform); Lv.G("won", c.transform); return c; };
		prefabs["stars"] = () => Lv.G("stars", null, typeof(ParticleEmitter));
		prefabs["FX/Slip"] = () => Lv.G("Slip", null, typeof(ParticleEmitter));
		// These keys match what LevelSelect loads through Engine.Asset for career.LockedLevel,
		// OpenLevel and Challenge.
		foreach (string k in new[] { "LockedLevel", "OpenLevel", "Challenge" }) { string n = k; prefabs["levelSelect/" + n] = () => Lv.Item(n); }
	}

	// The career list: career.cs fills the grid from careerLevels.txt (or the shipped list).
	static void LevelSelect()
	{
		// This camera gets no added script, unlike the level's CameraControl camera.
		Camera();
		GameObject root = Lv.G("LevelSelect", null);
		career c = root.AddComponent<career>();
		root.AddComponent<UIScrollView>();
		c.Grid = Lv.G("Grid", root.transform, typeof(UIGrid));
		c.grid = c.Grid.GetComponent<UIGrid>();
		c.LockedLevel = Engine.Asset("levelSelect/LockedLevel");
		c.OpenLevel = Engine.Asset("levelSelect/OpenLevel");
		c.Challenge = Engine.Asset("levelSelect/Challenge");
		c.loading = Lv.G("loading", null);
		c.menuBtn = Lv.B("menuBtn", root.transform, c, "goMenu").gameObject;
		c.clickSound = Lv.A("clickSound", root.transform);
		c.musicSound = Lv.A("music", root.transform);
		// Messenger and notifications must be set before FriendLists runs, because FriendLists
		// copies both into facebookFriendLists.
		c.Messenger = Lv.Messenger();
		c.notifications = Lv.Alert();
		GameObject p = Lv.G("profile", null);
		c.profile = p.AddComponent<profile>();
		c.profile.famePoints = Lv.L("famePoints", p.transform);
		c.profile.GlobalRank = Lv.L("GlobalRank", p.transform);
		c.profile.gameScore = Lv.L("gameScore", p.transform);
		FriendLists(c);
	}

	// A level: the bike, the level loader with its panels, labels and buttons.
	static void LevelHUB()
	{
		// The camera follows the bike through CameraControl.target, which is set once the bike
		// exists.
		Camera cam = Camera(typeof(CameraControl));
		GameObject ui = Lv.G("GUI", null);
		Transform u = ui.transform;

		// The bike and its rider.
		GameObject bike = Lv.G("MainBody", null, typeof(Rigidbody), typeof(MeshRenderer), typeof(AudioSource));
		Rigidbody rb = bike.GetComponent<Rigidbody>();
		rb.mass = 10;
		rb.constraints = RigidbodyConstraints.FreezePositionZ;
		PlayerScript ps = bike.AddComponent<PlayerScript>();
		ps.accel = PlayerScript.ControlsB.none;
		Lv.G("Audio", bike.transform);
		ps.com = Lv.G("com", bike.transform).transform;
		ps.BackWheel = Add<WheelCollider>("BackWheel", bike.transform);
		ps.BackWheel.transform.localPosition = new Vector3(0, 0, -0.8f);
		ps.FrontRightWheel = Add<WheelCollider>("FrontRightWheel", bike.transform);
		ps.FrontRightWheel.transform.localPosition = new Vector3(0, 0, 0.8f);
		Lv.G("frame", bike.transform, typeof(BoxCollider));
		GameObject rider = Lv.G("Max_Low", bike.transform, typeof(Animation));
		ps.bikerGO = rider;
		ps.biker = rider.GetComponent<Animation>();
		Lv.Path(rider.transform, "group1/pasted__group/pasted__pasted__Character1_Reference/Max_Hips").gameObject.AddComponent<MeshRenderer>();
		ps.neck = Lv.G("max_Neck", rider.transform, typeof(BoxCollider));
		ps.neck.transform.localPosition = new Vector3(0, 1.5f, 0);
		Lv.G("ActiveHelmet", ps.neck.transform);
		ps.shadowProjector = Add<Projector>("shadow", bike.transform);
		ps.SlipPrefab = Engine.Asset("FX/Slip");
		// Sound clips come from Resources under "FX/", so "skid" loads "FX/skid".
		Func<string, AudioClip> clip = n => (AudioClip)Resources.Load("FX/" + n, typeof(AudioClip));
		ps.skid = clip("skid"); ps.crash = clip("crash"); ps.bump = clip("bump"); ps.TrickSound = clip("trick"); ps.wooHooClip = clip("woohoo");
		cam.GetComponent<CameraControl>().target = bike.transform;
		// The bike starts at x -250 and the gate at x -245, so the gate is 5 units ahead of the
		// start.
		bike.transform.position = new Vector3(-250, 0.5f, 0);
		// Rotated 90 degrees about y after its parts exist, so the wheels' local z of ±0.8 lies
		// along world x: the back wheel at -250.8 and the front at -249.2.
		bike.transform.rotation = Quaternion.Euler(0, 90, 0);

		// The level loader: levelLoad and scoreCount, its sounds, the countdown and the gate.
		GameObject lo = Lv.G("LevelLoader", null);
		scoreCount sc = lo.AddComponent<scoreCount>();
		levelLoad ll = lo.AddComponent<levelLoad>();
		// The level loader starts with an empty list of colliders to undo.
		ll.localLoad = false;
		ll.collidersToUndo = new System.Collections.Generic.List<Collider>();
		ll.motor = Lv.A("motor", lo.transform);
		ll.startSound = Lv.A("startSound", lo.transform);
		ll.startHorn = Lv.A("startHorn", lo.transform);
		ll.crowd = Lv.A("crowd", lo.transform);
		ll.collect = Lv.A("collect", lo.transform);
		ll.playerScript = ps;
		ll.max = bike.transform;
		ll.Max_Low = rider;
		// The countdown's counter script points back to levelLoad; the animation is what the
		// loader holds.
		ll.counterAnim = Lv.G("Counter", null, typeof(Animation), typeof(counter)).GetComponent<Animation>();
		ll.counterAnim.GetComponent<counter>().mainScript = ll;
		ll.gate = Lv.G("Gate", null);
		ll.gate.transform.position = new Vector3(-245, 0, 0);
		ps.levelKeeper = ll;
		ps.ScoreCount = sc;

		// The heads-up display.
		Transform hud = (ll.interfaceGui = Lv.G("HUD", u)).transform;
		sc.scoreTxt = Lv.L("Score_Text", hud, "0");
		sc.timerTxt = Lv.L("Timer", hud);
		sc.comboTxt = Lv.L("Combos", hud);
		sc.onFireScoreText = Add<SpriteText>("OnFireScore", hud);
		ll.collectCoinsText = Lv.L("Helmets", hud);
		ll.targetsText = Lv.L("Targets", hud);
		ll.landingText = ps.landingText = Lv.L("Landing", hud);
		ps.acText = Lv.L("AC", hud);
		ps.smText = Lv.L("SM", hud);
		ps.acProgressBar = Add<UIProgressBar>("TrickProgress", hud);
		// The wheelie counter and the OnFire object start hidden.
		ps.wheelieCounterGraphic = Lv.Off(Lv.G("WheelieCounter", hud, typeof(PackedSprite)));
		ps.wheelieCounterAnimation = ps.wheelieCounterGraphic.GetComponent<PackedSprite>();
		ps.onFireGO = Lv.Off(Lv.G("OnFire", hud));
		ps.starsGood = Lv.P("starsGood", bike.transform);
		ps.starsPerfetc = Lv.P("starsPerfect", bike.transform);
		ps.wheelsFire = Lv.P("wheelsFire", bike.transform);
		ll.optionsButton = Lv.Off(Lv.B("optionsButton", u, ll, "optionsClick").gameObject);
		ll.targetStars = Lv.P("TargetStars", hud);
		ll.helmetStars = Lv.P("HelmetStars", hud);
		ll.pointStars = Lv.G("PointStars", u, typeof(ParticleEmitter));
		ll.bonusText = Lv.Off(Lv.L("Bonus", u, "+100").gameObject);

		// The controls: the buttons send their messages to MainBody; Button_Lock moves them, Button_Accel picks tilt.
		GameObject controls = ll.controlGui = ps.gui = Lv.G("Controls", u);
		ll.Buttons = Lv.G("Buttons", u);
		// The lock button is made with no target; the guiInput added to that same button then
		// becomes its target, so DragToggle runs on lockInput.
		UIButton lockButton = Lv.B("Button_Lock", controls.transform, null, "DragToggle");
		guiInput lockInput = lockButton.gameObject.AddComponent<guiInput>();
		lockButton.scriptWithMethodToInvoke = lockInput;
		lockInput.LockButton = lockButton.gameObject;
		lockButton.gameObject.AddComponent<UISprite>();
		Lv.S("icon", lockButton.transform);
		// names and messages pair by index: Button_Arrow_F sends OnGas, Button_Arrow_B OnBrake,
		// Button_B OnBFlip, Button_F OnFFlip and Button_D Duck, each with Press or Release
		// appended.
		string[] names = { "Button_Arrow_F", "Button_Arrow_B", "Button_B", "Button_F", "Button_D" }, messages = { "OnGas", "OnBrake", "OnBFlip", "OnFFlip", "Duck" };
		for (int i = 0; i < 5; i++)
		{
			// Each control sits under Buttons rather than Controls and carries a UIDragObject, so
			// it can be moved as a whole.
			lockInput.Buttons[i] = Lv.G(names[i], ll.Buttons.transform, typeof(UIButton), typeof(UIDragObject), typeof(guiInput)).transform;
			Lv.Hold(lockInput.Buttons[i].gameObject, bike, messages[i]);
		}
		Lv.B("Button_Accel", controls.transform, lockInput, "AccelToggle");
		ps.trickBtn = Lv.G("Button_Trick", ll.Buttons.transform, typeof(UIButton));
		// The trick button sends TrickPress and TrickRelease to MainBody.
		Lv.Hold(ps.trickBtn, bike, "Trick");
		Lv.L("TrickText", ps.trickBtn.transform);
		Lv.P("stars", ps.trickBtn.transform);

		// The tutorial board: child 0 its text; a tap steps playNextTut.
		GameObject tut = ll.tutPanel = ps.tutPanel = lockInput.tutPanel = Lv.G("TutPanel", u, typeof(AudioSource));
		tut.transform.localPosition = new Vector3(0, 1000, 0);
		Lv.L("text", tut.transform);
		// The same playNextTut instance is handed to all four users of the board.
		playNextTut tutScript = ll.tutScript = ps.tutScript = lockInput.tutScript = tut.AddComponent<playNextTut>();
		tutScript.cont = Lv.Off(Lv.G("continue", tut.transform));
		tutScript.bigCollider = Lv.G("bigCollider", u, typeof(BoxCollider)).GetComponent<Collider>();
		tutScript.scoreScript = sc;
		// Off hides only each hint's text label; the HoldToDuck and HoldToFlip parents stay
		// active.
		foreach (string h in new[] { "HoldToDuck", "HoldToFlip" }) Lv.Off(Lv.L("text", Lv.G(h, u).transform, h == "HoldToDuck" ? "Hold DUCK" : "Hold FLIP").gameObject);

		// The start panel: preview, objectives, tip, bests and the start button.
		Transform st = (ll.levelStart = Lv.G("LevelStart", u)).transform;
		// The start panel starts at local y 700, the finish panel at y 800, the options panel at x
		// 350, the award panel at x -1000 and the money panel at x 1000.
		st.localPosition = new Vector3(0, 700, 0);
		Lv.G("LevelPreview", st, typeof(UITexture));
		Lv.B("start", st, ll, "startLevel");
		ll.levelID = Lv.L("LevelID", st).gameObject;
		ll.levelNameText = Lv.L("LevelName", st);
		ll.panelText = Lv.L("PanelTitle", st);
		ll.infoText = Lv.L("Tip", st);
		ll.bestLevelScoreText = Lv.L("BestLevelScore", st);
		ll.bestTimedText = Lv.L("BestTime", st);
		ll.timeTrialText = Lv.L("TimeTrial", st);
		ll.collectAllCoinsText = Lv.L("CollectHelmets", st);
		ll.comboScoreText = Lv.L("LevelScore", st);
		ll.allLandingsText = Lv.L("HitTargets", st);
		ll.timeTrialBadge = Lv.S("badgeTime", st);
		ll.collectAllCoinsBadge = Lv.S("badgeCoins", st);
		ll.comboScoreBadge = Lv.S("badgeScore", st);
		ll.allLandingsBadge = Lv.S("badgeLand", st);
		ll.splash = Add<UITexture>("Splash", st);

		// The finish panel: badges by name, the score, bests, the objectives and Next / Restart / Menu.
		Transform fp = (ll.finishPanel = Lv.G("FinishPanel", u)).transform;
		fp.localPosition = new Vector3(0, 800, 0);
		// Badges are named but not stored; the finish panel's users find them by name.
		foreach (string b in new[] { "badgeTime", "badgeCoins", "badgeScore", "badgeLand" }) Lv.S(b, fp);
		Lv.Off(Lv.G("divisions", fp));
		ll.scoreText = Lv.L("Combos", fp);
		ll.timeText = Lv.L("Time", fp);
		ll.highScore = Lv.L("LevelScore", fp);
		// Off gives back the GameObject, so GetComponent fetches the label again for the field.
		ll.bestScoreText = Lv.Off(Lv.L("NewBestScore", fp, "New best score!").gameObject).GetComponent<UILabel>();
		ll.bestComboText = Lv.Off(Lv.L("NewBestCombo", fp, "New best combo!").gameObject).GetComponent<UILabel>();
		ll.bestTimeText = Lv.Off(Lv.L("NewBestTime", fp, "New best time!").gameObject).GetComponent<UILabel>();
		ll.timetobeat = Lv.L("TimeToBeat", fp);
		ll.coinstocollect = Lv.L("HelmetsCollected", fp);
		ll.combotoachieve = Lv.L("ScoreToAchieve", fp);
		ll.targetstoland = Lv.L("TargetsHit", fp);
		ll.nextButton = Lv.B("Next", fp, ll, "levelSelect").gameObject;
		ll.restartButton = Lv.B("Restart", fp, ll, "replay").gameObject;
		Lv.B("Menu", fp, ll, "goMenu");
		Lv.B("Store", fp, ll, "openStore");

		// The options panel: replay, menu, music, sound, trick, control layouts.
		Transform op = (ll.optionsPanel = Lv.G("OptionsPanel", u)).transform;
		op.localPosition = new Vector3(350, 0, 0);
		Lv.B("Replay", op, ll, "replay");
		Lv.B("Menu", op, ll, "goMenu");
		ll.musicIcon = Lv.B("Music", op, ll, "toggleMusic");
		ll.soundIcon = Lv.B("Sound", op, ll, "toggleSFX");
		// trickText holds the label's GameObject inside the ToggleTrick button, not the button
		// itself.
		ll.trickText = Lv.L("Trick", Lv.B("ToggleTrick", op, ll, "toggleTrick").transform).gameObject;
		ll.buttonLock = lockInput.gameObject;

		// Awards: the fame award panel, money (awesomes) with its own panel, stars.
		GameObject award = ll.awardPanel = Lv.G("AwardPanel", u, typeof(UITexture), typeof(AudioSource));
		award.transform.localPosition = new Vector3(-1000, 0, 0);
		Lv.P("stars", award.transform);
		GameObject mo = Lv.G("MoneyPanel", u);
		mo.transform.localPosition = new Vector3(1000, 0, 0);
		money m = ll.moneyAward = mo.AddComponent<money>();
		m.awardPanel = mo;
		m.awesomeText = Lv.L("Awesomes", mo.transform);
		m.userMoney = Lv.L("Balance", u);
		m.collect = Lv.A("collect", mo.transform);
		// Money reuses the level's tutorial board and script rather than building its own, as
		// FriendLists does.
		m.tutPanel = tut;
		m.tutScript = tutScript;

		// Messages, the friend board of challenges, the challenge button.
		ll.Messenger = Lv.Messenger();
		ll.notifications = Lv.Alert();
		// The friend board hangs at the scene root, outside the GUI.
		Transform fb = (ll.friendBoard = Lv.G("FriendBoard", null).transform);
		Lv.G("imgFriend", fb, typeof(UITexture));
		Lv.G("polySurface3", fb, typeof(MeshRenderer));
		Lv.G("FriendBoard2", fb);
		ll.challenge_btn = Lv.G("challenge_btn", u);
	}
}

// A control button's press and release messages, as the scene's buttons send them (NGUI delivers OnPress).
class ButtonMessages : MonoBehaviour
{
	public GameObject target;
	public string press, release;
	/// <summary>
	/// Sends whichever message matches isPressed, passing the flag along; the host's "press
	/// Button_Arrow_F down" sends OnPress(true), which reaches MainBody as OnGasPress(true).
	/// </summary>
	void OnPress(bool isPressed) { target.SendMessage(isPressed ? press : release, isPressed); }
}
