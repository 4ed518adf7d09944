/*
 * Drives the "Game" stage through a test host and checks how the stage starts, ship movement, the
 * touch pads, immunity and the background pieces. Each test gets a fresh StageScene from the
 * constructor and may add scripts or values to its prefabs. It then calls StartStage, which loads
 * the scene and runs StageScene.Build plus any extra setup inside the load callback. Time moves on
 * only through Host.Frames and Host.Seconds, so every position and colour is checked at a known
 * time after the start. TouchControl's static flags outlive a test, so the tests that set them
 * clear them in finally blocks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J9 stage start, J10 ship movement, J20 background and decoration.</summary>
public class StageStartTests : Stage
{
    /// <summary>
    /// Built anew for each test, so prefab changes made by one test never reach another.
    /// </summary>
    readonly StageScene stage;

    public StageStartTests() { stage = new StageScene(); }

    /// <summary>Loads the "Game" stage for a ship in a zone, with extra scene objects; the ship exists, no frame has run.</summary>
    GameObject StartStage(int ship, int zone, System.Action extra = null)
    {
        // Build and the extra objects are created inside the load callback, so they exist before
        // the scene's first frame and the returned ship is the one that was spawned at load.
        StartScene("Game", () => { stage.Build(ship, zone); extra?.Invoke(); });
        return StageScene.Ship();
    }

    /// <summary>
    /// Finds the first live object whose name is the prefab's name with "(Clone)" added, as
    /// Instantiate names copies; null when there is none, so the caller's next member access fails
    /// the test.
    /// </summary>
    static GameObject Clone(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name + "(Clone)");
    }

    /// <summary>
    /// Compares positions within a distance of 0.001, since frame steps leave small float errors,
    /// and puts both vectors into the failure message.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void StageStartsWithTheActiveShipAtTheBottomCentreAndTheZonesUnit()
    {
        // Gives every ship prefab a sprite 1 wide and 1.5 high, so the expected start height below
        // can add half of 1.5.
        foreach (GameObject prefab in stage.ships) prefab.GetComponent<SpriteRenderer>().sprite = new Sprite("ship", 1f, 1.5f);
        GameObject ship = StartStage(2, 4, () =>
        {
            spawnAtPos decor = new GameObject("spawnAtPos").AddComponent<spawnAtPos>();
            decor.unit = Host.Prefab("Decor");
            decor.location = new Vector2(3f, 9f);
        });
        Host.Seconds(1f);

        Assert.Empty(Host.errors);
        Assert.Single(Object.FindObjectsOfType<PlayerShip>());
        Assert.Equal(2, ship.GetComponent<PlayerShip>().shipType);
        // Ship 2 is expected at x = 10 and at y = 1.2625 + 0.75, where 0.75 is half the 1.5 sprite
        // height set above.
        Near(new Vector3(10f, 1.2625f + 0.75f, 0f), ship.transform.position);
        // All four fire scripts must still report their first spawn after one second of play.
        Assert.True(ship.GetComponent<Fire1>().firstSpawn && ship.GetComponent<Fire2>().firstSpawn
            && ship.GetComponent<FireMissile>().firstSpawn && ship.GetComponent<FireBomb>().firstSpawn);
        // Zone 4 picks units[4], spawned at basicSpawner's location (10, 11); the Single check
        // below rules out any other unit.
        Near(new Vector3(10f, 11f, 0f), Clone("Unit4").transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Unit"));
        Near(new Vector3(3f, 9f, 0f), Clone("Decor").transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Decor(Clone)");
        // A fresh run starts with as many lives as its maximum; Build sets difficulty 2 when
        // maxLives is still 0.
        Assert.Equal(PlayerManager.playerManager.maxLives, PlayerManager.playerManager.crntLifes);
        Assert.True(GameObject.Find("fadePanelParent/FadePanel"));
    }

    [Fact]
    public void ImmunityTurnsTheCollidersOffAndBlinksForItsTimeThenRestoresThem()
    {
        // immunity goes on the prefab before the stage starts, so the spawned ship is immune for 1
        // s from the start, with the shield's circle collider and the hull's polygon collider
        // handed in.
        immunity shield = stage.ships[0].AddComponent<immunity>();
        shield.shipShields = stage.ships[0].GetComponentInChildren<CircleCollider2D>();
        shield.shipArmor = stage.ships[0].GetComponent<PolygonCollider2D>();
        shield.immuneTime = 1f;
        shield.delta = 0.05f;
        GameObject ship = StartStage(1, 0);
        // At 0.32 s both colliders are off and the sprite is partway through a blink; 0.2 s later
        // the alpha must differ, which shows it changes over time.
        Host.Seconds(0.32f);

        Assert.False(ship.GetComponentInChildren<CircleCollider2D>().enabled);
        Assert.False(ship.GetComponent<PolygonCollider2D>().enabled);
        float alpha = ship.GetComponent<SpriteRenderer>().color.a;
        Assert.InRange(alpha, 0.45f, 0.95f);
        Host.Seconds(0.2f);
        Assert.NotEqual(alpha, ship.GetComponent<SpriteRenderer>().color.a);

        // By 1.12 s the immune time is over: both colliders are back on, alpha is back to 1 and
        // the immunity component is gone.
        Host.Seconds(0.6f);
        Assert.True(ship.GetComponentInChildren<CircleCollider2D>().enabled);
        Assert.True(ship.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(1f, ship.GetComponent<SpriteRenderer>().color.a);
        Assert.Null(ship.GetComponent<immunity>());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HeldInputMovesTheShipAndTheEdgeStopsIt()
    {
        GameObject ship = StartStage(1, 0);
        // One frame lets the ship's scripts start before input is held.
        Host.Frames(1);
        Host.SetAxisRaw("Horizontal", 1f);
        Host.Seconds(0.5f);
        // Holding right for 0.5 s from x = 10 at 7.7 units per second gives 13.85, checked to two
        // decimals.
        Assert.Equal(10f + 7.7f * 0.5f, ship.transform.position.x, 2);
        // Another 1.5 s would carry the ship past maxX, so it must sit at maxX; three seconds held
        // left then takes it all the way to minX.
        Host.Seconds(1.5f);
        Assert.Equal(globalVars.Instance.maxX, ship.transform.position.x, 3);
        Host.SetAxisRaw("Horizontal", -1f);
        Host.Seconds(3f);
        Assert.Equal(globalVars.Instance.minX, ship.transform.position.x, 3);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// First row: ship 3 at speed tier 2 with the kinetic drive flag is expected at 9.5 × 1.15 =
    /// 10.925 units per second; second row: ship 2 at tier 1 without it, at 7.6.
    /// </summary>
    [Theory]
    [InlineData(3, 2, true, 9.5f * 1.15f)]
    [InlineData(2, 1, false, 7.6f)]
    public void SpeedComesFromTheShipsTierAndKineticDriveAddsFifteenPercent(int type, int tier, bool kineticDrive, float speed)
    {
        GameObject ship = StartStage(type, 0);
        WpnDataManager data = Object.FindObjectOfType<WpnDataManager>();
        // The upgrades are written after the start but before the first frame, so the speed comes
        // from these values.
        data.shipUpgrades[type - 1, 2] = tier;
        data.spcUpgrades[22] = kineticDrive;
        Host.Frames(1);

        Host.SetAxisRaw("Horizontal", -1f);
        Host.Seconds(0.4f);
        // 0.4 s held left from x = 10 moves 0.4 × speed, e.g. 4.37 for the first row.
        Assert.Equal(10f - speed * 0.4f, ship.transform.position.x, 3);
        Host.SetAxisRaw("Horizontal", 0f);
        // touchMoveHor is static, so the finally block clears it even when an assert fails.
        try
        {
            // A touch press to the right for the same 0.4 s must bring the ship back to exactly
            // 10, so touch moves at the same speed as the axis.
            ship.GetComponent<TouchControl>().moveRightPress();
            Host.Seconds(0.4f);
            Assert.Equal(10f, ship.transform.position.x, 3);
            TouchMove move = ship.GetComponent<TouchMove>();
            // StopMovement is called twice, 0.1 s apart; 0.4 s after the second call moveSpeed
            // must be back at the full speed.
            move.StopMovement(0.2f);
            Host.Seconds(0.1f);
            move.StopMovement(0.2f);
            Host.Seconds(0.4f);
            Assert.Equal(speed, move.moveSpeed, 3);
        }
        finally { TouchControl.touchMoveHor = 0; }
    }

    /// <summary>
    /// Builds a simulated touch at a screen pixel position; Stationary by default, meaning the
    /// finger is held.
    /// </summary>
    static Touch Finger(float x, float y, TouchPhase phase = TouchPhase.Stationary)
    {
        return new Touch { position = new Vector2(x, y), phase = phase };
    }

    [Fact]
    public void TouchPadsPressInTheirZonesReleaseOnAnyEndAndStayOnlyForTheirSetting()
    {
        // The pads and SPC1 go on ship 1's prefab; the mobile control setting decides which of
        // them stay on the spawned ship.
        GameObject ship = stage.ships[0];
        ship.AddComponent<SFPad1>();
        ship.AddComponent<SFPad2>();
        ship.AddComponent<SPC1>();
        GameObject mobile = null, desktop = null;
        // Setting 1 is stored before the load, so mobileEnabler and the pad scripts read it when
        // they start.
        PlayerPrefsManager.SetMobileCtrl(1);
        ship = StartStage(1, 0, () =>
        {
            mobileEnabler enabler = new GameObject("mobileEnabler").AddComponent<mobileEnabler>();
            enabler.mobileControls = mobile = new GameObject("MobileControls");
            enabler.desktopControls = desktop = new GameObject("DesktopControls");
            mobile.SetActive(false);
        });
        try
        {
            Host.Frames(1);
            // After one frame mobileEnabler has shown the mobile controls and hidden the desktop
            // ones; setting 1 keeps SFPad1 and SPC1 and removes SFPad2.
            Assert.True(mobile.activeSelf);
            Assert.False(desktop.activeSelf);
            Assert.NotNull(ship.GetComponent<SFPad1>());
            Assert.NotNull(ship.GetComponent<SPC1>());
            Assert.Null(ship.GetComponent<SFPad2>());

            // A finger held at (900, 600) for 0.5 s and then lifted moves the ship right at 7.7,
            // to 13.85.
            Host.SetTouches(Finger(900f, 600f));
            Host.Seconds(0.5f);
            Host.SetTouches(Finger(900f, 600f, TouchPhase.Ended));
            Host.Frames(1);
            float x = ship.transform.position.x;
            Assert.Equal(10f + 7.7f * 0.5f, x, 3);
            // Fingers at (540, 600) and (900, 1500) lie in no pad's zone: no movement and no
            // missile trigger.
            Host.SetTouches(Finger(540f, 600f), Finger(900f, 1500f));
            Host.Seconds(0.5f);
            Assert.Equal(0f, TouchControl.touchMoveHor);
            Assert.Equal(x, ship.transform.position.x);
            Assert.False(TouchControl.triggerFireMissile);
            // A finger at (100, 600) presses left and one at (540, 1800) fires missiles, both
            // within one frame; after 2 s of left the ship stops at minX + 0.5.
            Host.SetTouches(Finger(100f, 600f), Finger(540f, 1800f));
            Host.Frames(1);
            Assert.Equal(-1f, TouchControl.touchMoveHor);
            Assert.True(TouchControl.triggerFireMissile);
            Host.Seconds(2f);
            Assert.Equal(globalVars.Instance.minX + 0.5f, ship.transform.position.x, 3);
            // Ending both touches where they were releases both inputs.
            Host.SetTouches(Finger(100f, 600f, TouchPhase.Ended), Finger(540f, 1800f, TouchPhase.Ended));
            Host.Frames(1);
            Assert.Equal(0f, TouchControl.touchMoveHor);
            Assert.False(TouchControl.triggerFireMissile);
            Host.SetTouches(Finger(100f, 600f), Finger(540f, 1800f));
            Host.Frames(1);
            // Touches that end away from where they were pressed, here at (540, 1000) and (540,
            // 1500), still release both inputs.
            Host.SetTouches(Finger(540f, 1000f, TouchPhase.Ended), Finger(540f, 1500f, TouchPhase.Ended));
            Host.Frames(1);
            Assert.Equal((0f, false), (TouchControl.touchMoveHor, TouchControl.triggerFireMissile));
            // Clears the simulated touches before the scene reload.
            Host.SetTouches();

            // Setting 2 with a research press pending: reloading "Game" must clear triggerRsrch
            // and spawn a ship that keeps SFPad2 and drops SPC1.
            PlayerPrefsManager.SetMobileCtrl(2);
            ship.GetComponent<TouchControl>().investigatePress();
            Object.FindObjectOfType<LevelManager>().LoadLevel("Game");
            Host.Frames(2);
            Assert.False(TouchControl.triggerRsrch);
            ship = StageScene.Ship();
            Assert.NotNull(ship.GetComponent<SFPad2>());
            Assert.Null(ship.GetComponent<SPC1>());
            // Under setting 2, x = 600 at height 1500 reads as left and x = 900 at 1800 as right;
            // an ending touch at (100, 100) releases.
            Host.SetTouches(Finger(600f, 1500f));
            Host.Frames(1);
            Assert.Equal(-1f, TouchControl.touchMoveHor);
            Host.SetTouches(Finger(900f, 1800f));
            Host.Frames(1);
            Assert.Equal(1f, TouchControl.touchMoveHor);
            Host.SetTouches(Finger(100f, 100f, TouchPhase.Ended));
            Host.Frames(1);
            Assert.Equal(0f, TouchControl.touchMoveHor);
            Assert.Empty(Host.errors);
        }
        finally
        {
            TouchControl.touchMoveHor = 0;
            TouchControl.triggerFireMissile = false;
        }
    }

    [Fact]
    public void APlanetOfTheZoneIsPlacedInThePlayAreaAndDrifts()
    {
        // Planet prefab: an "Art" child for the sprite and two direction markers, 5 below and 5
        // above, drifting at 2 units per second.
        GameObject planet = Host.Prefab("Planet");
        Host.Child(planet, "Art").AddComponent<SpriteRenderer>();
        planetDrift drift = planet.AddComponent<planetDrift>();
        drift.speed = 2f;
        drift.directions = new[] { Host.Child(planet, "Down"), Host.Child(planet, "Up") };
        drift.directions[0].transform.localPosition = new Vector3(0f, -5f, 0f);
        drift.directions[1].transform.localPosition = new Vector3(0f, 5f, 0f);
        // Only images[3] is set, so zone 3 must pick its image by index.
        Sprite[] images = new Sprite[25];
        images[3] = new Sprite("planet3");
        StartStage(1, 3, () =>
        {
            planetHolder holder = new GameObject("planetHolder").AddComponent<planetHolder>();
            holder.planet = planet;
            holder.planetImgs = images;
            holder.generatePlanet = true;
        });
        Host.Frames(1);

        GameObject rock = Clone("Planet");
        Assert.Same(images[3], rock.GetComponentInChildren<SpriteRenderer>().sprite);
        Vector3 start = rock.transform.position;
        // The planet's start must lie at least 3.6 inside the 1 to 19 horizontal bounds and 2.2975
        // inside the 1.2625 to 12.75 vertical bounds.
        Assert.InRange(start.x, 1f + 3.6f, 19f - 3.6f);
        Assert.InRange(start.y, 1.2625f + 2.2975f, 12.75f - 2.2975f);
        Host.Seconds(1f);
        // Either marker may have been picked, so the direction is read from the first second's
        // move; at speed 2 that move is 2 units.
        float way = rock.transform.position.y < start.y ? -1f : 1f;
        Near(start + new Vector3(0f, 2f * way, 0f), rock.transform.position);
        Host.Seconds(3f);
        // It stops where its marker was at its Start, a frame's step (0.04) before start was read.
        Near(start + new Vector3(0f, (5f - 0.04f) * way, 0f), rock.transform.position);

        // Each of the two markers is picked by some planet.
        GameObject[] rocks = Enumerable.Range(0, 20).Select(i => Object.Instantiate(planet)).ToArray();
        // Positions before their first frame, against which the next frame's move is measured;
        // with 20 instances both signs are expected to appear.
        float[] starts = rocks.Select(r => r.transform.position.y).ToArray();
        Host.Frames(1);
        float[] moves = rocks.Select((r, i) => r.transform.position.y - starts[i]).ToArray();
        Assert.Contains(moves, d => d < 0f);
        Assert.Contains(moves, d => d > 0f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void DecorationsFollowTheirFieldsAndTheStarsTakeTheShipsColourWhenTheBossSmokes()
    {
        // units[0] is zone 0's unit: 100 health and a smoke generator making 2 clouds per
        // iteration.
        GameObject boss = stage.units[0];
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<enHealth>().health = 100f;
        genSmoke smoke = boss.AddComponent<genSmoke>();
        smoke.smokeGO = Host.Prefab("Smoke");
        smoke.cloudsPerIteration = 2;
        smoke.cooldown = 5f;
        starsManager stars = null;
        SpriteRenderer star = null;
        Image frame = null;
        SpriteRenderer rock = null;
        Sprite[] models = { new Sprite("a"), new Sprite("b"), new Sprite("c") };
        particleSpeed particles = null;
        StartStage(2, 0, () =>
        {
            stars = new GameObject("Stars").AddComponent<starsManager>();
            stars.starsNormal = Host.Child(stars.gameObject, "Normal");
            stars.starsR = Host.Child(stars.gameObject, "R");
            stars.starsG = Host.Child(stars.gameObject, "G");
            stars.starsB = Host.Child(stars.gameObject, "B");
            // Only the normal star set starts active; the coloured sets stay hidden until the boss
            // smokes.
            foreach (GameObject set in new[] { stars.starsR, stars.starsG, stars.starsB }) set.SetActive(false);
            particles = stars.starsNormal.AddComponent<particleSpeed>();
            stars.starsNormal.AddComponent<ParticleSystem>();
            particles.critSpeed = 3f;
            particles.critColor = Color.red;
            star = new GameObject("Star").AddComponent<SpriteRenderer>();
            Shine shine = star.gameObject.AddComponent<Shine>();
            shine.tempColor = Color.red;
            shine.repeatPeriodicity = 3f;
            shine.changeDuration = 0.5f;
            frame = Host.Child(GameObject.Find("Canvas"), "Frame").AddComponent<Image>();
            // colorChanger gets three colours; for ship 2 the frame must show the second one,
            // green.
            frame.gameObject.AddComponent<colorChanger>().colors = new[] { Color.red, new Color(0f, 1f, 0f, 1f), new Color(0f, 0f, 1f, 1f) };
            rock = new GameObject("Asteroid").AddComponent<SpriteRenderer>();
            rock.gameObject.AddComponent<modelPicker>().models = models;
        });
        Host.Frames(1);
        Assert.Equal(new Color(0f, 1f, 0f, 1f), frame.color);
        Assert.Contains(rock.sprite, models);

        // Shine has a 3 s period and a 0.5 s change: the test expects red at 2.1 s, white 0.5 s
        // later and red again at 5.1 s.
        Host.Seconds(2.1f);
        Assert.Equal(Color.red, star.color);
        Host.Seconds(0.5f);
        Assert.Equal(Color.white, star.color);
        Host.Seconds(2.5f);
        Assert.Equal(Color.red, star.color);

        // 60 damage out of 100 must spawn exactly two smoke clouds within one frame and switch the
        // stars from the normal set to the green set for ship 2.
        Clone("Unit0").GetComponent<enHealth>().getDamaged(60f);
        Host.Frames(1);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Smoke(Clone)"));
        Assert.Equal(new[] { false, false, true, false }, new[] { stars.starsNormal, stars.starsR, stars.starsG, stars.starsB }.Select(g => g.activeSelf));

        // Calls the crit setters directly and checks that the particle system took critSpeed 3 and
        // critColor red.
        particles.setCritSpeed();
        particles.setCritColor();
        ParticleSystem system = particles.GetComponent<ParticleSystem>();
        Assert.Equal(3f, system.main.simulationSpeed);
        Assert.Equal(Color.red, system.main.startColor.color);
        Assert.Empty(Host.errors);
    }
}
