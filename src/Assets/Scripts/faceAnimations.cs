/*
 * Passes face pose changes to a blink component and starts or stops sound effects through methods
 * that take no arguments. whistle picks one of two whistle sources at random and keeps the choice
 * so stopWhistle stops the same one.
 */
using UnityEngine;

public class faceAnimations : MonoBehaviour {
	
	public blink		faceAnimationsTarget;
	public AudioSource	almostFall;
	public AudioSource	whistle1;
	public AudioSource	whistle2;
	private int			whistletype;
	
	int getWhistleType(){
		// Random.Range with int arguments excludes the upper bound, so this returns 0 or 1.
		int whistleType = Random.Range(0,2);
		return whistleType;
	}
	
	 void winkOpen (){
		faceAnimationsTarget.winkOpen();
     }
	
	void winkClose (){
		faceAnimationsTarget.winkClose();
     }
	
	   void mouthOOpen (){
	faceAnimationsTarget.mouthOOpen();
     }
	
  void mouthOClose (){
	faceAnimationsTarget.mouthOClose();
     }
	
   void mouthWideOpen (){
	faceAnimationsTarget.mouthWideOpen();	
     }
	
   void mouthWideClose (){
	faceAnimationsTarget.mouthWideClose();
     }
	
   void angryOpen (){
	faceAnimationsTarget.angryOpen();	
     }
	
   void angryClose (){
	faceAnimationsTarget.angryClose();	
     }
	
   void playAlmostFall (){
	almostFall.Play();	
     }
	
   void almostFallStop(){
	almostFall.Stop();	
     }
	
	void whistle(){
		
		whistletype=getWhistleType();
		
		if (whistletype==0){
			whistle1.Play();
		}else{
			whistle2.Play();
		}
	}
	
	void stopWhistle(){
		
		// Before whistle has run, whistletype is 0, so whistle1 is the one stopped.
		if (whistletype==0){
			whistle1.Stop();
		}else{
			whistle2.Stop();
		}
	}
	
	
	void playOooU(){
     	AudioClip sound = Resources.Load("FX/oooU", typeof(AudioClip)) as AudioClip;
		// Changes the volume of the shared AudioSource, which stays at 0.2 until ilkeit sets it to
		// 1.
		audio.volume = 0.2F;
		audio.PlayOneShot(sound);
     }
	void ilkeit(){
     	AudioClip sound = Resources.Load("FX/ilikeit", typeof(AudioClip)) as AudioClip;
		audio.volume = 1F;
		audio.PlayOneShot(sound);
     }
	
}
