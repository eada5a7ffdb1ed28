// Stand-in for the Facebook SDK (Facebook.Unity): login signs in the player that UnityHost.PlayerId names, and fails when none is set.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult
	{
		string Error { get; }
	}

	class LoginResult : ILoginResult
	{
		public string Error { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken;

		public string UserId;
	}

	public static class FB
	{
		public static bool IsInitialized;

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null)
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LoginResult result = new LoginResult();
			if (string.IsNullOrEmpty(UnityHost.PlayerId))
			{
				AccessToken.CurrentAccessToken = null;
				result.Error = "No player to sign in";
			}
			else
			{
				AccessToken.CurrentAccessToken = new AccessToken { UserId = UnityHost.PlayerId };
			}
			if (callback != null)
			{
				callback(result);
			}
		}
	}
}
