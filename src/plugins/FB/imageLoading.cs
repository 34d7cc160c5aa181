using UnityEngine;
using System.Collections;

public class imageLoading : MonoBehaviour {
		
	private SimpleSprite img;
	private UIListItemContainer container;
	private UIActionBtn buttonForID;
	
	// Use this for initialization
	void Start () {
		img = GetComponent<SimpleSprite>();
		container = transform.parent.GetComponent<UIListItemContainer>();
		StartCoroutine(loadImageFor(img, container.data.ToString(),false));
	}
	
	void OnEnable () 
	{
		// Unity calls OnEnable before Start, so container is null on the first enable and Start
		// makes the first load.
		if(container != null)
		{
		StartCoroutine(loadImageFor(img, container.data.ToString(),false));
		}
	
	}
	
	void OnDisable () 
	{
		// The downloaded texture is freed when disabled and downloaded again on the next enable.
		Destroy(renderer.material.mainTexture);
	}
	
	/*
	 * loads the image as a texture from graph.facebook.com and then applies the texture to our sprite.
	 * it resizes the sprite to keep the image's aspect ratio.
	 */
	IEnumerator loadImageFor(SimpleSprite img, string fbid, bool challenge) {
		yield return new WaitForSeconds(1.0f);
		
		// If the object was deactivated during the wait, no request is sent.
		if(img.gameObject.activeSelf)
		{
		WWW imageRequest = new WWW("http://graph.facebook.com/" + fbid + "/picture?type=square");
	
		yield return imageRequest;
		if (imageRequest.error == null) {
			float width = img.width;
			float height = img.height;
			
			// determine the correct aspect ratio, either width or height
			Texture2D texture = imageRequest.texture;
			float imgWidth = texture.width;
			float imgHeight = texture.height;
			if (imgWidth > imgHeight) { // wide image
				// A 200x100 texture in an 80x80 sprite gives a height of 80/2 = 40, which keeps
				// the 2:1 ratio.
				height = img.height / (imgWidth/imgHeight);
			}
			else { // tall image
				width = img.width / (imgHeight/imgWidth);
			}
			
			//set the size to the calculated aspect
			img.SetSize(width, height); 
			
			// use the whole texture.
			Rect uvs = Rect.MinMaxRect(0,0,1,1);
			
			// set the image with new size and new texture.
			img.SetTexture(texture);
			img.SetUVs(uvs);
		} else {
			if(GameData.debug)print("DEBUG: error loading pic from FB");
			
		}
		}
	}
	
}
