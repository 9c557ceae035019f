/*
 * Drives the main menu: it hides purchase buttons for items already owned, unlocks level buttons
 * and routes the player through mode and level selection into gameplay. Mode buttons store
 * ModeSelection (0 training, 1 free, 2 missions) and level buttons store Selected_level, and the
 * gameplay scene's loader reads both. Before a scene change, GetTimeForAdd_Gameplay shows a
 * loading image for five seconds, triggers an ad and loads the next scene. Most buttons play click
 * sound 0 through the object tagged Sound, which Start looks up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Security.Cryptography;

public class Menus_Script_Handler : MonoBehaviour
{
    public GameObject PlayButton, RateUSDialog, loadingScreenObject, loadingScreenObject1, main_menu_screen, level_selection, unlockAllButton, CompEne_dialog, gunselect, modeSelection;
    public GameObject[] level, level2;
    /// <summary>
    /// Index of the level page currently shown; NextLevelClick and PreviousLevelClick keep it
    /// between 0 and level.Length - 1.
    /// </summary>
    public int a;
    public int playerPrefUnlockValue;
    public bool inLevelSelection;
    public bool enableHints_loadingScreen;
    public Image warningEnemy;
    private GameObject SoundManager;
    public GameObject dropdown;
    public GameObject AdsRemoveButton, LevelUnlockButton;
    public GameObject ExitPanel;
    public GameObject LoadingImage_ForAdd;
    public IAPManager IapManager;

    void Awake()
    {
        // WaitForSeconds uses scaled time, so the menu's five-second delays run only while
        // timeScale is above zero.
        Time.timeScale = 1.0f;

    }

    void Start()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            AdsRemoveButton.gameObject.SetActive(false);
        }
        // A bought unlock-all opens every level; otherwise only levels up to the stored
        // unlockLevel progress are opened.
        if (PlayerPrefs.GetInt("Buy_All_Levels") == 1)
        {
            UnLockAllLevels();
        }
        else
        {
            LevelUnlockWithGPH();
        }
        // The click handlers dereference this, so it must be found before any of them runs.
        SoundManager = GameObject.FindGameObjectWithTag("Sound");

    }
    IEnumerator loadScreenDisplay()
    {

        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(5.0f);
        loadingScreenObject.SetActive(false);

    }


    // Exit Dialog
    public void Exit()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        ExitPanel.gameObject.SetActive(true);
    }
    public void yes()
    {
        Application.Quit();
    }
    public void No()
    {
        ExitPanel.gameObject.SetActive(false);
    }

    public void OnRateUsMarket()
    {

        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        Application.OpenURL("market://details?id=" + Constant.Package_Name);

    }

    public void Trainigmode()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        PlayerPrefs.SetInt("ModeSelection", 0);
        StartCoroutine(GetTimeForAdd_Gameplay());
    }

    public void FreeMode()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        PlayerPrefs.SetInt("ModeSelection", 1);
        StartCoroutine(GetTimeForAdd_Gameplay());
    }

    public void MissionsMode()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        PlayerPrefs.SetInt("ModeSelection", 2);
        level_selection.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
        modeSelection.gameObject.SetActive(false);
    }

    public void playButton()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        main_menu_screen.SetActive(false);
        // Mode selection appears only after GetTimeForAdd's five-second loading image.
        StartCoroutine(GetTimeForAdd());
    }


    IEnumerator GetTimeForAdd()
    {
        LoadingImage_ForAdd.gameObject.SetActive(true);
        yield return new WaitForSeconds(5.0f);
        LoadingImage_ForAdd.gameObject.SetActive(false);
        modeSelection.gameObject.SetActive(true);
    }
    IEnumerator GetTimeForAdd_Gameplay()
    {
        LoadingImage_ForAdd.gameObject.SetActive(true);
        yield return new WaitForSeconds(5.0f);
        // The ad call comes after the five-second wait and right before the scene named nothing is
        // loaded.
        Adscaller.instance.on_fail_sucess_commercial_AD();
        UnityEngine.SceneManagement.SceneManager.LoadScene("nothing");
    }



    public void NextLevelClick()
    {

        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        // The bounds keep a inside the array: on the last page Next does nothing, and at index 0
        // Previous does nothing.
        if (a < (level.Length - 1))
        {
            level[a].gameObject.SetActive(false);
            a++;
            level[a].gameObject.SetActive(true);

        }
    }

    public void PreviousLevelClick()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        if (a > 0)
        {
            level[a].gameObject.SetActive(false);
            a--;
            level[a].gameObject.SetActive(true);

        }
    }

    public void BuyRemoveAds()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        IapManager.BuyRemoveAds();
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            AdsRemoveButton.gameObject.SetActive(false);
        }
    }
    public void level_selection_initaliztion()
    {
        Time.timeScale = 1.0f;
        levelCheck();

    }

    public void levelCheck()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
        // Unlocks the smaller of unlockLevel and level.Length entries. unlockLevel defaults to 1,
        // so the first level is open even on a fresh install; with unlockLevel 4, the first four
        // buttons become interactable and their level2 images are disabled. level2 must have at
        // least as many entries as the loop visits.
        for (int i = 0; i < playerPrefUnlockValue && i < level.Length; i++)
        {
            level[i].GetComponent<Button>().interactable = true;
            level2[i].GetComponent<Image>().enabled = false;
        }
    }

    public void UnLockAllLevels()
    {
        for (int i = 0; i < level.Length; i++)
        {
            level[i].GetComponent<Button>().interactable = true;
            level2[i].GetComponent<Image>().enabled = false;
            LevelUnlockButton.gameObject.SetActive(false);
        }
    }

    public void unlockingLevels()
    {
        // The purchase completes asynchronously; the flag it sets is also applied on the next
        // Start.
        IapManager.BuyAllLevels();
        if (PlayerPrefs.GetInt("Buy_All_Levels") == 1)
        {
            UnLockAllLevels();
        }
    }

    public void LevelUnlockWithGPH()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
        for (int i = 0; i < playerPrefUnlockValue && i < level.Length; i++)
        {
            level[i].GetComponent<Button>().interactable = true;
            level2[i].GetComponent<Image>().enabled = false;
        }
    }

    public void PlayLevel(int levelNumber)
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        // Stored one-based; the gameplay loader subtracts 1 to index levelsArray.
        PlayerPrefs.SetInt("Selected_level", levelNumber);
        StartCoroutine(GetTimeForAdd_Gameplay());
    }

    public void backButton()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        main_menu_screen.gameObject.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;
    }

    public void Back()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        main_menu_screen.gameObject.SetActive(true);
        modeSelection.gameObject.SetActive(false);
    }

    public void MoreAppsClick()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        Application.OpenURL(Application.identifier);
    }

    public void BackButton_lvlslction()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        level_selection.SetActive(false);
        inLevelSelection = false;
    }

    public void lvlmodebtn()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        level_selection.SetActive(true);
    }

    public void VSMode_btn()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        CompEne_dialog.SetActive(true);

    }

    public void CompEnedialogbackbtn()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        CompEne_dialog.SetActive(false);
    }

    public void enemy_input()
    {
        SoundManager.GetComponent<SoundManager>().PlaySound(0);

        // Dropdown index 0 counts as no selection: a warning appears and warningmsg hides it after
        // three seconds.
        if (dropdown.GetComponent<Dropdown>().value <= 0)
        {
            warningEnemy.gameObject.SetActive(true);

            // Starting the coroutine by name passes 3 as warningmsg's timer argument.
            StartCoroutine("warningmsg", 3f);
        }
        else
        {
            // The chosen dropdown index is stored under enemiesSpawn before VsModeScene loads.
            PlayerPrefs.SetInt("enemiesSpawn", dropdown.GetComponent<Dropdown>().value);

            StartCoroutine("loadScreenDisplay", 5.0f);

            Application.LoadLevel("VsModeScene");

        }



    }
    IEnumerator warningmsg(float timer)
    {
        yield return new WaitForSeconds(timer);
        warningEnemy.gameObject.SetActive(false);

    }
}
