/*
 * Covers picking a ship and fitting its weapons. Scene contents are assembled in sceneLoaded
 * handlers or StartScene builders, with numbered placeholder sprites, "wpn0" to "wpn11" and "mod0"
 * to "mod5", so asserts can compare sprite names. The ship test goes from the spinning selection
 * screen into the loadout scene and checks the chosen ship's image, portrait and flaps. The
 * loadout tests open a slot's choice panel, pick weapons through setWpnID, and check
 * PlayerManager, the equipped pictures and which choice buttons are locked. The stage check then
 * reads the weapon HUD and the mount objects built in Game.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J5: ship choice; J6: weapon loadout and the stage's weapon HUD.</summary>
public class ShipAndLoadoutTests : Stage
{
    /// <summary>
    /// Index n holds "wpn" + n, so a weapon number maps straight to the sprite name the asserts
    /// expect.
    /// </summary>
    static readonly Sprite[] weaponPics = Sprites("wpn", 12);
    static readonly Sprite[] modPics = Sprites("mod", 6);
    /// <summary>
    /// These strings are field names on weaponsHolder, filled by reflection when Game loads, so
    /// renaming a field breaks GetField.
    /// </summary>
    static readonly string[] hudSlots = { "wpn1A", "wpn1B", "wpn2A", "wpn2B", "awpn1A", "awpn1B", "awpn2A", "awpn2B" };

    static Sprite[] Sprites(string name, int count)
    {
        // Each sprite is named by prefix and index, e.g. Sprites("mod", 6) gives "mod0" to "mod5".
        return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
    }

    static T Ui<T>(GameObject parent, string name) where T : Component
    {
        return Host.Child(parent, name).AddComponent<T>();
    }

    /// <summary>Builds the next scene with build() when it loads, as the scene would hold it.</summary>
    static void OnLoad(string name, Action build)
    {
        // The handler only calls build() when a scene with that exact name has loaded.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == name) build(); };
    }

    /// <summary>The ship selection scene: three models under the spinning holder, the buttons and the faded info.</summary>
    selFrConfig BuildShipSelect()
    {
        new GameObject("LevelManager").AddComponent<LevelManager>();
        GameObject canvas = TitleScene.BuildCanvas();
        TitleScene.BuildFadePanel();
        selFrConfig sel = Host.Child(canvas, "ShipSelect").AddComponent<selFrConfig>();
        selfRotation rot = Host.Child(sel.gameObject, "Models").AddComponent<selfRotation>();
        // The models are children of the rotating holder, so they turn with it.
        for (int i = 0; i < 3; i++) sel.models[i] = Host.Child(rot.gameObject, "Model" + i);
        // Arrows, title and info are the objects selfRotation handles around the spin; the
        // selection test checks that the first two vanish and the info fades.
        rot.objects[0] = Host.Child(sel.gameObject, "Arrows");
        rot.objects[1] = Host.Child(sel.gameObject, "Title");
        rot.objects[2] = Host.Child(sel.gameObject, "Info");
        Ui<Image>(rot.objects[2], "Frame");
        Ui<Text>(rot.objects[2], "Stats");
        sel.buttons = new[] { Ui<Button>(rot.objects[0], "Up"), Ui<Button>(rot.objects[0], "Down"), Ui<Button>(rot.objects[2], "Select") };
        rot.movingShip = Host.Prefab("MovingShip");
        rot.movingShip.AddComponent<Image>();
        rot.shipImg = Sprites("flying", 3);
        rot.rotDegressPerSec = 90f;
        rot.rotateDuration = 1f;
        // One second to spin and one more before loading nextLvName; the selection test waits 0.5
        // and 0.6 seconds, then one more second.
        rot.timeForNextScene = 1f;
        rot.nextLvName = "05_Loadout";
        return sel;
    }

    static bool[] Shown(selFrConfig sel)
    {
        // One flag per model, true where that model is active.
        return sel.models.Select(m => m.activeSelf).ToArray();
    }

    [Fact]
    public void ChoosingAShipSpinsItAwayAndTheNextSceneShowsIt()
    {
        selFrConfig sel = null;
        shipImg img = null;
        shipPortrait portrait = null;
        flapChecker flaps = null;
        OnLoad("05_Loadout", () =>
        {
            img = Host.Child(TitleScene.BuildCanvas(), "ShipImg").AddComponent<shipImg>();
            img.img = img.gameObject.AddComponent<Image>();
            img.ship1 = new Sprite("s1"); img.ship2 = new Sprite("s2"); img.ship3 = new Sprite("s3");
            portrait = new GameObject("Portraits").AddComponent<shipPortrait>();
            portrait.ships = Sprites("portrait", 3);
            portrait.portrait = Host.Child(portrait.gameObject, "Portrait");
            portrait.portrait.AddComponent<Image>();
            flaps = new GameObject("Hangar").AddComponent<flapChecker>();
            (flaps.rFlaps, flaps.gFlaps, flaps.bFlaps) = (Host.Child(flaps.gameObject, "r"), Host.Child(flaps.gameObject, "g"), Host.Child(flaps.gameObject, "b"));
            // All three flap objects start inactive, so the green one being active later comes
            // from the scene's own check of the chosen ship.
            foreach (Transform f in flaps.transform) f.gameObject.SetActive(false);
        });
        StartScene("04_ShipSelect", () => sel = BuildShipSelect());
        Host.Frames(2);
        // The ship index starts at 0, showing the first model.
        Assert.Equal(new[] { true, false, false }, Shown(sel));

        sel.indexUp();
        Host.Frames(1);
        Assert.Equal(new[] { false, true, false }, Shown(sel));

        sel.setPlayerID();
        PlayerManager pm = PlayerManager.playerManager;
        // The second ship sets activePlayer 2 with weapons 4 and 5.
        Assert.Equal((2, 4, 5), (pm.activePlayer, pm.playerWpn1, pm.playerWpn2));
        // Choosing locks all three buttons at once, before any frame passes.
        Assert.All(sel.buttons, b => Assert.False(b.interactable));
        Host.Frames(1);
        // GameObject.Find only finds active objects, so this holds whether the arrows and title
        // are hidden or destroyed.
        Assert.Null(GameObject.Find("Arrows"));
        Assert.Null(GameObject.Find("Title"));

        Host.Seconds(0.5f);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("Models").transform.rotation);
        Host.Seconds(0.6f);
        // After 1.1 seconds, the info frame and stats text are fully transparent.
        Assert.Equal(0f, GameObject.Find("Frame").GetComponent<Image>().color.a);
        Assert.Equal(0f, GameObject.Find("Stats").GetComponent<Text>().color.a);
        GameObject flying = GameObject.Find("Canvas/MovingShip(Clone)");
        // The flying picture is the one at the chosen ship's index, 1.
        Assert.Equal("flying1", flying.GetComponent<Image>().sprite.name);

        Host.Seconds(1f);
        Assert.Equal("05_Loadout", SceneManager.GetActiveScene().name);
        Host.Frames(1);
        Assert.Empty(Host.errors);
        // The loadout scene uses the second ship's sprites: ship2, portrait1, and only the green
        // flaps.
        Assert.Equal("s2", img.img.sprite.name);
        Assert.Equal("portrait1", portrait.portrait.GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { false, true, false }, new[] { flaps.rFlaps, flaps.gFlaps, flaps.bFlaps }.Select(f => f.activeSelf).ToArray());
    }

    /// <summary>
    /// Together with the chooser test, the three ships pair with weapons 0 and 1, 4 and 5, and 8
    /// and 9.
    /// </summary>
    [Theory]
    [InlineData(0, 3, 1, 0, 1)]     // up past 2 wraps to 0
    [InlineData(1, 0, 3, 8, 9)]     // down past 0 wraps to 2
    public void TheIndexWrapsAndPicksTheShipAndItsWeaponPair(int downs, int ups, int player, int wpn1, int wpn2)
    {
        selFrConfig sel = null;
        StartScene("04_ShipSelect", () => sel = BuildShipSelect());
        Host.Frames(1);
        for (int i = 0; i < downs; i++) sel.indexDown();
        for (int i = 0; i < ups; i++) sel.indexUp();
        Host.Frames(1);
        // player counts from 1 while the model flags count from 0, so ship p shows model p - 1.
        Assert.Equal(Enumerable.Range(1, 3).Select(p => p == player).ToArray(), Shown(sel));
        sel.setPlayerID();
        PlayerManager pm = PlayerManager.playerManager;
        Assert.Equal((player, wpn1, wpn2), (pm.activePlayer, pm.playerWpn1, pm.playerWpn2));
    }

    /// <summary>The loadout screen: shown choices, the two equipped slots with their open buttons and the closed choice panel.</summary>
    switchWpns BuildLoadout(GameObject canvas)
    {
        switchWpns sw = Host.Child(canvas, "Loadout").AddComponent<switchWpns>();
        GameObject g = sw.gameObject;
        sw.wpn1 = Ui<Image>(g, "Wpn1").gameObject; sw.wpn2 = Ui<Image>(g, "Wpn2").gameObject;
        sw.wpn3 = Ui<Image>(g, "Wpn3").gameObject; sw.wpn4 = Ui<Image>(g, "Wpn4").gameObject;
        sw.mod1 = Ui<Image>(g, "Mod1").gameObject; sw.mod2 = Ui<Image>(g, "Mod2").gameObject;
        sw.equippedWpn1 = Ui<Image>(g, "Equipped1").gameObject; sw.equippedWpn2 = Ui<Image>(g, "Equipped2").gameObject;
        sw.name1 = Ui<Text>(g, "Name1").gameObject; sw.name2 = Ui<Text>(g, "Name2").gameObject;
        sw.weaponPics = weaponPics;
        sw.modPics = modPics;
        // The choice panel starts closed; the asserts show the Canvas's ScreenShield appearing
        // while it is open and gone once a pick closes it.
        GameObject panel = Host.Child(canvas, "SwitchPanel");
        panel.SetActive(false);
        panel.AddComponent<enDisScreenShield>().screenShield = canvas.transform.Find("ScreenShield").gameObject;
        GameObject[] ch = new GameObject[4], names = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ch[i] = Ui<Image>(panel, "ChWpn" + (i + 1)).gameObject;
            ch[i].AddComponent<Button>();
            setWpnID set = ch[i].AddComponent<setWpnID>();
            // Every choice writes to the same equipped pictures and names; the asserts show the
            // slot picked when the panel was opened decides which one changes.
            set.pictureSlot1 = sw.equippedWpn1; set.pictureSlot2 = sw.equippedWpn2;
            set.name1 = sw.name1; set.name2 = sw.name2;
            set.switchPanel = panel;
            // Equip sound 7 is heard as "sfx7".
            set.equipSnd = 7;
            names[i] = Ui<Text>(panel, "ChWpnName" + (i + 1)).gameObject;
        }
        (sw.chWpn1, sw.chWpn2, sw.chWpn3, sw.chWpn4) = (ch[0], ch[1], ch[2], ch[3]);
        (sw.chWpnName1, sw.chWpnName2, sw.chWpnName3, sw.chWpnName4) = (names[0], names[1], names[2], names[3]);
        for (int slot = 1; slot <= 2; slot++)
        {
            GameObject open = Ui<Button>(g, "Open" + slot).gameObject;
            // Slot 1's open button picks the primary and slot 2's the secondary; each also toggles
            // the panel through enableDisableGO.
            open.AddComponent<sendWpnChoice>().isPrimary = slot == 1;
            open.AddComponent<enableDisableGO>().target = panel;
        }
        return sw;
    }

    /// <summary>Presses a slot's open button: its listeners open the panel, then pick the slot.</summary>
    static void Open(int slot)
    {
        // Found by name, so Open is only valid once StartLoadout has built the loadout.
        GameObject open = GameObject.Find("Open" + slot);
        open.GetComponent<enableDisableGO>().enableDisable();
        open.GetComponent<sendWpnChoice>().broadcastWpnChoice();
    }

    /// <summary>
    /// Choice n is the nth button in the panel, from 1 to 4.
    /// </summary>
    static setWpnID Choice(int n) { return GameObject.Find("ChWpn" + n).GetComponent<setWpnID>(); }

    static bool[] Interactable()
    {
        return Enumerable.Range(1, 4).Select(n => Choice(n).GetComponent<Button>().interactable).ToArray();
    }

    /// <summary>
    /// Both helpers look an object up by name or path and read the sprite name or text it shows.
    /// </summary>
    static string Pic(string path) { return GameObject.Find(path).GetComponent<Image>().sprite.name; }
    static string Txt(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    void StartLoadout(int player, int wpn1, int wpn2)
    {
        StartScene("05_Loadout", () =>
        {
            new GameObject("LevelManager").AddComponent<LevelManager>();
            TitleScene.BuildFadePanel();
            BuildLoadout(TitleScene.BuildCanvas());
        });
        PlayerManager pm = PlayerManager.playerManager;
        (pm.activePlayer, pm.playerWpn1, pm.playerWpn2) = (player, wpn1, wpn2);
        Host.Frames(2);
    }

    [Fact]
    public void TheLoadoutEquipsAChoiceAndTheStageShowsIt()
    {
        weaponsHolder hud = null;
        WpnManager mounts = null;
        OnLoad("Game", () =>
        {
            GameObject canvas = TitleScene.BuildCanvas();
            hud = Host.Child(canvas, "Weapons").AddComponent<weaponsHolder>();
            // A 13th sprite, "generic", follows the twelve weapon pictures.
            hud.weapons = weaponPics.Concat(new[] { new Sprite("generic") }).ToArray();
            foreach (string s in hudSlots)
                typeof(weaponsHolder).GetField(s).SetValue(hud, Ui<Image>(hud.gameObject, s).gameObject);
            mounts = Host.Child(canvas, "Mounts").AddComponent<WpnManager>();
            foreach (string s in new[] { "PriR", "PriL", "SecR", "SecL", "ammoShortage", "autoPR", "autoPL", "autoSR", "autoSL" })
                typeof(WpnManager).GetField(s).SetValue(mounts, Host.Child(mounts.gameObject, s));
        });
        StartLoadout(2, 4, 5);
        // Ship 2 offers weapons 4 to 7 and mods 2 and 3, and the equipped slots show 4 and 5.
        Assert.Equal(new[] { "wpn4", "wpn5", "wpn6", "wpn7", "mod2", "mod3", "wpn4", "wpn5" },
            new[] { "Wpn1", "Wpn2", "Wpn3", "Wpn4", "Mod1", "Mod2", "Equipped1", "Equipped2" }.Select(Pic).ToArray());
        Assert.Equal(new[] { "Pulse Gun", "Wave Gun" }, new[] { Txt("Name1"), Txt("Name2") });

        Open(2);
        Assert.True(GameObject.Find("Canvas/ScreenShield"));
        Assert.Equal(new[] { "Pulse Gun", "Wave Gun", "Scrapper Gun", "Spliter Gun" }, Enumerable.Range(1, 4).Select(n => Txt("ChWpnName" + n)).ToArray());
        Assert.Equal(new[] { "wpn4", "wpn5", "wpn6", "wpn7" }, Enumerable.Range(1, 4).Select(n => Pic("ChWpn" + n)).ToArray());
        // Weapons 4 and 5 are equipped, so their buttons are locked and only choices 3 and 4 can
        // be pressed.
        Assert.Equal(new[] { false, false, true, true }, Interactable());

        Choice(4).attemptWpnSet();
        // The fourth choice is weapon 7 and goes to the secondary slot opened above; the primary
        // stays 4.
        Assert.Equal((4, 7), (PlayerManager.playerManager.playerWpn1, PlayerManager.playerManager.playerWpn2));
        Assert.Equal(("wpn7", "Spliter Gun"), (Pic("Equipped2"), Txt("Name2")));
        // The panel is closed and the shield hidden right after the pick, without waiting a frame.
        Assert.Null(GameObject.Find("SwitchPanel"));
        Assert.Null(GameObject.Find("Canvas/ScreenShield"));
        Assert.Equal("sfx7", Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots.Last().name);

        Object.FindObjectOfType<LevelManager>().LoadLevel("Game");
        Host.Frames(2);
        // Each weapon's A and B pictures, plain and auto, show the same sprite: wpn4 for the
        // primary and wpn7 for the secondary.
        Assert.Equal(new[] { "wpn4", "wpn4", "wpn7", "wpn7", "wpn4", "wpn4", "wpn7", "wpn7" },
            hudSlots.Select(s => Pic("Weapons/" + s)).ToArray());
        Assert.False(mounts.ammoShortage.activeSelf);
        mounts.disablePriR();
        mounts.disableSecL();
        // disablePriR and disableSecL hide just those two mounts.
        Assert.Equal(new[] { false, true, true, false }, new[] { mounts.PriR, mounts.PriL, mounts.SecR, mounts.SecL }.Select(m => m.activeSelf).ToArray());
        mounts.enablePriR();
        mounts.autoPL.SetActive(false);
        mounts.togglePrimaries();
        mounts.toggleSecondaries();
        // Pins the state after PriR is re-enabled, autoPL is switched off by hand and both toggles
        // run: PriR and autoPL on, the other three auto mounts off.
        Assert.Equal(new[] { true, false, true, false, false }, new[] { mounts.PriR.activeSelf, mounts.autoPR.activeSelf, mounts.autoPL.activeSelf, mounts.autoSR.activeSelf, mounts.autoSL.activeSelf });
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AWeaponNeverFillsBothSlotsAndItsButtonLocksWhileEquipped()
    {
        StartLoadout(3, 8, 9);
        Open(1);
        // Ship 3 carries weapons 8 and 9, so choices 1 and 2 are locked.
        Assert.Equal(new[] { false, false, true, true }, Interactable());

        // The equipped secondary, pressed for the primary slot, changes nothing but still closes the panel.
        Choice(2).attemptWpnSet();
        Assert.Equal((8, 9), (PlayerManager.playerManager.playerWpn1, PlayerManager.playerManager.playerWpn2));
        Assert.Equal(("wpn8", "Machine Gun"), (Pic("Equipped1"), Txt("Name1")));
        Assert.Null(GameObject.Find("SwitchPanel"));

        Open(1);
        // Choice 3 is weapon 10 and replaces the primary, which frees weapon 8.
        Choice(3).attemptWpnSet();
        Assert.Equal((10, 9), (PlayerManager.playerManager.playerWpn1, PlayerManager.playerManager.playerWpn2));
        Assert.Equal(("wpn10", "Spread Gun"), (Pic("Equipped1"), Txt("Name1")));

        // Reopened for the secondary: the freed weapon unlocks, the new one locks.
        Open(2);
        // Weapon 8 (choice 1) and weapon 11 (choice 4) are free; 9 and 10 are locked.
        Assert.Equal(new[] { true, false, false, true }, Interactable());
        Choice(1).attemptWpnSet();
        // Choice 1 puts weapon 8 in the secondary, next to the primary 10.
        Assert.Equal((10, 8), (PlayerManager.playerManager.playerWpn1, PlayerManager.playerManager.playerWpn2));
        Assert.Equal("wpn8", Pic("Equipped2"));
        Assert.Empty(Host.errors);
    }
}
