using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J11: the guns, their shots, the weapons' own scripts and their modules, LastResortWpn.</summary>
public class GunTests : Stage
{
    const int Cryo = 19, Cargo = 21, Ballistics = 23;
    readonly StageScene stage;
    readonly GameObject[] w;
    PlayerManager pm;
    WpnDataManager data;
    Text ammo, ammo2;

    /// <summary>Each weapon prefab gets its own script and sub-prefabs; each module's upgID is its weapon's row.</summary>
    public GunTests()
    {
        stage = new StageScene();
        w = stage.weapons;
        foreach (GameObject p in w.Append(stage.basicProjectile))
        {
            playerProjectile pp = p.GetComponent<playerProjectile>();
            (pp.cryoStabilized, pp.advBallistics, pp.cooldown, pp.fireSnd, pp.noAmmoSnd) = (true, true, 0.3f, 2, 9);
        }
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
        for (int i = 0; i < w.Length; i++)
            foreach (MonoBehaviour m in w[i].GetComponents<MonoBehaviour>()) m.GetType().GetField("upgID")?.SetValue(m, i);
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

    /// <summary>Starts the stage with ship 1 holding wpn1 and wpn2 at one level, the HUD's ammo texts and the modules bought.</summary>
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
        });
        pm = PlayerManager.playerManager;
        data = Object.FindObjectOfType<WpnDataManager>();
        (pm.playerWpn1, pm.playerWpn2) = (wpn1, wpn2);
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
        Assert.InRange(fired, (int)(seconds / (cooldown + 0.04f)), (int)(seconds / cooldown) + 1);
    }

    [Fact]
    public void AHeldTriggerFiresAtTheGunsRateSpendsAmmoAndTheShotsCutAnEnemysHealth()
    {
        GameObject ship = Play(0, 1);
        enHealth enemy = Enemy(ship.transform.position.x, 8f, 1f);
        Assert.Equal((360, "x360", "x180"), (pm.playerAmmo, ammo.text, ammo2.text));

        Host.SetButton("Fire1", true);
        Host.Seconds(1.8f);
        Host.SetButton("Fire1", false);
        Host.Seconds(1f);
        int fired = 360 - pm.playerAmmo;
        AssertRate(fired, 0.15f, 1.8f);
        Assert.Equal("x" + pm.playerAmmo, ammo.text);
        Assert.Equal(100000f - 30f * fired, enemy.health);
        Assert.Empty(Shots("Weapon0"));
        Assert.Equal(fired, Sounds().Count(n => n == "sfx2"));
        Assert.Empty(Host.errors);
    }
}
