using System.IO;
using System.Text;
using UnityEngine;

public class updater : MonoBehaviour {
	private XMLNodeList levelsFromResources;		// the original careerLevels.txt
	private XMLNodeList levelsFromDocuments;		// the active version of careerLevels.txt, which may have updated score data
	private string OutputFile;

	private void Awake() {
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
		XMLNode rootNodeDoc = xmlParser.Parse(this.getDocumentsFile());
		this.levelsFromDocuments = rootNodeDoc.GetNodeList("careerLevels>0>level");

		StringBuilder stringB = new StringBuilder();
		string lineOut = string.Empty;

		stringB.AppendLine("<careerLevels>");
		foreach (XMLNode level in this.levelsFromResources) {
			string fmax = level["@fame"] as string;
			string keyLevelResources = level["@key"] as string;
			string idLevelResources = level["@id"] as string;
			string lnmax = level["@levelname"] as string;
			string sst = level["@status"] as string;
			string ct = level["@course"] as string;
			string sbase = level["@highscore"] as string;
			string cbmax = level["@bestcombo"] as string;
			string basetime = level["@besttime"] as string;
			string tt = level["@timetrial"] as string;
			string fustt = level["@alllandings"] as string;
			string abt = level["@allcoins"] as string;
			string cs = level["@comboscore"] as string;
			string tobeat = level["@timetobeat"] as string;
			string scoretobeat = level["@scoretobeat"] as string;
			
			if (this.levelsFromDocuments != null) {
				foreach (XMLNode levelDocument in this.levelsFromDocuments) {
					string keyLevelDocuments = levelDocument["@key"] as string;
					if (keyLevelDocuments != string.Empty && keyLevelDocuments == keyLevelResources) {
						// use the Documents version's progress data for this level
						sst = levelDocument["@status"] as string;
						sbase = levelDocument["@highscore"] as string;
						cbmax = levelDocument["@bestcombo"] as string;
						basetime = levelDocument["@besttime"] as string;
						cs = levelDocument["@comboscore"] as string;
						tt = levelDocument["@timetrial"] as string;
						fustt = levelDocument["@alllandings"] as string;
						abt = levelDocument["@allcoins"] as string;
					}
				}
			}
			lineOut = "<level key =\"" + keyLevelResources + "\" fame=\"" + fmax + "\" id=\"" + idLevelResources + "\" levelname=\"" + lnmax + "\" status=\"" + sst + "\" course=\"" + ct + 
				"\" highscore=\"" + sbase + "\" bestcombo=\"" + cbmax + 
				"\" besttime=\"" + basetime + 
				"\" timetrial=\"" + tt + "\" alllandings=\"" + fustt + 
				"\" allcoins=\"" + abt + "\" comboscore=\"" + cs + 
				"\" timetobeat=\"" + tobeat + "\" scoretobeat=\"" + scoretobeat + "\" />";
			stringB.AppendLine(lineOut);
		}
		stringB.AppendLine("</careerLevels>");
		
		// Dump the edited *.txt file into Documents.
		StreamWriter SR = null;
		string s16 = Application.persistentDataPath + "/careerLevels.txt";
		SR = File.CreateText(s16);
		SR.WriteLine(stringB);
		stringB = null;
		SR.Close();
		SR = null;
	}
		
	private string getResourcesFile() {
		if (GameData.reader != null) {
			GameData.reader.Close();
		}
		TextAsset textAsset = (TextAsset)Resources.Load("careerLevels", typeof(TextAsset));
		GameData.reader = new StringReader (textAsset.text);
		
		if (GameData.reader == null) {
			Debug.Log("careerLevels.txt not found or not readable");
		}
		string returnString = GameData.reader.ReadToEnd().ToString();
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
			returnString = GameData.reader.ReadToEnd().ToString();
			GameData.reader.Close();
		}
		GameData.theSourceFile = null;

		return returnString;
	}	
}
