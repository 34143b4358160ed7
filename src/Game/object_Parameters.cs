/*
 * Tracks health and team for any object and handles its death. For the object named "Player" it
 * also lays out the hidden end-of-game panel at start, shows smoke below half health and times the
 * run. When the player dies it shows that panel with a rank and freezes the game. StarAlliance
 * objects report their death to whichever mission or survival manager is in the scene. Damage
 * arrives through TakeDamage, and Update checks health each frame.
 */
using UnityEngine;

namespace Game
{
	public enum ObjectTypes
	{
		Plane,
		Static,
		Bullet
	}

	public class object_Parameters : MonoBehaviour {
		public Teams ObjectTeam;
		public ObjectTypes ObjectType;
		public GameObject Explosion, BulletSplash;
		public float ObjectHealth = 100f;
		public bool Destroyable = true;
		private float _survived;
		public GameObject EndGame;
		private GameObject survivalManager;
		public AudioClip SHIT;
		bool survival = false;


		// Use this for initialization
		void Start () {
			// The player is found by its object name; every other object skips this setup.
			if (gameObject.name == "Player") 
			{
				survivalManager = GameObject.Find("SurvivalManager");
				// A "SurvivalManager" in the scene switches the end panel to the score-based
				// layout with submit and leaderboard buttons.
				if (survivalManager != null) 
				{
					survival = true;
				}
				else
				{
					survival = false;
				}
				EndGame = GameObject.Find("EndGame");
				// The panel is 400 by 350 pixels and centred on the screen; the child texts are
				// placed relative to the same centre.
				EndGame.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 350);
				EndGame.transform.FindChild("TextDied").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
				// Language 0 writes English labels; for any other value the texts keep whatever
				// the scene gives them.
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					EndGame.transform.FindChild("TextDied").GetComponent<GUIText>().text = "You died!";
				}
				EndGame.transform.FindChild("TextOther").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 100);
				if (survival)
				{
					EndGame.transform.FindChild("ButtonSubmit").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 25);
					if (PlayerPrefs.GetInt("Language") == 0)
					{
						EndGame.transform.FindChild("ButtonSubmit").GetComponent<GUIText>().text = "Submit Your Score";
					}

