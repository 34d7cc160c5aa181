/*
 * Switches the menu labels between five languages. Start fills a flat list of (code, string)
 * pairs, fifteen per language in a fixed order. resetLanguage then walks the list, keeps only
 * entries whose code matches GameData.languageSelected, and writes them into Texts one after
 * another. cycleLanguage steps the code through en, de, fr, it, sp and back to en, then refreshes.
 * Labels are paired by position rather than by key, so the order of Texts must match the order of
 * the entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class languageSelector : MonoBehaviour {

	/// <summary>
	/// Labels are filled in order. An element whose name contains "Shadow", placed right after a
	/// filled label, gets the same string, so each shadow copy must sit directly after its label.
	/// </summary>
	public GameObject[] Texts;

    /// <summary>
    /// Built in Start and null before it, so a resetLanguage call made earlier throws in its
    /// foreach.
    /// </summary>
    private List<text> localization;

	void Start () {
		localization = new List<text>();
		
		initLanguages();
	}
	
    /// <summary>
    /// The n-th matching entry goes to the next free slot. Example: with "it" selected, "giocare"
    /// goes to Texts[0]. If Texts[1] is named "PlayShadow", it also gets "giocare" and "opzioni"
    /// goes to Texts[2]; otherwise "opzioni" goes to Texts[1]. A code with no entries changes
    /// nothing.
    /// </summary>
    public void resetLanguage()
    {
        var ctry = GameData.languageSelected;
        int x = 0;
		SpriteText tx;
        foreach (var item in localization)
        {	   
					
            if (item.country == ctry)
            {
	            tx = Texts[x].GetComponent<SpriteText>();
	            tx.Text = item.txt;
	            x++;
				// The x<Texts.Length check covers only this lookahead; the write above expects at
				// least one slot per matching entry.
				if(x<Texts.Length && Texts[x].name.IndexOf("Shadow")>-1){
					tx = Texts[x].GetComponent<SpriteText>();
		            tx.Text = item.txt;
					x++;
				}
            }
        }
    }
	
    /// <summary>
    /// Each language must keep the same fifteen-entry order, because resetLanguage maps entries by
    /// position. A new string has to be added at the same place in every group. The resetLanguage
    /// call at the end shows the current language as soon as Start finishes.
    /// </summary>
    void initLanguages()
    {
		//main menus
		localization.Add(new text("en", "play"));
		localization.Add(new text("en", "options"));
		localization.Add(new text("en", "store"));
		localization.Add(new text("en", "more"));
		localization.Add(new text("en", "connect"));
		localization.Add(new text("en", "achievements"));
		localization.Add(new text("en", "back"));
		localization.Add(new text("en", "editor"));
		localization.Add(new text("en", "logout"));
		localization.Add(new text("en", "leaderboards"));
		localization.Add(new text("en", "career"));
		localization.Add(new text("en", "back"));
		localization.Add(new text("en", "language"));
		localization.Add(new text("en", "music"));
		localization.Add(new text("en", "sound"));
		
		//italy
		localization.Add(new text("it", "giocare"));
		localization.Add(new text("it", "opzioni"));
		localization.Add(new text("it", "memorizzare"));
		localization.Add(new text("it", "di piu'"));
		localization.Add(new text("it", "sfida"));
		localization.Add(new text("it", "realizzazione"));
		localization.Add(new text("it", "indietro"));
		localization.Add(new text("it", "editore"));
		localization.Add(new text("it", "il logout"));
		localization.Add(new text("it", "classifiche"));
		localization.Add(new text("it", "carriera"));		
		localization.Add(new text("it", "indietro"));
		localization.Add(new text("it", "lingua"));
		localization.Add(new text("it", "musica"));
		localization.Add(new text("it", "suono"));


		//SPANISH
        localization.Add(new text("sp", "jugar"));
		localization.Add(new text("sp", "opciones"));
		localization.Add(new text("sp", "tienda"));
		localization.Add(new text("sp", "mas"));
        localization.Add(new text("sp", "desafiar"));
		localization.Add(new text("sp", "logro"));
		localization.Add(new text("sp", "atras"));
		localization.Add(new text("sp", "editor"));
		localization.Add(new text("sp", "logout"));
		localization.Add(new text("sp", "clasificaciones"));
		localization.Add(new text("sp", "carrera"));
		localization.Add(new text("sp", "atras"));
		localization.Add(new text("sp", "idioma"));
		localization.Add(new text("sp", "musica"));
		localization.Add(new text("sp", "sonido"));

		
		
		//GERMAN
		localization.Add(new text("de", "spielen"));
		localization.Add(new text("de", "Optionen"));
		localization.Add(new text("de", "speichern"));
		localization.Add(new text("de", "mehr"));
        localization.Add(new text("de", "herausfordern"));
		localization.Add(new text("de", "Leistung"));
		localization.Add(new text("de", "zurÃ¼ck"));
		localization.Add(new text("de", "Editor"));
		localization.Add(new text("de", "Abmeldung"));
		localization.Add(new text("de", "Bestenlisten"));
		localization.Add(new text("de", "Karriere"));
		localization.Add(new text("de", "zurueck"));
		localization.Add(new text("de", "Sprache"));
		localization.Add(new text("de", "Musik"));
		localization.Add(new text("de", "klingen"));
		

		
		//FRENCH
        localization.Add(new text("fr", "jouer"));
		localization.Add(new text("fr", "options"));
		localization.Add(new text("fr", "stocker"));
		localization.Add(new text("fr", "plus"));
        localization.Add(new text("fr", "contester"));
		localization.Add(new text("fr", "rÃ©alisation"));
		localization.Add(new text("fr", "dos"));
		localization.Add(new text("fr", "Ã©diteur"));
		localization.Add(new text("fr", "dÃ©connexion"));
		localization.Add(new text("fr", "classements"));
		localization.Add(new text("fr", "carrieÌ€re"));
		localization.Add(new text("fr", "dos"));
		localization.Add(new text("fr", "langue"));
		localization.Add(new text("fr", "musique"));
		localization.Add(new text("fr", "sonner"));

		
		resetLanguage();

	}
	
		
	//this iterates the languages and switches to the next language when called
	void cycleLanguage(){
		
		// Any other code passes through the switch unchanged; resetLanguage then matches nothing
		// and the labels stay as they are.
		var lang=GameData.languageSelected;
		switch(lang){
			case "en":
			     GameData.languageSelected="de";
			break;
			case "de":
				 GameData.languageSelected="fr";
			break;
			case "fr":
				 GameData.languageSelected="it";
			break;
			case "it":
				 GameData.languageSelected="sp";
			break;
			case "sp":
				 GameData.languageSelected="en";
			break;					
		}
		
		resetLanguage();
		
	}
	//class for storing all the localized strings
    class text
    {
        /// <summary>
        /// Compared with GameData.languageSelected; the codes used are en, it, sp, de and fr.
        /// </summary>
        public string country;

        public string txt;

        public text(string country, string txt)
        {
            this.country = country;
            this.txt = txt;
        }
    }
}
