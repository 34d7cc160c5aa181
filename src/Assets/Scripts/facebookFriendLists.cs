/*
 * Runs the friend-challenge panel: it fills two scroll lists from the friend lists in GameData,
 * and it sends challenges to a web endpoint, either to a picked friend or to a random player. A
 * friend challenge takes two clicks on the same row button. When the server accepts it, the player
 * gets 20 money and may also post a Facebook feed notice worth 30 more. If publish permission is
 * missing, the player is first asked whether to reauthorize, and postMessage runs once the static
 * reauthorization event fires. The stored levelID, time and score come from the last showDemoList,
 * login or showFBFriendsList call, and every challenge form sends them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class facebookFriendLists : MonoBehaviour {
	
	private Texture2D       friendImage;
	public EZUIPanel fbpanel;
	public UIScrollList control;
	public UIScrollList control2;
	public UIRadioBtn notPlayingBtn;
	public UIScrollList control3;
	public UIRadioBtn playingBtn;
	public GameObject itemTab;
	/// <summary>
	/// Row button that has shown "sure?" and is waiting for a second click, or null if no row is
	/// waiting.
	/// </summary>
	private UIActionBtn lastSelected;
	/// <summary>
	/// Selects which list challengefriend reads the clicked button from: 0 is control (not
	/// playing), 1 is control2 (playing), 2 is control3.
	/// </summary>
	private int listshowing = 1;
	/// <summary>
	/// Friend id that postMessage writes to, set once the server has accepted a challenge.
	/// </summary>
	private string friend = string.Empty;
	public messenger Messenger;
	private float time;
	private string score;
	private string levelID;
	public money moneyAward;
	public SpriteText randomNotification;
	/// <summary>
	/// Set to 1 while a random challenge request is in flight, so repeated taps do nothing until
	/// the coroutine resets it to 0.
	/// </summary>
	private int challenging;
	public Notifications alertBox;
	
	void Start () {
		// Shows how many random challenges remain, as stored in PlayerPrefs.
		int randomStrangers = PlayerPrefs.GetInt("RandomStrangers");
		randomNotification.Text = randomStrangers.ToString();
	}
	
	void challengeRandom () {
		if(challenging==1) return;
		else challenging = 1;
		//check if the player has challeged a stranger today
		int randomStrangers = PlayerPrefs.GetInt("RandomStrangers");
		// Zero or a negative count blocks the request and clears the in-flight flag at once;
		// otherwise postRandomChallenge clears it after the reply.
		if (randomStrangers > 0){
			if (lastSelected!=null)lastSelected.Text = "Challenge";
	    	if (GameData.debug)	print("DEBUG: Sending Random Challenge");
			string url = "http://www.gamestudio.example/games/maxfastwheel/postRandomChallenge.php";
			WWWForm form = new WWWForm();
			form.AddField( "gcid", GameData.gcid);
			form.AddField( "fbid", GameData.fbid);
			form.AddField( "levelid", levelID);
			form.AddField( "time", time.ToString());
			form.AddField( "name", GameData.first);
			form.AddField( "score", score);
			WWW www = new WWW( url, form );
			//Give feedback once the server has answered
			StartCoroutine( postRandomChallenge(www) );
		}else{
			Messenger.message(1, "You cannot challenge anymore strangers today.");
			challenging = 0;			
		}		
	}
	
	void challengefriend () {
		// The row buttons call this by its name through methodToInvoke, so which button was
		// clicked is read from the list that listshowing names.
		switch(listshowing){
			case 0: //not playing list
			challengeConfirm((UIActionBtn)control.LastClickedControl);
			break;
			
			case 1:// Playing list
			challengeConfirm((UIActionBtn)control2.LastClickedControl);
			break;
			
			case 2: //not installed
			challengeConfirm((UIActionBtn)control3.LastClickedControl);
			break;
		}
	}
	
	public void showDemoList(string ID, float bestTime, string highscore)
	{
		levelID = ID;
		time = bestTime;
		score = highscore;
		// Fills the shared lists with test friends only when the not-playing list has no items:
		// ids "0" to "49" are playing and ids "50" to "99" are not.
		if (control.Count == 0){
			
			GameData.FBFriendsPlaying = new System.Collections.Generic.List<GameData.facebookFriend>();
			for (	int i = 0; i < 50; i++){
				GameData.facebookFriend friend = new GameData.facebookFriend(i + "","test" + i);
				GameData.FBFriendsPlaying.Add(friend);
			}

			GameData.FBFriendsNotPlaying = new System.Collections.Generic.List<GameData.facebookFriend>();
			for (	int i = 50; i < 100; i++){
				GameData.facebookFriend friend = new GameData.facebookFriend(i + "","test" + i);
				GameData.FBFriendsNotPlaying.Add(friend);
			}
		}
		showFBFriendsList(ID,bestTime,highscore);
	
	}
		void challengeConfirm( UIActionBtn clickedActionBtn){

		// A second click on the same button sends the challenge; a click on any other button moves
		// the "sure?" prompt to that button and resets the old one.
		if (lastSelected == clickedActionBtn){
			clickedActionBtn.Text = "challenge";
	    	lastSelected = null;
	    	if (GameData.debug)	print("DEBUG: Sending Challenge");
			string url = "http://www.gamestudio.example/games/maxfastwheel/postChallenge.php";
			WWWForm form = new WWWForm();
			form.AddField( "gcid", GameData.gcid);
			form.AddField( "fbid", GameData.fbid);
			form.AddField( "levelid", levelID);
			form.AddField( "time", time.ToString());
			form.AddField( "name", GameData.first);
			form.AddField( "score", score);
			// Container.Data holds the friend id that showFBFriendsList stored on the row.
			form.AddField( "ch2", clickedActionBtn.Container.Data + "");
			WWW www = new WWW( url, form );
			string challengiee = clickedActionBtn.Container.Data as string;
			StartCoroutine( postChallenge(www, challengiee) );
		}else{
			if (lastSelected != null)lastSelected.Text = "Challenge";
			lastSelected = clickedActionBtn;
			clickedActionBtn.Text = "sure?";
		}

	}
	
	private void showPlaying(){
			listshowing = 1;
			// A list is hidden by scaling its x axis to 0 and disabling input, so its items are
			// kept and the other list is shown in its place.
			control.transform.localScale = new Vector3(0,1,1);
			control.controlIsEnabled = false;
			control2.transform.localScale = new Vector3(1,1,1);
			control2.controlIsEnabled = true;
			control2.PositionItems();			
	}
	private void showNotPlaying(){
			listshowing = 0;
			control.transform.localScale = new Vector3(1,1,1);
			control.controlIsEnabled = true;
			control.PositionItems();
			control2.transform.localScale = new Vector3(0,1,1);
			control2.controlIsEnabled = false;
	}

	private void postMessage(){
		// Ids that contain "G:" get no wall post, but the reauthorization handler is still removed
		// below.
		if (friend.IndexOf("G:") < 0){
			GameData.LastCustomRequest = GameData.CustomRequestType.PostToFriendsWall;
			Dictionary<string, string> options;
			// The two option sets differ only in the store link, which GameData.store selects.
			if( GameData.store == 0)
			{
				options = new Dictionary<string, string>()
				{
					{ "from", GameData.fbid },
					{ "to", friend},
					{ "name", "You've been challenged in Max Awesome."},
					{ "link", "https://play.google.com/store/apps/details?id=com.obveno.maxawesome" },
            		{ "caption", "Prove that you are better!" }, 
					{ "picture", "http://www.gamestudio.example/games/maxfastwheel/icon_fb3.png" },
					{ "description", (GameData.first + " has challenged you to beat the score of " + score + " in " + levelID + ". Show them what you can do and get 40 awesomes!")}
				};
			}
			else
			{
				options = new Dictionary<string, string>()
				{
					{ "from", GameData.fbid },
					{ "to", friend},
					{ "name", "You've been challenged in Max Awesome."},
					{ "link", "https://play.google.com/store/apps/details?id=com.zalrizo.maxawesome.android.rowgplay" },
            		{ "caption", "Prove that you are better!" }, 
					{ "picture", "http://www.gamestudio.example/games/maxfastwheel/icon_fb3.png" },
					{ "description", (GameData.first + " has challenged you to beat the score of " + score + " in " + levelID + ". Show them what you can do and get 40 awesomes!")}
				};
			}
			FacebookAndroid.showDialog("feed", options);
			// Both handlers remove themselves and each other once the dialog finishes, so each
			// dialog adds to at most one award.
			FacebookManager.dialogCompletedWithUrlEvent += HandleFacebookManagerdialogCompletedWithUrlEvent;
			FacebookManager.dialogFailedEvent += HandleFacebookManagerdialogFailedEvent;
		}
		// Removing itself makes the reauthorization hook fire only once for each challenge.
		FacebookManager.reauthorizationSucceededEvent -= postMessage;
	}


	
	void HandleFacebookManagerdialogFailedEvent (string obj)
	{
		Debug.Log ("Dialog failed with:"+obj);
		FacebookManager.dialogFailedEvent -= HandleFacebookManagerdialogFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= HandleFacebookManagerdialogCompletedWithUrlEvent;
	}

	void HandleFacebookManagerdialogCompletedWithUrlEvent (string obj)
	{
		Debug.Log ("Completion graph request:" + obj);
		// Adds the 30 bonus offered in the notify prompt.
		moneyAward.awardMoney(30,false);
		FacebookManager.dialogFailedEvent -= HandleFacebookManagerdialogFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= HandleFacebookManagerdialogCompletedWithUrlEvent;
	}

	void HandleHandleActioncompletionHandler (string arg1, object arg2)
	{
		Debug.Log ("Completion graph request");
		Debug.Log (arg1 + ":" + arg2);
	}	
	void alertButtonClicked(string text)
	{
		if (text=="Yes"){
		}
	}

	
	IEnumerator postChallenge(WWW www, string challengiee){
		yield return www;
		if (GameData.debug)	print("DEBUG: Received Challenge Return data:" + www.text);
		if (www.error == null){
			// A reply that contains "present" means the server already holds a challenge for this
			// friend in this level; no award is given and the panel stays open.
			if(www.text.IndexOf("present") > -1)
			{
				if (GameData.debug)	print("DEBUG: There is an active challenge for the same user");
				Messenger.message(1, "There is already an active challenge for your friend in this level. Wait for him to finish it or pick someone else");
			}
			else
			{
				fbpanel.Dismiss();
				Messenger.message(1, "Your challenge has been sent to your friend.");
				//GameData.dollarsGot += 20;
				moneyAward.awardMoney(20,false);
				// Remembers the recipient for postMessage, which may only run later, after
				// reauthorization succeeds.
				friend = challengiee;
				int pubPerms = 0;
				List<object> permissions = FacebookAndroid.getSessionPermissions();
				foreach (object perm in permissions) {
					if (GameData.debug)	print(perm);
					// Only "publish_stream" counts as publish permission here; without it the
					// player is asked before any reauthorization.
					if (perm.ToString()=="publish_stream")
					{
						pubPerms = 1;
					}
				}
				if (pubPerms == 0){
					alertBox.showAlertWithButtons("Notify Friend", "Do you want to notify friend through facebook and earn an extra 30 Awesomes?", new string[]{"Yes","No"}, PostToFacebookYes, PostToFacebookNo);
				}else{
					postMessage();
				}
			}
		}else{
			Debug.Log("WWW Error: " + www.error);
		}
		
	}
	
	void PostToFacebookYes(GameObject go)
	{
		string[] permissionsPub = { "publish_actions","publish_stream" }; // publish_actions for new permissions
		FacebookAndroid.reauthorizeWithPublishPermissions(permissionsPub, FacebookSessionDefaultAudience.EVERYONE);
		// Removing the handler before adding it keeps repeated Yes taps from adding postMessage
		// twice.
		FacebookManager.reauthorizationSucceededEvent -= postMessage;
		FacebookManager.reauthorizationSucceededEvent += postMessage;
		Notifications notify = GameObject.Find("Notifications").GetComponent<Notifications>();
		notify.Dismiss();
	}
	void OnDestroy()
	{
		// The event is static, so a handler left on it would outlive this destroyed component.
		FacebookManager.reauthorizationSucceededEvent -= postMessage;
	}
	void PostToFacebookNo(GameObject go)
	{
		Notifications notify = GameObject.Find("Notifications").GetComponent<Notifications>();
		notify.Dismiss();
	}
	
	void postRandomChallengePop(){
				fbpanel.Dismiss();
				Messenger.message(1, "Your challenge has been sent to a random player.");
				moneyAward.awardMoney(20, false);
				int randomStrangers = PlayerPrefs.GetInt("RandomStrangers") - 1;
				PlayerPrefs.SetInt("RandomStrangers", randomStrangers);
				randomNotification.Text = randomStrangers.ToString();
				challenging = 0;		
	}
	
	IEnumerator postRandomChallenge(WWW www){
		yield return www;
		if (GameData.debug)	print("DEBUG: Received Challenge Return data:" + www.text);
		// Only a transport error counts as failure; the reply text is not checked. Example: a
		// count of 3 becomes 2, is saved, and is shown on the label.
		if (www.error == null){
				fbpanel.Dismiss();
				Messenger.message(1, "Your challenge has been sent to a random player.");
				moneyAward.awardMoney(20, false);
				int randomStrangers = PlayerPrefs.GetInt("RandomStrangers") - 1;
				PlayerPrefs.SetInt("RandomStrangers", randomStrangers);
				randomNotification.Text = randomStrangers.ToString();
				
		}else{
			Debug.Log("WWW Error: " + www.error);
		}
		// Cleared on both success and error, so another random challenge can then be tried.
		challenging = 0;
		
	}	
	
	public void login(string ID, float bestTime, string highscore)
	{
		FacebookAndroid.loginWithReadPermissions ( new string[] { "email" } );
		// Polls the session every 3 seconds, starting after 1 second, until checkfacebookStatus
		// sees a valid session.
		InvokeRepeating("checkfacebookStatus",1,3);
		levelID = ID;
		time = bestTime;
		score = highscore;
	}
	
	void checkfacebookStatus(){
		print ("check");
		// Waits as well for the not-playing list to be loaded, because showFBFriendsList builds
		// its rows from it.
		if (FacebookAndroid.isSessionValid() && GameData.FBFriendsNotPlaying != null){
			// CancelInvoke with no argument stops every pending Invoke on this behaviour, the
			// polling included.
			CancelInvoke();
			// The "FBBonus" flag makes the 200 login award a one-time grant.
			if(PlayerPrefs.GetInt("FBBonus") == 0)
			{
				PlayerPrefs.SetInt("FBBonus", 1);
				moneyAward.awardMoney(200, false);
			}
			//Tutorial Success
			if (GameData.tutorialFlags[15] == 0){
				GameData.tutorialFlags[15] = 1;
			}
	
			showFBFriendsList(levelID,time,score);}
	}
	
	public void showFBFriendsList(string ID, float bestTime, string highscore)
	{
		levelID = ID;
		time = bestTime;
		score = highscore;
		if (GameData.debug)print("DEBUG: Showing Friends List");
		fbpanel.BringIn();
		control.ScrollListTo(0f);
		UIListItemContainer item;
		
		// Rows are built only when both lists are empty, so later calls reopen the panel with the
		// rows that already exist.
		if (control.Count == 0 && control2.Count == 0)
		{
			if (GameData.FBFriendsPlaying != null) {
				foreach (GameData.facebookFriend friend in GameData.FBFriendsPlaying){
					item = (UIListItemContainer)control2.CreateItem(itemTab);
					item.Data = friend.id;
					UIActionBtn chall = item.GetElement("chalenge_btn") as UIActionBtn;
					chall.scriptWithMethodToInvoke = this;
					chall.methodToInvoke = "challengefriend";
					item.GetTextElement("name").Text = friend.name;
				}
			}
			// With no playing friends, the not-playing list and its radio button are selected
			// instead.
			if (control2.Count == 0){
				listshowing = 0;
				control2.transform.localScale = new Vector3(0,1,1);
				control2.controlIsEnabled = false;
				notPlayingBtn.Value = true;
				control.transform.localScale = new Vector3(1,1,1);
				control.controlIsEnabled = true;
				control.PositionItems();
			}else{
				control.transform.localScale = new Vector3(0,1,1);
				control.controlIsEnabled = false;
				playingBtn.Value = true;
				control2.transform.localScale = new Vector3(1,1,1);
				control2.controlIsEnabled = true;
				control2.PositionItems();
			}
			
			int j = 0;
			if (GameData.FBFriendsNotPlaying != null){
				foreach (GameData.facebookFriend friend in GameData.FBFriendsNotPlaying){
					// Only the first 20 not-playing friends are created in this frame. Example:
					// with 50 friends, 20 appear now and batchRestOfFriends adds the other 30 at
					// 0.2 s each, about 6 seconds in all.
					if (j == 20) {
						StartCoroutine(batchRestOfFriends());
						break;						
					}
					item = (UIListItemContainer)control.CreateItem(itemTab);
					item.Data = friend.id;
					UIActionBtn chall = item.GetElement("chalenge_btn") as UIActionBtn;
					chall.scriptWithMethodToInvoke = this;
					chall.methodToInvoke = "challengefriend";
					item.GetTextElement("name").Text = friend.name;
					j++;
				}
			}
		}

	}
	
	IEnumerator batchRestOfFriends(){
		int i = 20;
		// Starts at index 20, where the loop above stopped, and reads Count again on each pass.
		while (i < GameData.FBFriendsNotPlaying.Count){
			yield return StartCoroutine( WaitForSeconds(0.2f));
			GameData.facebookFriend friend = GameData.FBFriendsNotPlaying[i];
			UIListItemContainer item = (UIListItemContainer)control.CreateItem(itemTab);
			item.Data = friend.id;
			UIActionBtn chall = item.GetElement("chalenge_btn") as UIActionBtn;
			chall.scriptWithMethodToInvoke = this;
			chall.methodToInvoke = "challengefriend";
			item.GetTextElement("name").Text = friend.name;
			i += 1;
		}
	}
	
	
	/// <summary>
	/// Wraps Unity's WaitForSeconds so that batchRestOfFriends can yield on it as a nested
	/// coroutine.
	/// </summary>
	IEnumerator WaitForSeconds(float waitTime){
		yield return new WaitForSeconds(waitTime);
	}	
}
