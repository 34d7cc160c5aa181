/*
 * Builds the career level-select scroll list from an XML level list, using careerLevels.txt in the
 * persistent data folder when it exists and the bundled "careerLevels" resource otherwise. Start
 * reads that text and starts the initLevels coroutine, which adds one list item per level node.
 * For each level it picks a locked, challenge or playable template by comparing the level's fame
 * requirement with GameData.fame. Playable levels show objective states, best score and best time,
 * and their scores are summed into GameData.gameScore, which is reported to the leaderboard when
 * the loop finishes and the local user is authenticated. Selecting an item stops the loop, shows
 * the loading panel and, once its transition ends, loads the "loader" scene with the clicked
 * item's id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class careerLevels : MonoBehaviour
{

  private UIScrollList scrollList;
  public GameObject itemObj;
  public GameObject lockedObj;
  public GameObject presentObj;
  public EZUIPanel loading;
  /// <summary>
  /// Numbers the locked and playable levels in list order; challenge entries do not advance it.
  /// </summary>
  private int levelNum = 0;
 /// <summary>
 /// Set to scrollList.Count right after each playable item is added, so it ends as the 1-based
 /// position of the last playable level.
 /// </summary>
 public int lastLevelOpened = 0;
 /// <summary>
 /// Set to 1 on the first run of initLevels so that a later run returns at once instead of adding
 /// every item again.
 /// </summary>
 private int inited = 0; 
 /// <summary>
 /// selected() sets this to 1; the coroutine checks it before each level node and stops adding
 /// items.
 /// </summary>
 public int breakLevelLoading = 0;
  public EZUIPanel profile;
  
  private string xml;

private void Start () {

Debug.Log("does this ever run?");
 GameData.theSourceFile = null;

 // A saved copy in the persistent data folder takes precedence over the bundled resource.
 GameData.theSourceFile = new System.IO.FileInfo (Application.persistentDataPath + "/careerLevels.txt");
    if (GameData.theSourceFile != null && GameData.theSourceFile.Exists) 
	{			
	xml = System.IO.File.ReadAllText(Application.persistentDataPath + "/careerLevels.txt");
    	} else {
    
  TextAsset textAsset = (TextAsset)Resources.Load("careerLevels", typeof(TextAsset));
  xml = textAsset.text;

    }

  if (xml == null) {
    Debug.Log ("careerLevels.txt not found or not readable");
 }

  GameData.theSourceFile = null;
 // The list is filled by a coroutine rather than inline, so item creation can be spread over
 // several frames.
 StartCoroutine(initLevels());
}

 private void OnEnable () {
}
private IEnumerator initLevels() {
print("// Initializing levels");
if (inited == 1) yield break;
inited = 1;
scrollList = GetComponent<UIScrollList>();
 XMLParser parser = new XMLParser ();
 XMLNode node = parser.Parse(xml);
GameData.gameScore = 0;
int scoreSet = 0;
 // Takes the "level" children of the first "careerLevels" element.
 XMLNodeList Levels = node.GetNodeList ("careerLevels>0>level");
  

 foreach (XMLNode objectNode in Levels) {
	if (breakLevelLoading == 1) yield break;

   // The short wait between items spreads list creation over several frames instead of one long
   // stall.
   yield return new WaitForSeconds(0.01f);

    string id = objectNode["@id"] as string; 
    string fame = objectNode["@fame"] as string; 
    string course = objectNode["@course"] as string;
  
  	print("UnlockedAll:" + GameData.unlockedAll);

UIListItemContainer newItem;

// Locked case: the requirement is above the player's fame, the id does not contain "challenge",
// and unlock-all is off. For example, fame="500" with GameData.fame 300 gives a locked item.
if (int.Parse(fame) > GameData.fame && id.IndexOf("challenge") < 0 && GameData.unlockedAll != 1) {
newItem = (UIListItemContainer)scrollList.CreateItem(lockedObj);

	newItem.transform.GetChild(3).GetComponent<SpriteText>().Text = "[#ffff00]" + fame;
	levelNum += 1;
	// Pads the number to two digits, so 7 gives "LEVEL 07" and 12 gives "LEVEL 12".
	if (levelNum < 10) {
	newItem.transform.GetChild(4).GetComponent<SpriteText>().Text = "LEVEL 0" + levelNum;
	} else { 
newItem.transform.GetChild(4).GetComponent<SpriteText>().Text = "LEVEL " + levelNum;
}

        // Shows child 0 or child 2 and hides child 1 to pick the course art; "stadium" and any
        // other value keep the template unchanged.
        switch (course)
    {
	 case "beach":
    newItem.transform.GetChild(0).transform.localScale = new Vector3(1, 1, 1);
   newItem.transform.GetChild(1).transform.localScale = new Vector3(0, 0, 0);
    break;
        case "docks":
   newItem.transform.GetChild(2).transform.localScale = new Vector3(1, 1, 1);
  newItem.transform.GetChild(1).transform.localScale = new Vector3(0, 0, 0);
    break;
        case "stadium":
        break;
      }
      // setScore runs only once, at the first locked level met.
      if (scoreSet == 0) {
      profile.GetComponent<profile>().setScore();
      scoreSet = 1;
      }
}
//NOT HAVE PROFILE LEVEL - JUST NEXT LEVELS (LOCKED, and PRESENT)
else if (int.Parse(fame) > GameData.fame && id.IndexOf("challenge") >= 0) {
newItem = (UIListItemContainer)scrollList.CreateItem(presentObj);
	newItem.transform.GetChild(2).GetComponent<SpriteText>().Text = "[#ffff00]" + fame;
	newItem.transform.GetChild(3).GetComponent<SpriteText>().Text = "[#ffffff]Locked";
  setImg(newItem, id);
} 

else if (int.Parse(fame) <= GameData.fame && id.IndexOf("challenge") >= 0) {
    string status = objectNode["@status"] as string; 

	newItem = (UIListItemContainer)scrollList.CreateItem(presentObj);
  // Only a pending challenge gets its id as Data; any other status is shown as completed.
  if (status == "pending") {
	newItem.transform.GetChild(2).GetComponent<SpriteText>().Text = "[#ffff00]go";
	newItem.transform.GetChild(3).GetComponent<SpriteText>().Text = "[#ffffff]" + id;
	newItem.Data = id;
} else {
	newItem.transform.GetChild(2).GetComponent<SpriteText>().Text = "[#ffff00]";
	newItem.transform.GetChild(3).GetComponent<SpriteText>().Text = "[#ffffff]completed";
}
  setImg(newItem, id);
}

//PROFILE LEVELS
else {
levelNum += 1;
 newItem = (UIListItemContainer)scrollList.CreateItem(itemObj);
  setImg(newItem, id);

//CHECK status
    string timetrial = objectNode["@timetrial"] as string; 
  checkObjective(timetrial, "timetrial", newItem);   

    string allcoins = objectNode["@allcoins"] as string;  
checkObjective(allcoins, "allcoins", newItem);   

    string alllandings = objectNode["@alllandings"] as string; 
checkObjective(alllandings, "alllandings", newItem);  

    string comboScore = objectNode["@comboscore"] as string;  
checkObjective(comboScore, "comboscore", newItem);  
  
      string highscore = objectNode["@highscore"] as string;  
	  setTxt("Score", highscore, "[#fabe29]", newItem);
	  // Removes the thousands separators before parsing, so "12,500" adds 12500 to the total.
	  string stripedString = highscore.Replace(",", String.Empty);
	  GameData.gameScore += int.Parse(stripedString);
	  
	  // besttime is in seconds. For example, 83.456 gives 1 minute, 23 seconds and 45 hundredths,
	  // shown as "1:23:45".
	  float roundedRestSeconds = float.Parse(objectNode["@besttime"] as string);
int displaySeconds = (int)roundedRestSeconds % 60;
int displayMinutes = (int)roundedRestSeconds / 60;
 int fractions = (int)((roundedRestSeconds * 100) % 100);

string timetext = String.Format ("{0:0}:{1:00}:{2:00}", displayMinutes, displaySeconds, fractions);
	  
	  setTxt("Time", timetext, "[#fabe29]", newItem);
	  
	  
  newItem.Data = id;
    lastLevelOpened = scrollList.Count;
}
   // Tilts each item by a random angle between -4 and 4 degrees.
   newItem.transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-4f, 4f));
  }


 if (Social.localUser.authenticated) {	
	Social.ReportScore (GameData.gameScore, "gamescores", success => {
	Debug.Log(success ? "Reported score successfully" : "Failed to report score");
	
	});
}
}

/// <summary>
/// Loads the texture named after the level id from lvlimages and maps all of it with a full 0–1 UV
/// rect.
/// </summary>
private void setImg(UIListItemContainer newItem, string id) {
//make image
        Rect uvRect = Rect.MinMaxRect(0.0f, 0.0f, 1.0f, 1.0f);
   SimpleSprite spriteObject = newItem.transform.FindChild("img").GetComponent<SimpleSprite>();
        if (spriteObject != null) {
            spriteObject.SetTexture(Resources.Load("lvlimages/" + id, typeof(Texture2D)) as Texture2D);
            spriteObject.SetUVs(uvRect);
        }
}

private void setTxt(string who, string whattxt, string color, UIListItemContainer newItem) {
        SpriteText txtObject = newItem.transform.FindChild(who).GetComponent<SpriteText>();
        if (txtObject != null) {
            txtObject.Text = color + whattxt;
        }
}
/// <summary>
/// "1" sets the radio button to state 0, "0" sets it to state 1, and any other value, including a
/// missing attribute, hides it by scaling it to zero. The button is then disabled so it only
/// displays the state.
/// </summary>
private void checkObjective(string status, string objective, UIListItemContainer newItem) {
      if (status == "1") {
        newItem.transform.FindChild(objective).GetComponent<UIRadioBtn>().SetState(0);
      } else if (status == "0") {
	      newItem.transform.FindChild(objective).GetComponent<UIRadioBtn>().SetState(1);
      } else {
     	newItem.transform.FindChild(objective).localScale = new Vector3(0, 0, 0);
      }
      	newItem.transform.FindChild(objective).GetComponent<UIRadioBtn>().controlIsEnabled = false;
}

/// <summary>
/// Stops the item-building coroutine first, then defers the scene load until the loading panel's
/// transition finishes.
/// </summary>
public void selected()
{
	breakLevelLoading = 1;
	loading.BringIn();
	loading.AddTempTransitionDelegate(load);
}

/// <summary>
/// Reads the level id from the Data of the clicked item's container and starts the loader scene as
/// a career level.
/// </summary>
private void load(UIPanelBase panel, EZTransition tranz)
{
	print(scrollList.LastClickedControl.Container.Data);
	
	GameData.levelToLoad = scrollList.LastClickedControl.Container.Data as string;
	GameData.Type = GameData.levelType.career;
	Application.LoadLevel("loader");
}
//--------------------------
//	SCROLL EVENTS
//--------------------------
private void scrollListDel(IUIObject prms)
{
}

/// <summary>
/// Shows the parent panel and activates its GameObject.
/// </summary>
private void bringIn()
{
print("bringin");
 	transform.parent.GetComponent<EZUIPanel>().BringIn();
	transform.parent.gameObject.SetActive(true);


}


/// <summary>
/// Hides the parent panel through its Dismiss transition.
/// </summary>
private void levelSelectReturn()
{
print("hideOut");

	 transform.parent.GetComponent<EZUIPanel>().Dismiss();
}


}
