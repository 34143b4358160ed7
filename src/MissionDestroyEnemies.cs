/*
 * Tracks a destroy mission whose enemy and static target counters are lowered from outside. Each
 * frame the objective text is refreshed, and once both counts reach zero the game freezes, the
 * cursor is freed, an achievement is unlocked for logged-in players and the completion object is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDestroyEnemies : MonoBehaviour 
{
	public int enemiesCount;
    public int StaticTargets;
	public GameObject MissionComplete;
	public GameObject MissionObjGui;
	
	Text MissionObjectivesText;
	
	// Use this for initialization
	void Start () {
		if(enemiesCount >= 0)
			MissionObjGui.GetComponent<Text>().text = enemiesCount + " enemies remains";
        // When both counts are set, the targets line is written last and so is the one shown.
        if (StaticTargets >= 0)
            MissionObjGui.GetComponent<Text>().text = StaticTargets + " targets remains";
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(enemiesCount > 0)
			MissionObjGui.GetComponent<Text>().text = enemiesCount + " enemies remains";
        if (StaticTargets > 0)
            MissionObjGui.GetComponent<Text>().text = StaticTargets + " targets remains";

		if(enemiesCount <= 0 && StaticTargets <= 0)
		{
            Time.timeScale = 0.0f;
			Screen.lockCursor = false;

            UnlockAchievement20enemies();

			MissionComplete.SetActive(true);
			// Removing this component stops Update, so completion happens once.
			Destroy(this);
		}
	}

    public void UnlockAchievement20enemies() {

        if (!Idnet.User.LoggedIn()) return;

        Idnet.AchievementUnlocker achievement = new Idnet.AchievementUnlocker("Dangerous", "84a33b07fef47502b97b"); 
        Idnet.I.UnlockAchievement(achievement, null);
                
    }

    public void StaticTargetDestroyed()
    {
        StaticTargets--;
    }

	public void enemyDestroyed() {

        Debug.Log("destroyed");

		enemiesCount--;
	}
}
