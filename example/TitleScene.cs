using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the title scene "01_Title" holds, as Unity's loader would: the persistent
/// managers, the LevelManager, the Canvas with its ScreenShield, the fade panel and the MainMenu.
/// </summary>
public static class TitleScene
{
    /// <summary>The scene build list; "Game" is the stage, build index 9.</summary>
    public static readonly string[] BuildList = {
        "00_Splash", "01_Title", "02_Options", "03_NewGame", "04_ShipSelect",
        "05_Loadout", "06_Map", "07_Shop", "08_Training", "Game", "Lose", "End" };

    /// <summary>The managers that live across scenes, each on its own object.</summary>
    public static void BuildManagers()
    {
        new GameObject("PlayerManager").AddComponent<PlayerManager>();
        new GameObject("WpnDataManager").AddComponent<WpnDataManager>();
        new GameObject("ZoneManager").AddComponent<ZoneManager>();
        GameObject music = new GameObject("MusicManager");
        music.AddComponent<AudioSource>();
        MusicManager musicManager = music.AddComponent<MusicManager>();
        musicManager.musicPieces = Clips("music", BuildList.Length);
        // The stage's own entry is empty: its music is the boss's.
        musicManager.musicPieces[9] = null;
        musicManager.bossPieces = Clips("boss", 5);
        musicManager.SFX = Clips("sfx", 30);
        musicManager.HPSFX = Clips("hpsfx", 10);
        new GameObject("globalVars").AddComponent<globalVars>();
        new GameObject("playerShipSpawner").AddComponent<playerShipSpawner>();
    }

    public static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip(name + i);
        return clips;
    }

    /// <summary>The Canvas with an inactive ScreenShield child.</summary>
    public static GameObject BuildCanvas()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject shield = Host.Child(canvas, "ScreenShield");
        shield.AddComponent<ScreenShield>();
        shield.SetActive(false);
        return canvas;
    }

    /// <summary>fadePanelParent with its FadePanel child, which LevelManager looks up by name and which fades the scene in.</summary>
    public static void BuildFadePanel()
    {
        GameObject parent = new GameObject("fadePanelParent");
        GameObject panel = Host.Child(parent, "FadePanel");
        panel.AddComponent<Image>();
        FadeEffect fade = panel.AddComponent<FadeEffect>();
        fade.fadeInTime = 1f;
        fade.currentColor = Color.black;
        panel.SetActive(false);
    }

    /// <summary>
    /// Builds the whole title scene and returns its MainMenu. PlayerPrefsSetter stores the first
    /// run's settings; gameReset sits on the inactive difficulty panel, so a new game shown that
    /// panel starts from plain values before its difficulty is chosen.
    /// </summary>
    public static MainMenu Build()
    {
        if (PlayerManager.playerManager == null) BuildManagers();
        new GameObject("PlayerPrefsSetter").AddComponent<PlayerPrefsSetter>();
        new GameObject("LevelManager").AddComponent<LevelManager>();
        GameObject canvas = BuildCanvas();
        BuildFadePanel();
        MainMenu menu = Host.Child(canvas, "MainMenu").AddComponent<MainMenu>();
        menu.mainMenu = Host.Child(menu.gameObject, "MainPanel");
        menu.startMenu = Host.Child(menu.gameObject, "StartPanel");
        menu.loadMenu = Host.Child(menu.gameObject, "LoadPanel");
        menu.difficultyMenu = Host.Child(menu.gameObject, "DifficultyPanel");
        menu.difficultyMenu.AddComponent<gameReset>().lifes = 3;
        menu.difficultyMenu.SetActive(false);
        menu.gametypeMenu = Host.Child(menu.gameObject, "GameTypePanel");
        menu.continueBtn = Host.Child(menu.mainMenu, "ContinueButton").AddComponent<Button>();
        menu.slotBtns = new Button[3];
        for (int i = 0; i < 3; i++) menu.slotBtns[i] = Host.Child(menu.loadMenu, "Slot" + (i + 1)).AddComponent<Button>();
        return menu;
    }
}
