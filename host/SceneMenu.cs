// The start: the Menu scene — menuFunctions on Main Camera, the menu buttons and their 15 labels, options, EULA, awards, alerts, the tutorial panel.
using System.Collections.Generic;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Sets localPosition after Obj has parented the object, so x and y are offsets from the
	/// parent; with a null parent they are world coordinates, and z is always 0.
	/// </summary>
	static GameObject Panel(string name, Transform parent, float x, float y, params System.Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}
	// An EZ GUI button: a tap calls method on script.
	static UIButton Button(string name, Transform parent, MonoBehaviour script, string method)
	{
		// A tap goes through Ui.Click to AutoSpriteControlBase.Click, which uses SendMessage with
		// DontRequireReceiver, so a method name that script lacks does nothing and raises no
		// error.
		UIButton b = Add<UIButton>(name, parent);
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
		return b;
	}
	static UILabel Label(string name, Transform parent, string text = "") { UILabel l = Add<UILabel>(name, parent); l.text = text; return l; }

	static void Menu()
	{
		// Camera adds menuFunctions to the object named "Main Camera"; Store later finds
		// menuFunctions by that name, so Menu must run first, as the Menu scene's registration
		// does.
		menuFunctions m = Camera(typeof(menuFunctions)).GetComponent<menuFunctions>();
		m.transform.position = new Vector3(-4.5f, 9f, 18.3f);
		languageSelector lang = Add<languageSelector>("languageSelector", null);
		m.menu1 = Panel("menu1", null, -287f, 179.5f);
		m.menu2 = Panel("menu2", null, 0, 0);
		// GameObject.Find paths below ("options/music", "menu2/fbconnect", "menu1/storeBtn")
		// depend on these root names and on the button names in the loop, so renaming either
		// breaks those lookups.
		m.options = Panel("options", null, -1000f, 0);
		m.logo = Panel("logo", null, -368.9f, -89.16f);
		// The buttons of the 15 labels, in languageSelector's order; the first menu's labels carry a shadow.
		string[] names = { "play", "optionsBtn", "storeBtn", "more", "fbconnect", "achievements", "back2", "editor", "fblogout", "leaderboards", "career", "back", "language", "music", "sound" };
		// Pairs with names by index; the loop runs to names.Length, so a shorter methods array
		// throws IndexOutOfRangeException and extra entries are ignored.
		string[] methods = { "PlayTypeSelect", "morePress", "openStore", "morePress", "fbconnect", "openAchievements", "backPress", "editor", "fblogout", "openLeaderboards", "careerSelect", "backPress", "cycleLanguage", "toggleMusic", "toggleSFX" };
		List<GameObject> texts = new List<GameObject>();
		for (int i = 0; i < names.Length; i++)
		{
			// Index picks the parent: 0–3 go under menu1, 4–10 under menu2, 11–14 under options;
			// only index 12 ("language", cycleLanguage) targets languageSelector, all others
			// menuFunctions.
			UIButton b = Button(names[i], (i < 4 ? m.menu1 : i < 11 ? m.menu2 : m.options).transform, i == 12 ? (MonoBehaviour)lang : m, methods[i]);
			texts.Add(Add<SpriteText>("label", b.transform).gameObject);
			// The first four buttons add two texts (label, then labelShadow), so texts holds 19
			// entries and button i's label sits at 2i for i < 4, else at i + 4; "music" (13) is
			// texts[17].
			if (i < 4) texts.Add(Add<SpriteText>("labelShadow", b.transform).gameObject);
		}
		lang.Texts = texts.ToArray();
		// Adds a UISprite to the existing "music" button from the loop rather than making a new
		// object.
		m.musicIcon = GameObject.Find("options/music").AddComponent<UISprite>();
		m.soundIcon = GameObject.Find("options/sound").AddComponent<UISprite>();
		// legal and rate are made after the loop, so they are not in languageSelector's Texts.
		Button("legal", m.options.transform, m, "openEULA");
		m.eulaPanel = Panel("eulaPanel", null, 0, 542.01f);
		Button("eulaLink", m.eulaPanel.transform, m, "linkEULA");
		Button("policyLink", m.eulaPanel.transform, m, "linkPolicy");
		Button("termsLink", m.eulaPanel.transform, m, "linkTerms");
		Button("close", m.eulaPanel.transform, m, "closeEULA");
		UIButton rate = Button("rate", m.options.transform, m, "rateUs");
		// Max is a root button; Store reuses mf.maxCharacter, so Max's preview helmet, uniform,
		// pants and bike are built under this object.
		m.maxCharacter = Button("Max", null, m, "touchMax").gameObject;
		m.maxCharacter.AddComponent<Animation>();
		m.loginPanel = Obj("loginPanel", null);
		Label("label", m.loginPanel.transform);

		bonuses bonus = Add<bonuses>("bonuses", null);
		bonus.ratebonus = Label("bonus", rate.transform, "+200").gameObject;
		bonus.fbconnectBonus = Obj("bonus", GameObject.Find("menu2/fbconnect").transform);
		bonus.fbconnectBonus2 = Obj("bonus", m.loginPanel.transform);
		bonus.visitStoreBonus = Obj("bonus", GameObject.Find("menu1/storeBtn").transform);

		// The tutorial panel: its text first (GetComponentInChildren<UILabel>), the continue sign, the big collider.
		GameObject tut = Panel("tutPanel", null, 0, 204f, typeof(AudioSource), typeof(BoxCollider), typeof(playNextTut));
		Label("text", tut.transform);
		m.tutPanel = tut;
		m.tutscript = tut.GetComponent<playNextTut>();
		m.tutscript.cont = Obj("continue", tut.transform);
		// Created active and switched off at once.
		m.tutscript.cont.SetActive(false);
		m.tutscript.bigCollider = Obj("bigCollider", tut.transform, typeof(BoxCollider)).GetComponent<Collider>();

		// money sits on its award panel: iTween's oncomplete (countExtra, showtut) goes to the moved object.
		money cash = Panel("money", null, 1000f, 0, typeof(AudioSource), typeof(money)).GetComponent<money>();
		cash.awardPanel = cash.gameObject;
		cash.collect = cash.GetComponent<AudioSource>();
		cash.awesomeText = Label("awesomes", cash.transform);
		// userMoney is a root object, not a child of the award panel, so it is not moved with it.
		cash.userMoney = Label("userMoney", null);
		cash.tutPanel = tut;
		cash.tutScript = m.tutscript;
		m.moneyAward = cash;

		// messenger and Notifications move themselves (oncomplete dismissit/dismissDelay go to the popup).
		m.Messenger = Panel("Messenger", null, 0, 150f, typeof(messenger)).GetComponent<messenger>();
		Label("text", m.Messenger.transform);
		Add<UITexture>("icon", m.Messenger.transform);
		Notifications n = Panel("Notifications", null, 0, 1000f, typeof(Notifications)).GetComponent<Notifications>();
		// Starts the four strings as empty rather than null.
		n.Title = n.Text = n.btn1Title = n.btn2Title = "";
		n.spriteTitle = Label("title", n.transform);
		n.spriteText = Label("text", n.transform);
		n.btn1 = Obj("btn1", n.transform);
		Label("label", n.btn1.transform);
		n.btn2 = Obj("btn2", n.transform);
		Label("label", n.btn2.transform);
		m.alertBox = n;

		profile p = Add<profile>("profile", null);
		p.famePoints = Label("fame", p.transform);
		p.GlobalRank = Label("rank", p.transform);
		p.gameScore = Label("score", p.transform);
		Obj("updater", null, typeof(updater));
		MenuFacebook();
	}
}
