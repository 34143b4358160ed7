/*
 * Reacts to a Bullet-tagged object entering this target's trigger: both take lethal damage.
 */
using UnityEngine;

public class StatickTargetDestructable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider _other){
		if(_other.gameObject.tag == "Bullet"){
			// Health is read before the damage below, so the mission count drops only for a
			// StarAlliance target that was already at zero health.
			if(gameObject.GetComponent<Game.object_Parameters>().ObjectTeam == Game.Teams.StarAlliance && gameObject.GetComponent<Game.object_Parameters>().ObjectHealth <= 0){
				GameObject.Find("MissionManager").GetComponent<MissionDestroyEnemies>().StaticTargets--;
			}
			gameObject.GetComponent<Game.object_Parameters>().TakeDamage(9999.0f);
			_other.gameObject.GetComponent<Game.object_Parameters>().TakeDamage(9999.0f);
		}
	}
}
