/*
 * Forwards named events to the Flurry agent and ends its session when the app quits or pauses,
 * starting one again with flurryAndroidAPIKey on resume.
 */
using UnityEngine;

namespace CyraRix
{
	public class Analytics : MonoBehaviour
	{
		public string flurryIosAPIKey = string.Empty;
		public string flurryAndroidAPIKey = string.Empty;

		void OnApplicationQuit()
		{
			FlurryAgent.Instance.onEndSession ();
		}

		void OnApplicationPause(bool isPaused)
		{
			if (isPaused) {
				FlurryAgent.Instance.onEndSession ();
			} else {
				FlurryAgent.Instance.onStartSession (flurryAndroidAPIKey);
			}
		}

		public void logEvent(string ev)
		{
			FlurryAgent.Instance.logEvent (ev);
		}
	}
}
