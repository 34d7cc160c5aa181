// The start: the editorHUB scene (editorOptions as the custom editor, its palette, object panel, camera buttons, level list and test drive),
// the Menu's custom levels panel (customLevelsMenu with its download field), and the editor's own prefabs.
using UnityEngine;

static partial class Scenes
{
	// An EZ GUI button: a tap calls method on target; a caption, when given, is its SpriteText.
	static T EdBtn<T>(string name, Transform parent, MonoBehaviour target, string method, string caption = null) where T : AutoSpriteControlBase
	{
		T b = Add<T>(name, parent);
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
		if (caption != null) b.gameObject.AddComponent<SpriteText>().Text = caption;
		return b;
	}
	static UIButton EdBtn(string name, Transform parent, MonoBehaviour target, string method, string caption = null) { return EdBtn<UIButton>(name, parent, target, method, caption); }
	static T EdPanel<T>(string name, Transform parent, bool shown) where T : UIPanelBase { T p = Add<T>(name, parent); p.gameObject.SetActive(shown); return p; }

	// The palette by pack (editorPacks.pack1..pack5 = GameData.editorItemsState[0..4]); each item is named after its LevelObjects prefab.
	static readonly string[][] editorPackItems = { new[] { "Coin", "Target", "Dollar", "CheckPoint", "Spikes", "FinishLine" }, new[] { "boxes" }, new string[0], new string[0], new string[0] };

	// The editor's own prefab: the boxes (a level object whose loose boxes fall in a test drive).
	static void EditorPrefabs()
	{
		prefabs["LevelObjects/boxes"] = () =>
		{
			GameObject go = Obj("boxes", null, typeof(BoxCollider), typeof(Dragable), typeof(MeshFilter));
			go.tag = "LevelObject";
			go.GetComponent<BoxCollider>().size = new Vector3(3, 3, 6);
			Transform o = Obj("object", go.transform).transform;
			for (int i = 0; i < 3; i++) Obj("box", o, typeof(BoxCollider), typeof(Rigidbody)).transform.localPosition = new Vector3(0, i, 0);
			return go;
		};
	}

