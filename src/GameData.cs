/*
 * Central static store of the game's progress, settings, catalogs and social state, backed by
 * PlayerPrefs. init builds the fixed catalogs (gear, tricks, editor packs, money bundles) and
 * wires the Facebook callbacks. loadState then either restores saved values over those defaults
 * or, on a first run, calls initUser, which resets counters and saves. saveState writes everything
 * back, and initUser and the graph reply handler both call it. Facebook replies arrive in one
 * handler that dispatches on LastCustomRequest: a friends request is followed by a profile
 * request, whose result is posted to a server through a coroutine on the lazily created Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Constant page indices 0 to 4, declared const so they can serve as switch labels.
/// </summary>
public static class STORE_PAGE { public const int DREW = 0, JAKE = 1, LUPE = 2, FILE = 3, TONY = 4; }

/// <summary>
/// Derives from MonoBehaviour so that a live component exists to run coroutines; all data and
/// methods are static.
/// </summary>
public class GameData : MonoBehaviour {

	/// <summary>
	/// Lazily creates a GameObject named "GameData" carrying this component and marks it
	/// DontDestroyOnLoad, so it survives scene loads. Static methods such as the profile handler
	/// use it to call StartCoroutine. If WaitForRequest later destroys that object and clears
	/// instance, the next access builds a fresh one.
	/// </summary>
	public static GameData Instance
	{
		get{ 
			if (instance == null) {
				GameObject go = new GameObject ();
				instance = go.AddComponent<GameData> ();
				go.name = "GameData";
				DontDestroyOnLoad (go);
			}
			return instance;
		}
	}

	//-----------------GENERAL-----------
	public static bool debug = false;
	public static int unlockedAll = 0;
	public static int adsFree = 0;
	//Store 0-Quarenix 1-Maxplay 2-Quarenix+Kindle 3-Maxplay+Kindle 4-Amazon
	public static int store = 1;
	public static float clv = 0.1f;
	public static float waitingTime = 0f;
	//--------------NETWORK-----------
	public static string detail = string.Empty;
	public static string UserID = "carrieruser";
	
	public static FileInfo theSourceFile = null;
	public static TextReader reader = null;
	
	public static TextReader reader2 = null;
	private static GameData instance = null;
	/// <summary>
	/// init returns early when this is 1; nothing in this class sets it to 1.
	/// </summary>
	public static int inited = 0;
	/// <summary>
	/// Saved and loaded as a pair with buttonsDefault; saveState writes both only while
	/// buttonsDefault is non-null.
	/// </summary>
	public static Vector3[] buttonsPositions;
	public static Vector3[] buttonsDefault;
	
	public static string levelToLoad = "level 1";
	public static string clickedChallengesOf = string.Empty;
	public static bool localLoading = true;
	/// <summary>
	/// Guard so initDelegates subscribes the Facebook handlers only once; without it each call
	/// would add another subscription and every reply would be handled again per extra
	/// subscription.
	/// </summary>
	private static int StoreKitDelegates = 0;
	public static int menuStoreIsOpen = 0;
	/// <summary>
	/// Set by resetAdTimer to two minutes after the current local time.
	/// </summary>
	public static DateTime interstitialAdTime;
	public static int adsCount = 0;
	public enum levelType {career=0, custom};
	public static levelType Type = levelType.career;
	
	//REGULAR GAME DATA
	public enum GameStatus {Play=0, Editor, Menu=Play};
	/// <summary>
	/// Menu is declared equal to Play, so Mode == GameStatus.Menu holds whenever Mode is Play.
	/// </summary>
	public static GameStatus Mode = GameStatus.Play;
	public static int money = 0;
	public static int fame = 0; //fame points are saved
	public static int dollarsGot = 0; //dollars unlocked are saved
	public static int dollarsToReceive = 0; //transient score between dollars unlocked and when sent
	public static int doubleFlip = 1;
	public static float doubleControl = 1.0f;
	public static int canDoWheelie = 0;
	//Objectives
	public static int jumpCount = 1;
	/// <summary>
	/// init overwrites this default according to store: 75 for 0 to 3, 150 for 4; any other store
	/// value keeps 100.
	/// </summary>
	public static int objectiveAwardMoney = 100;
	public static float ac = 2.0f, fs =2.0f, sm=1.1f;
	/// <summary>
	/// Persisted through the fullac, fullfs and fullsm keys in saveState and loadState.
	/// </summary>
	public static float fullac, fullfs, fullsm;
	//---GLOBAL VARIABLES
	public static int gameScore;
	public static int pressTutorial = 0;
	
	//------Player Attires
	public static int helmet = 0, uniform = 0, bike = 0;
	public static int musicState = 1;
	public static int soundFXState = 1;
	
	//-------Store items array
	public static gear[] items; 
	/// <summary>
	/// Parallel to items by index: 0 not owned, 1 owned, 2 equipped, following the defaults in
	/// initItems. loadState replaces it wholesale with the saved array.
	/// </summary>
	public static int[] itemState;
	/// <summary>
	/// Parallel to bikerTricks by index, with the same 0/1/2 meaning.
	/// </summary>
	public static int[] trickItemState;
	/// <summary>
	/// Parallel to editorItems by index.
	/// </summary>
	public static int[] editorItemsState;
	/// <summary>
	/// Filled by notificationsRequest and consumed from the end by notificationClicked;
	/// initNotifications must create it first.
	/// </summary>
	public static List<message> messages;
	
	
	//----------GLOBAL VARIABLES---------------
	public static event Action notificationsReceived;
	public static string fbid = string.Empty; 
	public enum CustomRequestType{
		None=0,
		ME,
		GetLikes,
		PostToFriendsWall,
		PostToMyWall,
		GetFriends,
		PostNotification
	};
	/// <summary>
	/// Shared state that tells facebookReceivedCustomRequest how to read the next graph reply. Each
	/// request sets it just before sending, so only the most recent request type is remembered.
	/// </summary>
	public static CustomRequestType LastCustomRequest = CustomRequestType.None;
	/// <summary>
	/// Social user id set after authentication and sent as the udid field in the profile form.
	/// </summary>
	public static string gcid = string.Empty; 
	public static string first = string.Empty; 
	public static int userDataSentToServer=0;
	
	//---------------TRICKS-----------
	public static bikerTrick[] bikerTricks;
	public static int activeBikerTrick = 2; //what is the biker tricking for now
	public static int lastActivetrick = 0; //last trick performed by the player
	//---------------------BIKE EDITOR-------------------
	public static editorItem[] editorItems;
	//---------------STORE-------------
	public static storeMoney[] storeMoneys;
	
	//------------------BILLING-------------
	public static string languageSelected = "en";
	
	public static string LatestProduct = "";
	
	/// <summary>
	/// Twenty slots created by initTutorialFlags for a new user, otherwise restored by loadState;
	/// the profile reply raises slot 15 to at least 1.
	/// </summary>
	public static int [] tutorialFlags;

	//-----------Facebook
	public static List<facebookFriend> FBFriendsPlaying;
	/// <summary>
	/// Both friend lists stay null until the first friends reply; facebookLogin uses null to decide
	/// whether to fetch friends.
	/// </summary>
	public static List<facebookFriend> FBFriendsNotPlaying;
	

	//---------------------ITEMS CLASS DEFINITIONS AND METHODS-----------------------
	public class message
	{
		public string text;
		public string data;
		/// <summary>
		/// data holds the message's id attribute, which notificationClicked uses as a level name.
		/// </summary>
		public message(string text, string data)
		{
			this.text = text;
			this.data = data;
		}
	}
	/// <summary>
	/// Catalog entry for a helmet, uniform or bike; in initItems each of ac, fs and sm is nonzero
	/// for only one of those types.
	/// </summary>
	public class gear 
	{
		public string name;
		public string type;
		public string item;
		public string trick;
		public string imgName;
		public float ac;
		public float fs;
		public float sm;
		public int price;
		public int trickScore;
		
		/// <summary>
		/// Arguments are not stored in order: money goes to fs, time goes to ac and combo goes to
		/// sm. In initItems, helmets set only sm (0.3 for item 3), uniforms set only fs and bikes
		/// set only ac.
		/// </summary>
		public gear(string name, string type, string item, string imgName, float money, float time, float combo, int price, string trick, int trickScore)
		{
			this.name = name;
			this.type = type;
			this.item = item;
			this.imgName=imgName;
			this.ac = time;
			this.fs = money;
			this.sm = combo;
			this.price = price;
			this.trick = trick;
			this.trickScore = trickScore;
		}
		
	}
	
	/// <summary>
	/// Trick definition; initTricks lays the tricks out so that each cost is the index times 1000.
	/// </summary>
	public class bikerTrick
	{
		
		public string trickName;
		public string trickType;
		public int trickScore;
		public int trickCost;
		public float progressValue;
		
		public bikerTrick(string name, int score, int cost, string type, float progressValue)
		{
			
			this.trickName = name;
			this.trickScore = score;
			this.trickCost = cost;
			this.trickType = type;
			this.progressValue = progressValue;
		}
	}
	
	/// <summary>
	/// Purchasable editor pack with a price and an image name.
	/// </summary>
	public class editorItem
	{
		public string editorItemName;
		public string imgName;
		public int editorItemPrice;
		
		
		public editorItem(string editorItemName, int editorItemPrice, string imgName)
		{
			this.editorItemName = editorItemName;
		 	this.editorItemPrice = editorItemPrice;
			this.imgName = imgName;
			
		}
		
		
	}
	/// <summary>
	/// Money bundle offered in the store; storeMoneyCost is kept as a price string, not a number.
	/// </summary>
	public class storeMoney 
	{
		public string storeMoneyName;
		public string storeImgName;
		public string storeBundleID;
 		public int storeMoneyCash;
		public string storeMoneyCost;
		/// <summary>
		/// The fourth argument lands in storeImgName and the fifth in storeBundleID.
		/// </summary>
		public storeMoney (string storeMoneyName, int storeMoneyCash, string storeMoneyCost, string storeImgName, string storeBundleID)
		{
			this.storeMoneyName = storeMoneyName;
			this.storeMoneyCash = storeMoneyCash;
			this.storeMoneyCost = storeMoneyCost;
			this.storeImgName = storeImgName;
			this.storeBundleID = storeBundleID;
						
		}
	}
	/// <summary>
	/// Friend entry built from the friends graph reply; lists of these are sorted by name with
	/// CompareListByName.
	/// </summary>
	public class facebookFriend
	{
		public string id;
		public string name;
		public facebookFriend(string id, string name)
		{
			
			this.id = id;
			this.name = name;
			
		}
	}

	//-------------------------INITIALIZER CLASSES---------------------
	
	public static void init()
	{
		
		// The early exit keeps repeated init calls from rebuilding state.
		if(inited == 1) {
			if (debug) print ("DEBUG: Game has already inited. No Need to do it again");
			return;
		}
		
		if (debug) print ("DEBUG: Initializing game for the first time");
		
		// Stores 0 to 3 both give 75 and store 4 gives 150; other values leave the current amount.
		if (store == 0 || store == 1)
			objectiveAwardMoney = 75;
		else if (store == 2 || store == 3)
			objectiveAwardMoney = 75;
		else if (store == 4)
			objectiveAwardMoney = 150;
				
		// The catalogs must exist before loadState. On a first run, initUser saves the itemState,
		// trickItemState and editorItemsState arrays built here; for a returning user, loadState
		// replaces them with the saved copies.
		initItems();
		initTricks();
		initEditorItems();
		initStoreMoneys();
		initDelegates();
		initNotifications();
		
		loadState();
		// Authentication is asynchronous; confirmAutehnticated runs later with the result, after
		// the saved gcid has been loaded.
		Social.localUser.Authenticate(confirmAutehnticated);
		
	}
	/// <summary>
	/// Leaves an existing list untouched so pending messages survive repeated calls.
	/// </summary>
	public static void initNotifications()
	{
		if(messages != null) return;
		
		messages = new List<message>();
	}
	public static void initDelegates()
	{
		if (debug) print ("DEBUG: .Initializing delegates\n ");
		// sessionOpenedEvent starts the friends/profile flow in facebookLogin;
		// graphRequestCompletedEvent delivers every graph reply to facebookReceivedCustomRequest.
		if (StoreKitDelegates == 0) { FacebookManager.sessionOpenedEvent += facebookLogin; FacebookManager.graphRequestCompletedEvent += facebookReceivedCustomRequest; }
		StoreKitDelegates = 1;
		
	}
	
	public static void initTricks()
	{
		// The null check makes the method idempotent, so the arrays are built once per run.
		if(bikerTricks != null) return;
		
		if (debug) print ("DEBUG: .Initializing BikerTricks\n");
		
		// Slot 0 is left null so tricks are addressed from index 1. Each cost is the index times
		// 1000 (slot 6 costs 6000), and the "trick" entries score 15000, rising by 2000 per entry
		// up to 25000.
		bikerTricks = new bikerTrick[13];
		bikerTricks[0] = null;
		bikerTricks[1] = new bikerTrick("Jump", 0, 1000, "jump", 0.0f);
		bikerTricks[2] = new bikerTrick("NoHands", 15000, 2000, "trick", 0.015f);
		bikerTricks[3] = new bikerTrick("Wheelie", 0, 3000, "passive", 0.0f);
		bikerTricks[4] = new bikerTrick("Superman", 17000, 4000, "trick", 0.015f);;
		bikerTricks[5] = new bikerTrick("Jump2", 0, 5000, "jump", 0.0f);
		bikerTricks[6] = new bikerTrick("Salute", 19000, 6000, "trick", 0.015f);
		bikerTricks[7] = new bikerTrick("Air2", 0, 7000, "passive", 0.0f);
		bikerTricks[8] = new bikerTrick("Ballet", 21000, 8000, "trick", 0.015f);
		bikerTricks[9] = new bikerTrick("Flip2", 0, 9000, "passive", 0.0f);
		bikerTricks[10] = new bikerTrick("Uaretheman", 23000, 10000, "trick", 0.015f);
		bikerTricks[11] = new bikerTrick("Jump3", 0, 11000, "jump", 0.0f);
		bikerTricks[12] = new bikerTrick("Screwdriver", 25000, 12000, "trick", 0.015f);
		//state of the flag, 0-locked, 1-unlocked, 2-equipted
		trickItemState = new int[13]; 
		trickItemState[0] = 0;
		// Slot 1, the first jump, starts equipped; every other slot starts at 0.
		trickItemState[1] = 2;
		trickItemState[2] = 0;
		trickItemState[3] = 0;
		trickItemState[4] = 0;
		trickItemState[5] = 0;
		trickItemState[6] = 0;
		trickItemState[7] = 0;
		trickItemState[8] = 0;
		trickItemState[9] = 0;
		trickItemState[10] = 0;
		trickItemState[11] = 0;
		trickItemState[12] = 0;
	
	}
	


	

	public static void initEditorItems ()
	{
		if(editorItems != null) return;
		
		if (debug) print ("DEBUG: .Initializing editorItems\n");
		// Slot 0 is null but its state is 1, so index 0 counts as owned and the real packs start
		// at 1.
		editorItems = new editorItem[5];
		editorItems[0] = null;
		editorItems[1] = new editorItem("Editor Pack 1",100, "editorPack");
		editorItems[2] = new editorItem("Editor Pack 2",500, "editorPack");
		editorItems[3] = new editorItem("Editor Pack 3",1500, "editorPack");
		editorItems[4] = new editorItem("Editor Pack 4",5000, "editorPack");
		
		
		editorItemsState = new int[5];		
		editorItemsState[0] = 1;
		editorItemsState[1] = 0;
		editorItemsState[2] = 0;
		editorItemsState[3] = 0;
		editorItemsState[4] = 0;
		
	}
	
	/// <summary>
	/// Only store values 0 to 3 fill the array. Any other value leaves storeMoneys null, and
	/// because of the null guard a later call tries again.
	/// </summary>
	public static void initStoreMoneys ()
	{
		if(storeMoneys != null) return;
		
		if (debug) print ("DEBUG: .Initializing Store Items");
		
		// Both branches list the same six bundles with the same prices and cash amounts; they
		// differ only in the identifier passed last.
		if(store == 0 || store == 1) {
			storeMoneys = new storeMoney[6];
			storeMoneys[0] = new storeMoney("No Ads", 1000, "0.99", "com.zalrizo.maxspeed.removeads", "com.zalrizo.maxawesome.android.rowgplay.removeads");
			storeMoneys[1] = new storeMoney("Unlock All", 1000, "1.99", "com.zalrizo.maxspeed.unlockall", "com.zalrizo.maxawesome.android.rowgplay.unlockall");
			storeMoneys[2] = new storeMoney("afew", 1000, "0.99", "com.zalrizo.maxspeed.afew", "com.zalrizo.maxawesome.android.rowgplay.afew");
			storeMoneys[3] = new storeMoney("some", 4000, "2.99", "com.zalrizo.maxspeed.some", "com.zalrizo.maxawesome.android.rowgplay.some");
			storeMoneys[4] = new storeMoney("a lot", 12000, "4.99", "com.zalrizo.maxspeed.alot", "com.zalrizo.maxawesome.android.rowgplay.alot");
			storeMoneys[5] = new storeMoney("countless", 36000, "9.99", "com.zalrizo.maxspeed.countless", "com.zalrizo.maxawesome.android.rowgplay.countless");
		}
		else if(store == 2 || store == 3) {
			storeMoneys = new storeMoney[6];
			storeMoneys[0] = new storeMoney("No Ads", 1000, "0.99", "com.zalrizo.maxspeed.removeads", "com.zalrizo.maxawesome.android.rowkindle.removeads");
			storeMoneys[1] = new storeMoney("Unlock All", 1000, "1.99", "com.zalrizo.maxspeed.unlockall", "com.zalrizo.maxawesome.android.rowkindle.unlockall");
			storeMoneys[2] = new storeMoney("afew", 1000, "0.99", "com.zalrizo.maxspeed.afew", "com.zalrizo.maxawesome.android.rowkindle.afew");
			storeMoneys[3] = new storeMoney("some", 4000, "2.99", "com.zalrizo.maxspeed.some", "com.zalrizo.maxawesome.android.rowkindle.some");
			storeMoneys[4] = new storeMoney("a lot", 12000, "4.99", "com.zalrizo.maxspeed.alot", "com.zalrizo.maxawesome.android.rowkindle.alot");
			storeMoneys[5] = new storeMoney("countless", 36000, "9.99", "com.zalrizo.maxspeed.countless", "com.zalrizo.maxawesome.android.rowkindle.countless");
		}
	}
    private static void productListRequestFailed( string error )
    {

    }
	  
    private static void restoreTransactionsFailed( string error )
    {
	
    }

    private static void restoreTransactionsSuccessful()
    {
    }
	
	
	/// <summary>
	/// Adds two minutes to DateTime.Now, which is local time, and logs the result.
	/// </summary>
	static void resetAdTimer(){
		interstitialAdTime = DateTime.Now.AddMinutes(2.0f);
		print (interstitialAdTime);
		
	}
	
	/// <summary>
	/// Creates twenty zero flags. Only initUser calls it, so a returning user gets the saved array
	/// from loadState instead.
	/// </summary>
	public static void initTutorialFlags(){
		if(tutorialFlags != null) return;
			
		if (debug) print ("DEBUG: .Inititalizing Tutorial Flags");
		tutorialFlags = new int[20];
		for(int i = 0; i < tutorialFlags.Length; i++)
		{
			tutorialFlags[i] = 0;
		}
	}
	/// <summary>
	/// Builds the 31-entry gear catalog and the matching itemState, then marks the player's saved
	/// helmet, uniform and bike as equipped.
	/// </summary>
	public static void initItems()
	{
		if(items != null) return;
		
		if (debug) print ("DEBUG: .Initializing Items Library\n");

		// Each type occupies a block: helmets 0–9, uniforms 10–19 plus 30, and bikes 20–29. The
		// first entry of each block is the free default.
		items = new gear[31];
		//FIRST ONE OF type helmet IS default One
		//GEAR(name, type, item, imgName, fs, ac, sm, price, trick, trickScore)
		items[0] = new gear("Dad's Helmet", "helmet", "HelmetRed", "HelmetRedOnly", 0.0f, 0.0f, 0.0f, 0, null, 0);
		// Prices rise within each block; items 20 and 21 are the only entries with a nonzero
		// trickScore, 100000.
		items[1] = new gear("Thunder Helmet", "helmet", "HelmetThunder", "HelmetThunderOnly", 0.0f, 0.0f, 0.1f, 300, null, 0);
		items[2] = new gear("Red Fire", "helmet", "HelmetFireRed", "HelmetFireRed", 0.0f, 0.0f, 0.2f, 1000, null, 0);
		items[3] = new gear("Speed Helmet", "helmet", "HelmetSpeed", "HelmetSpeed", 0.0f, 0.0f, 0.3f, 1700, null, 0);
		items[4] = new gear("Black Fire", "helmet", "HelmetFireBlack", "HelmetFireBlack", 0.0f, 0.0f, 0.4f, 2400, null, 0);
		items[5] = new gear("Army Helmet", "helmet", "HelmetArmy", "HelmetArmy", 0.0f, 0.0f, 0.5f, 3100, null, 0);
		items[6] = new gear("Rugby Helmet", "helmet", "RugbyHelmet", "HelmetRugby", 0.0f, 0.0f, 0.6f, 3800, null, 0);
		items[7] = new gear("Spartan Helmet", "helmet", "HelmetGreek", "HelmetGreek", 0.0f, 0.0f, 0.7f, 4500, null, 0);
		items[8] = new gear("Blue Helmet", "helmet", "HelmetCross", "CrossHelmet", 0.0f, 0.0f, 0.8f, 5200, null, 0);
		items[9] = new gear("Skeleton Helmet", "helmet", "HelmetSkeleton", "HelmetSkeleton", 0.0f, 0.0f, 1.0f, 6500, null, 0);

		//SECOND ONE OF type uniform IS default One
		items[10] = new gear("Dad's Uniform", "uniform", "defaultUni", "dadUniform", 0.0f, 0.0f, 0.0f, 0, null, 0);
		items[11] = new gear("Pizza Boy", "uniform", "uniPizza", "PizzaUniform", 0.1f, 0.0f, 0.0f, 300, null, 0);
		items[12] = new gear("Red Fire", "uniform", "uniFireRed", "RedFireUniform", 0.2f, 0.0f, 0.0f, 1000, null, 0);
		items[13] = new gear("Speed Uniform", "uniform", "uniSpeed", "SpeedUniform", 0.3f, 0.0f, 0.0f, 1700, null, 0);
		items[14] = new gear("Black Fire", "uniform", "uniFireBlack", "BlackFireUniform", 0.4f, 0.0f, 0.0f, 2400, null, 0);
		items[15] = new gear("Army Uniform", "uniform", "uniArmy", "ArmyUniform", 0.5f, 0.0f, 0.0f, 3100, null, 0);
		items[16] = new gear("Baby Uniform", "uniform", "uniBaby", "BabyUniform", 0.6f, 0.0f, 0.0f, 3800, null, 0);
		items[17] = new gear("Spartan Uniform", "uniform", "uniGreek", "GreekUniform", 0.7f, 0.0f, 0.0f, 4500, null, 0);
		items[18] = new gear("Blue Uniform", "uniform", "uniThunder", "ThunderUniform", 0.8f, 0.0f, 0.0f, 5200, null, 0);
		items[19] = new gear("Football Uni", "uniform", "uniRugby", "RugbyUniform", 0.9f, 0.0f, 0.0f, 5900, null, 0);
		// This uniform is stored at index 30, outside the 10–19 uniform block, and its state is
		// set at itemState[30] below.
		items[30] = new gear("Skeleton", "uniform", "uniSkeleton", "SkeletonUniform", 1.0f, 0.0f, 0.0f, 6600, null, 0);
		
		//THIRD ONE OF type bike IS default One		
		items[20] = new gear("Dad's bike", "bike", "redBike", "dadBike", 0.00f, 0.0f, 0.0f, 0, null, 100000);
		items[21] = new gear("Pizza Bike", "bike", "bikePizza", "PizzaBike", 0.0f, 0.2f, 0.0f, 600, null, 100000);
		items[22] = new gear("Flame", "bike", "bikeRedFire", "RedFireBike", 0.0f, 0.4f, 0.0f, 1300, null, 0);
		items[23] = new gear("Speed Bike", "bike", "bikeGreen", "GreenBike", 0.0f, 0.6f, 0.0f, 2000, null, 0);
		items[24] = new gear("Black Fire", "bike", "bikeBlackFire", "BlackFireBike", 0.0f, 0.8f, 0.0f, 2700, null, 0);
		items[25] = new gear("Army Bike", "bike", "bikeArmy", "ArmyBike", 0.0f, 1.0f, 0.0f, 3400, null, 0);
		items[26] = new gear("Razor Bike", "bike", "bikePurple", "PurpleBike", 0.0f, 1.2f, 0.0f, 4100, null, 0);
		items[27] = new gear("Spartan Bike", "bike", "bikeGreek", "GreekBike", 0.0f, 1.4f, 0.0f, 4800, null, 0);
		items[28] = new gear("Blue Light", "bike", "bikeBlueLight", "BlueLightBike", 0.0f, 1.6f, 0.0f, 5500, null, 0);
		items[29] = new gear("Skeletor", "bike", "skeleton", "SkeletonBike", 0.0f, 2.0f, 0.0f, 7000, null, 0);
		//----------SELECTING CHOICES OF PLAYER-------------
		//REFERENCES
		int tmpHelmet = PlayerPrefs.GetInt("helmet");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a missing or zero choice falls back
		// to the block default: 0, 10 or 20. For example, a stored uniform of 15 is kept, while no
		// stored uniform gives 10. Further down, the three chosen indices are set to state 2.
		if(tmpHelmet>0) helmet = tmpHelmet; else helmet = 0;
		int tmpUniform = PlayerPrefs.GetInt("uniform");
		if(tmpUniform>0) uniform = tmpUniform; else uniform = 10;
		int tmpBike = PlayerPrefs.GetInt("bike");
		if(tmpBike>0) bike = tmpBike; else bike = 20;
		
		//------itemstate items are bought, tobuy, equipted...
		itemState = new int[31];
		//DEFAULTS
		itemState[0] = 1;
		itemState[1] = 0;
		itemState[2] = 0;
		itemState[3] = 0;
		itemState[4] = 0;
		itemState[5] = 0;
		itemState[6] = 0;
		itemState[7] = 0;
		itemState[8] = 0;
		itemState[9] = 0;
		//DEFAULTS
		itemState[10] = 1;
		itemState[11] = 0;
		itemState[12] = 0;
		itemState[13] = 0;
		itemState[14] = 0;
		itemState[15] = 0;
		itemState[16] = 0;
		itemState[17] = 0;
		itemState[18] = 0;
		itemState[19] = 0;
		itemState[30] = 0;
		//DEFAULTS
		itemState[20] = 1;
		itemState[21] = 0;
		itemState[22] = 0;
		itemState[23] = 0;
		itemState[24] = 0;
		itemState[25] = 0;
		itemState[26] = 0;
		itemState[27] = 0;
		itemState[28] = 0;
		itemState[29] = 0;
		//---------Equipted Items
		itemState[helmet] = 2;
		// A default slot keeps state 1 unless it is also the chosen one: uniform 15 leaves
		// itemState[10] at 1 and sets itemState[15] to 2.
		itemState[uniform] = 2;
		itemState[bike] = 2;
		
	}
	
	public static void initButtons()
	{	
	}
	
	
	//-----------------------GENERAL FUNCTIONS ----------------
	public static void saveStatePoint(string point){
		// Logs the caller label only in debug mode, then saves with no caller object.
		if (debug) Debug.Log ("From:" + point);
		saveState(null);
	}
	/// <summary>
	/// Writes the whole game state to PlayerPrefs. Null arrays are skipped, so their stored copies
	/// stay as they were.
	/// </summary>
	public static void saveState(MonoBehaviour caller)
	{
		
		
		if (debug) print ("DEBUG: Saving State:" + caller);

		// This marker makes the next loadState take the restore path instead of calling initUser.
		PlayerPrefs.SetInt("newUser", 1);
		if (buttonsDefault != null) {
			PlayerPrefsX.SetVector3Array("buttonsPos", buttonsPositions);
			PlayerPrefsX.SetVector3Array("buttonsDefaults", buttonsDefault);
		}
		PlayerPrefs.SetInt("adsCount", adsCount);
	
		PlayerPrefs.SetInt("unlockedAll", unlockedAll);
		PlayerPrefs.SetInt("adsfree", adsFree);
		

		//Objectives rewards
		PlayerPrefs.SetFloat("fullsm", fullsm);
		PlayerPrefs.SetFloat("fullfs", fullfs);
		PlayerPrefs.SetFloat("fullac", fullac);
		PlayerPrefs.SetInt("fame", fame);
		PlayerPrefs.SetInt("dollarsGot", dollarsGot);
		PlayerPrefs.SetInt("gamescore",gameScore);
		PlayerPrefs.SetInt("jumpCount", jumpCount);
		//--Tricks trees
		PlayerPrefs.SetInt("doubleFlip", doubleFlip);
		PlayerPrefs.SetFloat("doubleControl", doubleControl);
		PlayerPrefs.SetInt("activeTrick", activeBikerTrick);
		

		PlayerPrefs.SetInt ("music", musicState);
		PlayerPrefs.SetInt ("sound", soundFXState);
		
		PlayerPrefs.SetInt ("canDoWheelie", canDoWheelie);
		// These strings are written only when they differ from the stored value.
		if (gcid != PlayerPrefs.GetString("gcid")) {
			PlayerPrefs.SetString ("gcid", gcid);
		}
		if (fbid != PlayerPrefs.GetString ("fbid")) {
			PlayerPrefs.SetString ("fbid", fbid); 
		}
		if (first != PlayerPrefs.GetString ("first")) {
			PlayerPrefs.SetString ("name", first); 
		}
		//------ATTIRES--------
		if(itemState != null)
			PlayerPrefsX.SetIntArray("itemState", itemState);

		// The equipped indices are saved separately from itemState; loadState reads both back.
		PlayerPrefs.SetInt("helmet", helmet);
		PlayerPrefs.SetInt("uniform", uniform);
		PlayerPrefs.SetInt("bike", bike);

				
		if(trickItemState != null) 
			PlayerPrefsX.SetIntArray("trickItemState", trickItemState);
		if(editorItemsState != null)
			PlayerPrefsX.SetIntArray("editorItemsState", editorItemsState);
		//----------PLAYER REWARDS
		if(tutorialFlags != null)
			PlayerPrefsX.SetIntArray("tutorialFlags", tutorialFlags);
		
	}
	
	public static void loadState()
	{
		if (debug) print ("Loading State");
		// A missing newUser key reads as 0, so a first run goes to initUser, which saves and
		// thereby sets the key.
		if (PlayerPrefs.GetInt ("newUser") != 1) {
			initUser ();
			return;
		}
        //Continue Loading DATA
		if (debug) print ("DEBUG: Loading State\n");
		buttonsPositions = PlayerPrefsX.GetVector3Array("buttonsPos");
		buttonsDefault = PlayerPrefsX.GetVector3Array("buttonsDefaults");
		// An empty stored array is turned back into null so that saveState will not write the
		// button keys.
		if(buttonsDefault.Length == 0) 
			buttonsDefault = null;
		adsCount = PlayerPrefs.GetInt ("adsCount");
		
		
		
		
		fullac = PlayerPrefs.GetFloat("fullac");
		fullfs = PlayerPrefs.GetFloat("fullfs");
		fullsm = PlayerPrefs.GetFloat("fullsm");
		unlockedAll = PlayerPrefs.GetInt("unlockedAll");
		adsFree = PlayerPrefs.GetInt ("adsfree");
		fame = PlayerPrefs.GetInt("fame");
		dollarsGot = PlayerPrefs.GetInt("dollarsGot");
		gameScore = PlayerPrefs.GetInt ("gamescore");
		
		//---BIKER TRICKS-----
		doubleFlip = PlayerPrefs.GetInt("doubleFlip");
		canDoWheelie = PlayerPrefs.GetInt("canDoWheelie");
		jumpCount = PlayerPrefs.GetInt("jumpCount");
		doubleControl = PlayerPrefs.GetFloat("doubleControl");
		activeBikerTrick = PlayerPrefs.GetInt("activeTrick");
		//--SOUND---
		musicState = PlayerPrefs.GetInt ("music");
		soundFXState = PlayerPrefs.GetInt ("sound");
		// Saved ids and name replace the current values only when nonempty, so an empty stored
		// string never clears them.
		if (PlayerPrefs.GetString ("gcid") != string.Empty) {
						gcid = PlayerPrefs.GetString ("gcid");
				}
				if (PlayerPrefs.GetString ("fbid") != string.Empty) {
						fbid = PlayerPrefs.GetString ("fbid");
				}
				if (PlayerPrefs.GetString ("name") != string.Empty) {
						first = PlayerPrefs.GetString ("name");
				}

		//-----ATTIRES-------------
		itemState = PlayerPrefsX.GetIntArray("itemState");
		// Read without the fallback used in initItems, so the saved index is used as it is;
		// itemState above already carries the saved states.
		helmet = PlayerPrefs.GetInt ("helmet");
		uniform = PlayerPrefs.GetInt ("uniform");
		bike = PlayerPrefs.GetInt ("bike");
		if(debug) print ("---- Loaded ----\nhelmet:"+helmet+"\nuniform:"+uniform+"\nbike:"+bike+"\n");
		//tricks
		trickItemState = PlayerPrefsX.GetIntArray("trickItemState");
		
		editorItemsState = PlayerPrefsX.GetIntArray("editorItemsState");
		//----------PLAYER REWARDS
		tutorialFlags = PlayerPrefsX.GetIntArray("tutorialFlags");
				
	}

	//This is called at game load
	public static void initUser()
	{
			// Resets counters and trick progress to starting values while keeping the item arrays
			// that init already built.
			print ("Init New User\n");
			PlayerPrefs.SetInt ("terms", 0);
			gameScore = 0;
			fame = 0; 
			dollarsGot = 0; 
			doubleControl = 1;
			doubleFlip = 1;
			jumpCount = 1;
			canDoWheelie = 0;
			activeBikerTrick = 0;
			initTutorialFlags();
			// Saving here writes newUser = 1 along with these defaults, so the next launch loads
			// instead of resetting.
			saveStatePoint("initUser");
	}
	
	public static void confirmAutehnticated(bool success)
	{
			if(success)
			{
				// The id is kept only when it is neither empty nor the literal "1000"; otherwise
				// the previously loaded gcid stays.
				if(Social.localUser.id != "1000" && Social.localUser.id != string.Empty) {
					gcid = Social.localUser.id;
		        }
				// Progress is reported only while the stored value is 1. Once the platform
				// confirms the post, the value becomes 2, so later logins skip the report.
				if(PlayerPrefs.GetInt("2fast4ourlogos") == 1)
				{
					Social.ReportProgress("2fast4ourlogos", 100.0, (bool posted)=>{
						if(posted)
							PlayerPrefs.SetInt("2fast4ourlogos", 2);
					});
				}
			}
			else
			{
				if (debug) print ("DEBUG: Login to Game Center was not succesful and the previous ID is:" + gcid);
			}
	}
	
	
	//------------FACEBOOK HELPER FUNCTIONS
	private static void facebookLogin()
	{
		// On session open, fetches the friends list if it has never been loaded, or else goes
		// straight to the profile request. The friends reply also ends in sendDataToServer, so a
		// profile request follows either way.
		if(debug) print ("DEBUG: Call to GameData script to login on Facebook");
		
			
		if(FBFriendsNotPlaying == null)
		{
			if (debug) print ("DEBUG: Friends are null");
			LastCustomRequest = CustomRequestType.GetFriends;
			Dictionary<string,string> info = new Dictionary<string, string>{
				{"fields","installed,name"}
			};
			// LastCustomRequest is set before sending so that the reply handler parses the result
			// as a friends list.
			FacebookAndroid.graphRequest("me/friends", "GET", info);
		}
		else
		{
			if (debug) print ("DEBUG: Friends are NOT null");
			
			sendDataToServer();
		}
	}
						
	/// <summary>
	/// Dispatches on LastCustomRequest rather than on the result itself, so each reply is read as
	/// whichever request was sent last. Every reply, including types with no case, ends with a
	/// state save.
	/// </summary>
	private static void facebookReceivedCustomRequest(object result)
	{
		if(debug) print ("RECEIVED CUSTOM GRAPH REQUEST:"+LastCustomRequest);
		
		
		if(debug) Debug.Log(result.GetType()+":"+result.ToString());
		
		
		switch(LastCustomRequest)
		{
		
			case CustomRequestType.PostNotification:
				ResultLogger.logHashtable((Hashtable)result);
			break;
			
			case CustomRequestType.ME:
				if (debug) print ("RECEIVING ME REQUEST"); 
				
				string email = string.Empty;
				string name = string.Empty;
				// Marks tutorial flag 15 as reached without lowering a higher value.
				if(tutorialFlags[15] < 1) tutorialFlags[15] = 1;
				if(debug) ResultLogger.logHashtable((Hashtable)result);
				// Expects a Hashtable with id, name, email and first_name keys. id and name go
				// through ToString, while email and first_name are concatenated with "", so a
				// missing key gives an empty string.
				Hashtable data = result as Hashtable;
				fbid = data["id"].ToString();
			
				email = data["email"] + "";
				email = email.Replace("&#x0040;", "@");
				name = data["name"].ToString();
				first = data["first_name"] + "";
				
				if (fbid != string.Empty) 
				{
					if(debug) print ("DEBUG: Posting user Data");
					
					GameObject fbConnect = GameObject.Find("fbconnect");
					GameObject fbLogout = GameObject.Find("fblogout");
					// Hides the connect button and shows the logout button by changing their
					// scale.
					if(fbConnect != null){
						fbConnect.transform.localScale = new Vector3(0,0,0);
						fbLogout.transform.localScale = new Vector3(1,1,1);
						
					}
					 
					string	uri = "https://games.example/games/maxfastwheel/adduser.php";
					WWWForm form = new WWWForm();
					form.AddField("UserID", UserID);
					form.AddField("udid", gcid);
					form.AddField("name", name);
					form.AddField("email", email);
					form.AddField("fbid", fbid);
					form.AddField("device", "Android");
					// Posts the account details as form fields; the WWW request starts as soon as
					// it is created.
					WWW request = new WWW(uri, form);
					
					PlayerPrefs.SetInt("FBLoginNotice", 1);
					
					// Static code cannot start coroutines, so the request is awaited through the
					// singleton component.
					Instance.StartCoroutine(WaitForRequest(request));
				}
			break;
			case CustomRequestType.GetFriends:
				if (debug) print ("RECEIVING FRIENDS");
				// Reads the data array of the reply; each element is a Hashtable describing one
				// friend.
				ArrayList friendsList = (result as Hashtable)["data"] as ArrayList;
				FBFriendsNotPlaying = new List<facebookFriend>();
				FBFriendsPlaying = new List<facebookFriend>();
				foreach(Hashtable item in friendsList) {
						string fname = item["name"].ToString();
						// Names containing a character entity are replaced with a generic label
						// instead of being shown raw.
						if(fname.IndexOf("&#x") > -1) fname = "Facebook friend";
						
					facebookFriend fbFri = new facebookFriend((string) item["id"], fname);
					// The request asked for installed and name. An entry with more than two keys
					// (id and name) therefore also carries installed and is counted as a friend
					// who plays.
					if(item.Count > 2){
						FBFriendsPlaying.Add(fbFri);
					}
					else{
						FBFriendsNotPlaying.Add(fbFri);
					}
				}
				// Both lists are ordered by name before the profile request is sent.
				FBFriendsNotPlaying.Sort(CompareListByName);
				FBFriendsPlaying.Sort(CompareListByName);
				//Let server know user is sending USERID, FBID and NAME to servers
				sendDataToServer();
				
			break;
		
		}
				saveStatePoint("Facebook received Custom request");
	}
	/// <summary>
	/// Ascending comparison by friend name using string.CompareTo.
	/// </summary>
	private static int CompareListByName(facebookFriend i1, facebookFriend i2)
   {
        return i1.name.CompareTo(i2.name);
   }
	/// <summary>
	/// Sets LastCustomRequest to ME so that the reply reaches the profile branch, which posts the
	/// user's data.
	/// </summary>
	private static void sendDataToServer()
	{
		Debug.Log ("Sending Grap Request ME"); 
		LastCustomRequest = CustomRequestType.ME;
		FacebookAndroid.graphRequest ("/me", "GET", new Dictionary<string,string>());
	}
	/// <summary>
	/// Coroutine that waits for the download, parses the XML and appends one message per message
	/// node under the first messages element, taking its text and its id attribute. On error it
	/// only logs.
	/// </summary>
	public static IEnumerator notificationsRequest(WWW www)
    {
          yield return www;
          if (www.error == null)
          {
				XMLParser parser = new XMLParser();
           XMLNode notificationsData = parser.Parse(www.text);
				XMLNodeList messagesXML = notificationsData.GetNodeList("messages>0>message");
			
				if(( messagesXML != null )){
					foreach(XMLNode mesg in messagesXML)
					{
						string text = mesg.GetValue("_text");
						string data = mesg["@id"] as string;
						// Requires messages to be non-null, so initNotifications must have run.
						messages.Add(new message(text, data));
					}
				}
          }
          else
          {
                Debug.Log("WWW Error: "+ www.error);
          }
    }
	/// <summary>
	/// Handles the answer to a notification prompt: the newest message is always removed, and only
	/// "Go Now" acts on it.
	/// </summary>
	private static void notificationClicked(string obj)
	{
		
		// Treats the list as a stack, reading and removing the last entry, so at least one message
		// must be present.
		string data = messages[messages.Count -1].data;
		messages.RemoveAt(messages.Count-1);
		if(obj == "Later"){
			return;
			
		}
		if(obj == "Go Now"){
				// The message data becomes the level to load before the switch to the loader
				// scene.
				levelToLoad = data;
				clickedChallengesOf = data;
				Application.LoadLevel("loader");
			
		}
	}
	/// <summary>
	/// Waits for the profile post; the outcome is only logged on error.
	/// </summary>
	static IEnumerator WaitForRequest(WWW www)
    {
          yield return www;

          if (www.error == null)
          { 				
	
		
          }
          else
          {
                Debug.Log("WWW Error: "+ www.error);
          }
		
          // Destroys the singleton's object and then clears the reference, so the next Instance
          // access creates a new one.
          Destroy(GameObject.Find("GameData"));
		
		instance = null;
	
    }

	/// <summary>
	/// Only id and progress are used; title and text are accepted but not passed on.
	/// </summary>
	public static void postAchiev(string id, double progress, string title, string text)
	{
		postProgress(id, progress);
	}
	/// <summary>
	/// Reports through Unity's Social API and ignores whether the report succeeded.
	/// </summary>
	public static void postProgress(string id, double progress)
	{
		Social.ReportProgress(id, progress, (bool success) => {});
	}

}
