/*
 * Exercises flight in the survival scene: speed, steering, gun heat, bullet hits and lifetime,
 * enemy waves, enemy behaviour, screen markers, damage and the HUD texts. Calm, Enemy and Rock set
 * up the scene and the props each test needs. Host.Run advances fixed steps at 50 a second, so
 * every expected value is counted in steps.
 */
using System.Linq;
using Game;
using UnityEngine;
using Xunit;

public class FlightTests
{
	/// <summary>Survival, whose player has control from the start, with the waves stopped.</summary>
	static player_Controls Calm()
	{
		Play.Open(4);
		Play.Get<SpawnManager>("SpawnManager").enabled = false;
		Host.Run(1);
		return Play.Get<player_Controls>("Player");
	}

	/// <summary>
	/// Clones the spawner's enemy prefab directly, so tests can place enemies while the waves stay
	/// off.
	/// </summary>
	static GameObject Enemy(Vector3 position, Quaternion rotation) =>
		(GameObject)Object.Instantiate(Play.Get<SpawnManager>("SpawnManager").enemy, position, rotation);

	/// <summary>
	/// A rock is a collider of radius 2 with default object parameters, so bullets can hit it and
	/// damage it.
	/// </summary>
	static GameObject Rock(Vector3 position)
	{
		GameObject rock = new GameObject("Rock");
		rock.transform.position = position;
		rock.AddComponent<Collider>().radius = 2f;
		rock.AddComponent<object_Parameters>();
		return rock;
	}

	/// <summary>
	/// Matches the exact name, so clones have to be looked up with their (Clone) suffix.
	/// </summary>
	static int Count(string name) => Host.Active().Count(g => g.name == name);

	[Fact]
	public void Flying()
	{
		player_Controls controls = Calm();
		Transform plane = controls.transform;
		Host.Run(50, new[] { "w" });
		// At 0.04 per step, as in the intro, 50 steps of W reach 5, and 150 steps stop at the cap
		// of 6. Then 300 steps of S bottom out at 1.
		Assert.Equal(5f, controls.MovingSpeed, 2);
		Host.Run(100, new[] { "w" });
		Assert.Equal(6f, controls.MovingSpeed);
		Host.Run(300, new[] { "s" });
		Assert.Equal(1f, controls.MovingSpeed);
		Host.Run(10, mouseX: 5f);
		Assert.True(plane.forward.x > 0.1f);
		Host.Run(10, new[] { "d" });
		Assert.True(plane.right.y < -0.1f);
		// The mouse input has moved the 12-pixel reticle 50 pixels right of the screen centre
		// (512, 384), so x = 512 + 50 - 6 = 556 and y = 384 - 6 = 378.
		Assert.Equal(new Rect(512 + 50 - 6, 384 - 6, 12, 12), Play.Get<GUITexture>("Reticle").pixelInset);

		Host.Run(1, leftButton: true);
		// One shot adds 0.1 heat. At that heat the bar is 2 pixels wide and its green is 1 - 0.1 /
		// 3.
		Assert.Equal(0.1f, controls.Peregrev, 3);
		Assert.Equal(controls.ShootPositions[0].position, GameObject.Find("Bullet(Clone)").transform.position);
		GUITexture bar = GameObject.Find("PeregrevFG").transform.FindChild("Bar").GetComponent<GUITexture>();
		Assert.Equal(2f, bar.pixelInset.width, 3);
		Assert.Equal(1f - 0.1f / 3f, bar.color.g, 3);
		Host.Run(9, leftButton: true);
		// Holding fire for 10 steps still gives only one bullet, so shots are more than 10 steps
		// apart. By step 12 a second bullet leaves from a muzzle more than a unit to the plane's
		// right.
		Assert.Equal(1, Count("Bullet(Clone)"));
		Host.Run(2, leftButton: true);
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		Assert.Equal(2, bullets.Length);
		Assert.True(Vector3.Dot(bullets[1].transform.position - plane.position, plane.right) > 1f);

		for (int i = 0; i < 400 && controls.Peregrev < 1f; i++) Host.Run(1, leftButton: true);
		// Once the heat reaches 1, holding the trigger for 100 more steps cools it to 0.5, which
		// is 0.005 per step.
		Assert.Equal(1f, controls.Peregrev);
		Host.Run(100, leftButton: true);
		Assert.Equal(0.5f, controls.Peregrev, 2);
	}

