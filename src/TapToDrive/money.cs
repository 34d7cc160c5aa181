/*
 * Awards in-game currency and animates a reward panel. awardMoney adds the amount to
 * GameData.dollarsGot, scaled by GameData.fs when multi is true, saves, and slides the panel in.
 * When that slide ends, iTween calls countExtra, whose coroutine counts the bonus up on the label,
 * slides the panel out and refreshes the balance. The slide-out's completion calls showtut, which
 * runs a one-time tutorial step with a store-dependent bonus.
 */
using UnityEngine;
using System.Collections;

public class money : MonoBehaviour {
	public UILabel awesomeText;
	public GameObject awardPanel;
	
	public UILabel userMoney;
	public GameObject tutPanel;
	public AudioSource collect;
	/// <summary>
	/// Unscaled amount of the last award; countExtra derives the bonus to count from it.
	/// </summary>
	int  initAwemoins;
	bool multiplied;
	public playNextTut tutScript;
	// Use this for initialization
	void Start () {
		if (userMoney==null){
			return;
		}
		// The "#,##" format prints nothing for zero, hence the separate "0" branch.
		if (GameData.dollarsGot!=0){
			userMoney.text = "AWESOMES" +"\n" + GameData.dollarsGot.ToString("#,##");
		}else {
			userMoney.text = "AWESOMES"+"\n"+ "0";
		}
	}
	
	public void awardMoney(int money){
		awardMoney(money,true);
	}
	void awardMoneyFromBalance(int balance){
		awardMoney(balance, false);
	}
	public void awardMoney(int awesomeoins ,bool multi) {
		multiplied = multi;
		// For example, 10 coins at fs 1.5 adds 15 to the balance; with multi false it adds the
		// plain 10.
		GameData.dollarsGot = GameData.dollarsGot + Mathf.RoundToInt(awesomeoins*(multiplied?GameData.fs:1));
		GameData.saveState(this);
		collect.clip = Resources.Load("FX/money", typeof(AudioClip)) as AudioClip;
		collect.Play();
		awesomeText.text = awesomeoins +"";
		// The oncomplete callback is sent by name once the 0.5 s slide ends; ignoretimescale lets
		// the tween run even while Time.timeScale is 0.
		iTween.MoveTo(awardPanel,iTween.Hash("x",0f,"islocal", true, "ignoretimescale", true, "time", 0.5f,"oncomplete", "countExtra", "easetype", "EaseOutBack"));
		 initAwemoins = awesomeoins;
	}
	void countExtra(){
		// Counts only the bonus: 10 coins at fs 1.5 gives floor(15) - 10 = 5; with multi false it
		// is 0.
		StartCoroutine (countMultipliedOins (Mathf.FloorToInt (initAwemoins * (multiplied?GameData.fs:1)) - initAwemoins));
	}
	IEnumerator countMultipliedOins(int count){
		int restCount = 0;
		yield return new WaitForSeconds(1);
		// With no bonus, the sound and count-up are skipped and the panel leaves straight away.
		if (count>0) {
			collect.clip = Resources.Load("FX/collect", typeof(AudioClip)) as AudioClip;
			collect.loop = true;
			collect.Play ();
			while(count>0) {
				// Each unit waits at least one frame, so the label ticks up about once per frame.
				yield return new WaitForSeconds(0.0001f);
				count-=1;
				restCount+=1;
				awesomeText.text = (initAwemoins + restCount) +"[f6d000]X"+ GameData.fs ;
			}
			collect.loop = false;
			yield return new WaitForSeconds(2);
		}
		
		// The slide-out's completion triggers showtut.
		iTween.MoveTo(awardPanel,iTween.Hash ("x",1000f,"easetype", "EaseInBack", "islocal", true, "ignoretimescale", true,"oncomplete","showtut", "time", 1.0f)); 
		if (userMoney!=null){
			if (GameData.dollarsGot!=0){
				userMoney.text = "AWESOMES" +"\n" + GameData.dollarsGot.ToString("#,##");
			}else {
				userMoney.text = "AWESOMES"+"\n"+ "0";
			}
		}
	}
	
	void showtut(){
		
	
		// Flag 13 makes this step happen only once, and it never runs in the Menu scene.
		if (GameData.tutorialFlags[13]==0 && Application.loadedLevelName!="Menu"){
		GameData.tutorialFlags[13]=1;
		UILabel tempLabel = tutPanel.transform.GetComponentInChildren<UILabel>();
		string message = LanguageModule.returnText(28);
		tutScript.showBigCollider();
		// The bonus depends on the store build: 225 for these four, 150 for TONY, otherwise none;
		// it is saved below with the flag.
		if (GameData.store==STORE_PAGE.DREW || GameData.store==STORE_PAGE.JAKE || GameData.store==STORE_PAGE.LUPE || GameData.store==STORE_PAGE.FILE){
			GameData.dollarsGot+=225;
		}else if (GameData.store==STORE_PAGE.TONY){
			GameData.dollarsGot+=150;
		}
			tempLabel.text = message;
			
			iTween.MoveTo(tutPanel,iTween.Hash("y", -86.93f, "time", 1f , "easetype", "EaseOutBack", "ignoretimescale", true, "islocal", true));
			tutScript.playNext(19);
			ParticleEmitter starMoney = GameObject.Find("PointStars").GetComponent<ParticleEmitter>();
			starMoney.emit = true;
			GameData.saveState(this);
		}
}
	IEnumerator removePanel(float wait){
		yield return new WaitForSeconds (wait);
		iTween.MoveTo(awardPanel,iTween.Hash ("x",-800f,"easetype", "EaseInBack", "islocal", true, "ignoretimescale", true,"oncomplete","showtut", "time", 1.0f));

	}
}
