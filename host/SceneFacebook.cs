// The start: the Facebook parts of the scenes — the Menu's connect/logout state, and levelSelect's friends lists panel (facebookFriendLists) that a level's Challenge button opens.
using UnityEngine;

static partial class Scenes
{
	// Menu: logged out, the logout button is hidden (GameData's /me answer swaps the two).
	static void MenuFacebook() { GameObject.Find("menu2/fblogout").transform.localScale = Vector3.zero; }

	// A friend in a list: the picture (imageLoading reads the id from its container), the name, the challenge button.
	static GameObject FriendItem()
	{
		GameObject item = Obj("friend", null, typeof(UIListItemContainer));
		Obj("img", item.transform, typeof(MeshRenderer), typeof(SimpleSprite), typeof(imageLoading));
		Add<SpriteText>("name", item.transform);
		Add<SpriteText>("label", Add<UIActionBtn>("chalenge_btn", item.transform).transform).Text = "Challenge";
		return item;
	}

	// levelSelect: career.facebookScript and its panel (dismissed until a level's Challenge opens it), lists, tabs, random button, money.
	static void FriendLists(career c)
	{
		prefabs["facebook/friend"] = FriendItem;
		facebookFriendLists f = c.facebookScript = Add<facebookFriendLists>("facebookFriendLists", null);
		f.Messenger = c.Messenger;
		f.alertBox = c.notifications;
		f.itemTab = Engine.Asset("facebook/friend");
		f.fbpanel = Add<EZUIPanel>("fbpanel", null);
		Transform p = f.fbpanel.transform;
		f.playingBtn = Add<UIRadioBtn>("playingBtn", p);
		f.notPlayingBtn = Add<UIRadioBtn>("notPlayingBtn", p);
		f.playingBtn.scriptWithMethodToInvoke = f.notPlayingBtn.scriptWithMethodToInvoke = f;
		f.playingBtn.methodToInvoke = "showPlaying";
		f.notPlayingBtn.methodToInvoke = "showNotPlaying";
		f.control2 = Add<UIScrollList>("playing", p);
		f.control = Add<UIScrollList>("notPlaying", p);
		f.randomNotification = Add<SpriteText>("count", Button("random", p, f, "challengeRandom").transform);
		Button("close", p, f.fbpanel, "Dismiss");
		f.fbpanel.gameObject.SetActive(false);
		money m = f.moneyAward = Panel("MoneyPanel", null, 1000f, 0, typeof(AudioSource), typeof(money)).GetComponent<money>();
		m.awardPanel = m.gameObject;
		m.collect = m.GetComponent<AudioSource>();
		m.awesomeText = Label("Awesomes", m.transform);
		m.userMoney = Label("Balance", null);
		// The first award outside the Menu shows a tutorial step (money.showtut): its board and the stars.
		m.tutPanel = Panel("tutPanel", null, 0, 1000f, typeof(AudioSource), typeof(playNextTut));
		Label("text", m.tutPanel.transform);
		m.tutScript = m.tutPanel.GetComponent<playNextTut>();
		m.tutScript.cont = Obj("continue", m.tutPanel.transform);
		m.tutScript.cont.SetActive(false);
		m.tutScript.bigCollider = Obj("bigCollider", m.tutPanel.transform, typeof(BoxCollider)).GetComponent<Collider>();
		Obj("PointStars", null, typeof(ParticleEmitter));
	}
}
