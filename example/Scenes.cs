// The game's scenes, built in code as the editor would have laid them out: the objects, names,
// components and inspector values that the scripts look up. Textures and sounds are blank
// placeholders.
using Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Install must run before the first load, as Program.cs does with Host.Load(0). Build then fills
/// whichever scene index is asked for, creating every object through Make.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The array index is the scene index. Application.LoadLevel(string) maps a name to its index
	/// with Array.IndexOf on this array, so a name left out here only logs the build-settings
	/// message and loads nothing.
	/// </summary>
	public static readonly string[] Names = { "MainMenu", "Flight", "MissionDestroy", "MissionSurvive", "Survival" };

	/// <summary>Hands the scenes to the engine, so that Application.LoadLevel loads them.</summary>
	public static void Install()
	{
		Host.SceneNames = Names;
		Host.BuildScene = Build;
	}

	/// <summary>
	/// Index 0 is the menu. Every other index, including any beyond 4, gets the shared flight
	/// scene, and Flight adds extras only for 1 (intro and free-flight text), 2 (destroy mission),
	/// 3 (survive mission) and 4 (survival).
	/// </summary>
	static void Build(int index)
	{
		if (index == 0) MainMenu();
		else Flight(index);
	}

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world position.
	/// Overwriting localPosition afterwards makes x, y and z an offset from the parent. For
	/// example, the camera made at (0, 3, -10) under the player at (0, 50, -300) lands at (0, 53,
	/// -310) while the player is unrotated.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	/// <summary>
	/// Only Text and GUIText components get the text; any other T is added without it. The game
	/// object is returned rather than the component, so callers can add more components to it.
	/// </summary>
	static GameObject Label<T>(string name, string text, Transform parent = null) where T : Component, new()
	{
		GameObject label = Make(name, parent);
		T component = label.AddComponent<T>();
		if (component is Text uiText) uiText.text = text;
		if (component is GUIText guiText) guiText.text = text;
		return label;
	}

	static void MainMenu()
	{
		MainMenuManager menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
		menu.MenuLayers = new[] { Label<Text>("MainLayer", "Main menu"), Label<Text>("MissionsLayer", "Missions: MissionDestroy, MissionSurvive, Survival") };
		// This is the empty "Name" label object, not a string.
		menu.name = Label<Text>("Name", "");
		Label<Text>("Login", "Login / Register");

		MenuButton("NewGame", gui_MenuButton.MBType.NewGame);
		MenuButton("Options", gui_MenuButton.MBType.Options);
		MenuButton("Exit", gui_MenuButton.MBType.Exit);
		// The three graphics buttons are children of OptionsPanel, so their activeInHierarchy
		// follows the panel's.
		Transform panel = MenuButton("OptionsPanel", gui_MenuButton.MBType.OptionsPanel).transform;
		MenuButton("GraphicsBest", gui_MenuButton.MBType.GraphicsBest, panel);
		MenuButton("GraphicsNormal", gui_MenuButton.MBType.GraphicsNormal, panel);
		MenuButton("GraphicsBad", gui_MenuButton.MBType.GraphicsBad, panel);
	}

	/// <summary>
	/// Each button is a GUITexture with a child GUIText named "Text". The gui_MenuButton is added
	/// last, after that child exists. The button is returned so it can serve as a parent.
	/// </summary>
	static GameObject MenuButton(string name, gui_MenuButton.MBType type, Transform parent = null)
	{
		GameObject button = Make(name, parent);
		button.AddComponent<GUITexture>();
		Label<GUIText>("Text", "", button.transform);
		button.AddComponent<gui_MenuButton>().ButtonType = type;
		return button;
	}

	static void Flight(int index)
	{
		// The explosion, splash and bullet templates come first because the bullet, the planes and
		// the targets hold references to them.
		GameObject explosion = Make("Explosion");
		explosion.AddComponent<ParticleSystem>().Play();
		explosion.AddComponent<DestroyByTime>().lifetime = 1f;
		Host.Prefab(explosion);

		GameObject splash = Make("BulletSplash");
		splash.AddComponent<game_DestroyOnTime>().TimeToDestroy = 0.5f;
		Host.Prefab(splash);

		GameObject bullet = Make("Bullet");
		bullet.tag = "Bullet";
		// The bullet is a trigger sphere of radius 0.25.
		Collider bulletCollider = bullet.AddComponent<Collider>();
		bulletCollider.radius = 0.25f;
		bulletCollider.isTrigger = true;
		bullet.AddComponent<object_Parameters>().ObjectType = ObjectTypes.Bullet;
		bullet.AddComponent<object_Bullet>().Explosion = explosion;
		Host.Prefab(bullet);

		GameObject enemy = Plane("Enemy", Teams.StarAlliance, explosion, splash);
		enemy.tag = "Enemy";
		// FindChild searches direct children only, which is why Plane puts "Model" straight under
		// the plane.
		enemy.transform.FindChild("Model").gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Shot", length = 0.2f };
		npc_default npc = enemy.AddComponent<npc_default>();
		npc.Agressive = true;
		npc.MovingSpeed = 4f;
		npc.RotationSpeed = 30f;
		npc.Bullet = bullet;
		npc.ShootPositions = Guns(enemy);
		GameObject marker = Make("Marker", enemy.transform);
		marker.AddComponent<GUITexture>();
		marker.AddComponent<gui_EnemyMarker>();
		// The spawner below receives this same enemy object as its template.
		Host.Prefab(enemy);

		GameObject player = Plane("Player", Teams.Rebels, explosion, splash);
		player.tag = "Player";
		// Raycast skips a sphere that contains the ray's origin. The player's own radius-2
		// collider therefore doesn't block rays cast from inside it.
		player.transform.position = new Vector3(0, 50, -300);
		player.GetComponent<object_Parameters>().SHIT = new AudioClip { name = "GameOver", length = 3f };
		Make("Smoke", player.transform.FindChild("Model")).AddComponent<ParticleSystem>();
		player_Controls controls = player.AddComponent<player_Controls>();
		controls.Bullet = bullet;
		controls.ShootPositions = Guns(player);

		// player_Controls.Start reads this camera's local position and rotation through
		// Camera.main as its seat, so the camera has to carry the MainCamera tag and be a child of
		// the player.
		GameObject camera = Make("Main Camera", player.transform, 0, 3, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<PauseMenu>().mainMenuSceneName = Names[0];
		// Each team lists only itself as a friend.
		camera.AddComponent<game_Parameters>().GameTeams = new[]
		{
			new Team { Name = "Rebels", AssociatedWith = Teams.Rebels, Friends = new[] { Teams.Rebels } },
			new Team { Name = "Star Alliance", AssociatedWith = Teams.StarAlliance, Friends = new[] { Teams.StarAlliance } },
		};
		game_CinematicSystem cinematics = camera.AddComponent<game_CinematicSystem>();
		// Only free flight (index 1) gets the intro cinematic.
		if (index == 1) cinematics.CinematicScenes.Add(Intro(player.transform));
		camera.AddComponent<game_DialogueSystem>();

		Make("GUI_Strokes").AddComponent<GUITexture>();
		GameObject dialogue = Make("GUI_Dialogue");
		dialogue.AddComponent<GUITexture>();
		Make("Dialogue_Avatar", dialogue.transform).AddComponent<GUITexture>();
		Label<GUIText>("Dialogue_Name", "", dialogue.transform);
		Label<GUIText>("Dialogue_Text", "", dialogue.transform);

		GameObject reticle = Make("Reticle");
		reticle.AddComponent<GUITexture>();
		reticle.AddComponent<gui_Cursor>();
		GameObject peregrev = Make("PeregrevFG");
		peregrev.AddComponent<GUITexture>();
		Make("BG", peregrev.transform).AddComponent<GUITexture>();
		// The bar is opaque white, unlike the GUITexture default of half-alpha grey.
		Make("Bar", peregrev.transform).AddComponent<GUITexture>().color = new Color(1f, 1f, 1f, 1f);
		peregrev.AddComponent<gui_Peregrev>();
		gui_Text tutorials = Label<GUIText>("Tutorials", "").AddComponent<gui_Text>();
		tutorials.Delay = 2f;
		tutorials.EngText = "Move the mouse to steer, W and S change speed";
		gui_Text enemyKilled = Label<GUIText>("EnemyKilled", "").AddComponent<gui_Text>();
		enemyKilled.Delayable = false;
		enemyKilled.DestroyedP = true;
		enemyKilled.EngText = "Enemy destroyed";
		gui_Text getToField = Label<GUIText>("GetToField", "").AddComponent<gui_Text>();
		getToField.Delayable = false;
		getToField.EngText = "Get back to the battlefield!";

		GameObject canvas = Make("Canvas");
		canvas.AddComponent<Canvas>();
		// Only free flight starts with mission text. The missions and survival are given this
		// label as MissionObjGui to fill.
		GameObject missionText = Label<Text>("MissionText", index == 1 ? "Free flight: stay alive" : "", canvas.transform);
		GameObject radar = Make("Radar");
		radar.AddComponent<GUITexture>();
		gui_Improved radarPlace = radar.AddComponent<gui_Improved>();
		// Width and height use the same expression, so the radar is square; on the 1024-pixel-wide
		// screen that gives 128 pixels.
		radarPlace.TextureWidth = "Screen.width / 8";
		radarPlace.TextureHeight = "Screen.width / 8";
		radarPlace.ObjectCoordinates = new GUICoordinates { x = "Screen.width - Texture.width - 10", y = "Screen.height - Texture.height - 50", z = "1" };

		GameObject endGame = Make("EndGame");
		endGame.AddComponent<GUITexture>();
		Label<GUIText>("TextDied", "", endGame.transform);
		Label<GUIText>("TextOther", "", endGame.transform);
		Label<GUIText>("ButtonQuit", "", endGame.transform).AddComponent<gui_GameButton>().isQuit = true;
		Label<GUIText>("ButtonRestart", "", endGame.transform).AddComponent<gui_GameButton>();
		// The submit and leaderboard buttons exist only in Survival.
		if (index == 4)
		{
			Label<GUIText>("ButtonSubmit", "", endGame.transform).AddComponent<gui_GameButton>().submit = true;
			Label<GUIText>("ButtonLeaderboard", "", endGame.transform).AddComponent<gui_GameButton>().leaderboard = true;
		}

		SpawnManager spawner = Make("SpawnManager").AddComponent<SpawnManager>();
		spawner.enemy = enemy;
		spawner.maxEnemies = 3;
		spawner.spawnTime = 30f;
		// The six points sit on both sides of the origin at heights of 60 or 80.
		spawner.pos1 = SpawnPoint(spawner, 300, 60, 300);
		spawner.pos2 = SpawnPoint(spawner, -300, 60, 300);
		spawner.pos3 = SpawnPoint(spawner, 300, 80, 0);
		spawner.pos4 = SpawnPoint(spawner, -300, 80, 0);
		spawner.pos5 = SpawnPoint(spawner, 300, 60, -200);
		spawner.pos6 = SpawnPoint(spawner, -300, 60, -200);

		// The label starts inactive. Missions 2 and 3 each receive it as MissionComplete.
		GameObject complete = Label<GUIText>("MissionComplete", "Mission complete!");
		complete.SetActive(false);
		if (index == 2)
		{
			GameObject manager = Make("MissionManager");
			MissionDestroyEnemies mission = manager.AddComponent<MissionDestroyEnemies>();
			// StaticTargets is 2, matching the two Target objects made just below.
			mission.enemiesCount = 3;
			mission.StaticTargets = 2;
			mission.MissionComplete = complete;
			mission.MissionObjGui = missionText;
			manager.AddComponent<MissionManager>();
			Target("Target1", explosion, 100, 5, 200);
			Target("Target2", explosion, -100, 5, 250);
		}
		if (index == 3)
		{
			GameObject manager = Make("MissionManager");
			MissionSurviveByTime mission = manager.AddComponent<MissionSurviveByTime>();
			mission.timeLeft = 60f;
			mission.MissionComplete = complete;
			mission.MissionObjGui = missionText;
			manager.AddComponent<MissionManager>();
		}
		if (index == 4) Make("SurvivalManager").AddComponent<SurvivalCounter>().MissionObjGui = missionText;
	}

	/// <summary>
	/// Planes are spheres of radius 2 with a Model child holding a Vent grandchild. The player's
	/// Smoke and the enemy's AudioSource are added under Model by the callers.
	/// </summary>
	static GameObject Plane(string name, Teams team, GameObject explosion, GameObject splash)
	{
		GameObject plane = Make(name);
		plane.AddComponent<Collider>().radius = 2f;
		object_Parameters parameters = plane.AddComponent<object_Parameters>();
		parameters.ObjectTeam = team;
		parameters.ObjectType = ObjectTypes.Plane;
		parameters.Explosion = explosion;
		parameters.BulletSplash = splash;
		Make("Vent", Make("Model", plane.transform).transform);
		return plane;
	}

	/// <summary>
	/// The barrels sit 1.5 units to each side and 3 ahead in the plane's local frame.
	/// player_Controls.Shoot fires them in turn.
	/// </summary>
	static Transform[] Guns(GameObject plane) =>
		new[] { Make("GunLeft", plane.transform, -1.5f, 0, 3).transform, Make("GunRight", plane.transform, 1.5f, 0, 3).transform };

	static Transform SpawnPoint(SpawnManager spawner, float x, float y, float z)
	{
		Transform point = Make("SpawnPoint", spawner.transform, x, y, z).transform;
		// The point faces horizontally toward the vertical axis through the origin. For example,
		// (300, 60, 300) gets LookRotation(-300, 0, -300), which is level and pointing at the
		// centre.
		point.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
		return point;
	}

	static void Target(string name, GameObject explosion, float x, float y, float z)
	{
		// Targets get no BulletSplash, unlike planes.
		GameObject target = Make(name, null, x, y, z);
		target.AddComponent<Collider>().radius = 5f;
		object_Parameters parameters = target.AddComponent<object_Parameters>();
		parameters.ObjectTeam = Teams.StarAlliance;
		parameters.ObjectType = ObjectTypes.Static;
		parameters.Explosion = explosion;
		target.AddComponent<StatickTargetDestructable>();
	}

	/// <summary>The free flight's intro: two camera ways around the player and two lines.</summary>
	static CinematicScene Intro(Transform player)
	{
		// The two camera ways last 2 s each, and the lines' clips run 2 s and 1 s with a 1 s pause
		// after the second. Length is set here separately from those.
		CinematicScene intro = new CinematicScene { Length = 6f };
		intro.CameraWays.Add(new CameraWay { StartPosition = new Vector3(20, 60, -280), LookTarget = player, MovingSpeed = new Vector3(0, 0, 0.1f), Length = 2f, RotationSpeed = 90f });
		// MovingIsLocal is set only on the second way.
		intro.CameraWays.Add(new CameraWay { StartPosition = new Vector3(-20, 55, -320), LookTarget = player, MovingIsLocal = true, MovingSpeed = new Vector3(0.1f, 0, 0), Length = 2f, RotationSpeed = 90f });
		intro.Dialogues = new[]
		{
			new DialogueInfo { TellerName = "Commander", TellerAvatar = new Texture { name = "Commander" }, TellerWords = "Pilot, the Star Alliance is closing in on our base. Take off and hold the field!", TellerVoice = new AudioClip { name = "Line1", length = 2f } },
			new DialogueInfo { TellerName = "Wingman", TellerAvatar = new Texture { name = "Wingman" }, TellerWords = "Right behind you.", TellerVoice = new AudioClip { name = "Line2", length = 1f }, DelayAfter = 1f },
		};
		return intro;
	}
}
