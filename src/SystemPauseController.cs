/*
 * Pause overlay. It flips the sound flag and its icon, resumes through the gameplay UI and then
 * destroys itself, or resets Time.timeScale to 1 before leaving for another scene after 0.2
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemPauseController : MonoBehaviour {
	public tk2dSprite spriteSound;
	public GameObject _UIGamePlay;
    public GameObject btnReplay;

	void Start () {
		if (GameManager.stage == 120 || GameManager.isDragon)
		{
			btnReplay.SetActive(false);
		}
		SetSound ();
	}

	/// <summary>
	/// key_sound toggles between 0 and 1, and SetSound then redraws the icon to match.
	/// </summary>
	void OnclickBtnSound(){
		AudioController.Instance.SoundButtonAll ();
		if (GameManager.key_sound == 0) {
			GameManager.key_sound = 1;
		} else {
			GameManager.key_sound = 0;
		}
		SetSound ();
	}

	void SetSound(){
		if (GameManager.key_sound == 0) {
			spriteSound.SetSprite ("soundnot");
		} else {
			spriteSound.SetSprite ("soundopen");
		}
	}

	void OnclickContinue(){
		AudioController.Instance.SoundButtonAll ();
		// Resumes through the gameplay UI before this overlay removes itself.
		_UIGamePlay.GetComponent<UIGamePlayController> ().SetTimeScale ();
		Destroy (gameObject);
	}

	private void OnclickReplay()
	{
		// WaitForSeconds runs on scaled time, so if time is paused at scale 0 the load coroutine
		// would never reach LoadScene.
		Time.timeScale = 1;
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadScene0());
    }

    private void OnclickHome()
    {
        Time.timeScale = 1;
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadScene1());
    }

    IEnumerator LoadScene0()
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("LoadingGamePlay");
    }

    IEnumerator LoadScene1()
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene	("LoadingSelectMap");
    }
}
