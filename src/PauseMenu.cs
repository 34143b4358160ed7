/*
 * Toggles a pause state with the P key and draws an immediate-mode pause menu while paused.
 * Pausing sets Time.timeScale and the audio volume to zero, resuming sets both back to one, and
 * guiLayout selects the page OnGUI draws: 0 main, 1 configuration, 2 instructions.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	
	public GUISkin Skin;
	
	public string mainMenuSceneName;
	
	public Font pauseMenuFont;
	public Texture leftSideTexture;
	
	private int guix;
	private int guiy;
	
	private bool pauseEnabled;
	
	private float guiLayout;
	
	bool showGraphicsDropDown;
	
	// Use this for initialization
	void Start () {
		pauseEnabled = false;
		
		// Time.timeScale persists across scene loads, so each scene with this menu starts running
		// and audible.
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(pauseEnabled)
		{
			Screen.lockCursor = false;
		}
		
		if(Input.GetKeyDown("p"))
		{
			if(pauseEnabled)
			{
				pauseEnabled = false;
				
				Time.timeScale = 1.0f;
				
				AudioListener.volume = 1.0f;
				
				// Resuming with P also returns to the main page, so the next pause opens there.
				guiLayout = 0;
			}
			else if(!pauseEnabled && Time.timeScale == 1.0f)
			{
				pauseEnabled = true;
				
				AudioListener.volume = 0.0f;
				Time.timeScale = 0.0f;
			}
		}
	}
	
	void OnGUI()
	{
		// OnGUI can run several times per frame, and the skin and fonts are assigned on each call
		// before drawing.
		GUI.skin = Skin;
		
		GUI.skin.box.font = pauseMenuFont;
		GUI.skin.button.font = pauseMenuFont;
		
		if(pauseEnabled)
		{
			if(guiLayout == 0)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Pause Menu: ");
				
				// Buttons are 250 by 50 and centred horizontally; on a 1024-wide screen they start
				// at x 387, stacked 50 pixels apart.
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 - 50, 250, 50), "Resume"))
				{
					pauseEnabled = false;
					
					Time.timeScale = 1.0f;
				
					AudioListener.volume = 1.0f;
					
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2, 250, 50), "Instructions"))
				{
						guiLayout = 2;
				}
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 + 50, 250, 50), "Config"))
				{
					guiLayout = 1;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 + 100, 250, 50), "Main Menu"))
				{
					Application.LoadLevel(0);
				}
			}
			
			if(guiLayout == 1)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Configuration: ");
				
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 - 50, 250, 50), "...Back"))
				{
					guiLayout = 0;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2, 250, 50), "Graphics - low"))
				{
					QualitySettings.currentLevel = QualityLevel.Fast;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 + 50, 250, 50), "Graphics - normal"))
				{
					QualitySettings.currentLevel = QualityLevel.Good;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 + 100, 250, 50), "Graphics - good"))
				{
					QualitySettings.currentLevel = QualityLevel.Fantastic;
				}
			}
			
			if(guiLayout == 2)
			{
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Instructions: ");
				
				
				if(GUI.Button(new Rect(Screen.width / 2 - 125, Screen.height / 2 + 100, 250, 50), "...Back"))
				{
					guiLayout = 0;
				}
				
				GUI.Box(new Rect(0, Screen.height/2, Screen.width, 90), "Use mouse for plane controls\nPress W and S to change speed\nPress left mouse button to shoot\nPress A and D buttons to rotate your plane");
			}
		}
	}
}
