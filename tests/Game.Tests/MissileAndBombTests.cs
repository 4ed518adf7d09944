using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J12: missiles and bombs.</summary>
public class MissileAndBombTests : Stage
{
    const int FireSnd = 1, NoAmmoSnd = 2, BombFireSnd = 3, BombNoAmmoSnd = 4, BombSnd = 5;
    StageScene stage;
    PlayerManager pm;
    WpnDataManager data;
    Text missileText, bombText;

    static GameObject Trigger(GameObject go, float size)
    {
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go;
    }

    /// <summary>Each missile's and bomb's own scripts and sub-prefabs, as their prefabs hold them.</summary>
    void Arm()
    {
        GameObject[] mb = stage.msleBombs;
        foreach (GameObject m in mb.Take(3))
        {
            playerProjectile p = m.GetComponent<playerProjectile>();
            (p.cooldown, p.fireSnd, p.noAmmoSnd) = (0.5f, FireSnd, NoAmmoSnd);
            m.AddComponent<destroyMsle>().criticalHeight = 14f;
        }
        startExplosion expansive = mb[0].AddComponent<startExplosion>();
        expansive.upgID = 12;
        expansive.explosion = Host.Prefab("ExpansiveExplosion");
        expansiveBlast rings = expansive.explosion.AddComponent<expansiveBlast>();
        rings.coordinates = new[] { Host.Child(rings.gameObject, "Ring1"), Host.Child(rings.gameObject, "Ring2") };
        for (int i = 0; i < 3; i++) Host.Child(rings.coordinates[i / 2], "Spot" + i).transform.localPosition = new Vector3(i - 1, 1);
        rings.blast = Trigger(Host.Prefab("ExpansiveBlast"), 0.5f);
        rings.blast.AddComponent<damageBlast>();
        rings.delaySecs = 0.1f;

        createGasCloud corrosive = mb[1].AddComponent<createGasCloud>();
        corrosive.upgID = 13;
        corrosive.gasCloud = Trigger(Host.Prefab("GasCloud"), 3f);
        corrosive.gasCloud.AddComponent<damageZone>().dmgCooldown = 0.5f;
        corrosive.gasCloud.AddComponent<timedLife>().lifeTime = 5f;

        createExplosion power = mb[2].AddComponent<createExplosion>();
        (power.upgID, power.upgBlastRadius) = (14, 2f);
        power.explosion = Host.Prefab("PowerExplosion");
        Trigger(Host.Child(power.explosion, "Blast"), 1f).AddComponent<damageBlast>();

        beamShower barrage = mb[3].AddComponent<beamShower>();
        (barrage.upgID, barrage.maxBeams, barrage.timeBetweenShots) = (15, 4, 0.1f);
        barrage.beam = StageScene.Shot("Beam", 0, "playerProjectile");
        barrage.beam.AddComponent<getBomb01Dmg>();
        barrage.beamColors = Enumerable.Range(0, 7).Select(i => new Sprite("beam" + i)).ToArray();
        barrage.cleaningBeam = Trigger(Host.Prefab("CleaningBeam"), 20f);
        barrage.cleaningBeam.AddComponent<Rigidbody2D>();
        barrage.cleaningBeam.AddComponent<cleaningWave>().speed = 10f;

        bomb2Gen wall = mb[4].AddComponent<bomb2Gen>();
        (wall.speed, wall.padding) = (10f, 1f);
        wall.bomb = Host.Prefab("FireWall");
        wall.bomb.AddComponent<Rigidbody2D>();
        Trigger(wall.bomb, 1f).GetComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        bomb02 fire = wall.bomb.AddComponent<bomb02>();
        fire.upgID = 16;
        fire.missiles = Host.Child(wall.bomb, "Missiles");
        fire.missiles.SetActive(false);

        bomb03 moab = mb[5].AddComponent<bomb03>();
        (moab.upgID, moab.sndBlastTime, moab.bombSnd) = (17, 1f, BombSnd);
        moab.bomb = Host.Prefab("MoabBlast");
        moab.bomb.AddComponent<SpriteRenderer>();
        moab.bomb.AddComponent<rmvBomb03>();
        foreach (GameObject g in new[] { rings.blast, corrosive.gasCloud, power.explosion.transform.GetChild(0).gameObject, barrage.cleaningBeam, wall.bomb, moab.bomb })
            g.layer = StageScene.PlayerShots;

        foreach (GameObject ship in stage.ships)
        {
            playerBomb launcher = ship.transform.Find("BombLauncher").GetComponent<playerBomb>();
            (launcher.fireSnd, launcher.noAmmoSnd) = (BombFireSnd, BombNoAmmoSnd);
        }
    }

