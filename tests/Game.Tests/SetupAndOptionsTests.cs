/*
 * Covers new-game setup and the options screen. The title comes from TitleScene.Build, and the
 * new-game, options and HUD scene contents are added by sceneLoaded handlers, which store their
 * parts in the fields the asserts read. One test carries difficulty and game type from the title
 * into the new-game scene and a stage. Another stores options, restarts the host on the same data
 * folder and checks that they are read back. The rest check PlayerPrefsManager's range guards by
 * capturing console output, the difficulty-to-lives table, and an OptionsRange stepped by its two
 * arrows.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J2: new-game setup (difficulty and game type); J3: the options screen.</summary>
public class SetupAndOptionsTests : Stage
{
    MainMenu menu;
    GameObject easy, normal, hard;
    Text mode;
    WaypointFollower follower;
    OptionsController options;
    checkAutoFire fireHud;

    void StartTitle()
    {
        StartScene("01_Title", () => menu = TitleScene.Build());
        Host.Frames(2);
    }

    /// <summary>What the new-game scene holds: the three difficulty groups, DifficultySetter, the mode text and a follower.</summary>
    void BuildNewGame()
    {
        diffEnabler groups = new GameObject("diffEnabler").AddComponent<diffEnabler>();
        groups.easyObjs = easy = Host.Child(groups.gameObject, "Easy");
        groups.normalObjs = normal = Host.Child(groups.gameObject, "Normal");
        groups.hardObjs = hard = Host.Child(groups.gameObject, "Hard");
        // All three groups start hidden, so the scene's difficulty setup is what shows the chosen
        // group.
        foreach (GameObject g in new[] { easy, normal, hard }) g.SetActive(false);
        new GameObject("DifficultySetter").AddComponent<DifficultySetter>();
        modeDsp dsp = new GameObject("modeDsp").AddComponent<modeDsp>();
        dsp.txt = mode = dsp.gameObject.AddComponent<Text>();
        dsp.mode1str = "Campaign"; dsp.mode2str = "Free";
        follower = new GameObject("Fighter").AddComponent<WaypointFollower>();
        // The follower's only waypoint is itself; the tests watch its speed, not its path.
        follower.waypoints = new[] { follower.transform };
    }

    void BuildOptions()
    {
        new GameObject("LevelManager").AddComponent<LevelManager>();
        GameObject canvas = TitleScene.BuildCanvas();
        TitleScene.BuildFadePanel();
        options = Host.Child(canvas, "Options").AddComponent<OptionsController>();
        options.volumeSlider = Host.Child(options.gameObject, "Volume").AddComponent<Slider>();
        options.fireTogle = Host.Child(options.gameObject, "AutoFire").AddComponent<Toggle>();
    }

    void BuildHud()
    {
        fireHud = new GameObject("HUD").AddComponent<checkAutoFire>();
        fireHud.regularFire = Host.Child(fireHud.gameObject, "RegularFire");
        fireHud.autoFire = Host.Child(fireHud.gameObject, "AutoFire");
    }

    [Fact]
    public void TitleChoicesCarryIntoTheNewGameAndItsStage()
    {
        // Subscribed before the title starts, so it is in place when 03_NewGame loads later.
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "03_NewGame") BuildNewGame(); };
        StartTitle();
        PlayerManager pm = PlayerManager.playerManager;
        Assert.Equal(1, PlayerPrefsManager.GetGameDifficulty());
        // Non-default values are planted so the reset below has something to clear.
        pm.playerCredits = 9000; pm.playerScore = 77; pm.nextZone = 12; pm.stDeaths = 4;
        UnityEngine.Object.FindObjectOfType<ZoneManager>().zoneStatus[7, 3] = true;
        UnityEngine.Object.FindObjectOfType<WpnDataManager>().wpnUpgrades[0, 1] = 2;
        // Showing the difficulty panel starts its gameReset: a new game's plain values.
        menu.setDifficultyMenu();
        Host.Frames(1);
        // Expected order: credits, nodes, current lives, max lives, score, next zone, deaths; both
        // life counts reset to 3.
        Assert.Equal(new[] { 0, 0, 3, 3, 0, 0, 0 }, new[] { pm.playerCredits, pm.playerNodes, pm.crntLifes, pm.maxLives, pm.playerScore, pm.nextZone, pm.stDeaths });
        ZoneManager zones = UnityEngine.Object.FindObjectOfType<ZoneManager>();
        Assert.False(zones.zoneStatus[7, 3]);
        // The planted entry at zone 7, index 3 is cleared, while index 0 of the same zone reads
        // true after the reset.
        Assert.True(zones.zoneStatus[7, 0]);
        Assert.Equal(0, UnityEngine.Object.FindObjectOfType<WpnDataManager>().wpnUpgrades[0, 1]);

        menu.setDifficulty(3);
        UnityEngine.Object.FindObjectOfType<LevelManager>().setGameDifficulty(3);
        menu.setGameMode(2);
        Assert.Equal(3, PlayerPrefsManager.GetGameDifficulty());
        // Difficulty 3 gives one life, and game mode 2 is stored as gameType 2.
        Assert.Equal(new[] { 3, 1, 2 }, new[] { pm.difficulty, pm.maxLives, pm.gameType });
        UnityEngine.Object.FindObjectOfType<LevelManager>().LoadLevel("03_NewGame");
        Host.Frames(2);

        // Only the hard group is shown for difficulty 3, and mode 2 shows the mode2str text
        // "Free".
        Assert.Equal(new[] { false, false, true }, new[] { easy.activeSelf, normal.activeSelf, hard.activeSelf });
        Assert.Equal("Free", mode.text);
        Assert.Equal(2f, follower.speed);
        Host.Seconds(1);
        // At difficulty 3 the follower starts at 2 and reads 2.2 a second later; the last argument
        // compares to four decimal places.
        Assert.Equal(2.2f, follower.speed, 4);

        // The stage starts with the difficulty's one life.
        StageScene stage = new StageScene();
        StartScene("Game", () => stage.Build(1, 0));
        Host.Frames(2);
        // The stage holds a current life count of 1, while the lives text reads "x0".
        Assert.Equal((1, "x0"), (pm.crntLifes, GameObject.Find("Canvas/Lives").GetComponent<Text>().text));
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Difficulty 1 ends at 1.6 and difficulty 2 at 2 after 1.1 seconds; game type 1 shows the
    /// mode1str text "Campaign".
    /// </summary>
    [Theory]
    [InlineData(1, 1.6f)]
    [InlineData(2, 2f)]
    public void NewGameSceneFollowsTheOtherDifficultiesAndMode1(int difficulty, float speed)
    {
        StartScene("03_NewGame", BuildNewGame);
        // Set on the PlayerManager directly, after the scene is built, without going through the
        // title.
        PlayerManager.playerManager.setGameDifficulty(difficulty);
        PlayerManager.playerManager.setGameType(1);
        Host.Seconds(1.1f);
        Assert.Equal(speed, follower.speed, 4);
        Assert.Equal(new[] { difficulty == 1, difficulty == 2, false }, new[] { easy.activeSelf, normal.activeSelf, hard.activeSelf });
        Assert.Equal("Campaign", mode.text);
    }

    [Fact]
    public void OptionsAreStoredAndReadBackInTheNextRun()
    {
        // Both scene contents are built on load; the handler is added again after Host.Reset
        // below.
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "02_Options") BuildOptions(); if (s.name == "Game") BuildHud(); };
        StartTitle();
        UnityEngine.Object.FindObjectOfType<LevelManager>().LoadLevel("02_Options");
        Host.Frames(2);
        // First-run defaults: volume 0.75, auto-fire on and mobile control 1.
        Assert.Equal(0.75f, options.volumeSlider.value);
        Assert.True(options.fireTogle.isOn);
        Assert.Equal(1, PlayerPrefsManager.GetMobileCtrl());

        options.volumeSlider.value = 0.4f;
        options.fireTogle.isOn = false;
        Host.Frames(1);
        // After one frame, the slider value has reached the MusicManager's AudioSource.
        Assert.Equal(0.4f, UnityEngine.Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume);
        options.saveAndExit();
        Host.Frames(1);
        Assert.Equal("01_Title", SceneManager.GetActiveScene().name);

        // The next run: a fresh engine on the same data folder; the first-run defaults must not come back.
        Host.Reset();
        // Host.Reset starts from a new engine; pointing it back at the same data folder and scene
        // list is what lets the stored prefs be found.
        Host.SetDataPath(dataFolder);
        Host.SetScenes(TitleScene.BuildList);
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "02_Options") BuildOptions(); if (s.name == "Game") BuildHud(); };
        StartTitle();
        UnityEngine.Object.FindObjectOfType<LevelManager>().LoadLevel("02_Options");
        Host.Frames(2);
        Assert.Equal(0.4f, options.volumeSlider.value);
        Assert.False(options.fireTogle.isOn);
        // setDefaults puts the controls back to 0.75 and auto-fire on; the Game checks below show
        // it stores neither, since the stored 0.4 volume and regular fire still apply.
        options.setDefaults();
        Assert.Equal(0.75f, options.volumeSlider.value);
        Assert.True(options.fireTogle.isOn);

        UnityEngine.Object.FindObjectOfType<LevelManager>().LoadLevel("Game");
        Host.Frames(2);
        // With auto-fire stored as off, the HUD shows the regular-fire object and hides the
        // auto-fire one.
        Assert.True(fireHud.regularFire.activeSelf);
        Assert.False(fireHud.autoFire.activeSelf);
        Assert.Equal(0.4f, PlayerPrefsManager.GetMasterVolume());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void PrefsSettersKeepTheStoredValueOutsideTheirRanges()
    {
        // PlayerPrefsManager reports bad values on the console, so output goes to a StringWriter
        // and is restored in finally even when an assert throws.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Range(log, v => PlayerPrefsManager.SetMasterVolume(v), PlayerPrefsManager.GetMasterVolume, 0f, 1f, 0.01f, "Master volume out of range.");
            Range(log, v => PlayerPrefsManager.SetBrightnessVolume(v), PlayerPrefsManager.GetBrightnessVolume, 0.5f, 1.5f, 0.01f, "Master brightness out of range.");
            // Integer settings pass through casts with a step of 1, so their out-of-range tries
            // are low - 1 and high + 1, e.g. 0 and 4 for difficulty.
            Range(log, v => PlayerPrefsManager.SetGameDifficulty((int)v), () => PlayerPrefsManager.GetGameDifficulty(), 1, 3, 1, "Difficulty setting out of range.");
            Range(log, v => PlayerPrefsManager.SetMobileCtrl((int)v), () => PlayerPrefsManager.GetMobileCtrl(), 1, 5, 1, "control setting out of range.");
            Range(log, v => PlayerPrefsManager.SetGameLanguage((int)v), () => PlayerPrefsManager.GetGameLanguage(), 1, 2, 1, "Language setting out of range.");
            Range(log, v => PlayerPrefsManager.SetFireMode((int)v), () => PlayerPrefsManager.GetFireMode(), 1, 2, 1, "Fire mode out of range.");
        }
        finally { Console.SetOut(console); }
    }

    /// <summary>Both ends are stored; a step beyond either logs the error and keeps the stored end.</summary>
    static void Range(StringWriter log, Action<float> set, Func<float> get, float low, float high, float step, string error)
    {
        set(low); Assert.Equal(low, get());
        set(high); Assert.Equal(high, get());
        // For master volume, 0 to 1 with step 0.01, this tries -0.01 and 1.01.
        foreach (float bad in new[] { low - step, high + step })
        {
            // Cleared so each bad value's message is checked on its own, not left over from the
            // previous call.
            log.GetStringBuilder().Clear();
            set(bad);
            // high is the last value stored, so a rejected set leaves it readable.
            Assert.Equal(high, get());
            Assert.Contains(error, log.ToString());
        }
    }

    [Fact]
    public void MaxLivesFollowTheDifficultyAndIgnoreOtherLevels()
    {
        // Built straight on a bare GameObject; the setter needs no scene.
        PlayerManager pm = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        int[] lives = new int[5];
        int[] levels = { 1, 2, 3, 0, 4 };
        // Difficulties 1, 2 and 3 give 5, 3 and 1 lives; 0 and 4 leave maxLives where difficulty 3
        // set it, so both read 1.
        for (int i = 0; i < levels.Length; i++) { pm.setGameDifficulty(levels[i]); lives[i] = pm.maxLives; }
        Assert.Equal(new[] { 5, 3, 1, 1, 1 }, lives);
    }

    [Fact]
    public void ArrowsStepThroughTheOptionsAndStopAtEitherEnd()
    {
        GameObject label = new GameObject("Quality");
        Text text = label.AddComponent<Text>();
        OptionsRange range = label.AddComponent<OptionsRange>();
        range.optionsList = new[] { "Low", "Mid", "High" };
        range.optionsCodes = new[] { 10, 20, 30 };
        // Code 20 sits at the same position as "Mid" in the two parallel arrays, so the label
        // starts on the middle entry.
        range.optionCode = 20;
        OptionModifier left = Arrow(label, "ArrowL"), right = Arrow(label, "ArrowR");
        // One frame lets the components start before the arrows are pressed.
        Host.Frames(1);

        // Sends a pointer-down to the arrow and returns the code and label afterwards, e.g. "30
        // High".
        string Press(OptionModifier arrow) { arrow.OnPointerDown(new PointerEventData()); return range.optionCode + " " + text.text; }
        // Right from Mid reaches High and a second right stays there; three lefts reach Low and
        // stop; one right returns to Mid.
        Assert.Equal(new[] { "30 High", "30 High", "20 Mid", "10 Low", "10 Low", "20 Mid" },
            new[] { Press(right), Press(right), Press(left), Press(left), Press(left), Press(right) });
    }

    static OptionModifier Arrow(GameObject label, string name)
    {
        OptionModifier arrow = Host.Child(label, name).AddComponent<OptionModifier>();
        // Each arrow is given the label object, which holds the OptionsRange and the Text, as its
        // parent.
        arrow.parent = label;
        return arrow;
    }
}
