// Stand-in for the Facebook SDK (Facebook.Unity): login signs in the player that UnityHost.PlayerId names, and fails when none is set.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	/// <summary>
	/// Empty here, while the SDK's login result carries the access token, error and cancelled
	/// state.
	/// </summary>
	public interface ILoginResult
	{
	}

	class LoginResult : ILoginResult
	{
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

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		public static void LogAppEvent(string logEvent, float? valueToSum)
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken.CurrentAccessToken = string.IsNullOrEmpty(UnityHost.PlayerId) ? null : new AccessToken { UserId = UnityHost.PlayerId };
			callback(new LoginResult());
		}
	}
}
