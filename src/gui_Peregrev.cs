/*
 * Draws the player's Peregrev value as a bar along the top-left of the screen, tinting it and
 * easing its width toward the current value each frame.
 */
using UnityEngine;

public class gui_Peregrev : MonoBehaviour
{
	GUITexture _bg, _bar, _fg;
	player_Controls _pc;
	Color _defaultColor;


	// Use this for initialization
	void Start ()
	{
		_pc = GameObject.Find("Player").GetComponent<player_Controls>();

		_fg = GetComponent<GUITexture>();
		_bg = transform.FindChild("BG").GetComponent<GUITexture>();
		_bar = transform.FindChild("Bar").GetComponent<GUITexture>();

		_fg.pixelInset = new Rect(0f, Screen.height - 40, 250f, 40f);
		_bg.pixelInset = new Rect(5f, Screen.height - 20, 240f, 20f);
		_bar.pixelInset = new Rect(5f, Screen.height - 20, 0f, 20f);

		_defaultColor = _bar.color;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_pc != null)
		{
			// Green drops by a third of the value and blue by a sixth, so the bar shifts colour as
			// the value rises.
			_bar.color = _defaultColor + new Color(0f, - _pc.Peregrev / 3f, - _pc.Peregrev / 6f, 0f);
			// Width eases toward the value times 240 at 100 pixels per second: a value of 0.5
			// targets 120 pixels, reached from empty in 1.2 s.
			_bar.pixelInset = new Rect(5f, Screen.height - 20, Mathf.MoveTowards(_bar.pixelInset.width, _pc.Peregrev * 240f, Time.deltaTime * 100f), 20f);
		}
	}
}
