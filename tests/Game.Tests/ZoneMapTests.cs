/*
 * Tests the zone map scene and ZoneManager's zone status table. OpenMap starts a run from the
 * title's difficulty menu, sets game type and next zone, marks zones completed, then loads
 * "06_Map", whose objects BuildMap creates from a sceneLoaded handler. Status reads a zone's four
 * flags as one number from 0 to 3, and State turns a map button's Button and Image settings into a
 * word. The tier and extra HP tests drive ZoneManager directly in "03_NewGame".
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J7: the zone map.</summary>
public class ZoneMapTests : Stage
{
    // What each built connector (zones 0, 1, 2) leads to on the map.
    static readonly int[][] leadsTo = { new[] { 2, 3 }, new[] { 3, 4 }, new[] { 5, 6 } };

    /// <summary>
    /// Filled by BuildMap on each map load; the index is the zone number.
    /// </summary>
    zoneSelection[] buttons;
    GameObject[] connectors;
    screenManager screens;
    GameObject lastConnectors;
    GameObject planet;

    static ZoneManager Zones { get { return Object.FindObjectOfType<ZoneManager>(); } }

    static void OnLoad(string name, Action build)
    {
        // The handler is never removed, so every later load of that scene in the same test builds
        // the scene again; the reloads of "06_Map" below rely on this.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == name) build(); };
    }

    /// <summary>The map scene: 25 zone buttons (zone 24 hidden), connectors, lastTier, the sliding screens.</summary>
    void BuildMap()
    {
        new GameObject("LevelManager").AddComponent<LevelManager>();
        GameObject canvas = TitleScene.BuildCanvas();
        TitleScene.BuildFadePanel();
        buttons = new zoneSelection[25];
        for (int z = 0; z < 25; z++)
        {
            GameObject b = Host.Child(canvas, "Zone" + z);
            b.AddComponent<Image>();
            b.AddComponent<Button>();
            buttons[z] = b.AddComponent<zoneSelection>();
            buttons[z].zoneID = z;
            // A 0.5 s delay, after which the first test sees the scene change.
            buttons[z].delay = 0.5f;
        }
        connectors = new GameObject[leadsTo.Length];
        for (int z = 0; z < leadsTo.Length; z++)
        {
            connectors[z] = Host.Child(canvas, "Connector" + z);
            connectorState c = connectors[z].AddComponent<connectorState>();
            c.zoneID = z;
            // Connector z opens the buttons of the zones listed in leadsTo[z]; connector 1, for
            // example, points at zones 3 and 4.
            c.nextZones = leadsTo[z].Select(n => buttons[n].gameObject).ToArray();
        }
        // Zone 24 starts hidden; lastTier shows it together with lastConnectors.
        buttons[24].gameObject.SetActive(false);
        lastConnectors = Host.Child(canvas, "LastConnectors");
        lastConnectors.SetActive(false);
        lastTier last = new GameObject("lastTier").AddComponent<lastTier>();
        last.lastZone = buttons[24].gameObject;
        last.lastConnectors = lastConnectors;
        screens = new GameObject("Screens").AddComponent<screenManager>();
        screens.screenShield = canvas.transform.Find("ScreenShield").gameObject;
        // Three screen positions 10 apart, reached at 20 units per second.
        screens.targets = new[] { Vector3.zero, new Vector3(-10, 0, 0), new Vector3(-20, 0, 0) };
        screens.moveSpeed = 20;
    }

    /// <summary>Starts a run of this game type with these zones already completed, and opens the map.</summary>
    void OpenMap(int gameType, int nextZone, params int[] completed)
    {
        MainMenu menu = null;
        StartScene("01_Title", () => menu = TitleScene.Build());
        Host.Frames(1);
        // Opening the difficulty menu starts a fresh run before game type and next zone are set;
        // the first test checks that this resets zones 0 and 1.
        menu.setDifficultyMenu();
        Host.Frames(1);
        PlayerManager.playerManager.setGameType(gameType);
        PlayerManager.playerManager.setNextZone(nextZone);
        // Status 3 is completed, as the tests below read it.
        foreach (int z in completed) Zones.updateStatus(z, 3);
        OnLoad("06_Map", BuildMap);
        SceneManager.LoadScene("06_Map");
        Host.Seconds(0.3f);
    }

    static int Status(int zone)
    {
        // Single throws unless exactly one of the four flags is set, so a zone with none or two
        // fails the test.
        return Enumerable.Range(0, 4).Single(i => Zones.zoneStatus[zone, i]);
    }

    string State(int zone)
    {
        zoneSelection z = buttons[zone];
        Button b = z.GetComponent<Button>();
        // Disabled button: completed if its image shows the clear colour, else closed; enabled but
        // not interactable means cleared; otherwise open only when the normal and pressed colours
        // are the stage colours.
        if (!b.enabled) return z.GetComponent<Image>().color == z.clear ? "completed" : "closed";
        if (!b.interactable) return "cleared";
        return b.colors.normalColor == z.stageN && b.colors.pressedColor == z.stageP ? "open" : "unset";
    }

    string[] States(int count) { return Enumerable.Range(0, count).Select(State).ToArray(); }

    [Fact]
    public void ANewRunPlaysAZoneAndTheMapOpensTheZonesItLeadsTo()
    {
        OpenMap(1, 0);
        // Game type 1 at zone 0: zones 0 and 1 have status 1 and are open, the rest are closed,
        // and no connector is shown.
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0 }, Enumerable.Range(0, 6).Select(Status).ToArray());
        Assert.Equal(new[] { "open", "open", "closed", "closed", "closed", "closed" }, States(6));
        Assert.All(connectors, c => Assert.False(c.activeSelf));

        OnLoad("Game", () =>
        {
            planet = Host.Prefab("Planet");
            Host.Child(planet, "Image").AddComponent<SpriteRenderer>();
            planetHolder holder = new GameObject("planetHolder").AddComponent<planetHolder>();
            holder.planet = planet;
            holder.generatePlanet = true;
            holder.planetImgs = Enumerable.Range(0, 25).Select(i => new Sprite("planet" + i)).ToArray();
        });
        // Choosing zone 1 changes the scene only after its 0.5 s delay: still the map at 0.4 s,
        // "Game" at 0.6 s.
        buttons[1].setZoneID();
        Host.Seconds(0.4f);
        Assert.Equal("06_Map", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerManager.playerManager.nextZone);
        Host.Frames(1);
        // The planet is the only sprite in the scene, and it uses the image at index 1 for zone 1.
        SpriteRenderer shown = Object.FindObjectsOfType<SpriteRenderer>().Single();
        Assert.Equal("planet1", shown.sprite.name);

        // The boss is beaten: bossExplosion's call for game type 1.
        Zones.clearTier(PlayerManager.playerManager.nextZone);
        // After zone 1's tier is cleared, zone 0 is cleared and zone 1 completed; connector 1
        // shows and opens zones 3 and 4, and the path holds zone 1.
        SceneManager.LoadScene("06_Map");
        Host.Seconds(0.3f);
        Assert.Equal(new[] { "cleared", "completed", "closed", "open", "open", "closed" }, States(6));
        Assert.Equal(new[] { false, true, false }, connectors.Select(c => c.activeSelf).ToArray());
        Assert.Equal(new[] { 1 }, Zones.path);

        // Another new run knows zones 0 and 1 again.
        SceneManager.LoadScene("01_Title");
        Host.Frames(2);
        Object.FindObjectOfType<MainMenu>().setDifficultyMenu();
        Host.Frames(1);
        // A fresh run sets zones 0 and 1 back to status 1 and the next zone back to 0.
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Enumerable.Range(0, 5).Select(Status).ToArray());
        Assert.Equal(0, PlayerManager.playerManager.nextZone);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Zones 0 to 23 fall into six tiers of 2, 3, 4, 5, 6 and 4 zones; zone 24 is in none.
    /// </summary>
    static readonly int[][] tiers = {
        new[] { 0, 1 }, new[] { 2, 3, 4 }, new[] { 5, 6, 7, 8 }, new[] { 9, 10, 11, 12, 13 },
        new[] { 14, 15, 16, 17, 18, 19 }, new[] { 20, 21, 22, 23 } };

    [Fact]
    public void ClearTierAndCheckTierStatusGoByTheZonesTier()
    {
        StartScene("03_NewGame", () => { });
        Host.Frames(1);
        ZoneManager zones = Zones;
        foreach (int[] tier in tiers)
        {
            int played = tier[tier.Length - 1];
            zones.initiateEntities();
            zones.clearTier(played);
            // For tier {2, 3, 4} with zone 4 played: zones 0 and 1 keep 1, zones 2 and 3 become 2,
            // zone 4 becomes 3 and all others are 0.
            int[] expected = Enumerable.Range(0, 25).Select(z => z == played ? 3 : tier.Contains(z) ? 2 : z < 2 ? 1 : 0).ToArray();
            Assert.Equal(expected, Enumerable.Range(0, 25).Select(Status).ToArray());
            // checkTierStatus must be false right after clearTier, true once every zone of the
            // tier is set to 3, and false again when one goes back to 2.
            Assert.False(zones.checkTierStatus(played));

            foreach (int z in tier) zones.updateStatus(z, 3);
            Assert.All(tier, z => Assert.True(zones.checkTierStatus(z)));
            zones.updateStatus(tier[0], 2);
            Assert.False(zones.checkTierStatus(played));
        }

        // Zone 24 is in no tier: clearTier leaves it, checkTierStatus is false even when all are completed.
        zones.initiateEntities();
        zones.clearTier(24);
        Assert.Equal(0, Status(24));
        for (int z = 0; z < 25; z++) zones.updateStatus(z, 3);
        Assert.False(zones.checkTierStatus(24));
    }

    [Theory]
    [InlineData(2, 2, 3)]
    [InlineData(2, 3, 3)]
    [InlineData(2, 1, 0)]
    [InlineData(1, 3, 0)]
    public void ExtraHPCountsCompletedZonesInGameType2FromDifficulty2(int gameType, int difficulty, int extraHP)
    {
        StartScene("03_NewGame", () => { });
        Host.Frames(1);
        PlayerManager.playerManager.setGameType(gameType);
        PlayerManager.playerManager.setGameDifficulty(difficulty);
        // clearTier(0) completes zone 0 and sets zone 1 to 2; with zones 5 and 24 also completed
        // and zone 9 at 2, three zones are completed, which game type 2 turns into 3 extra HP from
        // difficulty 2 on, and 0 otherwise.
        Zones.clearTier(0);
        Zones.updateStatus(5, 3);
        Zones.updateStatus(24, 3);
        Zones.updateStatus(9, 2);
        Assert.Equal(extraHP, Zones.calcExtraHP());
    }

    [Theory]
    [InlineData(1, 0, "0", "100", "completed open open open closed")]
    [InlineData(1, 1, "0", "000", "completed open closed closed closed")]
    [InlineData(2, 0, "0", "000", "completed open closed closed closed")]
    [InlineData(2, 3, "0 1 3", "110", "completed completed open completed open")]
    public void ConnectorsShowAndOpenTheNextZonesByGameType(int gameType, int nextZone, string completed, string shown, string states)
    {
        OpenMap(gameType, nextZone, completed.Split(' ').Select(int.Parse).ToArray());
        // One character per connector, "1" when it is shown.
        Assert.Equal(shown, string.Concat(connectors.Select(c => c.activeSelf ? "1" : "0")));
        Assert.Equal(states.Split(' '), States(5));
        // Zones.path must list the shown connectors' zones in game type 1 only, e.g. [0] for the
        // first row and empty for game type 2.
        int[] path = Enumerable.Range(0, shown.Length).Where(z => gameType == 1 && shown[z] == '1').ToArray();
        Assert.Equal(path, Zones.path);
    }

    [Fact]
    public void LastZoneOpensOnlyOnceEveryOtherZoneIsCompleted()
    {
        // With zones 0 to 22 completed, zone 24 stays hidden and at status 0 until zone 23 is
        // completed too.
        OpenMap(2, 22, Enumerable.Range(0, 23).ToArray());
        Host.Seconds(0.5f);
        Assert.False(buttons[24].gameObject.activeSelf);
        Assert.False(lastConnectors.activeSelf);
        Assert.Equal(0, Status(24));

        Zones.updateStatus(23, 3);
        // The reload rebuilds the map through the handler still subscribed from OpenMap.
        SceneManager.LoadScene("06_Map");
        Host.Seconds(0.8f);
        Assert.True(lastConnectors.activeSelf);
        Assert.Equal(1, Status(24));
        Assert.Equal("open", State(24));
    }

    [Fact]
    public void ScreensSlideWithTheShieldOnWhileMoving()
    {
        OpenMap(1, 0);
        Assert.False(screens.screenShield.activeSelf);
        screens.centerScreen2();
        Assert.True(screens.screenShield.activeSelf);
        Host.Seconds(0.3f);
        // At 20 units per second, 0.3 s gives x = -6; target -10 is reached by 0.5 s, and the
        // shield is off once the screens arrive.
        Assert.Equal(-6f, screens.transform.position.x, 3);
        Assert.True(screens.screenShield.activeSelf);
        Host.Seconds(0.2f);
        Assert.True(screens.targets[1] == screens.transform.position);
        Assert.False(screens.screenShield.activeSelf);

        screens.centerScreen3();
        Host.Seconds(0.5f);
        Assert.True(screens.targets[2] == screens.transform.position);
        // From -20 back to 0 is 20 units, so one second.
        screens.centerScreen1();
        Host.Seconds(1f);
        Assert.True(screens.targets[0] == screens.transform.position);
        Assert.False(screens.screenShield.activeSelf);
        Assert.Empty(Host.errors);
    }
}
