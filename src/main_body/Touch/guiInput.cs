/*
 * Drives one on-screen control button and the editable layout shared by the five buttons. Update
 * reacts only when the UIButton state changes: a return to Normal clears the matching PlayerScript
 * flag, and Button_D also handles trick rewind and double-click detection. The Button_Lock
 * instance restores or records the layout in GameData on start, while DragToggle and AccelToggle
 * change how the buttons behave and which are shown.
 */
using UnityEngine;

public class guiInput : MonoBehaviour {

	public float fadeOut = 1f;
	public Transform[] Buttons = new Transform[5];
	/// <summary>
	/// Static, so every button instance sees the same drag mode.
	/// </summary>
	public static bool isDragging = false;
	
	/// <summary>
	/// In seconds, measured between two releases of Button_D.
	/// </summary>
	private const float dblClickThreshold = 0.3f;	//time threshold for acceting a double click
	
	private PlayerScript controlScript;
	public GameObject LockButton;

	private UIButton control;
	private float lastClickTime;
	private int tricking = 0;
	private float maybeTricking = 0f;
	private int jumpPressed = 0;
	private int clickJCount;
	private UIButtonColor.State state;
	
	public GameObject tutPanel;
	public playNextTut tutScript;
	
	private int accelToggleState = 0;
	
	// Use this for initialization
	void Start () {
		controlScript = GameObject.Find("MainBody").GetComponent<PlayerScript>();
		control = GetComponent<UIButton>();
		// Only the lock button with an assigned list lays out the buttons, so this runs once per
		// scene rather than once per button.
		if(Buttons[0] != null && gameObject.name == "Button_Lock")initButtonsPositions();
	}
	
	void initButtonsPositions()
	{
		int i = 0;
		
		// Null means no layout is stored yet, so current positions become the defaults; otherwise
		// the stored positions are applied.
		if(GameData.buttonsDefault == null)
		{
			if(GameData.debug)print("DEBUG: Buttons Set");
			
			GameData.buttonsDefault = new Vector3[5];
			
			foreach (Transform t in Buttons)
			{
				// Defaults are captured before the iPad nudge below, so they hold the unadjusted
				// local positions.
				GameData.buttonsDefault[i] = t.localPosition;
				
				if(SystemInfo.deviceModel.IndexOf("iPad") > -1)
				{
				
				t.GetComponent<UISprite>().height = 80;
				t.GetComponent<UISprite>().width = 80;
				
				switch(t.gameObject.name)
				{
					case "Button_D": t.transform.position += new Vector3(8f,-10f,0f);
					break;
					case "Button_B": t.transform.position += new Vector3(8f,0f,0f);
					break;
					case "Button_F": t.transform.position += new Vector3(8f,0f,0f);
					break;
					case "Button_Arrow_B": t.transform.position -= new Vector3(8f,0f,0f);
					break;
					case "Button_Arrow_F": t.transform.position -= new Vector3(8f,0f,0f);
					break;
				}
				}
				
				i++;
			}
			
			// Both fields now refer to the same array.
			GameData.buttonsPositions = GameData.buttonsDefault;
			
			setButtonPositions();
		}
		else
		{
			foreach (Transform t in Buttons)
			{
				t.transform.localPosition = GameData.buttonsPositions[i] ;
				
				if(SystemInfo.deviceModel.IndexOf("iPad") > -1)
				{
				t.GetComponent<UISprite>().height = 80;
				t.GetComponent<UISprite>().width = 80;
				}
				i++;
			}
			
		}
	}
	
