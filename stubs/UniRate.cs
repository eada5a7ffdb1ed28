// Stand-in for UniRate: the rating prompt and the rate action; there is no store page, rating raises OnUserAttemptToRate.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public delegate void OnUserAttemptToRateDelegate();

	public event OnUserAttemptToRateDelegate OnUserAttemptToRate;

	static UniRate instance;

	public static UniRate Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("UniRateManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<UniRate>();
			}
			return instance;
		}
	}

	// The prompt shows as a line on the console; the player answers it by rating (RateIfNetworkAvailable).
	public void PromptIfNetworkAvailable()
	{
		Debug.Log("UniRate: would you rate this game?");
	}

	public void RateIfNetworkAvailable()
	{
		OnUserAttemptToRate?.Invoke();
	}
}
