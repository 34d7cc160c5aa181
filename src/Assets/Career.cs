/*
 * Builds the career level-select screen. Start reads the level list as XML, preferring a saved
 * copy in persistent data over the bundled resource. It then counts levels and open levels per
 * course, adds every level's high score into GameData.gameScore, reports that total to the social
 * platform, and starts showCourseLevels, which fills an NGUI grid with one button per level over
 * several frames. Each button is locked, a challenge or open, depending on its fame requirement
 * against GameData.fame and the unlockedAll flag. Clicking an open button slides the loading panel
 * in, and the tween's completion calls load, which hands the level id to GameData and switches
 * scenes.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;

/// <summary>
/// The levels list is the state shared between Start, which fills it, and showCourseLevels, which
/// only reads it, so the coroutine must start after parsing.
/// </summary>
public class career : MonoBehaviour {



    UIScrollView scrollList;
    public messenger Messenger;
    public Notifications notifications;
    public GameObject menuBtn;
    public GameObject LockedLevel;
    public GameObject OpenLevel;
    public GameObject Challenge;
    public AudioSource clickSound;
    public AudioSource musicSound;
    /// <summary>
    /// Grid is the parent each level button is added under; grid is the UIGrid component asked to
    /// reposition after additions.
    /// </summary>
    public GameObject Grid;
    public UIGrid grid;
    /// <summary>
    /// Set by selected and read later by load once the tween finishes; its name is the level id
    /// because every button is named after its id.
    /// </summary>
    GameObject ClickedObj;
    public GameObject loading;
    /// <summary>
    /// Counts locked normal and open levels as they are added; showCourseLevels resets it to 0 and
    /// uses it to pace its yields.
    /// </summary>
    int levelNum = 0;
    public int lastLevelOpened;
    /// <summary>
    /// Set to 1 on the first run of initLevels so later calls return at once.
    /// </summary>
    int inited = 0;
    /// <summary>
    /// When set to 1, initLevels stops before building the next level.
    /// </summary>
    public int breakLevelLoading;
    public profile profile;
    /// <summary>
    /// One entry per distinct course attribute, in the order courses first appear in the XML.
    /// </summary>
    List<courseClass> courses = new List<courseClass>();
    List<level> levels = new List<level>();
    /// <summary>
    /// Holds the raw XML text only between reading and parsing; Start empties it afterwards.
    /// </summary>
    string xml;
    int CurrentFame;
    int listID;
    public facebookFriendLists facebookScript;
    public GameObject badge;
    /// <summary>
    /// Per-course tally: levelsAll counts every level of the course, levelsOpen those whose fame
    /// requirement is met or that unlockedAll opens.
    /// </summary>
    public class courseClass
    {
        public string name;
        public int levelsAll;
        public int levelsOpen;

        public courseClass(string name, int levelsAll, int levelsOpen)
        {
            this.name = name;
            this.levelsAll = levelsAll;
            this.levelsOpen = levelsOpen;
        }
    }

    /// <summary>
    /// One parsed level row. Objective flags, score and name stay as the strings read from XML;
    /// only fame and besttime are numeric.
    /// </summary>
    public class level {
        public int type;//0 normal ,1 is challenge
        public string id;
        public string name;
        public int fame;
        public string course;
        public string status;
        public string timetrial;
        public string allcoins;
        public string alllandings;
        public string comboscore;
        public string highscore;
        public float besttime;
        /// <summary>
        /// The type comes from the id alone: any id containing "challenge" anywhere becomes type 1,
        /// every other id type 0.
        /// </summary>
        public level(string id, int fame, string course, string status, string timetrial, string allcoins, string alllandings, string comboscore, string highscore, float besttime, string name){
            if (id.IndexOf("challenge") > -1)
            {
                this.type = 1;
            }
            else
            {
                this.type = 0;
            }

            this.id = id;
            this.fame = fame;
            this.course = course;
            this.status = status;
            this.timetrial = timetrial;
            this.allcoins = allcoins;
            this.alllandings = alllandings;
            this.comboscore = comboscore;
            this.highscore = highscore;
            this.besttime = besttime;
            this.name = name;
        }
    }

   
    void OnEnable()
    {
        
    }

    void Awake()
    {
        // Time.timeScale persists across scene loads, and WaitForSeconds uses scaled time, so at 0
        // the pacing waits in showCourseLevels would never resume.
        Time.timeScale = 1.0f;
        UIGrid grid = Grid.GetComponent<UIGrid>();

        // A musicState of 0 means music is off; any other value plays it.
        if (GameData.musicState == 0)
        {
            musicSound.Stop();
        }
        else
        {
            musicSound.Play();
        }
    }


    /// <summary>
    /// Only writes a log line; it changes no level data.
    /// </summary>
    void updateCareerLevels() {

        Debug.Log("DEBUG: CareerLevels Updated version found - Updating Career Levels");
    }


    // Update is called once per frame
    void Update () {
	    // On Android the back button reports KeyCode.Escape, so both keys lead back to the menu.
	    if (Input.GetKeyUp(KeyCode.Menu))
        {
            goMenu();
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            goMenu();
        }
    }


	void Start () {

        

        // The hint appears on the first four visits: the counter starts at 0, is shown while below
        // 4 and incremented each time, so from the fifth visit on it is skipped.
        if (PlayerPrefs.GetInt("famePointsAlert") < 4)
        {
            Messenger.message(1, "By [ffff00]completing objectives[ffffff] in levels you earn [ffff00]fame points[ffffff]. Fame points [ffff00]unlock[ffffff] more levels.");
            PlayerPrefs.SetInt("famePointsAlert", PlayerPrefs.GetInt("famePointsAlert") + 1);
        }
        scrollList = GetComponent<UIScrollView>();
        // A saved careerLevels.txt in persistentDataPath takes priority over the bundled
        // careerLevels resource; GameData.theSourceFile is cleared once the choice is made.
        GameData.theSourceFile = new FileInfo(Application.persistentDataPath + "/" + "careerLevels.txt");
        
        if (GameData.theSourceFile != null && GameData.theSourceFile.Exists)
        {
            xml = File.ReadAllText(Application.persistentDataPath + "/" + "careerLevels.txt");
        }
        else
        {
            TextAsset provideddata = (TextAsset)Resources.Load("careerLevels", typeof(TextAsset));
            xml = provideddata.text;
        }
        GameData.theSourceFile = null;
       

        // Only logs; parsing still goes ahead with a null string.
        if (xml == null)
        {
            
            Debug.Log("careerLevels.txt not found or not readable");
        }

        XMLParser parser = new XMLParser(); 
        XMLNode node = parser.Parse(xml); 

        // Selects every level element under the first careerLevels element.
        XMLNodeList Levels = node.GetNodeList("careerLevels>0>level");
        GameData.gameScore = 0;

        // 1 means no existing course entry matched the current level yet; it is reset to 1 after
        // each matched level.
        int firstLevel = 1;


        foreach (XMLNode objectNode in Levels)
        {

            string id = objectNode["@id"] as string;
            string course = objectNode["@course"] as string;
            int fame = int.Parse(objectNode["@fame"] as string);




            // Example: rows with courses A, A, B leave courses as A with levelsAll 2 and B with
            // levelsAll 1.
            foreach (courseClass theCourse in courses)
            {
                if (theCourse.name == course)
                {
                    theCourse.levelsAll = theCourse.levelsAll + 1;

                    // An existing course counts the level as open when its fame is within the
                    // player's fame, or when unlockedAll is 1 and the id is not a challenge.
                    if (fame <= GameData.fame || (GameData.unlockedAll == 1 && id.IndexOf("challenge") < 0))
                    {
                        theCourse.levelsOpen = theCourse.levelsOpen + 1;
                    }
                    firstLevel = 0;

                }
            }
            
            if (firstLevel == 1)
            {
                courseClass courseData;
                // The first level of a course creates its entry with levelsAll 1 and levelsOpen 1
                // or 0; this test has no challenge exclusion under unlockedAll.
                if (fame <= GameData.fame || GameData.unlockedAll == 1)
                {
                    courseData = new courseClass(course, 1, 1);
                }
                else
                {
                    courseData = new courseClass(course, 1, 0);
                }
                courses.Add(courseData);
            }
            else
            {
                firstLevel = 1;
            }

            // int.Parse and float.Parse throw on a missing or non-numeric fame or besttime
            // attribute, and float.Parse follows the current culture's decimal separator.
            level Level = new level(objectNode["@id"] as string, int.Parse(objectNode["@fame"] as string), course, objectNode["@status"] as string, objectNode["@timetrial"] as string, objectNode["@allcoins"] as string, objectNode["@alllandings"] as string, objectNode["@comboscore"] as string, objectNode["@highscore"] as string, float.Parse(objectNode["@besttime"] as string), objectNode["@levelname"] as string);
            levels.Add(Level);
            

            // Thousands separators are removed before summing: "12,500" becomes 12500 and is added
            // to GameData.gameScore.
            string stripedString = Level.highscore.Replace(",", string.Empty);

            GameData.gameScore = GameData.gameScore + int.Parse(stripedString);


        }

        // Called only after every level's score has been added into the total.
        profile.setScore();
        if (Social.localUser.authenticated)
        {
            // Reports to the "gamescores" leaderboard only for an authenticated user; the callback
            // just logs the outcome.
            Social.ReportScore(GameData.gameScore, "gamescores", (bool success) => Debug.Log(success ? "Reported score successfully" : "Failed to report score"));
        }

        // The node list and raw text are released; from here on only the levels and courses lists
        // carry the data.
        Levels = null;
        xml = string.Empty;
        CurrentFame = GameData.fame;

       
       
        StartCoroutine(showCourseLevels());



    }
    void punchShow(GameObject btn) {
        btn.SetActive(true);

    }

    /// <summary>
    /// Builds the grid from the parsed levels. Each level falls into one of four cases: locked
    /// normal, locked challenge, unlocked challenge or open. Only open buttons get badges, scores
    /// and times.
    /// </summary>
    IEnumerator showCourseLevels()
    {
       
        levelNum = 0;
        foreach (level storedLevel in levels)
        {
            int fame = storedLevel.fame;
            string id = storedLevel.id;
            bool earlylevel = false;
            
            // Waits 0.05 s whenever levelNum is even. Since only locked normal and open levels
            // advance it, three open levels wait, skip, wait, while consecutive challenges each
            // wait because levelNum stays put.
            if (levelNum % 2 == 0)
            {
                yield return new WaitForSeconds(0.05f);
            }
           
            GameObject Level;
            
            // Locked normal level: its fame exceeds the player's, it is not a challenge and
            // unlockedAll is off.
            if (fame > GameData.fame && storedLevel.type == 0 && GameData.unlockedAll != 1 && earlylevel == false)
            {
                Level = NGUITools.AddChild(Grid, LockedLevel);
                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;
                grid.repositionNow = true;
                
                // The LockedLevel prefab is addressed by child order: child 2 shows the fame
                // needed, child 1 shows the level id.
                Level.transform.GetChild(2).GetComponent<UILabel>().text = "[ffff00]" + fame;
                levelNum++;
               

               

                Level.transform.GetChild(1).GetComponent<UILabel>().text = storedLevel.id;
                setImg(Level, id);
            }
            else if (fame > GameData.fame && storedLevel.type == 1)
            {//challenge locked
                Level = NGUITools.AddChild(Grid, Challenge);
                grid.Reposition();
                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;
                Level.transform.GetChild(1).GetComponent<UILabel>().text = "[ffff00]" + fame;
                Level.transform.GetChild(0).GetComponent<UILabel>().text = "[ffffff]Locked";
                setImg(Level, id);
            }
            else if (storedLevel.type == 1 && (fame <= GameData.fame || earlylevel == true))
            {
                string status = storedLevel.status;

                Level = NGUITools.AddChild(Grid, Challenge);
                grid.Reposition();
                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;
                if (status == "pending")
                {
                    Level.transform.GetChild(1).GetComponent<UILabel>().text = "[ffff00]go";
                    Level.transform.GetChild(0).GetComponent<UILabel>().text = "[ffffff]" + id;

                }
                else
                {
                    Level.transform.GetChild(1).GetComponent<UILabel>().text = "[ffff00]";
                    Level.transform.GetChild(0).GetComponent<UILabel>().text = "[ffffff]completed";
                }
                setImg(Level, id);
            }
            else
            {
                levelNum++;

                Level = NGUITools.AddChild(Grid, OpenLevel);
                grid.Reposition();
                 Level.name = id;
                UIEventListener.Get(Level).onClick += selected;

                setImg(Level, id);

                //check tim etrial
                string timetrial = storedLevel.timetrial;
                // Each objective flag sets its badge sprite to on or off, or hides the badge; see
                // checkObjective.
                checkObjective(timetrial, "TimeTrial", Level);

                string allcoins = storedLevel.allcoins;
                checkObjective(allcoins, "AllCoins", Level);

                string alllandings = storedLevel.alllandings;
                checkObjective(alllandings, "AllLandings", Level);

                
                string comboScore = storedLevel.comboscore;
                checkObjective(comboScore, "Score", Level);

                string highscore = storedLevel.highscore;
                // The label named Score receives the best-score heading and the high score exactly
                // as stored, commas included.
                setTxt("Score", "[FFE306]BEST SCORE[-] \n" + highscore, "[ffffff]", Level);
     

                // With no score yet the Challenge button is hidden; otherwise its click passes
                // this level's id, best time and score to facebookScript.login.
                if (highscore == "0")
                {
                    Level.transform.FindChild("Challenge").gameObject.SetActive(false);
                }
                // id and highscore are declared inside the loop body, so each lambda captures its
                // own level's values.
                UIEventListener.Get(Level.transform.FindChild("Challenge").gameObject).onClick += (GameObject g) => facebookScript.login(id, storedLevel.besttime, highscore);
        
                string levelname = storedLevel.name;
                setTxt("levelName", "\"" + levelname + "\"", string.Empty, Level);

                string timetext = string.Empty;
                float roundedRestSeconds = storedLevel.besttime;
                // A best time of exactly 180 is shown as 0:00:00.
                if (roundedRestSeconds != 180)
                {
                    // Other times become minutes:seconds:hundredths, truncated. Example: 83.5
                    // gives 83 % 60 = 23 seconds, 83 / 60 = 1 minute, 8350 % 100 = 50, so
                    // "1:23:50".
                    int displaySeconds = (int)roundedRestSeconds % 60;
                    int displayMinutes = (int)roundedRestSeconds / 60;


                    int fractions = (int)((roundedRestSeconds * 100) % 100);

                    timetext = string.Format("{0:0}:{1:00}:{2:00}", displayMinutes, displaySeconds, fractions);
                }
                else
                {
                    timetext = "0:00:00";
                }
                
                setTxt("Time", "[FFE306]BEST TIME[-] \n" + timetext, "[ffffff]", Level);
            }

        }
        // A final reposition lays out every button after the last addition.
        grid.Reposition();

    }

    /// <summary>
    /// Builds the grid straight from the xml field instead of the levels list, waiting 0.01 s per
    /// level. It numbers normal levels as "LEVEL 01", recomputes GameData.gameScore and reports it.
    /// Unlike showCourseLevels it ignores unlockedAll and has no 180-second case.
    /// </summary>
    IEnumerator initLevels()
    {
        print("// Initializing levels");
        
        if (inited == 1)
        {
            yield break;
        }
        inited = 1;
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(xml);
        print(xml);
        GameData.gameScore = 0;

        XMLNodeList Levels = node.GetNodeList("careerLevels>0>level");
        
        foreach (XMLNode objectNode in Levels)
        {
            if (breakLevelLoading == 1)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.01f);
            string id = objectNode["@id"] as string;
            string fame = objectNode["@fame"] as string;
            string course = objectNode["@course"] as string;

            GameObject Level;
            
            // The fame attribute is parsed afresh in each condition, and challenge status comes
            // from the id text.
            if (int.Parse(fame) > GameData.fame && id.IndexOf("challenge") < 0)
            {
               
                Level = NGUITools.AddChild(Grid, LockedLevel);
                grid.Reposition();

                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;
                Level.transform.GetChild(2).GetComponent<UILabel>().text = "[ffff00]" + fame;
                levelNum++;
                // Example: levelNum 7 shows "LEVEL 07", while 12 shows "LEVEL 12".
                if (levelNum < 10)
                {
                    Level.transform.GetChild(1).GetComponent<UILabel>().text = "LEVEL 0" + levelNum;
                }
                else
                {
                    Level.transform.GetChild(1).GetComponent<SpriteText>().text = "LEVEL " + levelNum;
                }
                
            }
            else if (int.Parse(fame) > GameData.fame && id.IndexOf("challenge") >= 0)
            {//challenge locked

                Level = NGUITools.AddChild(Grid, Challenge);
                grid.Reposition();
                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;
                Level.transform.GetChild(1).GetComponent<UILabel>().text = "[ffff00]" + fame;
                Level.transform.GetChild(0).GetComponent<UILabel>().text = "[ffffff]Locked";
                setImg(Level, id);
            }
            else if (int.Parse(fame) <= GameData.fame && id.IndexOf("challenge") >= 0)
            {
                string status = objectNode["@status"] as string;

                Level = NGUITools.AddChild(Grid, Challenge);
                grid.Reposition();
                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;
                if (status == "pending")
                {
                    Level.transform.GetChild(1).GetComponent<UILabel>().text = "[ffff00]go";
                    Level.transform.GetChild(0).GetComponent<UILabel>().text = "[ffffff]" + id;
                    
                    Level.name = id;
                    
                }
                else
                {


                    Level.transform.GetChild(1).GetComponent<UILabel>().text = "[ffff00]";
                    Level.transform.GetChild(0).GetComponent<UILabel>().text = "[ffffff]completed";
                }
                setImg(Level, id);
            }
            else
            {
                levelNum++;

                Level = NGUITools.AddChild(Grid, OpenLevel);
                grid.Reposition();
                Level.name = id;
                UIEventListener.Get(Level).onClick += selected;

                setImg(Level, id);

                //check tim etrial
                string timetrial = objectNode["@timetrial"] as string;
                checkObjective(timetrial, "TimeTrial", Level);

                string allcoins = objectNode["@allcoins"] as string;
                checkObjective(allcoins, "AllCoins", Level);

                string alllandings = objectNode["@alllandings"] as string;
                checkObjective(alllandings, "AllLandings", Level);

                
                string comboScore = objectNode["@comboscore"] as string;
                checkObjective(comboScore, "Score", Level);

                string highscore = objectNode["@highscore"] as string;
                setTxt("Score", highscore, "[#fabe29]", Level);
                print(highscore);

                if (highscore == "0")
                {
                    Level.transform.FindChild("challenge").gameObject.SetActive(false);
                }
             
                
                // Same comma stripping as in Start: "3,200" adds 3200 to the total.
                string stripedString = highscore.Replace(",", string.Empty);

                GameData.gameScore = GameData.gameScore + int.Parse(stripedString);
                float roundedRestSeconds = float.Parse(objectNode["@besttime"] as string);
                int displaySeconds = (int)roundedRestSeconds % 60;
                int displayMinutes = (int)roundedRestSeconds / 60;


                int fractions = (int)((roundedRestSeconds * 100) % 100);

                string timetext = string.Format("{0:0}:{1:00}:{2:00}", displayMinutes, displaySeconds, fractions);

                setTxt("Time", timetext, "[#fabe29]", Level);

                string levelname = objectNode["@levelname"] as string;
                setTxt("levelName", levelname, string.Empty, Level);

                Level.name = id;

            }

        }

        if (Social.localUser.authenticated)
        {
            Social.ReportScore(GameData.gameScore, "gamescores", (bool success) =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }
    }

    void setImgBW(GameObject newItem, string id){

    }

    /// <summary>
    /// Loads the texture named after the level id from Resources/lvlimages into the first UITexture
    /// found; Resources.Load returns null when no such texture exists, leaving that texture empty.
    /// </summary>
    void setImg(GameObject newItem, string id)
    {
        UITexture img = newItem.GetComponentInChildren<UITexture>();
        if (img != null)
        {
            img.mainTexture = Resources.Load("lvlimages/" + id, typeof(Texture2D)) as Texture2D;
        }
    }

    /// <summary>
    /// Writes color plus text into every child label whose name equals who. color is an NGUI markup
    /// prefix such as "[ffffff]", or empty. GetComponentsInChildren without arguments skips
    /// inactive labels.
    /// </summary>
    void setTxt(string who, string whattxt, string color, GameObject newItem)
    {
        
        UILabel[] labels = newItem.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            
            if (label.name == who)
            {
                label.text = color + whattxt;
            }

        }
    }

    /// <summary>
    /// The badge is the child named after the objective. Status "1" gives the On sprite, "0" the
    /// Off sprite, and anything else, including null from a missing attribute, hides the badge. An
    /// unrecognized objective changes nothing.
    /// </summary>
    void checkObjective(string status, string objective, GameObject newItem) {

      

        switch (objective)
        {
            case "AllCoins":
                if (status == "1")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeCoinsOn";
                }
                else if (status == "0")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeCoinsOff";
                }
                else
                {
                    newItem.transform.FindChild(objective).gameObject.SetActive(false);

                }

                break;
            case "AllLandings":
                if (status == "1")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeLandOn";
                }
                else if (status == "0")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeLandOff";
                }
                else
                {
                    newItem.transform.FindChild(objective).gameObject.SetActive(false);

                }
                break;
            case "Score":

                if (status == "1")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeScoreOn";
                }
                else if (status == "0")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeScoreOff";
                }
                else
                {
                    newItem.transform.FindChild(objective).gameObject.SetActive(false);

                }
                break;
            case "TimeTrial":
                if (status == "1")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeTimeOn";
                }
                else if (status == "0")
                {
                    newItem.transform.FindChild(objective).GetComponent<UISprite>().spriteName = "badgeTimeOff";
                }
                else
                {
                    newItem.transform.FindChild(objective).gameObject.SetActive(false);

                }
                break;
        }

    }

    /// <summary>
    /// Plays the click only when sound effects are on, then loads the Menu scene.
    /// </summary>
    public void goMenu()
    {
        if (GameData.soundFXState == 1)
        {
            clickSound.Play();
        }

        Application.LoadLevel("Menu");

    }


    void alertButtonClicked(string text)
    {
        if (text == "Yes")
        {

        }
    }

    /// <summary>
    /// Bound to the "Unlock" button of the fame alert; like clickedNo, it only dismisses the alert.
    /// </summary>
    void clickedYes(GameObject go)
    {
        notifications.Dismiss();
    }

    void clickedNo(GameObject go)
    {
        notifications.Dismiss();
    }

    /// <summary>
    /// Decides between showing a fame alert and starting the level load for a clicked button.
    /// </summary>
    void selected(GameObject go)
    {
        
        int fame = 0;
        // The fame is looked up only on buttons with fewer than five children. TryParse leaves
        // fame at 0 when the text is not a number, and fame 0 leads to loading.
        if (go.transform.childCount < 5)
        {
            int.TryParse(go.transform.FindChild("Fame").GetComponent<UILabel>().GetWordAtCharacterIndex(7), out fame);
        }


        if (fame > 0)
        {
            // The shortfall is the level's fame minus the player's: needing 12 with 9 asks for 3
            // more objectives.
            notifications.showAlertWithButtons(
                "Fame Points Needed",
                "Complete "+(fame - GameData.fame)+ " more objectives to unlock this level.",
                new string[] { "Unlock", "OK"},
                new UIEventListener.VoidDelegate(clickedYes),
                new UIEventListener.VoidDelegate(clickedNo)
                );
        }
        else { 
            // Stored before the tween starts because load reads it when the tween completes.
            ClickedObj= go;
            if (GameData.soundFXState == 1)
            {
                clickSound.Play();
            }

            // Slides the loading panel to local x 0 over 1 second with easeInBack, then iTween
            // calls load on this GameObject.
            iTween.MoveTo(loading, iTween.Hash("x", 0f, "time", 1f, "delay", 0f, "easetype", "easeInBack", "islocal", true, "oncomplete", "load", "oncompletetarget", this.gameObject));
        }

    }
    /// <summary>
    /// Runs as the tween's oncomplete. It passes the clicked button's name, which is the level id,
    /// and the career type through GameData to the loader scene.
    /// </summary>
    public void load() {

        GameData.levelToLoad = ClickedObj.name;
        GameData.Type = GameData.levelType.career;
        Camera.mainCamera.DoClear();
        Application.LoadLevel("loader");
    }


        /// <summary>
        /// Brings in the EZUIPanel found on the parent transform.
        /// </summary>
        void bringIn()
        {


            (transform.parent.GetComponent<EZUIPanel>()).BringIn();



        }

        /// <summary>
        /// Dismisses the same parent EZUIPanel that bringIn shows.
        /// </summary>
        void levelSelectReturn()
        {


            (transform.parent.GetComponent<EZUIPanel>()).Dismiss();
        }
}
