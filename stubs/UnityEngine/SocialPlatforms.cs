// Stands in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a local player who signs in, with scores and achievements kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		internal static LocalUser player = new LocalUser ();
		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
		internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double> ();

		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return player; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			long best;
			if (!scores.TryGetValue (board, out best) || score > best)
				scores [board] = score;
			// Always answers true, at once; Unity's callback comes later with the platform's
			// result.
			callback (true);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			double done;
			if (!achievements.TryGetValue (achievementID, out done) || progress > done)
				achievements [achievementID] = progress;
			callback (true);
		}

		public static void ShowAchievementsUI ()
		{
			// Prints the achievements instead of opening Unity's achievements screen.
			Debug.Log ("Achievements: " + (achievements.Count == 0 ? "none" : string.Join (", ", achievements.Select (a => a.Key + " " + a.Value + "%"))));
		}

		public static void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback)
		{
			List<IUserProfile> users = new List<IUserProfile> ();
			// Only the local player's id finds a profile; other ids give none.
			foreach (string id in userIDs)
				if (id == player.id)
					users.Add (player);
			callback (users.ToArray ());
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }

	public interface IUserProfile
	{
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
	}

	public enum TimeScope { AllTime }

	public enum UserScope { Global }

	public interface ILeaderboard
	{
		string id { get; set; }
		TimeScope timeScope { get; set; }
		UserScope userScope { get; set; }
		IScore[] scores { get; }
		string title { get; }
		void LoadScores (Action<bool> callback);
	}

	internal class LocalUser : ILocalUser
	{
		public readonly string id = "local";
		public string userName { get { return "Player"; } }
		public bool authenticated { get; set; }

		public void Authenticate (Action<bool> callback)
		{
			// Sign-in always succeeds at once here, where Unity asks the platform and may fail.
			authenticated = true;
			Debug.Log ("Signed in: " + userName);
			callback (true);
		}
	}

	internal class Score : IScore
	{
		public string userID { get; set; }
		public long value { get; set; }
		public string formattedValue { get; set; }
	}

	internal class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public TimeScope timeScope { get; set; }
		public UserScope userScope { get; set; }
		public IScore[] scores { get; private set; }
		public string title { get { return id; } }

		public void LoadScores (Action<bool> callback)
		{
			long best;
			scores = Social.scores.TryGetValue (id, out best)
				? new IScore[] { new Score { userID = Social.player.id, value = best, formattedValue = best.ToString () } }
				: new IScore[0];
			callback (true);
		}
	}
}
