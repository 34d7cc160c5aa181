using UnityEngine;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class levelLoad : MonoBehaviour {
			public AudioSource motor;
			public AudioSource startSound;
			public AudioSource startHorn;
			public AudioSource crowd;
			public AudioSource collect;
			private scoreCount scoreScript;
			public string levelId;
			public bool noCourse;
			public bool simpleCourse;
			private string levelToLoad;
			public int careerIndex;
			public bool guiOn = false;
			private string course;
			public GameData.levelType levelType;
			private bool timeTrial;
			private bool collectAllCoins;
			private bool comboScore;
			private bool allLandings;
			public bool localSave = true;
			public bool localLoad = true;
			public int fameReq = 1;
			private XMLNode node;
			private XMLNode careerNode;
			private List<Rigidbody> kinematics = new List<Rigidbody>();
			private List<rigidReset> RigidResets = new List<rigidReset>();
			public int dollarCounter = 0;
			public int dollarsGot = 0;
			public int coinCounter = 0;
			public int landingsCounter = 0;
			public int coinGot = 0;
			public int targetHit = 0;
			public UILabel scoreText;
			public UILabel timeText;
			public GameObject finishPanel;
			public GameObject optionsPanel;
			public GameObject leaderPanel;
			public UILabel bestScoreText;
			public UILabel bestComboText;
			public UILabel bestTimeText;
			public UILabel startTime;
			public UILabel collectCoinsText;
			public UILabel targetsText;
			public GameObject controlGui;
			public GameObject Buttons;
			public GameObject interfaceGui;
			public UILabel highScore;
			private int summedScore = 0;
			private AudioSource music;
			private int careerStatusFlag = 0;
			private int scoreCounting = 0;
			public int tt;
			public int cc;
			public int cs;
			public int al;
			public string bs;
			public string bt;
			public string bc;
			public string tttobeat = "0";
			public string ttbronze = "0";
			public string ttsilver = "0";
			public string ttgold = "0";
			public string cstobeat = "0";
			private string[] careerList;
			public int optionsShowing = 0;
			public UIScrollList friendsLeague;
			public UILabel globalRank;
			public GameObject item;
			public GameObject levelStart;
			public UILabel levelStatusText;
			public UILabel comboScoreText;
			public UILabel timeTrialText;
			public UILabel collectAllCoinsText;
			public UILabel allLandingsText;
			public UISprite comboScoreBadge;
			public UISprite timeTrialBadge;
			public UISprite collectAllCoinsBadge;
			public UISprite allLandingsBadge;
			private string levelname = string.Empty;
			public UILabel bestComboScoreText;
			public UILabel levelNameText;
			public UILabel bestTimedText;
			public UILabel bestLevelScoreText;
			public UILabel money;
			public UILabel qual;
			private int listshowing = 1;
			public UIScrollList ChallengesList;
			public GameObject challengeItem;
			private Challenge activeChallenge = null;
			private UILabel dollarsCollectedFinish;
			private UILabel dollarsCollectedStart;
			private CameraControl cameraControl;
			public Transform friendBoard;
			private UITexture friendImage;
			public EZUIPanel fbpanel;
			public UIScrollList control;
			public UIRadioBtn gcBtn;
			public UIScrollList control2;
			public UIRadioBtn notPlayingBtn;
			public UIScrollList control3;
			public UIRadioBtn playingBtn;
			public GameObject itemTab;
			public string itemName = "BoxThrough";
			private string friendChallenged = string.Empty;
			private UIActionBtn lastSelected;
			public messenger Messenger;
			public Notifications notifications;
			public UITexture splash;
			private GameObject LevelObject;
			public money moneyAward;
			public PlayerScript playerScript;
			public Camera previewCamera;
			public int levelCaped;
			public GameObject nextButton;
			public GameObject restartButton;
			public GameObject optionsButton;
			private int challenging = 0;
			
			private class checkpoint {
				public Vector3 position;
				public Vector3 rotation;
				public int score;
				public float time;
				
				public checkpoint (Vector3 position, Vector3 rotation, int score, float time)
				{
					this.position = position;
					this.rotation = rotation;
					this.score = score;
					this.time = time;
				}
			}
			
			private checkpoint restartCheckpoint;
			private checkpoint LastCheckpoint;
			public List<Collider> TargetsToOpen;
			public List<Collider> coinsToUndo;
			public List<Collider> collidersToUndo;
			public List<Collider> coinsToOpen;
			public Transform max;
			
			public UILabel timetobeat;
			public UILabel coinstocollect;
			public UILabel combotoachieve;
			public UILabel targetstoland;
			public GameObject chlSelect;
			public GameObject Max_Low;
			public GameObject gate;
			public UIButton musicIcon;
			public UIButton soundIcon;
			public UILabel randomNotification;
			public UILabel landingText;
			private int objectivesOpenInGame = 0;
			public Animation counterAnim;
			private string nextLevel;
			private int nextFame = 0;
			private string levelkey;
			private GameObject lvlImage;
			private GameObject lvlPreview;
			public GameObject levelID;
			private string levelPlayed;
			public GameObject trickText;
			public GameObject trickTextShadow;
			public GameObject Tutparent;
			private int loadItemsCounter;
			private AnimatePosition previewAnimation;
			public GameObject awardPanel;
			
			public EZUIPanel friendOutcomePanel;
			public SpriteText friendOutcomeTitle;
			public SpriteText friendOutcomeScores;
			public SpriteText rewardOutcome;
			public GameObject returnChallenge;
			public Transform datapos;
			private int challengeScore;
			private float levelScore;
			private List<replaceableItem> replaceableItems = new List<replaceableItem>();
			public GameObject bonusText;
			public GameObject challenge_btn;
			public GameObject pointStars;
			private GameObject ChallengeResultGameObject;
			public GameObject buttonLock;
			public ParticleEmitter targetStars;
			public ParticleEmitter helmetStars;
			private int firstCoin = 0;
			private float coinsTime;
			public GameObject tutPanel;
			public playNextTut tutScript;
			public UILabel panelText;
			public UILabel infoText;
			private string challengeStatus = "pending";
			
			public class Challenge {
				public int id;
				public string challengerid;
				public string time;
				public string name;
				public string score;
				
				public Challenge (int id, string challengerid, string time, string name, string score) 
				{
					this.id = id;
					this.challengerid = challengerid;
					this.time = time;
					this.name = name;
					this.score = score;
				}
				
			}
			
			
			public class replaceableItem {
				public Vector3 pos;
				public Vector3 rot;
				public string name;
				public GameObject go;
				
				public replaceableItem (GameObject obj) {
					go = obj;
					name = obj.name;
					pos = obj.transform.position;
					rot = obj.transform.FindChild("object").eulerAngles;
				}
			}
			
			public class rigidReset {
				public Vector3 pos;
				public Quaternion rot;
				public Transform obj;
				
				public rigidReset (Transform obj, Vector3 pos, Quaternion rot) {
					this.obj = obj;
					this.pos = pos;
					this.rot = rot;
				}
				
				public void reset () {
					obj.rigidbody.isKinematic = true;
					obj.localPosition = pos;
					obj.localRotation = rot;
				}
				
				public IEnumerator activate () {
					yield return new WaitForSeconds(0.1f);
					obj.rigidbody.isKinematic = false;
				}
			}
			
			void Awake () {
				levelId = "hub";
				cameraControl = Camera.main.GetComponent(typeof(CameraControl)) as CameraControl;
				ParticleEmitter emt = awardPanel.GetComponentInChildren<ParticleEmitter>();
				emt.emit = false;
				GameData.Mode = GameData.GameStatus.Play;
				levelType = GameData.Type;
				LanguageModule.initLanguages();
				#if UNITY_ANDROID
					int temp=PlayerPrefs.GetInt("RandomStrangers");
				#endif
				if(GameData.adsFree == 0 && (GameData.store != 0 && GameData.store != 3 && GameData.interstitialAdTime <= System.DateTime.Now))
				{
					Debug.Log("store:"+GameData.store);
				}
			}
			
			private void updateBalance (int balance) {
				moneyAward.awardMoney (balance);
			}
			
			void Start () {
				cameraControl = Camera.main.GetComponent(typeof(CameraControl)) as CameraControl;
				coinsToUndo = new List<Collider>();
				coinsToOpen = new List<Collider>();
				TargetsToOpen = new List<Collider>();
				scoreScript = GetComponent(typeof(scoreCount)) as scoreCount;
				music = Camera.main.GetComponent<AudioSource>();
				if(GameData.musicState == 1)
				{
					music.Play();
					musicIcon.normalSprite = "Music 1";
				}
				else
				{
					musicIcon.normalSprite = "MusicOff 1";
				}
				if(GameData.soundFXState == 1)
				{
					soundIcon.normalSprite = "Sound 1";
				}
				else
				{
					soundIcon.normalSprite = "SoundOff 1";
				}
				if(this.levelId == null || this.levelId == "hub")
				{
					levelToLoad = GameData.levelToLoad;
					if(GameData.clickedChallengesOf == levelToLoad)
					{
						if(levelToLoad == "level 1" && PlayerPrefs.GetInt("demoChallenge") == 1 && GameData.tutorialFlags[17] == 2)
						{
							GameData.tutorialFlags[17] = 3;
							UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
		            		string text = LanguageModule.returnText(109);
							tutText.text = text;
							tutScript.hideBigCollider();
							tutScript.playNext(0);
						}
					}
					else
					{
						seeObjectives();
					}
					if(GameData.debug)
						print("DEBUG: HUB LOADING " + levelToLoad);
				}
				else
				{
					levelToLoad = levelId;
				}
				showTip();
				if(levelToLoad.IndexOf("challenge") > -1)
				{
					splash.mainTexture = Resources.Load("splashes/" + levelToLoad, typeof(Texture2D)) as Texture2D;
				}
				else
				{
					NGUITools.SetActive(splash.gameObject, false);
				}
				
				playerScript.setLevelId(levelToLoad);
					
				XMLParser parser = new XMLParser();
				careerNode = parser.Parse(this.loadCareerLevelsXML());
				findLevelDataAndPopulate();
				Time.timeScale = 0.000001f;
				iTween.MoveTo(levelStart, iTween.Hash("y", 0, "islocal", true, "easetype", "EaseOutBack", "time", 0.5f, "ignoretimescale", true));
				restartCheckpoint = new checkpoint(max.position, max.eulerAngles, 0, 0f);
				playerScript.controlsStatus = 1;
				motor.mute = false;
			}
			
			public void firstPanel () {
				objectivesOpenInGame = 1;
				iTween.MoveTo(levelStart, iTween.Hash("y", 0, "islocal", true, "easetype", "EaseOutBack", "time", 0.5f, "ignoretimescale", true));
			}
			
			public void startLevel () {
				if (PlayerPrefs.GetInt("ach1") == 0) {
						Social.ReportProgress("ach1", 100f, (bool success) => {
							Debug.Log(success ? "Reported score successfully" : "Failed to report score");
						});
						PlayerPrefs.SetInt("ach1", 1);
				}
				if(objectivesOpenInGame == 1)
				{
					objectivesOpenInGame = 0;
					iTween.MoveTo(levelStart, iTween.Hash("y", 700, "islocal", true, "easetype", "EaseInBack", "time", 0.5f, "ignoretimescale", true));
				}
				else
				{
					optionsButton.SetActive(true);
					iTween.MoveTo(tutPanel, iTween.Hash("y", 1000.1f, "islocal", true, "easetype", "EaseOutBack", "time", 0.5f, "ignoretimescale", true));
					if(activeChallenge != null && levelToLoad.LastIndexOf("challenge") < 0)
					{
						UITexture img = friendBoard.transform.FindChild("imgFriend").GetComponent<UITexture>();
						img = friendImage;
						friendBoard.transform.FindChild("polySurface3").gameObject.SetActive(false);
					}
					else
					{
						friendBoard.transform.FindChild("imgFriend").gameObject.SetActive(false);
						friendBoard.transform.FindChild("FriendBoard2").gameObject.SetActive(false);
					}
					Time.timeScale = 1;
					iTween.MoveTo(levelStart, iTween.Hash("y", 1000, "islocal", true, "easetype", "EaseInBack", "time", 0.5f, "ignoretimescale", true, "oncomplete", "closePreviews", "oncompletetarget", gameObject));
					cameraControl.Active = true;
					
					playRed();
				}
			}
			
			private void closePreviews () {
				NGUITools.SetActive(lvlPreview, false);
			}
			
			private void playRed () {
				max.rigidbody.isKinematic = true;
				counterAnim.Play();
				Animation numAnim = Max_Low.transform.GetComponent<Animation>();
				numAnim.Play("StartAnim");
			}
			
			private void soundEffect () {
				startSound.Play();
			}
			
			public void counterSound () {
				startSound.Play();
			}
			public void startTimming () {
				scoreScript.StartTimer(true, false, 0);
				scoreScript.unKill();
				if(activeChallenge != null)
				{
					Transform finish = GameObject.Find("FinishLine").transform;
					AnimatePosition.Do(friendBoard.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(finish.position.x, friendBoard.position.y, friendBoard.position.z), EZAnimation.linear, float.Parse(activeChallenge.time), 0, null, null);
				}
				openGate();
				startHorn.Play();
			}
			
			private void openGate () {
				nextButton.SetActive(false);
				restartButton.SetActive(false);
				if(tutPanel == null)
				{
					return;
				}
				AnimateRotation.Do(gate, EZAnimation.ANIM_MODE.To, new Vector3(0, 90, 0), EZAnimation.elasticOut, 1.5f, 0, null, null);
				if(GameData.activeBikerTrick == 2 && GameData.tutorialFlags[10] == 0)
				{
					UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
            		string text = LanguageModule.returnText(21);
					tutText.text = text;
					tutScript.playNext(15);
					iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseOutBack", "time", 1f, "ignoretimescale", true, "oncomplete", "pauseGameAfterTransition", "oncompletetarget", gameObject));
				}
				if(levelCaped == 1 && GameData.tutorialFlags[16] == 0)
				{
					GameData.tutorialFlags[16] = 1;
					Debug.Log("Open Gate");
					GameData.saveState(this);
					UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
            		string text = LanguageModule.returnText(101);
					tutText.text = text;
					tutScript.playNext(25);
					iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseOutBack", "time", 1f, "ignoretimescale", true, "oncomplete", "pauseGameAfterTransition", "oncompletetarget", gameObject));
				}
				max.rigidbody.isKinematic = false;
				startAnimationsInScene();
			}
			
			public void pauseGameAfterTransition () {
				scoreScript.StartTimer(false, true, 0);
				Time.timeScale = 0.0000001f;
			}
			
			private void startAnimationsInScene () {
				if(!Application.isLoadingLevel){
					foreach (Animation anim in resetAnimations) {
						if(anim.isPlaying){
							anim.Stop();
							anim.Rewind();
							anim.Play();
						}
						else {
							anim.Play();
						}
						
					}
				}
			}
			
			private string loadLevelXML () {
				GameData.theSourceFile = null;
				if(GameData.reader != null)
					GameData.reader.Close();
				if(GameData.reader2 != null)
					GameData.reader2.Close();
				GameData.reader = null;
				GameData.theSourceFile = new FileInfo(Application.persistentDataPath+ "/" + levelToLoad + ".txt");
					
				if (GameData.theSourceFile != null && GameData.theSourceFile.Exists && (!localLoad || levelType != GameData.levelType.career))
				{
					GameData.reader = GameData.theSourceFile.OpenText();
				}
				else
				{
					TextAsset file = (TextAsset)Resources.Load("Levels/" + levelToLoad, typeof(TextAsset));
					if(file != null)
						GameData.reader =new StringReader(file.text);
				}
				if (GameData.reader == null)
				{
					Debug.Log(levelToLoad + ".txt not found or not readable");
					GameData.theSourceFile = null;
					return null;
				}
				var info = GameData.reader.ReadToEnd();
				GameData.theSourceFile = null;
				GameData.reader.Close();
				return info;
			}
			
			private string loadCareerLevelsXML () {
				GameData.theSourceFile = null;
				if(GameData.reader != null)
					GameData.reader.Close();
				if(GameData.reader2 != null)
					GameData.reader2.Close();
							
				if(levelType == GameData.levelType.career)
				{
					GameData.theSourceFile = new FileInfo(Application.persistentDataPath + "/careerLevels.txt");
				}
				else
				{
					GameData.theSourceFile = new FileInfo(Application.persistentDataPath + "/customLevels.txt");
				}
				if (GameData.theSourceFile != null && GameData.theSourceFile.Exists && (!localLoad || levelType != GameData.levelType.career))
				{
					string theString = File.ReadAllText(GameData.theSourceFile.FullName);
					GameData.reader =new StringReader(theString);
					GameData.reader2 =new StringReader(theString);
				}
				else
				{
					TextAsset file = (TextAsset)Resources.Load("careerLevels", typeof(TextAsset));
					GameData.reader =new StringReader(file.text);
					GameData.reader2 =new StringReader(file.text);
				}
				if (GameData.reader == null)
				{
					Debug.Log(levelToLoad + ".txt not found or not readable");
				}
				careerList = new string[0];
				string currentLine;
				do
				{
					currentLine = GameData.reader.ReadLine();
					if(currentLine != null) AddElement(currentLine);
        		}while(currentLine != null);
				string info = GameData.reader2.ReadToEnd();
				GameData.theSourceFile = null;
				GameData.reader.Close();
				GameData.reader2.Close();
				return info;
			}
			
			private void AddElement(string element) {
			    string[] newArray = new string[careerList.Length + 1];
			    for(int i=0; i < careerList.Length; i++) {
			        newArray[i] = careerList[i];
			    }
			    newArray[newArray.Length - 1] = element;
			
			    careerList = newArray;
			}
			
			private string formatedTime ( string timeString ) {
				int t = int.Parse(timeString);
				int sec = t % 60;
                int min = t / 60;
                string myTime = string.Format("{0:0}:{1:00}", min, sec);
				return myTime;
			}
			
			private string formatedTimeWithFractions (string timeString) {
				float t = float.Parse(timeString);
				int intT = Mathf.FloorToInt(t);
				int sec = intT % 60;
                int min = intT / 60;
				int mil = (int)((t*100) % 100);
				string myTime = string.Format("{0:0}:{1:00}:{2:00}", min, sec, mil);
				return myTime;
			}
			
			private void findLevelDataAndPopulate () {
				XMLNodeList levels;
				string textData = "[ffffff]";
				string objectiveData = "[ffff40]";
				string statusData = "[24e90a]";
				int levelCounter = 0;
				int takeNextLevel = 0;
				if(levelType == GameData.levelType.career)
				{
					levels = careerNode.GetNodeList("careerLevels>0>level");
				}
				else
				{
					levels = careerNode.GetNodeList("customLevels>0>level");
				}
				
				foreach(XMLNode level in levels)
				{
					levelCounter++;
					string key = level["@id"] as string;
					if(takeNextLevel == 1)
					{
						takeNextLevel = 0;
						string fame = level["@fame"] as string;
						nextFame = int.Parse(fame);
						nextLevel = key;
						if(key.IndexOf("challenge") > -1)
						{
							string status = level["@status"] as string;
							if(status == "completed")
							{
								takeNextLevel = 1;
							}
						}
					}
					if(key == levelToLoad)
					{
						careerIndex = levelCounter;
						takeNextLevel = 1;
						lvlPreview = levelStart.transform.FindChild("LevelPreview").gameObject;
						UITexture texture = lvlPreview.GetComponent<UITexture>();
						texture.mainTexture = Resources.Load("lvlimages/" + key + (key.IndexOf("challenge") > -1 ? "In" : string.Empty)) as Texture2D;
						levelkey = level["@key"] as string;
						course = level["@course"] as string;
						playerScript.course = course;
						if(!noCourse && !simpleCourse)
						{
							Instantiate(Resources.Load("courses/"+course+GameData.detail));
						} else if(simpleCourse)
						{
							Instantiate(Resources.Load("courses/simpleCourse"));
						}
						levelname = level["@levelname"] as string;
						levelID.transform.GetComponent<UILabel>().text = "\"" + levelname + "\"";
						string reqfame = level["@fame"] as string;
						fameReq = int.Parse(reqfame);
						bs = level["@highscore"] as string;
						bc = level["@bestcombo"] as string;
						bt = level["@besttime"] as string;
						if(key.IndexOf("challenge") > -1)
						{
							bestLevelScoreText.gameObject.SetActive(false);
						}
						else
						{
							levelPlayed = level["@status"] as string;
						}
						bestLevelScoreText.text = textData + "Level score\n[ffff50]" + bs;
						if(bt != "180")
							{
							bestTimedText.text = "Best Time\n" + formatedTimeWithFractions(bt);
							} else {
							bestTimedText.text = "Best Time\n0:00:00";
							}
						if(key.IndexOf("challenge") > -1)
						{
							levelNameText.text = "Challenge\n[ffa200]" +levelname;
							if(key == "challenge 1"){
								tutScript.showBigCollider();
				            	UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
			            		string text = LanguageModule.returnText(112);
								tutText.text = text;
								tutScript.playNext(31);
								iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseOutBack", "time", 1f, "ignoretimescale", true));}
						}
						else
						{
							levelNameText.text = "[ffa200]" + levelname + "[ffffff]";
							if(levelname.Length < 17){
								levelNameText.text = "Level Name" + "\n" + levelNameText.text;}
						}
						
						tt = int.Parse(level["@timetrial"] as string);
						if(tt > -1)
						{
							timeTrial = true;
							tttobeat = level["@timetobeat"] as string;
							scoreScript.countDownSeconds = int.Parse(tttobeat);
							if(tt == 0)
							{
								timeTrialText.text = textData + "BEAT TIME: " + objectiveData + formatedTime(tttobeat);
								if(levelToLoad.IndexOf("challenge") > -1)
								{
									friendBoard.transform.FindChild("polySurface3").renderer.material.mainTexture = Resources.Load("splashes/"+ levelToLoad +"board", typeof(Texture2D)) as Texture2D;
									activeChallenge = new Challenge(0, string.Empty, this.tttobeat, string.Empty, string.Empty);
									
								}
							}
							else
							{
								timeTrialText.text = statusData + "BEAT TIME";
								timeTrialBadge.spriteName = "badgeTimeOn";
								StartCoroutine(dropBadge("badgeTime", 0));
							}
						}
						else
						{
							timeTrialText.text = "BEAT TIME";
							timeTrialText.color = new Color(1,1,1,0.3f);
							timeTrialBadge.color = new Color(1,1,1,0.3f);
						}
						cc = int.Parse(level["@allcoins"] as string);
						if(cc > -1)
						{
							collectAllCoins = true;
							UISprite badge = finishPanel.transform.FindChild("badgeCoins").GetComponent<UISprite>();
							if(cc == 0)
							{
								badge.spriteName = "badgeCoinsOff";
								collectAllCoinsText.text = textData + "collect " + objectiveData + coinCounter + textData + " helmets";
							}
							else
							{
								collectAllCoinsText.text = statusData + "collected all";
								collectAllCoinsBadge.spriteName = "badgeCoinsOn";
								badge.spriteName = "badgeCoinsOn";
							}
						}
						else
						{
							collectAllCoinsText.text = "collect helmets";
							collectAllCoinsText.color = new Color(1,1,1,0.3f);
							collectAllCoinsBadge.color = new Color(1,1,1,0.3f);
						}
						cs = int.Parse(level["@comboscore"] as string);
						if(cs > -1)
						{
							comboScore = true;
							cstobeat = level["@scoretobeat"] as string;
							UISprite badge = finishPanel.transform.FindChild("badgeScore").GetComponent<UISprite>();
							if(cs == 0)
							{
								badge.spriteName = "badgeScoreOff";
								comboScoreText.text = textData + "achieve a " + objectiveData + int.Parse(cstobeat).ToString("#,##") + textData + " level score";
							}
							else
							{
								comboScoreText.text = statusData + "achieved level score";
								comboScoreBadge.spriteName = "badgeScoreOn";
								badge.spriteName = "badgeScoreOn";
							}
						}
						else
						{
							comboScoreText.text = "achieve level score           ";
							comboScoreText.color = new Color(1,1,1,0.3f);
							comboScoreBadge.color = new Color(1,1,1,0.3f);
						}
						al = int.Parse(level["@alllandings"] as string);
						if(al > -1)
						{
							allLandings = true;
							UISprite badge = finishPanel.transform.FindChild("badgeLand").GetComponent<UISprite>();
							if(al == 0)
							{
								badge.spriteName = "badgeLandOff";
								allLandingsText.text = textData + "hit all " + objectiveData + landingsCounter + textData + " Targets";
							}
							else
							{
								allLandingsText.text = statusData + "hit all Targets";
								allLandingsBadge.spriteName = "badgeLandOn";
								badge.spriteName = "badgeLandOn";
							}
						}
						else
						{
							allLandingsText.text = "hit all Targets";
							allLandingsText.color = new Color(1,1,1,0.3f);
							allLandingsBadge.color = new Color(1,1,1,0.3f);
						}						
					}
				}
				XMLParser parser = new XMLParser();
				string info = this.loadLevelXML();
				if(info != null)
				{
					node = parser.Parse(info);
					StartCoroutine(instantiateSceneObjects());
				}
			}
			
			private void LevelReady () {
				GameObject start = levelStart.transform.FindChild("start").gameObject;
				start.SetActive(true);
			}
			
			public void toggleTrick () {
				Debug.Log("toggling trick");
				if(GameData.lastActivetrick != 0)
				{
					GameData.activeBikerTrick = GameData.lastActivetrick;
					GameData.lastActivetrick = 0;	
					trickText.GetComponent<UILabel>().text = "[ffff00]" + GameData.bikerTricks[GameData.activeBikerTrick].trickName;
					print("Trick ENABLED");
				}
				else
				{
					GameData.lastActivetrick = GameData.activeBikerTrick;
					GameData.activeBikerTrick = 0;
					trickText.GetComponent<UILabel>().text = "[cccccc]Disabled";
					print("Trick DISABLED");
				}
			}
			
			private List<Animation> resetAnimations = new List<Animation>();
			
			private IEnumerator instantiateSceneObjects () {
				LevelObject = new GameObject();
				LevelObject.name = "Level Objects";
				XMLNodeList objects = node.GetNodeList("level>0>object");
				
				if(objects!=null)
				{
					
					foreach(XMLNode objectNode in objects)
					{
						loadItemsCounter++;
						if(loadItemsCounter > 25){
							yield return new WaitForSeconds(0.001f);
							loadItemsCounter = 0;
						}
						string type = objectNode["@type"] as string;
						string x = objectNode["@x"] as string;
						string y = objectNode["@y"] as string;
						string z = objectNode["@z"] as string;
						string rx = objectNode["@rx"] as string;
						string ry = objectNode["@ry"] as string;
						string rz = objectNode["@rz"] as string;
						Vector3 pos = new Vector3(float.Parse(x), float.Parse(y), float.Parse(z));
						Vector3 rot = new Vector3(float.Parse(rx), float.Parse(ry), float.Parse(rz));
						GameObject go = (GameObject)Instantiate(Resources.Load("LevelObjects/" + type));
						go.name = go.name.Substring(0, go.name.IndexOf("(Clone)"));
						if (go.collider) {
							if (go.name.IndexOf("Collider") == 0) {
								Destroy(go.collider);
							}
						}
						if(go.name == "Elevator") {
							print(go.name);
						}
						Destroy(go.GetComponent<MeshFilter>());
						Destroy(go.GetComponent<Dragable>());
						Transform mover = go.transform.FindChild("mover");
						if(mover)
						{
							Destroy(mover.gameObject);
						}
						if(go.name.IndexOf("Coin") >= 0)
						{
							coinCounter++;
						}
						if(go.name == "Hammer" || go.name == "Elevator" || go.name == "ElevatorDown" || go.name == "Hammers")
						{
							Animation anim = go.transform.GetComponentInChildren<Animation>();
							resetAnimations.Add(anim);
						}
						if(go.name == "Target")
						{
							landingsCounter++;
						}
						if(go.name.IndexOf("boxes") >= 0 || go.name.IndexOf("obstacle") >= 0 || go.name.IndexOf("Cone2") >= 0)
						{
							Rigidbody[] rigids  = go.GetComponentsInChildren<Rigidbody>();
							foreach (Rigidbody rigid in rigids){
								if (rigid.useGravity) {
									rigid.isKinematic = true;
									kinematics.Add(rigid);
									RigidResets.Add(new rigidReset(rigid.transform, rigid.transform.localPosition, rigid.transform.localRotation));
								}
							}
						}
						if(go.name.IndexOf("Dollar") >= 0)
						{
							go.transform.GetChild(0).gameObject.SetActive(bool.Parse(objectNode["@vis"] as string));
							dollarCounter++;
							if(go.transform.GetChild(0).gameObject.activeSelf == false)
							{
								dollarsGot++;
							}
						}
						MeshRenderer[] skinRender = go.GetComponentsInChildren<MeshRenderer>();
						if (skinRender != null) 
						{
							foreach (MeshRenderer meshRen in skinRender) 
							{
								if (meshRen.sharedMaterial != null && meshRen.sharedMaterial.mainTexture != null) 
								{
									int tw = meshRen.sharedMaterial.mainTexture.width;
									tw++;
								}
							}
						}
						go.transform.position = pos;
						if(go.transform.childCount > 0)
						{
							Transform objectChild = go.transform.FindChild("object");
							if(objectChild)
							{
								objectChild.eulerAngles = rot;
							}
							else
							{
								go.transform.GetChild(0).transform.eulerAngles = rot;
							}
						}
						
						if(go.name == "SmallBridge")
						{
							replaceableItems.Add(new replaceableItem(go));
						}
						go.transform.parent = LevelObject.transform;
						if(go.name == "FinishLine")
						{
							if(levelname.IndexOf("challenge") > -1)
							{
								NGUITools.SetActive(lvlPreview, false);
							}
						}
						
					}
					foreach (Rigidbody rigid in kinematics) {
						rigid.isKinematic = false;
					}
					
					
					string setTextData = "[ffffff]";
					string setObjectiveData = "[ffff40]";
					if(cc == 0)
					{
						collectAllCoinsText.text = setTextData + "collect " + setObjectiveData + coinCounter + setTextData + " helmets";
					}
					
					if(al == 0)
					{
						allLandingsText.text = setTextData + "hit all " + setObjectiveData + landingsCounter + setTextData + " Targets";
					}
					kinematics.Clear();
					kinematics.TrimExcess();
				}
				targetsText.text = this.targetHit + "/" + landingsCounter;
				collectCoinsText.text = coinGot + "/" + coinCounter;
				if(GameData.debug)
					print("DEBUG: LEVEL LOADED IN " + Time.timeSinceLevelLoad);
			}
			private void saveLevel ( bool persistend ) {
				StringBuilder sb = new StringBuilder();
				dollarCounter = 0;
				dollarsGot = 0;
				Object[] obj = GameObject.FindGameObjectsWithTag("LevelObject");
				sb.AppendLine("<level>\n");
				foreach(Object theO in obj)
				{
					GameObject go = (GameObject)theO;
						if(go.name.IndexOf("Dollar") >= 0)
						{
							sb.AppendLine("<object type=\"" + go.name + "\" vis=\"" + go.transform.GetChild(0).gameObject.activeSelf + "\" x=\"" + go.transform.position.x +"\" y=\"" + go.transform.position.y +"\" z=\"" + go.transform.position.z +"\" rx=\"" + go.transform.GetChild(0).transform.eulerAngles.x +"\" ry=\"" + go.transform.GetChild(0).transform.eulerAngles.y +"\" rz=\"" + go.transform.GetChild(0).transform.eulerAngles.z +"\"/>");
							dollarCounter++;
							if(go.transform.GetChild(0).gameObject.activeSelf == false)
							{
								dollarsGot++;
							}
						}
						else
						{
							Transform objectChild = go.transform.FindChild("object");
							if(objectChild){
								sb.AppendLine("<object type=\"" + go.name + "\" x=\"" + go.transform.position.x +"\" y=\"" + go.transform.position.y +"\" z=\"" + go.transform.position.z +"\" rx=\"" + objectChild.eulerAngles.x +"\" ry=\"" + objectChild.eulerAngles.y +"\" rz=\"" + objectChild.eulerAngles.z +"\"/>");
							}
							else
							{
								sb.AppendLine("<object type=\"" + go.name + "\" x=\"" + go.transform.position.x +"\" y=\"" + go.transform.position.y +"\" z=\"" + go.transform.position.z +"\" rx=\"" + go.transform.GetChild(0).transform.eulerAngles.x +"\" ry=\"" + go.transform.GetChild(0).transform.eulerAngles.y +"\" rz=\"" + go.transform.GetChild(0).transform.eulerAngles.z +"\"/>");
							}
							
						}
				}
				sb.AppendLine("</level>");
				string path;
				if(localSave == false){
				path = Application.persistentDataPath + "/" + levelToLoad + ".txt";
				}
				else {
				path = Application.dataPath + "/Resources/Levels/" + levelToLoad + ".txt";
				}
				
				StreamWriter sr = new StreamWriter(path);
				try
				{
					sr.WriteLine(sb);
					print("Closing reader of levels");
					sr.Close();
					print("Level Saved");
				}	
				finally
				{
					if (sr!= null) ((System.IDisposable)sr).Dispose();
				}
			}
			
			private void saveCareer ( bool persistend ) {
				StringBuilder sb = new StringBuilder();
				string data = string.Empty;
				int counter = 0;
				int objectivesInLevel = 4;
				int objectivesMet = 0;
				if(tt == 1) objectivesMet++;
				if(cc == 1) objectivesMet++;
				if(cs == 1) objectivesMet++;
				if(al == 1) objectivesMet++;
				foreach(string ssLine in this.careerList)
				{
					if(ssLine != null)
					{
						if(counter != this.careerIndex)
						{
							sb.AppendLine(ssLine);
						}
						else
						{
							if(!timeTrial)
							{
								tt = -1;
								objectivesInLevel--;
							}
							if(!collectAllCoins)
							{
								cc = -1;
								objectivesInLevel--;
							}
							if(!comboScore)
							{
								objectivesInLevel--;
								cs = -1;
							}
							if(!allLandings)
							{
								objectivesInLevel--;
								al = -1;
							}
							data = "<level key =\"" + levelkey + "\" fame=\"" + fameReq + "\" id=\"" + levelToLoad + "\" levelname=\"" + levelname + "\" status=\"" + (levelPlayed == "completed" ? levelPlayed : challengeStatus) + "\" course=\"" + course + "\" highscore=\"" + bs + "\" bestcombo=\"" + bc + "\" besttime=\"" + bt + "\" timetrial=\"" + tt + "\" alllandings=\"" + al + "\" allcoins=\"" + cc + "\" comboscore=\"" + cs + "\" timetobeat=\"" + tttobeat + "\" scoretobeat=\"" + cstobeat + "\" />";
							if(levelType != GameData.levelType.career) foreach(string attr in new string[] {"uid", "owner", "dollarsall", "dollarsgot"}) data = data.Replace(" />", System.Text.RegularExpressions.Regex.Match(ssLine, " " + attr + "=\"[^\"]*\"").Value + " />");
							sb.AppendLine(data);
						}
						counter ++;
					}
				}

				if(GameData.reader != null)
					GameData.reader.Close();
				if(GameData.reader2 != null)
					GameData.reader2.Close();
				string path;
				
				if(levelType == GameData.levelType.career)
				{
					path = Application.persistentDataPath + "/careerLevels.txt";
				}
				else
				{
					path = Application.persistentDataPath + "/customLevels.txt";
				}
				
				File.WriteAllText(path, sb.ToString());
				GameData.saveState(this);
				nextButton.SetActive(true);
				restartButton.SetActive(true);
				scoreCounting = 0;
			}
			
			private void finishLevelTransitionComplete () {
				hideInterface(true);
				scoreScript.sumCombosScore();
				string temp = scoreScript.timerTxt.text.Substring(scoreScript.timerTxt.text.IndexOf("]") + 1);
				timeText.text = "TIME \n" + temp;
				checkTime();
			}
			
			private void setFinishPanelObjectives () {
				if(tt > 0)
				{
					timetobeat.text = "[ffffff]" + formatedTime(tttobeat);
				}
				else
				{
					if(tt > -1)
					{
						timetobeat.text = "[ffffff]" + formatedTime(tttobeat);
					}
				}
				if(cc > 0)
				{
					coinstocollect.text = "[ffffff]" + coinGot + "/" + coinCounter;
				}
				else
				{
					if(cc > -1)
					{
						coinstocollect.text = "[ffffff]" + coinGot + "/" + coinCounter;
					}
				}
				if(cs > 0)
				{
					combotoachieve.text = "[ffffff]" + int.Parse(cstobeat).ToString("#,##");
				}
				else
				{
					if(cs > -1)
					{
						combotoachieve.text = "[ffffff]" + int.Parse(cstobeat).ToString("#,##");
					}
				}
				if(al > 0)
				{
					targetstoland.text = "[ffffff]" + targetHit + "/" + landingsCounter;
				}
				else
				{
					if(al > -1)
					{
						targetstoland.text = "[ffffff]" + targetHit + "/" + landingsCounter;
					}
				}
			}
			
			private void LevelFinishChallenge ( Transform finishline ) {
				playerScript.controlsStatus = 0;
				scoreScript.sumCombosScore();
				int goals = 0;
				int reached = 0;
				if(tt == 0)
				{
					if(scoreScript.restSeconds <= int.Parse(tttobeat))
					{
						reached ++;
					}
					goals ++;
				}
				if(cc == 0)
				{
					goals ++;
					if(coinGot == coinCounter)
					{
						reached ++;
					}
				}
				if(cs == 0)
				{
					goals ++;
					int finalscore = scoreScript.realScore / Mathf.RoundToInt(scoreScript.roundedRestSeconds);
					if(finalscore >= int.Parse(cstobeat))
					{
						reached ++;
					}
				}
				if(al == 0)
				{
					goals ++;
					if(targetHit == landingsCounter)
					{
						reached ++;
					}
				}
				
				ChallengeResultGameObject = (GameObject)Instantiate(Resources.Load("Challenge", typeof(GameObject)));
				ChallengeResultGameObject.transform.position = new Vector3(finishline.position.x-10, ChallengeResultGameObject.transform.position.y, ChallengeResultGameObject.transform.position.z);
				cameraControl.Active = false;
				cameraControl.message = true;
				cameraControl.target = ChallengeResultGameObject.transform.GetChild(0);
				cameraControl.enabled = true;
				iTween.MoveTo(finishPanel, iTween.Hash("y", 0, "easetype", "EaseOutBack", "islocal", true, "ignoretimescale", true, "time", 0.5f, "delay", 4f, "oncomplete", "finishLevelTransitionComplete", "oncompletetarget", gameObject));
				setFinishPanelObjectives();
				if(goals == reached) {
					ChallengeResultGameObject.transform.GetChild(1).gameObject.SetActive(false);
					challengeStatus = "completed";
				}
				else
				{
					ChallengeResultGameObject.transform.GetChild(2).gameObject.SetActive(false);
				}
				optionsButton.SetActive(false);
			}
			
			private void awardLevelComplete () {
				if(levelPlayed == "completed") return;
				levelPlayed = "completed";
				careerStatusFlag = 1;
				ParticleEmitter emt = awardPanel.GetComponentInChildren<ParticleEmitter>();
				UITexture teximg = awardPanel.GetComponent<UITexture>();
				emt.emit = true;
				awardPanel.audio.clip = Resources.Load("FX/award", typeof(AudioClip)) as AudioClip;
				Texture2D temp = Resources.Load("awards/fameBadge", typeof(Texture2D)) as Texture2D;
				if(temp != null)
				{
					teximg.mainTexture = temp;
				}
				GameData.fame++;
				GameData.saveState(this);
				awardPanel.audio.Play();
				iTween.MoveTo(awardPanel, iTween.Hash("x", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 1f, "oncomplete", "returnFromLevelComplete","oncompletetarget", this.gameObject, "oncompleteparams", awardPanel));
			}
			
			private void awardFromChallenge ( string awardID ) {
				ParticleEmitter emt = awardPanel.GetComponentInChildren<ParticleEmitter>();
				UITexture teximg = awardPanel.GetComponent<UITexture>();
				emt.emit = true;
				awardPanel.audio.clip = Resources.Load("FX/award", typeof(AudioClip)) as AudioClip;
				Texture2D temp = Resources.Load("awards/" + awardID, typeof(Texture2D)) as Texture2D;
				if(temp != null)
				{
					teximg.mainTexture = temp;
				}
				switch(awardID)
				{
					case "challenge 1":
						if(PlayerPrefs.GetInt("ch1Complete") < 1) GameData.dollarsGot += 200;
						PlayerPrefs.SetInt("ch1Complete", 1);
					break;
					case "challenge 2":
						GameData.trickItemState[GameData.activeBikerTrick] = 1;
						GameData.trickItemState[2] = 2;
						GameData.activeBikerTrick = 2;
					break;
					case "challenge 3":
						GameData.trickItemState[3] = 2;
						GameData.canDoWheelie = 1;
					break;
					case "challenge 4":
						GameData.trickItemState[GameData.activeBikerTrick] = 1;
						GameData.trickItemState[4] = 2;
						GameData.activeBikerTrick = 4;
					break;
					case "challenge 5":
						GameData.trickItemState[1] = 1;
						GameData.trickItemState[5] = 2;
						GameData.jumpCount = 2;
					break;
					case "challenge 6":
						GameData.trickItemState[GameData.activeBikerTrick] = 1;
						GameData.trickItemState[6] = 2;
						GameData.activeBikerTrick = 6;
					break;
					case "challenge 7":
						GameData.trickItemState[7] = 2;
						GameData.doubleControl = 2;
					break;
					case "challenge 8":
						GameData.trickItemState[GameData.activeBikerTrick] = 1;
						GameData.trickItemState[8] = 2;
						GameData.activeBikerTrick = 8;
					break;
					case "challenge 9":
						GameData.trickItemState[9] = 2;
						GameData.doubleFlip = 2;
					break;
					case "challenge 10":
						GameData.trickItemState[GameData.activeBikerTrick] = 1;
						GameData.trickItemState[10] = 2;
						GameData.activeBikerTrick = 10;
					break;
					case "challenge 11":
						GameData.trickItemState[1] = 1;
						GameData.trickItemState[5] = 1;
						GameData.trickItemState[11] = 2;
						GameData.jumpCount = 3;
					break;
					case "challenge 12":
						GameData.trickItemState[GameData.activeBikerTrick] = 1;
						GameData.trickItemState[12] = 2;
						GameData.activeBikerTrick = 12;
					break;
					case "challenge 13":
						if(PlayerPrefs.GetInt("ch13Complete") < 1) moneyAward.awardMoney(5000);
						PlayerPrefs.SetInt("ch13Complete", 1);
					break;
				}
				GameData.saveState(this);
				awardPanel.audio.Play();
				iTween.MoveTo(awardPanel, iTween.Hash("x", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 1f, "oncomplete", "returnPanel","oncompletetarget", this.gameObject, "oncompleteparams", awardPanel));
			}
			
			public void returnPanel ( GameObject panel ) {
				StartCoroutine(waitAndCheckForStatusesNoChallenge(1));
				iTween.MoveTo(panel, iTween.Hash("x", -1000, "islocal", true, "ignoretimescale", true, "easetype", "EaseInBack", "time", 1f, "delay", 0.2f));
			}
			public void returnFromLevelComplete ( GameObject panel ) {
				iTween.MoveTo(panel, iTween.Hash("x", -1000, "islocal", true, "ignoretimescale", true, "easetype", "EaseInBack", "time", 1f));
				iTween.MoveTo(finishPanel, iTween.Hash("y", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 0.5f, "oncomplete", "finishLevelTransitionComplete", "oncompletetarget", gameObject));
				optionsButton.SetActive(false);
			}
			
			private IEnumerator continueToCount () {
				Debug.Log("what runs?");
				yield return new WaitForSeconds(1);
				print("NOW");
				setFinishPanelObjectives();
				iTween.MoveTo(finishPanel, iTween.Hash("y", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 0.5f, "oncomplete", "finishLevelTransitionComplete", "oncompletetarget", gameObject));
				optionsButton.SetActive(false);
			}
			
			public void LevelFinish (Transform finishline) {
				scoreScript.StartTimer(false, true, 0);
				cameraControl.enabled = false;
				playerScript.controlsStatus = 0;
				scoreCounting = 1;
				if(levelToLoad.IndexOf("challenge") > -1)
				{
					LevelFinishChallenge(finishline);
					Debug.Log("0");
				}
				else
				{
					if(levelToLoad.IndexOf("challenge") < 0 && activeChallenge != null)
					{
						checkFriendChallenge();
					}
					else
					{
						if(levelPlayed == "completed")
						{
							setFinishPanelObjectives();
							iTween.MoveTo(finishPanel, iTween.Hash("y", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 0.5f, "oncomplete", "finishLevelTransitionComplete", "oncompletetarget", gameObject));
							optionsButton.SetActive(false);
						}
						else
						{
							awardLevelComplete();
						}
					}
				}
			}
			
			private void checkFriendChallenge () {
				scoreScript.sumCombosScore();
				int finalscore = scoreScript.realScore / Mathf.RoundToInt(scoreScript.roundedRestSeconds);
				if(tt > -1 && scoreScript.restSeconds <= int.Parse(tttobeat))
				{
					finalscore += 100;
				}
				if(cc > -1 && coinGot == coinCounter)
				{
					finalscore += 100;
				}
				if(al > -1 && targetHit == landingsCounter)
				{
					finalscore += 100;
				}
				
				NGUITools.SetActive(controlGui, false);
				NGUITools.SetActive(Buttons, false);
				if(finalscore > int.Parse(activeChallenge.score))
				{
					if(activeChallenge.name != "Dad")
					{
						int challengesWon = PlayerPrefs.GetInt("challengesWon") + 1;
						PlayerPrefs.SetInt("challengesWon", challengesWon);
						if(challengesWon == 1)
						{
							GameData.postAchiev("eatmydust", 100, "Eat my Dust", "10 points for winning your first friend's challenge");
						}
						GameData.postProgress("champion", (double)challengesWon/10*100);
						GameData.postProgress("supremacy", (double)challengesWon/50*100);
						if(GameData.debug)
							print("DEBUG: FRIEND CHALLENGE COMPLETE\n AWARD MONEY & SEND THE SERVER DATA");
						friendOutcomeTitle.Text = "Friend's Challenge Won!";
						rewardOutcome.Text = "Reward: [ffff00]40";
						friendOutcomeScores.Text = "Your Score:" + finalscore + "\nFriends score:" + activeChallenge.score;
						challengeScore = finalscore;
						returnChallenge.SetActive(true);
						friendOutcomePanel.BringIn();
					}
					else
					{
						friendOutcomeTitle.Text = "Dad's Challenge Won!";
						rewardOutcome.Text = "Reward: [3ffff00]60";
						friendOutcomeScores.Text = "Your Score:" + finalscore + "\nDad's score:" + activeChallenge.score;
						challengeScore = finalscore;
						returnChallenge.SetActive(false);
						friendOutcomePanel.AddTempTransitionDelegate(proceedToLevelFinishDemo);
						friendOutcomePanel.BringIn();
					}
				}
				else
				{
					friendOutcomeTitle.Text = "[ff0000]Friend's Challenge Lost!";
					rewardOutcome.Text = "Reward: 0";
					friendOutcomeScores.Text = "Your Score:" + finalscore + "\nFriends score:" + activeChallenge.score;
					returnChallenge.SetActive(false);
					friendOutcomePanel.AddTempTransitionDelegate(proceedToLevelFinish);
					friendOutcomePanel.BringIn();
					iTween.MoveTo(finishPanel, iTween.Hash("y", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 0.5f, "oncomplete", "finishLevelTransitionComplete", "oncompletetarget", gameObject));
				}
			}
			
			private void proceedToLevelFinishDemo (UIPanelBase pan, EZTransition trans) {
				StartCoroutine(proceedToFinishDemo());
			}
			
			private IEnumerator proceedToFinishDemo () {
				yield return new WaitForSeconds(3);
			}

			
			private void proceedToLevelFinish (UIPanelBase pan, EZTransition trans) {
				StartCoroutine(proceedToFinish());
			}
			
			private IEnumerator proceedToFinish () {
				yield return new WaitForSeconds(3);
				friendOutcomePanel.Dismiss();
				setFinishPanelObjectives();
				iTween.MoveTo(finishPanel, iTween.Hash("y", 0, "islocal", true, "ignoretimescale", true, "easetype", "EaseOutBack", "time", 0.5f, "oncomplete", "finishLevelTransitionComplete", "oncompletetarget", gameObject));
				
			}
			
			private void checkTime () {
				if(scoreScript.restSeconds < float.Parse(bt))
				{
					bestTimeText.gameObject.SetActive(true);
					bt = scoreScript.restSeconds + string.Empty;
					careerStatusFlag = 1;
				}
				StartCoroutine(incrementScore(scoreScript.realScore));
			}
			
			private IEnumerator incrementScore ( int sumScore ) {
				if(sumScore > 100000)
				{
					GameData.postAchiev("overachiever", 100, "Overachiever", "20 points for completing a level with a combo score over 100.000");
				}
				yield return StartCoroutine(WaitForSeconds(0.5f));
				collect.loop = true;
				collect.Play();
				string stripedString = scoreText.text.Replace(",", string.Empty);
				int x = 0;
				int.TryParse(stripedString, out x);
				int summedScore = x + sumScore;
				sumScore = 0;
				scoreText.text = summedScore > 0 ? summedScore.ToString("#,##") : "0";
				scoreText.text = "SCORE \n" + scoreText.text;
				collect.loop = false;
				checkBestCombo();
			}
			private void checkBestCombo () {
				if(scoreScript.realScore > int.Parse(bc.Replace(",", string.Empty)))
				{
					bestComboText.gameObject.SetActive(true);
					bc = scoreScript.realScore.ToString("#,##");
					careerStatusFlag = 1;
				}
				getLevelScore();
			}
			private void getLevelScore () {
				GameObject divisions = finishPanel.transform.FindChild("divisions").gameObject;
				NGUITools.SetActive(divisions, true);
				int levelScore = scoreScript.realScore / Mathf.RoundToInt(scoreScript.roundedRestSeconds);
				StartCoroutine(incrementLevelScore(levelScore));
			}
			
			private IEnumerator incrementLevelScore ( int sumScore ) {
				levelScore = sumScore;
				collect.loop = true;
				collect.Play();
				yield return StartCoroutine(WaitForSeconds(0.00001f));
				string stripedString = highScore.text.Replace(",", string.Empty);
				int x = 0;
				int.TryParse(stripedString, out x);
				summedScore = x + sumScore;
				highScore.text = summedScore > 0 ? summedScore.ToString("#,##") : "0";
				highScore.text = "SCORE \n" + highScore.text;
				sumScore = 0;
				collect.loop = false;
				if(levelType == GameData.levelType.career)
				{
					checkObjectives();
				}
				else
				{
					print("test2");
					checkStatuses();
				}
			}
			private void checkBestScore ( float wait ) {
				if(levelScore > int.Parse(bs.Replace(",", string.Empty)))
				{
					bestScoreText.gameObject.SetActive(true);
					bs = levelScore.ToString("#,##");
					careerStatusFlag = 1;
				}
				StartCoroutine(waitAndCheckForStatuses(wait));
			}
			
			private void checkObjectives () {
				int challengeCheck = 0;
				if(levelToLoad.IndexOf("challenge") > -1)
				{
					if(challengeStatus != "completed")
					{
						checkStatuses();
						return;
					}
					else
					{
						challengeCheck = 1;
					}
				}
				
				float seconds = 0.2f;
				float progressiveSeconds = 1f;
				if(scoreScript.restSeconds <= int.Parse(tttobeat))
				{
					if(tt > -1){
						seconds = seconds + progressiveSeconds;
						if(challengeCheck == 0)
						{
							StartCoroutine(addScoreBonus(0, seconds));
						}
					}
					if(tt == 0)
					{
						tt = 1;
						StartCoroutine(dropBadge("badgeTime", seconds));
						GameData.fame ++;
						GameData.dollarsToReceive += GameData.objectiveAwardMoney;
						careerStatusFlag = 1;
					}
					timetobeat.text = "[00ff00]" + formatedTime(tttobeat);
				}
				else
				{
					if(scoreScript.restSeconds > int.Parse(tttobeat) && tt > -1)
					{
						timetobeat.text = "[ff7200]" + formatedTime(tttobeat);
						if(levelToLoad == "level 1" && GameData.tutorialFlags[18] == 0)
						{
							GameData.tutorialFlags[18] = 1;
							tutScript.showBigCollider();
							UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
		            		string text = LanguageModule.returnText(4);
							tutScript.playNext(0);
							tutText.text = text;
							iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseOutBack", "time", 1f, "ignoretimescale", true));
						}
					}
				}
				if(coinGot >= coinCounter)
				{
					if(cc > -1){
						seconds = seconds + progressiveSeconds;
						coinstocollect.text = "[00ff00]" + coinGot + "/" + coinCounter;
						if(challengeCheck == 0)
						{
							StartCoroutine(addScoreBonus(1, seconds));
						}
					}
					if(cc == 0)
					{
						cc = 1;
						StartCoroutine(dropBadge("badgeCoins", seconds));
						GameData.fame ++;
						coinstocollect.text = "[00ff00]" + coinGot + "/" + coinCounter;
						GameData.dollarsToReceive += GameData.objectiveAwardMoney;
						careerStatusFlag = 1;
					}
				}
				else
				{
					if(coinGot < coinCounter && cc > -1)
					{
						coinstocollect.text = "[ff7200]" + coinGot + "/" + coinCounter;		
					}
				}
				if(targetHit >= landingsCounter)
				{
					if(al > -1){
						seconds = seconds + progressiveSeconds;
						targetstoland.text = "[00ff00]" + targetHit + "/" + landingsCounter;
						if(challengeCheck == 0)
						{
							StartCoroutine(addScoreBonus(3, seconds));
						}
					}
					if(al == 0)
					{
						al = 1;
						StartCoroutine(dropBadge("badgeLand", seconds));
						GameData.fame ++;
						Debug.Log(GameData.fame);
						targetstoland.text = "[00ff00]" + targetHit + "/" + landingsCounter;
						GameData.dollarsToReceive += GameData.objectiveAwardMoney;
						careerStatusFlag = 1;
					}
				}
				else
				{
					if(targetHit < landingsCounter && al > -1)
					{
						targetstoland.text = "[ff7200]" + targetHit + "/" + landingsCounter;
					}
				}
				if(levelScore >= int.Parse(cstobeat))
				{
					if(cs > -1){
						seconds = seconds + progressiveSeconds;
					}
					if(cs == 0)
					{
						cs = 1;
						StartCoroutine(dropBadge("badgeScore", seconds));
						GameData.fame ++;
						GameData.dollarsToReceive += GameData.objectiveAwardMoney;
						careerStatusFlag = 1;
					}
					combotoachieve.text = "[00ff00]" + int.Parse(cstobeat).ToString("#,##");
				}
				else
				{
					if(levelScore < int.Parse(cstobeat) && cs > -1)
					{
						combotoachieve.text = "[ff7200]" + int.Parse(cstobeat).ToString("#,##");
					}
				}
				if(combotoachieve.text == "[00ff00]")
				{
					combotoachieve.text = "[ffffff]0";
				}
				checkBestScore(seconds);
			}
			
			private IEnumerator addScoreBonus ( int id, float wait ) {
				levelScore += 100;
				yield return StartCoroutine(WaitForSeconds(wait));
				switch(id)
				{
					case 0:
						bonusText.transform.localPosition = new Vector3(-295.6259f, 0.01721191f, 0);
					break;
					case 1:
						bonusText.transform.localPosition = new Vector3(-154.6256f, 0.01721191f, 0);
					break;
					case 2:
						bonusText.transform.localPosition = new Vector3(-9.625546f, -2.971069f, 0);
					break;
					case 3:
						bonusText.transform.localPosition = new Vector3(127.3745f, -2.971069f, 0);
					break;
				}
				collect.Play();
				NGUITools.SetActive(bonusText, true);
				PunchScale.Do ( bonusText, new Vector3(0.4f, 0.4f, 0.4f), 0.3f, 0.0f, null, null );
				iTween.MoveTo(bonusText, iTween.Hash("position", new Vector3(highScore.transform.localPosition.x, highScore.transform.localPosition.y, -4), "time", 1.7f, "delay", 0.5f, "easetype", "linear", "oncomplete", "resetbonus"));
				PunchScale.Do ( highScore.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f, 0.0f, null, null );
				highScore.text = summedScore > 0 ? summedScore.ToString("#,##") : "0";
				highScore.text = "SCORE \n" + highScore.text;
				summedScore += 100;
			}
			
			private void resetbonus () {
				StartCoroutine(DisableBonus());
			}
			
			private IEnumerator DisableBonus () {
				yield return new WaitForSeconds(1.5f*Time.timeScale);
				NGUITools.SetActive(bonusText, false);
			}
			
			private IEnumerator dropBadge ( string badgeName, float wait ) {
				yield return StartCoroutine(WaitForSeconds(wait));
				GameObject badge = finishPanel.transform.FindChild(badgeName).gameObject;
				badge.GetComponent<UISprite>().spriteName = badgeName + "On";
				PunchScale.Do ( badge.gameObject, new Vector3(0.4f, 0.4f, 0.4f), 1f, 0.0f, null, null );
			}
			
			private IEnumerator waitAndCheckForStatuses ( float wait ) {
				yield return StartCoroutine(WaitForSeconds(wait + 1));
				if(levelToLoad.IndexOf("challenge") > -1 && challengeStatus == "completed")
				{
					awardFromChallenge(levelToLoad);
				}
				else
				{
					awardLevelComplete();
					checkStatuses();
				}
			}
			
			private IEnumerator waitAndCheckForStatusesNoChallenge ( float wait ) {
				yield return StartCoroutine(WaitForSeconds(wait + 1));
				checkStatuses();
			}
			
			private void rateUsClick ( string But ) {
				if(PlayerPrefs.GetInt("UserHasRated") == 0 && But == "Yes, rate it!")
				{
					moneyAward.awardMoney(200, false);
					PlayerPrefs.SetInt("UserHasRated", 1);
				}
				
			}
			
			public void rateUs ( GameObject go ) {
				PlayerPrefs.SetInt("ratePoped", 2);
				if(GameData.store == 1)
				{ 
					Application.OpenURL("market://details?id=PUBLISHER_PLAY_APP_ID");
				}				
				else if(GameData.store == 2)
				{
					Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=PUBLISHER_KINDLE_APP_ID");
				}
				else if(GameData.store == 0)
				{
					Application.OpenURL("market://details?id=PLAY_APP_ID");
				}
				else if(GameData.store == 3)
				{
					Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=KINDLE_APP_ID");
				}
				if(PlayerPrefs.GetInt("UserHasRated") == 0)
				{
					moneyAward.awardMoney(200, false);
					PlayerPrefs.SetInt("UserHasRated", 1);
				}
			}
			
			public void later ( GameObject go ) {
				iTween.MoveTo(notifications.gameObject, iTween.Hash("y", 1000, "time", 1f, "ignoretimescale", true, "islocal", true, "easetype", "EaseInBack"));
			}
			
			private void checkStatuses () {
				if(GameData.dollarsToReceive > 0) {
					moneyAward.awardMoney(GameData.dollarsToReceive);
					if(GameData.dollarsToReceive > 60)
					{
						if((PlayerPrefs.GetInt("ratePoped") == 1 && levelToLoad.IndexOf("challenge") > -1) || levelToLoad == "challenge 2")
						{
							PlayerPrefs.SetInt("ratePoped", 1);
						}
					}
					GameData.dollarsToReceive = 0;
				}
				if(GameData.tutorialFlags[17] == 4)
				{
					GameData.tutorialFlags[17] = 5;
					tutScript.hideBigCollider();
					UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
            		string text = LanguageModule.returnText(37);
					tutText.text = text;
					iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseOutBack", "time", 1f, "ignoretimescale", true));
					ParticleEmitter star = pointStars.GetComponent<ParticleEmitter>();
					pointStars.transform.position = challenge_btn.transform.position - new Vector3(0, 0, 3);
					star.emit = true;
					Debug.Log("Tutorial Flag");
				}
				if(careerStatusFlag == 1)
				{
					saveCareer(true);
					careerStatusFlag = 0;
				}
				else
				{
					GameData.saveState(this);
					nextButton.SetActive(true);
					restartButton.SetActive(true);
					scoreCounting = 0;
				}
			}
			
			IEnumerator WaitForSeconds ( float waitTime ) {
				yield return new WaitForSeconds (waitTime);
			}
			
			public void hitCheckpoint () {
				string text = "CheckPoint:\n";
				text += "Position:" + max.position + "\n";
				text += "Rotation:" + max.transform.eulerAngles + "\n";
				text += "Score:" + scoreScript.realScore + "\n";
				text += "Time:" + scoreScript.restSeconds + "\n";
				print(text);
				LastCheckpoint = new checkpoint(max.position, max.eulerAngles, scoreScript.realScore, scoreScript.restSeconds);
				coinsToUndo = new List<Collider>();
			}
			
			public void returnToCheckpoint () {
				playerScript.wheelieCounterGraphic.SetActive(false);
				playerScript.wheelieCount = 0;
				playerScript.acProgressBar.value = 0;
				playerScript.perfectLandingActive = 0;
				pointStars.GetComponent<ParticleEmitter>().emit = false;
				
				if(replaceableItems.Count > 0) {
					if(GameData.debug)
						print("Destroying and Building");
					foreach(replaceableItem item in replaceableItems) {
						GameObject go = (GameObject)Instantiate(Resources.Load("LevelObjects/" + item.name));
						go.name = go.name.Substring(0, go.name.IndexOf("(Clone)"));
						if (go.collider) {
							Destroy(go.collider);
						}
						Destroy(go.GetComponent<MeshFilter>());
						Destroy(go.GetComponent<Dragable>());
						Transform mover = go.transform.FindChild("mover");
						if(mover)
						{
							Destroy(mover.gameObject);
						}
						go.transform.position = item.pos;
						Transform objectChild = go.transform.FindChild("object");
						if(objectChild)
						{
							objectChild.eulerAngles = item.rot;
						}
						else
						{
							go.transform.GetChild(0).transform.eulerAngles = item.rot;
						}
						Destroy(item.go);
						item.go = go;
					}
				}
				
				if(!max.rigidbody.isKinematic)
				{
					max.rigidbody.velocity = Vector3.zero;
				}
				startAnimationsInScene();
				if(LastCheckpoint == null)
					{
						replay();
						return;
					}
				var temp = LastCheckpoint;
				max.position = temp.position + Vector3.up;
				max.eulerAngles = temp.rotation;
					optionsShowing = 0;
					foreach(Collider coin in coinsToUndo)
					{
						coin.enabled = true;
						coin.transform.GetChild(0).transform.localScale = new Vector3(1,1,1);
						coinGot--;	
					}
				
				collectCoinsText.text = coinGot + "/" + coinCounter;
				coinsToUndo = new List<Collider>();
				
				foreach (rigidReset rigid in RigidResets) {
					rigid.reset();
				}
				foreach (rigidReset rigid in RigidResets) {
					StartCoroutine(rigid.activate());
				}
				scoreScript.flushScore(temp.score);
				scoreScript.setStartingTime(temp.time);
				scoreScript.unKill();
				if(targetHit < landingsCounter)
				{
					targetStars.emit = false;
				}
				if(coinGot < coinCounter)
				{
					helmetStars.emit = false;
				}
			}
			
			private void replayFromPanel () {
			}
			
			public void replay () {
				if (careerStatusFlag > 0 || scoreCounting > 0) {
					Messenger.message(1, "Please wait for the score counting to complete");
					return;
				}
				if(tutPanel.transform.localPosition.y < 0)
				{
					iTween.MoveTo(tutPanel, iTween.Hash("y", 250, "time", 1f, "easetype", "EaseInBack", "ignoretimescale", true, "islocal", true));
				}
				playerScript.controlsStatus = 1;
				playerScript.wheelieCounterGraphic.SetActive(false);
				playerScript.wheelieCount = 0;
				playerScript.acProgressBar.value = 0;
				playerScript.perfectLandingActive = 0;
				landingText.text = string.Empty;
				LastCheckpoint = null;
				
				playerScript.trickPlayed = 0;
				
				if(replaceableItems.Count > 0) {
					if(GameData.debug)
						print("Destroying and Building");
					foreach(replaceableItem item in replaceableItems) {
						GameObject go = (GameObject)Instantiate(Resources.Load("LevelObjects/" + item.name));
						go.name = go.name.Substring(0, go.name.IndexOf("(Clone)"));
						if (go.collider) {
							Destroy(go.collider);
						}
						Destroy(go.GetComponent<MeshFilter>());
						Destroy(go.GetComponent<Dragable>());
						Transform mover = go.transform.FindChild("mover");
						if(mover)
						{
							Destroy(mover.gameObject);
						}
						go.transform.position = item.pos;
						Transform objectChild = go.transform.FindChild("object");
						if(objectChild)
						{
							objectChild.eulerAngles = item.rot;
						}
						else
						{
							go.transform.GetChild(0).transform.eulerAngles = item.rot;
						}
						Destroy(item.go);
						item.go = go;
					}
				}
				
				Destroy(ChallengeResultGameObject);
				
				foreach(Collider colliderToUndo in collidersToUndo)
				{
					colliderToUndo.enabled = true;
					if(colliderToUndo.name == "CheckPoint") {
						checkpointScript cp = (checkpointScript)colliderToUndo.transform.GetComponent("checkpointScript");
						cp.checkpointMaterial.renderer.material.color = Color.white;
					}
				}
				foreach(Collider coin in coinsToOpen)
				{
					coin.enabled = true;
					coin.transform.GetChild(0).transform.localScale = new Vector3(1,1,1);
				}
				foreach(Collider target in TargetsToOpen)
				{
					target.enabled = true;
					target.transform.localScale = new Vector3(1,1,1);
				}
				
				foreach (rigidReset rigid in RigidResets) {
					rigid.reset();
				}
				foreach (rigidReset rigid in RigidResets) {
					StartCoroutine(rigid.activate());
				}
				friendBoard.position = new Vector3(-266, 0, 6.65f);
				coinGot = 0;
				targetHit = 0;
				gate.transform.localEulerAngles = new Vector3(0, 0, 0);
				if(!max.rigidbody.isKinematic)
				{
					max.rigidbody.velocity = Vector3.zero;
				}
				max.position = restartCheckpoint.position;
				max.eulerAngles = restartCheckpoint.rotation;
				
				if(optionsShowing == 1) {
					iTween.MoveTo(optionsPanel, iTween.Hash("x", 350, "islocal", true, "easetype", "EaseInBack", "time", 1.5f, "ignoretimescale", true));
					optionsShowing = 0;
					bool isLocked = guiInput.isDragging;
					if(isLocked)
					{
						buttonLock.GetComponent<guiInput>().DragToggle();
					}
				}
				
				iTween.MoveTo(finishPanel, iTween.Hash("y", 800.1f, "islocal", true, "easetype", "EaseOutBack", "time", 0.5f, "ignoretimescale", true));
				optionsButton.SetActive(true);
				cameraControl.revert(max);
				cameraControl.enabled = true;
				cameraControl.message = false;
				cameraControl.Active = true;
				cameraControl.deathScene = false;
				showInterface();
				Time.timeScale = 1;
				coinsToUndo = new List<Collider>();
				collidersToUndo = new List<Collider>();
				coinsToOpen = new List<Collider>();
				bestScoreText.gameObject.SetActive(false);
				highScore.text = "SCORE \n 0";
				bestTimeText.gameObject.SetActive(false);
				scoreText.text = "COMBOS \n 0";
				collectCoinsText.text = coinGot + "/" + coinCounter;
				targetsText.text = this.targetHit + "/" + landingsCounter;
				playRed();
				scoreScript.flushScore(0);
				scoreScript.StartTimer(true, true, 0.5f);
				
				if(targetHit < landingsCounter)
				{
					targetStars.emit = false;
				}
				if(coinGot < coinCounter)
				{
					helmetStars.emit = false;
				}
			}
			
			public void goMenu () {
				if (careerStatusFlag == 0 && scoreCounting == 0) {
					EZAnimator.instance.UnpauseAll();
					Time.timeScale = 1;
					GameData.levelToLoad = "Menu";
					Application.LoadLevel("loader");
				} else {
					Messenger.message(1, "Please wait for the score counting to complete");
				}
			}
			
			public void openStore () {
				if (careerStatusFlag == 0 && scoreCounting == 0) {
					EZAnimator.instance.UnpauseAll();
					Time.timeScale = 1;
					GameData.menuStoreIsOpen = 1;
					GameData.levelToLoad = "Menu";
					Application.LoadLevel("loader");
				} else {
					Messenger.message(1, "Please wait for the score counting to complete");
				}
			}
			
			public void gotDollar () {
				dollarsGot ++;
				GameData.dollarsToReceive ++;
			}
			
			public void hitTarget ( GameObject target ) {
				TargetsToOpen.Add(target.collider);
				this.targetHit ++;
				scoreScript.addTrick("TARGETS", 5000, "[00ffff]");
				targetsText.text = this.targetHit + "/" + landingsCounter;
				if(targetHit >= landingsCounter)
				{
					targetStars.emit = true;
				}
			}
			
			public void gotCoin ( Collider coin ) {
				if(firstCoin == 0)
				{
					firstCoin = 1;
				}
				coinsToUndo.Add(coin);
				coinGot ++;
				scoreScript.addTrick("HELMETS", 500, "[ffff00]");
				collectCoinsText.text = coinGot + "/" + coinCounter;
			}
			
			public void optionsClick ()	{
				if(optionsShowing == 0) {
					motor.mute = true;
					scoreScript.StartTimer(false, true, 0);
					Time.timeScale = 0.0000001f;
					hideInterface(false);
					iTween.MoveTo(optionsPanel, iTween.Hash("x", -271.2f, "islocal", true, "easetype", "EaseOutBack", "time", 0.5f, "ignoretimescale", true));
					optionsShowing = 1;
					if(GameData.tutorialFlags[9] == 0)
					{
						UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
	            		string text = LanguageModule.returnText(14);
						tutText.text = text;
						tutScript.playNext(9);
						iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseOutBack", "time", 1f, "ignoretimescale", true));
					}
				} else {
					optionsShowing = 0;
					motor.mute = false;
					optionsExit();
				}
				
			}
			
			private void optionsExit () {
				iTween.MoveTo(optionsPanel, iTween.Hash("x", 350, "islocal", true, "easetype", "EaseOutBack", "time", 0.5f, "ignoretimescale", true, "oncomplete", "unPauseGame", "oncompletetarget", gameObject));
				showInterface();
				iTween.MoveTo(tutPanel, iTween.Hash("y", 1000, "islocal", true, "easetype", "EaseInBack", "time", 1f, "ignoretimescale", true));
			}
			
			void unPauseGame()
			{
				if(optionsShowing == 0){
					StartCoroutine(unPauseInSec(1));
				}
				
			}
			
			IEnumerator unPauseInSec(int seconds)
			{
				float pauseEndTime = Time.realtimeSinceStartup + seconds;
				while (Time.realtimeSinceStartup < pauseEndTime)
				{
    				yield return 0;
				}
				
				print("options:" + optionsShowing);
				
				if(optionsShowing == 0){
					scoreScript.StartTimer(false, false, 0);
					Time.timeScale = 1;
				}
			}
			
			private void antialiasing () {
				int tempAA = QualitySettings.antiAliasing;
				tempAA += 2;
				if (tempAA == 6) {
					tempAA = 8;
					QualitySettings.antiAliasing = tempAA;
					qual.text = "AA" + QualitySettings.antiAliasing;
				} else if (tempAA == 10) {
					tempAA = 0;
					QualitySettings.antiAliasing = tempAA;
					qual.text = "NOAA";
				} else {
					QualitySettings.antiAliasing = tempAA;
					qual.text = "AA" + QualitySettings.antiAliasing;
				}
			}
			
			public void toggleMusic () {
				if (GameData.musicState == 1) {
					GameData.musicState = 0;
					musicIcon.normalSprite = "MusicOff 1";
					music.Stop();
				} else {
					musicIcon.normalSprite = "Music 1";
					GameData.musicState = 1;
					music.Play();
				}
				Debug.Log("Toggle Music");
				GameData.saveState(this);
			}
			
			public void toggleSFX () {
				if (GameData.soundFXState == 1) {
					GameData.soundFXState = 0;
					soundIcon.normalSprite = "SoundOff 1";
				} else {
					GameData.soundFXState = 1;
					soundIcon.normalSprite = "Sound 1";
				}
				Debug.Log("Toggle SFX");
				GameData.saveState(this);
				AudioListener.volume = GameData.soundFXState;
			}
			
			private void hideInterface ( bool buttons ) {
				if(buttons){
				NGUITools.SetActive(controlGui, false);
				NGUITools.SetActive(Buttons, false);
				}
				NGUITools.SetActive(interfaceGui, false);
			}

			private void showInterface () {
				NGUITools.SetActive(controlGui, true);
				NGUITools.SetActive(interfaceGui, true);
				NGUITools.SetActive(Buttons, true);
			}
			
			private void closeFBpanel () {
				fbpanel.Dismiss();
			}
			
			private void showPlaying () {
				listshowing = 1;
				control.transform.localScale = new Vector3(0, 1, 1);
				control.controlIsEnabled = false;
				control2.transform.localScale = new Vector3(1, 1, 1);
				control2.controlIsEnabled = true;
				control2.PositionItems();
				control3.transform.localScale = new Vector3(0, 1, 1);
				control3.controlIsEnabled = false;
			}
			
			private void showNotPlaying () {
				listshowing = 0;
				control.transform.localScale = new Vector3(1, 1, 1);
				control.controlIsEnabled = true;
				control.PositionItems();
				control2.transform.localScale = new Vector3(0, 1, 1);
				control2.controlIsEnabled = false;
				control3.transform.localScale = new Vector3(0, 1, 1);
				control3.controlIsEnabled = false;
			}
			
			private void postRandomChallengePop () {
				fbpanel.Dismiss();
				Messenger.message(1, "Your challenge has been sent to a random player.");
				moneyAward.awardMoney(20, false);
				int temp=PlayerPrefs.GetInt("RandomStrangers")-1;
				PlayerPrefs.SetInt("RandomStrangers",temp);
				randomNotification.text=temp+"";
				challenging = 0;
				print("posted random challenge");
			}
			
			private IEnumerator postRandomChallenge ( WWW www ) {
				yield return www;
				if(GameData.debug)
					print("DEBUG: Received Challenge Return data:"+www.text);
				if (www.error == null) {
					fbpanel.Dismiss();
					Messenger.message(1, "Your challenge has been sent to a random player.");
					moneyAward.awardMoney(20, false);
					int temp=PlayerPrefs.GetInt("RandomStrangers")-1;
					PlayerPrefs.SetInt("RandomStrangers",temp);
					randomNotification.text=temp+"";
				} else {
					Debug.Log("WWW Error: " + www.text);
				}
				challenging = 0;
			}
			
			
			private void postMessage () {
				if(friendChallenged.IndexOf("G:") < 0)
				{
					GameData.LastCustomRequest = GameData.CustomRequestType.PostToFriendsWall;
					if(GameData.store == 0 || GameData.store == 3)
						{
						Dictionary<string, string> parameters = new Dictionary<string, string>() {
							{ "from", GameData.fbid },
							{ "to", friendChallenged },
							{ "name", "You've been challenged in Max Awesome." },
							{ "link", "https://play.google.com/store/apps/details?id=PLAY_APP_ID" },
							{ "caption", "Prove that you are better!" },
							{ "picture", "http://www.gamestudio.example/games/maxfastwheel/icon_fb3.png" },
							{ "description", GameData.first + " has challenged you to beat the score of " + levelScore + " in " + levelToLoad + ". Show them what you can do and get 40 awesomes!" }
						};
						FacebookAndroid.showDialog("feed", parameters);
					}
					else
					{
						Dictionary<string, string> parameters = new Dictionary<string, string>() {
							{ "from", GameData.fbid },
							{ "to", friendChallenged },
							{ "name", "You've been challenged in Max Awesome." },
							{ "link", "https://play.google.com/store/apps/details?id=PUBLISHER_PLAY_APP_ID" },
							{ "caption", "Prove that you are better!" },
							{ "picture", "http://www.gamestudio.example/games/maxfastwheel/icon_fb3.png" },
							{ "description", GameData.first + " has challenged you to beat the score of " + levelScore + " in " + levelToLoad + ". Show them what you can do and get 40 awesomes!" }
						};
						FacebookAndroid.showDialog("feed", parameters);
					}
					
					FacebookManager.dialogCompletedWithUrlEvent += HandleFacebookManagerdialogCompletedWithUrlEvent;
					FacebookManager.dialogFailedEvent += HandleFacebookManagerdialogFailedEvent;
				}
				FacebookManager.reauthorizationSucceededEvent -= postMessage;
			}
			
			private void HandleFacebookManagerdialogFailedEvent (string obj) {
				Debug.Log("Dialog failed with:"+obj);
				FacebookManager.dialogFailedEvent -= HandleFacebookManagerdialogFailedEvent;
				FacebookManager.dialogCompletedWithUrlEvent -= HandleFacebookManagerdialogCompletedWithUrlEvent;
			}
			
			private void HandleFacebookManagerdialogCompletedWithUrlEvent (string obj) {
				Debug.Log("Completion graph request:"+obj);
				moneyAward.awardMoney(30, false);
				FacebookManager.dialogFailedEvent -= HandleFacebookManagerdialogFailedEvent;
				FacebookManager.dialogCompletedWithUrlEvent -= HandleFacebookManagerdialogCompletedWithUrlEvent;
			}
			
			private void alertPostClicked ( string text ) {
				if (text == "Yes") {
					
				}
			}
			
			private void RequestPost () {
			
			}
			
			private void alertPostReturnClicked ( string text ) {
				if (text == "Yes") {
					
				}
			}
			
			private IEnumerator postChallenge ( WWW www, string challengiee ) {
				yield return www;
				if(GameData.debug)
					print("DEBUG: Received Challenge Return data:"+www.text);
				if (www.error == null) {
					if(www.text.IndexOf("present") > -1)
					{
						if(GameData.debug)
							print("DEBUG: There is an active challenge for the same user");
						Messenger.message(1, "There is already an active challenge for your friend in this level. Wait for him to finish it or pick someone else");
					}
					else
					{
						if(GameData.tutorialFlags[15] == 2)
						{
							GameData.tutorialFlags[15] = 3;
							tutScript.hideBigCollider();
							UILabel tutText = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
		            		string text = LanguageModule.returnText(40);
							tutText.text = text;
							iTween.MoveTo(tutPanel, iTween.Hash("y", -86.93f, "islocal", true, "easetype", "EaseInBack", "time", 1f, "ignoretimescale", true));
							tutScript.endTutorial(6);
							Debug.Log("Post Challenge");
							GameData.saveState(this);
							GameData.postAchiev("beatthis", 100, "Beat This", "10 points for challenging your first friend");
						}
						
							fbpanel.Dismiss();
							Messenger.message(1, "Your challenge has been sent to your friend.");
							moneyAward.awardMoney(20, false);
							friendChallenged = challengiee;
							int pubPerms = 0;
							#if UNITY_ANDROID
							List<object> permissions = FacebookAndroid.getSessionPermissions();
							foreach (object perm in permissions) 
							{
								if(GameData.debug)
									print(perm);
								if(perm.ToString() == "publish_stream")
								{
									pubPerms = 1;
								}
							}
							#endif
							if (pubPerms == 0) 
							{
								notifications.showAlertWithButtons("Notify Friend", "Do you want to notify friend through facebook and earn an extra 30 Awesomes?", new string[]{"Yes", "No"}, PostToFacebookYes, PostToFacebookNo);
							}
							else
							{
								postMessage();
							}
					}
				} else {
					Debug.Log("WWW Error: " + www.text);
				}
			}
			
			public void PostReturnToFacebookYes ( GameObject go ) {
				string[] permissions = new string[]{"publish_actions", "publish_stream"};
				FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Everyone);
				notifications.Dismiss();
			}
			
			public void PostReturnToFacebookNo ( GameObject go ) {
				notifications.Dismiss();
			}
			
			public void PostToFacebookYes ( GameObject go ) {
				string[] permissions = new string[]{"publish_actions", "publish_stream"};
				FacebookAndroid.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Everyone);
				FacebookManager.reauthorizationSucceededEvent += postMessage;
					notifications.Dismiss();
			}
			
			private void PostToFacebookNo ( GameObject go )
			{
				notifications.Dismiss();
			}
			
			private IEnumerator confirmDelete ( WWW www ) {
				yield return www;
				if(GameData.debug)
					print(www.text);
			}
			
			public void seeObjectives () {
				comboScoreText.gameObject.SetActive(true);
				timeTrialText.gameObject.SetActive(true);
				collectAllCoinsText.gameObject.SetActive(true);
				allLandingsText.gameObject.SetActive(true);
				comboScoreBadge.gameObject.SetActive(true);
				timeTrialBadge.gameObject.SetActive(true);
				collectAllCoinsBadge.gameObject.SetActive(true);
				allLandingsBadge.gameObject.SetActive(true);
				panelText.text = "Objectives";
				showTip();
			}
			
			void Update () {
				if(firstCoin == 1)
				{
					coinsTime -= Time.deltaTime;
					if(coinsTime <= 0)
					{
						firstCoin = 2;
					}
				}
				if(Input.GetKeyUp(KeyCode.Menu) && optionsButton.activeSelf == true)
				{
					optionsClick();
				}
				if(Input.GetKeyUp(KeyCode.Escape))
				{
					if(optionsShowing == 1)
					{
						optionsShowing = 0;
						optionsExit();
					}
					else
					{
						GameData.levelToLoad = "levelSelect";
						Application.LoadLevel("loader");
					}
				}
			}
			
			private void showTip () {
				infoText.text = "[f3b202]TIP:[ffffff] ";
				switch(levelToLoad)
				{
					case "level 1":
						infoText.text += LanguageModule.returnText(41);
					break;
					case "level 2":
						infoText.text += LanguageModule.returnText(42);
					break;
					case "challenge 1":
						infoText.text += LanguageModule.returnText(43);
					break;
					case "level 3":
						infoText.text += LanguageModule.returnText(44);
					break;
					case "level 4":
						infoText.text += LanguageModule.returnText(45);
					break;
					case "level 5":
						infoText.text += LanguageModule.returnText(46);
					break;
					case "level 6":
						infoText.text += LanguageModule.returnText(47);
					break;
					case "level 7":
						infoText.text += LanguageModule.returnText(48);
					break;
					case "level 8":
						infoText.text += LanguageModule.returnText(49);
					break;
					case "level 9":
						infoText.text += LanguageModule.returnText(50);
					break;
					case "level 10":
						infoText.text += LanguageModule.returnText(51);
					break;
					case "level 11":
						infoText.text += LanguageModule.returnText(52);
					break;
					case "level 12":
						infoText.text += LanguageModule.returnText(53);
					break;
					case "level 13":
						infoText.text += LanguageModule.returnText(54);
					break;
					case "level 14":
						infoText.text += LanguageModule.returnText(55);
					break;
					case "level 15":
						infoText.text += LanguageModule.returnText(56);
					break;
					case "level 16":
						infoText.text += LanguageModule.returnText(57);
					break;
					case "level 17":
						infoText.text += LanguageModule.returnText(58);
					break;
					case "level 18":
						infoText.text += LanguageModule.returnText(59);
					break;
					case "level 19":
						infoText.text += LanguageModule.returnText(60);
					break;
					case "level 20":
						infoText.text += LanguageModule.returnText(61);
					break;
					case "level 21":
						infoText.text += LanguageModule.returnText(62);
					break;
					case "level 22":
						infoText.text += LanguageModule.returnText(63);
					break;
					case "level 23":
						infoText.text += LanguageModule.returnText(64);
					break;
					case "level 24":
						infoText.text += LanguageModule.returnText(65);
					break;
					case "level 25":
						infoText.text += LanguageModule.returnText(66);
					break;
					case "level 26":
						infoText.text += LanguageModule.returnText(67);
					break;
					case "level 27":
						infoText.text += LanguageModule.returnText(68);
					break;
					case "level 28":
						infoText.text += LanguageModule.returnText(69);
					break;
					case "level 29":
						infoText.text += LanguageModule.returnText(70);
					break;
					case "level 30":
						infoText.text += LanguageModule.returnText(71);
					break;
					case "level 31":
						infoText.text += LanguageModule.returnText(72);
					break;
					case "level 32":
						infoText.text += LanguageModule.returnText(73);
					break;
					case "level 33":
						infoText.text += LanguageModule.returnText(74);
					break;
					case "level 34":
						infoText.text += LanguageModule.returnText(75);
					break;
					case "level 35":
						infoText.text += LanguageModule.returnText(76);
					break;
					case "level 36":
						infoText.text += LanguageModule.returnText(77);
					break;
					case "level 37":
						infoText.text += LanguageModule.returnText(78);
					break;
					case "level 38":
						infoText.text += LanguageModule.returnText(79);
					break;
					case "level 39":
						infoText.text += LanguageModule.returnText(80);
					break;
					case "level 40":
						infoText.text += LanguageModule.returnText(81);
					break;
					case "level 41":
						infoText.text += LanguageModule.returnText(82);
					break;
					case "level 42":
						infoText.text += LanguageModule.returnText(83);
					break;
					case "level 43":
						infoText.text += LanguageModule.returnText(84);
					break;
					case "level 44":
						infoText.text += LanguageModule.returnText(85);
					break;
					case "level 45":
						infoText.text += LanguageModule.returnText(86);
					break;
					case "level 46":
						infoText.text += LanguageModule.returnText(87);
					break;
					case "level 47":
						infoText.text += LanguageModule.returnText(88);
					break;
					case "challenge 2":
						infoText.text += LanguageModule.returnText(89);
					break;
					case "challenge 3":
						infoText.text += LanguageModule.returnText(90);
					break;
					case "challenge 4":
						infoText.text += LanguageModule.returnText(91);
					break;
					case "challenge 5":
						infoText.text += LanguageModule.returnText(92);
					break;
					case "challenge 6":
						infoText.text += LanguageModule.returnText(93);
					break;
					case "challenge 7":
						infoText.text += LanguageModule.returnText(94);
					break;
					case "challenge 8":
						infoText.text += LanguageModule.returnText(95);
					break;
					case "challenge 9":
						infoText.text += LanguageModule.returnText(96);
					break;
					case "challenge 10":
						infoText.text += LanguageModule.returnText(97);
					break;
					case "challenge 11":
						infoText.text += LanguageModule.returnText(98);
					break;
					case "challenge 12":
						infoText.text += LanguageModule.returnText(99);
					break;
					case "challenge 13":
						infoText.text += LanguageModule.returnText(100);
					break;
				}
			}
			
			private IEnumerator loadImageFor ( SimpleSprite img, string fbid, bool challenge ) {
				WWW imageRequest = new WWW("http://graph.facebook.com/" + fbid + "/picture?type=normal");
				yield return imageRequest;
				if (imageRequest.error == null && imageRequest.texture != null) {
					float width = img.width;
					float height = img.height;
					float imgWidth = imageRequest.texture.width;
					float imgHeight = imageRequest.texture.height;
					if (imgWidth > imgHeight) {
						height = img.height/(imgWidth/imgHeight);
					} else {
						width = img.width/(imgHeight/imgWidth);
					}
					img.SetSize(width,height);
					Rect uvs = Rect.MinMaxRect(0f, 0f, 1f, 1f);
					img.SetTexture(imageRequest.texture);
					img.SetUVs(uvs);
				} else if(GameData.debug) {
					print("DEBUG: error loading pic from FB");
				}
			}
			
			private IEnumerator loadImageForFriend ( string fbid ) {
				WWW imageRequest = new WWW("http://graph.facebook.com/" + fbid + "/picture?type=normal");
				yield return imageRequest;
				if (imageRequest.error == null && imageRequest.texture != null) {
					friendImage.mainTexture = imageRequest.texture;
				} else if(GameData.debug) {
					print("DEBUG: error loading pic from FB");
				}
			}
			
			private void loadImgFromResources ( SimpleSprite img, string imgName ) {
				Rect uvs = Rect.MinMaxRect(0f, 0f, 1f, 1f);
				img.SetTexture(Resources.Load(imgName, typeof(Texture2D)) as Texture2D);
				img.SetUVs(uvs);
			}

			private void loadImgForGC ( SimpleSprite img, string gcid ) {
				Rect uvs = Rect.MinMaxRect(0f, 0f, 1f, 1f);
				Texture2D toSet = (Texture2D)Resources.Load("gcdefault", typeof(Texture2D));
				foreach (UnityEngine.SocialPlatforms.IUserProfile user in Social.localUser.friends) {
    				if (gcid == user.id) {
    					if (user.image.width != 76 && user.image.width != 3 && user.image.width != 32) {
                        	toSet = user.image;
    					}
    				}
				}
				img.SetTexture(toSet);
				img.SetUVs(uvs);
			}
			
			public void goLevelSelect () {
				GameData.levelToLoad = nextLevel;
				GameData.levelToLoad = "levelSelect";
				Camera.mainCamera.DoClear();
				Application.LoadLevel("loader");
			}

			public void levelSelect () {
				
				if (careerStatusFlag == 0 && scoreCounting == 0) {
					GameData.levelToLoad = nextLevel; 
					if (nextFame <= GameData.fame) {
					Application.LoadLevel("loader");
					} else {
					GameData.levelToLoad = "levelSelect";
					Application.LoadLevel("loader");
					}
				} else {
					Messenger.message(1, "Please wait for the score counting to complete");
				}
			}
      
      		private void fixItem ( int direction ) {
				Object[] obj = GameObject.FindGameObjectsWithTag("LevelObject");
				foreach(Object theO in obj) {
					GameObject go = (GameObject)theO;
					if(go.name.IndexOf(itemName) >= 0) {
						if(direction == 1) {
							go.transform.position += new Vector3(0,0.1f,0);
						} else if(direction == 2) {
							go.transform.position -= new Vector3(0,0.1f,0);
						} else if(direction == 3) {
							go.transform.position -= new Vector3(0.1f,0,0);
						} else if(direction == 4) {
							go.transform.position += new Vector3(0.1f,0,0);
						}
					}
				}
			}
}
