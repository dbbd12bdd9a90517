// Stands in for the Google Play Games plugin: the social platform over Social's local player, scores and achievements.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public static void Activate ()
		{
			Social.Active = Instance;
		}

		public void SignOut ()
		{
			Social.player.authenticated = false;
		}

		public void ShowLeaderboardUI (string leaderboardId)
		{
			long best;
			Debug.Log ("Leaderboard " + leaderboardId + ": " + (Social.scores.TryGetValue (leaderboardId, out best) ? Social.player.userName + " " + best : "no scores"));
		}

		public ILeaderboard CreateLeaderboard ()
		{
			return new Leaderboard ();
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// The game imports this namespace but uses none of it.
	internal static class Imported { }
}
