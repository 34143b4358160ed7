/*
 * Positions a legacy GUITexture or GUIText from string expressions set in the inspector, so sizes
 * and positions can follow the screen resolution. Start turns ObjectCoordinates into a vector
 * through ParseExpression, then uses x and y as the pixel inset or offset and z as the transform
 * depth, while the width and height expressions size a texture.
 */
namespace Game
{
	using UnityEngine;
	
	public class gui_Improved : MonoBehaviour {
		public string			TextureWidth;
		public string			TextureHeight;
		public GUICoordinates 	ObjectCoordinates;
		
		// Use this for initialization
		void Start () {
			Vector3 Cords = GUICoordinatesToVector3(ObjectCoordinates);
			
			if(GetComponent<GUITexture>() != null){
				GUITexture GuiTex = GetComponent<GUITexture>();
				GuiTex.pixelInset = new Rect(
                    Cords.x,
                    Cords.y,
                    ParseExpression(TextureWidth, false),
                    ParseExpression(TextureHeight, false));
				
				GuiTex.transform.position = new Vector3(0.0f, 0.0f, Cords.z);
			}
			if(GetComponent<GUIText>() != null){
				GUIText GuiTex = GetComponent<GUIText>();
				GuiTex.pixelOffset = new Vector2(Cords.x, Cords.y);
				
				GuiTex.transform.position = new Vector3(0.0f, 0.0f, Cords.z);
			}		
		}
		
		Vector3 GUICoordinatesToVector3(GUICoordinates _cords){
			return new Vector3(
				ParseExpression(_cords.x, true),
				ParseExpression(_cords.y, true),
				ParseExpression(_cords.z, true));
		}
		
		int ParseExpression(string _expression, bool _replaceTexSize){
			
			// Screen names become the current resolution before evaluation; with an 800-wide
			// screen and TextureWidth "64", "Screen.width - Texture.width" becomes "800 - 64" and
			// gives 736.
			_expression = _expression.Replace("Screen.width", Screen.width.ToString());
			_expression = _expression.Replace("Screen.height", Screen.height.ToString());
			
			if(_replaceTexSize){
				// The texture sizes are evaluated with the flag off, so the nested call does not
				// substitute texture names again.
				_expression = _expression.Replace("Texture.width", ParseExpression(TextureWidth, false).ToString());
				_expression = _expression.Replace("Texture.height", ParseExpression(TextureHeight, false).ToString());
			}
			
			NCalc.Expression exp = new NCalc.Expression(_expression);
			
			// A fractional result is cut to whole pixels.
			return (int)System.Convert.ToDouble(exp.Evaluate());
		}
	}
}
