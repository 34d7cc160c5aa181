/*
 * Loads level definitions as text, either the custom levels file in persistent storage or the
 * bundled careerLevels resource. It splits the text into lines in customLevelList and also returns
 * it whole. The static fields hold the shared readers and results, so each call replaces the
 * previous load.
 */
using UnityEngine;
using System;
using System.IO;

public class Loaders : MonoBehaviour {
	public static TextReader reader;
	public static TextReader reader2;
	public static FileInfo theSourceFile = null;
	
	private static Loaders instance = null;
	/// <summary>
	/// Creates the component lazily on a new GameObject that persists across scene loads; the
	/// static load method does not touch it.
	/// </summary>
	public static Loaders Instance{
		get {
			if(instance ==null){
				Debug.Log("instantiate");
				GameObject go = new GameObject();
				instance = go.AddComponent<Loaders>();
				go.name = "Loaders";
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	public static string[] customLevelList;
	/// <summary>
	/// When localLoad is true, reads the careerLevels TextAsset; otherwise reads customLevels.txt
	/// and falls back to an empty customLevels element if the file is absent.
	/// </summary>
	public static string loadCustomLevelsXML (bool localLoad)
	{
		
		theSourceFile = null;
		
		if (reader!=null)
		{
			reader.Close ();
		}
		
		if (reader2!=null)
		{
			reader2.Close ();
		}
		
		string levelsXMLString = string.Empty;
			
			if (!localLoad)
			{
				theSourceFile = new FileInfo (Application.persistentDataPath + "/customLevels.txt");

				if(theSourceFile!=null&&theSourceFile.Exists)
				{
					
					reader = theSourceFile.OpenText ();
					
					string text = reader.ReadToEnd();
					reader.Close();
					
					// The file is read fully and closed, then wrapped in two readers over the same
					// text, one walked by line and one returned whole.
					reader=new StringReader(text);
					reader2=new StringReader(text);
				
				}else
				{
					if (GameData.debug) MonoBehaviour.print ("DEBUG: There is no List for Custom Levels. Creating new file.");
					// This fallback yields two list entries, "<customLevels>" and
					// "</customLevels>".
					levelsXMLString = "<customLevels>\n" +
					"</customLevels>";
					reader=new StringReader(levelsXMLString);
					reader2=new StringReader(levelsXMLString);
					
				}
				
			} else
			{
				TextAsset asset = (TextAsset)Resources.Load("careerLevels", typeof(TextAsset));
				
				reader=new StringReader(asset.text);
				reader2=new StringReader(asset.text);
				
				MonoBehaviour.print ("Career Loaded from Resources\n");
				
			}
		
		
		theSourceFile = null;
		
		// Reset so lines from an earlier load are not kept.
		customLevelList = new String[0]; 
		string line;
		
		do {
			line = reader.ReadLine();
			if (line != null) AddElement(line);
		} 
		while (line != null);
		
		levelsXMLString = reader2.ReadToEnd();

		reader.Close();
		reader2.Close();
		return levelsXMLString;
		
	}
	
	private static void AddElement (string element)
	{
		// Grows the array by one and copies every existing entry, so each line costs a full copy.
		string[] tempArray = customLevelList;
		customLevelList = new string[tempArray.Length + 1];
		for (int i = 0 ; i < tempArray.Length; i++ )
		{
			customLevelList[i] = tempArray[i];
		}
		customLevelList[customLevelList.Length-1] = element;
	}
}
