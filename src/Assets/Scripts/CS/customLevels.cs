/*
 * Lists the user's own custom levels from XML returned by editorMainScript.loadCareerLevelsXML.
 * When editorMainScript.localLoad is set it reads careerLevels nodes, otherwise customLevels
 * nodes. Only nodes whose owner is "user" get an item, with the level id as item data and the uid
 * on its share button. Afterwards the editor script receives the count and the XML. Selecting an
 * item, or releasing a pointer on one, loads the "loader" scene as a custom level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class customLevels : MonoBehaviour
{

  private UIScrollList scrollList;
  public editorOptions editorMainScript;
  public GameObject userItem;
  public GameObject downloadItem;
  public EZUIPanel loading;
  private int levelNum = 0;
 public int lastLevelOpened = 0;
 

private void Start () {
LoadLevelsList();

} 

 private void LoadLevelsList () {
 
 	StartCoroutine(initLevels(editorMainScript.loadCareerLevelsXML()));
}

private void OnEnable () {
}

private IEnumerator initLevels(string xml) {

scrollList = GetComponent<UIScrollList>();
 XMLParser parser = new XMLParser ();
 XMLNode node = parser.Parse(xml);
GameData.gameScore = 0;
 XMLNodeList Levels;
if (editorMainScript.localLoad) {
 Levels = node.GetNodeList ("careerLevels>0>level");
} else {
 Levels = node.GetNodeList ("customLevels>0>level");
}
  
if (Levels != null) {
// Holds the total node count while items are being added; it is replaced with the number of
// user-owned levels after the loop.
editorMainScript.customLevelsCount = Levels.length;
 foreach (XMLNode levelNode in Levels) {


   yield return new WaitForSeconds(0.002f);

    string id = levelNode["@id"] as string; 
    string uid = levelNode["@uid"] as string; 
    string owner = levelNode["@owner"] as string; 

// Nodes owned by anyone other than "user" are skipped without an item.
if (owner == "user") {
levelNum += 1;
 UIListItemContainer newItem = (UIListItemContainer)scrollList.CreateItem(userItem);
  setImg(newItem, id);
  newItem.data = id;
// The share button carries the uid, while the item itself carries the id.
UIActionBtn share = (UIActionBtn)newItem.GetElement("share");
    share.data = uid;

} //IF >userlevels
}
}
editorMainScript.customLevelsCount = levelNum;
editorMainScript.listXML = xml;

}

private void setImg(UIListItemContainer newItem, string id) {
//make image
        Rect uvRect = Rect.MinMaxRect(0.0f, 0.0f, 1.0f, 1.0f);
   // The image sits under the item's first child rather than directly under the item.
   SimpleSprite spriteObject = newItem.transform.GetChild(0).FindChild("img").GetComponent<SimpleSprite>();
            spriteObject.SetTexture(Resources.Load("lvlimages/" + id, typeof(Texture2D)) as Texture2D);
            spriteObject.SetUVs(uvRect);
}

private void setTxt(string who, string whattxt, string color, UIListItemContainer newItem) {
        SpriteText txtObject = newItem.transform.FindChild(who).GetComponent<SpriteText>();
            txtObject.Text = color + whattxt;
}
//--------------------------
//	LEVEL SELECT FROM AVAILABLE LEVELS
//--------------------------
public void selected()
{
	loading.BringIn();
	loading.AddTempTransitionDelegate(load);
}

private void load(UIPanelBase panel, EZTransition tranz)
{
	print(scrollList.LastClickedControl.Container.Data);
	
	GameData.levelToLoad = scrollList.LastClickedControl.Container.Data as string;
	GameData.Type = GameData.levelType.custom;
	
	Application.LoadLevel("loader");
}


private void scrollListDel(IUIObject prms)
{
}


/// <summary>
/// On pointer release, takes the id from the container that is the parent of the touched control
/// and loads straight away, without the loading panel.
/// </summary>
private void listInput(ref POINTER_INFO ptr)
{
	if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE) {
	GameData.levelToLoad = ptr.targetObj.transform.parent.GetComponent<UIListItemContainer>().data as string;
	GameData.Type = GameData.levelType.custom;
			
	Application.LoadLevel("loader");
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


}
