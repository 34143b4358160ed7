/*
 * Drives one HUD text in one of three modes chosen by its flags. A Delayable text waits Delay
 * seconds, shows its language version, fades in and holds for Await seconds, then fades out and
 * destroys itself. Otherwise the text either fades in while the player is outside the play area,
 * or, with DestroyedP set, flashes in each time GetMessageNew arrives and fades back out. Language
 * 0 picks EngText and any other value RusText; all text is upper-cased.
 */
using UnityEngine;

public class gui_Text : MonoBehaviour
{
	[TextArea(3, 10)]
	public string RusText;
	[TextArea(3, 10)]
	public string EngText;
	public bool DestroyedP;
	bool _newMessage;
	public float Delay;
	public bool Delayable = true;
	public float Await = 4f;
	Transform _t;

	// Use this for initialization
	void Start ()
	{
		if (!DestroyedP)
		{
			// Every mode starts fully transparent and fades in from there.
			GetComponent<GUIText>().color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			GetComponent<GUIText>().color = new Color(0.4f, 1f, 0.15f, 0f);
		}

		if (!Delayable)
		{
			if (PlayerPrefs.GetInt("Language") == 0)
			{
				GetComponent<GUIText>().text = EngText;
			}
			else
			{
				GetComponent<GUIText>().text = RusText;
			}
			GetComponent<GUIText>().text = GetComponent<GUIText>().text.ToUpper();
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2);
		}
		else
		{
			if (!DestroyedP)
			{
				GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
			}
			else
			{
				GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
			}
		}

		_t = GameObject.Find("Player").GetComponent<Transform>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (Delayable)
		{
			Delay -= Time.deltaTime;
		
			// Filling only an empty text means a text already present is left as it is.
			if (Delay <= 0f && GetComponent<GUIText>().text == string.Empty)
			{
				if (PlayerPrefs.GetInt("Language") == 0)
				{
					GetComponent<GUIText>().text = EngText;
				}
				else
				{
					GetComponent<GUIText>().text = RusText;
				}
			}
			
			GetComponent<GUIText>().text = GetComponent<GUIText>().text.ToUpper();
			
			if (Delay <= 0f)
			{
				Await -= Time.deltaTime;
				
				if (Await <= 0f)
				{
					// Fades at 0.0025 alpha per frame, so from the 0.75 peak it takes about 300
					// frames before the object is destroyed.
					GetComponent<GUIText>().color -= new Color(0f, 0f, 0f, 0.0025f);
					if (GetComponent<GUIText>().color.a <= 0f)
					{
						Destroy(gameObject);
					}
				}
				else
				{
					if (GetComponent<GUIText>().color.a < 0.75f)
					{
						GetComponent<GUIText>().color += new Color(0f, 0f, 0f, 0.01f);
					}
				}		
			} // if (delay <= 0)
		} // if (Delayable)
		else
		{
			if (!DestroyedP)
			{
				if (_t != null)
				{
					// The play area spans 680 units either way on x and z and 140 units up;
					// crossing any limit brings the warning in.
					if (_t.position.x > 680f || _t.position.z > 680f || _t.position.x < - 680f || _t.position.z < - 680f || _t.position.y > 140f)
					{
						if (GetComponent<GUIText>().color.a < 0.75f)
						{
							GetComponent<GUIText>().color += new Color(0f, 0f, 0f, 0.01f);
						}
					}
					else
					{
						if (GetComponent<GUIText>().color.a > 0f)
						{
							GetComponent<GUIText>().color -= new Color(0f, 0f, 0f, 0.01f);
						}
					}
				}
			}
			else
			{
				if (_newMessage)
				{
					if (GetComponent<GUIText>().color.a < 0.75f)
					{
						// Fades in at 0.05 per frame, reaching the 0.75 peak in about 15 frames;
						// then the flag clears and the text fades out at 0.01 per frame.
						GetComponent<GUIText>().color += new Color(0f, 0f, 0f, 0.05f);
					}
					else
					{
						_newMessage = false;
					}
				}
				else
				{
					if (GetComponent<GUIText>().color.a > 0f)
					{
						GetComponent<GUIText>().color -= new Color(0f, 0f, 0f, 0.01f);
					}
				}
			} // Else About DestroyedP
		} // Else About Delayable
	}

	/// <summary>
	/// Sent by object_Parameters when an enemy plane dies.
	/// </summary>
	void GetMessageNew()
	{
		_newMessage = true;
	}
}
