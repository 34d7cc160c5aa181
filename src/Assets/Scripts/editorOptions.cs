/*
 * Runs the level editor: it saves the LevelObject-tagged scene as an XML text file, keeps the
 * level index list in step, loads a level back, uploads a level and shows a friends list, and
 * switches between edit and test-drive cameras. localSave and localLoad choose between Resources
 * under the data path (career) and persistentDataPath (custom); a custom editor forces both to the
 * persistent path. loadCareerLevelsXML splits the list file into levelList lines and returns the
 * full text as listXML. loadLevelList parses that text so findLevelDataAndPopulate can set
 * levelIndex and uniqueID for levelName. saveList then rewrites the list, replacing the line at
 * levelIndex or appending a new entry when levelIndex is -1.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.IO;
using System.Collections.Generic;

public class editorOptions:MonoBehaviour{
		public enum type{careerEditor,customEditor};
		public type EditorType;
		
		/// <summary>
		/// editStages opens the level picker only when this is above zero.
		/// </summary>
		public int customLevelsCount=0;

		public string levelName=string.Empty;
		public string uniqueID = string.Empty;
	
		/// <summary>
		/// True writes into Assets/Resources; false writes into persistentDataPath.
		/// </summary>
		public bool localSave = true;
		public bool localLoad = true;
	
		public UITextField txtField;
	
		private XMLNode node;
		private
		int coinCounter;
		int landingsCounter;
		int dollarCounter;
	
		/// <summary>
		/// 0 means the options panel is hidden and 1 means it is shown.
		/// </summary>
		int optionsState=0;
		
		public UIBistateInteractivePanel optionsPanel;
		public UIActionBtn toggleBtn;
		
		/// <summary>
		/// Box bodies gathered while a level spawns; gravity is switched on for all of them once
		/// every object is placed.
		/// </summary>
		List<Rigidbody> kinematics = new List<Rigidbody>();
		
			public Camera editCamera;
		public Camera testDriveCamera;
		public Camera editorCamera;
		
		public UIScrollList levelsList;
		public EZUIPanel screen1;
		public EZUIPanel screen2;
		public string listXML;
		
		/// <summary>
		/// The list file split into lines. Slot 0 is always null and the read loop appends a final
		/// null; saveList skips both.
		/// </summary>
		string [] levelList;
		/// <summary>
		/// -1 marks a level not yet in the list, so saveList inserts it before the closing tag.
		/// </summary>
		int levelIndex = 0;
		public int maxIndex = 0;
		private
		XMLNode careerNode;
	
		
		private
		messenger Messenger;
	
		private int downloaded;
		public editorInput itemsInput;
		public EZUIPanel fblist;

		void Awake(){
			GameData.Mode=GameData.GameStatus.Editor;
			txtField.SetCommitDelegate(MyCommitDelegate);
			if (EditorType==type.customEditor){
				localSave = false;
				localLoad = false;	
			}
			// Requires a scene object named "Messenger" that carries a messenger component.
			Messenger  = GameObject.Find ("Messenger").transform.GetComponent<messenger>();

		}
		
		void Update(){
			
		}
		
		void toggleOptions(){
			float angle = 0.0f;	
			 if (optionsState==0){
					optionsPanel.BringIn();
					angle = 180.0f;
					optionsState = 1;
			 }else{
					optionsPanel.Dismiss();
					angle = 360.0f;
					optionsState = 0;
			 }
			// The button turns to 180 degrees when the panel opens and 360 when it closes.
			toggleBtn.transform.eulerAngles = new Vector3(0,0,angle);
		}
			
		void main(){
			Application.LoadLevel("editorHUB");
		}
		
		void exit(){
			Application.LoadLevel("menu");
		}
		
		/// <summary>
		/// Writes one object element per tagged object, taking rotation from its child named
		/// "object", then adds a finish line if none exists.
		/// </summary>
		void saveLevel(){
			StringBuilder sb = new StringBuilder();
				
			int CoinTotal = 0;
			int vCoinTotal = 0;
			// Because farthest starts at -280, an added finish line never lands before x -210.
			float farthest= -280;
			
			
			object [] objs ;		
			
			objs = GameObject.FindGameObjectsWithTag("LevelObject");
			sb.AppendLine("<level>");
			bool fin = false;

			foreach(object a in objs){	
				GameObject go = (GameObject)a;
				if (go.name.IndexOf("Dollar")>=0){

					// Dollar elements carry a vis attribute from the child's active state;
					// instantiateSceneObjects needs it when parsing.
					sb.AppendLine("<object type=\"" + go.name +"\" vis=\"" + go.transform.FindChild("object").gameObject.activeSelf + "\" x=\"" + go.transform.position.x + "\" y=\"" + go.transform.position.y + "\" z=\"" + go.transform.position.z + "\" rx=\"" + go.transform.FindChild("object").transform.eulerAngles.x + "\" ry=\"" + go.transform.FindChild("object").transform.eulerAngles.y + "\" rz=\"" + go.transform.FindChild("object").transform.eulerAngles.z + "\"/>");
					CoinTotal ++;		
					if (go.transform.FindChild ("object").gameObject.activeSelf == false){
						vCoinTotal++;
					}
				}else{
				
					if(go.name == "FinishLine"){
						fin = true;
					}
					sb.AppendLine("<object type=\"" + go.name +"\" x=\"" + go.transform.position.x + "\" y=\"" + go.transform.position.y + "\" z=\"" + go.transform.position.z + "\" rx=\"" + go.transform.FindChild("object").transform.eulerAngles.x + "\" ry=\"" + go.transform.FindChild("object").transform.eulerAngles.y + "\" rz=\"" + go.transform.FindChild("object").transform.eulerAngles.z + "\"/>");
				}
					//get location of farthest away object
					if (go.transform.position.x>farthest){
						farthest = go.transform.position.x;							
					}
				
				
			}
			

		
			if (fin == false){
				// Example: if the farthest object is at x 500, the finish line goes at x 570,
				// turned 90 degrees about Y.
				sb.AppendLine("<object type=\"FinishLine\" x=\"" + (farthest + 70.0f) + "\" y=\"0\" z=\"0\" rx=\"0\" ry=\"90\" rz=\"0\"/>");
		
			}			
			sb.AppendLine("</level>");
			
			StreamWriter writer = null;
			string filename;
			
			if (!localSave){
				filename = levelFilePath(Application.persistentDataPath, levelName);
			}else{
				filename = levelFilePath(Application.dataPath + "/Resources/Levels", levelName);
			}
			
			// levelFilePath returns null when the name would resolve outside the level folder.
			if (filename == null){
				print("Invalid level name: " + levelName);
				Messenger.message(1,"Invalid level name.");
				return;
			}
		
			// CreateText overwrites any file already there, so saving again replaces the level.
			writer = File.CreateText(filename);
			writer.WriteLine(sb);
			writer.Close();
		
			print("Level Saved");
			
			saveLevelInList();
			
		}
		
		
		/// <summary>
		/// Resolves folder/name.txt to a full path and returns it only if it still starts with the
		/// folder plus a separator. For example, "../x" resolves to the parent folder and gives
		/// null. The trailing separator also stops a sibling such as "LevelsX" from passing as
		/// "Levels".
		/// </summary>
		private static string levelFilePath(string folder, string name){
			string baseDir = Path.GetFullPath(folder);
			string full = Path.GetFullPath(Path.Combine(baseDir, name + ".txt"));
			string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
			if (!full.StartsWith(prefix, System.StringComparison.Ordinal)){
				return null;
			}
			return full;
		}
		
		void saveLevelInList(){

			
			if (!localSave){			
				saveList(1);	
			}else{
				saveList(1);	
			}
		}
		
		void saveCustomList(){
				
		}
		
		void saveList(){
			saveList(0);	
		}
		
		/// <summary>
		/// Counts only non-empty lines, so index 0 is the opening tag and index 1 is the first
		/// level line. This matches the 1-based levelIndex from findLevelDataAndPopulate.
		/// </summary>
		void saveList(int showMessage){
			StringBuilder sb = new StringBuilder();
			string playerLevel = string.Empty;
			int index = 0;
			//adding myself to the list
			foreach(string element in levelList){	
				if (element!=null && element.Length>0){
				
				if (index!=levelIndex){	
					// For a new level, the entry is written just before the closing tag, which
					// makes it the last level.
					if (element.IndexOf("</customLevels>")>-1 || element.IndexOf("</careerLevels>")>-1){
						
					
						if (levelIndex==-1){
							playerLevel =  "<level id=\"" + levelName + "\" levelname=\"" + levelName + "\" uid=\"" + uniqueID + "\" owner=\"user\" course=\"beach\" fame=\"0\" highscore=\"0\" bestcombo=\"0\" besttime=\"180\" timetrial=\"0\" alllandings=\"0\" allcoins=\"0\" comboscore=\"0\" timetobeat=\"60\" scoretobeat=\"50000\" dollarsall=\"0\" dollarsgot=\"0\" />";
							sb.AppendLine(playerLevel);
						}
						
					}
				
					
					sb.AppendLine(element);
				}else{
					// The line for the current level is replaced by a fresh entry with default
					// scores and the current uniqueID, so saved stats for that level reset.
					playerLevel =  "<level id=\"" + levelName + "\" levelname=\"" + levelName + "\" uid=\"" + uniqueID + "\" owner=\"user\" course=\"beach\" fame=\"0\" highscore=\"0\" bestcombo=\"0\" besttime=\"180\" timetrial=\"0\" alllandings=\"0\" allcoins=\"0\" comboscore=\"0\" timetobeat=\"60\" scoretobeat=\"50000\" dollarsall=\"0\" dollarsgot=\"0\" />";
					sb.AppendLine( playerLevel);		
				}
					index ++;	
				}		
			}
			
			StreamWriter writer = null;
			string filename;
			
			if (!localSave){			
				filename = Application.persistentDataPath + "/customLevels.txt";
			}else{
				filename = Application.dataPath + "/Resources/careerLevels.txt";
			}		
			
			 try {
			 		print ("First Delete");
			       // The old list is deleted before the new one is written.
			       File.Delete(filename);//optional
			 		print ("Then Write a new one");
			     	  writer = File.CreateText(filename);
			   	     	writer.WriteLine(sb);
			  	     	print("List Saved");
						writer.Close();
						optionsPanel.Dismiss();
					
					if (showMessage == 1){
			   	      Messenger.message(0,"Level Saved");
					}
				  print ("closing reader for saving career");	
					// The file is re-read right away, so levelList, listXML and levelIndex match
					// what was written. After this, a new level is found by name and stops being
					// -1.
					listXML = loadCareerLevelsXML(); loadLevelList();
		
			} catch (IOException ex) {
					print("error writing to file:" + ex);
					Messenger.message(1,"Level list not saved.");
					
			}
			sb=null;
			writer = null;
			
		}

		/// <summary>
		/// Levels are numbered from 1 in document order, and maxIndex is their count. If no id
		/// matches levelName, levelIndex and uniqueID keep their previous values.
		/// </summary>
		void findLevelDataAndPopulate(){
			int index = 0;
			XMLNodeList list ; 
			if (localLoad==false){
				list = careerNode.GetNodeList("customLevels>0>level");
			}else{
				list  = careerNode.GetNodeList("careerLevels>0>level");
			}
			
	
			
			
			
			if (list!=null){
			foreach (XMLNode levelNode in list){
				index ++;
				
				
				string id = levelNode["@id"] as string;
				
				if (id == levelName){
					levelIndex = index;
					uniqueID = levelNode["@uid"] as string;
				}

			}	
			}
			maxIndex = index;	
		}
	
		/// <summary>
		/// Does nothing if listXML has not been set yet.
		/// </summary>
		void loadLevelList(){
			XMLParser parser = new XMLParser();
			if (listXML!=null){				
				careerNode = parser.Parse(listXML);	
				findLevelDataAndPopulate();		
			}

		}
	
		/// <summary>
		/// Closes any open GameData readers, then loads the list text into two StringReaders over
		/// the same content. One is read line by line into levelList, and the other is read whole
		/// as the return value.
		/// </summary>
		public string loadCareerLevelsXML(){
				GameData.theSourceFile=null;
			
				if (GameData.reader!=null){GameData.reader.Close();}
				
				if (GameData.reader2!=null){GameData.reader2.Close();}
			
				print ("print(GameData.theSourceFile):"+ GameData.theSourceFile);			
				 string listXMLreturn=string.Empty;
				
				if (localLoad==false){
					GameData.theSourceFile = new FileInfo(Application.persistentDataPath + "/customLevels.txt");
					print ("2. Access");
					if (GameData.theSourceFile!=null && GameData.theSourceFile.Exists){
						GameData.reader = GameData.theSourceFile.OpenText();	
						string temp = GameData.reader.ReadToEnd();
						GameData.reader.Close();
						// The file is read completely and closed, and only in-memory readers stay
						// shared in GameData.
						GameData.reader = new StringReader(temp);
						GameData.reader2 = new StringReader(temp);
					}else{
						
						print ("There is no List for Custom Levels. Creating new file.");
						//List levels are saved in the Resource since it will NOT be completed in any way on the customer/ phone side.
						//A one time creation is required to populate it.
						listXMLreturn = "<customLevels>\n</customLevels>";
						GameData.reader = new StringReader(listXMLreturn);
						GameData.reader2 = new StringReader(listXMLreturn);
					}
				}else{
					TextAsset xmlFile = (TextAsset)Resources.Load("careerLevels",typeof(TextAsset));
					GameData.reader = new StringReader(xmlFile.text);
					GameData.reader2 = new StringReader(xmlFile.text);	
					print ("Career Loaded from Resources\n");
				}

			GameData.theSourceFile=null;
			
			levelList = new string[1];
			string current;
			
			// A do-while loop, so the null that marks end of input is also appended.
			do{

				current = GameData.reader.ReadLine();		
				AddElement(current);
				
			}while(current!=null);
			
			listXMLreturn=GameData.reader2.ReadToEnd();
		
			print ("2. Access Close()");			
			GameData.reader.Close();
			GameData.reader2.Close();		
			
		
			return listXMLreturn;
		}
		
		
		/// <summary>
		/// Each call copies the whole array into a new one that is one slot longer.
		/// </summary>
		void AddElement(string element){
		
			string[] sourceInvList = levelList;		
			levelList = new string[sourceInvList.Length+1];					
		
			for (int count = 0; count < sourceInvList.Length; count++){
				levelList[count] = sourceInvList[count];
			}
			levelList[levelList.Length-1] = element;
		}
	
	
		void loadLevel(){
			XMLParser parser = new XMLParser();
			string levelXML = loadLevelXML();
			if (levelXML!=null){	
				 node = parser.Parse(levelXML);
			      StartCoroutine(instantiateSceneObjects());
			}
		}
	
	/// <summary>
	/// Returns the level's XML text, or null if it cannot be found. Custom levels come from
	/// persistentDataPath through the same path check; career levels come from Resources/Levels as
	/// a TextAsset.
	/// </summary>
	string loadLevelXML(){

			FileInfo sourceFile = null;
			TextReader tReader = null;
			if (!localLoad){
			string levelPath = levelFilePath(Application.persistentDataPath, levelName);
			if (levelPath!=null){
				sourceFile = new FileInfo(levelPath);
			}
				if (sourceFile!=null && sourceFile.Exists){
					tReader = sourceFile.OpenText();
				}	
			}else{		
				TextAsset xmlFile = (TextAsset)Resources.Load("Levels/"+ levelName ,typeof(TextAsset));
				if (xmlFile!=null){
					tReader = new StringReader(xmlFile.text);	
				}
			}
			
			if (tReader==null){
				Debug.Log(levelName + ".txt not found or not readable");
				sourceFile = null;
				return null;
			}else{
				string content = tReader.ReadToEnd();
				sourceFile=null;
				tReader.Close();
				return content;
			}
			
			
		}
		
		/// <summary>
		/// Coroutine: spawns one object every 0.02 s under a new "Level Objects" parent, so 50
		/// objects take about one second.
		/// </summary>
		IEnumerator instantiateSceneObjects(){
			GameObject LevelObject = new GameObject();
			LevelObject.name = "Level Objects";
			
			XMLNodeList objects = node.GetNodeList("level>0>object");
			if (objects!=null) {
				foreach(XMLNode objectNode in objects) {
				yield return new WaitForSeconds(0.02f);
				
				string type 		= objectNode["@type"] as string;
				string x 			= objectNode["@x"] as string;
				string y 			= objectNode["@y"] as string;
				string z 			= objectNode["@z"] as string;
				string rx 			= objectNode["@rx"] as string;
				string ry 			= objectNode["@ry"] as string;
				string rz 			= objectNode["@rz"] as string;
				

				Vector3 pos = new Vector3(float.Parse(x),float.Parse(y),float.Parse(z));				
				Vector3 rot = new Vector3(float.Parse(rx),float.Parse(ry),float.Parse(rz));						
				
				GameObject go = (GameObject) Instantiate (Resources.Load("LevelObjects/" + type));
				// The name checks below depend on the "(Clone)" suffix having been removed.
				go.name = go.name.Substring(0,go.name.IndexOf("(Clone)"));
			    Destroy(go.GetComponent<MeshFilter>());
				
				if (go.name.IndexOf("Coin")>=0){
					coinCounter++;	
				}

				if (go.name == "Target"){
					landingsCounter++;	
				}
				
				if (go.name.IndexOf("boxes")>=0){
					Rigidbody[] rigids = go.GetComponentsInChildren<Rigidbody>();
					
					foreach ( Rigidbody rigid in rigids){
						kinematics.Add(rigid);        
					}
				}
				
				
				if (go.name.IndexOf("Dollar")>=0){
					// bool.Parse throws if a Dollar element lacks the vis attribute.
					go.transform.FindChild("object").gameObject.SetActive( bool.Parse((objectNode["@vis"] as string)));
					dollarCounter++;
				}
				
				MeshRenderer[] skinRender = go.GetComponentsInChildren<MeshRenderer>();
				if ( skinRender!= null ) {
				foreach ( MeshRenderer meshRen in skinRender ) {
					if (meshRen.sharedMaterial != null && meshRen.sharedMaterial.mainTexture!=null){
						int tw = meshRen.sharedMaterial.mainTexture.width;
						tw++;
					} 
				}
				}
				
				go.transform.position = pos;
				
				// The rotation goes on the child named "object" if there is one, otherwise on the
				// first child.
				Transform objectChild = go.transform.FindChild("object");
				if (objectChild){
					objectChild.eulerAngles = rot;
				}else{
					go.transform.GetChild(0).transform.eulerAngles = rot;
				}
				
				go.transform.parent = LevelObject.transform;
				}
				// Gravity is enabled only after the last object is placed; the list is then
				// emptied for the next load.
				foreach ( Rigidbody rigid in kinematics ){
				    rigid.useGravity =true;        
				}
				kinematics.Clear();
				kinematics.TrimExcess();
		
			}
		}
	
		void selected(){
			// The clicked control's name picks the action, and a control under "info" opens that
			// level for editing.
			if (levelsList.LastClickedControl.name == "share"){
				shareLevel();
			}else if (levelsList.LastClickedControl.name == "send"){
				shareLevelWithFriends((UIActionBtn)levelsList.LastClickedControl);
			}else if (levelsList.LastClickedControl.transform.parent.gameObject.name=="info"){
				levelsList.ScrollListTo(1);
				screen2.Dismiss();
				// The item container's Data holds the level name. The level loads when screen2
				// finishes dismissing, after loadLevelList has already set levelIndex and
				// uniqueID.
				levelName = levelsList.LastClickedControl.Container.Data as string;			
				print ("Is Downlaoded or Not:" + downloaded);
				txtField.Text = levelName;
				screen2.AddTempTransitionDelegate(loadLevelWhenComplete);
				loadLevelList();
			}
		}
	

	
	void levelPostToWall(){
		
	}
	
	void facebookReceivedCustomRequest( object result ) {
		//if we posted something to a friend's wall, let them know!
		if(GameData.LastCustomRequest == GameData.CustomRequestType.PostToFriendsWall){
			Messenger.message(1,"Level send to your friend.");
		}
	}

	void shareLevelWithFriends(UIActionBtn btn){
		
		print ("open Facebook");
		
		// Without a valid session or friend data, the button only changes to "Try Again".
		if (FacebookAndroid.isSessionValid() && GameData.FBFriendsNotPlaying!=null){
			print("All peachy! Bringing in the list");
			showFBFriendsList();
		}else{
			btn.Text = "Try Again";
			btn.SetSize(25,6);
			print ("Not logged in.\n Doing Log in stuff first.");		
		}
		
	}	
	
	    
	 public UIScrollList control;
    public UIScrollList control2;
    public GameObject itemTab;
	
	
	

    public SpriteText playingText;
    public SpriteText notPlayingText;
	
	/// <summary>
	/// The friends tab that is shown gets yellow text and the hidden one gets white.
	/// </summary>
	void showPlaying() {
        control.gameObject.SetActive(false);	
		control.controlIsEnabled = false;
        control2.gameObject.SetActive(true);	
		control2.controlIsEnabled = true;
       
        playingText.SetColor(Color.yellow);
		notPlayingText.SetColor(Color.white);
    }

    void showNotPlaying() {
        control.gameObject.SetActive(true);	
		control.controlIsEnabled = true;
        control2.gameObject.SetActive(false);	
		control2.controlIsEnabled = false;

        playingText.SetColor(Color.white);
		notPlayingText.SetColor(Color.yellow);
	}

    /// <summary>
    /// When the list is empty, it fills friend data with 5 playing test entries (ids 0 to 4) and 15
    /// not-playing ones (ids 50 to 64).
    /// </summary>
    void showDemoList() {
        if (control.Count == 0) {
            GameData.FBFriendsPlaying = new List<GameData.facebookFriend>();
            GameData.facebookFriend f;

            // playing
            for (int i= 0; i < 5; i++) {
				
				f = new GameData.facebookFriend(i+"", "test"+i);
                GameData.FBFriendsPlaying.Add(f);
            }


            // not playing
            GameData.FBFriendsNotPlaying = new List<GameData.facebookFriend>();
			for (int i= 50; i < 65; i ++){
				
				f = new GameData.facebookFriend(i+"", "test"+i);
                GameData.FBFriendsNotPlaying.Add(f);
			}
        }

        showFBFriendsList();
    }

    void closeFBpanel() {
        fblist.Dismiss();
    }
	
	public GameObject gameInterface;
	public Transform max;
	
    /// <summary>
    /// Items are built only while control is empty, so reopening the panel does not duplicate them.
    /// Playing friends go to control2 and not-playing friends go to control. The first 20
    /// not-playing friends appear at once; with 45, the other 25 follow one every 0.2 s, about 5 s
    /// in all.
    /// </summary>
    void showFBFriendsList() {
       print ("Showing Friends List");
		fblist.BringIn();
    
		control.ScrollListTo(0);
		
        if (control.Count == 0) {
			
			 if (GameData.FBFriendsPlaying!=null){
				foreach (GameData.facebookFriend friend in GameData.FBFriendsPlaying) {
	                UIListItemContainer item = (UIListItemContainer)control2.CreateItem(itemTab);
	                item.Data = friend.id;
						SimpleSprite img = (SimpleSprite)item.GetElement("img");
					StartCoroutine(loadImageFor( img , friend.id, false));

	                item.GetTextElement("name").Text = friend.name;
	            }
			}
			
            control2.gameObject.SetActive(false);
            control2.controlIsEnabled = false;
			
            control.gameObject.SetActive(true);
			control.controlIsEnabled = true;
			
            playingText.SetColor(Color.white);
            notPlayingText.SetColor(Color.yellow);
			
			
			
			
			int shownCount=0;
			if (GameData.FBFriendsNotPlaying!=null){
	            foreach (GameData.facebookFriend friend in GameData.FBFriendsNotPlaying) {
					
					if (shownCount==20){
						StartCoroutine(batchRestOfFriends());
						break;
					}
					
					UIListItemContainer item = (UIListItemContainer)control.CreateItem(itemTab);
	                item.Data = friend.id;
					SimpleSprite img = (SimpleSprite)item.GetElement("img");
					StartCoroutine(loadImageFor( img , friend.id, false));
	
	                item.GetTextElement("name").Text = friend.name;
					shownCount++;
	            }
			}
        }
    }
	
	IEnumerator batchRestOfFriends(){
			// Starts at 20 to continue where showFBFriendsList stopped.
			int count = 20;
			while (count<GameData.FBFriendsNotPlaying.Count){
				
				yield return new WaitForSeconds(0.2f);
				GameData.facebookFriend friend = GameData.FBFriendsNotPlaying[count];
				UIListItemContainer item = (UIListItemContainer)control.CreateItem(itemTab);
                item.Data = friend.id;
				SimpleSprite img = (SimpleSprite)item.GetElement("img");
				StartCoroutine(loadImageFor( img , friend.id, false));
						
				item.GetTextElement("name").Text = friend.name;
				count++;
			}
	}
	
	
	/// <summary>
	/// Reloads the list to get the clicked level's uniqueID, then posts the level text and that id
	/// as form fields. uploadingLevel waits for the reply.
	/// </summary>
	void shareLevel(){
		
		string level = levelsList.LastClickedControl.Container.Data as string;
		// The container's second child is shown by setting its scale to 1.
		Transform gear = levelsList.LastClickedControl.Container.transform.GetChild(1);
		gear.localScale = new Vector3(1,1,1);
		SpriteText status = ((UIListItemContainer)levelsList.LastClickedControl.Container).GetTextElement("status");		
		
		levelName = level;
		loadLevelList();
		print (uniqueID);
		string levelStuff= loadLevelXML();
		
		status.Text = "[#ffffff]Uploading level";

		
		string post_url = "http://www.levelshare.example/games/maxfastwheel/uploadlevel.php";
		WWWForm form = new WWWForm();
    		form.AddField("level", levelStuff);
    		form.AddField("uniqueID", uniqueID);
		
		WWW www = new WWW(post_url,form);
		
		StartCoroutine(uploadingLevel(www,status));
	}
	
	IEnumerator uploadingLevel(WWW www,SpriteText status){
		yield return www;
		
		if (www.error==null){
			// The server's reply text becomes the level's uniqueID and is saved to the list
			// without a message; on error the reply is only logged.
			status.Text = "[#ffffff] The id of the level is [#fabe29]"+ www.text + "[#ffffff]. Click the button to share it with your friends on facebook.";
			uniqueID = www.text;
			saveList();
			
		}else{
			print(www.error);
		}
		
	}

	IEnumerator loadImageFor( SimpleSprite  img , string fbid , bool challenge ){
		// Requests the friend's profile picture by id; the UVs below map the whole texture.
		WWW imageRequest = new WWW("http://graph.facebook.com/"+fbid +"/picture" );
		yield return imageRequest;
		
		if (imageRequest.error == null){
			
			Rect uvs = Rect.MinMaxRect(0,0,1,1);
			
			img.SetTexture(imageRequest.texture);
			img.SetUVs(uvs);
		}else{
			print ("error loading pic from FB");
		}
	}
	
	
	
	
	
	
	
	void reset(){
		max.transform.position = new Vector3(-288.8478f, 1.540314f, 0);
	} 
	
	void test(){
		print ("test");
		// Switches to the test-drive camera and interface, then lets every recorded body go after
		// its 0.1 s delay.
		testDriveCamera.gameObject.SetActive(true);
		editCamera.gameObject.SetActive(false);
		editorCamera.gameObject.SetActive(false);
		gameInterface.SetActive(true);
		foreach (editorInput.rigidReset reset in itemsInput.RigidResets){
			print("activating");
			StartCoroutine(reset.activate());
		}	
	}
	
	/// <summary>
	/// Restores edit cameras and puts every recorded body back, kinematic, in its saved pose.
	/// </summary>
	void edit(){
		print ("edit");
		testDriveCamera.gameObject.SetActive(false);
		editCamera.gameObject.SetActive(true);
		editorCamera.gameObject.SetActive(true);
		gameInterface.SetActive(false);
				foreach (editorInput.rigidReset reset in itemsInput.RigidResets){
					reset.reset();
				}	
	}
	
	void MyCommitDelegate( IKeyFocusable field ) {
		// Pressing return or Done in the text field sets the name used by save and load.
		levelName = field.Content;
		Debug.Log( "The player pressed the return key or the Done button!" );
		Debug.Log( "Here is what they typed: " + field.Content );
	}	
	
	void newStage(){
		resetStage();
		// -1 makes the next saveList append a new entry. loadLevelList can still overwrite it if
		// levelName matches an existing level.
		levelIndex = -1;
		screen1.Dismiss();		
		loadLevelList();
	}
	
	void resetStage(){
				object [] objs ;		
			
			objs = GameObject.FindGameObjectsWithTag("LevelObject");
		
			foreach(object a in objs){	
				GameObject go = (GameObject)a;
				// Unity carries out Destroy at the end of the frame, so the objects are still
				// found until then.
				Destroy(go);
			}
	}
	
	void editStages(){
		if (customLevelsCount>0){
			screen1.Dismiss();
			screen2.gameObject.SetActive(true);
			screen2.BringIn();
		}else{
			Messenger.message(1,"Can't find custom levels to edit. Create a new one or try downloading some.");	
		}
	}
	
	/// <summary>
	/// Transition delegate that screen2 runs once its dismiss finishes, added in selected.
	/// </summary>
	void loadLevelWhenComplete(UIPanelBase baseP, EZTransition trans){
		loadLevel();
		screen2.gameObject.SetActive(false);
	}
	

}
