/*
 * Runs a chain of tutorial boards. Each click advances by the current id, showing a localised
 * message and usually calling playNext to set the following step. An id of -1 slides the board
 * away; 0 or other non-positive ids also restore Time.timeScale through unpauseGame. The clicked
 * flag, cleared by ReEnable, makes rapid clicks advance once.
 */
using UnityEngine;
using System.Collections;

public class playNextTut : MonoBehaviour {
	GameObject tut;
	public int id; 
	UILabel tuttext;
	public GameObject cont;
	public Collider bigCollider;
	bool clicked;
	public scoreCount scoreScript;
	
	// Use this for initialization
	void Start () {
		tut = gameObject;
		tuttext = gameObject.GetComponentInChildren<UILabel>();
	}
	
	void soundcall(){
		audio.PlayOneShot(Resources.Load("FX/bellring", typeof(AudioClip))as AudioClip);
	}
	
	/// <summary>
	/// Only positive ids advance; -1 hides the board without unpausing, and any other value hides
	/// and unpauses.
	/// </summary>
	public void OnClick(){
		if (clicked)
			return;
		
		if (id >0){
			if (!clicked){
				startNextTut();
				clicked = true;
			}
		}
		else if (id == -1 ){ //last tut in training
			StartCoroutine(EndTut());
		} else {
			StartCoroutine(EndTutUnpause());
		}
	}
	
	/// <summary>
	/// Shows the continue object and sets the step the next click will run; 0 makes that click
	/// close the board and unpause.
	/// </summary>
	public void playNext(int tutid){
		cont.SetActive(true);
		id = tutid;
	}

	public void hideBigCollider() {
		bigCollider.enabled=false;
	}
	
	public void showBigCollider() {
		bigCollider.enabled=true;
	}
	
	/// <summary>
	/// Most branches show the message for id and chain onward, e.g. 12 → 13 → 14 → 0. Branches that
	/// don't call playNext or endTutorial leave id unchanged.
	/// </summary>
	void startNextTut(){
		StartCoroutine (ReEnable ());
		// Hidden here and shown again only by playNext, so steps that don't chain leave it hidden.
		cont.SetActive(false);
		audio.Stop();
		audio.PlayOneShot(Resources.Load("FX/tutorialBoard", typeof(AudioClip))as AudioClip);
		// Id 3 sits outside the else-if chain below; it schedules a switch to the Menu store five
		// seconds later.
		if (id==3){
			StartCoroutine(GotoStore());
		}
		if (id==4){
			string message = LanguageModule.returnText(8);
			tuttext.text = message;
			iTween.MoveTo(tut,iTween.Hash("y", -88.33f, "time", 2.5f , "easetype", "EaseOutBack", "ignoretimescale", true, "islocal", true));	
			GameData.tutorialFlags[4] = 1;
		}
		else if (id==12){
			string message = LanguageModule.returnText(18);
			tuttext.text = message;
			iTween.MoveTo(tut,iTween.Hash("y", -88.33f, "time", 2.5f , "easetype", "EaseOutBack", "ignoretimescale", true, "islocal", true));	
			playNext(13);
		}
		else if (id==13){
			string message = LanguageModule.returnText(19);
			tuttext.text = message;
			iTween.MoveTo(tut,iTween.Hash("y", -88.33f, "time", 2.5f , "easetype", "EaseOutBack", "ignoretimescale", true, "islocal", true));	
			playNext(14);
		}
		else if (id==14){
			string message = LanguageModule.returnText(20);
			tuttext.text = message;
			iTween.MoveTo(tut,iTween.Hash("y", -88.33f, "time", 2.5f , "easetype", "EaseOutBack", "ignoretimescale", true, "islocal", true));	
			PlayerPrefs.SetInt("shouldShowPot",1);
			
			
			playNext(0);
		}
		else if (id==9){
			string message = LanguageModule.returnText(15);
			tuttext.text = message;
			playNext(10);
		}
		else if (id==10){
			string message = LanguageModule.returnText(16);
			tuttext.text = message;
			playNext(11);
		}
		else if (id==11){
			string message = LanguageModule.returnText(17);
			tuttext.text = message;
			playNext(20);
		}
		else if (id==20){
			string message = LanguageModule.returnText(30);
			tuttext.text = message;
			// Ends the 9 → 10 → 11 → 20 chain by disabling bigCollider and setting tutorial flag
			// 9, with id left at 20.
			bigCollider.enabled=false;
			GameData.tutorialFlags[9] =1;
		}
		else if (id == 15 ){
			string message = LanguageModule.returnText(22);
			tuttext.text = message;
			GameData.tutorialFlags[10] = 1;
			
			playNext(16);
		}
		else if (id == 16 ){
			string message = LanguageModule.returnText(23);
			tuttext.text = message;
			playNext(17);
		}
		else if (id == 17 ){
			string message = LanguageModule.returnText(24);
			tuttext.text = message;
			playNext(0);
		}
		else if (id == 18 ){
			string message = LanguageModule.returnText(26);
			hideBigCollider();
			GameData.tutorialFlags[12] = 1;
			tuttext.text = message;
		}
		else if (id == 19 ){
			string message = LanguageModule.returnText(29);
			tuttext.text = message;
			playNext(3);
		}
		else if (id == 21 ){
			string message = LanguageModule.returnText(33);
			tuttext.text = message;
			playNext(22);
		}
		else if (id == 22 ){
			string message = LanguageModule.returnText(34);
			tuttext.text = message;
			playNext(23);
		}
		
		else if (id == 23 ){
			string message = LanguageModule.returnText(35);
			tuttext.text = message;
			playNext(24);
		}
		else if (id == 24 ){
			string message = LanguageModule.returnText(36);
			tuttext.text = message;
			// endTutorial sets id to 0 at once, so a click during its 5 s wait takes the
			// hide-and-unpause path.
			endTutorial();
		}
		else if (id == 25 ){
			string message = LanguageModule.returnText(102);
			tuttext.text = message;
			playNext(0);
		}
		else if (id == 26 ){
			string message = LanguageModule.returnText(104);
			tuttext.text = message;
			playNext(27);
		}
		else if (id == 27 ){
			string message = LanguageModule.returnText(105);
			tuttext.text = message;
			playNext(28);
		}
		else if (id == 28 ){
			string message = LanguageModule.returnText(106);
			tuttext.text = message;
			GameData.tutorialFlags[17] = 2;
			endTutorial();
		}
		else if (id == 29 ){
			string message = LanguageModule.returnText(107);
			tuttext.text = message;
			playNext(30);
		}
		else if (id == 30 ){
			string message = LanguageModule.returnText(108);
			tuttext.text = message;
			playNext(0);
		}
		else if (id == 31 ){
			string message = LanguageModule.returnText(113);
			tuttext.text = message;
			// -1 makes the next click hide the board without restoring timeScale.
			playNext(-1);
		}
	}
	
