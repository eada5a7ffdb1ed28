// Stand-in for Google Play Games (GooglePlayGames): configuration and activation; the player signs in through Social.localUser.
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance;

		public PlayGamesClientConfiguration configuration;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform { configuration = configuration };
		}

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
			{
				Instance = new PlayGamesPlatform();
			}
			return Instance;
		}
	}
}
