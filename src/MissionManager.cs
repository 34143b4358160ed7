/*
 * Unlocks the game's three achievements through Idnet and loads scenes by build index. Each unlock
 * is silently skipped when no user is logged in. The callback argument is null, so the result of
 * an unlock is not handled.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void UnlockAchievement1Mission()
	{
		if (!Idnet.User.LoggedIn())
		{
			return;
		}

		Idnet.AchievementUnlocker achievementUnlocker = new Idnet.AchievementUnlocker("Survivor", "ACHIEVEMENT_KEY_1");

		Idnet.I.UnlockAchievement(achievementUnlocker, null);
	}

	public void UnlockAchievement2Mission()
	{
		if (!Idnet.User.LoggedIn())
		{
			return;
		}
		Idnet.AchievementUnlocker achievementUnlocker = new Idnet.AchievementUnlocker("Good Pilot", "ACHIEVEMENT_KEY_2");
		
		Idnet.I.UnlockAchievement(achievementUnlocker, null);
	}
	public void UnlockAchievement3Mission()
	{
		if (!Idnet.User.LoggedIn())
		{
			return;
		}
		Idnet.AchievementUnlocker achievementUnlocker = new Idnet.AchievementUnlocker("A New Hope", "ACHIEVEMENT_KEY_3");
		
		Idnet.I.UnlockAchievement(achievementUnlocker, null);
	}
	public void LoadLevel (int sceneIndex)
	{
		// The index is the scene's position in the build settings.
		Application.LoadLevel(sceneIndex);
	}

}
