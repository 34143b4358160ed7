/*
 * Shows queued dialogue lines one at a time in the "GUI_Dialogue" box, setting the avatar, the
 * name and the wrapped text, and playing each line's voice on this object's AudioSource. Lines
 * arrive through GetDialogue and leave from the front of the list as Update advances. The box
 * hides once the list is empty and the voice has finished.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	[System.Serializable]
	public class DialogueInfo
	{
		public string TellerName;
		public Texture TellerAvatar;
		public string TellerWords;
		public AudioClip TellerVoice;
		public float DelayAfter = 0.5f;
	}

	public class game_DialogueSystem : MonoBehaviour {

		public List<DialogueInfo> _dialogues;
		GameObject _dialogueBox;
		GUITexture _dialogueAvatar;
		GUIText _dialogueName;
		GUIText _dialogueText;
		/// <summary>
		/// Starts at 0.5 so the first line waits half a second after the scene loads.
		/// </summary>
		float _delayAfter = 0.5f;

		void Awake () {
			_dialogues = new List<DialogueInfo>();
			_dialogueBox = GameObject.Find("GUI_Dialogue");
			_dialogueAvatar = GameObject.Find("Dialogue_Avatar").GetComponent<GUITexture>();
			_dialogueName = GameObject.Find("Dialogue_Name").GetComponent<GUIText>();
			_dialogueText = GameObject.Find("Dialogue_Text").GetComponent<GUIText>();
			_dialogueBox.SetActive(false);
		}

		// Update is called once per frame
		void Update () {
			PlayDialogue();
		}

		void PlayDialogue()
		{
			// The delay runs down while the voice plays, so the gap between lines is the longer of
			// the two: a 3 s clip with DelayAfter 0.5 shows the next line after 3 s.
			if (_delayAfter > 0f)
			{
				_delayAfter -= Time.deltaTime;
			}
			else
			{
				if (!GetComponent<AudioSource>().isPlaying)
				{
					if (_dialogues.Count > 0)
					{
						_dialogueBox.SetActive(true);
						_dialogueAvatar.texture = _dialogues[0].TellerAvatar;
						_dialogueName.text = _dialogues[0].TellerName;
						_dialogueText.text = FixText(_dialogues[0].TellerWords);
						GetComponent<AudioSource>().clip = _dialogues[0].TellerVoice;
						_delayAfter = _dialogues[0].DelayAfter;
						GetComponent<AudioSource>().Play();
						_dialogues.RemoveAt(0);
					}
					else
					{
						if (_dialogues.Count <= 0 && !GetComponent<AudioSource>().isPlaying)
						{
							_dialogueBox.SetActive(false);
						}
					}
				}
			}
		}

		string FixText(string _text)
		{
			// Breaks the text every 40 characters. A space at the break is dropped. A break
			// between two characters that are neither spaces nor the listed punctuation puts the
			// newline before the 40th character, carrying it to the next line. Any other break
			// gets its newline at that position.
			for (int i = _text.Length, f = 40; f < i; f += 40)
			{
				if (_text[f] == ' ')
				{
					_text = _text.Remove(f, 1);
					if (f == _text.Length) break;
				}
				if (_text[f - 1] != ' ' && _text[f - 1] != '!' && _text[f - 1] != '.' && _text[f - 1] != '?' && _text[f - 1] != ',' &&
				    _text[f] != ' ' && _text[f] != '!' && _text[f] != '.' && _text[f] != '?' && _text[f] != ',')
				{
					_text = _text.Insert(f - 1, "\n");
				}
				else
				{
					_text = _text.Insert(f, "\n");
				}
			}
			return _text;
		}

		/// <summary>
		/// Sent by game_CinematicSystem for each line of a cinematic scene; lines queue up in
		/// arrival order.
		/// </summary>
		void GetDialogue(DialogueInfo _dialogue)
		{
			_dialogues.Add(_dialogue);
		}
	}
}
