/*
 * Drives the main menu scene: audio settings, the terms prompt, panel slides, one-time rewards and
 * Facebook login. Awake runs GameData.init and the terms session before Start reads GameData's
 * saved music and sound states. Panels move with iTween to fixed local coordinates, and
 * menuShowing records the current view so that Update's Escape handling can reverse it. Each
 * one-off reward checks a PlayerPrefs flag before moneyAward.awardMoney and sets that flag when it
 * pays. checkfacebookStatus polls every three seconds until a Facebook session is valid.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class menuFunctions : MonoBehaviour {
	 
    //debug values for testing
    public int pubfame;
    /// <summary>
    /// Start copies this and pubfame into GameData.dollarsGot and GameData.fame, and saves, only
    /// when DebugValues is true.
    /// </summary>
    public int pubmoney;
    public bool NewUser =false;
    public bool DebugValues =false;

	
	//storeBackdrop
	//logo
	//two menus
	public GameObject storeBackdrop;
	public GameObject menu1;
	public GameObject menu2;
	public GameObject logo;
	public GameObject store;
	public GameObject options;
	public GameObject loginPanel;
	public GameObject maxCharacter;
	/// <summary>
	/// openStore only calls setupItems on it; the slide-in itself happens in
	/// storeOpenedForBusiness.
	/// </summary>
	public storeScript storeList;
	public GameObject eulaPanel;
	public playNextTut tutscript;
	
		/// <summary>
		/// Taken from the main camera in Start; toggleMusic uses it, so it is null until Start has
		/// run.
		/// </summary>
		AudioSource music;
	public UISprite musicIcon;
	public UISprite soundIcon;
	
	public messenger Messenger;
	public Notifications alertBox;
	
	
	/// <summary>
	/// One parsed challenge entry. Every field stays the raw attribute string, with no number
	/// parsing.
	/// </summary>
	public class Challenge{
		public string id;
		public string challengerid;
		public string time;
		public string name;
		public string score;
		
		public Challenge(string id, string challengerid, string time, string name, string score){
			this.id=id;
			this.challengerid=challengerid;
			this.time=time;
			this.name=name;
			this.score=score;
		}
	}

	/// <summary>
	/// Replaced by a new list each time challengesRequest gets a usable reply; null until then.
	/// </summary>
	List<Challenge> Challenges;
	
	
	
	
	//Ballilandbanner
	public GameObject rebelNotification;
	public GameObject ballilandBanner;
	public GameObject notifications;
	
	public GameObject challengesPanel;
		public UIScrollList challengesList;
		public GameObject challengeItem;
		
		
	public GameObject tutPanel;
	
	
	/// <summary>
	/// Current view for the Escape key: 0 is the main menu, 1 is set by morePress, 2 by
	/// storeOpenedForBusiness.
	/// </summary>
	public int menuShowing;
	public GameObject fbfirstPanel;
	public GameObject loading;
	
	public money moneyAward;
	
	void OnEnable()
	{
	}
    void HandleBurstlyManagervarReturnedAs(string obj)
    {
        print("returned var:" + obj);
    }

	
	void  OnDisable (){
	}
	/// <summary>
	/// Opens a terms session without date-of-birth or gender fields at low compliance. The terms UI
	/// shows only while the saved "terms" flag is 0, that is, until OnTermsYes stores 1.
	/// </summary>
	void TermsInit(){
		bool dob = false;
        bool gender = false;
		Terms.initialiseTermsSession(dob,gender,Terms.ComplianceLevel.LOW);
		
		if(PlayerPrefs.GetInt("terms")==0){
			Terms.showTermsUI();
		}
	}
	
	/// <summary>
	/// Reached by name through registerForTermsNotification on "Main Camera", so the method name
	/// and that object's name must match the registration. The string argument is not used.
	/// </summary>
	public void OnTermsYes (string s){
		PlayerPrefs.SetInt("terms", 1);
		Terms.closeTermsSession();
	}
	
	/// <summary>
	/// Storing 0 makes TermsInit show the terms again on the next launch; the app then quits.
	/// </summary>
	public void OnTermsNo (string s){
		PlayerPrefs.SetInt("terms", 0);
		Terms.closeTermsSession();
		Application.Quit();
	}
	
	/// <summary>
	/// Runs GameData.init here so GameData is ready before this script's Start reads its states.
	/// </summary>
	void Awake () {
		
		print(Application.persistentDataPath);
		GameData.init();
		Application.targetFrameRate = 60;
		Terms.registerForTermsNotification(Terms.AgeVerificationCallbackIdentifier.ACTION_YES, "Main Camera", "OnTermsYes");
		Terms.registerForTermsNotification(Terms.AgeVerificationCallbackIdentifier.ACTION_NO, "Main Camera", "OnTermsNo");
		TermsInit();
		
		// First launch only: RandomsSetup is still 0, so RandomStrangers starts at 5. Later
		// launches keep the stored value.
		if(PlayerPrefs.GetInt("RandomsSetup")==0){
			PlayerPrefs.SetInt("RandomsSetup", 1);
			PlayerPrefs.SetInt("RandomStrangers", 5);
		}
		
	}
	

	
	void Start () {
		//set sound levels
		
   		Localization.language = "English";
				
		Time.timeScale=1f;
		music = Camera.main.GetComponent<AudioSource>();
		
		// musicState 0 shows MusicOff and any other value shows Music, but only the value 1 starts
		// playback below.
		if(GameData.musicState==0){
			musicIcon.spriteName="MusicOff";
		}else{
			musicIcon.spriteName="Music";
		}
		if(GameData.soundFXState==1){
			soundIcon.spriteName="Sound";
		}else{
			soundIcon.spriteName="SoundOFF";	
		}
		
		if(GameData.musicState==1){
			music.Play();
		}
		
		// soundFXState also serves as the master volume: 1 is full volume and 0 mutes all audio,
		// music included.
		AudioListener.volume=GameData.soundFXState;
		
		setBallilandNotification();
		// First call after 1 second, then every 3 seconds until checkfacebookStatus cancels it.
		InvokeRepeating("checkfacebookStatus",1,3);
		// Cleared before openStore so the store opens on this one load only.
		if(GameData.menuStoreIsOpen==1){
			GameData.menuStoreIsOpen=0;
			openStore();
		}
		
		
		if(DebugValues){
			GameData.fame = pubfame;
			GameData.dollarsGot = pubmoney;
			GameData.saveState(this);
		}
		
	}
	
	
			
	
	/// <summary>
	/// Coroutine: waits for the request and parses only if there is no error and the body contains
	/// a &lt;challenges&gt; tag. Each challenge node becomes a Challenge built from its level
	/// (stored as id), chalengie, time, name and score attributes.
	/// </summary>
	IEnumerator challengesRequest(WWW www) {
		yield return www;
		if(www.error==null && www.text.IndexOf("<challenges>")>-1 ){
			XMLParser parser = new XMLParser();
			XMLNode challengeData = parser.Parse(www.text);
			Challenges = new List<Challenge>();
			
			XMLNodeList challenges = challengeData.GetNodeList("challenges>0>challenge");
			
			if(challenges!=null){
				foreach(XMLNode challenge in challenges){
					
					string id = challenge["@level"] as string;
					
					string challengie = challenge["@chalengie"] as string;
					string time = challenge["@time"] as string;
					string name = challenge["@name"] as string;
					string score = challenge["@score"] as string;
					//populate the lists here
					Challenge data = new Challenge(id, challengie, time, name, score);
					Challenges.Add(data);
				}

				
			}
						
		}
	}
	
	
	
	public void restoreUnlock(){
		
	}
	
	/// <summary>
	/// Acts only while ballilandShow is 0. Moves the banner to x 0 and the logo up to y 250, and
	/// when the main camera's x is below 0 also moves menu1 out to x 250. closeBanner reverses
	/// these moves.
	/// </summary>
	public void clickRebel(){
		
		if(PlayerPrefs.GetInt("ballilandShow")==0){
			iTween.MoveTo(ballilandBanner, iTween.Hash("x",0f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
			iTween.MoveTo(logo, iTween.Hash("y",250f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
			if(Camera.main.transform.position.x<0){
				iTween.MoveTo(menu1, iTween.Hash("x",250f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
			}
		}
	}
	
	/// <summary>
	/// Pays 500 once. ballilandShow guards the payment and also stops clickRebel from showing the
	/// banner again. The banner closes in either case.
	/// </summary>
	void BallilandIsInstalled(){
		if(PlayerPrefs.GetInt("ballilandShow")!=1){
			PlayerPrefs.SetInt("ballilandShow",1);
		    moneyAward.awardMoney(500, false);
		}
		closeBanner();
	}
	
	public void gotoStore(){
	
	}
	
	/// <summary>
	/// Sends the banner to x 1000 and returns the logo to y -89.16 and menu1 to x -287, the same
	/// rest values closeStore uses.
	/// </summary>
	public void closeBanner(){
		iTween.MoveTo(ballilandBanner, iTween.Hash("x",1000f,"easetype","EaseInBack","time", 0.5f, "islocal",true ));	
		iTween.MoveTo(logo, iTween.Hash("y",-89.16f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
		if(Camera.main.transform.position.x<0){
			iTween.MoveTo(menu1, iTween.Hash("x",-287f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
		}
	}
	
	void setBallilandNotification(){
		if(PlayerPrefs.GetInt("ballilandShow")==0){
		}
	}
	
	/// <summary>
	/// Looks the label up by name on every call. GameObject.Find returns null when no active object
	/// named rebNot exists, and GetComponent then throws.
	/// </summary>
	void setRebCount(){
		UILabel redCountLbl = GameObject.Find("rebNot").GetComponent<UILabel>();
		redCountLbl.text="1";
	}
	

	
	
	public void openOfferWall(){
	}
	
	/// <summary>
	/// Slides the panel down to y 0; closeEULA returns it to y 542.01.
	/// </summary>
	public void openEULA(){
		iTween.MoveTo(eulaPanel, iTween.Hash("y",0f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
	}
	
	public void closeEULA(){
		iTween.MoveTo(eulaPanel, iTween.Hash("y",542.01f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
		
	}
	
	
		public void linkEULA(){
			Application.OpenURL("http://terms.example/legalapp/mobileeula/US/en/OTHER/");
			
		}
		
		public void linkPolicy(){
			Application.OpenURL("http://terms.example/legalapp/WEBPRIVACY/US/en/PC/");
		}
		
		public void linkTerms(){
			Application.OpenURL("http://terms.example/legalapp/WEBTERMS/US/en/PC/");
		}
	
	void Update () {
		//the escape key works here!
		if(Input.GetKeyUp(KeyCode.Escape)){
			 print("Escape pressed");
			// Escape undoes the current view. From the morePress view it calls backPress, from the
			// store it calls closeStore, and on the main menu it asks for confirmation: Yes quits
			// and No dismisses the alert.
			if(menuShowing == 1){
				backPress();	
			}else if(menuShowing == 2){
				closeStore();
			}else if(menuShowing==0){
				alertBox.showAlertWithButtons("Exit Game","Do you really want to exit the game and terminate the app?",new string[]{"Yes","No"},closeApp,closeAlert);
			}
		}
	
	}
	
	public void closeApp(GameObject go ){
		Application.Quit();
	}
	public void closeAlert(GameObject go){
		alertBox.Dismiss();
	}
	
	/// <summary>
	/// Polled from Start. When a session is valid it pays 200 once behind FBBonus, the flag bonuses
	/// reads to hide the offer, and sets tutorial flag 15. CancelInvoke with no argument then stops
	/// every pending Invoke on this script, ending the poll.
	/// </summary>
	void checkfacebookStatus(){
		if(FacebookAndroid.isSessionValid()==true){
					if(PlayerPrefs.GetInt("FBBonus")==0){
					  PlayerPrefs.SetInt("FBBonus",1);
				      moneyAward.awardMoney(200, false);
					}
					//mark that the tutorial panel has been found
					if(GameData.tutorialFlags[15]==0){
							GameData.tutorialFlags[15] = 1;	
					}
					//facebook is connected
					CancelInvoke();
		}
	}
	
	/// <summary>
	/// Only forwards to careerSelect.
	/// </summary>
	public void PlayTypeSelect (){
		careerSelect();
	}
	
	
	public void careerSelect(){
		GameData.levelToLoad="levelSelect";
		Application.LoadLevel("loader");
	}
	
	public void openStore(){
		storeList.setupItems();
	}
	
	/// <summary>
	/// Moves menu1 and the logo out, the store in to x -255.22 and the backdrop up to y -1.67, and
	/// runs tutorial step 1. Setting menuShowing to 2 makes Escape call closeStore.
	/// </summary>
	public void storeOpenedForBusiness(){
		print("store opened for business");
		iTween.MoveTo(menu1, iTween.Hash("x",250f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
		iTween.MoveTo(logo, iTween.Hash("y",250f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
		iTween.MoveTo(store, iTween.Hash("x",-255.22f,"easetype","EaseOutBack","time",1f, "islocal",true ));	
		showTut(1);
		menuShowing=2;
		iTween.MoveTo(storeBackdrop, iTween.Hash("y",-1.67f,"easetype","EaseOutBack","time",1.5f, "islocal",true ));	
		
	}
	
	/// <summary>
	/// If the panel sits exactly at y 204, where closeStore parks it, it is brought down first. id
	/// 1 shows text 2 once flag 0 is set and flag 1 is clear, then sets flag 1. id 2 needs flag 5
	/// set, flag 17 clear and a valid session; it saves, plays clip 26, shows text 103 and returns
	/// to the main menu. id 3 shows text 38 whenever flag 18 is 0 and leaves that flag unchanged.
	/// </summary>
	void showTut(int id){
		UILabel lbl = tutPanel.GetComponentInChildren<UILabel>();
		if(tutPanel.transform.localPosition.y==204f){
			iTween.MoveTo(tutPanel, iTween.Hash("y",-88.33f,"time",0.5f, "easetype","EaseOutBack","ignoretimescale",true ,"islocal",true ));	
		}
		
		if(id==1 && GameData.tutorialFlags[1]==0 && GameData.tutorialFlags[0]==1){
			string str = LanguageModule.returnText(2);
			lbl.text = str;
			tutscript.hideBigCollider();
			iTween.MoveTo(tutPanel, iTween.Hash("y",-88.33f,"time",0.5f, "easetype","EaseOutBack","ignoretimescale",true ,"islocal",true ));	
			GameData.tutorialFlags[1]=1;
		}
		
		if(id==2 && GameData.tutorialFlags[5]==1 && GameData.tutorialFlags[17]==0 && FacebookAndroid.isSessionValid()==true){
			GameData.tutorialFlags[17]=1;
			GameData.saveState(this);
			tutPanel.transform.GetComponent<playNextTut>().playNext(26);	
			string str = LanguageModule.returnText(103);
			lbl.text = str;
			backPress();
			iTween.MoveTo(tutPanel, iTween.Hash("y",-88.33f,"time",1.5f, "easetype","EaseOutBack","ignoretimescale",true,"islocal",true ));
				
		}	
		if(id==3 && GameData.tutorialFlags[18]==0){
			tutPanel.transform.GetComponent<playNextTut>().playNext(0);	
			string str = LanguageModule.returnText(38);
			lbl.text =str;
			iTween.MoveTo(tutPanel, iTween.Hash("y",-88.33f,"time",1.5f, "easetype","EaseOutBack","ignoretimescale",true,"islocal",true ));
		}
	}
		
	
	
	
	/// <summary>
	/// Returns the panels to their main menu rest positions. If the tutorial panel is below y 149
	/// it moves to y 204, the value showTut checks for. menuShowing goes back to 0.
	/// </summary>
	public void closeStore(){
		
		iTween.MoveTo(storeBackdrop, iTween.Hash("y",-70f,"easetype","EaseInBack","time",1.5f, "islocal",true ));	
		iTween.MoveTo(logo, iTween.Hash("y",-89.16f,"easetype","EaseOutBack","time", 1f, "islocal",true,"ignoretimescale",true ));	
		iTween.MoveTo(store, iTween.Hash("x", 150f,"time",0.5f, "easetype","EaseInBack","ignoretimescale",true ,"islocal",true ));
		iTween.MoveTo(menu1, iTween.Hash("x",-287f,"easetype","EaseOutBack","time", 1f, "islocal",true,"ignoretimescale",true ));	
		
		if(tutPanel.transform.localPosition.y<149f){
			iTween.MoveTo(tutPanel, iTween.Hash("y",204f,"time",1f, "easetype","EaseInBack","ignoretimescale",true ,"islocal",true ));
		}
		menuShowing=0;
	}
	/// <summary>
	/// Unlike storeOpenedForBusiness, it leaves menu1 and menuShowing unchanged and uses x -260.22
	/// for the store.
	/// </summary>
	void showStore(){
		
			
		iTween.MoveTo(logo, iTween.Hash("y",250f,"easetype","EaseOutBack","time", 0.5f, "islocal",true,"ignoretimescale",true ));	
		iTween.MoveTo(store, iTween.Hash("x",-260.22f,"time",1.5f, "easetype","EaseInBack","ignoretimescale",true ,"islocal",true ));	
		iTween.MoveTo(storeBackdrop, iTween.Hash("y",-1.67f,"easetype","EaseOutBack","time",1.5f, "islocal",true ));	
		print("bringIn");
		
	}
	
	
	public void openOptions(){
	}
	
	public void closeOptions(){
		iTween.MoveTo(options, iTween.Hash("x",850f,"time",0.5f, "easetype","EaseInBack","ignoretimescale",true ,"islocal",true ));
		iTween.MoveTo(tutPanel, iTween.Hash("y",250f,"time",1.5f, "easetype","EaseOutBack","ignoretimescale",true ,"islocal",true ));
	}
	
	/// <summary>
	/// Any musicState other than 0 counts as on and is set to 0; each branch saves the new state.
	/// </summary>
	public void toggleMusic(){
		if(GameData.musicState==0){
			GameData.musicState=1;
			musicIcon.spriteName="Music";
			music.Play();
			GameData.saveState(this);
			print("music on");
		}else{
			GameData.musicState=0;
			music.Stop();
			musicIcon.spriteName="MusicOff";
			GameData.saveState(this);
			print("music off");
		}
	}
	
	/// <summary>
	/// Only 1 counts as on, so any other value switches to 1. The volume line after the branch
	/// applies the new state to all audio.
	/// </summary>
	public void toggleSFX(){
		if(GameData.soundFXState==1){
			//turn off the sound
			GameData.soundFXState=0;
			//change the sprite
			soundIcon.spriteName="SoundOFF";
			print("off");	
			GameData.saveState(this);
			
		}else{
			GameData.soundFXState=1;
			GameData.saveState(this);
			soundIcon.spriteName="Sound";
			print("on");
			
		}
		
		AudioListener.volume=GameData.soundFXState;
	}
	
	/// <summary>
	/// Moves this object, menu1, the logo and the options panel to fixed positions over 2 seconds,
	/// ignoring timeScale. menuShowing 1 lets Escape call backPress.
	/// </summary>
	public void morePress(){
		menuShowing=1;
		iTween.MoveTo(gameObject, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(13f, 9f, 18.3f), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
		iTween.MoveTo(menu1, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(196.8f, 179.5f, menu1.transform.position.z), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
		iTween.MoveTo(logo, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(-129.8f, -89.16f ,logo.transform.position.z), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
		iTween.MoveTo(options, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(0.0f, 0.0f ,options.transform.position.z), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
			
	}
	
	/// <summary>
	/// Mirrors morePress. Its target positions must stay in step with morePress, and its menu1 x of
	/// -287 with closeStore and closeBanner.
	/// </summary>
	public void backPress(){
		menuShowing=0;
		iTween.MoveTo(gameObject, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(-4.5f, 9f, 18.3f), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
		iTween.MoveTo(menu1, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(-287f, 179.5f, menu1.transform.position.z), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
		iTween.MoveTo(logo, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(-368.9f, -89.16f, logo.transform.position.z), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
		iTween.MoveTo(options, iTween.Hash("time",2f,"islocal", true, "position",new Vector3(-1000f, 0f, options.transform.position.z), "easetype", "EaseOutExpo", "ignoretimescale",true ));	
	}
	
	void editor(){
		Application.LoadLevel("editorHUB");
	}
	public void openLeaderboards(){
		Social.ShowLeaderboardUI();
	}
	
	public void openAchievements(){
		Social.ShowAchievementsUI();
	}
	
	/// <summary>
	/// GameData.store values 0 to 3 each open their own store page, and any other value opens none.
	/// The 200 reward is paid once behind UserHasRated, whether or not a page opened.
	/// </summary>
	void rateUs(){
		if(GameData.store == 1){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.zalrizo.maxawesome.android.rowgplay");
		}else if(GameData.store == 2){
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.zalrizo.maxawesome.android.rowkindle");
		}else if(GameData.store == 0){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.obveno.maxawesome");
		}else if(GameData.store == 3){
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.obveno.maxawesome.kindle");
		}
		
		if(PlayerPrefs.GetInt("UserHasRated")==0){
			  moneyAward.awardMoney(200, false);
		      PlayerPrefs.SetInt("UserHasRated",1);
			
		}
	}
	
	/// <summary>
	/// Hides fbfirstPanel and menu1, then, if no session is valid, starts a login that asks only
	/// for email read permission. fbconnect does the same but shows menu1. The reward arrives later
	/// through checkfacebookStatus.
	/// </summary>
	public void fbconnectPanel(){
		NGUITools.SetActive(fbfirstPanel, false);
		NGUITools.SetActive(menu1, false);
		if(FacebookAndroid.isSessionValid()==false){
			//login
			if(GameData.debug){
				print("DEBUG: Connecting to FaceBook");
			}
			string[] permissions = new string[]{ "email"};
			
			FacebookAndroid.loginWithReadPermissions(permissions);
			
			
		}else{
			if(GameData.debug){
				print("DEBUG: User already connected to Facebook");
			}
		}
	}
	
	public void fbconnect(){
		NGUITools.SetActive(fbfirstPanel, false);
		NGUITools.SetActive(menu1, true);
		if(FacebookAndroid.isSessionValid()==false){
			//login
			if(GameData.debug){
				print("DEBUG: Connecting to FaceBook");
			}
			
			string[] permissions = new string[]{ "email"};
			
			FacebookAndroid.loginWithReadPermissions(permissions);
			
			
		}else{
			if(GameData.debug){
				print("DEBUG: User already connected to Facebook");
			}
		}
	}
	 
	/// <summary>
	/// Records GetFriends in GameData.LastCustomRequest before sending; the request asks me/friends
	/// for the installed and name fields.
	/// </summary>
	void getFacebookFriends(){
		if(GameData.debug){
			print("DEBUG: Call made. Getting facebook friends");
		}
		
		GameData.LastCustomRequest = GameData.CustomRequestType.GetFriends;
		Dictionary<string, string> parameters = new Dictionary<string, string>() {
	    { "fields", "installed,name" },
	    };
		
		FacebookAndroid.graphRequest("me/friends","GET", parameters);	
	}
	
	

	
	/// <summary>
	/// After logout, resets the text of the first UILabel found under loginPanel.
	/// </summary>
	void fblogout(){
		print("Logging out! ");
		FacebookAndroid.logout();
		
		loginPanel.GetComponentsInChildren<UILabel>()[0].text = "LOGIN";
	}
	
	void load(){
		Application.LoadLevel("loader");
	}
	
	/// <summary>
	/// Rewinds and replays the pushed animation on every tap. Only the first tap, guarded by
	/// touchedMax, pays 200 and reports the handson achievement at 100.
	/// </summary>
	public void touchMax(){
		maxCharacter.animation.Rewind("pushed");
		maxCharacter.animation.Play("pushed");
	  if(PlayerPrefs.GetInt("touchedMax")==0){
		      moneyAward.awardMoney(200, false);
		      PlayerPrefs.SetInt("touchedMax", 1);
		 	Social.ReportProgress("handson", 100, (bool success)=>{Debug.Log(success ? "Reported score successfully" : "Failed to report score");});
					
		}	
	}
}
