/*
 * Draws a 12-pixel cursor texture centred on the mouse, moving it after the other updates each
 * frame.
 */
using UnityEngine;

public class gui_Cursor : MonoBehaviour 
{
	GUITexture _gt;

	// Use this for initialization
	void Start () {
		_gt = GetComponent<GUITexture>();
	}
	
	void LateUpdate () {
		_gt.pixelInset = new Rect(Input.mousePosition.x - 6, Input.mousePosition.y - 6, 12, 12);
	}
}
