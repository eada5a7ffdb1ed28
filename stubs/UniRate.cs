// Stand-in for UniRate: the rating prompt and the rate action; there is no store page, rating raises OnUserAttemptToRate.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public delegate void OnUserAttemptToRateDelegate();

	public event OnUserAttemptToRateDelegate OnUserAttemptToRate;

	// Times the prompt was shown; the player answers it by rating (RateIfNetworkAvailable).
	public int promptCount;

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

	public void PromptIfNetworkAvailable()
	{
		promptCount++;
	}

	public void RateIfNetworkAvailable()
	{
		if (OnUserAttemptToRate != null)
		{
			OnUserAttemptToRate();
		}
	}
}
