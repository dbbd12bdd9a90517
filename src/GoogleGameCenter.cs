/*
 * Wraps Google Play Games sign-in, achievements and leaderboards in static helpers over Unity's
 * Social API. Start must run once on some scene object to activate PlayGamesPlatform, after which
 * Social calls go to Play Games. When the user is not signed in, each UI or reporting helper signs
 * them in and does its work inside the authentication callback, so the work is asynchronous and a
 * failed sign-in only logs. getTopScore fills the shared static topScoreInfo in the background for
 * callers to read later.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class GoogleGameCenter : MonoBehaviour {

	public static string achievmentId1 = "ACHIEVEMENT_ID_1";
	public static string achievmentId2 = "ACHIEVEMENT_ID_2";
	public static string achievmentId3 = "ACHIEVEMENT_ID_3";
	public static string achievmentId4 = "ACHIEVEMENT_ID_4";
	public static string achievmentId5 = "ACHIEVEMENT_ID_5";
	public static string leaderBoardId = "LEADERBOARD_ID";

	/// <summary>
	/// Shared result of getTopScore, created on its first call. It keeps the TopScore field values,
	/// Player and 100, until a leaderboard load finishes, so early readers see those.
	/// </summary>
	public static TopScore topScoreInfo;

	void Start () {
		Debug.Log ("Building Player....");
		PlayGamesPlatform.Activate();
	}

	public class TopScore{
		public string name="Player";
		public long score=100;
	}

	public static void beginSignIn(){
		Debug.Log ("Trying to SignIn...");
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Debug.Log ("Signed In...");
				} else {
					Debug.Log ("Failed to In...");
				}
			});
		}
	}

	/// <summary>
	/// The cast throws when the active social platform is not PlayGamesPlatform. Any exception is
	/// swallowed, so sign-out then simply does nothing.
	/// </summary>
	public static void signOut(){
		try{
			((PlayGamesPlatform)Social.Active).SignOut();
		}catch(System.Exception){

		}
	}

	public static void showAcievements(){
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowAchievementsUI ();
				} else {
					Debug.Log ("Failed to In...");
				}
			});
		} else if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		}	
	}

	public static void showLeaderboard(string leaderboardid){
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardid);
				} else {
					Debug.Log ("Failed to In...");
				}
			});
		} else if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardid);
		}	
	}

	public static void unlockAchievement(string achievementID){
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					// Progress 100 fully unlocks the achievement. The result callback is empty, so
					// a failed report leaves no trace.
					Social.ReportProgress(achievementID, 100.0f, (bool succ)=>{});
				} else {
					Debug.Log ("Failed to In...");
				}
			});
		} else if (Social.localUser.authenticated) {
			Social.ReportProgress(achievementID, 100.0f, (bool succ)=>{});
		}	
	}

	public static void SubmitScore(string leaderboardID, int score){
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ReportScore (score, leaderboardID, (bool succ) => { });
				} else {
					Debug.Log ("Failed to In...");
				}
			});
		} else if (Social.localUser.authenticated) {
			Social.ReportScore (score, leaderboardID, (bool success) => { });
		}	
	}

	public static bool isSignedIn(){
		return Social.localUser.authenticated;
	}


	/// <summary>
	/// Unlike the other helpers, this always calls Authenticate, even when already signed in,
	/// before building an all-time, global leaderboard query.
	/// </summary>
	public static void getTopScore(string leaderboardID){

		if (topScoreInfo == null) {
			topScoreInfo = new TopScore ();
		}

		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard();
				lb.id = leaderboardID;
				lb.timeScope = TimeScope.AllTime;
				lb.userScope = UserScope.Global;
				lb.LoadScores((bool ok) => {
					// The first loaded score is taken as the top one. A failed or empty load
					// leaves topScoreInfo unchanged.
					if (ok && lb.scores != null && lb.scores.Length > 0) {
						// A second asynchronous call resolves the scorer's user ID to a profile.
						// When no profile comes back, the raw user ID is stored as the name.
						Social.LoadUsers (new string[] { lb.scores[0].userID }, (users) => {
							string txt = "Leaderboard loading: " + lb.title + " count = " + lb.scores.Length;
							IUserProfile user = (users != null && users.Length > 0) ? users[0] : null;
							IScore topScore = lb.scores[0];
							txt = txt + "\n" + topScore.formattedValue + " by " + ( (user != null) ? user.userName : ("**unk_" + topScore.userID + "**"));
							Debug.Log (txt);
							topScoreInfo.name = (user != null) ? user.userName : topScore.userID;
							topScoreInfo.score = topScore.value;
							Debug.Log ("Top User Fetched with UserName:::"+topScoreInfo.name+" Having Score:: "+topScoreInfo.score);
						});

					} else {
						Debug.Log("Error retrieving leaderboardi");
					}
				});
			}
		});
	}


}
