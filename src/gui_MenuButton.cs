/*
 * Lays out and labels one main-menu button made of a GUITexture and a child GUIText named Text,
 * placed around the screen centre by ButtonType. Awake sets the pixel inset, positions the label
 * on it and picks English or Russian text; Start hides OptionsPanel, which the Options button
 * toggles on click, while other types start a game, set quality or quit.
 */
using UnityEngine;

public class gui_MenuButton : MonoBehaviour {
	
	public enum MBType{
		NewGame,
		Options,
		Exit,
		OptionsPanel,
		GraphicsBest,
		GraphicsNormal,
		GraphicsBad
	}
	public MBType ButtonType;
	
	GUITexture	_gt;
	GUIText		_gtt;
	
	GameObject _op;
	
	void Awake () {		
        // Language is forced to 0 before it is read below, so the English labels are the ones
        // chosen.
        PlayerPrefs.SetInt("Language", 0);


		try{
			_gt = GetComponent<GUITexture>();
		}catch{
			Debug.Log("No GUITexture on " + gameObject.name);
		}
		_gtt = transform.FindChild("Text").GetComponent<GUIText>();
		
		if(ButtonType == MBType.NewGame){
			// Menu buttons are 170 by 40 and centred in x; on a 1024 by 768 screen Play sits at
			// (427, 434), Settings at (427, 384) and Quit at (427, 334), with larger y higher on
			// screen.
			_gt.pixelInset = new Rect(
				Screen.width/2	- 85, 
                (Screen.height/2) + 50, 
                170, 40);
		}else if(ButtonType == MBType.Options){
			_gt.pixelInset = new Rect(
				Screen.width/2	- 85, 
                Screen.height/2, 
                170, 40);
		}else if(ButtonType == MBType.Exit){
			_gt.pixelInset = new Rect(
				Screen.width/2	- 85, 
                (Screen.height/2) - 50, 
                170, 40);
		}else if(ButtonType == MBType.OptionsPanel){
			// The panel spans from centre+100 to centre+500 in x, so the graphics buttons at
			// centre+220 to centre+390 sit inside it.
			_gt.pixelInset = new Rect(
				Screen.width/2	+ 100, 
                (Screen.height/2) - 200, 
                400, 400);
		}else if(ButtonType == MBType.GraphicsBest){
			_gt.pixelInset = new Rect(
				Screen.width/2	+ 220, 
                (Screen.height/2) + 50, 
                170, 40);
		}else if(ButtonType == MBType.GraphicsNormal){
			_gt.pixelInset = new Rect(
				Screen.width/2	+ 220, 
                Screen.height/2, 
                170, 40);
		}else if(ButtonType == MBType.GraphicsBad){
			_gt.pixelInset = new Rect(
				Screen.width/2	+ 220, 
                (Screen.height/2) - 50, 
                170, 40);
		}
		
		if(ButtonType != MBType.OptionsPanel)
		{
			// The label is centred on its button, while the panel's label sits 20 pixels below the
			// panel's top edge.
			_gtt.pixelOffset = new Vector2(
                _gt.pixelInset.x + (_gt.pixelInset.width/2), 
                _gt.pixelInset.y + (_gt.pixelInset.height/2));
		}else{
			_gtt.pixelOffset = new Vector2(
				_gt.pixelInset.x + (_gt.pixelInset.width/2), 
				_gt.pixelInset.y + _gt.pixelInset.height - 20);
		}
        
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            if (ButtonType == MBType.NewGame)
            {
                _gtt.text = "Play";
            }
            else if (ButtonType == MBType.Options)
            {
                _gtt.text = "Settings";
            }
            else if (ButtonType == MBType.Exit)
            {
                _gtt.text = "Quit";
            }
            else if (ButtonType == MBType.OptionsPanel)
            {
                _gtt.text = "Graphics quality";
            }
            else if (ButtonType == MBType.GraphicsBest)
            {
                _gtt.text = "Best";
            }
            else if (ButtonType == MBType.GraphicsNormal)
            {
                _gtt.text = "Good";
            }
            else if (ButtonType == MBType.GraphicsBad)
            {
                _gtt.text = "Bad";
            }
        }
        else
        {
            if (ButtonType == MBType.NewGame)
            {
                _gtt.text = "Играть";
            }
            else if (ButtonType == MBType.Options)
            {
                _gtt.text = "Настройки";
            }
            else if (ButtonType == MBType.Exit)
            {
                _gtt.text = "Выход";
            }
            else if (ButtonType == MBType.OptionsPanel)
            {
                _gtt.text = "Качество графики";
            }
            else if (ButtonType == MBType.GraphicsBest)
            {
                _gtt.text = "Наилучшее";
            }
            else if (ButtonType == MBType.GraphicsNormal)
            {
                _gtt.text = "Хорошее";
            }
            else if (ButtonType == MBType.GraphicsBad)
            {
                _gtt.text = "Плохое";
            }
        }
	}
	
	void Start(){
		// Start runs after every Awake in the scene, so the panel is already laid out when hidden;
		// GameObject.Find only finds active objects, so the panel must start active.
		if(ButtonType == MBType.Options){
			_op = GameObject.Find("OptionsPanel");
			_op.SetActive(false);
		}
	}
	
	void OnMouseEnter(){
		// The tint is added on enter and removed on exit, so the colour returns only when each
		// enter is followed by an exit.
		_gt.color += new Color(0, 0.1f, 0, 0);
	}
	
	void OnMouseExit(){
		_gt.color -= new Color(0, 0.1f, 0, 0);
	}
	
	void OnMouseDown(){
		if(ButtonType == MBType.NewGame)
		{
			Application.LoadLevel(1);
		}else if(ButtonType == MBType.Options){
			// Only the Options button has _op set, and each click shows or hides the panel.
			_op.SetActive(!_op.activeSelf);
		} else if(ButtonType == MBType.GraphicsBad){
			QualitySettings.SetQualityLevel(0);
            
        }else if(ButtonType == MBType.GraphicsNormal){
			QualitySettings.SetQualityLevel(1);
			
		}else if(ButtonType == MBType.GraphicsBest){
			QualitySettings.SetQualityLevel(2);
		}else if(ButtonType == MBType.Exit){
			Application.Quit();
		}
	}


    /// <summary>
    /// Reads the stored language, which Awake in any menu button resets to 0.
    /// </summary>
    public static int GetLanguage()
    {
        return PlayerPrefs.GetInt("Language");
    }
}
