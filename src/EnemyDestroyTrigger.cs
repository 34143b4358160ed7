using UnityEngine;

public class EnemyDestroyTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy (){
		// Each destroyed enemy lowers the mission count, while a MissionManager is still in the
		// scene.
		GameObject manager = GameObject.Find("MissionManager");
		if (manager != null)
			manager.GetComponent<MissionDestroyEnemies>().enemiesCount--;
	}
}