	[Fact]
	public void Bullets()
	{
		player_Controls controls = Calm();
		GameObject rock = Rock(new Vector3(0, 0, 0));
		Object.Instantiate(controls.Bullet, new Vector3(0, 0, -10), Quaternion.identity);
		Host.Run(1);
		// Bullets move 0.75 units a step along their forward axis, from z -10 to -9.25.
		Assert.Equal(-9.25f, GameObject.Find("Bullet(Clone)").transform.position.z, 3);
		Host.Run(9);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		// The bullet reaches the rock within 10 steps and takes 15 health, leaving 85.
		Assert.Equal(85f, rock.GetComponent<object_Parameters>().ObjectHealth);
		Host.Run(45);
		// The hit's explosion is still there 45 steps later and is gone within 6 more.
		Assert.Equal(1, Count("Explosion(Clone)"));
		Host.Run(6);
		Assert.Equal(0, Count("Explosion(Clone)"));

		// Once the rock has a BulletSplash, a hit spawns that effect and no explosion, and this
		// second hit brings health down to 70.
		rock.GetComponent<object_Parameters>().BulletSplash = controls.GetComponent<object_Parameters>().BulletSplash;
		Object.Instantiate(controls.Bullet, new Vector3(0, 0, -1.5f), Quaternion.LookRotation(new Vector3(1, 0, 0)));
		Host.Run(1);
		Assert.Equal(70f, rock.GetComponent<object_Parameters>().ObjectHealth);
		Assert.Equal(1, Count("BulletSplash(Clone)"));
		Assert.Equal(0, Count("Explosion(Clone)"));
		Host.Run(30);
		Assert.Equal(0, Count("BulletSplash(Clone)"));

		// A bullet that hits nothing still exists after 240 steps and is gone by 260, so its
		// lifetime ends between the two.
		Object.Instantiate(controls.Bullet, new Vector3(0, 500, 0), Quaternion.identity);
		Host.Run(240);
		Assert.Equal(1, Count("Bullet(Clone)"));
		Host.Run(20);
		Assert.Equal(0, Count("Bullet(Clone)"));
	}

