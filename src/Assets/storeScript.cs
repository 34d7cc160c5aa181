/*
 * Builds and runs an in-game shop on NGUI widgets. setupItems starts the createLists coroutine,
 * which fills the helmet, uniform, bike, trick and, when carriersbuild is false, money lists from
 * GameData arrays, then slides the store panel in. Clicks on each row go to OnClick, which records
 * the clicked object in LastClicked and calls selected. selected dispatches on the active list
 * held in control and on the clicked object's name, then changes GameData money, ownership states,
 * equipped indices and stat totals and saves them. In-app purchases check connectivity first, then
 * hand off to IABAndroid; the purchase callbacks set the button text and returnState restores it
 * three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storeScript : MonoBehaviour
{
	//Game Objects
	public GameObject	control;
	public GameObject	helmetList;
	public GameObject	uniList;
	public GameObject	bikeList;
	public GameObject	trickList;
	public GameObject	moneyList;
	
	//Buttons
	public UIButton	helmetBtn;
	public UIButton	uniBtn;
	public UIButton	bikeBtn;
	public UIButton	moveBtn;
	public UIButton	moneyBtn;

	//Last object clicked
	public GameObject LastClicked;
	
	//UI Labels functions
	public UILabel	ac;
	public UILabel	fs;
	public UILabel	sm;
	public UILabel	cashText;
	
	//Fully Items stat sizes..
	private float wornAC;
	private float wornFS;
	private float wornSM;
	
	//Current items
	
	private int curHelmet;
	/// <summary>
	/// curHelmet, curUniform and curBike hold the GameData.items index of the item this store
	/// treats as equipped for each slot. They are set while building the lists from items in state
	/// 2, and on equip the old index is set back to state 1. If no item of a slot is in state 2
	/// they stay at 0.
	/// </summary>
	private int curUniform;
	private int curBike;
	
	/// <summary>
	/// Index of the equipped "trick" type entry in GameData.bikerTricks, set from state 2 during
	/// the build or on equip.
	/// </summary>
	private int curTrick;
	
	//Dressup grapics
	public GameObject helmet;
	public Renderer uniform;
	public Renderer pants;
	public Renderer bike;
	
	//Equip buttons
	UIButton helmetEquip;
	/// <summary>
	/// Action buttons of the currently equipped helmet, uniform and bike. On equip the old button
	/// is re-enabled and relabelled "EQUIP", so the matching equipped item must have been found
	/// when the list was built.
	/// </summary>
	UIButton uniformEquip;
	UIButton bikeEquip;
	
	
	//Button that naothing is currently delcaring as active!
	UIButton jumpEquiped;
	//Button that naothing is currently delcaring as active!
	UIButton trickEquiped;
	
	
	/**
	 * Gui element handling.... Alter front and back here!
	 */
	
	public GameObject	store;
	
	public Notifications notifications;
	
	public menuFunctions menuCalls;
	
	/// <summary>
	/// Row prefab cloned for every list entry. The code expects this layout: child 0 is clickable,
	/// child 1 holds the name label, child 2 the stat label, child 3 the cost label, the second
	/// UIButton in its hierarchy is the action button, and there is a UITexture for the picture.
	/// </summary>
	public GameObject StoreItem;
	
	public GameObject tutPanel;
	
	//This is the in app button that the app is currently buying...
	UIActionBtn inAppBtn;

	/** This is the world/carrier build */
	public bool carriersbuild = true;
	/// <summary>
	/// -1 means no jump is equipped. The jump buy path checks this before resetting the old jump's
	/// state.
	/// </summary>
	int curJump = -1;
	
	// Use this for initialization
	void Start ()
	{
		// Puts the helmet mesh, uniform/pants texture and bike texture for the equipped
		// GameData.helmet, uniform and bike indices on the character at scene start.
		dressMax();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void setupItems()
	{
		// If the helmet list is not showing, openList hides every other list and shows it before
		// the coroutine builds the rows.
		if (!helmetList.gameObject.activeSelf)
		{
			openList("helmetList");
		}
		StartCoroutine(createLists());
	}
	
	void showStore()
	{
		// Slides the store panel to local x -260.22 over one second with an overshoot ease. This
		// is the visible "open" step at the end of both the fresh-build path and the already-built
		// path.
		iTween.MoveTo (store, iTween.Hash ("x",-260.22f,"easetype","EaseOutBack","time",1f,"islocal",true));
	}
	
	IEnumerator createLists()
	{
		// On show, new labels should be generated according to current awesome count
		if (GameData.dollarsGot > 0)
		{
			// "#,##" groups thousands, so 1234567 becomes "1,234,567". A value of 0 would format
			// as an empty string, so zero and negative totals are written as "0" instead.
			cashText.text = "" + GameData.dollarsGot.ToString("#,##");
			
		}else
		{
			cashText.text = "0";
		}
		
		
		// Rows already exist under the helmet grid, so an earlier call has built the lists. Only
		// the cash label is refreshed, and the store is shown and reported open without adding
		// duplicates.
		if (helmetList.transform.GetChild(0).transform.childCount > 0)
		{
			showStore();
			menuCalls.storeOpenedForBusiness();
			yield break;
		}
		
		for (int i = 0; i < GameData.items.Length;	i++)
		{
			
			// Pauses at i = 0, 5, 10 and so on, including before the first row, so instantiating
			// many rows and loading their textures is spread over several frames.
			if (i % 5 == 0)
			{
				yield return new WaitForSeconds(0.001f);
			}
			
			//Create a new objecet to be added...
			GameObject item;
			
			//Lets check the size, if it is a helmet, check the item size one more time
			if (GameData.items[i].type == "helmet")
			{
				
				// The item type picks the grid, and any type other than "helmet" or "uniform" goes
				// to the bike list. The stat label shows sm + 1, so an sm of 1 reads "x2".
				item = NGUITools.AddChild(helmetList.transform.GetChild(0).gameObject,StoreItem);
				item.transform.GetChild(2).GetComponent<UILabel>().text = "Score\nMultiplier\nx" + (GameData.items[i].sm + 1);
				
				// Owned (1) and equipped (2) items overwrite GameData.fullsm in array order, so
				// the last such helmet in GameData.items sets the value, and setupStats reads it
				// afterwards.
				if (GameData.itemState[i] == 1 || GameData.itemState[i] == 2)
					GameData.fullsm = GameData.items[i].sm;
			}
			else if (GameData.items[i].type == "uniform") {
				item = NGUITools.AddChild(uniList.transform.GetChild(0).gameObject,StoreItem);
				item.transform.GetChild(2).GetComponent<UILabel>().text = "Money\nMultiplier\nx" + (GameData.items[i].fs + 1);
				
				if (GameData.itemState[i] == 1 || GameData.itemState[i] == 2)
					GameData.fullfs = GameData.items[i].fs;
			}
			else
			{
				item = NGUITools.AddChild(bikeList.transform.GetChild(0).gameObject,StoreItem);
				item.transform.GetChild(2).GetComponent<UILabel>().text = "Time\nBonus\n-" + (GameData.items[i].ac) + "s";
				
				
				if (GameData.itemState[i] == 1 || GameData.itemState[i] == 2)
					GameData.fullac = GameData.items[i].ac;
			}
			
			// Both child 0 and the row root report clicks. The row is named with its index i, so
			// selected can parse either a clicked row's own name or a button's parent name back to
			// GameData.items[i].
			UIEventListener.Get(item.transform.GetChild(0).gameObject).onClick += OnClick;
			
			//Assign the events.. Display and equip/buy
			UIEventListener.Get(item).onClick += OnClick;
			
			//Name this buddy up..
			item.name = i.ToString();
			
			//find the information about this object, and update the tool tip
			UITexture img = item.GetComponentInChildren<UITexture>();
			// Resources.Load followed by "as Texture2D" yields null when no "items/<imgName>"
			// asset exists, which leaves the row without a picture.
			img.mainTexture = Resources.Load("items/" + GameData.items[i].imgName,typeof(Texture2D)) as Texture2D;
			
			//Add item name
			item.transform.GetChild(1).GetComponent<UILabel>().text = GameData.items[i].name;
			
			//Add the item cost..
			item.transform.GetChild(3).GetComponent<UILabel>().text = GameData.items[i].price.ToString();
			
			//Now work down the list
			
			//Check if the item can be bought.
			if (GameData.itemState[i] == 0)
			{
				// State 0 means not owned: a yellow "BUY" button named "buy_btn". The collider is
				// enabled whatever the price, so a click always reaches selected, which shows the
				// "Awesomes Needed" alert when dollarsGot is short.
				UIButton btn = item.GetComponentsInChildren<UIButton>()[1];
				
				btn.gameObject.GetComponent<UISprite>().color = new Color32(255,214,0,255);
				btn.gameObject.GetComponentInChildren<UILabel>().text = "BUY";
				btn.gameObject.name = "buy_btn";
				
				//Finally check if there are enough cash to buy this
				if (GameData.items[i].price <= GameData.dollarsGot)
				{
					
					btn.collider.enabled = true;
					
				}else
				{
					btn.collider.enabled = true;
				}
				
				
				
			}else if (GameData.itemState[i] == 1)
			{	
				// State 1 means owned but not worn: a green "EQUIP" named "equip_btn", which
				// selected routes to the equip path.
				UIButton btn = item.GetComponentsInChildren<UIButton>()[1];
		
				btn.gameObject.GetComponent<UISprite>().color = new Color32(75,207,00,255);
				btn.gameObject.GetComponentInChildren<UILabel>().text = "EQUIP";
				btn.gameObject.name = "equip_btn";
				
			} else
			{
				// State 2 means worn. The index and button are kept per slot so a later equip can
				// restore them, and the collider is disabled so the worn item cannot be equipped
				// again. If several items of one slot are in state 2, the last one in the array is
				// kept.
				UIButton btn = item.GetComponentsInChildren<UIButton>()[1];
				
				if (GameData.items[i].type == "helmet")
				{
					curHelmet = i;
					helmetEquip = btn;
					
					helmetEquip.gameObject.GetComponent<UISprite>().color = new Color32(31,98,204,255);
					helmetEquip.gameObject.GetComponentInChildren<UILabel>().text = "EQUIPPED";
					
					helmetEquip.gameObject.name = "equip_btn";
					helmetEquip.collider.enabled = false;
					
				}else if (GameData.items[i].type == "uniform")
				{
					curUniform = i;
					uniformEquip = btn;
					
					uniformEquip.gameObject.GetComponent<UISprite>().color = new Color32(31,98,204,255);
					uniformEquip.gameObject.GetComponentInChildren<UILabel>().text = "EQUIPPED";
					
					uniformEquip.gameObject.name = "equip_btn";
					uniformEquip.collider.enabled = false;
				}else
				{
					curBike = i;
					bikeEquip = btn;
					
					bikeEquip.gameObject.GetComponent<UISprite>().color = new Color32(31,98,204,255);
					bikeEquip.gameObject.GetComponentInChildren<UILabel>().text = "EQUIPPED";
					
					bikeEquip.gameObject.name = "equip_btn";
					bikeEquip.collider.enabled = false;
				}
			}
			
		}
		
	
		
		// The grids only lay out their new children when Reposition runs, so this must come after
		// the item loop.
		helmetList.GetComponentInChildren<UIGrid>().Reposition();
		uniList.GetComponentInChildren<UIGrid>().Reposition();
		bikeList.GetComponentInChildren<UIGrid>().Reposition();
		
		//Align the stats..
		setupStats();
		
		// Starts at 1, so bikerTricks[0] never gets a row. The pause falls at i = 10, 20 and so
		// on, never before the first trick.
		for (int i = 1; i < GameData.bikerTricks.Length;	i++)
		{
			
			if (i % 10 == 0)
			{
				yield return new WaitForSeconds(0.001f);
			}
			
			
			//Create a new objecet to be added...
			GameObject trickItem;
			
			trickItem = NGUITools.AddChild(trickList.transform.GetChild(0).gameObject,StoreItem);
			trickItem.transform.GetChild(2).GetComponent<UILabel>().text = "Trick Score\n" + GameData.bikerTricks[i].trickScore;
			
			UIEventListener.Get(trickItem.transform.GetChild(0).gameObject).onClick += OnClick;
			//Assign the events.. Display and equip/buy
			UIEventListener.Get(trickItem).onClick += OnClick;
			
			//Name this buddy up..
			trickItem.name = i.ToString();
			
			//Add item name
			trickItem.transform.GetChild(1).GetComponent<UILabel>().text = GameData.bikerTricks[i].trickName;
			
			//Add the item cost..
			trickItem.transform.GetChild(3).GetComponent<UILabel>().text = "" + GameData.bikerTricks[i].trickCost;
			
			UITexture img = trickItem.GetComponentInChildren<UITexture>();
			// Trick pictures are looked up by trickName under "items/", not by a separate image
			// field.
			img.mainTexture = Resources.Load("items/" + GameData.bikerTricks[i].trickName,typeof(Texture2D)) as Texture2D;
			
			if (GameData.trickItemState[i] == 0)
			{
				UIButton btn = trickItem.GetComponentsInChildren<UIButton>()[1];
				
				btn.gameObject.GetComponent<UISprite>().color = new Color32(255,214,0,255);
				btn.gameObject.GetComponentInChildren<UILabel>().text = "BUY";
				btn.gameObject.name = "buy_btn";
				
				//Finally check if there are enough cash to buy this
				if (GameData.bikerTricks[i].trickCost <= GameData.dollarsGot)
				{
					
					btn.collider.enabled = true;
					
				}else
				{
					btn.collider.enabled = true;
				}
			}else if (GameData.trickItemState[i] == 1)
			{
				UIButton btn = trickItem.GetComponentsInChildren<UIButton>()[1];
				
				btn.gameObject.GetComponent<UISprite>().color = new Color32(75,207,00,255);
				btn.gameObject.GetComponentInChildren<UILabel>().text = "EQUIP";
				btn.gameObject.name = "equip_btn";
			}else
			{
				// The label of an owned-and-active trick depends on trickType. For "jump" and
				// "trick" the index and button are also recorded so the equip and buy paths can
				// swap them later. Any other type, such as "passive", only gets the "passive"
				// label.
				UIButton btn = trickItem.GetComponentsInChildren<UIButton>()[1];
				btn.gameObject.GetComponent<UISprite>().color = new Color32(31,98,204,255);
				btn.gameObject.GetComponentInChildren<UILabel>().text = "EQUIPPED";
				btn.gameObject.name = "equip_btn";
				btn.collider.enabled = false;
							
				if (GameData.bikerTricks[i].trickType == "jump")
				{
					
					curJump = i;
					jumpEquiped = btn;
					btn.gameObject.GetComponentInChildren<UILabel>().text = "active";
					
				}else if (GameData.bikerTricks[i].trickType == "trick")
				{					
					
					curTrick = i;
					trickEquiped = btn;
					btn.gameObject.GetComponentInChildren<UILabel>().text = "active";
				}else
				{
					btn.gameObject.GetComponentInChildren<UILabel>().text = "passive";
				}
				
				
				
			}
			
		}
		
		
		
		// The menu is told the store is open once the gear and trick lists exist, before the
		// optional money rows are added.
		menuCalls.storeOpenedForBusiness();
		
		
		
		
		trickList.GetComponentInChildren<UIGrid>().Reposition();
		
		
		//World build doesn't need this...
		if (!carriersbuild)
		{
				//Time to add the in app purchases.
			for (int i = 0; i < GameData.storeMoneys.Length; i++)
			{
				// Money rows pause at i = 0, 10, 20 and so on, like the other lists.
				if (i % 10 == 0)
				{
					yield return new WaitForSeconds(0.001f);
				}
				//Create new object..
				GameObject moneyItem;
				
				//First add it...
				moneyItem = NGUITools.AddChild(moneyList.transform.GetChild(0).gameObject,StoreItem);
			
					//Set the amount.. Yes there is a space padding..
					moneyItem.transform.GetChild(3).GetComponent<UILabel>().text = "Awesomes  \n +" + GameData.storeMoneys[i].storeMoneyCash + "   ";
				
				
				if (GameData.storeMoneys[i].storeMoneyName == "Unlock All")
				{
					
					moneyItem.transform.GetChild(3).GetComponent<UILabel>().text = "60 levels";
					// When unlockedAll is 1, the button text becomes "Bought". selected ignores
					// money-list clicks on a button with that text.
					if (GameData.unlockedAll == 1)
					{
						UIButton btn = moneyItem.GetComponentsInChildren<UIButton>()[1];
					
						btn.GetComponentInChildren<UILabel>().text = "Bought";
					}
				}
				
				if (GameData.storeMoneys[i].storeMoneyName == "No Ads")
				{
					
					moneyItem.transform.GetChild(3).GetComponent<UILabel>().text = "ADS \n FREE";
					// Same as above for the ads-free bundle, driven by GameData.adsFree.
					if (GameData.adsFree == 1)
					{
						UIButton btn = moneyItem.GetComponentsInChildren<UIButton>()[1];
					
						btn.GetComponentInChildren<UILabel>().text = "Bought";
					}
				
				}
				
				//Then name it...
				moneyItem.name = GameData.storeMoneys[i].storeBundleID;
								//Bundle name as a string
				moneyItem.transform.GetChild(2).GetComponent<UILabel>().text = GameData.storeMoneys[i].storeMoneyName;
			
				//Item cost, which is a string
				moneyItem.transform.GetChild(3).GetComponent<UILabel>().text = GameData.storeMoneys[i].storeMoneyCost;
							
		
				//Load the image, since its common art for both the iOS, and Android
				UITexture img = moneyItem.GetComponentInChildren<UITexture>();
				// The row is named with storeBundleID. checkConnection later passes LastClicked's
				// parent name, which is this ID, to IABAndroid.purchaseProduct.
				img.mainTexture = Resources.Load("items/" + GameData.storeMoneys[i].storeImgName,typeof(Texture2D)) as Texture2D;
			
				//Finish it up and assign the event to buy the bundle..

				UIButton bttn = moneyItem.GetComponentsInChildren<UIButton>()[1];
		
				// Only this button gets an OnClick listener, not the row. selected handles it only
				// when the button's name is "buy_btn", a name this loop does not assign.
				bttn.gameObject.GetComponent<UISprite>().color = new Color32(255,214,0,255);
				bttn.gameObject.GetComponentInChildren<UILabel>().text = "BUY";
				UIEventListener.Get(bttn.gameObject).onClick += OnClick;
			}
			
			moneyList.GetComponentInChildren<UIGrid>().Reposition();
		}
		
		// Leaves the helmet tab selected, so control is "helmetList" when the store appears.
		openHelmetList();
		
		//Show the store gui...
		showStore();
	}
	
	public void openHelmetList()
	{
		openList("helmetList");
		
	}
	
	public void openBikeList()
	{
		openList("bikeList");
		
	}
	
	public void openUniList()
	{
		openList("uniList");
		
	}
	
	public void openTrickList()
	{
		openList("trickList");
		
	}
	
	void openEditList()
	{
		openList("editList");
	}
	
	public	void openMoneyList()
	{
		openList("moneyList");
	}
	
	/// <summary>
	/// Hides all five lists and resets every tab's widget depth to 0, then shows one list, points
	/// control at it and raises its tab to depth 1 (5 for money). Any unmatched name, including
	/// "editList", falls into the money branch.
	/// </summary>
	public void openList(string name)
	{
		
		//Disable all the lists..
		helmetList.gameObject.SetActive(false);
		bikeList.gameObject.SetActive(false);
		uniList.gameObject.SetActive(false);
		trickList.gameObject.SetActive(false);
		moneyList.gameObject.SetActive(false);
		
		helmetBtn.GetComponent<UIWidget>().depth = 0;
		uniBtn.GetComponent<UIWidget>().depth = 0;
		bikeBtn.GetComponent<UIWidget>().depth = 0;
		moveBtn.GetComponent<UIWidget>().depth = 0;
		moneyBtn.GetComponent<UIWidget>().depth = 0;
		
		
		//Set the name of the next list..
		
		if (name == "helmetList")
		{
			helmetList.gameObject.SetActive(true);
			control = helmetList;
			
			helmetBtn.GetComponent<UIWidget>().depth = 1;
			
		}else if (name == "bikeList")
		{
			bikeList.gameObject.SetActive(true);
			control = bikeList;
			
			bikeBtn.GetComponent<UIWidget>().depth = 1;
			
		}else if (name == "uniList")
		{
			uniList.gameObject.SetActive(true);
			control = uniList;
			uniBtn.GetComponent<UIWidget>().depth = 1;
			
		}else if (name == "trickList")
		{
			trickList.gameObject.SetActive(true);
			control = trickList;
			
			moveBtn.GetComponent<UIWidget>().depth = 1;
			
		}else
		{
			moneyList.gameObject.SetActive(true);
			control = moneyList;
			
			moneyBtn.GetComponent<UIWidget>().depth = 5;
		}
	}
	
	/**
	 * 
	 * This handles the helmet -> uni -> bike dressup..
	 */
	
	
	void dressMax()
	{
		
		// Three helmet items map to separate "...Only" prefabs, and every other helmet uses its
		// item name as the prefab name under Resources/items.
		GameObject helmetObj;
		
		string helmetMesh = "";
		
		if (GameData.items[GameData.helmet].item == "HelmetRed") { helmetMesh = "HelmetRedOnly"; }
		else if (GameData.items[GameData.helmet].item == "HelmetThunder") { helmetMesh = "HelmetThunderOnly"; }
		else if (GameData.items[GameData.helmet].item == "RugbyHelmet") { helmetMesh = "RugbyHelmetOnly";	}
		else { helmetMesh = GameData.items[GameData.helmet].item; 	}

		// The new helmet is aligned to the helmet anchor's first child. It is added as the last
		// child, so GetChild(0) keeps pointing at the same anchor on later swaps.
		helmetObj = (GameObject)Instantiate(Resources.Load("items/"+helmetMesh,typeof(GameObject)));
		helmetObj.transform.parent = helmet.transform;
		helmetObj.transform.rotation = helmet.transform.GetChild (0).rotation;
		helmetObj.transform.position = helmet.transform.GetChild(0).position;
		helmetObj.transform.localScale = new Vector3 (1f,1f,1f);

		//Destroy ACTIVE mech
		Destroy (helmet.transform.FindChild("Active").gameObject);	
		//Set to active
		helmetObj.gameObject.name = "Active";
		
		
		// The shirt and pants renderers get the same texture from the uniform item's name.
		uniform.material.mainTexture = (Texture2D)Resources.Load("items/"+GameData.items[GameData.uniform].item,typeof(Texture2D));
		pants.material.mainTexture = (Texture2D)Resources.Load("items/"+GameData.items[GameData.uniform].item,typeof(Texture2D));
		
		bike.material.mainTexture = (Texture2D)Resources.Load("items/"+GameData.items[GameData.bike].item,typeof(Texture2D));
		
		if (GameData.debug)
		{
			Debug.Log("---------------\nItems Length:" + GameData.items.Length+"\nUniform id:"+GameData.uniform+"\nUniform string:"+GameData.items[GameData.uniform].item+"\nuniform.material.mainTexture:"+uniform.material.mainTexture);
		}

	}
	
	//Check if the object clicked was in the wrong list...
	void checkStats(string id)
	{
		// int.Parse throws a FormatException on a non-numeric id, so callers pass a row name or a
		// parent name that holds an item index.
		int itemIndex = int.Parse(id);
		
		//A weird reference table that matches only the mesh attached to the character...
		Dictionary<string,int> meshRef = new Dictionary<string,int>();
		
		meshRef.Add("helmet",GameData.helmet);
		meshRef.Add("uniform",GameData.uniform);
		meshRef.Add("bike",GameData.bike);
		
		//For each item, check what category it was, hence helmet == helmet etc
		switch (GameData.items[itemIndex].type)
		{
			// Applies the same visual swap as dressMax, but for the given index and only for that
			// item's slot. GameData.helmet, uniform and bike are not changed, so a preview does
			// not count as equipping.
			case "helmet":

				//Get the new object...
				GameObject helmetObj;
				
				string helmetMesh = "";
				
				if (GameData.items[itemIndex].item == "HelmetRed") { helmetMesh = "HelmetRedOnly"; }
				else if (GameData.items[itemIndex].item == "HelmetThunder") { helmetMesh = "HelmetThunderOnly"; }
				else if (GameData.items[itemIndex].item == "RugbyHelmet") { helmetMesh = "RugbyHelmetOnly";	}
				else { helmetMesh = GameData.items[itemIndex].item; 	}

				helmetObj = (GameObject)Instantiate(Resources.Load("items/"+helmetMesh,typeof(GameObject)));
				helmetObj.transform.parent = helmet.transform;
				helmetObj.transform.rotation = helmet.transform.GetChild (0).rotation;
				helmetObj.transform.position = helmet.transform.GetChild(0).position;
				helmetObj.transform.localScale = new Vector3 (1f,1f,1f);
				
				//Destroy ACTIVE mech
				Destroy (helmet.transform.FindChild("Active").gameObject);	
				//Set to active
				helmetObj.gameObject.name = "Active";
				
			break;
				
			case "uniform":
				
				print ("items/"+GameData.items[itemIndex].item);
				uniform.material.mainTexture = (Texture2D)Resources.Load("items/"+GameData.items[itemIndex].item,typeof(Texture2D));
				pants.material.mainTexture = (Texture2D)Resources.Load("items/"+GameData.items[itemIndex].item,typeof(Texture2D));
			
			break;
			
			case "bike":
			
				bike.material.mainTexture = (Texture2D)Resources.Load("items/"+GameData.items[itemIndex].item,typeof(Texture2D));
			
			break;
		}
		
		
	}
	
	void setupStats()
	{
		// The totals come from GameData.full*, which createLists and the buy path keep up to date.
		wornSM = GameData.fullsm;
		wornFS = GameData.fullfs;
		wornAC = GameData.fullac;
		
		
		//Add an ecxtra ontop of the sums to make this better
		//worn
		wornSM++;
		wornFS++;
		
		ac.text = "TIME -" + wornAC;
		fs.text = "MONEY x" + wornFS;
		sm.text = "COMBOS x" + wornSM;
	}
	
	void showTut(int id)
	{
		// Outside menu state 2 the tutorial panel is tweened to local y 250 and nothing else
		// happens. With ignoretimescale the tween still runs while the game is paused.
		if (menuCalls.menuShowing != 2)
		{
			
		
			//Show the tutorial objects..
			iTween.MoveTo (tutPanel,iTween.Hash ("y",250f,"time",1f,"easetype","EaseInBack","ignoretimescale",true,"islocal",true));
			return;
		}
		
		UILabel tutText = tutPanel.GetComponentInChildren<UILabel>();
					
		//Show the second tut..
		if (GameData.tutorialFlags[2] == 0 && GameData.tutorialFlags[1] == 1 && id == 1)
		{
			
			//Then show the first of the tutorial text..
			string storeTut = LanguageModule.returnText(6);
			
			//Then show the tutorial panel..
			tutText.text = storeTut;
			iTween.MoveTo (tutPanel,iTween.Hash ("y",-86.93f,"time",0.5f,"easetype","EaseOutBack","ignoretimescale",true,"islocal",true));
			GameData.tutorialFlags[2] = 1;
			GameData.tutorialFlags[3] = 1;
		}
		
		if (GameData.tutorialFlags[3] == 0 && GameData.tutorialFlags[1] == 1 && id == 2)
		{
			
			//Then show the first of the tutorial text..
			string storeTut = LanguageModule.returnText(7);
			
			//Then show the tutorial panel..
			tutText.text = storeTut;
			iTween.MoveTo (tutPanel,iTween.Hash ("y",-86.93f,"time",0.5f,"easetype","EaseOutBack","ignoretimescale",true,"islocal",true));
			GameData.tutorialFlags[2] = 1;
			GameData.tutorialFlags[3] = 1;
			
			tutPanel.transform.GetComponent<playNextTut>().playNext(4);
			
			
		}
		
		
		//Tut 3 should be shown when a stunt is bought..
		if (GameData.tutorialFlags[2] == 1 && GameData.tutorialFlags[3] == 1 && GameData.tutorialFlags[5] == 0 && id == 3)
		{
			//Setup the new language tut
			//Then show the first of the tutorial text..
			string storeTut = LanguageModule.returnText(9);
			
			//Then show the tutorial panel..
			tutText.text = storeTut;
			iTween.MoveTo (tutPanel,iTween.Hash ("y",-86.93f,"time",0.5f,"easetype","EaseOutBack","ignoretimescale",true,"islocal",true));
			
			
			GameData.tutorialFlags[4] = 1;
			GameData.tutorialFlags[5] = 1;
			
			tutPanel.collider.enabled = true;
			
			tutPanel.transform.GetComponent<playNextTut>().playNext(12);
		}
		
		
		
	}
	
	void alertButtonClicked (string text)
	{
		// Only the "Buy" answer of an alert leads anywhere, to the money list.
		if (text == "Buy")
		{
			openMoneyList();
		}
	}
	
	void clickedBuy(GameObject go)
	{
		openMoneyList();
		notifications.Dismiss();
		
	}
	
	/// <summary>
	/// OK callback for the "Awesomes Needed" alerts in selected; it just closes the alert.
	/// </summary>
	void clickedPlay(GameObject go)
	{
		notifications.Dismiss();
	}
	
	
	
	
	/// <summary>
	/// Dispatches on control, the active list, and then on LastClicked.name. "buy_btn" and
	/// "equip_btn" buttons find their data index by parsing the parent row's name, so those buttons
	/// must be direct children of a row named by createLists.
	/// </summary>
	public void selected()
	{
		if (control.name == "editList")
		{
			//check which object was LastClicked ..
			switch (LastClicked.name)
			{
				case "selection":
				//Something was clicked to open it up..
				checkStats(LastClicked.name);
				break;
				
				case "buy_btn":

				// Editor items use the same "buy_btn" name as other rows, but price and state come
				// from GameData.editorItems and editorItemsState. The button ends as "opened" and
				// disabled after a successful buy.
				int curPrice = GameData.editorItems[int.Parse(LastClicked.transform.parent.name)].editorItemPrice;
				
				if (curPrice <= GameData.dollarsGot)
				{
					GameData.dollarsGot -= curPrice;
					
					GameData.editorItemsState[int.Parse(LastClicked.transform.parent.name)] = 1;
					
					LastClicked.GetComponentInChildren<UILabel>().text = "opened";
					
					LastClicked.collider.enabled = false;
					
					if (GameData.dollarsGot > 0)
					{
						cashText.text = "" + GameData.dollarsGot.ToString("#,##");
					}else
					{
						cashText.text = "0";
					}
					GameData.saveState(this);
				}
				break;
			}
		}
		
		
		//Code for a clicked item...
		if (control.name == "helmetList" || control.name == "uniList" || control.name == "bikeList")
		{
			
			//Determine what sort of item was clicked on so its treated difernetly
			int theitem;
			// A numeric name means the row itself was clicked rather than its button. That is a
			// preview: checkStats dresses the character, state is saved, and the method returns
			// before the button switch and the final save.
			bool isItem = int.TryParse(LastClicked.name,out theitem);
			
			//If not a number, find the drop down and equip it
			Debug.Log (theitem);
			if (isItem)
			{
				
				checkStats(LastClicked.name);
				GameData.saveState(this);
				return;
			}
			
			
			switch (LastClicked.name)
			{
				case "buy_btn":
				
				//If there is not enough money for the item, then alert the user.
				if (GameData.items[int.Parse(LastClicked.transform.parent.name)].price > GameData.dollarsGot)
				{
					
					//Show the alert pop up..
					notifications.showAlertWithButtons("Awesomes Needed","You need " + (GameData.items[int.Parse(LastClicked.transform.parent.name)].price - GameData.dollarsGot) + " more Awesomes to buy this equipment.","OK",new UIEventListener.VoidDelegate(clickedPlay));
				}else
				{
					//Achievements
					int gearPurchased;
					
					// A lifetime purchase counter kept in PlayerPrefs drives the achievements.
					// Progress is count / 10 * 100, so the 3rd purchase posts 30. Nothing here
					// caps it, so the 12th posts 120.
					gearPurchased = PlayerPrefs.GetInt ("gearPurchased") + 1;
					PlayerPrefs.SetInt("gearPurchased", gearPurchased);
					if (gearPurchased == 1)
					{
						GameData.postAchiev("gearingup",100,"Gearing Up","10 points for purchasing your first gear");
					}
					GameData.postProgress("fashionvictim",(gearPurchased/10.0)*100);			
					
					
					// Certain fixed item indices belong to gear sets. Each purchase of one bumps
					// that set's counter, and progress is count / set size * 100, so the second of
					// three skeleton pieces posts about 66.7.
					switch (int.Parse(LastClicked.transform.parent.name))
					{
						//Skeleton 1,2, and 3
						case 29:
						case 30:
						case  9:
							
							int skeletonPurchased;
							
							skeletonPurchased = PlayerPrefs.GetInt ("SkeletonSet") + 1;
							PlayerPrefs.SetInt("SkeletonSet", skeletonPurchased);
							
							GameData.postProgress("skeletonset",(skeletonPurchased/3.0)*100);						
							
							break;
						
						//Spartan pieces
						case 17:
						case 27:
						case  7:
							
							int spartanPurchased;
							
							spartanPurchased = PlayerPrefs.GetInt ("SpartanSet") + 1;
							PlayerPrefs.SetInt("SpartanSet", spartanPurchased);
							
							GameData.postProgress("SpartanSet",(spartanPurchased/3.0)*100);		
							
							break;
						
						//Pizza set
						case 21:
						case 11:
							
							int pizzaSet;
							
							pizzaSet = PlayerPrefs.GetInt ("PizzaSet") + 1;
							PlayerPrefs.SetInt("PizzaSet", pizzaSet);
							
							GameData.postProgress("PizzaSet",(pizzaSet/2.0)*100);		
							
							
							break;
							
						//Footballer
						case 19:
						case 26:
						case  6:
							
							int footballSet;
							
							footballSet = PlayerPrefs.GetInt ("FootballSet") + 1;
							PlayerPrefs.SetInt("FootballSet", footballSet);
							
							GameData.postProgress("FootballSet",(footballSet/3.0)*100);		
							
							break;
						
						//Angel none motard + motard silver wings
						case  8:
						case 10:
							
							break;
					
					}
					
					
					// Money is taken, and the item becomes owned (state 1) but not worn.
					GameData.dollarsGot -= GameData.items[int.Parse(LastClicked.transform.parent.name)].price;
					
					GameData.itemState[int.Parse(LastClicked.transform.parent.name)] = 1;

					//Update the stat if its more than the rest...
					if (control.name == "helmetList")
					{
						if (GameData.items[int.Parse(LastClicked.transform.parent.name)].sm > GameData.fullsm)
						{
							GameData.fullsm = GameData.items[int.Parse(LastClicked.transform.parent.name)].sm;
						}													
					
					}else if (control.name == "uniList")
					{
						if (GameData.items[int.Parse(LastClicked.transform.parent.name)].fs > GameData.fullfs)
						{
							GameData.fullfs = GameData.items[int.Parse(LastClicked.transform.parent.name)].fs;
						}					
					}else
					{
						if (GameData.items[int.Parse(LastClicked.transform.parent.name)].ac > GameData.fullac)
						{
							GameData.fullac = GameData.items[int.Parse(LastClicked.transform.parent.name)].ac;
						}				
					}
	
					//Update for fullsize
					setupStats();
				
					// Renaming to "equip_btn" sends the next click on this button to the equip
					// case.
					LastClicked.GetComponentInChildren<UILabel>().text = "EQUIP";
					LastClicked.collider.enabled = true;
					LastClicked.name = "equip_btn";
					
					if (GameData.dollarsGot > 0)
					{
						cashText.text = "" + GameData.dollarsGot.ToString("#,##");
					}else
					{
						cashText.text = "0";
					}
				
				
					// Buying a helmet priced exactly 300 asks for tutorial step 1. Every other
					// purchase asks for step 2, and showTut decides from the flags whether either
					// appears.
					if (control.name == "helmetList" && GameData.items[int.Parse(LastClicked.transform.parent.name)].price == 300)
					{
						showTut(1);
					}else
					{
						showTut(2);
					}
				}
				break;
				
				// Equipping sets the slot's GameData index, puts the previous item back to state 1
				// and the new one to 2, restores the previous button to "EQUIP", and keeps the
				// clicked button as the slot's equipped button.
				case "equip_btn":
				
					//Store the item as the active battler gear
					string type = GameData.items[int.Parse(LastClicked.transform.parent.name)].type;
					
					if (type == "helmet")
					{
						GameData.helmet = int.Parse(LastClicked.transform.parent.name);
						
						GameData.itemState[curHelmet] = 1;
					
						GameData.itemState[GameData.helmet] = 2;
						curHelmet = GameData.helmet;

						helmetEquip.collider.enabled = true;
						helmetEquip.name = "equip_btn";
						helmetEquip.GetComponentInChildren<UILabel>().text = "EQUIP";
						
						helmetEquip = LastClicked.GetComponent<UIButton>();
						
					}else if (type == "uniform")
					{
						GameData.uniform = int.Parse(LastClicked.transform.parent.name);
						
						GameData.itemState[curUniform] = 1;
					
						GameData.itemState[GameData.uniform] = 2;
						curUniform = GameData.uniform;

						uniformEquip.collider.enabled = true;
						uniformEquip.GetComponentInChildren<UILabel>().text = "EQUIP";
						uniformEquip.name = "equip_btn";
						
						uniformEquip = LastClicked.GetComponent<UIButton>();
					}else
					{
						GameData.bike = int.Parse(LastClicked.transform.parent.name);
						
						GameData.itemState[curBike] = 1;
					
						GameData.itemState[GameData.bike] = 2;
						curBike = GameData.bike;

						bikeEquip.collider.enabled = true;
						bikeEquip.GetComponentInChildren<UILabel>().text = "EQUIP";
						bikeEquip.name = "equip_btn";
						bikeEquip = LastClicked.GetComponent<UIButton>();
						
						bikeEquip = LastClicked.GetComponent<UIButton>();
					}
					
					//Show the equip tut if its available...

					showTut(3);
					
					// The new worn button is disabled until another item replaces it. checkStats
					// then dresses the character and setupStats refreshes the labels.
					LastClicked.collider.enabled = false;
				
					LastClicked.GetComponentInChildren<UILabel>().text = "equipped";
					
					checkStats(LastClicked.transform.parent.name);	
					
				
					//What to equip this item
					setupStats();
					
				break;
			}
			
		}else if (control.name == "trickList")
		{
			switch (LastClicked.name)
			{
				case "buy_btn":
				

				//If there is not enough money for the item, then alert the user.
				if (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickCost > GameData.dollarsGot)
				{
					//Show the alert pop up..
					notifications.showAlertWithButtons("Awesomes Needed","You need " + (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickCost - GameData.dollarsGot) + " more Awesomes to buy this equipment.","OK",new UIEventListener.VoidDelegate(clickedPlay));
				}else
				{
					GameData.dollarsGot -= GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickCost;
					
					
					// Passive tricks are bought straight into state 2 and never become equippable.
					// Only the names Wheelie, Air2 and Flip2 change GameData settings, and any
					// other passive name only changes its state.
					if (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickType == "passive")
					{
						//One time passive upgrades!
						//Will update the ingame script...
						GameData.trickItemState[int.Parse(LastClicked.transform.parent.name)] = 2;
						
						LastClicked.collider.enabled = false;
						LastClicked.GetComponentInChildren<UILabel>().text = "passive";
						
						print (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickName);
						//Check what the upgrades do..
						switch (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickName)
						{
								case "Wheelie":
									
									//Let the player wheelie ...
									GameData.canDoWheelie = 1;
									
								break;
								
								case "Air2":
									
									//Let the player get a little extra control in the air...
									GameData.doubleControl = 2f;
									
								break;
								
								case "Flip2":
								
									//Let the player see double!
									GameData.doubleFlip = 2;
									
									break;
						}
						
					}
					
					//One time activated tricks..
					if (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickType == "trick")
					{
						
						GameData.trickItemState[int.Parse(LastClicked.transform.parent.name)] = 1;
						
						LastClicked.collider.enabled = true;
						LastClicked.name = "equip_btn";
						LastClicked.GetComponentInChildren<UILabel>().text = "EQUIP";
					}
					
					// A bought jump is equipped at once. The previous jump goes back to state 1
					// when curJump is not -1, its button is re-enabled, and jumpCount is set from
					// the name: Jump, Jump2 and Jump3 give 1, 2 and 3. Other names leave it
					// unchanged.
					if (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickType == "jump")
					{
						
						GameData.trickItemState[int.Parse(LastClicked.transform.parent.name)] = 2;
						
						LastClicked.collider.enabled = false;
						LastClicked.GetComponentInChildren<UILabel>().text = "active";
						LastClicked.name = "equip_btn";
							
						if (curJump != -1)
							GameData.trickItemState[curJump] = 1;
						
						
						curJump = int.Parse(LastClicked.transform.parent.name);
						GameData.trickItemState[curJump] = 2;
						
						//If we have a previous button, lets update it.
						if (jumpEquiped != null)
						{
							jumpEquiped.collider.enabled = true;
		
							jumpEquiped.GetComponentInChildren<UILabel> ().text = "EQUIP";
							jumpEquiped.name = "equip_btn";
							
						}
						
						jumpEquiped = LastClicked.GetComponent<UIButton>();
						
						
						
						switch (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickName)
						{
							case "Jump":
								
								GameData.jumpCount = 1;
								
								break;
							
							case "Jump2":
							
								GameData.jumpCount = 2;
							
							break;
							
							case "Jump3":
							
								GameData.jumpCount = 3;
							
								break;
							
						}
						
					}
				
					if (GameData.dollarsGot > 0)
					{
						cashText.text = "" + GameData.dollarsGot.ToString("#,##");
					}else
					{
						cashText.text = "0";
					}
				}
				break;
				
				case "equip_btn":
				
					// Buying a jump equips it at once, so reaching an owned jump's "EQUIP" button
					// means another jump is already equipped. That is why curJump and jumpEquiped
					// are used here without the checks in the buy path.
					string type = GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickType;
					
					if (type == "jump")
					{
						GameData.trickItemState[curJump] = 1;
						
						curJump = int.Parse(LastClicked.transform.parent.name);
						
						GameData.trickItemState[curJump] = 2;

						jumpEquiped.collider.enabled = true;
						jumpEquiped.GetComponentInChildren<UILabel> ().text = "EQUIP";
						jumpEquiped = LastClicked.GetComponent<UIButton>();
						
						jumpEquiped.name = "equip_btn";
						
						switch (GameData.bikerTricks[int.Parse(LastClicked.transform.parent.name)].trickName)
						{
							case "Jump":
								
								GameData.jumpCount = 1;
								
								break;
							
							case "Jump2":
							
								GameData.jumpCount = 2;
							
							break;
							
							case "Jump3":
							
								GameData.jumpCount = 3;
							
								break;
							
						}
					}else if (type == "trick")
					{
					
						GameData.trickItemState[curTrick] = 1;
						
						if (trickEquiped != null)
						{
							trickEquiped.collider.enabled = true;
							trickEquiped.GetComponentInChildren<UILabel> ().text = "EQUIP";
						}
						
						trickEquiped = LastClicked.GetComponent<UIButton>();
						
						curTrick = int.Parse(LastClicked.transform.parent.name);
						
						GameData.trickItemState[curTrick] = 2;
						
						// activeBikerTrick records which "trick" entry is in use, alongside its
						// state of 2.
						GameData.activeBikerTrick = int.Parse(LastClicked.transform.parent.name);
					}
					// Whatever the type, the clicked equip button ends disabled and labelled
					// "active".
					LastClicked.collider.enabled = false;
					LastClicked.GetComponentInChildren<UILabel>().text = "active";
				break;
			}
		}else if (control.name == "moneyList")
		{
			switch (LastClicked.name)
			{
				case "buy_btn":
				
					// Buttons already showing "Bought" are skipped. The clicked button's
					// UIActionBtn is kept in inAppBtn, so every purchase callback and returnState
					// write to it.
					if (LastClicked.GetComponentInChildren<UILabel>().text != "Bought")
					{
		
						inAppBtn = LastClicked.GetComponent<UIActionBtn>();
						Debug.Log(inAppBtn.Text);
						
					
						inAppBtn.Text = "Buying";
					
					
						/**
						 * Depending on store type, start the purchase handler
						 */
						if (GameData.store == 1 || GameData.store == 0)
						{
							HandleIABAndroidManagerbillingSupportedEvent(true);
						}
					}
					
				break;
			}
			
		}
		// Saved after every click that reaches this point. The preview path returned earlier after
		// its own save.
		GameData.saveState(this);
	}
	
	void HandleIABAndroidManagerbillingSupportedEvent (bool obj)
	{
		if (obj)
		{
			// A plain web request is used as a connectivity probe before the purchase starts.
			WWW www = new WWW("http://www.google.com");
			StartCoroutine(checkConnection(www));
		}else
		{
			inAppBtn.Text = "Failed";
		}
	}
	
	IEnumerator checkConnection(WWW www)
	{
		// Yielding the WWW waits until the request finishes. A non-null error counts as offline.
		yield return www;
		
		if (www.error != null)
		{
			print ("Failed to connect to internet");
			inAppBtn.Text = "No Internet";
			StartCoroutine(returnState(0));
		}else
		{
			print ("Connected to internet");
			// The product ID is the money row's name, read through LastClicked, so LastClicked
			// must still be the purchase button at this point.
			IABAndroid.purchaseProduct(LastClicked.transform.parent.name, gameObject);
		}
		
	}
	
	void HandleAmazonIAPManagerpurchaseFailedEvent (string obj)
	{
		// "Already Entitled" is treated as a purchase. The remove-ads and unlock-all bundle IDs
		// set their GameData flags, and returnState(1) leaves those buttons at "Bought".
		if (obj == "Already Entitled")
		{
			
			string purchase = LastClicked.transform.parent.name;
						
			inAppBtn.Text = "Bought";
			
			switch (purchase)
			{
				case "com.zalrizo.maxawesome.android.rowkindle.removeads":
				
					GameData.adsFree = 1;
				
					break;
			
				case "com.zalrizo.maxawesome.android.rowkindle.unlockall":
				
					GameData.unlockedAll = 1;
				
					break;
			}
			GameData.saveState(this);
			StartCoroutine(returnState(1));
		}else
		{
			
			inAppBtn.Text = "Failed";
			
			StartCoroutine(returnState(0));
		}
		
	}
	
	void purchaseSuccess(string id, string receipt, int quant)
	{
		inAppBtn.Text ="Bought";
		
		// The button shows "Bought" for three seconds, then returnState(0) sets it back to "Buy".
		StartCoroutine(returnState(0));
	}
	void receiptValidationSuccessful()
	{
		inAppBtn.Text = "Bought";
		
		StartCoroutine(returnState(0));
	}

	void receiptValidationFailed(string error)
	{
		print ("Error:" + error);
		inAppBtn.Text = "Failed";
		
		StartCoroutine(returnState(0));
	}
	
	void purchaseFailed(string error)
	{
		print ("Error:" + error);
		inAppBtn.Text = "Failed";
		
		StartCoroutine(returnState(0));
	}
	
	void purchaseCanceled(string error)
	{
		inAppBtn.Text = "Canceled";
		
		StartCoroutine(returnState(0));
	}
	
	IEnumerator returnState(int success)
	{
		// WaitForSeconds uses scaled time, so the reset happens three game seconds after the
		// callback. LastClicked is read only after the wait.
		yield return new WaitForSeconds(3);

		string purchase = LastClicked.transform.parent.name;


		Debug.Log(purchase);
		
		// On success the button resets to "BUY" unless the product is one of the listed one-time
		// unlocks, which keep "Bought". Every other outcome resets it to "Buy".
		if (success == 1)
		{
			if (	purchase != 		"com.zalrizo.maxspeed.unlockall" 							&& 
					purchase != 		"com.zalrizo.maxawesome.android.rowgplay.removeads" 		&& 
					purchase != 		"com.zalrizo.maxawesome.android.rowgplay.unlockall" 		&& 
					purchase != 		"com.zalrizo.maxawesome.android.rowkindle.removeads" 		&&
					purchase != 		"com.zalrizo.maxawesome.android.rowkindle.unlockall")
						
			{
				inAppBtn.Text = "BUY";
			}
		}else
		{
			inAppBtn.Text = "Buy";
		}
		
		// inAppBtn is cleared, so a later purchase callback has no button until the next buy click
		// sets it again.
		inAppBtn = null;
		
		cashText.text = GameData.dollarsGot > 0 ? "" + GameData.dollarsGot.ToString("#,##") : "0";
	}
	
	/// <summary>
	/// Every listener attached in createLists ends here. The clicked object becomes LastClicked
	/// before selected runs, and the purchase callbacks read it afterwards.
	/// </summary>
	void OnClick(GameObject go)
	{
		Debug.Log ("click registered");
		LastClicked = go;
		selected();
	}
}
