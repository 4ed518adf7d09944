/*
 * Fires the player's guns in a Unity scene and checks ammo, fire rates, damage, shot speed, module
 * effects, sounds and the HUD. The constructor prepares every weapon prefab from StageScene with
 * its script and parts, and Play then starts the stage, sets the ship's weapons, tiers and
 * modules, and builds the HUD. The fields pm, data, ammo, ammo2, holder and mounts are assigned
 * inside Play, so each test calls Play before reading them. Each test then holds the Fire buttons
 * for a set time and reads back the results.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J11: the guns, their shots, the weapons' own scripts and their modules, LastResortWpn.</summary>
public class GunTests : Stage
{
    /// <summary>
    /// These are module indices into spcUpgrades, which Play marks as bought.
    /// </summary>
    const int Cryo = 19, Cargo = 21, Ballistics = 23;
    readonly StageScene stage;
    readonly GameObject[] w;
    PlayerManager pm;
    WpnDataManager data;
    Text ammo, ammo2;
    weaponsHolder holder;
    WpnManager mounts;

    /// <summary>
    /// Each weapon prefab gets its own script and sub-prefabs, each module's upgID being its weapon's row; the
    /// particle shot also carries freezingShot, the splitter's splinters modData and dmgMod. Ship 1 gets ExpandedCargo.
    /// </summary>
    public GunTests()
    {
        stage = new StageScene();
        w = stage.weapons;
        // The basic projectile is set up too; the fire sound 2 and no-ammo sound 9 are later
        // counted as "sfx2" and "sfx9".
        foreach (GameObject p in w.Append(stage.basicProjectile))
        {
            playerProjectile pp = p.GetComponent<playerProjectile>();
            (pp.cryoStabilized, pp.advBallistics, pp.cooldown, pp.fireSnd, pp.noAmmoSnd) = (true, true, 0.3f, 2, 9);
        }
        // Parts start in different states, but the module test expects each one shown exactly when
        // modules are bought, whatever its start.
        w[0].AddComponent<laser>().subLasers = Part(w[0], "SubLasers", false);
        w[1].AddComponent<thermalLaser>().enlargeFactor = 2f;
        w[2].AddComponent<particleGun>().secondGroup = Part(w[2], "SecondGroup", true);
        freezingShot freeze = w[2].AddComponent<freezingShot>();
        (freeze.freezeTime, freeze.freezeSpeed, freeze.freezeColor) = (2f, 0.5f, new Color(0, 1, 1, 1));
        w[3].AddComponent<lightBeam>().upgVisual = Part(w[3], "Glow", false);
        w[4].AddComponent<pulseGun>().halo = Part(w[4], "Halo", false);
        w[5].AddComponent<waveGun>();
        w[6].AddComponent<Rotation>().rotDegressPerSec = 90f;
        w[6].AddComponent<scrapperGun>().wing2 = Part(w[6], "Wing2", true);
        splitGun split = w[7].AddComponent<splitGun>();
        // The splinter is built with ID 0 and gets dmgMod and modData; the module test expects ID
        // 7, the Splinters layer and damage 10.
        split.projectile = SubShot("Splinter", 0, false);
        split.projectile.AddComponent<dmgMod>().dmgRatio = 2f;
        modData mod = split.projectile.AddComponent<modData>();
        (mod.realID, mod.realLayer) = (7, "Splinters");
        (split.x1, split.y2, split.x3, split.y4, split.padding, split.burstHeight, split.topSplitHeight) = (-5, 5, 5, -5, 0.3f, 6f, 5f);
        (split.x5, split.y5, split.x6, split.y6, split.x7, split.y7, split.x8, split.y8) = (-5, 5, 5, 5, 5, -5, -5, -5);
        w[8].AddComponent<machineGun>();
        vulcanGun vulcan = w[9].AddComponent<vulcanGun>();
        (vulcan.projectile, vulcan.padding) = (SubShot("VulcanShot", 9, true), 0.4f);
        spreadGun spread = w[10].AddComponent<spreadGun>();
        (spread.projectile, spread.padding) = (SubShot("SpreadShot", 10, false), 0.3f);
        (spread.x1, spread.y1, spread.x2, spread.y2, spread.x3, spread.y3, spread.x4, spread.y4) = (-2, 14, 2, 14, -4, 14, 4, 14);
        sparkShot spark = w[11].AddComponent<sparkShot>();
        spark.upgVisual = Part(w[11], "Sparkle", false);
        spark.gluedSpark = Host.Prefab("GluedSpark");
        spark.gluedSpark.AddComponent<SpriteRenderer>();
        spark.gluedSpark.AddComponent<timedLife>().lifeTime = 3f;
        spark.gluedSpark.AddComponent<gluedSpark>().upgID = 11;
        // Reflection gives any component with a public upgID field its weapon index; GetField
        // returns null for other components, and ?. skips them.
        for (int i = 0; i < w.Length; i++)
            foreach (MonoBehaviour m in w[i].GetComponents<MonoBehaviour>()) m.GetType().GetField("upgID")?.SetValue(m, i);
        // stages.ships[0] is the ship that Build(1, 0) starts with.
        ExpandedCargo cargo = stage.ships[0].AddComponent<ExpandedCargo>();
        (cargo.upgID, cargo.ammoGO) = (Cargo, Host.Prefab("CargoIcon"));
    }

    static GameObject Part(GameObject shot, string name, bool active)
    {
        GameObject part = Host.Child(shot, name);
        part.SetActive(active);
        return part;
    }

    static GameObject SubShot(string name, int id, bool autoposition)
    {
        GameObject shot = StageScene.Shot(name, id, "playerProjectile");
        shot.GetComponent<playerProjectile>().autoposition = autoposition;
        return shot;
    }

    /// <summary>Starts the stage with ship 1 holding wpn1 and wpn2 at one level, the modules bought and the HUD: ammo texts, weapon pictures, ammo shortage sign.</summary>
    GameObject Play(int wpn1, int wpn2, int level = 0, params int[] modules)
    {
        StartScene("Game", () =>
        {
            stage.Build(1, 0);
            GameObject canvas = GameObject.Find("Canvas");
            ammo = Host.Child(canvas, "Ammo").AddComponent<Text>();
            ammo.gameObject.AddComponent<Ammo>();
            ammo2 = Host.Child(canvas, "Ammo2").AddComponent<Text>();
            ammo2.gameObject.AddComponent<Ammo2>();
            holder = Host.Child(canvas, "Weapons").AddComponent<weaponsHolder>();
            // This makes 13 sprites: twelve named after their weapon, plus "generic" at index 12.
            holder.weapons = Enumerable.Range(0, 13).Select(i => new Sprite(i < 12 ? "wpn" + i : "generic")).ToArray();
            // Reflection fills each named public slot field of the holder with a new child object.
            foreach (string slot in new[] { "wpn1A", "wpn1B", "wpn2A", "wpn2B", "awpn1A", "awpn1B", "awpn2A", "awpn2B" })
                typeof(weaponsHolder).GetField(slot).SetValue(holder, Host.Child(holder.gameObject, slot));
            foreach (Transform slot in holder.transform) slot.gameObject.AddComponent<Image>();
            mounts = Host.Child(canvas, "Mounts").AddComponent<WpnManager>();
            mounts.ammoShortage = Host.Child(mounts.gameObject, "AmmoShortage");
        });
        pm = PlayerManager.playerManager;
        data = Object.FindObjectOfType<WpnDataManager>();
        (pm.playerWpn1, pm.playerWpn2) = (wpn1, wpn2);
        // Every upgrade track of both weapons gets the level; when wpn1 equals wpn2 they share the
        // same row.
        for (int i = 0; i < 3; i++) data.wpnUpgrades[wpn1, i] = data.wpnUpgrades[wpn2, i] = level;
        foreach (int m in modules) data.spcUpgrades[m] = true;
        Host.Frames(1);
        return StageScene.Ship();
    }

    static enHealth Enemy(float x, float y, float width)
    {
        GameObject e = new GameObject("Enemy");
        e.transform.position = new Vector3(x, y);
        e.AddComponent<SpriteRenderer>();
        e.AddComponent<BoxCollider2D>().size = new Vector2(width, 1f);
        e.AddComponent<Enemy>();
        enHealth h = e.AddComponent<enHealth>();
        (h.health, h.damageTime, h.simpleDeath) = (100000f, 0.1f, true);
        return h;
    }

    static playerProjectile[] Shots(string name)
    {
        return Object.FindObjectsOfType<playerProjectile>().Where(p => p.name == name + "(Clone)").ToArray();
    }

    static string[] Sounds()
    {
        return Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots.Select(c => c.name).ToArray();
    }

    /// <summary>Held for the given time, a gun fires once per cooldown, its frame-rounded wait at most two frames longer.</summary>
    static void AssertRate(int fired, float cooldown, float seconds)
    {
        // The bound for 1.8 s at 0.15 works out to 1.8 / 0.19 → 9 up to 1.8 / 0.15 + 1 = 13.
        Assert.InRange(fired, (int)(seconds / (cooldown + 0.04f)), (int)(seconds / cooldown) + 1);
    }

    [Fact]
    public void AHeldTriggerFiresAtTheGunsRateSpendsAmmoAndTheShotsCutAnEnemysHealth()
    {
        GameObject ship = Play(0, 1);
        enHealth enemy = Enemy(ship.transform.position.x, 8f, 1f);
        // At tier 0 the laser pool starts at 360 and the thermal pool at 180.
        Assert.Equal((360, "x360", "x180"), (pm.playerAmmo, ammo.text, ammo2.text));

        Host.SetButton("Fire1", true);
        Host.Seconds(1.8f);
        Host.SetButton("Fire1", false);
        // The extra second lets the last shots reach the enemy; every shot does 30 damage and is
        // used up, so none remain.
        Host.Seconds(1f);
        int fired = 360 - pm.playerAmmo;
        AssertRate(fired, 0.15f, 1.8f);
        Assert.Equal("x" + pm.playerAmmo, ammo.text);
        Assert.Equal(100000f - 30f * fired, enemy.health);
        Assert.Empty(Shots("Weapon0"));
        Assert.Equal(fired, Sounds().Count(n => n == "sfx2"));
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, false)]
    [InlineData(2, true)]
    public void TiersSetCooldownPoolDamageAndSpeedAndTheShipModulesAddTheirShare(int level, bool modules)
    {
        GameObject ship = Play(0, 1, level, modules ? new[] { Cryo, Cargo, Ballistics } : new int[0]);
        WpnDataManager.weapon laser = data.weaponStats[0], thermal = data.weaponStats[1];
        (Fire1 f1, Fire2 f2) = (ship.GetComponent<Fire1>(), ship.GetComponent<Fire2>());
        // Modules cut cooldown by 15% and add n/10 to the pool, so 360 becomes 396, and multiply
        // shot speed by 1.2.
        float cut = modules ? 0.85f : 1f;
        Assert.Equal(laser.cd[level] * cut, f1.cooldown, 5);
        Assert.Equal(thermal.cd[level] * cut, f2.cooldown, 5);
        // After 0.8 s both pools are expected to be full.
        Host.Seconds(0.8f);
        int More(int n) => modules ? n + n / 10 : n;
        Assert.Equal((More(laser.ammo[level]), More(thermal.ammo[level])), (pm.maxAmmo, pm.maxSAmmo));
        Assert.Equal((pm.maxAmmo, pm.maxSAmmo), (pm.playerAmmo, pm.playerSecAmmo));

        Host.SetButton("Fire1", true);
        Host.SetButton("Fire2", true);
        Host.Seconds(1.2f);
        Host.SetButton("Fire1", false);
        Host.SetButton("Fire2", false);
        AssertRate(pm.maxAmmo - pm.playerAmmo, f1.cooldown, 1.2f);
        AssertRate(pm.maxSAmmo - pm.playerSecAmmo, f2.cooldown, 1.2f);
        playerProjectile shot = Shots("Weapon0")[0], shot2 = Shots("Weapon1")[0];
        Assert.Equal((laser.damage[level], thermal.damage[level]), (shot.damage, shot2.damage));
        float faster = modules ? 1.2f : 1f;
        Assert.Equal(laser.speed * faster, shot.GetComponent<Rigidbody2D>().velocity.y, 4);
        Assert.Equal(thermal.speed * faster, shot2.GetComponent<Rigidbody2D>().velocity.y, 4);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ADualShotFiresTwoForTwoAmmoAnEmptyTriggerClicksAndUnlimitedAmmoFiresDry()
    {
        w[0].AddComponent<isDualShot>();
        GameObject ship = Play(0, 1);
        float x = ship.transform.position.x;
        Host.SetButton("Fire1", true);
        Host.Frames(1);
        Host.SetButton("Fire1", false);
        // A dual shot puts a pair at x ± 0.5 and costs two ammo: 360 becomes 358.
        Assert.Equal(new[] { x - 0.5f, x + 0.5f }, Shots("Weapon0").Select(s => s.transform.position.x).OrderBy(v => v));
        Assert.Equal(358, pm.playerAmmo);
        // Switching to weapon 2 and re-initialising fires a single shot, taking 240 down to 239.
        pm.playerWpn1 = 2;
        ship.GetComponent<Fire1>().initialize();
        Host.Seconds(0.2f);
        Host.SetButton("Fire1", true);
        Host.Frames(1);
        Host.SetButton("Fire1", false);
        Assert.Equal((1, 239), (Shots("Weapon2").Length, pm.playerAmmo));
        Fire2 f2 = ship.GetComponent<Fire2>();
        pm.playerWpn2 = 0;
        f2.initialize();
        pm.playerWpn2 = 1;
        f2.initialize();

        // With the secondary pool empty, holding touch fire only clicks at the 0.3 s cooldown;
        // after unlimitedAmmo the gun fires while the pool stays at 0.
        pm.playerSecAmmo = 0;
        try
        {
            ship.GetComponent<TouchControl>().fire2Press();
            Host.Seconds(1f);
            Assert.Empty(Shots("Weapon1"));
            AssertRate(Sounds().Count(n => n == "sfx9"), 0.3f, 1f);
            w[1].AddComponent<unlimitedAmmo>();
            Host.Seconds(1f);
            AssertRate(Shots("Weapon1").Length, 0.35f, 1f);
            Assert.Equal(0, pm.playerSecAmmo);
        }
        finally { TouchControl.triggerFire2 = false; }
        Assert.Empty(Host.errors);
    }

    static bool Shown(GameObject shot, string part) { return shot.transform.Find(part).gameObject.activeSelf; }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EachWeaponsModuleChangesItsShot(bool bought)
    {
        // The Spliter Gun's shot is fired from the ship, past its shield; the others are placed.
        Play(7, 1, 0, bought ? Enumerable.Range(0, 12).ToArray() : new int[0]);
        // Each weapon except 7 is placed at x = 3i − 16, so i = 0 is at −16 and i = 11 at 17,
        // three apart at y −2.
        GameObject[] s = w.Select((p, i) => i == 7 ? null : Object.Instantiate(p, new Vector3(3f * i - 16f, -2f), Quaternion.identity)).ToArray();
        Host.SetButton("Fire1", true);
        Host.Frames(1);
        Host.SetButton("Fire1", false);
        Host.Seconds(1f);
        Assert.Equal(Enumerable.Repeat(bought, 6), new[] { Shown(s[0], "SubLasers"), Shown(s[2], "SecondGroup"), Shown(s[3], "Glow"),
            Shown(s[4], "Halo"), Shown(s[6], "Wing2"), Shown(s[11], "Sparkle") });
        // Bought modules give the thermal laser a y scale of 2 and the wave a wider x scale; they
        // also double the splinter, vulcan and spread counts (8/4, 2/1, 4/2).
        Assert.Equal(bought ? 2f : 1f, s[1].transform.localScale.y);
        Assert.Equal(bought, s[5].transform.localScale.x > 1.09f);
        Assert.Equal((bought ? 8 : 4, bought ? 2 : 1, bought ? 4 : 2), (Shots("Splinter").Length, Shots("VulcanShot").Length, Shots("SpreadShot").Length));
        Assert.All(Shots("Splinter"), p => Assert.Equal((7, LayerMask.NameToLayer("Splinters"), 10f), (p.ID, p.gameObject.layer, p.damage)));
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ModulesActOnHitsAndTheMachineGunGivesAmmoBack(bool bought)
    {
        Play(8, 1, 0, bought ? Enumerable.Range(0, 12).ToArray() : new int[0]);
        Host.SetButton("Fire1", true);
        Host.Seconds(1f);
        Host.SetButton("Fire1", false);
        Host.Frames(2);
        // With modules the machine gun's ammo is back at 1080 after a second of fire; without them
        // the spent ammo matches its cooldown of about 0.0666.
        if (bought) Assert.Equal(1080, pm.playerAmmo);
        else AssertRate(1080 - pm.playerAmmo, 0.0666f, 1f);
        Host.Seconds(1f);

        enHealth enemy = Enemy(0f, 6f, 1f);
        enemy.gameObject.AddComponent<isFreezable>();
        horizontalMove move = enemy.gameObject.AddComponent<horizontalMove>();
        (move.speed, move.hasBasicMove) = (3f, true);
        void Hit(int weapon)
        {
            // Each copy is placed one unit below the enemy, and five frames are given for the hit.
            Object.Instantiate(w[weapon], enemy.transform.position + Vector3.down, Quaternion.identity);
            Host.Frames(5);
        }
        pm.playerShields = 10;
        Hit(3);
        // A light beam hit adds a shield only when modules are bought.
        Assert.Equal(bought ? 11 : 10, pm.playerShields);
        Hit(11);
        timedLife spark = enemy.GetComponentInChildren<timedLife>();
        // The glued spark's lifetime doubles from 3 to 6 with modules.
        Assert.Equal(bought ? 6f : 3f, spark.lifeTime);
        Hit(2);
        // The particle shot's freeze slows the enemy to 0.5; after 3 s, longer than the 2 s
        // freezeTime, speed is back to 3 only without modules, and the spark outlasts those 3 s
        // only with its doubled lifetime.
        Assert.Equal(0.5f, move.speed);
        Host.Seconds(3f);
        Assert.Equal(bought ? 0.5f : 3f, move.speed);
        Assert.Equal(bought, spark != null);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OnceBothPoolsAreEmptyBothGunsFireTheBasicShotAndTheHudShowsTheLastResort()
    {
        GameObject ship = Play(0, 1);
        Host.Seconds(1f);
        (pm.playerAmmo, pm.playerSecAmmo) = (1, 2);
        Host.SetButton("Fire1", true);
        Host.SetButton("Fire2", true);
        Host.Seconds(1f);
        Assert.Equal((-1, -1, "---", "---"), (pm.playerAmmo, pm.playerSecAmmo, ammo.text, ammo2.text));
        Assert.Same(stage.basicProjectile, ship.GetComponent<Fire1>().projectile);
        Assert.Same(stage.basicProjectile, ship.GetComponent<Fire2>().projectile);
        int basic = Shots("BasicShot").Length;
        Host.Seconds(1f);
        // In one second two guns at a 0.3 s cooldown fire about six basic shots, so 4 to 8 are
        // accepted.
        Assert.InRange(Shots("BasicShot").Length - basic, 4, 8);
        Assert.Equal((-1, -1), (pm.playerAmmo, pm.playerSecAmmo));
        // The slot order is wpn1A, wpn1B, wpn2A, wpn2B, then the same four prefixed with "a".
        Assert.Equal(new[] { "generic", "generic", "wpn1", "wpn1", "generic", "generic", "wpn1", "wpn1" },
            holder.transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name));
        Assert.True(mounts.ammoShortage.activeSelf);
        Assert.Empty(Host.errors);
    }
}
