/*
 * Marks an enemy on screen: Start detaches the marker from the enemy it was placed under and
 * remembers that parent, and Update puts a 64-pixel texture at the enemy's screen x and at a
 * height set by the vertical gap to the player, or destroys the marker once either is gone.
 */
using UnityEngine;

public class gui_EnemyMarker : MonoBehaviour 
{
	Transform	_enemy;
	Transform	_player;
	
	GUITexture	_gt;
	
	Vector2		_pointToMarker;
	
	// Use this for initialization
	void Start () {
		_enemy = transform.parent;
		_player = GameObject.Find("Player").transform;
		transform.parent = null;
		transform.position = Vector3.zero + new Vector3(0, 0, 2);
		transform.rotation = Quaternion.identity;
		
		_gt = GetComponent<GUITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		if(_enemy == null || _player == null)
		{
			Destroy(gameObject);
		}
		else
		{
			_pointToMarker = Camera.main.WorldToScreenPoint(_enemy.position + new Vector3(0, 0, 1));
			// An enemy 20 units above the player puts the marker at y 120; enemies below the
			// player clamp to 0.
			_pointToMarker = new Vector2(_pointToMarker.x, -(_player.position.y - _enemy.position.y)*6f);
			
			_gt.pixelInset = new Rect(Mathf.Clamp(_pointToMarker.x, 0, Screen.width - 64), Mathf.Clamp(_pointToMarker.y, 0, Screen.height - 64), 64, 64);
		}
	}
}
