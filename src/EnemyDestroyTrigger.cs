using UnityEngine;

public class EnemyDestroyTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy (){
		// Each destroyed enemy lowers the mission count; this needs a MissionManager object in the
		// scene.
		GameObject.Find("MissionManager").GetComponent<MissionDestroyEnemies>().enemiesCount--;
	}
}
