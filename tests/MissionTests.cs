/*
 * Covers the mission scenes reached from the menu: the destroy mission, the survival countdown,
 * achievement unlocks, survival score and rank, and the end screen buttons. Open goes through
 * scene 0, so a signed-in player carries into the mission. KillEnemy and KillPlayer deal 100
 * damage and then step, so the deaths are processed before anything is checked.
 */
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{
	/// <summary>Opens a scene from the menu, as a signed-in player or a guest, with the waves stopped.</summary>
	static void Open(int scene, string player = null)
	{
		// Loading from the menu after one step keeps the sign-in state that the menu set up.
		Play.Open(0, player);
		Host.Run(1);
		Host.Load(scene);
		Play.Get<SpawnManager>("SpawnManager").enabled = false;
		Host.Run(1);
	}

	static void KillEnemy()
	{
		GameObject enemy = (GameObject)Object.Instantiate(Play.Get<SpawnManager>("SpawnManager").enemy, new Vector3(0, 300, 0), Quaternion.identity);
		enemy.GetComponent<object_Parameters>().TakeDamage(100f);
		Host.Run(1);
	}

	static void KillPlayer()
	{
		Play.Get<object_Parameters>("Player").TakeDamage(100f);
		Host.Run(2);
	}

	[Fact]
	public void DestroyMission()
	{
		Open(2, "ace");
		MissionDestroyEnemies mission = Play.Get<MissionDestroyEnemies>("MissionManager");
		Text text = Play.Get<Text>("MissionText");
		// The mission counts static targets first and switches its text to enemies once both
		// targets are gone.
		Assert.Equal("2 targets remains", text.text);
		Play.Get<object_Parameters>("Target1").TakeDamage(100f);
		Host.Run(1);
		Assert.Equal(1, mission.StaticTargets);
		// A bullet placed 4 units short of Target2 hits it within 2 steps and removes it.
		Object.Instantiate(Play.Get<player_Controls>("Player").Bullet, GameObject.Find("Target2").transform.position + new Vector3(0, 0, -4), Quaternion.identity);
		Host.Run(2);
		Assert.Null(GameObject.Find("Target2"));
		Assert.Equal(0, mission.StaticTargets);
		Assert.Equal("3 enemies remains", text.text);

		KillEnemy();
		KillEnemy();
		Host.Run(1);
		Assert.Equal(1, mission.enemiesCount);
		Assert.Equal("1 enemies remains", text.text);
		Assert.Equal(1f, Time.timeScale);
		// Destroying any object that has an EnemyDestroyTrigger counts as a kill. This wreck
		// removes the last enemy and ends the mission: time stops, the cursor unlocks and one
		// achievement is recorded.
		new GameObject("Wreck").AddComponent<EnemyDestroyTrigger>();
		Object.Destroy(GameObject.Find("Wreck"));
		Host.Run(2);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Assert.True(GameObject.Find("MissionComplete") != null);
		Assert.Equal("Dangerous", Assert.Single(Idnet.I.Achievements).Name);
		Assert.Equal("84a33b07fef47502b97b", Idnet.I.Achievements[0].Key);
	}

	[Fact]
	public void SurviveMission()
	{
		Open(3);
		Text text = Play.Get<Text>("MissionText");
		Assert.Equal("60 seconds remains", text.text);
		// At 50 steps a second, 1500 steps take the count from 60 to 30. Five steps past the full
		// 3000, the mission ends at 0.
		Host.Run(50 * 30);
		Assert.Equal("30 seconds remains", text.text);
		Assert.Null(GameObject.Find("MissionComplete"));
		Host.Run(50 * 30 + 5);
		Assert.Equal("0 seconds remains", text.text);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Assert.True(GameObject.Find("MissionComplete") != null);
	}

	[Fact]
	public void MissionRewards()
	{
		Open(3);
		MissionManager manager = Play.Get<MissionManager>("MissionManager");
		manager.UnlockAchievement1Mission();
		// A guest unlocks nothing, while a signed-in player gets one achievement per call, in call
		// order.
		Assert.Empty(Idnet.I.Achievements);
		Open(3, "ace");
		manager = Play.Get<MissionManager>("MissionManager");
		manager.UnlockAchievement1Mission();
		manager.UnlockAchievement2Mission();
		manager.UnlockAchievement3Mission();
		Assert.Equal(new[] { "Survivor", "Good Pilot", "A New Hope" }, Idnet.I.Achievements.Select(a => a.Name));
		manager.LoadLevel(2);
		Host.Run(1);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Survival()
	{
		Open(4, "ace");
		SurvivalCounter counter = Play.Get<SurvivalCounter>("SurvivalManager");
		Text text = Play.Get<Text>("MissionText");
		Assert.Equal("0 enemies killed\nScore: 0", text.text);
		KillEnemy();
		Host.Run(1);
		Assert.Equal("1 enemies killed\nScore: 50", text.text);
		// Each kill is worth 50 points. One real kill plus 99 counted ones give the signed-in
		// player all eleven listed achievements, 5000 points and the Veteran rank.
		for (int kills = 1; kills < 100; kills++) counter.enemyDestroyed();
		Assert.Equal(new[] { "Dangerous", "Brutal", "Ace Pilot", "Ace Of Aces", "Give 'em Hell", "Destroyer", "Five Stars", "Aerial Raider", "Scythe of Death", "God Of War", "Insane" }, Idnet.I.Achievements.Select(a => a.Name));
		KillPlayer();
		Assert.Equal("You killed 100 enemies.\nYour score: 5000\nYour rank: Veteran.", GameObject.Find("TextOther").GetComponent<GUIText>().text);

		Open(4);
		for (int kills = 0; kills < 5; kills++) KillEnemy();
		// A guest's kills record no achievements. Five kills give 250 points and the Soldier rank.
		Assert.Empty(Idnet.I.Achievements);
		KillPlayer();
		Assert.Equal("You killed 5 enemies.\nYour score: 250\nYour rank: Soldier.", GameObject.Find("TextOther").GetComponent<GUIText>().text);
	}

	[Fact]
	public void EndScreen()
	{
		Open(4, "ace");
		KillEnemy();
		KillPlayer();
		GUIText submit = Play.Get<GUIText>("ButtonSubmit");
		// The submit label rests at half alpha and turns opaque under the mouse.
		Assert.Equal(0.5f, submit.color.a);
		submit.SendMessage("OnMouseEnter");
		Assert.Equal(1f, submit.color.a);
		submit.SendMessage("OnMouseExit");
		Assert.Equal(0.5f, submit.color.a);

		submit.SendMessage("OnMouseDown");
		// Submitting as the signed-in player records a single score of 50, from the one kill, and
		// opens the overlay.
		Assert.Equal(("ace", 50), Idnet.I.Scores.Single());
		Assert.True(Idnet.I.IsShowingGui());
		GameObject.Find("ButtonQuit").SendMessage("OnMouseDown");
		Host.Run(1);
		// While the overlay is open, Quit leaves scene 4 loaded.
		Assert.Equal(4, Application.loadedLevel);
		Idnet.I.CloseGui();
		GameObject.Find("ButtonLeaderboard").SendMessage("OnMouseDown");
		Assert.True(Idnet.I.IsShowingGui());
		Idnet.I.CloseGui();
		GameObject.Find("ButtonRestart").SendMessage("OnMouseDown");
		Host.Run(2);
		// Restart reloads scene 4 with the player back at 100 health.
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(100f, Play.Get<object_Parameters>("Player").ObjectHealth);

		Open(4);
		KillPlayer();
		GameObject.Find("ButtonSubmit").SendMessage("OnMouseDown");
		// A guest's submit records no score but still opens the overlay. Once the overlay is
		// closed, Quit returns to scene 0.
		Assert.Empty(Idnet.I.Scores);
		Assert.True(Idnet.I.IsShowingGui());
		Idnet.I.CloseGui();
		GameObject.Find("ButtonQuit").SendMessage("OnMouseDown");
		Host.Run(1);
		Assert.Equal(0, Application.loadedLevel);
	}
}