	static void EditorHUB()
	{
		EditorPrefabs();
		// The editor's camera (Main Camera while editing): orthographic on the level, moved by moveEditorCamera.
		Camera cam = Camera(typeof(moveEditorCamera));
		cam.orthographic = true;
		cam.orthographicSize = 21.42f;
		cam.transform.position = new Vector3(-270, 15, -10);
		moveEditorCamera mover = cam.GetComponent<moveEditorCamera>();
		mover.editorCamera = cam;
		GameObject msg = Obj("Messenger", null, typeof(messenger));
		Add<UILabel>("text", msg.transform);
		Transform templates = Obj("Templates", null).transform;
		templates.gameObject.SetActive(false);

		// The editing GUI hangs under its camera (editCamera), so a test drive takes it away.
		Camera gui = Add<Camera>("EditCamera", null);
		Transform ui = gui.transform;
		editorOptions ed = Add<editorOptions>("Editor", null);
		ed.EditorType = editorOptions.type.customEditor;
		ed.editCamera = gui;
		ed.editorCamera = cam;
		editorInput input = Add<editorInput>("EditorInput", null);
		ed.itemsInput = input;
		mover.mainEditorScript = input;

		UIBistateInteractivePanel opts = EdPanel<UIBistateInteractivePanel>("Options", ui, false);
		ed.optionsPanel = opts;
		ed.txtField = EdBtn<UITextField>("LevelName", opts.transform, null, null, "");
		EdBtn("save", opts.transform, ed, "saveLevel", "Save");
		EdBtn("main", opts.transform, ed, "main", "New");
		EdBtn("exit", opts.transform, ed, "exit", "Exit");
		ed.toggleBtn = EdBtn<UIActionBtn>("OptionsToggle", ui, ed, "toggleOptions");
		EdBtn("test", ui, ed, "test", "Test");

		ed.screen1 = EdPanel<EZUIPanel>("Screen1", ui, true);
		EdBtn("newStage", ed.screen1.transform, ed, "newStage", "New Stage");
		EdBtn("editStages", ed.screen1.transform, ed, "editStages", "Edit Stages");
		// The player's levels: customLevels fills the list; a tap on an item goes to editorOptions.selected (info/edit, share, send), Play to customLevels.selected.
		ed.screen2 = EdPanel<EZUIPanel>("Screen2", ui, true);
		UIScrollList levels = Add<UIScrollList>("LevelsList", ed.screen2.transform);
		levels.scriptWithMethodToInvoke = ed;
		levels.methodToInvoke = "selected";
		ed.levelsList = levels;
		customLevels cl = levels.gameObject.AddComponent<customLevels>();
		cl.editorMainScript = ed;
		cl.loading = EdPanel<EZUIPanel>("Loading", ui, false);
		UIListItemContainer item = Add<UIListItemContainer>("userItem", templates);
		Transform info = Obj("info", item.transform).transform;
		Add<SimpleSprite>("img", info);
		EdBtn("edit", info, null, null, "Edit");
		Obj("gear", item.transform).transform.localScale = Vector3.zero;
		EdBtn<UIActionBtn>("share", item.transform, null, null, "Share");
		EdBtn<UIActionBtn>("send", item.transform, null, null, "Send");
		Add<SpriteText>("status", item.transform);
		EdBtn("play", item.transform, cl, "selected", "Play");
		cl.userItem = cl.downloadItem = item.gameObject;

		// Facebook friends to send a level to.
		ed.fblist = EdPanel<EZUIPanel>("FBList", ui, false);
		ed.control = Add<UIScrollList>("NotPlaying", ed.fblist.transform);
		ed.control2 = Add<UIScrollList>("Playing", ed.fblist.transform);
		ed.playingText = EdBtn("showPlaying", ed.fblist.transform, ed, "showPlaying", "Playing").GetComponent<SpriteText>();
		ed.notPlayingText = EdBtn("showNotPlaying", ed.fblist.transform, ed, "showNotPlaying", "Not playing").GetComponent<SpriteText>();
		EdBtn("closeFB", ed.fblist.transform, ed, "closeFBpanel", "Close");
		UIListItemContainer tab = Add<UIListItemContainer>("friend", templates);
		Add<SimpleSprite>("img", tab.transform);
		Add<SpriteText>("name", tab.transform);
		ed.itemTab = tab.gameObject;

		// The palette: the owned packs' items; a tap runs editorInput.createMe.
		UIScrollList palette = Add<UIScrollList>("Palette", ui);
		palette.scriptWithMethodToInvoke = input;
		palette.methodToInvoke = "createMe";
		input.editorlist = palette;
		editorPacks packs = palette.gameObject.AddComponent<editorPacks>();
		packs.itemsList = palette;
		GameObject[] Pack(int p) { return System.Array.ConvertAll(editorPackItems[p], n => Obj(n, templates, typeof(UIButton))); }
		packs.pack1 = Pack(0); packs.pack2 = Pack(1); packs.pack3 = Pack(2); packs.pack4 = Pack(3); packs.pack5 = Pack(4);

		// The picked object's panel (world space, follows the object) and the pointer input that picks and drags.
		EZUIPanel objPanel = Add<EZUIPanel>("ObjectPanel", null);
		editorObjectInput oi = Add<editorObjectInput>("ObjectInput", null);
		oi.control = palette;
		oi.guiCamera = cam.transform;
		oi.editorObjectPanel = objPanel.gameObject;
		foreach (string m in new[] { "rotateLeft", "rotateRight", "rrotateLeft", "rotateLeftBack", "drop", "duplicate", "delete", "undo" }) EdBtn(m, objPanel.transform, oi, m);

		// The camera buttons.
		foreach (string m in new[] { "right", "left", "up", "down" }) EdBtn(m, ui, mover, m);
		mover.zoomBtn = EdBtn<UIActionBtn>("zoom", ui, mover, "zoom", "1:1");

		// The test drive: its camera follows the bike; the game interface holds the controls and the way back to editing.
		Camera drive = Camera(typeof(CameraControl));
		drive.name = "TestDriveCamera";
		drive.gameObject.SetActive(false);
		ed.testDriveCamera = drive;
		GameObject game = Obj("GameInterface", null);
		game.SetActive(false);
		ed.gameInterface = game;
		EdBtn("edit", game.transform, ed, "edit", "Edit");
		EdBtn("reset", game.transform, ed, "reset", "Reset");
		ed.max = EdBike(game.transform).transform;
		drive.GetComponent<CameraControl>().target = ed.max;
		drive.GetComponent<CameraControl>().Active = true;
		Obj("ground", null, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(2000, 1, 50);
		Obj("LevelLoader", null);
		toggleGUI tg = game.AddComponent<toggleGUI>();
		tg.controlGui = game;
		tg.interfaceGui = ui.gameObject;
		tg.actionCamera = drive;
		tg.editorCamera = cam;
	}

	// The test drive's bike (under the game interface, so it rides only in a test): PlayerScript on keys with the parts it reaches, its score counter.
	static PlayerScript EdBike(Transform game)
	{
		GameObject bike = Obj("MainBody", game, typeof(Rigidbody), typeof(MeshRenderer), typeof(AudioSource));
		bike.transform.position = new Vector3(-288.8478f, 1.540314f, 0);
		bike.GetComponent<Rigidbody>().mass = 10;
		bike.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		PlayerScript ps = bike.AddComponent<PlayerScript>();
		ps.controls = PlayerScript.ControlsA.Keyboard;
		ps.accel = PlayerScript.ControlsB.none;
		Obj("Audio", bike.transform);
		ps.com = Obj("com", bike.transform).transform;
		ps.BackWheel = Add<WheelCollider>("BackWheel", bike.transform);
		ps.BackWheel.transform.localPosition = new Vector3(0, 0, -0.8f);
		ps.FrontRightWheel = Add<WheelCollider>("FrontRightWheel", bike.transform);
		ps.FrontRightWheel.transform.localPosition = new Vector3(0, 0, 0.8f);
		Obj("frame", bike.transform, typeof(BoxCollider));
		ps.bikerGO = Obj("Max_Low", bike.transform, typeof(Animation));
		ps.biker = ps.bikerGO.GetComponent<Animation>();
		Transform t = ps.bikerGO.transform;
		foreach (string n in "group1/pasted__group/pasted__pasted__Character1_Reference/Max_Hips".Split('/')) t = Obj(n, t).transform;
		t.gameObject.AddComponent<MeshRenderer>();
		ps.neck = Obj("max_Neck", ps.bikerGO.transform, typeof(BoxCollider));
		ps.neck.transform.localPosition = new Vector3(0, 1.5f, 0);
		Obj("ActiveHelmet", ps.neck.transform);
		ps.shadowProjector = Add<Projector>("shadow", bike.transform);
		ps.SlipPrefab = Obj("Slip", game, typeof(ParticleEmitter));
		ps.skid = ps.crash = ps.bump = ps.TrickSound = ps.wooHooClip = new AudioClip { name = "sound" };
		ps.starsGood = Add<ParticleEmitter>("starsGood", bike.transform);
		ps.starsPerfetc = Add<ParticleEmitter>("starsPerfect", bike.transform);
		ps.wheelsFire = Add<ParticleEmitter>("wheelsFire", bike.transform);
		ps.gui = ps.gasbtn = Obj("Controls", game);
		ps.trickBtn = Obj("Button_Trick", game, typeof(UIButton));
		Add<UILabel>("TrickText", ps.trickBtn.transform);
		Add<ParticleEmitter>("stars", ps.trickBtn.transform);
		ps.onFireGO = Obj("OnFire", game);
		ps.wheelieCounterGraphic = Obj("WheelieCounter", game, typeof(PackedSprite));
		ps.wheelieCounterAnimation = ps.wheelieCounterGraphic.GetComponent<PackedSprite>();
		ps.acProgressBar = Add<UIProgressBar>("TrickProgress", game);
		ps.acText = Add<UILabel>("AC", game); ps.fsText = Add<UILabel>("FS", game); ps.smText = Add<UILabel>("SM", game);
		ps.landingText = Add<UILabel>("Landing", game);
		scoreCount sc = ps.ScoreCount = Add<scoreCount>("Score", game);
		sc.scoreTxt = Add<UILabel>("Score_Text", game); sc.timerTxt = Add<UILabel>("Timer", game); sc.comboTxt = Add<UILabel>("Combos", game);
		sc.onFireScoreText = Add<SpriteText>("OnFireScore", game);
		bike.transform.rotation = Quaternion.Euler(0, 90, 0); // after its parts, which keep their world rotation when parented
		return ps;
	}

	// The Menu's custom levels panel: every level of customLevels.txt (customLevelsMenu), the download field, the notice panel.
	static void CustomLevelsMenu()
	{
		EditorPrefabs();
		EZUIPanel panel = Add<EZUIPanel>("customLevelsPanel", null);
		customLevelsMenu cm = Obj("customLevelsList", panel.transform, typeof(UIScrollList), typeof(customLevelsMenu)).GetComponent<customLevelsMenu>();
		UIScrollList list = cm.GetComponent<UIScrollList>();
		list.scriptWithMethodToInvoke = cm;
		list.methodToInvoke = "selected";
		EdBtn("customLevels", null, cm, "bringIn", "Custom Levels");
		EdBtn("customBack", panel.transform, cm, "levelSelectReturn", "Back");
		cm.txtField = EdBtn<UITextField>("levelIdField", panel.transform, null, null, "");
		EdBtn("download", panel.transform, cm, "downloadLevel", "Download");
		cm.loading = EdPanel<EZUIPanel>("customLoading", null, false);
		UIBistateInteractivePanel tut = Obj("customTut", null, typeof(UIBistateInteractivePanel), typeof(AudioSource), typeof(playNextTut)).GetComponent<UIBistateInteractivePanel>();
		Add<SpriteText>("text", tut.transform);
		cm.tutPanel = tut;
		cm.tutScript = tut.GetComponent<playNextTut>();
		cm.tutScript.cont = Obj("continue", tut.transform);
		cm.tutScript.cont.SetActive(false);
		Transform templates = Obj("customTemplates", null).transform;
		templates.gameObject.SetActive(false);
		UIListItemContainer item = Add<UIListItemContainer>("levelItem", templates);
		Add<SimpleSprite>("img", Obj("info", item.transform).transform);
		EdBtn("play", item.transform, null, null, "Play");
		cm.itemObj = item.gameObject;
	}
}