	void setButtonPositions()
	{
		int i = 0;
		
		foreach (Transform t in Buttons)
		{
			Debug.Log(i);
			i++;
		}
		
		// Indices are only logged; saving the state is the real work here.
		GameData.saveState(this);
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{	
		// state caches the last state seen, so the code below runs only on transitions.
		if(control == null || state == control.state) return;
		
		// A transition back to Normal is treated as a release.
		if(state != control.state && control.state == UIButtonColor.State.Normal)
		{
				state = control.state;
			
			if(gameObject.name == "Button_Arrow_F")
			{
				controlScript.throttleBtnActive = false;
			}
		
			if(gameObject.name == "Button_Arrow_B")
			{
				controlScript.throttleBtnActive = false;
			}
			
			if(gameObject.name == "Button_B")
			{
				controlScript.flipBack = 0;
			}
			
			if(gameObject.name == "Button_F")
			{
				controlScript.flipForw = 0;
			}
			
			if(gameObject.name == "Button_D")
			{
				maybeTricking = 0f;
				if(tricking == 1){
					controlScript.rewindTrick(true);	//triggered on release
					tricking = 0;
					control.SetState(UIButtonColor.State.Normal,true);
				}
				
				// Release at 5.0 then at 5.25 gives j(); release at 5.0 then at 5.4 resets the
				// progress bar and calls idle().
				if((Time.time - lastClickTime) <= dblClickThreshold)
				{
					controlScript.j();
				}
				else
				{
					controlScript.acProgressBar.value = 0;
					controlScript.idle();
				}
				lastClickTime = Time.time;
			}
		}
		
		
		// True for any state except Disabled, so a Disabled state is never cached and Update keeps
		// running past the early return while disabled.
		if(control.state.Equals(UIButtonColor.State.Normal) || control.state != UIButtonColor.State.Disabled)
		{
			state = control.state;
		}
	}
	

	public void DragToggle()
	{
		if(isDragging)
		{
			isDragging = false;  
			// Child sprite index 1 shows the lock icon.
			LockButton.GetComponentsInChildren<UISprite>()[1].spriteName = "FlexiLocked";
		}
		else
		{
			isDragging = true;
			LockButton.GetComponentsInChildren<UISprite>()[1].spriteName = "FlexiOpen";
		}
		
		UIButton button;
		int changedFlag = 0;
		
		foreach (Transform t in Buttons)
		{
		
		button = t.GetComponent<UIButton>();
		
		if(isDragging)
		{
			// (1,1) allows dragging on both axes; (0,0) below freezes the button.
			button.GetComponent<UIDragObject>().dragMovement = new Vector2(1,1);
			button.defaultColor = new Color(1f,1f,1f,1f);
			
			// Shown while tutorial flag 9 is set and 14 is not; locking sets flag 14, so the
			// unlock text appears until the first lock.
			if(GameData.tutorialFlags[9] == 1 && GameData.tutorialFlags[14] == 0)
			{
				UILabel tutLabel = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
				string tempText = LanguageModule.returnText(31);
				tutLabel.text = tempText;
			}
		}
		else
		{
			button.defaultColor = new Color(1f,1f,1f,0.6f);
			button.GetComponent<UIDragObject>().dragMovement = new Vector2(0,0);
			
		// Set only on locking, so the layout is saved when dragging ends, not when it starts.
		changedFlag = 1; //flag if state change to save it
		
			if(GameData.tutorialFlags[9] == 1 && GameData.tutorialFlags[14] == 0)
			{	
				GameData.tutorialFlags[14] = 1;
				UILabel tutLabel = tutPanel.transform.GetChild(0).GetComponent<UILabel>();
				string tempText = LanguageModule.returnText(32);
				tutLabel.text = tempText;
			}
		}
		}
		
		if(changedFlag > 0)setButtonPositions();
	}
	
	/// <summary>
	/// Cycles 0 to 1 to 2 and back to 0: mode 1 hides Buttons 2 and 3, mode 2 hides Buttons 0 and
	/// 1, mode 0 shows all five.
	/// </summary>
	void AccelToggle()
	{
		if(accelToggleState == 0)
		{
			accelToggleState = 1;
			
			controlScript.accel = PlayerScript.ControlsB.AccelFlip;
			Buttons[0].gameObject.SetActive(true);
			Buttons[1].gameObject.SetActive(true);
			Buttons[2].gameObject.SetActive(false);
			Buttons[3].gameObject.SetActive(false);
			Buttons[4].gameObject.SetActive(true);
		}
		else if(accelToggleState == 1)
		{
			accelToggleState = 2;
			
			controlScript.accel = PlayerScript.ControlsB.AccelSpeed;
			Buttons[0].gameObject.SetActive(false);
			Buttons[1].gameObject.SetActive(false);
			Buttons[2].gameObject.SetActive(true);
			Buttons[3].gameObject.SetActive(true);
			Buttons[4].gameObject.SetActive(true);
		}
		else if(accelToggleState == 2)
		{
			accelToggleState = 0;
			
			controlScript.accel = PlayerScript.ControlsB.none;
			Buttons[0].gameObject.SetActive(true);
			Buttons[1].gameObject.SetActive(true);
			Buttons[2].gameObject.SetActive(true);
			Buttons[3].gameObject.SetActive(true);
			Buttons[4].gameObject.SetActive(true);
		}
	}
}
