using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J12: missiles and bombs.</summary>
public class MissileAndBombTests : Stage
{
    const int FireSnd = 1, NoAmmoSnd = 2, BombSnd = 5;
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
        for (int i = 0; i < 3; i++) Host.Child(rings.coordinates[i / 2], "Spot" + i).transform.localPosition = new Vector3(i - 1, 0);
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

        foreach (GameObject ship in stage.ships)
        {
            playerBomb launcher = ship.transform.Find("BombLauncher").GetComponent<playerBomb>();
            (launcher.fireSnd, launcher.noAmmoSnd) = (FireSnd, NoAmmoSnd);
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
}