					EndGame.transform.FindChild("ButtonLeaderboard").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 50);
					if (PlayerPrefs.GetInt("Language") == 0)
					{
						EndGame.transform.FindChild("ButtonLeaderboard").GetComponent<GUIText>().text = "Leaderboard";
					}
				}

				EndGame.transform.FindChild("ButtonQuit").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 100);
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					EndGame.transform.FindChild("ButtonQuit").GetComponent<GUIText>().text = "Quit";
				}

				EndGame.transform.FindChild("ButtonRestart").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 - 75);
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					EndGame.transform.FindChild("ButtonRestart").GetComponent<GUIText>().text = "Try again";
				}
				// Hidden until death, but kept in the field so the death branch can show it again.
				EndGame.SetActive(false);
			}
		}
	
		// Update is called once per frame
		void Update () {

			if (this.gameObject.name == "Player") 
		    {
				if (ObjectHealth < 50f && !transform.FindChild("Model").FindChild("Smoke").GetComponent<ParticleSystem>().isPlaying)
			    {
					transform.FindChild("Model").FindChild("Smoke").GetComponent<ParticleSystem>().Play();
			    }
				// Counts playing time in seconds; the minutes shown at death come from this total.
				_survived += Time.deltaTime;
			}

			// Destroy is deferred to the end of the frame, so this block runs once and every call
			// below it in the same frame still executes.
			if (Destroyable && ObjectHealth <= 0f)
			{
				if (Explosion != null)
				{
					Instantiate(Explosion, transform.position, Quaternion.identity);
				}

				if (this.gameObject.name == "Player")
				{
					// Detaching the camera keeps it alive when the player object is destroyed
					// below.
					Camera.main.transform.parent = null;

					Destroy(GameObject.Find("Reticle"));
					Destroy(GameObject.Find("PeregrevFG"));
					Destroy(GameObject.Find("Tutorials"));
					Destroy(GameObject.Find("EnemyKilled"));
					Destroy(GameObject.Find("GetToField"));
					Destroy(GameObject.Find("Canvas"));


					Camera.main.GetComponent<AudioSource>().clip = SHIT;
					Camera.main.GetComponent<AudioSource>().Play();
					Camera.main.GetComponent<PauseMenu>().enabled = false;
					EndGame.SetActive(true);
					if (GameObject.Find ("DieCanvas") != null) 
					{
						GameObject.Find ("DieCanvas").GetComponent<Canvas> ().enabled = true;
					}
					if (PlayerPrefs.GetInt("Language") == 0)
					{
						if (!survival)
						{
							string Rank = string.Empty;
							// Whole minutes decide the rank: 250 s gives 4 minutes, which passes
							// the 3 threshold and makes "Soldier"; 13 minutes or more gives
							// "Veteran".
							if (Mathf.FloorToInt(_survived / 60) > -1)
							{
								Rank = "Novice.";
							}
							if (Mathf.FloorToInt(_survived / 60) > 3)
							{
								Rank = "Soldier.";
							}
							if (Mathf.FloorToInt(_survived / 60) > 6)
							{
								Rank = "Professional.";
							}
							if (Mathf.FloorToInt(_survived / 60) > 12)
							{
								Rank = "Veteran.";
							}
							EndGame.transform.FindChild("TextOther").GetComponent<GUIText>().text = "You survived " + Mathf.FloorToInt(_survived / 60) + " minutes.\n Your rank: " + Rank;
						}
						else
						{
							string Rank = string.Empty;
							// Here ranks follow kills: 0 to 4 is Novice, 5 to 9 Soldier, 10 to 24
							// Professional, and 25 or more Veteran.
							if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 0)
							{
								Rank = "Novice.";
							}
							if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 5)
							{
								Rank = "Soldier.";
							}
							if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 10)
							{
								Rank = "Professional.";
							}
							if (survivalManager.GetComponent<SurvivalCounter>().enemiesCount >= 25)
							{
								Rank = "Veteran.";
							}
							EndGame.transform.FindChild("TextOther").GetComponent<GUIText>().text = "You killed " + survivalManager.GetComponent<SurvivalCounter>().enemiesCount + " enemies.\nYour score: " + survivalManager.GetComponent<SurvivalCounter>().score + "\nYour rank: " + Rank;
						}
					}
					// A time scale of zero makes Time.deltaTime zero. This stalls timers and
					// movement scaled by it, while Update itself keeps running.
					Time.timeScale = 0f;
				}

				// Only StarAlliance objects report. Static targets report to the mission; the
				// others report to the HUD message, the mission and the survival counter,
				// whichever exist.
				if (ObjectTeam == Teams.StarAlliance && ObjectType == ObjectTypes.Static)
				{
					if (GameObject.Find("MissionManager") != null)
					{
						Destroy(gameObject);
						GameObject.Find("MissionManager").GetComponent<MissionDestroyEnemies>().StaticTargetDestroyed();
					}
				}
				if (ObjectTeam == Teams.StarAlliance && ObjectType != ObjectTypes.Static)
				{
					// The HUD flashes its "enemy destroyed" message.
					if (GameObject.Find("EnemyKilled") != null)
					{
						GameObject.Find("EnemyKilled").SendMessage("GetMessageNew");
					}
					if (GameObject.Find("MissionManager") != null)
					{
						Destroy(gameObject);
						GameObject.Find("MissionManager").GetComponent<MissionDestroyEnemies>().enemyDestroyed();
					}
					if (GameObject.Find("SurvivalManager") != null)
					{
						Destroy(gameObject);
						GameObject.Find("SurvivalManager").GetComponent<SurvivalCounter>().enemyDestroyed();
					}
				}
				Destroy(gameObject);
			} // If (ObjectHealth <= 0)

		} // Update

		public void TakeDamage(float _damage)
		{
			ObjectHealth -= _damage;
		}
	}
}
