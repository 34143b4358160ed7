/*
 * Tracks enemy kills and score for a survival round, shows both on a UI Text, and unlocks Idnet
 * achievements at set kill counts. Other code calls enemyDestroyed once per kill, which raises the
 * count, unlocks any achievement whose threshold was just reached, and adds 50 points. Start and
 * Update rebuild the on-screen text from the two fields, so the display catches up with them by
 * the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Idnet;

public class SurvivalCounter : MonoBehaviour
{
        // Count Enemies ,Mission Object Gui(OnScreen)
        public int enemiesCount;
	    /// <summary>
	    /// Begins at its Inspector value and gains 50 per kill, so 12 kills from zero give 600.
	    /// </summary>
	    public int score;
        /// <summary>
        /// Must carry a Text component, which Start and Update look up again on every redraw.
        /// </summary>
        public GameObject MissionObjGui;

    private Text MissionObjectivesText;

    // Use this for initialization
    void Start()
    {
        // True for any non-negative count, so the text is drawn at start even with zero kills, a
        // case Update skips because it only redraws once the count is above zero.
        if (enemiesCount >= 0)
        {

            // Display Amount of Enemies
            MissionObjGui.GetComponent<Text>().text = enemiesCount + " enemies killed" + "\nScore: " + score;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Check to see if need to display text or not
        if (enemiesCount > 0) {

            // Display Amount of Enemies
            MissionObjGui.GetComponent<Text>().text = enemiesCount + " enemies killed" + "\nScore: " + score;

        }
    }


    /// <summary>
    /// Each UnlockAchievement method does nothing unless the player is logged in, then sends one
    /// achievement, a title and key pair, through Idnet.I.
    /// </summary>
    public void UnlockAchievement5enemies()
    {
        // Without a login the unlock is simply dropped, and since each threshold matches only
        // once, a later kill does not retry it.
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Dangerous", "84a33b07fef47502b97b"); 
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement10enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Brutal", "d1caf1499f8259cdba3c");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement15enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Ace Pilot", "a9b2b76717d2c34ce2bf");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement20enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Ace Of Aces", "41badb58c09d45c3ac8f");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement30enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Give 'em Hell", "1a72bf5d1b60d331c46d");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement40enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Destroyer", "93ea334c771aa93b1db2");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement50enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Five Stars", "045f995c3cba3c0cd7c7");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement60enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Aerial Raider", "b5cd322c41483faaf88d");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement70enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Scythe of Death", "b92e3c8a1bffec465d78");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement85enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("God Of War", "1d20ffa7650d8e92908b");
        Idnet.I.UnlockAchievement(achievement);
    }

    public void UnlockAchievement100enemies()
    {
        if (!User.LoggedIn())
            return;

        AchievementUnlocker achievement = new AchievementUnlocker("Insane", "959c02c1793c3e57fd74");
        Idnet.I.UnlockAchievement(achievement);
    }


    /// <summary>
    /// Checks run after the increment, so the fifth call is the one that unlocks the first
    /// achievement.
    /// </summary>
    public void enemyDestroyed()
    {
		enemiesCount += 1;
		// Thresholds are 5, 10, 15, 20, then every 10 up to 70, then 85 and 100; counts in between
		// or above 100 unlock nothing.
		if (enemiesCount == 5) UnlockAchievement5enemies ();
		if (enemiesCount == 10) UnlockAchievement10enemies();
        if (enemiesCount == 15) UnlockAchievement15enemies();
        if (enemiesCount == 20) UnlockAchievement20enemies();
        if (enemiesCount == 30) UnlockAchievement30enemies();
		if (enemiesCount == 40) UnlockAchievement40enemies();
		if (enemiesCount == 50) UnlockAchievement50enemies();
		if (enemiesCount == 60) UnlockAchievement60enemies();
		if (enemiesCount == 70) UnlockAchievement70enemies();
		if (enemiesCount == 85) UnlockAchievement85enemies();
		if (enemiesCount == 100) UnlockAchievement100enemies();
		score += 50;
	}

}
