/*
 * Runs the game through Host.Run command lines, then checks objects found by name, the save files
 * and the printed output. Each test starts with NewRun, which destroys what the last test left in
 * the shared GameObject.scene and clears Application.hasQuit. NewRun also points Console at this
 * instance's buffer and makes a fresh temporary save folder. Start and Play then load Main, and
 * Play also enters a level. Tests must run one at a time because the scene list, Application and
 * Console are static.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    string NewRun()
    {
        // Copies the list first, because Destroy removes each object from GameObject.scene while
        // the loop is running.
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            UnityEngine.Object.Destroy(o);
        }
        Application.hasQuit = false;
        Console.SetOut(output);
        // A new empty folder for each run means no save file from an earlier test carries over.
        return Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    void Start() => Host.Start(NewRun());

    /// <summary>
    /// Chooses a 1-based level and waits the five seconds the loading takes, after which PlayMode
    /// is loaded.
    /// </summary>
    void Play(int level)
    {
        Start();
        Run("send Canvas OnPlay", "send Canvas WhichLevelToPlay " + level, "wait 5");
    }

    static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, and throws if no object has the name.
    /// </summary>
    static bool On(string name) => Host.Find(name).activeSelf;

    static string Sprite(string name) => Host.Find(name).GetComponent<Image>().sprite.name;

    static string Texture(string name) => Host.Find(name).GetComponent<Renderer>().material.GetTexture("_MainTex").name;

    [Fact]
    public void SaveDataWritesDefaultsAndReadsBack()
    {
        string path = NewRun();
        GameManager save = GameManager.Instance;
        for (int i = 0; i < 20; i++)
        {
            // Fresh save data unlocks the first level of each phase, at indexes 0, 5, 10 and 15.
            Assert.Equal(i % 5 == 0, save.GetLevel(i));
        }
        Assert.Equal(0, save.GetWhichLevel());
        Assert.True(save.GetSound());
        save.UnlockLevel(3, true);
        save.SetWhichLevel(7);
        save.SoundOnOrOff(false);
        // The file is captured after the valid changes, so the out-of-range unlocks at -1 and 20
        // must leave it unchanged.
        string levels = File.ReadAllText(path + "/LevelManager.dat");
        save.UnlockLevel(-1, true);
        save.UnlockLevel(20, true);
        Assert.Equal(levels, File.ReadAllText(path + "/LevelManager.dat"));

        // Once its object is destroyed, a new Instance is expected to read level 3, which-level 7
        // and sound off back from the files.
        UnityEngine.Object.Destroy(save.gameObject);
        save = GameManager.Instance;
        Assert.True(save.GetLevel(3));
        Assert.Equal(7, save.GetWhichLevel());
        Assert.False(save.GetSound());
    }

    [Fact]
    public void SoundButtonSavesAndStartAppliesIt()
    {
        string path = NewRun();
        Host.Start(path);
        Run("send Canvas SoundOnOff");
        Assert.True(Sprite("SoundButton") == "SoundOff" && AudioListener.pause);
        NewRun();
        // FromNext makes Main open on level selection, as the next assertion expects.
        GameManager.FromNext = true;
        // Passing the first folder again makes this Start read what the first one saved, replacing
        // the second NewRun's folder.
        Host.Start(path);
        Assert.True(Sprite("SoundButton") == "SoundOff" && AudioListener.pause);
        Assert.True(On("LevelSelectionPanel") && !On("MainPanel"));
        Run("send Canvas SoundOnOff");
        Assert.True(Sprite("SoundButton") == "SoundOn" && !AudioListener.pause && GameManager.Instance.GetSound());
    }

    [Fact]
    public void PlayOpensLevelSelectionWithOpenLevelsUnlocked()
    {
        Start();
        Run("send Canvas OnPlay");
        Assert.True(On("LevelSelectionPanel") && !On("MainPanel"));
        for (int level = 1; level <= 20; level++)
        {
            GameObject button = Host.Find("Level" + level);
            // Level numbers are 1-based, so level % 5 == 1 picks Level1, 6, 11 and 16, the default
            // unlocked indexes. Their Lock child (child 0) is hidden; every other button shows it.
            Assert.Equal(level % 5 == 1, button.GetComponent<Button>().enabled);
            Assert.Equal(level % 5 != 1, button.transform.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void PhasesAndArrowsWrapRound()
    {
        Start();
        Run("send Canvas OnPlay", "send Canvas ShoWhichPhase 3");
        Assert.True(On("Phase3") && !On("PhaseSelection"));
        // Starting from Phase3, the arrows +1, +1, -1, -1 show Phase4, wrap to Phase1, wrap back
        // to Phase4, then show Phase3.
        int[] arrows = { 1, 1, -1, -1 }, shown = { 4, 1, 4, 3 };
        for (int step = 0; step < 4; step++)
        {
            Run("send Canvas SwitchbetweenPhases " + arrows[step]);
            for (int i = 1; i <= 4; i++)
            {
                Assert.Equal(i == shown[step], On("Phase" + i));
            }
        }
    }

    [Fact]
    public void BackAndEscapeStepBack()
    {
        Start();
        Run("key Escape");
        Assert.True(On("ExitPanel") && !On("MainPanel"));
        Run("send Canvas OnBack ExitPanel");
        Assert.True(On("MainPanel") && !On("ExitPanel"));
        // Escape steps back one panel at a time: from a phase to phase selection, then from level
        // selection to main.
        Run("send Canvas OnPlay", "send Canvas ShoWhichPhase 2", "key Escape");
        Assert.True(On("PhaseSelection") && !On("Phase2"));
        Run("key Escape");
        Assert.True(On("MainPanel") && !On("LevelSelectionPanel"));
    }

    [Fact]
    public void ChoosingALevelLoadsPlayModeAfterFiveSeconds()
    {
        Start();
        Run("send Canvas OnPlay", "send Canvas WhichLevelToPlay 7");
        Assert.True(On("LoadingPanel"));
        // 4.9 seconds is 314 Steps, and the scene must still be Main with the Ad: ShowAdmob line
        // printed. The next 0.1 seconds adds 7 Steps, 321 in all, which crosses five seconds.
        Run("wait 4.9");
        Assert.True(Application.loadedLevelName == "Main" && output.ToString().Contains("Ad: ShowAdmob"));
        Run("wait 0.1");
        Assert.Equal("PlayMode", Application.loadedLevelName);
        // Level 7 is stored as 6, and its track template is cloned into the scene.
        Assert.Equal(6, GameManager.Instance.GetWhichLevel());
        Assert.NotNull(Host.Find("Track7(Clone)"));
    }

    [Fact]
    public void ExitQuitAndStoreLinks()
    {
        Start();
        Run("send Canvas ExitGame");
        Assert.True(On("ExitPanel") && !On("MainPanel"));
        Run("send Canvas RateUs", "send Canvas AdClick", "send Canvas AdClickMain", "send Canvas QuitGame");
        // The four calls' lines must appear back to back in this order, with the first matched
        // only by its end.
        Assert.Contains("com.example.gameone\nOpenURL: market://details?id=com.example.gametwo\nOpenURL: market://details?id=com.example.gamethree\nQuit", output.ToString());
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void ShowcaseCameraCirclesItsObject()
    {
        Start();
        Assert.False(Host.Find("MainCamera").GetComponent<Camera>().enabled);
        Run("wait 3.6");
        Vector3 position = Host.Find("ShowcaseCamera").transform.position - Host.Find("Showcase").transform.position;
        // The offset starts at (0, 2, -10), so its length √(4 + 100) = √104 must hold to three
        // decimals. y stays 2, and x below -9.9 puts the camera round to the side.
        Assert.Equal(Math.Sqrt(104), position.magnitude, 3);
        Assert.True(position.x < -9.9f && position.y == 2);
    }

    [Fact]
    public void LoadInstantiatesTheTrackAndRoadTexturesByRange()
    {
        // Levels 1, 10, 11 and 20 pair with side/road textures Grass/Road, Snow/Dirt1, Grass/Grass
        // and Grass/Snow. The wall keeps Wall, and snow particles show only on level 20.
        string[] sides = { "Grass", "Snow", "Grass", "Grass" }, roads = { "Road", "Dirt1", "Grass", "Snow" };
        int[] levels = { 1, 10, 11, 20 };
        for (int i = 0; i < 4; i++)
        {
            Play(levels[i]);
            Assert.NotNull(Host.Find("Track" + levels[i] + "(Clone)"));
            Assert.Equal("Wall " + sides[i] + " " + roads[i], Texture("Wall") + " " + Texture("Side") + " " + Texture("Road"));
            Assert.Equal(i == 3, On("SnowParticle"));
            // Each Play uses a new save folder, so sound is back on.
            Assert.Equal("SoundOn", Sprite("SoundButton"));
        }
        Run("send Canvas SoundOnOff", "send Canvas Restart");
        // A sound choice made during play must survive Restart.
        Assert.Equal("SoundOff", Sprite("SoundButton"));
    }

    [Fact]
    public void PauseResumeAndGameOver()
    {
        Play(1);
        Run("send Canvas OnPause");
        Assert.True(Time.timeScale == 0 && On("PausePanel") && !On("PlayPanel"));
        // OnResume gets the panel to close as its string argument.
        Run("send Canvas OnResume PausePanel");
        Assert.True(Time.timeScale == 1 && !On("PausePanel") && On("PlayPanel"));
        Run("send Canvas GameOver");
        Assert.True(Time.timeScale == 0 && On("GameOverPanel") && !On("PlayPanel"));
    }

    [Fact]
    public void LevelCompleteUnlocksNextAndHidesNextButtonOnLastLevel()
    {
        Play(19);
        // Two dummy horses reach the end before LevelComplete, and the panel is expected to read
        // 2. Index 19, the 1-based level 20, then unlocks.
        Run("enter Horse1 EndingPoint", "enter Horse3 EndingPoint", "send Canvas LevelComplete");
        Assert.True(Time.timeScale == 0 && On("LevelCompletePanel") && !On("PlayPanel") && On("NextButton"));
        Assert.Equal("Your Horse Is At: 2", Host.Find("WinNumber").GetComponent<Text>().text);
        Assert.True(GameManager.Instance.GetLevel(19));
        Play(20);
        Run("send Canvas LevelComplete");
        // A fresh run of level 20 with no horse at the end reads 0, and the last level shows no
        // next button.
        Assert.Equal("Your Horse Is At: 0", Host.Find("WinNumber").GetComponent<Text>().text);
        Assert.False(On("NextButton"));
    }

    [Fact]
    public void NextLevelMainMenuAndRestart()
    {
        Play(7);
        Run("send Canvas PlayNextLevel");
        // PlayNextLevel from level 7 returns to Main's level selection with Level8 enabled and the
        // stored level now 7.
        Assert.True(Application.loadedLevelName == "Main" && On("LevelSelectionPanel") && Host.Find("Level8").GetComponent<Button>().enabled);
        Assert.Equal(7, GameManager.Instance.GetWhichLevel());
        foreach (bool moveOn in new[] { false, true })
        {
            // Reset first, so the assertion sees the flag as set by MainMenu itself.
            PlayModeSceneUi.IsSplashShow = false;
            Play(12);
            Run("send Canvas MainMenu " + moveOn);
            Assert.True(Application.loadedLevelName == "Loading" && PlayModeSceneUi.IsSplashShow);
            // MainMenu true moves on from level 12, storing 12 and unlocking index 12. False keeps
            // 11 and leaves index 12 locked.
            Assert.Equal(moveOn ? 12 : 11, GameManager.Instance.GetWhichLevel());
            Assert.Equal(moveOn, GameManager.Instance.GetLevel(12));
        }
        Play(12);
        // Restart from pause must undo the pause's timeScale of 0 and clone Track12 again.
        Run("send Canvas OnPause", "send Canvas Restart");
        Assert.True(Application.loadedLevelName == "PlayMode" && Time.timeScale == 1 && On("PlayPanel"));
        Assert.NotNull(Host.Find("Track12(Clone)"));
    }

    [Fact]
    public void ControlAndSoundButtonsToggle()
    {
        Play(1);
        Assert.Equal("ArrowControl", Sprite("ControlButton"));
        Run("send Canvas TiltOrArrowsControl");
        Assert.Equal("TiltControl", Sprite("ControlButton"));
        Run("send Canvas TiltOrArrowsControl", "send Canvas SoundOnOff");
        Assert.Equal("ArrowControl", Sprite("ControlButton"));
        Assert.True(Sprite("SoundButton") == "SoundOff" && AudioListener.pause && !GameManager.Instance.GetSound());
    }

    [Fact]
    public void DummyHorseRacesToTheEndingPoint()
    {
        Play(1);
        GameObject horse = Host.Find("Horse2");
        NavMeshAgent agent = horse.GetComponent<NavMeshAgent>();
        Animator animator = horse.GetComponent<Animator>();
        // The agent heads first for its own start point. Reaching it stops and idles the horse,
        // hides the start point and retargets the cloned track's EndingPoint, since the template's
        // EndingPoint is not in the scene.
        Assert.Equal(Host.Find("StartPoint2").transform.position, agent.destination);
        Run("enter Horse2 StartPoint2");
        Assert.True(agent.speed == 0 && animator.GetBool("Idle") && !On("StartPoint2"));
        Assert.Equal(Host.Find("EndingPoint").transform.position, agent.destination);
        Run("send Horse2 SetEndPoint");
        Assert.True(animator.GetBool("Run"));
        // The running speed set by SetEndPoint is expected to fall between 30 and 34.
        Assert.InRange(agent.speed, 30, 34);
        Run("enter Horse2 EndingPoint");
        // At the finish the horse is expected to leave physics and navigation.
        Assert.True(horse.GetComponent<Rigidbody>().isKinematic && !horse.GetComponent<BoxCollider>().enabled && !agent.enabled);
        Assert.True(animator.GetBool("Idle") && !animator.GetBool("Run"));
    }

    [Fact]
    public void HurdleMakesOnlyDummyHorsesJump()
    {
        Play(1);
        // Entering the hurdle sets Jump on a dummy horse and exiting clears it. The player passing
        // through must leave Horse1's Jump false.
        Run("enter Hurdle Horse1");
        Assert.True(Host.Find("Horse1").GetComponent<Animator>().GetBool("Jump"));
        Run("exit Hurdle Horse1", "enter Hurdle Player", "exit Hurdle Player");
        Assert.False(Host.Find("Horse1").GetComponent<Animator>().GetBool("Jump"));
    }

    [Fact]
    public void CleanerDestroysWhatHitsIt()
    {
        Play(1);
        // The cleaner destroys the other object, which then leaves the scene, while the cleaner
        // itself stays.
        Run("hit Cleaner Horse3");
        Assert.Null(Host.Find("Horse3"));
        Assert.NotNull(Host.Find("Cleaner"));
    }

    [Fact]
    public void PlayerSinksAfterASecondWithNoGround()
    {
        Play(1);
        Run("wait 2");
        // On the ground the player keeps y = 1 for two seconds.
        Assert.Equal(1, Host.Find("Player").transform.position.y);
        // z = 2000 is past the ground's far edge at 950. After two more seconds, y is expected to
        // be 1 - 195/64 = -2.046875.
        Run("move Player 0 1 2000", "wait 2");
        Assert.Equal(1 - 65 * 3 / 64f, Host.Find("Player").transform.position.y);
    }
}
