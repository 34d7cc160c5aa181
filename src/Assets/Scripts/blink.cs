// Max's face: the expressions faceAnimations' animation events switch on and off, as child objects of the face.
using UnityEngine;

public class blink : MonoBehaviour {
	void show (string part, bool on) {
		Transform t = transform.Find(part);
		if(t) t.gameObject.SetActive(on);
	}
	
	public void winkOpen () { show("eyesClosed", false); }
	public void winkClose () { show("eyesClosed", true); }
	public void mouthOOpen () { show("mouthO", true); }
	public void mouthOClose () { show("mouthO", false); }
	public void mouthWideOpen () { show("mouthWide", true); }
	public void mouthWideClose () { show("mouthWide", false); }
	public void angryOpen () { show("angry", true); }
	public void angryClose () { show("angry", false); }
}