    /// <summary>Starts the stage with ship 1 to 3 and the HUD counters; set() runs on the live managers before their first frame.</summary>
    void Play(int ship, Action set = null)
    {
        stage = new StageScene();
        Arm();
        // The managers come from earlier scenes, where their Start has run.
        Host.Build(TitleScene.BuildManagers);
        Host.Frames(1);
        StartScene("Game", () =>
        {
            stage.Build(ship, 0);
            pm = PlayerManager.playerManager;
            data = Object.FindObjectOfType<WpnDataManager>();
            GameObject canvas = GameObject.Find("Canvas");
            missileText = Host.Child(canvas, "Missiles").AddComponent<Text>();
            missileText.gameObject.AddComponent<MissileDsp>();
            bombText = Host.Child(canvas, "Bombs").AddComponent<Text>();
            bombText.gameObject.AddComponent<BombDsp>();
            set?.Invoke();
        });
        Host.Frames(2);
    }

    static enHealth Enemy(float x, float y, float width = 1f)
    {
        GameObject go = new GameObject("Enemy");
        go.transform.position = new Vector3(x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, 1f);
        go.AddComponent<Enemy>();
        enHealth hp = go.AddComponent<enHealth>();
        (hp.health, hp.damageTime) = (5000f, 0.1f);
        return hp;
    }

    static GameObject Shot(float x, float y)
    {
        GameObject shot = Trigger(new GameObject("EnemyShot"), 0.5f);
        shot.transform.position = new Vector3(x, y);
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<isDestructible>();
        return shot;
    }

    static string[] Sounds()
    {
        return Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots.Select(c => c.name).ToArray();
    }

    static void Press(string button)
    {
        Host.SetButton(button, true);
        Host.Frames(1);
        Host.SetButton(button, false);
    }

    [Fact]
    public void APowerMissileAndAMoabEachCutTheEnemysHealthByTheirTableDamage()
    {
        enHealth enemy = null;
        Play(3, () => enemy = Enemy(10f, 8f));
        float start = enemy.health;
        Assert.Equal(("8", "4"), (missileText.text, bombText.text));

        Press("FireMissile");
        Host.Seconds(1f);
        // The missile is also a player shot: its hit does its shot row's damage before the blast.
        float impact = data.weaponStats[2].damage[0];
        Assert.Equal(start - impact - data.msleBombStats[2].damage[0], enemy.health);
        Assert.Null(Object.FindObjectOfType<createExplosion>());

        start = enemy.health;
        Press("FireBomb");
        Host.Frames(1);
        Assert.Equal(start - data.msleBombStats[5].damage[0], enemy.health);
        Assert.Equal(5, Object.FindObjectsOfType<rmvBomb03>().Length);
        Assert.Equal(("7", "3"), (missileText.text, bombText.text));
        Assert.Empty(Host.errors);
    }

    /// <summary>Each missile at damage level 2 with its module bought, fired at an enemy.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachMissileDoesItsTableDamageAndItsModuleItsPart(int ship)
    {
        enHealth enemy = null;
        Play(ship, () =>
        {
            enemy = Enemy(10f, 8f, 3f);
            data.msleBmbUpgrades[ship - 1, 0] = 2;
            data.spcUpgrades[11 + ship] = true;
        });
        float start = enemy.health, table = data.msleBombStats[ship - 1].damage[2];
        float impact = data.weaponStats[ship - 1].damage[0];
        // Fired with the gun's trigger held: the missile passes the ship, its shield and the gun's shot.
        int ammo = pm.playerAmmo;
        Host.SetButton("Fire1", true);
        Press("FireMissile");
        Host.SetButton("Fire1", false);
        Assert.Equal(ammo - 1, pm.playerAmmo);
        float gun = data.weaponStats[pm.playerWpn1].damage[0];
        if (ship == 1)
        {
            // Three blasts at the explosion's three spots, each a third stronger with the module.
            Host.Seconds(1f);
            Assert.Equal(start - gun - impact - 3 * table * 1.33f, enemy.health, 0.01f);
            Assert.Null(Object.FindObjectOfType<expansiveBlast>());
        }
        else if (ship == 2)
        {
            while (!Object.FindObjectOfType<damageZone>()) Host.Frames(1);
            Assert.Equal(start - impact, enemy.health);
            Assert.Null(Object.FindObjectOfType<createGasCloud>());
            start -= gun;
            // The cloud hurts once a cooldown (0.5 s) while the enemy stays in it.
            Host.Seconds(0.9f);
            Assert.Equal(start - impact - 2 * table, enemy.health);
            Host.Seconds(13f);
            Assert.NotNull(Object.FindObjectOfType<damageZone>());
            Host.Seconds(1.2f);
            Assert.Null(Object.FindObjectOfType<damageZone>());
        }
        else
        {
            Host.Seconds(1f);
            Assert.Equal(start - gun - impact - table, enemy.health);
            Assert.Equal(new Vector2(2f, 2f), (Vector2)GameObject.Find("PowerExplosion(Clone)").transform.localScale);
        }
        Assert.Empty(Host.errors);
    }

