/*
 * Screen that shows itself by growing from zero to the scale captured in Awake and hides by
 * tweening its scale back to zero over transitionTime. Showing also moves it to the origin at z
 * -1; hiding leaves its position alone.
 */
using UnityEngine;
using Holoville.HOTween;

namespace CyraRix
{
	public class BaseScreen : MonoBehaviour
	{
		public Vector3 originalScale = Vector3.one ;
		public Vector3 originalPosition = Vector3.zero ;

		public float transitionTime = 0.25f ;

		void Awake()
		{
			originalScale = this.transform.localScale ;
			originalPosition = this.transform.position ;
		}

		public void OpenScreen()
		{
			Globals.screenManager.TransitionToScreen (this);
		}

		public void ShowScreenImmediate()
		{
			this.transform.localScale = originalScale ;
			this.transform.position = new Vector3(0.0f, 0.0f, -1.0f);
		}
	
		public virtual void ShowScreen()
		{
			this.transform.localScale = Vector3.zero ;
			this.transform.position = new Vector3(0.0f, 0.0f, -1.0f);
			HOTween.To (this.transform, transitionTime, "localScale", originalScale);
		}
		public virtual void HideScreen()
		{
			HOTween.To (this.transform, transitionTime, "localScale", Vector3.zero);
		}
	}
}
