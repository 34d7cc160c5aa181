/*
 * Slides this object's popup into view with a message and an icon, then back out. message and
 * messageWithDelay differ only in their iTween oncomplete name. dismissit waits 1.5 seconds in a
 * coroutine and then slides out over 0.5 seconds; dismissDelay has iTween wait 2 seconds and slide
 * out over 2.2. Type 1 loads the says icon and type 0 the info icon; any other type keeps the
 * current one.
 */
using UnityEngine;
using System.Collections;

public class messenger : MonoBehaviour {

	GameObject popup;
	UILabel text;
	UITexture img;

	
	/// <summary>
	/// Components are cached once. oncomplete calls go to the moved object, this one, so dismissit
	/// and dismissDelay must stay on this script.
	/// </summary>
	void Awake(){
		popup = gameObject;
		text = popup.GetComponentInChildren<UILabel>();
		img = popup.GetComponentInChildren<UITexture>();
	}
	
	void Start () {
	}
	
	public void message(int type, string msg){
		
		iTween.MoveTo(popup, iTween.Hash("y",-85.64f,"easetype","EaseOutBack","time", 0.5f, "islocal",true, "oncomplete","dismissit" ));	
		text.text=msg;
		
		//Setting the images up
		if(img!=null){
			if(type==1){
				img.mainTexture = (Resources.Load( "msgicons/says",typeof(Texture2D)) as Texture2D);
			}
			if(type==0){
				img.mainTexture = (Resources.Load( "msgicons/info",typeof(Texture2D)) as Texture2D);
			}
		 }
	 }
	
		public void messageWithDelay(int type, string msg){
		
		iTween.MoveTo(popup, iTween.Hash("y",-85.64f,"easetype","EaseOutBack","time", 0.5f, "islocal",true, "oncomplete","dismissDelay" ));	
		text.text=msg;
		
		//Setting the images up
		if(img!=null){
			if(type==1){
				img.mainTexture = (Resources.Load( "msgicons/says",typeof(Texture2D)) as Texture2D);
			}
			if(type==0){
				img.mainTexture = (Resources.Load( "msgicons/info",typeof(Texture2D)) as Texture2D);
			}
		 }
	 }
	
	
	void dismissit (){
	
		StartCoroutine(Dismiss());
	
	}
	
	IEnumerator Dismiss () {
	   yield return new WaitForSeconds(1.5f);
		
		iTween.MoveTo(popup, iTween.Hash("y",150f ,"easetype","EaseInBack","time", 0.5f, "islocal",true ));	
			
				   
	}
	void dismissDelay(){
		
		
		
		iTween.MoveTo(popup, iTween.Hash("y",150f ,"easetype","EaseInBack","delay",2f,"time",2.2f, "islocal",true ));	
	}
	
}
