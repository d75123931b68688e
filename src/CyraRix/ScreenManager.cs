/*
 * Tracks which screen is current: Start shows InitialScreen at once, and TransitionToScreen hides
 * the old screen while tweening the new one in.
 */
using UnityEngine;
using Holoville.HOTween;

namespace CyraRix
{
	public class ScreenManager : MonoBehaviour
	{
		public BaseScreen InitialScreen ;
		public BaseScreen CurrentScreen ;
		public Camera screenCamera ;

		public virtual void Start()
		{
			HOTween.Init(true, true, true);
			HOTween.EnableOverwriteManager(true);
			// A camera set in the inspector is kept; otherwise the object tagged ScreenCamera is
			// used, and either way it is moved to z -10.
			screenCamera = screenCamera == null ? GameObject.FindWithTag ("ScreenCamera").GetComponent<Camera> () : screenCamera;
			screenCamera.gameObject.transform.position = new Vector3 (0,0,-10);

			CurrentScreen = InitialScreen ;

			BaseScreen startScreen = CurrentScreen.GetComponent<BaseScreen>() ;
			startScreen.ShowScreenImmediate ();
		}

		public void TransitionToScreen(BaseScreen newScreen)
		{
			if (CurrentScreen)
				CurrentScreen.HideScreen ();

			// Passing null only hides the current screen, and CurrentScreen keeps pointing at it.
			if (newScreen)
			{
				newScreen.ShowScreen();
				CurrentScreen = newScreen ;
			}
		}
	}
}
