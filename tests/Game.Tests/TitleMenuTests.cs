/*
 * Checks the title scene that TitleScene.Build creates: its menu panels, the continue and load
 * slot buttons against save files in dataFolder, the fade panel, FadeImage and the quit dialog.
 * StartTitle loads "01_Title", builds the objects in the load callback and runs two frames so the
 * menu's start code has run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J1: the title scene and its menu.</summary>
public class TitleMenuTests : Stage
{
    MainMenu menu;

    MainMenu StartTitle()
    {
        StartScene("01_Title", () => menu = TitleScene.Build());
        Host.Frames(2);
        return menu;
    }

    /// <summary>
    /// Names of the active panels among the five, in this fixed order.
    /// </summary>
    static string[] Visible(MainMenu m)
    {
        return new[] { m.mainMenu, m.startMenu, m.loadMenu, m.difficultyMenu, m.gametypeMenu }.Where(p => p.activeSelf).Select(p => p.name).ToArray();
    }

    [Fact]
    public void TitleShowsOnePanelAtATimeAndLoadingKeepsOnlyTheManagers()
    {
        StartTitle();
        Assert.Equal(new[] { "MainPanel" }, Visible(menu));
        Assert.False(menu.continueBtn.interactable);

        menu.setStartMenu();
        Assert.Equal(new[] { "StartPanel" }, Visible(menu));
        menu.setLoadMenu();
        Assert.Equal(new[] { "LoadPanel" }, Visible(menu));
        menu.setDifficultyMenu();
        Assert.Equal(new[] { "DifficultyPanel" }, Visible(menu));
        menu.setGameTypeMenu();
        Assert.Equal(new[] { "GameTypePanel" }, Visible(menu));
        menu.setMainMenu();
        Assert.Equal(new[] { "MainPanel" }, Visible(menu));

        // Loading the new-game scene must keep the four manager objects but destroy the menu,
        // LevelManager and Canvas.
        Object.FindObjectOfType<LevelManager>().LoadLevel("03_NewGame");
        Host.Frames(1);
        Assert.Equal("03_NewGame", SceneManager.GetActiveScene().name);
        Assert.True(Object.FindObjectOfType<PlayerManager>());
        Assert.True(Object.FindObjectOfType<WpnDataManager>());
        Assert.True(Object.FindObjectOfType<ZoneManager>());
        Assert.True(Object.FindObjectOfType<MusicManager>());
        Assert.False(menu);
        Assert.Null(Object.FindObjectOfType<LevelManager>());
        Assert.Null(GameObject.Find("Canvas"));
    }

    [Fact]
    public void ContinueAndSlotButtonsFollowTheSaveFiles()
    {
        // An empty playerInfo3.dat is enough for continue to be enabled.
        File.WriteAllText(Path.Combine(dataFolder, "playerInfo3.dat"), "");
        StartTitle();
        Assert.True(menu.continueBtn.interactable);

        File.WriteAllText(Path.Combine(dataFolder, "playerInfo1.dat"), "");
        menu.setLoadMenu();
        // Slots 1 and 3 have files and slot 2 has none; setLoadMenu checks the files again.
        Assert.Equal(new[] { true, false, true }, menu.slotBtns.Select(b => b.interactable).ToArray());

        File.Delete(Path.Combine(dataFolder, "playerInfo1.dat"));
        File.Delete(Path.Combine(dataFolder, "playerInfo3.dat"));
        // Returning to the main menu checks again too, so with both files deleted continue is
        // disabled.
        menu.setMainMenu();
        Assert.False(menu.continueBtn.interactable);
    }

    [Fact]
    public void FadePanelFadesInAndTheQuitDialogOpensClosesAndQuitsToTitle()
    {
        StartTitle();
        GameObject panel = GameObject.Find("fadePanelParent").transform.Find("FadePanel").gameObject;
        Assert.True(panel.activeSelf);
        Host.Seconds(0.5f);
        // Halfway through the fade the alpha is about 0.5; after 1.1 s in all the panel is off.
        Assert.InRange(panel.GetComponent<Image>().color.a, 0.4f, 0.6f);
        Host.Seconds(0.6f);
        Assert.False(panel.activeSelf);

        Image pulse = new GameObject("Pulse").AddComponent<Image>();
        pulse.gameObject.AddComponent<FadeImage>().alphaRate = 0.1f;
        // FadeImage's alpha is sampled after 12 frames and again after 5 more, with alphaRate 0.1.
        Host.Frames(12);
        Assert.InRange(pulse.color.a, 0.05f, 0.15f);
        Host.Frames(5);
        Assert.InRange(pulse.color.a, 0.55f, 0.65f);

        GameObject dialog = Host.Prefab("QuitDialog");
        dialog.AddComponent<QuitButton>();
        QuitButton opener = new GameObject("QuitOpener").AddComponent<QuitButton>();
        opener.quitDialog = dialog;
        GameObject shield = GameObject.Find("Canvas").transform.Find("ScreenShield").gameObject;
        Host.Frames(1);
        // Spawning the dialog puts its clone under Canvas and turns ScreenShield on; CancelQuit
        // destroys the clone and turns the shield off.
        opener.spawnDialog();
        Host.Frames(1);
        QuitButton spawned = GameObject.Find("Canvas/QuitDialog(Clone)").GetComponent<QuitButton>();
        Assert.True(shield.activeSelf);
        spawned.CancelQuit();
        Host.Frames(1);
        Assert.False(shield.activeSelf);
        Assert.False(spawned);

        MainMenu before = menu;
        opener.spawnDialog();
        Host.Frames(1);
        // QuitGame goes back to the title: the old menu is destroyed, the active scene is
        // "01_Title" again and the menu field holds a live menu.
        GameObject.Find("Canvas/QuitDialog(Clone)").GetComponent<QuitButton>().QuitGame();
        Host.Frames(1);
        Assert.False(before);
        Assert.True(menu);
        Assert.Equal("01_Title", SceneManager.GetActiveScene().name);
    }
}
