using UnityEngine;

namespace CyraRix
{
	public class GameManager : MonoBehaviour
	{

		// Use this for initialization
		void Start () {
			Init ();
		}
	
		/// <summary>
		/// Virtual so subclasses can add start-up steps. Call base to keep sign-in and description
		/// logging.
		/// </summary>
		protected virtual void Init()
		{
			// Authenticate and register a ProcessAuthentication callback
			// This call needs to be made before we can proceed to other calls in the Social API
			Globals.social.Authenticate();

			// Descriptions load whatever the sign-in result is. An empty array is logged as a
			// failure.
			Social.LoadAchievementDescriptions((UnityEngine.SocialPlatforms.IAchievementDescription[] descriptions) => {
				if (descriptions.Length > 0) {
					Debug.Log ("Got " + descriptions.Length + " achievement descriptions");
					string text = "Achievement Descriptions:\n";
					foreach (UnityEngine.SocialPlatforms.IAchievementDescription achievement in descriptions)
						text += "\t" + achievement.id + 
							" " + achievement.title + 
								" " + achievement.unachievedDescription +
								"\n";
					Debug.Log(text);
				} else {
					Debug.Log ("Failed to load achievement descriptions");
				}
			}
			);
		}

		// Update is called once per frame
		void Update () {

			// Update the state machine
			Globals.stateManager.DoUpdate (Time.deltaTime);
		}
	}
}
