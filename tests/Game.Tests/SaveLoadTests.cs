/*
 * Drives a full save-and-load run. The title and stage screens are assembled by hand when their
 * scenes load. A run is saved through the stage's save dialog, and the title's slot checks are
 * read. After Host.Reset, a fresh set of managers loads the slot back and moves to Game.
 * BuildTitle and BuildStage fill the fields that the tests read, so each field is only valid after
 * its scene has loaded. A second test writes a file of another serializable type into slot 3 and
 * checks that neither it nor an empty slot alters the running state.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J4: saving from a stage through the save dialog, loading a slot from the title.</summary>
public class SaveLoadTests : Stage
{
    MainMenu menu;
    Button quickLoad;
    SaveButton opener;

    /// <summary>The title scene with a quick-load button that SaveSlotCheck watches.</summary>
    void BuildTitle()
    {
        menu = TitleScene.Build();
        quickLoad = Host.Child(menu.mainMenu, "QuickLoadButton").AddComponent<Button>();
        // Starts disabled, so the later checks show that SaveSlotCheck itself switches it on for a
        // filled slot, or off for an empty one.
        quickLoad.interactable = false;
        menu.gameObject.AddComponent<SaveSlotCheck>().quickLoadBtn = quickLoad;
    }

    /// <summary>A stage's Canvas with the save button, whose dialog prefab holds a SaveButton of its own.</summary>
    void BuildStage()
    {
        GameObject canvas = TitleScene.BuildCanvas();
        GameObject dialog = Host.Prefab("SaveDialog");
        // The dialog prefab carries its own SaveButton, which handles confirm and cancel; saveSnd
        // 7 is what the "sfx7" one-shot check expects.
        SaveButton confirm = dialog.AddComponent<SaveButton>();
        confirm.text = Host.Child(dialog, "Text").AddComponent<Text>();
        confirm.saveSnd = 7;
        opener = Host.Child(canvas, "SaveButton").AddComponent<SaveButton>();
        opener.text = opener.gameObject.AddComponent<Text>();
        // The opener only spawns the dialog: spawnDialog instantiates this prefab, which
        // OpenDialog then finds as "Canvas/SaveDialog(Clone)".
        opener.saveDialog = dialog;
    }

    LevelManager StartTitle()
    {
        StartScene("01_Title", BuildTitle);
        Host.Frames(2);
        return Object.FindObjectOfType<LevelManager>();
    }

    SaveButton OpenDialog()
    {
        opener.spawnDialog();
        Host.Frames(1);
        // Unity names instantiated copies with the "(Clone)" suffix, so this path only matches if
        // the dialog is placed directly under Canvas.
        return GameObject.Find("Canvas/SaveDialog(Clone)").GetComponent<SaveButton>();
    }

    [Fact]
    public void ARunSavedInAStageComesBackFromItsSlot()
    {
        // Slot 2 decides the file name checked below, playerInfo2.dat, and the saveSlot value read
        // back after the reset.
        StartTitle().setSaveSlot(2);
        PlayerManager pm = PlayerManager.playerManager;
        WpnDataManager wpnData = Object.FindObjectOfType<WpnDataManager>();
        pm.updateCredits(4321);
        pm.activePlayer = pm.playerShip = 3;
        pm.playerWpn1 = 9;
        pm.playerWpn2 = 11;
        pm.posX = 4;
        pm.posY = 2;
        // The level is written to weaponStats and then copied into the wpnUpgrades table by
        // saveWpnUpdates; after loading, wpnUpgrades[9, 0] must read 2.
        wpnData.weaponStats[9].dmgLv = 2;
        wpnData.saveWpnUpdates(wpnData.wpnUpgrades);
        Object.FindObjectOfType<ZoneManager>().clearTier(1);

        // Subscribed before the load, so BuildStage runs as soon as Game has loaded, ahead of the
        // frames the test waits.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Game") BuildStage(); };
        Object.FindObjectOfType<LevelManager>().LoadLevel("Game");
        Host.Frames(2);
        GameObject shield = GameObject.Find("Canvas").transform.Find("ScreenShield").gameObject;
        string file = Path.Combine(dataFolder, "playerInfo2.dat");

        SaveButton dialog = OpenDialog();
        Assert.True(shield.activeSelf);
        Assert.StartsWith("Now saving to slot 2.", dialog.text.text);
        dialog.CancelSave();
        Host.Frames(1);
        // A destroyed Unity object compares as false, so this checks that cancelling destroyed the
        // dialog.
        Assert.False(dialog);
        Assert.False(shield.activeSelf);
        Assert.False(File.Exists(file));

        OpenDialog().SaveGame();
        Host.Frames(1);
        Assert.True(File.Exists(file));
        // One save in this run, so the counter reads 1, and the same 1 must come back from the
        // file after the reset.
        Assert.Equal(1, pm.stSaves);
        Assert.Equal("sfx7", Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots[^1].name);
        Assert.False(shield.activeSelf);
        Assert.Null(GameObject.Find("Canvas/SaveDialog(Clone)"));

        SceneManager.LoadScene("01_Title");
        Host.Frames(2);
        Assert.True(quickLoad.interactable);
        Assert.True(menu.continueBtn.interactable);
        menu.setLoadMenu();
        // Only the second slot button, for slot 2, is enabled, since playerInfo2.dat is the only
        // file written.
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(menu.slotBtns, b => b.interactable));
        Assert.Empty(Host.errors);

        // The game starts again: fresh managers, the same data folder.
        Host.Reset();
        StartTitle().LoadGame(2);
        pm = PlayerManager.playerManager;
        wpnData = Object.FindObjectOfType<WpnDataManager>();
        // Expected order: credits, ship, active player, both weapons, save count, slot; ship and
        // active player were both set to 3.
        Assert.Equal(new[] { 4321, 3, 3, 9, 11, 1, 2 }, new[] { pm.playerCredits, pm.playerShip, pm.activePlayer, pm.playerWpn1, pm.playerWpn2, pm.stSaves, pm.saveSlot });
        Assert.Equal(2, wpnData.wpnUpgrades[9, 0]);
        // Besides the stored level, the stats lists keep 12 weapons and 3 ship mods after loading.
        Assert.Equal((2, 12, 3), (wpnData.weaponStats[9].dmgLv, wpnData.weaponStats.Count, wpnData.shipModStats.Count));
        Assert.Equal(new Vector2(4, 2), Object.FindObjectOfType<playerShipSpawner>().spawnPos);
        bool[,] zones = Object.FindObjectOfType<ZoneManager>().zoneStatus;
        Assert.True(zones[1, 3] && zones[0, 2] && zones[2, 0]);
        Host.Frames(1);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Serializable so BinaryFormatter can write it; LoadGame reading this file into the game's
    /// data is expected to end in SerializationException.
    /// </summary>
    [Serializable]
    class Intruder { public int pdCredits = 999999; }

    [Fact]
    public void AnEmptySlotOrAForeignFileChangesNothing()
    {
        using (FileStream stream = File.Create(Path.Combine(dataFolder, "playerInfo3.dat")))
            new BinaryFormatter().Serialize(stream, new Intruder());
        LevelManager levelManager = StartTitle();
        PlayerManager pm = PlayerManager.playerManager;
        WpnDataManager wpnData = Object.FindObjectOfType<WpnDataManager>();
        int[,] upgrades = wpnData.wpnUpgrades;
        pm.updateCredits(500);

        levelManager.setSaveSlot(1);
        quickLoad.interactable = true;
        Object.FindObjectOfType<SaveSlotCheck>().checkSlots();
        Assert.False(quickLoad.interactable);
        // Slot 1 has no file, so loading it must neither throw nor change anything.
        levelManager.LoadFromCurrentSlot();
        Assert.Throws<SerializationException>(() => levelManager.LoadGame(3));
        Host.Frames(1);

        Assert.Equal(500, pm.playerCredits);
        Assert.Equal(1, pm.saveSlot);
        // Same instance, not just equal contents: the upgrade table was never replaced.
        Assert.Same(upgrades, wpnData.wpnUpgrades);
        Assert.Equal("01_Title", SceneManager.GetActiveScene().name);
    }
}
