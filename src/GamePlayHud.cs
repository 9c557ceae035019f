/*
 * Drives the gameplay HUD. On load it reads the selected and unlocked levels and may show a level
 * objective that nearly freezes time until closed. It also handles the pause, restart, home, next,
 * rate-us and versus-restart buttons. Level-end flows run as two-second coroutines that call for
 * an ad, play a sound and open the complete or fail panel; completion also pays coins and may
 * unlock the next level in stored preferences. Awake must read the level before ShowObjective
 * runs, and Start must find the sound object before any button handler plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayHud : MonoBehaviour
{   int SelectedLevel;	
	public Image parkingFiller;
    public GameObject JoyStick;
    public GameObject PauseDialog;
    public GameObject LevelComplete;
    public GameObject LevelFail;
	public GameObject rateUs;
	public GameObject Objectivedialog;
	public Text Objective;
	public Text Timer;
	bool isLevelComplete;
	GameObject SoundManager;
	public GameObject GameplayMusic;
	public GameObject TimerPanel;
	bool isLevelfail;
	public int selectedLevel;
	public int unlockedLevel;
	public int timeValue;
	public int temp;
	public int checker;

	void Awake()
    {
		Application.targetFrameRate = 300;

		// Reset on each load of the HUD, so the companion count starts at 0 until something writes
		// it again.
		Constant.NumOfComanion = 0;
		// Both keys default to 1 when never stored, so a fresh install starts at level 1 with
		// level 1 unlocked.
		selectedLevel=PlayerPrefs.GetInt("Selected_level",1);
		unlockedLevel = PlayerPrefs.GetInt ("unlockLevel",1);
		Time.timeScale = 1;
		// Only mode 2 shows the objective, and it runs here in Awake, after selectedLevel has been
		// read above.
		if (PlayerPrefs.GetInt("ModeSelection") == 2)
        {

			ShowObjective();

        }
		}

	/// <summary>
	/// Maps levels 1 to 10 to their time constants and displays the value; any other level leaves
	/// timeValue and the text as they were.
	/// </summary>
	private void setTimer(){

		if (selectedLevel == 1)
		{
			timeValue = Constant.timeLevel1;
			Timer.text = timeValue.ToString();
		} 

		if (selectedLevel == 2)
		{
			timeValue = Constant.timeLevel2;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 3)
		{
			timeValue = Constant.timeLevel3;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 4)
		{
			timeValue = Constant.timeLevel4;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 5)
		{
			timeValue = Constant.timeLevel5;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 6)
		{
			timeValue = Constant.timeLevel6;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 7)
		{
			timeValue = Constant.timeLevel7;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 8)
		{
			timeValue = Constant.timeLevel8;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 9)
		{
			timeValue = Constant.timeLevel9;
			Timer.text = timeValue.ToString();
		} 
		if (selectedLevel == 10)
		{
			timeValue = Constant.timeLevel10;
			Timer.text = timeValue.ToString();
		} 
	
	}

	void ShowObjective(){

		if (selectedLevel == 1)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective1 ;
		} 

		if (selectedLevel == 2)
		{			
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective2 ;

		} 
		if (selectedLevel == 3)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective3 ;
		} 
		if (selectedLevel == 4)
		{

			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective4 ;
		} 
		if (selectedLevel == 5)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective5 ;
		} 
		if (selectedLevel == 6)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective6 ;
		} 
		if (selectedLevel == 7)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective7 ;
		} 
		if (selectedLevel == 8)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective8 ;
		} 
		if (selectedLevel == 9)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective9 ;
		} 
		if (selectedLevel == 10)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective10 ;
		} 
		if (selectedLevel == 11)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective11 ;
		} 
		if (selectedLevel == 12)
		{
			Objectivedialog.SetActive(true);
			
			Objective.text = Constant.PickObjective12 ;
		} 
		// Applied whatever the level. A near-zero scale stalls physics and scaled timers until
		// CloseObjectiveDialog sets it back to 1.
		Time.timeScale = 0.00001f;

	}

	public void CloseObjectiveDialog(){
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Time.timeScale = 1;
		Objectivedialog.SetActive(false);
	}
	void Start()
    {
		SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		// Each load of a gameplay scene starts the stored kill count from 0.
		PlayerPrefs.SetInt ("killValue", 0);
		Application.targetFrameRate = 300;
	}
   
  public void ShowLevelCompleteDialog()
    {
		StartCoroutine (ShowLevelComplete());

		// The 2000-coin reward is stored at once, before the dialog appears two seconds later;
		// afterwards the static copy and the stored total are equal.
		GunSelectionScript.TotalAmount = PlayerPrefs.GetInt ("TotalAmount") + 2000;
		PlayerPrefs.SetInt ("TotalAmount",GunSelectionScript.TotalAmount);
    }

	IEnumerator ShowLevelComplete() {
		yield return new WaitForSeconds (2.0f);
		Adscaller.instance.on_fail_sucess_commercial_AD ();
		SoundManager.GetComponent<SoundManager> ().PlaySound (1);
		// The rating prompt shows only after level 2 and only while the rate-us status is false.
		// Both RateUs and RateUsLater set it true, so once answered it does not appear again.
		if (selectedLevel == 2 && !Constant.GetRateUsStatus()) 
		{ 
			rateUs.SetActive (true);
		}
		LevelComplete.SetActive(true);
		// Unlocks only when the newest unlocked level is finished in the "nothing" scene. Example:
		// selected 3 with unlocked 3 makes unlocked 4, while finishing level 2 with unlocked 3
		// changes nothing.
		if (SceneManager.GetActiveScene ().name == "nothing" && PlayerPrefs.GetInt ("Selected_level", 1) == PlayerPrefs.GetInt ("unlockLevel",1)) {
			PlayerPrefs.SetInt ("unlockLevel",PlayerPrefs.GetInt ("unlockLevel",1) + 1);
			unlockedLevel = PlayerPrefs.GetInt ("unlockLevel",1);

		}

	}

    public void ShowFailedDialog()
    {
        StartCoroutine(ShowDialog());
    }


    IEnumerator ShowDialog(){
		// WaitForSeconds uses scaled time, so a paused or slowed time scale delays the fail panel
		// by the same factor.
		yield return new WaitForSeconds (2.0f);
		Adscaller.instance.on_fail_sucess_commercial_AD ();
		SoundManager.GetComponent<SoundManager>().PlaySound(2);

           LevelFail.SetActive(true); 
    }
    public void OnRestartPressed()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Time.timeScale = 1;
		PauseDialog.SetActive(false);
		// Selected_level is left as it is, so the same level loads again.
		SceneManager.LoadScene ("nothing");
       
    }

    public void OnHomePressed()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Time.timeScale = 1;
		Adscaller.instance.on_fail_sucess_commercial_AD ();
		PauseDialog.SetActive(false);
		SceneManager.LoadScene ("MainMenu_Jordan");
    }

    public void OnNextPressed()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Constant.Isnext = true;
		// Advances the stored level by one before reloading; when this class's Awake runs in the
		// reloaded scene, it reads the new level and resets the time scale to 1.
		PlayerPrefs.SetInt("Selected_level", PlayerPrefs.GetInt("Selected_level", 1) + 1);
		SceneManager.LoadScene ("nothing");
    }

    public void OnPausePressed()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Adscaller.instance.on_fail_sucess_commercial_AD ();
        // A small non-zero scale that slows the game; OnResumePressed restores 1.
        Time.timeScale = 0.001f;
        PauseDialog.SetActive(true);

    }
    public void OnResumePressed()
    {
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Time.timeScale = 1;
		PauseDialog.SetActive(false);
    }
    public void OnBackPressed()
    {
    }

	public void RateUs()
	{
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		rateUs.SetActive (false);
		Constant.SetRateUsStatus (true);
		Application.OpenURL ("market://details?id="+ Constant.Package_Name);
	}
	public void RateUsLater()
	{
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
	    rateUs.SetActive (false);
		Constant.SetRateUsStatus (true);
	}

	public void OnReStartVsMode()
	{
		SoundManager.GetComponent<SoundManager>().PlaySound(0);
		Time.timeScale = 1;
		SceneManager.LoadScene("VsModeScene");
	}

}
