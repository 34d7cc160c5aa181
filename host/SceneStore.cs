// The start: the store, part of the Menu scene — the store panel (storeScript), its lists, the list item prefab, Max's preview.
using UnityEngine;

static partial class Scenes
{
	static void Store()
	{
		foreach (string h in "HelmetRedOnly HelmetThunderOnly RugbyHelmetOnly".Split(' '))
			prefabs["items/" + h] = () => Obj(h, null, typeof(MeshRenderer));
		prefabs["StoreItem"] = StoreItem;
		menuFunctions mf = GameObject.Find("Main Camera").GetComponent<menuFunctions>();
		GameObject panel = mf.store ?? (mf.store = Obj("storePanel", null));
		if (mf.storeBackdrop == null) mf.storeBackdrop = Obj("storeBackdrop", null);
		storeScript st = panel.AddComponent<storeScript>();
		mf.storeList = st; st.menuCalls = mf; st.store = panel; st.tutPanel = mf.tutPanel;
		st.carriersbuild = false; // the money list is built (the world build leaves it out)
		st.StoreItem = Engine.Asset("StoreItem");
		GameObject List(string name) { GameObject l = Obj(name, panel.transform); Obj("grid", l.transform, typeof(UIGrid)); return l; }
		st.helmetList = List("helmetList"); st.uniList = List("uniList"); st.bikeList = List("bikeList"); st.trickList = List("trickList"); st.moneyList = List("moneyList");
		UIButton Tab(string name, MonoBehaviour target, string method)
		{
			UIButton b = Obj(name, panel.transform, typeof(UIButton), typeof(UISprite), typeof(BoxCollider)).GetComponent<UIButton>();
			b.scriptWithMethodToInvoke = target; b.methodToInvoke = method;
			return b;
		}
		st.helmetBtn = Tab("helmetBtn", st, "openHelmetList"); st.uniBtn = Tab("uniBtn", st, "openUniList"); st.bikeBtn = Tab("bikeBtn", st, "openBikeList");
		st.moveBtn = Tab("tricksBtn", st, "openTrickList"); st.moneyBtn = Tab("moneyBtn", st, "openMoneyList"); Tab("closeStore", mf, "closeStore");
		st.ac = Add<UILabel>("ac", panel.transform); st.fs = Add<UILabel>("fs", panel.transform); st.sm = Add<UILabel>("sm", panel.transform); st.cashText = Add<UILabel>("cash", panel.transform);
		// Max's preview: the worn helmet under `helmet` (child 0 marks its place, "Active" is the one worn), uniform, pants and bike textures.
		Transform max = (mf.maxCharacter ?? Obj("Max", null)).transform;
		st.helmet = Obj("helmet", max); Obj("helmetPlace", st.helmet.transform); Obj("Active", st.helmet.transform);
		st.uniform = Add<MeshRenderer>("uniform", max); st.pants = Add<MeshRenderer>("pants", max); st.bike = Add<MeshRenderer>("bike", max);
		st.notifications = mf.alertBox;
	}

	// The list item storeScript instantiates: child 0 the buy/equip button (with its label), 1 name, 2 stats, 3 price; the picture; the item itself answers a click (preview).
	static GameObject StoreItem()
	{
		GameObject item = Obj("StoreItem", null, typeof(UIButton), typeof(BoxCollider));
		Add<UILabel>("label", Obj("buy_btn", item.transform, typeof(UIActionBtn), typeof(UISprite), typeof(BoxCollider)).transform);
		foreach (string n in new[] { "name", "stats", "price" }) Add<UILabel>(n, item.transform);
		Add<UITexture>("img", item.transform);
		return item;
	}
}
