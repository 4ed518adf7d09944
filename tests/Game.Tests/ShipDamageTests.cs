/*
 * Checks how the player's ship takes damage and dies in the Game scene, driven by the shared
 * host's clock. StartStage builds the stage with ship 1 and adds the HUD bars, texts and Laika
 * check. Each test then places enemy shots or crash triggers on the ship, steps time with
 * Host.Frames or Host.Seconds, and reads shields, armour, lives and deaths from PlayerManager. The
 * waits encode the timings the tests expect: hits held off for about the first second after a
 * spawn, a hit window of about half a second between shots, and a respawn about two seconds after
 * a death. StartStage must run first, because it fills pm, laika and the HUD fields that
 * ShieldsArmour and the assertions read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J13: ship damage, shields, death, lives and respawn.</summary>
public class ShipDamageTests : Stage
{
    /// <summary>
    /// Its ships and units are prefabs: tests change them before StartStage so that the spawned
    /// ship or boss carries the change.
    /// </summary>
    readonly StageScene stage;
    PlayerManager pm;
    checkLaika laika;
    Slider healthBar, shieldBar;
    Text healthText, shieldText, livesText;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from fresh prefabs.
    /// </summary>
    public ShipDamageTests() { stage = new StageScene(); }

    /// <summary>Starts the stage with ship 1 (150 shields, 50 armour, 3 lives), with the HUD and the Laika check.</summary>
    void StartStage()
    {
        // Set on the prefab before loading, so the hit flash can be compared to Color.red later.
        stage.ships[0].GetComponent<playerHealth>().dmgColor = Color.red;
        StartScene("Game", () =>
        {
            stage.Build(1, 0);
            GameObject canvas = GameObject.Find("Canvas");
            // Each HUD element is made inside the build callback, so it belongs to the loaded Game
            // scene and is paired with the component that fills it.
            healthBar = Host.Child(canvas, "HealthBar").AddComponent<Slider>();
            healthBar.gameObject.AddComponent<HealthBar>().slider = healthBar;
            shieldBar = Host.Child(canvas, "ShieldBar").AddComponent<Slider>();
            shieldBar.gameObject.AddComponent<ShieldBar>().slider = shieldBar;
            healthText = Host.Child(canvas, "HealthDsp").AddComponent<Text>();
            healthText.gameObject.AddComponent<HealthDsp>();
            shieldText = Host.Child(canvas, "ShieldsDsp").AddComponent<Text>();
            shieldText.gameObject.AddComponent<ShieldsDsp>();
            // Lives is not created here; it is found on the canvas that stage.Build made.
            livesText = GameObject.Find("Canvas/Lives").GetComponent<Text>();
            laika = new GameObject("LaikaChecker").AddComponent<checkLaika>();
        });
        // Read after StartScene, by which point the persistent manager exists.
        pm = PlayerManager.playerManager;
    }

    /// <summary>An enemy shot prefab: a trigger with a body and its damage.</summary>
    static GameObject EnemyShot(int damage, bool invulnerable = false)
    {
        GameObject shot = Host.Prefab("EnemyShot");
        shot.tag = "enemyProjectile";
        shot.AddComponent<SpriteRenderer>();
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<BoxCollider2D>().isTrigger = true;
        // The enemyProjectile tag and the trigger collider are what the ship's damage code meets;
        // damage is the amount each hit takes.
        shot.AddComponent<enemyProjectile>().damage = damage;
        // A shot marked isInvulnerable survives its hit, and the last test expects it to hit again
        // every hit window.
        if (invulnerable) shot.AddComponent<isInvulnerable>();
        return shot;
    }

    /// <summary>Puts a shot on the ship and runs a frame: the trigger meets it there.</summary>
    static GameObject Hit(GameObject prefab)
    {
        // The shot sits on the ship's position, so the triggers overlap in the next frame. It is
        // returned so a test can check whether it was destroyed, since Unity's bool test is false
        // for a destroyed object.
        GameObject shot = (GameObject)Object.Instantiate(prefab, StageScene.Ship().transform.position, Quaternion.identity);
        Host.Frames(1);
        return shot;
    }

    /// <summary>A crash on the ship: an asteroid's crashDmg, or a mine's blast child with blastDmg.</summary>
    static GameObject Crash(int dmg, bool blast = false)
    {
        GameObject rock = new GameObject(blast ? "Mine" : "Rock");
        rock.transform.position = StageScene.Ship().transform.position;
        // For a blast, the collider and blastDmg sit on a "Blast" child, but the Mine root is
        // returned, so a test can check that the whole mine went away.
        GameObject hitter = blast ? Host.Child(rock, "Blast") : rock;
        hitter.AddComponent<BoxCollider2D>().isTrigger = true;
        if (blast) hitter.AddComponent<blastDmg>().dmg = dmg;
        else hitter.AddComponent<crashDmg>().dmgDealt = dmg;
        Host.Frames(1);
        return rock;
    }

    (int, int) ShieldsArmour() { return (pm.playerShields, pm.playerHealth); }

    [Fact]
    public void ShotsDrainShieldsThenArmourAndTheLastDeathLoadsLose()
    {
        StartStage();
        // 1.1 s waits out spawn protection. The last test shows that a hit inside the first second
        // is held back.
        Host.Seconds(1.1f);
        Assert.Equal((150, 50), ShieldsArmour());
        Assert.Equal(("150", "50", "x2"), (shieldText.text, healthText.text, livesText.text));
        Assert.Equal((150f, 50f), (shieldBar.maxValue, healthBar.maxValue));
        Assert.True(laika.untouched);

        // 100 against 150 shields leaves 50 and does not touch armour; the shot is used up and the
        // untouched flag drops.
        GameObject shot = Hit(EnemyShot(100));
        Assert.False(shot);
        Assert.Equal((50, 50), ShieldsArmour());
        Assert.False(laika.untouched);
        Host.Seconds(0.6f);
        Assert.Equal((50f, "50"), (shieldBar.value, shieldText.text));
        // Shield sprite alpha follows shields/max: 50/150 ≈ 0.333, compared to 3 decimals.
        Assert.Equal(50f / 150f, GameObject.Find("Shield").GetComponent<SpriteRenderer>().color.a, 3);
        Assert.NotNull(GameObject.Find("ShieldHit(Clone)"));

        // 100 against the 50 shields left takes them to 0, but the 50 that is left over does not
        // reach armour, which stays at 50.
        Hit(EnemyShot(100));
        Assert.Equal((0, 50), ShieldsArmour());
        Host.Seconds(0.6f);
        // With no shields, 30 comes off armour: 50 → 20, and the ship flashes red for less than
        // 0.6 s.
        Hit(EnemyShot(30));
        Assert.Equal((0, 20), ShieldsArmour());
        Assert.Equal(Color.red, StageScene.Ship().GetComponent<SpriteRenderer>().color);
        Host.Seconds(0.6f);
        Assert.Equal(Color.white, StageScene.Ship().GetComponent<SpriteRenderer>().color);
        Assert.Equal((20f, "20"), (healthBar.value, healthText.text));

        // 30 against 20 armour is a death: lives 3 → 2, one death counted, ship removed and an
        // explosion spawned.
        Hit(EnemyShot(30));
        Assert.Equal((0, 2, 1), (pm.playerHealth, pm.crntLifes, pm.stDeaths));
        Assert.Null(StageScene.Ship());
        Assert.NotNull(GameObject.Find("ShipExplosion(Clone)"));
        // The respawn comes between 1.9 s and 2.1 s after the death, with shields and armour
        // refilled and the lives text at x1.
        Host.Seconds(1.9f);
        Assert.Null(StageScene.Ship());
        Host.Seconds(0.2f);
        Assert.NotNull(StageScene.Ship());
        Assert.Equal((150, 50, "x1"), (pm.playerShields, pm.playerHealth, livesText.text));

        // Each pass waits out spawn protection. One 1000 shot breaks the shields, and after the
        // hit window a second one kills through armour, so crntLifes goes 1 then 0.
        for (int life = 1; life >= 0; life--)
        {
            Host.Seconds(1.1f);
            Hit(EnemyShot(1000));
            Host.Seconds(0.6f);
            Hit(EnemyShot(1000));
            Assert.Equal(life, pm.crntLifes);
            Host.Seconds(2.1f);
        }
        Assert.Null(StageScene.Ship());
        Assert.Equal(("x0", 3), (livesText.text, pm.stDeaths));
        // After the last death the ship does not return. The Lose scene loads between 2.1 s and
        // 4.1 s after that death.
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Host.Seconds(2f);
        Assert.Equal("Lose", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// The cases cover the shield regenerator bought, the armour regenerator bought, and the shield
    /// regenerator not bought.
    /// </summary>
    [Theory]
    [InlineData(true, true)]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void ABoughtRegeneratorGivesBackAfterItsQuietTimeAndAHitRestartsIt(bool shields, bool bought)
    {
        GameObject ship = stage.ships[0];
        if (shields)
        {
            // upgID 18 matches the spcUpgrades flag set below. Each restore adds 10 every 0.5 s,
            // after 1 s with no damage.
            ShieldRegenerator regen = ship.AddComponent<ShieldRegenerator>();
            (regen.upgID, regen.shieldDelta, regen.restoreTime, regen.noDmgTime, regen.shield) = (18, 10, 0.5f, 1f, Host.Prefab("ShieldUp"));
        }
        else
        {
            ArmorRegenerator regen = ship.AddComponent<ArmorRegenerator>();
            (regen.upgID, regen.healthDelta, regen.restoreTime, regen.noDmgTime, regen.heart) = (20, 10, 0.5f, 1f, Host.Prefab("Heart"));
        }
        // The regenerators go onto the prefab before StartStage, so the spawned ship has them.
        StartStage();
        // The flag is written after the scene starts, onto the live WpnDataManager. A false flag
        // means the value never climbs, even after 5 more seconds.
        Object.FindObjectOfType<WpnDataManager>().spcUpgrades[shields ? 18 : 20] = bought;
        System.Func<int> value = () => shields ? pm.playerShields : pm.playerHealth;
        Host.Seconds(2f);
        if (!shields)
        {
            // In the armour case, 150 empties the shields first so the next shot lands on armour:
            // 20 leaves 30. In the shield case, 100 leaves 50.
            Hit(EnemyShot(150));
            Host.Seconds(0.6f);
        }
        Hit(EnemyShot(shields ? 100 : 20));
        int left = value();
        // Nothing comes back 0.9 s after the hit, but by 1.2 s one restore of 10 has landed: 60
        // shields or 40 armour.
        Host.Seconds(0.9f);
        Assert.Equal(left, value());
        Host.Seconds(0.3f);
        if (!bought)
        {
            Host.Seconds(5f);
            Assert.Equal(left, value());
            return;
        }
        Assert.Equal(left + 10, value());
        Assert.NotNull(GameObject.Find(shields ? "ShieldUp(Clone)" : "Heart(Clone)"));

        // Two hits within one quiet time: the wait runs from the last.
        Hit(EnemyShot(20));
        // 0.6 s clears the hit window so the 5 lands: left+10 −20 −5 = left−15.
        Host.Seconds(0.6f);
        Hit(EnemyShot(5));
        Host.Seconds(0.9f);
        // This is 1.5 s after the first hit but only 0.9 s after the second, so nothing has been
        // restored yet.
        Assert.Equal(left - 15, value());
        Host.Seconds(0.3f);
        Assert.Equal(left - 5, value());
        // From just under the maximum, a restore ends at the maximum.
        Host.Seconds(10f);
        // At 10 per 0.5 s, the shields need 11 restores to climb from 45 to 150, and the armour
        // needs 3 to climb from 25 to 50. The value must land exactly on the maximum, not past it.
        Assert.Equal(shields ? pm.maxShields : pm.maxHealth, value());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CrashesAndBlastsTakeShieldsBeforeArmourWithNoHitWindow()
    {
        StartStage();
        Host.Seconds(1.1f);
        // Crashes have no hit window: two 100 crashes one frame apart take 150 → 50 → 0.
        Crash(100);
        Assert.Equal((50, 50), ShieldsArmour());
        Crash(100);
        Assert.Equal((0, 50), ShieldsArmour());
        // A mine's blast child does 30 to armour, 50 → 20, with the same red flash; the mine is
        // gone within the second.
        GameObject mine = Crash(30, true);
        Assert.Equal((0, 20), ShieldsArmour());
        Assert.Equal(Color.red, StageScene.Ship().GetComponent<SpriteRenderer>().color);
        Assert.False(laika.untouched);
        Host.Seconds(1f);
        Assert.False(mine);
        // A crash straight after that, with no wait, kills at 20 armour: lives 3 → 2 and the ship
        // removed.
        Crash(20);
        Assert.Equal((0, 2), (pm.playerHealth, pm.crntLifes));
        Assert.Null(StageScene.Ship());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SpawnAndHitInvulnerabilityHoldOffHitsAndAnInvulnerableShotStays()
    {
        StartStage();
        // Two frames in is well inside spawn protection.
        Host.Frames(2);
        GameObject early = Hit(EnemyShot(40));
        Crash(40);
        Host.Seconds(0.8f);
        Assert.Equal((150, 50), ShieldsArmour());
        Assert.True(early);
        Assert.True(laika.untouched);
        Host.Seconds(0.2f);
        // Once protection ends only 40 is taken, 150 → 110, and the waiting shot is the one used
        // up.
        Assert.Equal((110, 50), ShieldsArmour());
        Assert.False(early);

        // A shot straight after a hit is held by the hit window and stays alive until the window
        // ends at about 0.6 s, then takes 110 → 70.
        GameObject second = Hit(EnemyShot(40));
        Host.Seconds(0.4f);
        Assert.Equal((110, 50), ShieldsArmour());
        Assert.True(second);
        Host.Seconds(0.2f);
        Assert.Equal((70, 50), ShieldsArmour());
        Assert.False(second);

        Host.Seconds(0.5f);
        // The invulnerable shot lands at once (70 → 30). It hits again after each window: 30 → 0
        // with the overflow dropped, then armour 50 → 10, and it still exists.
        GameObject beam = Hit(EnemyShot(40, invulnerable: true));
        Assert.Equal((30, 50), ShieldsArmour());
        Host.Seconds(0.55f);
        Assert.Equal((0, 50), ShieldsArmour());
        Host.Seconds(0.5f);
        Assert.Equal((0, 10), ShieldsArmour());
        Assert.True(beam);
        Assert.Empty(Host.errors);
    }
}
