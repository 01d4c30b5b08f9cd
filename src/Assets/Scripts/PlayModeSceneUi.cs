/*
 * Runs the race scene's UI and level setup. Awake spawns the level prefab chosen by GameManager's
 * 0-based level index and retextures three shared road materials by groups of five levels. Pause,
 * level complete and game over freeze play by setting timeScale to 0, then swap panels and ads.
 * WinPositionNumber counts horses that reach the finish through SetWinPositionNumber, which
 * HorsesPoints starts, and LevelComplete shows it. Moving on stores the next index in GameManager
 * and loads a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
public class PlayModeSceneUi : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; MainMenu sets it just before loading the
    /// Loading scene.
    /// </summary>
    public static bool IsSplashShow = false;
    public GameObject[] WhichLevelData;
    public GameObject PlayPanel, PausePanel, GameOverpanel, LevelCompletePanel,NoNextButtonForLastLevel;

    public GameObject SnowParticle;
    public Material[] RoadMaterials;
    public Texture Wall, Dirt1, Dirt2, Grass, Road, Snow;

    public Slider PlayerHealthSlider;

    public Sprite TiltControl, ArrowControl, SoundOnSprite, SoundOffSprite;

    bool ChangeTiltOrArrowSprite;
    public Button TiltOrArrowControlButton, SoundButton;

    public Text WinNumer;
    /// <summary>
    /// Belongs to this scene's instance, so it starts at 0 again on Restart or any reload.
    /// </summary>
    int WinPositionNumber=0;

    

    void Awake()
    {
       // The index must lie within WhichLevelData; it is the value MainSceneUI stored from the
       // chosen button.
       Instantiate(WhichLevelData[GameManager.Instance.GetWhichLevel()]);

        // Indexes 0–4 use grass and road, 5–9 snow and dirt, 10–14 grass, and 15–19 snow with the
        // snow particles on. Any other index leaves the textures as they were; level 7, for
        // example, falls in 5–9.
        if (GameManager.Instance.GetWhichLevel() >= 0 && GameManager.Instance.GetWhichLevel() <= 4)
        {
            RoadMaterials[0].SetTexture("_MainTex", Wall);
            RoadMaterials[1].SetTexture("_MainTex", Grass);
            RoadMaterials[2].SetTexture("_MainTex", Road);


        }
        else if (GameManager.Instance.GetWhichLevel() >= 5 && GameManager.Instance.GetWhichLevel() <= 9)
        {
            RoadMaterials[0].SetTexture("_MainTex", Wall);
            RoadMaterials[1].SetTexture("_MainTex", Snow);
            RoadMaterials[2].SetTexture("_MainTex", Dirt1);

        }
        else if (GameManager.Instance.GetWhichLevel() >= 10 && GameManager.Instance.GetWhichLevel() <= 14)
        {
            RoadMaterials[0].SetTexture("_MainTex", Wall);
            RoadMaterials[1].SetTexture("_MainTex", Grass);
            RoadMaterials[2].SetTexture("_MainTex", Grass);

        }
        else if (GameManager.Instance.GetWhichLevel() >= 15 && GameManager.Instance.GetWhichLevel() <= 19)
        {
            SnowParticle.SetActive(true);
            RoadMaterials[0].SetTexture("_MainTex", Wall);
            RoadMaterials[1].SetTexture("_MainTex", Grass);
            RoadMaterials[2].SetTexture("_MainTex", Snow);

        }

        // The sprite follows AudioListener.pause as the menu left it, not GameManager's setting.
        if (!AudioListener.pause)
        {
            SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = SoundOffSprite;
        }
     


    }
    void Start()
    {
        // Reset because the panels below pause by setting timeScale to 0, and Restart reloads
        // without resuming.
        Time.timeScale = 1;

        AdsScript.ShowTopRightBanner();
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
    public void OnResume(string backfrom)
    {
       
            Time.timeScale = 1;

            PlayPanel.SetActive(true); //joy stick and other stuff
            PausePanel.SetActive(false);
        AdsScript.RemoveBottomRightBanner();
        AdsScript.ShowTopRightBanner();

    }

    public void OnPause()
    {

        // A timeScale of zero halts physics and scaled-time updates until OnResume sets it back to
        // 1.
        Time.timeScale = 0;




        PausePanel.SetActive(true);
        PlayPanel.SetActive(false);
        AdsScript.ShowAdOnLevelCompleteOrPause();
        AdsScript.ShowBottomRightBanner();
        AdsScript.ShowTopRightBanner();
    }

    //For Level Complete

    public void LevelComplete()
    {
        // Unlocks the index after the current one, so finishing index 3 unlocks 4.
        GameManager.Instance.UnlockLevel(GameManager.Instance.GetWhichLevel() + 1, true);
        Time.timeScale = 0;
        // Index 19 is the last level Awake handles, so it hides the next-level object.
        if (GameManager.Instance.GetWhichLevel() > 18)
        {
            NoNextButtonForLastLevel.SetActive(false);
        }
        // Shows the count of horses that had reached the EndingPoint when this runs.
        WinNumer.text = "Your Horse Is At: "+WinPositionNumber;
       
        LevelCompletePanel.SetActive(true);
        PlayPanel.SetActive(false);
        AdsScript.ShowAdOnLevelCompleteOrPause();
        AdsScript.ShowBottomRightBanner();
        AdsScript.ShowTopRightBanner();

    }

    //For Game Over

    public void GameOver()
    {
       
        Time.timeScale = 0;
        GameOverpanel.SetActive(true);
        PlayPanel.SetActive(false);
        AdsScript.ShowAdOnLevelFail();
        AdsScript.ShowBottomRightBanner();
        AdsScript.ShowTopRightBanner();
    }

    //Next level
    public void PlayNextLevel()
    {
        // FromNext makes the Main scene's MainSceneUI open level selection at once instead of the
        // main panel.
        GameManager.Instance.UnlockLevel(GameManager.Instance.GetWhichLevel() + 1, true);
        GameManager.Instance.SetWhichLevel(GameManager.Instance.GetWhichLevel() + 1);
        GameManager.FromNext = true;
        AdsScript.RemoveBottomRightBanner();
        AdsScript.RemoveTopRightBanner();
        Application.LoadLevel("Main");

    }
    //Main Menu
    public void MainMenu(bool _toNextLevel)
    {
        if (_toNextLevel)
        {
            GameManager.Instance.UnlockLevel(GameManager.Instance.GetWhichLevel() + 1, true);
            GameManager.Instance.SetWhichLevel(GameManager.Instance.GetWhichLevel() + 1);
        }
        AdsScript.RemoveTopRightBanner();
        AdsScript.RemoveBottomRightBanner();
        IsSplashShow = true;
        Application.LoadLevel("Loading");

    }
    //Restart

    public void Restart()
    {
        AdsScript.RemoveBottomRightBanner();
        // Reloading keeps the stored level index, so the same level restarts, and Start restores
        // timeScale.
        Application.LoadLevel("PlayMode");
    }

    public void TiltOrArrowsControl()
    {
        // Only the flag and the button sprite change here.
        if (!ChangeTiltOrArrowSprite)
        {
            ChangeTiltOrArrowSprite = true;
            TiltOrArrowControlButton.GetComponent<Image>().sprite = TiltControl;
        }
        else
        {
            ChangeTiltOrArrowSprite = false;
            TiltOrArrowControlButton.GetComponent<Image>().sprite = ArrowControl;
        }
    }
    public IEnumerator SetWinPositionNumber()
    {
        // Finishes in one step. HorsesPoints starts it by name, so renaming it breaks that call.
        WinPositionNumber++;
        yield break;
            
    }

}
