using UnityEngine;

public class game_DestroyOnTime : MonoBehaviour {

	public float TimeToDestroy = 3f;

	// Update is called once per frame
	void Update () {
		// Counts down in scaled time, so a time scale of 0 keeps the object alive.
		TimeToDestroy -= Time.deltaTime;
		if (TimeToDestroy <= 0f) Destroy(gameObject);
	}
}
