using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public GameObject dialogexit, btplay, btmoreapps, btrateus, btexit;
    /// <summary>
    /// Static, so it keeps its value across scene loads for the whole app run.
    /// </summary>
    public static bool firstcheck = false;
	public GameObject loading;
	public AudioClip buttonSound;
	
	
	private void Awake()
	{
	}


    // Use this for initialization
    void Start () {
		showbutton();
    }

    public void showbutton() {
        btplay.SetActive(true);
        btmoreapps.SetActive(true);
        btrateus.SetActive(true);
        btexit.SetActive(true);
    }

    // When the user pressed the "Play" button
    public void Play()
    {
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		
		// Only the first Play in a run shows the loading panel and waits 20 s. Later presses load
		// the next scene at once.
		if (!firstcheck) {
			
			firstcheck = true;
			
			loading.SetActive(true);
			
			Invoke("playnextscene",20);
		}else{
			// Needs a scene at buildIndex + 1 in Build Settings.
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}
	}
	
	void playnextscene() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}

    // When the user pressed the "More Apps" button
    public void MoreApps()
    {
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		ReaderXMLController.instance.moreapps_Link();
    }

    // When the user pressed the "Rate Us" button
    public void RateUs()
    {
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
        ReaderXMLController.instance.rateus_Link();
    }

    // When the user pressed the Exit button
    public void Exit()
    {
        // The exit ad is requested before the dialog opens. It is skipped when Adscaller is
        // absent.
        if(Adscaller.instance !=null)
        {
            Adscaller.instance.on_exit_AD();
        }
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        // The menu buttons are hidden while the dialog is up; ButtonNo restores them.
        dialogexit.SetActive(true);
        btplay.SetActive(false);
        btmoreapps.SetActive(false);
        btrateus.SetActive(false);
        btexit.SetActive(false);
    }

    // When the user pressed Yes in the Dialog Exit
    public void ButtonYes()
    {
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		Application.Quit();
    }

    // When the user pressed No in the Dialog Exit
    public void ButtonNo()
    {
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
        dialogexit.SetActive(false);
        btplay.SetActive(true);
        btmoreapps.SetActive(true);
        btrateus.SetActive(true);
        btexit.SetActive(true);
    }
}
