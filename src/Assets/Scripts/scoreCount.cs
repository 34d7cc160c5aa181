/*
 * Collects reported tricks into comboList, merging repeats and flip pairs into stronger named
 * entries, and keeps the combo open for comboWindowDelta seconds after each trick. When Update
 * sees that window run out, sumCombosScore totals the combo into realScore. addScore then clears
 * the combo and starts a coroutine that ticks the score label up. realScore changes at once, while
 * the label is parsed and rewritten step by step, so the two are held separately. The killed flag
 * blocks new tricks and discards combos. Update also drives a count-up timer readout that turns
 * yellow and then red near countDownSeconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scoreCount : MonoBehaviour {
	
	public UILabel scoreTxt;
	public bool isTimed = true;
    public UILabel timerTxt;
    public UILabel comboTxt;
	/// <summary>
	/// Entries in combo order; an entry that a new trick merges into is moved to the end, so the
	/// latest change sits last.
	/// </summary>
	public List<trick> comboList = new List<trick>();

	public int countDownSeconds;
    private float startTime;
    public float restSeconds;
    public int roundedRestSeconds;
    private int displaySeconds;
    private int displayMinutes;
    private int displayFractions;
	private GameObject scoreGO;
	/// <summary>
	/// Seconds left before Update closes the combo; reset to comboWindowDelta by flushScore and by
	/// every addTrick that is not blocked by killed.
	/// </summary>
	private float comboTimeWindow;
	private float comboWindowDelta = 3f;

	private float scoreToAdd;
	/// <summary>
	/// Number of flips already in the list at the last breakAirCombo call; addTrick only upgrades
	/// flips counted beyond this number.
	/// </summary>
	private int airBreak;
	private int tricksCounter;
	/// <summary>
	/// True from sumCombosScore until incrementScore finishes, so Update does not total a new combo
	/// while the label is still counting.
	/// </summary>
	private bool accumulatingPoints = false;

	/// <summary>
	/// Used as a 0/1 flag: when 1, addTrick ignores tricks, sumCombosScore discards the combo and
	/// label text updates are skipped.
	/// </summary>
	public int killed = 0;
	public int realScore = 0;
	/// <summary>
	/// Used as a 0/1 flag: when 1, each new combo entry adds onFireBonus times its score to
	/// onFireScore, e.g. a new 4000 entry adds 2000.
	/// </summary>
	public int onFire = 0;
	private float onFireScore = 0;
	private float onFireBonus = 0.5f;
	public SpriteText onFireScoreText;

    public float storedTime = 0;

	void Start() {
		comboTxt.text = string.Empty;
		scoreGO = GameObject.Find("Score_Text");
	}
	
	/// <summary>
	/// Counts the flips (single or double, by quantity) the combo holds now, so that flips landed
	/// after this call are not merged with earlier ones. Example: one BACKFLIP stored, this call
	/// sets airBreak to 1, and a later BACKFLIP raises its quantity instead of making DOUBLE
	/// BACKFLIP.
	/// </summary>
	public void breakAirCombo(){
		airBreak = 0;
		if(comboList.Count > 0){
			foreach(trick storedTrick in comboList){
				switch (storedTrick.name){
					case "BACKFLIP":
						airBreak += storedTrick.quantity;
					break;
					case "DOUBLE BACKFLIP":
					airBreak += storedTrick.quantity;
					break;
					case "FRONTFLIP":
					airBreak += storedTrick.quantity;
					break;
					case "DOUBLE FRONTFLIP":
					airBreak += storedTrick.quantity;
					break;
				}
			}
		}
	}
	
	private static Dictionary<string, int> tricks;
	
	private static Dictionary<string, int> tricksColors;
	
	public void addTrick(string trickName, int score){
		addTrick(trickName, score, string.Empty);
	}
	
	/// <summary>
	/// Each branch that pairs a stored flip entry with the incoming flip adds the stored quantity
	/// to airTricksQuantity and acts only once that running count passes airBreak. A double plus a
	/// single of the same direction becomes DANCE OF DEATH, a double plus the opposite single
	/// becomes UDIDWHAT?, and two opposite singles become HANGOVER.
	/// </summary>
	public void addTrick(string trickName, int score, string color){
		tricksCounter++;
		if(killed == 1)
			return;
		comboTimeWindow = comboWindowDelta;
		bool isMatch = false;
		int l = 0;
		trick storedTrickMatch = null;
		int storedTrickMatchPos = 0;
		int airTricksQuantity = 0;
		// trickName, score and color can be rewritten inside this loop, so entries after that
		// point are compared with the new name.
		foreach(trick storedTrick in comboList){
			if(storedTrick.name == "DOUBLE BACKFLIP" && trickName == "BACKFLIP"){
				print("FOUND THE TRICK AND TRYING TO CHANGE IT -  airTricksQuantity:"+airTricksQuantity);
				airTricksQuantity += storedTrick.quantity;
				print("storedTrick.quantity is:"+storedTrick.quantity+ " And now airTricksQuantity is: "+airTricksQuantity);
				if(airBreak < airTricksQuantity){
					storedTrickMatchPos = l;
					isMatch = true;
					storedTrickMatch = storedTrick;
					storedTrick.name = "DANCE OF DEATH";
					storedTrick.color = "[cccccc]";
					storedTrick.score = 7000;
				}
			}
			if(storedTrick.name == "DOUBLE FRONTFLIP" && trickName == "FRONTFLIP" && !isMatch){
				airTricksQuantity += storedTrick.quantity;
				
				if(airBreak < airTricksQuantity){
					storedTrickMatchPos = l;
					isMatch = true;
					storedTrickMatch = storedTrick;
					storedTrick.name = "DANCE OF DEATH";
					storedTrick.color = "[cccccc]";
					storedTrick.score = 7000;
				}
			}
			if(storedTrick.name == "DOUBLE FRONTFLIP" && trickName == "BACKFLIP" && !isMatch){
				airTricksQuantity += storedTrick.quantity;
				
				if(airBreak < airTricksQuantity){
					storedTrickMatchPos = l;
					isMatch = true;
					storedTrickMatch = storedTrick;
					storedTrick.name = "UDIDWHAT?";
					storedTrick.color = "[FF0000]";
					storedTrick.score = 8000;
				}
			}
			if(storedTrick.name == "DOUBLE BACKFLIP" && trickName == "FRONTFLIP" && !isMatch){
				airTricksQuantity += storedTrick.quantity;
				if(airBreak < airTricksQuantity){
					storedTrickMatchPos = l;
					isMatch = true;
					storedTrickMatch = storedTrick;
					storedTrick.name = "UDIDWHAT?";
					storedTrick.color = "[FF0000]";
					storedTrick.score = 8000;
				}
			}
			if((storedTrick.name == "BACKFLIP" && trickName == "FRONTFLIP" || storedTrick.name == "FRONTFLIP" && trickName == "BACKFLIP") && !isMatch){
				airTricksQuantity += storedTrick.quantity;
				
				if(airBreak < airTricksQuantity){
					storedTrickMatchPos = l;
					storedTrickMatch = storedTrick;
					if(storedTrick.quantity == 1){
						isMatch = true;
						storedTrick.name = "HANGOVER";
						storedTrick.color = "[ffe310]";
						storedTrick.score = 4000;
					}else{
						isMatch = false;
						trickName = "HANGOVER";
						color = "[ffe310]";
						score = 4000;
						storedTrick.quantity--;	
					}
				}
			}
			
			// With airBreak 0, BACKFLIP x1 plus BACKFLIP becomes DOUBLE BACKFLIP worth 3500.
			// BACKFLIP x2 plus BACKFLIP leaves BACKFLIP x1 and, if no later entry has the new
			// name, appends DOUBLE BACKFLIP x1. Flips counted before the air break just raise the
			// quantity.
			if(storedTrick.name == trickName){
				isMatch = true;
				storedTrickMatch = storedTrick;
				storedTrickMatchPos = l;
				switch (trickName){
					case "BACKFLIP":
						airTricksQuantity += storedTrick.quantity;
						if(airBreak < airTricksQuantity){
							if(storedTrick.quantity == 1){
								storedTrick.name = "DOUBLE BACKFLIP";
								storedTrick.score = 3500;
							}else{
								isMatch = false;
								trickName = "DOUBLE BACKFLIP";
								score = 3500;
								storedTrick.quantity--;
							}
						}else{
							storedTrick.quantity++;
						}	
					break;
					case "FRONTFLIP":
						airTricksQuantity += storedTrick.quantity;
						if(airBreak < airTricksQuantity){
							if(storedTrick.quantity == 1){
								storedTrick.name = "DOUBLE FRONTFLIP";
								storedTrick.score = 2500;
							}else{
								isMatch = false;
								trickName = "DOUBLE FRONTFLIP";
								score = 2500;
								storedTrick.quantity--;
							}
						}else{
							storedTrick.quantity++;
						}	
					break;
					case "HELMETS":
						storedTrick.quantity++;
					break;
					case "TARGETS":
						storedTrick.quantity++;
					break;
					case "WHEELIE":
						storedTrick.quantity++;
					break;
					case "MAX WHEELIE":
						storedTrick.quantity++;
					break;
				}
			}
			l++;
		}
		// Only new entries feed onFireScore; merges into an existing entry do not.
		if(!isMatch){
			trick trick = new trick();
			trick.name = trickName;
			trick.score = score;
			trick.quantity = 1;
			trick.color = color;
			comboList.Add(trick);
			if(onFire == 1){
				onFireScore += score * onFireBonus;
			}
		}else{
			// Inserting at Count appends, so the matched entry moves to the end where showCombos
			// always lists it.
			if(comboList.Count > 1 && storedTrickMatchPos < comboList.Count-1){
				comboList.RemoveAt(storedTrickMatchPos);
				comboList.Insert(comboList.Count,storedTrickMatch);
			}
		}
		if(onFire == 1){
			onFireScoreText.Text = onFireScore.ToString();
		}
		// Wheelie tricks refresh the combo text without the scale pulse.
		if(trickName != "WHEELIE" && trickName != "MAX WHEELIE")
			showCombos(true);
		else
			showCombos(false);
	}
	
	public void kill(){
		killed = 1;
	}
	
	public void unKill(){
		killed = 0;
	}
	
	/// <summary>
	/// Adds score times quantity over all entries. Example: entries 3500x1 and 2500x2 give 8500, or
	/// 17000 when GameData.sm is 2. realScore takes the rounded total at once; the label follows
	/// through incrementScore.
	/// </summary>
	public void sumCombosScore(){
		if(killed == 1){
			comboList.Clear();
			comboTxt.text = string.Empty;
			return;
		}
		accumulatingPoints = true;
		scoreToAdd = 0;
		foreach(trick trick in comboList){
			scoreToAdd += trick.score * trick.quantity;
		}
		if(GameData.sm > 1){
			scoreToAdd *= GameData.sm;
		}
		realScore += Mathf.RoundToInt(scoreToAdd);
		addScore();
	}
	
	/// <summary>
	/// Sets the score outright and clears the combo state. Stopping by name works because addScore
	/// starts incrementScore by name; without the stop, a running count would keep adding to the
	/// new label value.
	/// </summary>
	public void flushScore(int score){
		flushComboList();
		StopCoroutine("incrementScore");
		scoreToAdd = 0;
		realScore = score;
		comboTxt.text = string.Empty;
		scoreTxt.text = string.Concat(score , string.Empty);
		airBreak = 0;
		tricksCounter = 0;
		comboTimeWindow = comboWindowDelta;
	}
	
	/// <summary>
	/// Lets the timer resume: the readout becomes setTime plus the seconds elapsed from this call.
	/// </summary>
	public void setStartingTime(float setTime){
        storedTime = setTime;
        startTime = Time.time;
	}
	
	public void flushComboList(){
		comboList = new List<trick>();
	}
	
	/// <summary>
	/// Lists at most three lines: the first two entries and, when there are more, the last one.
	/// Example: with five entries the lines show entries 0, 1 and 4, each as quantity x colour name
	/// x score. A green multiplier line follows when GameData.sm is above 1.
	/// </summary>
	private void showCombos(bool animated){
		string tx = string.Empty;
		int p = 0;
		foreach(trick trick in comboList){
			p++;
			if(p>2){
				trick lastTrick = comboList[comboList.Count-1];
				tx = string.Concat(tx,lastTrick.quantity, "x", lastTrick.color , lastTrick.name , "[FFFFFF]x" , lastTrick.score , " \n");
				break;
			}else{
				tx = string.Concat(tx, trick.quantity, "x", trick.color , trick.name , "[FFFFFF]x" , trick.score , " \n");
			}
		}
		tx = tx + "[FFFFFF]"+( GameData.sm > 1 ? "[08dd21]x"+GameData.sm + "\n" : string.Empty);
		if(killed == 0)
			comboTxt.text = tx;
		if(animated){
			// Pulses the combo text to scale 1.2 over 0.1 s; scaleBack then returns it to 1.
			AnimateScale.Do(comboTxt.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 0), EZAnimation.linear, 0.1f, 0, null, scaleBack);	
		}
	}
	
	void scaleBack(EZAnimation ez){
		GameObject subject = ez.GetSubject() as GameObject;
		AnimateScale.Do(subject, EZAnimation.ANIM_MODE.To, new Vector3(1, 1,0), EZAnimation.linear, 0.1f, 0, null, null);
	}
	
	/// <summary>
	/// onFireScore is passed by value to the coroutine, so zeroing it afterwards does not change
	/// the count; only the label grows here, not realScore.
	/// </summary>
	public void addOnFireScore(){
		AnimateScale.Do(scoreGO, EZAnimation.ANIM_MODE.To, new Vector3(1.4f, 1.4f, 1.4f), EZAnimation.elasticOut, 0.6f, 0, null, null);	
		onFireScoreText.Text = string.Empty;
		StartCoroutine(incrementOnFireScore(onFireScore));
		onFireScore = 0;
	}
	
	/// <summary>
	/// Clears the combo before the count starts so new tricks begin a fresh list; scoreToAdd must
	/// already hold the total.
	/// </summary>
	public void addScore(){
		AnimateScale.Do(scoreGO, EZAnimation.ANIM_MODE.To, new Vector3(1.4f, 1.4f, 1.4f), EZAnimation.elasticOut, 0.6f, 0, null, null);	
		comboList = new List<trick>();
		comboTxt.text = string.Empty;
		airBreak = 0;
		tricksCounter = 0;
		StartCoroutine("incrementScore");
	}
	
	/// <summary>
	/// Adds a bonus straight to the label by parsing its shown value with commas removed, bypassing
	/// the combo list.
	/// </summary>
	public void jumpAddScore(string trickName, int score, string color){
		string stripedString = scoreTxt.text.Replace(",",string.Empty);
		int summedScore = int.Parse(stripedString)+score;
		if(killed == 0) scoreTxt.text = summedScore.ToString("#,##");
		AnimateScale.Do(scoreGO, EZAnimation.ANIM_MODE.To, new Vector3(1.4f, 1.4f, 1.4f), EZAnimation.elasticOut, 0.6f, 0, null, null);
		string tx = "EXCELLENT!\n" + color + trickName +"x[FFFFFF]" + score;
		if(killed == 0){
			realScore += score;
			comboTxt.text = tx;
		}
		AnimateScale.Do(comboTxt.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 0), EZAnimation.linear, 0.1f, 0, null, scaleBack);	
	}
	
	IEnumerator incrementOnFireScore(float score){
		float incr = 0;
		while(score > 0){
			if(incr <= 50){	
				yield return StartCoroutine(WaitForSeconds(0.0001f));
				string stripedString = scoreTxt.text.Replace(",",string.Empty);
				int summedScore = int.Parse(stripedString)+10;
				score-=10;
				scoreTxt.text = summedScore.ToString("#,##");
			}else{
				string stripedString = scoreTxt.text.Replace(",",string.Empty);
				int summedScore = int.Parse(stripedString)+Mathf.CeilToInt(score);
				score = 0;
				scoreTxt.text = summedScore.ToString("#,##");
			}
			incr ++;
		}
			animationBackOnFire();
	}
	
	/// <summary>
	/// Raises the label by 10 per step for 51 steps, each after a short wait, then adds what is
	/// left in one step, rounded up. Example: 17000 adds 510 in steps and then 16490 at once. The
	/// label must hold a plain or comma-grouped integer for int.Parse.
	/// </summary>
	IEnumerator incrementScore(){
		float incr = 0;
		while(scoreToAdd > 0){
			if(incr <= 50){	
				yield return StartCoroutine(WaitForSeconds(0.0001f));
				string stripedString = scoreTxt.text.Replace(",",string.Empty);
				int summedScore = int.Parse(stripedString)+10;
				scoreToAdd-=10;
				scoreTxt.text = summedScore.ToString("#,##");
			}else{
				string stripedString = scoreTxt.text.Replace(",",string.Empty);
				int summedScore = int.Parse(stripedString)+Mathf.CeilToInt(scoreToAdd);
				scoreToAdd = 0;
				scoreTxt.text = summedScore.ToString("#,##");
			}
			incr ++;
		}
			animationBack();
	}
		
	/// <summary>
	/// Nested coroutine so the loops above can yield a short pause; each step resumes on a later
	/// frame.
	/// </summary>
	IEnumerator WaitForSeconds(float waitTime){
    	yield return new WaitForSeconds(waitTime);
	}
	
	/// <summary>
	/// Clearing accumulatingPoints here lets Update total the next combo only after the label has
	/// caught up.
	/// </summary>
	private void animationBack(){
		AnimateScale.Do(scoreGO, EZAnimation.ANIM_MODE.To, new Vector3(1, 1, 1), EZAnimation.elasticInOut, 1.4f, 0, fadeOutCombos, null);	
		accumulatingPoints = false;
	}
	
	private void animationBackOnFire(){
		AnimateScale.Do(scoreGO, EZAnimation.ANIM_MODE.To, new Vector3(1, 1, 1), EZAnimation.elasticInOut, 1.4f, 0, fadeOutCombos, null);	
	}
	
	private void fadeOutCombos(EZAnimation anim){
	}
	
	void Update () {
		// The combo is closed on the first frame after the window reaches zero, and only while no
		// count is running.
		if(comboTimeWindow > 0){
			comboTimeWindow -= Time.deltaTime;
		}else if(!accumulatingPoints && comboTimeWindow <= 0 && comboList.Count > 0){
			sumCombosScore();
		}
       if (isTimed){
            // Counts up, not down: 75.37 s reads 1:15:37.
            float currentSeconds = Time.time - startTime + storedTime;
            string readoutCol = "[ffffff]";
            restSeconds = currentSeconds;
            roundedRestSeconds = Mathf.FloorToInt(restSeconds);

            displaySeconds = roundedRestSeconds % 60;
            displayMinutes = roundedRestSeconds / 60;
            displayFractions = (int)((restSeconds * 100) % 100);

            // With countDownSeconds at 60, the readout turns yellow from 57 s and red from 60 s.
            if (countDownSeconds - 3 <= roundedRestSeconds){
                readoutCol = "[ffff00]";
            }
            if (countDownSeconds <= roundedRestSeconds){
                readoutCol = "[ff0000]";
            }

            // Before startTime is reached (StartTimer pushes it forward by GameData.waitingTime),
            // the values are negative and the readout is left as it is.
            if(displayFractions >= 0 && displaySeconds >= 0){
                timerTxt.text = readoutCol + displayMinutes + ":" + displaySeconds.ToString("00") + ":" + displayFractions.ToString("00");
            }
        }
	}

    /// <summary>
    /// start restarts the clock after the waiting delay; isPaused only stops Update refreshing the
    /// readout, while startTime stays unchanged.
    /// </summary>
    public void StartTimer(bool start,bool isPaused,float wait){
        if (start){
            startTime = Time.time + GameData.waitingTime;
            storedTime = 0;
            if(timerTxt)
            timerTxt.text = "0:00:00";
        }
        if (isPaused){
            isTimed = false;
        }else{
            isTimed = true;
        }
    }
}
