/*
 * Holds the scene's team table and answers whether one object counts as a friend of another, using
 * the teams on their object_Parameters components.
 */
using UnityEngine;

namespace Game
{
	// The player's side comes first, so a team field left at its default is not the enemy.
	public enum Teams
	{
		Rebels,
		StarAlliance
	}

	[System.Serializable]
	public class Team
	{
		public string Name = "Команда 1";
		public Color Colour;
		public Teams AssociatedWith;
		public Teams[] Friends;
	}

	public class game_Parameters : MonoBehaviour
	{
		public Team[] GameTeams;
		public GameObject GamePlayer;

		void Start()
		{
			GamePlayer = GameObject.Find("Player");
		}

		/// <summary>
		/// Static objects and the requester itself always count as friends. Otherwise only the
		/// first Team whose AssociatedWith matches the requester decides, and a team is hostile to
		/// itself unless listed in its own Friends.
		/// </summary>
		public bool HaveInFriends(GameObject Requester, GameObject Target)
		{
			if (Target.tag == "StaticObject" || Requester == Target)
			{
				return(true);
			}
			Teams _requester = Requester.GetComponent<object_Parameters>().ObjectTeam;
			Teams _target = Target.GetComponent<object_Parameters>().ObjectTeam;
			foreach(Team t in GameTeams)
			{
				if (t.AssociatedWith == _requester)
				{
					foreach(Teams f in t.Friends)
					{
						if (f == _target)
						{
							return(true);
						}
					}
					return(false);
				}
			}
			return(false);
		}
	}

	[System.Serializable]
	public class GUICoordinates
	{
		public string x;
		public string y;
		public string z;
	}
}
