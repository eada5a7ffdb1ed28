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

		static PlayGamesPlatform instance;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			return instance ??= new PlayGamesPlatform();
		}
	}
}
