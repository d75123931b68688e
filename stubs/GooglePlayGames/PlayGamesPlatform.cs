// Stand-in for Google Play Games: Activate makes the local sign-in stand-in the active Social
// platform.
namespace GooglePlayGames
{
	public class PlayGamesPlatform : UnityEngine.SocialPlatforms.Local
	{
		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			UnityEngine.Social.Active = platform;
			return platform;
		}
	}
}
