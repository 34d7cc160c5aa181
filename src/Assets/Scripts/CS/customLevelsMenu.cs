/*
 * Shows the player's custom levels from Loaders.loadCustomLevelsXML and fetches new ones by the id
 * typed into txtField. downloadLevel posts that id, and gettingLevel saves the reply as <ID>.txt
 * in the persistent data folder. It shows the tutorial text the first time, then saveLevelInList
 * adds the level to customLevels.txt and to the top of the list. A reply containing "ERROR" is
 * shown in the tutorial panel instead. Releasing a pointer on an item, or selecting one, loads the
 * "levelHUB" scene with that item's id as a custom level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 

public class customLevelsMenu : MonoBehaviour
{
  private UIScrollList scrollList;
  public GameObject itemObj;
  public EZUIPanel loading;
 
  private int levelNum = 0;
  public int lastLevelOpened = 0;
  public UITextField txtField;
  public UIBistateInteractivePanel tutPanel;
  public playNextTut tutScript;
 
private void Start () {
LoadLevelsList();
	txtField.SetCommitDelegate(MyCommitDelegate);

}

private void OnEnable () {
}

private void LoadLevelsList () {

 
  string xml = Loaders.loadCustomLevelsXML(false);

  StartCoroutine(initLevels(xml));
}

private IEnumerator initLevels(string xml) {

  scrollList = GetComponent<UIScrollList>(); 

 XMLParser parser = new XMLParser ();
  XMLNode node = parser.Parse(xml);
 
GameData.gameScore = 0;
 // Takes the "level" children of the first "customLevels" element; with none, the list stays
 // empty.
 XMLNodeList Levels = node.GetNodeList ("customLevels>0>level");
  
if (Levels != null) { 
 foreach (XMLNode levelNode in Levels) {

// The short wait between items spreads list creation over several frames.
yield return new WaitForSeconds(0.002f);

    string id = levelNode["@id"] as string; 
   
levelNum += 1;
 UIListItemContainer newItem = (UIListItemContainer)scrollList.CreateItem(itemObj);
  setImg(newItem, id);
  newItem.data = id; 
 
}
}
}

private void setImg(UIListItemContainer newItem, string id) {
//make image
        Rect uvRect = Rect.MinMaxRect(0.0f, 0.0f, 1.0f, 1.0f);
   SimpleSprite spriteObject = newItem.transform.GetChild(0).FindChild("img").GetComponent<SimpleSprite>();
            spriteObject.SetTexture(Resources.Load("lvlimages/" + id, typeof(Texture2D)) as Texture2D);
            spriteObject.SetUVs(uvRect);
}

private void setTxt(string who, string whattxt, string color, UIListItemContainer newItem) {
        SpriteText txtObject = newItem.transform.FindChild(who).GetComponent<SpriteText>();
            txtObject.Text = color + whattxt;
}


private void scrollListDel(IUIObject prms)
{
}


private void listInput(ref POINTER_INFO ptr)
{

	// Loads on release only, reading the id from the parent container of the touched control.
	if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) {
	GameData.levelToLoad = ptr.targetObj.transform.parent.GetComponent<UIListItemContainer>().data as string;
	GameData.Type = GameData.levelType.custom;
			
	Application.LoadLevel("levelHUB");
		
	}
}


private void bringIn()
{
print("bringin");
 	transform.parent.GetComponent<EZUIPanel>().BringIn();
	transform.parent.gameObject.SetActive(true);


}


private void levelSelectReturn()
{
print("hideOut");

	 transform.parent.GetComponent<EZUIPanel>().Dismiss();


}


private void MyCommitDelegate(IKeyFocusable field)
{
}

/// <summary>
/// Sends the text field's content as the "uniqueID" form field and passes the same text to
/// gettingLevel for naming the saved file.
/// </summary>
private void downloadLevel()
{
	print("download Level with id:" + txtField.Content);
	string url = "http://levels.example/games/maxfastwheel/getlevel.php";
	WWWForm form = new WWWForm();
	form.AddField( "uniqueID", txtField.Content );
    WWW www = new WWW(url, form);
    StartCoroutine(gettingLevel(www, txtField.Content));
}

private IEnumerator gettingLevel (WWW www, string levelid) {
    // Waits until the request completes before checking the error and the body.
    yield return www;
if (www.error == null)
{
            string levelText = www.text;
   				// A body containing "ERROR" anywhere is treated as a rejection and shown to the
   				// player.
   				if (levelText.IndexOf("ERROR") < 0) {
   				//save  www.text file 
            
            System.IO.StreamWriter fileWriter = null;
           // The id is upper-cased for both the file name and the list entry, so "ab12" is saved
           // as AB12.txt.
           levelid = levelid.ToUpper();
	            string fileName = Application.persistentDataPath + "/" + levelid + ".txt";
	            
	            // If the resolved file path falls outside the persistent data folder, for example
	            // through ".." segments in the id, the coroutine ends without writing.
	            if (!isInsideFolder(Application.persistentDataPath, fileName)) {
	            print("invalid level id:" + levelid);
	            yield break;
	            }
	            
	            fileWriter = System.IO.File.CreateText(fileName);
	            
	            
			// Removes every backslash from the reply before it is saved.
			levelText = levelText.Replace("\\", "");
	            fileWriter.WriteLine(levelText);
	            fileWriter.Close();
	            print("Level Saved");
	            
	            // Only runs while tutorial flag 18 is still 0.
	            if (GameData.tutorialFlags[18] == 0) {
	            SpriteText tutText = tutPanel.transform.GetChild(0).GetComponent<SpriteText>();
             
	               tutPanel.transform.GetComponent<playNextTut>().playNext(0);	          
	                string text = LanguageModule.returnText(111);
	                tutText.Text = text;
	
	                tutPanel.BringIn(); 
	            
	            tutScript.endTutorial();
	            }
	           
	           //add level in list
	           saveLevelInList(1, levelid);
   				} else {
	            SpriteText tutText = tutPanel.transform.GetChild(0).GetComponent<SpriteText>();
	            tutText.Text = www.text;
	            tutPanel.BringIn(); 
	            
	            tutScript.endTutorial();
   				}

}
}

/// <summary>
/// Normalises the base folder to end in exactly one separator, so "/data/app" does not match
/// "/data/app2/x". Then checks that the full target path starts with it using an ordinal
/// comparison.
/// </summary>
private static bool isInsideFolder(string baseFolder, string filePath)
{
	string basePath = System.IO.Path.GetFullPath(baseFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
	string fullPath = System.IO.Path.GetFullPath(filePath);
	return fullPath.StartsWith(basePath, StringComparison.Ordinal);
}

/// <summary>
/// Rebuilds the custom level list from Loaders.customLevelList, dropping empty lines. A new element
/// is inserted just before the line containing "&lt;/customLevels&gt;" unless an earlier line
/// already holds uid="&lt;levelName&gt;".
/// </summary>
private void saveLevelInList (int showMessage, string levelName)
{
	Loaders.loadCustomLevelsXML(false);
	string[] levels = Loaders.customLevelList;				
		var stringBuilder = new System.Text.StringBuilder();
		var newLineText = String.Empty;
	
		string findTxt = "uid=\"" + levelName + "\"";
		var alreadyInList = false;
		foreach (string line in levels) {
		if (line != null && line.Length > 0) {
		
		if (line.IndexOf(findTxt) > -1) {
		//already in list
		alreadyInList = true;
		}
		
		 if (line.IndexOf("</customLevels>") > -1 && alreadyInList == false) {
		 // A new entry reuses the id as its id, name and uid and starts with zero fame and scores
		 // on the beach course.
		 newLineText = "<level id=\"" + levelName + "\" levelname=\"" + levelName + "\" uid=\"" + levelName + "\" course=\"beach\" fame=\"0\" highscore=\"0\" bestcombo=\"0\" besttime=\"180\" timetrial=\"0\" alllandings=\"0\" allcoins=\"0\" comboscore=\"0\" timetobeat=\"60\" scoretobeat=\"50000\" dollarsall=\"0\" dollarsgot=\"0\" />";
		stringBuilder.AppendLine(newLineText);
		}
		   stringBuilder.AppendLine(line);
		}
		}
		
		System.IO.StreamWriter fileWriter = null;
		    string fileName = Application.persistentDataPath + "/customLevels.txt";
		try {
		  // The old file is deleted and rewritten; on an IOException the method prints and returns
		  // before any list item is added.
		  System.IO.File.Delete(fileName);
	      	fileWriter = System.IO.File.CreateText(fileName);
	      	fileWriter.WriteLine(stringBuilder);
			fileWriter.Close();
	        
	     
		} catch (System.IO.IOException err) {
		 	print("error writing to file:" + err);
		 	return;
		}
		
		stringBuilder = null;
		fileWriter = null;
		// Only a level not already in the file gets a new list item.
		if (alreadyInList == false) {
		addNewLevelToTheList(levelName);
		}
}

private void addNewLevelToTheList (string levelid) {
	
	// Inserts the new item at index 0, so the download appears at the top, and sets only its data.
	UIListItemContainer newItem = (UIListItemContainer)scrollList.CreateItem(itemObj, 0, true);
	
	newItem.data = levelid;
    
}

//====================

private void selected()
{
	// Defers the scene load until the loading panel's transition finishes.
	loading.BringIn();
	loading.AddTempTransitionDelegate(load);
}

private void load(UIPanelBase panel, EZTransition tranz)
{
	
	// Loads the clicked container's id as a custom level through the levelHUB scene.
	GameData.levelToLoad = scrollList.LastClickedControl.Container.Data as string;
	GameData.Type = GameData.levelType.custom;
	Application.LoadLevel("levelHUB");
}
}
