/*
 * Runs the main menu scene: the sound toggle, Escape-driven back navigation between the main, exit
 * and level selection panels, four paged level phases, and the timed load into the PlayMode scene.
 * Sound state is read from and written to GameManager, and the chosen level index is stored there
 * before loading. GameManager.FromNext is set when a finished level asks for the next one, and it
 * makes Start open level selection at once. CurrentPhase tracks which phase page is shown and
 * wraps between 1 and 4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainSceneUI : MonoBehaviour
{
    bool ElevenToTwenty = true;
    int CurrentPhase=1;
    public Sprite SoundOnSprite, SoundOffSprite;
    public Button SoundButton;
    public  Button[] LevelButtons;
    public GameObject MainPanel, LevelSelectionPanel, ExitPanel, LoadingPanel,PhaseSelection,Phase1,Phase2,Phase3,Phase4;
    public Text LoadingText;
 
    void Awake()
    {
        // PlayMode pauses by setting timeScale to 0 before loading scenes, so it is reset here;
        // otherwise the WaitForSeconds calls in Loading would never finish.
        Time.timeScale = 1;
    }
    void Start()
    {
        AdsScript.ShowBottomRightBanner();
        AdsScript.ShowTopRightBanner();
        // AudioListener.pause and the button sprite both follow the saved sound setting.
        if (GameManager.Instance.GetSound())
        {

            AudioListener.pause = false;
            SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
        }
        else
        {

            AudioListener.pause = true;
            SoundButton.GetComponent<Image>().sprite = SoundOffSprite;

        }
        if (GameManager.FromNext)
        {
            // Cleared first, so a later return to this scene shows the main panel again.
            GameManager.FromNext = false;
            OnPlay();
        }
    }
    void Update()
    {
        // Escape acts on the first active panel in this order, and back from the exit panel
        // returns to the main panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MainPanel.activeInHierarchy)
            {
                OnBack("MainPanel");
            }
            else if (LevelSelectionPanel.activeInHierarchy)
            {
                OnBack("LevelSelectionPanel");
            }
            else if (ExitPanel.activeInHierarchy)
            {
                OnBack("ExitPanel");
            }
        }

    }

    public void SoundOnOff()
    {
        if (GameManager.Instance.GetSound())
        {
            AudioListener.pause = true;
            SoundButton.GetComponent<Image>().sprite = SoundOffSprite;
            GameManager.Instance.SoundOnOrOff(false);

        }
        else
        {
            AudioListener.pause = false;
            SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
            GameManager.Instance.SoundOnOrOff(true);
        }
    }

    //-----------------------Levels Critearia------------------------
    public void OnPlay()
    {

        // Index 0 is never changed here. Each unlocked level from 1 up has its first child hidden
        // and its button enabled, and locked ones stay as set in the scene.
        for (int i = 1; i < LevelButtons.Length; i++)
        {
            if (GameManager.Instance.GetLevel(i))
            {
                LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
                LevelButtons[i].enabled = true;

            }


        }


        MainPanel.SetActive(false);
        LevelSelectionPanel.SetActive(true);
        AdsScript.ShowBottomRightBanner();
        AdsScript.ShowTopRightBanner();
    }
    // Which Phase
    public void ShoWhichPhase(int _whichphase)
    {
        // Values outside 1 to 4 only change CurrentPhase and show nothing.
        CurrentPhase = _whichphase;
        switch (_whichphase)
        {
            case 1:
                Phase1.SetActive(true);
                PhaseSelection.SetActive(false);
                break;
            case 2:
                Phase2.SetActive(true);
                PhaseSelection.SetActive(false);
                break;

            case 3:
                Phase3.SetActive(true);
                PhaseSelection.SetActive(false);
                break;
            case 4:
                Phase4.SetActive(true);
                PhaseSelection.SetActive(false);
                break;

        }


    }
    //switch between tabs
    public void SwitchbetweenPhases(int _LeftOrRight)
    {
        
            // Works for steps of -1 or +1, since only the neighbours of the new page are hidden.
            // Wrap example: on phase 4, +1 gives 5, which shows Phase1 and resets CurrentPhase to
            // 1; on phase 1, -1 gives 0, which shows Phase4 and sets it to 4.
            CurrentPhase += _LeftOrRight;
            if (CurrentPhase == 1 || CurrentPhase == 5)
            {
                Phase1.SetActive(true);
                Phase2.SetActive(false);
                Phase4.SetActive(false);
                if (CurrentPhase == 5)
                {
                    CurrentPhase = 1;
                }
                
            }
            else if (CurrentPhase == 2)
            {

                Phase2.SetActive(true);
                Phase1.SetActive(false);
                Phase3.SetActive(false);

            }
            else if (CurrentPhase == 3)
            {

                Phase3.SetActive(true);
                Phase2.SetActive(false);
                Phase4.SetActive(false);

            }
            else if (CurrentPhase == 4 || CurrentPhase == 0)
            {
                Phase4.SetActive(true);
                Phase1.SetActive(false);
                Phase3.SetActive(false);
                if (CurrentPhase == 0)
                {
                    CurrentPhase = 4;
                }

            }
        
        

    }

    public void OnBack(string backfrom)
    {
        AdsScript.ShowStartApp();
        if (backfrom.Equals("LevelSelectionPanel"))
        {

            // With phase selection showing, back leaves level selection for the main panel. Inside
            // a phase, back returns to phase selection and hides whichever phase page is active.
            if (PhaseSelection.activeInHierarchy)
            {
                MainPanel.SetActive(true);
                LevelSelectionPanel.SetActive(false);
            }
            else
            {
                PhaseSelection.SetActive(true);
                if (Phase1.activeInHierarchy)
                {
                    Phase1.SetActive(false);
                }
                else if (Phase2.activeInHierarchy)
                {
                    Phase2.SetActive(false);
                }
                else if (Phase3.activeInHierarchy)
                {
                    Phase3.SetActive(false);
                }
                else if (Phase4.activeInHierarchy)
                {
                    Phase4.SetActive(false);
                }
                   
            }
            
            


        }
        else if (backfrom.Equals("MainPanel"))
        {
            ExitPanel.SetActive(true);
            MainPanel.SetActive(false);
        }
        else if (backfrom.Equals("ExitPanel"))
        {
            ExitPanel.SetActive(false);
            MainPanel.SetActive(true);
        }

    }

    public void WhichLevelToPlay(int _WhichLevel)
    {
        // Buttons are numbered from 1, but GameManager holds a 0-based index, so button 1 stores
        // level 0, which PlayModeSceneUi uses to pick its level prefab.
        GameManager.Instance.SetWhichLevel(_WhichLevel-1);
        LoadingPanel.SetActive(true);

        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        LoadingPanel.SetActive(true);
        AdsScript.RemoveBottomRightNativeAd();
        AdsScript.RemoveTopRightBanner();
        AdsScript.ShowCenterBanner();
        Debug.Log("Loading");

        // About five seconds of scaled time pass in all: three before the interstitial call and
        // two more before the scene switch.
        yield return new WaitForSeconds(3.0f);
        
       AdsScript.ShowAdmob();

        yield return new WaitForSeconds(2.0f);
        Debug.Log("loading main scene"); 

        AdsScript.RemoveCenterBanner();
        Application.LoadLevel("PlayMode");
    }
    IEnumerator LoadPlay()
    {
        AsyncOperation ao = Application.LoadLevelAsync("PlayMode");

        // While activation is held off, progress stops at 0.9, so it is divided by 0.9 for the
        // label; for example, 0.45 shows 50%.
        ao.allowSceneActivation = false;



        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]  
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            LoadingText.text = "Loading " + (progress * 100).ToString("0") + "%";

            // Allowing activation once 0.9 is reached lets isDone become true, which ends the
            // loop.
            if (ao.progress >= 0.9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }

    }
    void LoadIfAdNotShow()
    {

        Application.LoadLevel("PlayMode");

    }
    IEnumerator LoadInterstitial()
    {

        yield return new WaitForSeconds(3.0f);
    }

    public void ExitGame()
    {
        // Same result as pressing Escape on the main panel, but without the ad call that OnBack
        // makes.
        ExitPanel.SetActive(true);
        MainPanel.SetActive(false);
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.example.gameone");

    }
    public void AdClick()
    {
        Application.OpenURL("market://details?id=com.example.gametwo");
    }
    public void AdClickMain()
    {
        Application.OpenURL("market://details?id=com.example.gamethree");
    }
}
