using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        File.WriteAllText(Path.Combine(dataFolder, "playerInfo3.dat"), "");
        StartTitle();
        Assert.True(menu.continueBtn.interactable);

        File.WriteAllText(Path.Combine(dataFolder, "playerInfo1.dat"), "");
        menu.setLoadMenu();
        Assert.Equal(new[] { true, false, true }, menu.slotBtns.Select(b => b.interactable).ToArray());

        File.Delete(Path.Combine(dataFolder, "playerInfo1.dat"));
        File.Delete(Path.Combine(dataFolder, "playerInfo3.dat"));
        menu.setMainMenu();
        Assert.False(menu.continueBtn.interactable);
    }
}