	public void endTutorial(){
		StartCoroutine(endTheTutorial(5,true));
	}
	
	public void endTutorialNoUnpause(int wait){
		StartCoroutine(endTheTutorial(wait,false));
	}
	
	public void endTutorial(int wait){
		StartCoroutine(endTheTutorial(wait,true));
	}
	
	/// <summary>
	/// With unpause false, the coroutine only resets id and leaves the board in place.
	/// </summary>
	IEnumerator endTheTutorial(int wait, bool unpause){
		id = 0;
		// Scaling by timeScale keeps the wait near wait real seconds, e.g. 2.5 scaled at half
		// speed; at timeScale 0 the wait is zero.
		yield return new WaitForSeconds(wait*Time.timeScale);
		if (unpause){
			iTween.MoveTo(tut,iTween.Hash("y", 200f, "time", 1f , "easetype", "EaseInBack", "oncomplete", "unpauseGame", "ignoretimescale", true, "islocal", true));	
		}
	}
	
	/// <summary>
	/// Sets the loader's target and the store-open flag first, because the loader scene reads
	/// levelToLoad to pick Menu.
	/// </summary>
	IEnumerator GotoStore(){
		yield return new WaitForSeconds(5f);
		GameData.levelToLoad = "Menu";
		GameData.menuStoreIsOpen = 1;
		Application.LoadLevel("loader");
		
	}
	
	/// <summary>
	/// Called by name when the board's slide-away tween completes; restarts the score timer if one
	/// is set, then restores normal time.
	/// </summary>
	void unpauseGame () {
		if (scoreScript!=null){
			scoreScript.StartTimer(false,false,0f);
		}
		Time.timeScale = 1;
	}
	
	IEnumerator ReEnable()
	{
		// As in endTheTutorial, this comes to about one real second unless timeScale is 0.
		yield return new WaitForSeconds(1f*Time.timeScale);
		clicked = false;
	}
	
	IEnumerator EndTut()
	{
		// Waits about seven times the last frame's duration; no oncomplete is set, so timeScale is
		// left as it is.
		yield return new WaitForSeconds(7f*Time.deltaTime);
		iTween.MoveTo(tut,iTween.Hash("y", 250f, "time", 1f , "easetype", "EaseInBack", "ignoretimescale", true, "islocal", true));	
	}
	
	IEnumerator EndTutUnpause()
	{
		yield return new WaitForSeconds(3f*Time.deltaTime);
		iTween.MoveTo(tut,iTween.Hash("y", 250f, "time", 1f , "easetype", "EaseInBack", "oncomplete", "unpauseGame", "ignoretimescale", true, "islocal", true));	
	}	
}
