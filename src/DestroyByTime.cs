using UnityEngine;

public class DestroyByTime : MonoBehaviour {

	public float lifetime;
	
	// Use this for initialization
	void Start () {
		// Destroys the object lifetime seconds after it spawns; a lifetime of 0 removes it at the
		// end of the frame.
		Destroy(gameObject, lifetime);
	}
}
