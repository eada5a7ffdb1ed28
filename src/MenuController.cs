/*
 * Drives the title screen. On Start it mutes or unmutes the menu music from GameManager.key_sound
 * and plays it, seeds data on the first run, and starts a blink loop on the tap-to-start prompt.
 * NhapNhay and Continue call each other, so the prompt shows for 0.5 s and hides for 0.2 s, over
 * and over. The PlayerPrefs key "login" decides whether the login dialog and the login button are
 * visible.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
    public GameObject taptostart;
    public AudioSource MusicMenu;
    public GameObject _loginDialog;
    public GameObject _btnLogin;
    // Use this for initialization
    void Start () {
        SetMusicMenu();
        SetDataInFisrtTime();
        StartCoroutine(NhapNhay());
     }


    System.Collections.IEnumerator NhapNhay()
    {
        taptostart.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.5f);
        taptostart.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        Invoke("Continue", 0.2f);
    }

    void Continue()
    {
        StartCoroutine(NhapNhay());
    }
    void OnclickStart()
    {
        AudioController.Instance.SoundButtonAll();

        // The scene change happens in loadScene after a 0.2 s wait, once the button sound has
        // started.
        StartCoroutine(loadScene());
    }

    private void SetMusicMenu()
    {
        if (GameManager.key_sound == 1)
        {
            MusicMenu.mute = false;
        }
        else
        {
            MusicMenu.mute = true;
        }
        MusicMenu.Play();
    }
    System.Collections.IEnumerator loadScene()
    {
        yield return new WaitForSeconds(0.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingSelectMap");
    }

    void SetDataInFisrtTime()
    {
        // A countStart of 0 marks the first run. It creates 11 hero entries with every value set
        // to -1 and 35 items created as (i, i, 1, 0). Incrementing countStart makes later visits
        // skip this step.
        if (GameManager.countStart == 0)
        {
            GameManager.countStart++;
            for (int i = 0; i < 11; i++)
            {
                HeroesBag heros = HeroesBag.Create(i,-1,-1,-1,-1, -1, -1);
                DataController.HeroesBag.Add(heros);

            }

            for (int i = 0; i < 35; i++)
            {
                ItemController item = ItemController.Create(i, i, 1, 0);
                DataController.Items.Add(item);
            }
        }
        // A value of 0 (never signed in, or a failed upload) opens the dialog. A value of 3
        // (guest) keeps the dialog closed but shows the button so the player can sign in later.
        if (PlayerPrefs.GetInt("login") == 0)
        {
            _loginDialog.SetActive(true);
        }
        else
        {
            _loginDialog.SetActive(false);
        }
        if (PlayerPrefs.GetInt("login") == 0 || PlayerPrefs.GetInt("login") == 3)
        {
            _btnLogin.SetActive(true);
        }
        else
        {
            _btnLogin.SetActive(false);
        }
    }
    public void OpenDialogLogin ()
    {
        _loginDialog.SetActive(true);
    }
}
