/*
 * Signs the player in to Google Play Games on start. When signed in, it can open the leaderboard
 * and achievements screens. Before showing them it reports the high score read at Start and
 * unlocks each achievement whose score, star or purchase condition holds.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class playservices : MonoBehaviour {

	string status="Authenticating...";
	int highscore;
	public string leaderboard;
	bool signInPending=true;
	// Use this for initialization
	void Start () {
		// Read once; a high score saved later while this component exists is not seen by
		// ShowLeaderBoard or ShowAchivements.
		highscore = PlayerPrefs.GetInt ("High");

		if (signInPending) {
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.InitializeInstance (config);
			PlayGamesPlatform.Activate ();
			// Sign-in completes asynchronously; until it succeeds, both Show methods do nothing.
			Social.Active.localUser.Authenticate ((bool success) => {
				if (success) {
					status = "Signed In Successfuly";
				} else {
					status = "Failed To Sign In";
				}
			});
			signInPending = false;
		}
	}

	public void ShowLeaderBoard() 
	{
		if (Social.localUser.authenticated) 
		{
			// The score is reported and the leaderboard opened in the same call, without waiting
			// for the report callback.
			Social.ReportScore (highscore, leaderboard, (bool success) => { 
				if (success) {
					status = "Signed In Successfuly";
				} else {
					status = "Failed To Sign In";
				}
			});
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard);

		}
	}
	public void ShowAchivements()
	{
		if (Social.localUser.authenticated) 
		{
			// The checks are independent, so a score of 600 reports both the first and second
			// achievements, each at full progress.
			if (highscore > 200) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_1",100.00f, (bool success) => {
					if (success) {
						status = "Unloacked";
					} else {
						status = "Try to refine your Performance";
					}
				});
			}
			if (highscore > 500) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_2",100.00f, (bool success) => {
					if (success) {
						status = "Unloacked";
					} else {
						status = "Try to refine your Performance";
					}
				});
			}
			if (highscore>750 && PlayerPrefs.GetString("rocket3")=="bought") {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_3",100.00f, (bool success) => {
					if (success) {
						status = "Unloacked";
					} else {
						status = "Try to refine your Performance";
					}
				});
			}
			if (PlayerPrefs.GetInt("star") > 300) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_4",100.00f, (bool success) => {
					if (success) {
						status = "Unloacked";
					} else {
						status = "Try to refine your Performance";
					}
				});
			}
			if (highscore>1000 && PlayerPrefs.GetString("rocket7")=="bought") {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_5",100.00f, (bool success) => {
					if (success) {
						status = "Unloacked";
					} else {
						status = "Try to refine your Performance";
					}
				});
			}
			Social.ShowAchievementsUI ();
		}
	}
}
