using System.IO;
using System.Text;
using UnityEngine;

public class updater : MonoBehaviour {
	private XMLNodeList levelsFromResources;		// the original careerLevels.txt
	private XMLNodeList levelsFromDocuments;		// the active version of careerLevels.txt, which may have updated score data
	private string OutputFile;

	private void Awake() {
		// PlayerPrefs.GetFloat returns 0 when "clv" was never stored, so a first launch merges
		// whenever GameData.clv is nonzero. The version is saved only after the merge returns, so
		// if the merge throws, it runs again next launch.
		if (GameData.clv != PlayerPrefs.GetFloat("clv")) {
			this.updateCareerLevelsData();
			PlayerPrefs.SetFloat("clv", GameData.clv);
		}
	}
	// Updating the levels' key information from the resources file to update the career levels
	//		score data from the active version found in the Documents.  Now we should have new levels added to the career mode
	//		while maintaining the status of the levels (and completion score data) found in both career mode and the
	//		Documents/active version of careerLevels.txt
	//		After updating, dump the XML back into Documents as the new version of the file.
	private void updateCareerLevelsData() {
		XMLParser xmlParser = new XMLParser();
		XMLNode rootNode = xmlParser.Parse(this.getResourcesFile());
		this.levelsFromResources = rootNode.GetNodeList("careerLevels>0>level");

		xmlParser = new XMLParser();
		// The Documents copy must be read here, before the same path is overwritten further down.
		XMLNode rootNodeDoc = xmlParser.Parse(this.getDocumentsFile());
		this.levelsFromDocuments = rootNodeDoc.GetNodeList("careerLevels>0>level");

		StringBuilder stringB = new StringBuilder();
		string lineOut = string.Empty;

		stringB.AppendLine("<careerLevels>");
		// Output order and the level set follow the resources file: a level found only in
		// Documents is dropped.
		foreach (XMLNode level in this.levelsFromResources) {
			string fame = level["@fame"] as string;
			string keyLevelResources = level["@key"] as string;
			string idLevelResources = level["@id"] as string;
			string levelName = level["@levelname"] as string;
			string status = level["@status"] as string;
			string course = level["@course"] as string;
			string highScore = level["@highscore"] as string;
			string bestCombo = level["@bestcombo"] as string;
			string bestTime = level["@besttime"] as string;
			string timeTrial = level["@timetrial"] as string;
			string allLandings = level["@alllandings"] as string;
			string allCoins = level["@allcoins"] as string;
			string comboScore = level["@comboscore"] as string;
			// Time and score targets, plus fame, id, name and course, always come from resources
			// and are never taken from Documents.
			string tobeat = level["@timetobeat"] as string;
			string scoretobeat = level["@scoretobeat"] as string;
			
			if (this.levelsFromDocuments != null) {
				foreach (XMLNode levelDocument in this.levelsFromDocuments) {
					string keyLevelDocuments = levelDocument["@key"] as string;
					// The loop does not stop at a match, so if Documents repeats a key, its last
					// entry wins. An empty key never matches.
					if (keyLevelDocuments != string.Empty && keyLevelDocuments == keyLevelResources) {
						// use the Documents version's progress data for this level
						status = levelDocument["@status"] as string;
						highScore = levelDocument["@highscore"] as string;
						bestCombo = levelDocument["@bestcombo"] as string;
						bestTime = levelDocument["@besttime"] as string;
						comboScore = levelDocument["@comboscore"] as string;
						timeTrial = levelDocument["@timetrial"] as string;
						allLandings = levelDocument["@alllandings"] as string;
						allCoins = levelDocument["@allcoins"] as string;
					}
				}
			}
			lineOut = "<level key =\"" + keyLevelResources + "\" fame=\"" + fame + "\" id=\"" + idLevelResources + "\" levelname=\"" + levelName + "\" status=\"" + status + "\" course=\"" + course + 
				"\" highscore=\"" + highScore + "\" bestcombo=\"" + bestCombo + 
				"\" besttime=\"" + bestTime + 
				"\" timetrial=\"" + timeTrial + "\" alllandings=\"" + allLandings + 
				"\" allcoins=\"" + allCoins + "\" comboscore=\"" + comboScore + 
				"\" timetobeat=\"" + tobeat + "\" scoretobeat=\"" + scoretobeat + "\" />";
			stringB.AppendLine(lineOut);
		}
		stringB.AppendLine("</careerLevels>");
		
		// Dump the edited *.txt file into Documents.
		StreamWriter SR = null;
		string filePath = Application.persistentDataPath + "/careerLevels.txt";
		// CreateText replaces any existing file, so the merged list becomes the new Documents
		// version.
		SR = File.CreateText(filePath);
		SR.WriteLine(stringB);
		stringB = null;
		SR.Close();
		SR = null;
	}
		
	private string getResourcesFile() {
		// Any reader left open on GameData is closed before the shared field is reassigned.
		if (GameData.reader != null) {
			GameData.reader.Close();
		}
		TextAsset textAsset = (TextAsset)Resources.Load("careerLevels", typeof(TextAsset));
		GameData.reader = new StringReader (textAsset.text);
		
		if (GameData.reader == null) {
			Debug.Log("careerLevels.txt not found or not readable");
		}
		string returnString = GameData.reader.ReadToEnd();
		GameData.reader.Close();
		
		return returnString;
	}
	
	private string getDocumentsFile()
	{
		GameData.theSourceFile = null;
		// Only reading in data from files in the Documents folder of the iPad or Standalone on a PC, etc.
		if (GameData.reader != null) {
			GameData.reader.Close();
		}
		GameData.theSourceFile = new System.IO.FileInfo(Application.persistentDataPath + "/careerLevels.txt");
		string returnString = string.Empty;
		if (GameData.theSourceFile != null && GameData.theSourceFile.Exists) {
			GameData.reader = GameData.theSourceFile.OpenText();
			returnString = GameData.reader.ReadToEnd();
			GameData.reader.Close();
		}
		GameData.theSourceFile = null;

		return returnString;
	}	
}