    /// <summary>Each ship's bomb at damage level 1 with its module bought.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachBombDoesItsTableDamageClearsShotsAndItsModuleItsPart(int ship)
    {
        enHealth enemy = null, far = null;
        GameObject shot = null;
        Play(ship, () =>
        {
            enemy = Enemy(10f, 8f, 20f);
            far = Enemy(2f, 12f);
            shot = Shot(5f, 5f);
            Trigger(new GameObject("Shredder"), 1f).AddComponent<Shredder>().transform.position = new Vector3(10f, 14f);
            data.msleBmbUpgrades[ship + 2, 0] = 1;
            data.spcUpgrades[14 + ship] = true;
        });
        float start = enemy.health, table = data.msleBombStats[ship + 2].damage[1];
        Press("FireBomb");
        if (ship == 1)
        {
            // Four beams and half again with the module, every one crossing the wide enemy.
            Host.Seconds(2f);
            Assert.Equal(start - 6 * table, enemy.health);
            Assert.Null(Object.FindObjectOfType<beamShower>());
        }
        else if (ship == 2)
        {
            Host.Frames(1);
            bomb02 wall = Object.FindObjectOfType<bomb02>();
            Assert.True(wall.missiles.activeSelf);
            Assert.Null(Object.FindObjectOfType<bomb2Gen>());
            Host.Seconds(1f);
            Assert.Equal(start - table, enemy.health);
            Host.Seconds(0.5f);
            Assert.False(wall);
        }
        else
        {
            Host.Frames(1);
            Assert.Equal((start - table, 5000f - table), (enemy.health, far.health));
            float midX = 10f, midY = (1.2625f + 12.75f) / 2f;
            Assert.Equal(new[] { (1f, 12.75f), (1f, 1.2625f), (midX, midY), (19f, 12.75f), (19f, 1.2625f) },
                Object.FindObjectsOfType<rmvBomb03>().Select(b => (b.transform.position.x, b.transform.position.y)).OrderBy(p => p.x).ThenByDescending(p => p.y).ToArray());
            GameObject late = Shot(5f, 5f);
            Host.Seconds(1f);
            // The second blast clears shots again and shows a green blast, but hurts nobody.
            Assert.False(late);
            Assert.Equal(start - table, enemy.health);
            Color green = Object.FindObjectsOfType<SpriteRenderer>().Single(r => r.name == "MoabBlast(Clone)" && r.color != Color.white).color;
            Assert.True(green.r == 0f && green.g >= 1f && green.b == 0f);
            Assert.Equal(3, Sounds().Count(n => n == "sfx" + BombSnd));
        }
        Assert.False(shot);
        Assert.Empty(Host.errors);
    }

    /// <summary>The ship's missile ammo comes from its missile's row, its bomb ammo from its bomb's row.</summary>
    [Theory]
    [InlineData(1, 1, 2, "6", "8")]
    [InlineData(2, 2, 1, "8", "6")]
    [InlineData(3, 1, 2, "12", "8")]
    public void AmmoComesFromTheShipsMissileAndBombTiers(int ship, int missileTier, int bombTier, string missiles, string bombs)
    {
        Play(ship, () =>
        {
            data.msleBmbUpgrades[ship - 1, 1] = missileTier;
            data.msleBmbUpgrades[ship + 2, 1] = bombTier;
        });
        Assert.Equal((missiles, bombs), (missileText.text, bombText.text));
        Assert.Equal((int.Parse(missiles), int.Parse(bombs)), (pm.maxMsles, pm.maxBombs));
    }

    [Fact]
    public void HeldTriggersFireAtTheCooldownAndAnEmptyPressOnlyClicksAtTheCooldown()
    {
        Play(3);
        (pm.playerMissiles, pm.playerBombs) = (2, 1);
        TouchControl.triggerFireMissile = true;
        try { Host.Seconds(1.4f); }
        finally { TouchControl.triggerFireMissile = false; }
        // Two missiles 0.5 s apart, then a dry click; both missiles are removed above their height.
        Assert.Equal((2, 1, 0), (Sounds().Count(n => n == "sfx" + FireSnd), Sounds().Count(n => n == "sfx" + NoAmmoSnd), pm.playerMissiles));
        Host.Seconds(0.5f);
        Assert.Null(Object.FindObjectOfType<destroyMsle>());

        // One bomb on the first press; the held button then only clicks, once a cooldown (1 s).
        Host.SetButton("FireBomb", true);
        Host.Seconds(2.5f);
        Host.SetButton("FireBomb", false);
        Assert.Equal((1, 2, 0), (Sounds().Count(n => n == "sfx" + BombFireSnd), Sounds().Count(n => n == "sfx" + BombNoAmmoSnd), pm.playerBombs));
        Assert.Equal(5, Object.FindObjectsOfType<rmvBomb03>().Length);
        Assert.Equal("0", bombText.text);
        Assert.Empty(Host.errors);
    }
}
