/*
 * Signs the local user in to Google Play Games and, once sign-in succeeds, fires OnAuthenticated
 * and counts the completed achievements. The leaderboard and achievement screens first ask for
 * sign-in when the user is not signed in yet, and open only if that succeeds. Start must activate
 * the platform before any Social call is routed to Google Play Games.
 */
using UnityEngine;
using System;

namespace CyraRix
{
	public class SocialManager : MonoBehaviour
	{
		public Action OnAuthenticated ;
		public int numberOfUnlockedAchievements { get; set; }

		void Start()
		{
			// Select the Google Play Games platform as our social platform implementation
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
			// Activate makes Google Play Games the backend behind Social, which is why it must
			// come before Authenticate.
			GooglePlayGames.PlayGamesPlatform.Activate();

			Authenticate ();
		}

		public void Authenticate()
		{
			// authenticate user
			Social.localUser.Authenticate((bool success) => {
				if (success) 
				{
					Debug.Log("SocialManager::Authenticate - Authentication successful");
					string userInfo = "Username: " + Social.localUser.userName +
						"\nUser ID: " + Social.localUser.id +
						"\nIsUnderage: " + Social.localUser.underage;
					Debug.Log (userInfo);

					// Subscribers run before the achievement count is refreshed, so
					// numberOfUnlockedAchievements may still be 0 when they read it.
					if( OnAuthenticated != null)
					{
						OnAuthenticated() ;
					}

					UpdateAchievements() ;
				}
				else
				{
					Debug.Log("SocialManager::Authenticate - Authenticate failed");
				}
			});
		}

		public bool IsAuthenticated
		{
			get { return Social.Active.localUser.authenticated ; }
		}

		/// <summary>
		/// Update Local Achievements
		/// </summary>
		void UpdateAchievements()
		{
			// Reset before the asynchronous load, so the count reads 0 until the callback
			// delivers, e.g. 3 of 10 completed gives 3.
			numberOfUnlockedAchievements = 0;

			Social.LoadAchievements(achievements => {
				// Counts only the completed achievements among those returned.
				numberOfUnlockedAchievements = Array.FindAll(achievements, a => a.completed).Length ;
				if (achievements.Length > 0) {
					Debug.Log ("Got " + achievements.Length + " achievement instances");
					string myAchievements = "My achievements:\n";
					foreach (UnityEngine.SocialPlatforms.IAchievement achievement in achievements)
						myAchievements += "\t" + achievement.id + 
							" " + achievement.percentCompleted + 
								" " + achievement.completed + 
								" " + achievement.lastReportedDate + "\n";
					Debug.Log (myAchievements);
				}
				else {
					Debug.Log("No achievements returned");
				}
			});
		}

		public void ShowLeaderboards()
		{
			// An already signed-in user sees the UI at once; otherwise the UI waits for the
			// sign-in callback.
			if (!IsAuthenticated) 
			{
				Social.localUser.Authenticate ((bool success) => {
					if (success) 
					{
						Debug.Log ("SocialManager::ShowLeaderboards - Showing leaderboards");
						Social.ShowLeaderboardUI ();
					}
					else
					{
						Debug.Log ("SocialManager::ShowLeaderboards - Authenticate failed");
					}
				}
				);
			} else {
				Debug.Log ("SocialManager::ShowLeaderboards - Showing leaderboards");
				Social.ShowLeaderboardUI ();
			}
		}

		public void ShowAcheivements()
		{
			if (!IsAuthenticated) 
			{
				Social.localUser.Authenticate ((bool success) => {
					if (success) 
					{
						Debug.Log ("SocialManager::ShowLeaderboards - Showing leaderboards");
						Social.ShowAchievementsUI ();
					}
					else
					{
						Debug.Log ("SocialManager::ShowLeaderboards - Authenticate failed");
					}
				}
				);
			} else {
				Debug.Log ("SocialManager::ShowLeaderboards - Showing leaderboards");
				Social.ShowAchievementsUI ();
			}
		}
	}
}
