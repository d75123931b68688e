/*
 * Service locator: Awake stores this instance and looks up each manager on its own GameObject into
 * static fields the other classes read. A manager placed on another object stays null here, and
 * isDebugEnabled throws a NullReferenceException until Awake has run.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

namespace CyraRix
{
	public class Globals : MonoBehaviour
	{
		public bool debugEnabled = false ;

		public static Globals _instance ;
		public static GameManager gameManager ;
		public static ScreenManager screenManager ;
		public static StateManager stateManager;
		public static AdManager adManager ;
		public static Analytics analytics ;
		public static SocialManager social ;
		public static AudioManager audioManager ;

		void Awake()
		{
			_instance = this ;

			// Initialises HOTween here as well, since Awake runs before the ScreenManager's Start
			// makes the same call.
			HOTween.Init(true, true, true);

			// setup some references
			gameManager = this.GetComponent<GameManager>() ;
			screenManager = this.GetComponent<ScreenManager>() ;
			stateManager = this.GetComponent<StateManager>() ;
			adManager = this.GetComponent<AdManager>() ;
			analytics = this.GetComponent<Analytics>() ;
			social = this.GetComponent<SocialManager>() ;
			audioManager = this.GetComponent<AudioManager>() ;
		}

		public static bool isDebugEnabled
		{
			get { return _instance.debugEnabled ; }
		}
	}
}