	[Fact]
	public void Waves()
	{
		Play.Open(4);
		SpawnManager spawner = Play.Get<SpawnManager>("SpawnManager");
		// With the shorter spawnTime, one enemy appears at once at one of the six points. A second
		// arrives between steps 97 and 106, and there are still only three after 300 more steps.
		spawner.spawnTime = 10f;
		Vector3[] points = { spawner.pos1.position, spawner.pos2.position, spawner.pos3.position, spawner.pos4.position, spawner.pos5.position, spawner.pos6.position };
		Host.Run(1);
		GameObject first = GameObject.FindWithTag("Enemy");
		Assert.Contains(first.transform.position, points);
		Host.Run(95);
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Host.Run(10);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Host.Run(300);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		// Two steps after one enemy is destroyed, the count is back at three.
		Object.Destroy(first);
		Host.Run(2);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void EnemyAI()
	{
		Transform player = Calm().transform;
		npc_default hunter = Enemy(player.position + new Vector3(0, 0, 100), Quaternion.LookRotation(new Vector3(0, 0, -1))).GetComponent<npc_default>();
		npc_default turner = Enemy(player.position + new Vector3(500, 0, 0), Quaternion.identity).GetComponent<npc_default>();
		// Within 3 steps the enemy ahead targets the player and fires, and the one 500 units to
		// the side turns toward negative x, which is toward the player.
		Host.Run(3);
		Assert.Equal(player.gameObject, hunter.Target);
		Assert.True(Count("Bullet(Clone)") > 0);
		Host.Run(20);
		Assert.True(turner.transform.forward.x < -0.1f);

		Object.Destroy(hunter.gameObject);
		Object.Destroy(turner.gameObject);
		npc_default swerver = Enemy(new Vector3(0, 300, 0), Quaternion.identity).GetComponent<npc_default>();
		// A rock 30 units ahead makes this enemy pitch up within 20 steps.
		Rock(new Vector3(0, 300, 30));
		Host.Run(20);
		Assert.True(swerver.transform.forward.y > 0.05f);

		npc_default wanderer = Enemy(new Vector3(0, -300, 0), Quaternion.identity).GetComponent<npc_default>();
		wanderer.Agressive = false;
		wanderer.Task = AIState.MoveRandom;
		Host.Run(2);
		Vector3 offset = wanderer.MoveTarget - new Vector3(0, -300, 0);
		Assert.Null(wanderer.Target);
		// A passive wanderer takes no target. Its move point is within 90 units sideways and 30 to
		// 90 units above where it started.
		Assert.True(offset.x >= -90 && offset.x < 90 && offset.y >= 30 && offset.y < 90 && offset.z >= -90 && offset.z < 90);

		// Two enemies spawned 3.5 units apart collide, and both are destroyed in one step.
		GameObject a = Enemy(new Vector3(0, 600, 0), Quaternion.identity), b = Enemy(new Vector3(0, 600, 3.5f), Quaternion.identity);
		Host.Run(1);
		Assert.True(a == null && b == null);
	}

	[Fact]
	public void Markers()
	{
		Transform player = Calm().transform;
		GameObject enemy = Enemy(player.position + new Vector3(0, 10, 100), Quaternion.identity);
		Transform marker = enemy.transform.FindChild("Marker");
		Host.Run(1);
		// The marker detaches from its enemy and sits at (0, 0, 2), drawn where the enemy appears
		// on screen: x is 512 for an enemy straight ahead.
		Assert.Null(marker.parent);
		Assert.Equal(new Vector3(0, 0, 2), marker.position);
		Rect inset = marker.GetComponent<GUITexture>().pixelInset;
		Assert.Equal(512f, inset.x, 0);
		Assert.Equal(60f, inset.y, 1);
		enemy.transform.position += new Vector3(0, 200, 0);
		Host.Run(1);
		// With the enemy far above, the marker's y is clamped at 768 - 64 = 704.
		Assert.Equal(768f - 64f, marker.GetComponent<GUITexture>().pixelInset.y);
		Object.Destroy(enemy);
		Host.Run(2);
		// The marker is destroyed along with its enemy.
		Assert.True(marker == null);

		GameObject.Find("SpawnManager").GetComponent<SpawnManager>().enabled = true;
		Host.Run(1);
		Transform next = GameObject.FindWithTag("Enemy").transform;
		Host.Run(1);
		Transform nextMarker = GameObject.Find("Marker").transform;
		Object.Destroy(player.gameObject);
		Host.Run(2);
		// Destroying the player removes the markers but leaves the enemies alive.
		Assert.True(nextMarker == null && next != null);
	}

	[Fact]
	public void HealthAndDeath()
	{
		Calm();
		npc_default enemy = Enemy(new Vector3(0, 300, 0), Quaternion.identity).GetComponent<npc_default>();
		Host.Run(1);
		enemy.GetComponent<object_Parameters>().TakeDamage(100f);
		Host.Run(5);
		// 100 damage kills the enemy within 5 steps, leaving one explosion, 50 points and a
		// visible EnemyKilled notice.
		Assert.True(enemy == null);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Assert.Equal(50, Play.Get<SurvivalCounter>("SurvivalManager").score);
		Assert.True(Play.Get<GUIText>("EnemyKilled").color.a > 0.1f);

		Play.Open(1);
		Play.Get<SpawnManager>("SpawnManager").enabled = false;
		Host.Run(1);
		object_Parameters player = Play.Get<object_Parameters>("Player");
		ParticleSystem smoke = player.transform.FindChild("Model").FindChild("Smoke").GetComponent<ParticleSystem>();
		player.TakeDamage(50f);
		Host.Run(1);
		Assert.Equal(50f, player.ObjectHealth);
		// Smoke starts only once health is below 50: it is off at 50 and playing at 49.
		Assert.False(smoke.isPlaying);
		player.TakeDamage(1f);
		Host.Run(1);
		Assert.True(smoke.isPlaying);

		// 4 * 60 * 50 + 50 steps is 4 minutes and 1 second at 50 steps a second, so the end screen
		// reports 4 minutes and the Soldier rank.
		Host.Run(4 * 60 * 50 + 50);
		GameObject camera = GameObject.Find("Main Camera");
		player.TakeDamage(49f);
		Host.Run(1);
		Assert.True(player == null);
		Assert.Equal("You died!", GameObject.Find("TextDied").GetComponent<GUIText>().text);
		Assert.Equal("You survived 4 minutes.\n Your rank: Soldier.", GameObject.Find("TextOther").GetComponent<GUIText>().text);
		// Death removes these HUD objects, plays the GameOver clip, disables the pause menu and
		// stops time.
		Assert.All(new[] { "Reticle", "PeregrevFG", "EnemyKilled", "GetToField", "Canvas" }, hud => Assert.Null(GameObject.Find(hud)));
		Assert.Equal("GameOver", camera.GetComponent<AudioSource>().clip.name);
		Assert.True(camera.GetComponent<AudioSource>().isPlaying);
		Assert.False(camera.GetComponent<PauseMenu>().enabled);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void HudTexts()
	{
		Transform player = Calm().transform;
		GUIText tutorial = Play.Get<GUIText>("Tutorials");
		// The tutorial is blank up to step 97 and shows its first hint by step 100.
		Host.Run(97);
		Assert.Equal("", tutorial.text);
		Host.Run(3);
		Assert.Equal("MOVE THE MOUSE TO STEER, W AND S CHANGE SPEED", tutorial.text);
		Host.Run(100);
		// Its alpha stays near 0.75 while the hint shows, and the text object is gone by step 690.
		Assert.InRange(tutorial.color.a, 0.74f, 0.77f);
		Host.Run(90);
		Assert.InRange(tutorial.color.a, 0.74f, 0.77f);
		Host.Run(400);
		Assert.True(tutorial == null);

		GUIText warning = Play.Get<GUIText>("GetToField");
		player.position = new Vector3(700, 50, 0);
		Host.Run(10);
		// Outside the field at x 700, the warning fades in at 0.01 alpha a step, reaching 0.1
		// after 10. Back at x 0 it fades out within 20 steps.
		Assert.Equal(0.1f, warning.color.a, 3);
		player.position = new Vector3(0, 50, 0);
		Host.Run(20);
		Assert.True(warning.color.a <= 0f);
	}
}
