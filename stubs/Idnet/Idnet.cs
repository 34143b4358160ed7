// Stand-in for the ID.net sign-in, achievements and leaderboard service. Sign-in is a setting: the
// environment variable IDNET_USER names the player of this machine; unset, the player stays a guest.
// Unlocked achievements (one per key) and posted scores are kept in memory, and the overlay is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Idnet
{
	public class User
	{
		public string Nickname;
		public static User Current;
		public static bool LoggedIn() => Current != null;
	}

	public class AchievementUnlocker
	{
		public string Name, Key;

		public AchievementUnlocker(string name, string key)
		{
			Name = name;
			Key = key;
		}
	}

	public static class I
	{
		public static readonly List<AchievementUnlocker> Achievements = new List<AchievementUnlocker>();
		public static readonly List<(string player, int score)> Scores = new List<(string, int)>();
		static bool showingGui;

		public static void Initialize(string appId, bool debug) { }

		public static void AutoLogin(Action<User, Exception> callback)
		{
			Exception error = SignIn();
			callback(User.Current, error);
		}

		public static void LoginRegister(Action<Exception> callback) => callback(SignIn());

		static Exception SignIn()
		{
			string player = Environment.GetEnvironmentVariable("IDNET_USER");
			if (string.IsNullOrEmpty(player)) return new InvalidOperationException("No ID.net player is signed in on this machine.");
			User.Current = new User { Nickname = player };
			return null;
		}

		public static void UnlockAchievement(AchievementUnlocker achievement, Action<Exception> callback = null)
		{
			if (!Achievements.Exists(a => a.Key == achievement.Key)) Achievements.Add(achievement);
			callback?.Invoke(null);
		}

		/// <summary>Calls back with the score's place on the leaderboard.</summary>
		public static void PostHighscore(int score, Action<long, Exception> callback)
		{
			Scores.Add((User.Current.Nickname, score));
			callback?.Invoke(Scores.Count(s => s.score > score) + 1, null);
		}

		public static void ListAchievements() => Show("Achievements", Achievements.Select(a => a.Name));

		public static void Leaderboard() => Show("Leaderboard", Scores.OrderByDescending(s => s.score).Select(s => s.player + " " + s.score));

		static void Show(string title, IEnumerable<string> lines)
		{
			showingGui = true;
			Console.WriteLine("[ID.net " + title + "] " + string.Join(", ", lines));
		}

		public static bool IsShowingGui() => showingGui;

		/// <summary>The host closes the overlay.</summary>
		public static void CloseGui() => showingGui = false;

		/// <summary>The host starts afresh: a guest, nothing unlocked or posted.</summary>
		public static void Reset()
		{
			User.Current = null;
			Achievements.Clear();
			Scores.Clear();
			showingGui = false;
		}
	}
}
