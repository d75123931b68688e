// Stand-in for the Flurry analytics SDK: logs sessions and events.
using UnityEngine;

public class FlurryAgent
{
	public static FlurryAgent Instance { get; } = new FlurryAgent();

	public void onStartSession(string apiKey)
	{
		Debug.Log("[Flurry] session started");
	}

	public void onEndSession()
	{
		Debug.Log("[Flurry] session ended");
	}

	public void logEvent(string eventName)
	{
		Debug.Log("[Flurry] event " + eventName);
	}
}
