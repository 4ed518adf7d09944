/*
 * Runs each zone's boss in a scripted stage and checks its attacks, parts and defeat. A per-zone
 * method (BA to BG) configures the boss prefab through Boss<T>, stores it in scene.units for its
 * zone, may install a watch delegate, and returns a check for later. Begin must come after that
 * method: it seeds Random, starts the Game scene built for the zone and finds the spawned Boss.
 * Play advances frames, calls watch after each one and records in peak the highest number of
 * transforms sharing each name, which the checks read. ShootDown then holds fire under the boss
 * until it is gone, while the facts at the end spawn mines, wheels, arcs and the atBF01 shield
 * straight from prefabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J15: the bosses atBA01 to atBG01, spawned by basicSpawner for their zone, their attacks and parts, their end.</summary>
public class BossesAToGTests : Stage
{
    /// <summary>
    /// Each test gets its own instance and so a fresh scene; Boss&lt;T&gt; writes into its units
    /// array and Begin builds the Game scene from it.
    /// </summary>
    readonly StageScene scene;
    /// <summary>
    /// Set by Begin and read as a bool: ShootDown stops and the theory passes only once it reads
    /// false.
    /// </summary>
    GameObject boss;
    /// <summary>The most live objects of each name seen at once during Play.</summary>
    readonly Dictionary<string, int> peak = new Dictionary<string, int>();
    /// <summary>
    /// Only Play calls it, after each frame, so it sees nothing of the frames that ShootDown runs.
    /// </summary>
    Action watch = () => { };

    public BossesAToGTests() { scene = new StageScene(); }

    /// <summary>
    /// A projectile prefab with speed 4 and a timed life of 2, plus any extra scripts passed in.
    /// </summary>
    static GameObject Shot(string name, params Type[] scripts)
    {
        GameObject go = StageScene.Part(name, scripts);
        enemyProjectile shot = go.AddComponent<enemyProjectile>();
        shot.speed = 4;
        shot.lifeIsTimed = true;
        shot.timedLife = 2;
        return go;
    }

    /// <summary>
    /// Passing active false leaves the part switched off until something calls SetActive(true) on
    /// it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float y, bool active = true)
    {
        GameObject go = Host.Child(parent, name);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>A helper fighter: atFighter with its own shot, enHealth and a simple death.</summary>
    static GameObject Fighter(string name)
    {
        GameObject go = StageScene.Part(name, typeof(atFighter), typeof(simpleExplosion));
        // The shot is named after the fighter, which lets BB and BC look up HelperAShot(Clone) or
        // HelperShot(Clone) in peak.
        go.GetComponent<atFighter>().projectile = Shot(name + "Shot");
        go.GetComponent<atFighter>().attackRate = 5;
        go.GetComponent<simpleExplosion>().explosionGO = StageScene.Part("SmallBlast");
        enHealth hp = go.AddComponent<enHealth>();
        hp.health = 10;
        hp.simpleDeath = true;
        return go;
    }

    /// <summary>The boss prefab of a zone: its script with cooldowns cd and attack rates rate, Boss, enHealth, horizontalMove, bossExplosion.</summary>
    T Boss<T>(int zone, float cd = 0.2f, float rate = 5f) where T : atFighter
    {
        GameObject go = Host.Prefab(typeof(T).Name);
        // The 4 by 2 sprite and collider give the half width of 2 that BB's lower bound of minY +
        // 2 relies on.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite("boss", 4, 2);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
        go.AddComponent<Boss>();
        go.AddComponent<enHealth>().health = 300;
        go.AddComponent<horizontalMove>().speed = 2;
        T script = go.AddComponent<T>();
        script.projectile = Shot("Bullet");
        // Public float fields named attackRate... get rate, and three-letter fields starting with
        // cd get cd: with the defaults, cd2 becomes 0.2 and attackRate3 becomes 5, while a bare cd
        // or a longer name such as cdTime is left alone.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.FieldType == typeof(float) && (f.Name.StartsWith("attackRate") || f.Name.Length == 3 && f.Name.StartsWith("cd")))
                f.SetValue(script, f.Name.StartsWith("cd") ? cd : rate);
        bossExplosion end = go.AddComponent<bossExplosion>();
        end.explosionGO = StageScene.Part("Blast");
        end.finalExplosionGO = StageScene.Part("FinalBlast");
        end.cooldown = 0.15f;
        end.explosionRate = 2;
        end.script = script;
        // This is the prefab that basicSpawner spawns once Begin builds the scene, so the zone
        // method must run before Begin.
        scene.units[zone] = go;
        return script;
    }

    /// <summary>Starts the stage in a zone with Random seeded; returns the boss that basicSpawner spawned.</summary>
    GameObject Begin(int zone, int seed)
    {
        // Seeding before the scene starts fixes the random choices for a given seed; the theory
        // pairs each zone with its own seed.
        Host.Seed(seed);
        StartScene("Game", () => scene.Build(1, zone));
        // One frame lets the spawner place the boss before the search; boss is null when none was
        // spawned.
        Host.Frames(1);
        Boss found = Object.FindObjectOfType<Boss>();
        return boss = found ? found.gameObject : null;
    }

    /// <summary>Runs seconds of play, noting the live objects of each name.</summary>
    void Play(float seconds)
    {
        // Runs seconds / frameLength frames, rounded up, so a fractional last frame still runs;
        // with a frame length of 0.02, Play(4) runs about 200 frames.
        for (int i = 0; i < seconds / Host.frameLength; i++)
        {
            Host.Frames(1);
            watch();
            // All transforms are regrouped every frame and only the maximum is kept, so a name
            // seen earlier still counts after its objects are destroyed.
            foreach (var g in Object.FindObjectsOfType<Transform>().GroupBy(t => t.name))
                peak[g.Key] = Math.Max(g.Count(), peak.GetValueOrDefault(g.Key));
        }
    }

    void Seen(params string[] names)
    {
        foreach (string name in names) Assert.True(peak.ContainsKey(name), name + " never seen");
    }

    /// <summary>Holds fire with the ship under the boss for some seconds or until the boss is gone.</summary>
    void ShootDown(float seconds = 10)
    {
        Host.SetButton("Fire1", true);
        // The ship is looked up every frame because it may be missing in some frames; it is pinned
        // at y 2 under the boss's current x.
        for (int i = 0; i < seconds / Host.frameLength && boss; i++)
        {
            GameObject ship = StageScene.Ship();
            if (ship) ship.transform.position = new Vector2(boss.transform.position.x, 2f);
            Host.Frames(1);
        }
        // Fire1 is released so later steps start with the button up.
        Host.SetButton("Fire1", false);
    }

    Action BA()
    {
        atBA01 b = Boss<atBA01>(0);
        b.spreadGO = Shot("Spread");
        b.trackingGO = Shot("Tracker", typeof(hommingMsle));
        b.laserGO = Shot("Laser", typeof(isInvulnerable));
        Child(b.gameObject, "Cannon", 0, -1).AddComponent<Animator>().gameObject.AddComponent<laserAttack>();
        return () =>
        {
            Seen("Bullet(Clone)", "Spread(Clone)", "Tracker(Clone)");
            // These are peaks at one moment: at least nine spreads and two trackers alive together
            // within the four seconds.
            Assert.True(peak["Spread(Clone)"] >= 9 && peak["Tracker(Clone)"] >= 2);
            // The attack must have left the laserTrigger parameter set; the laser is then fired
            // directly, and the spawned Laser must hang under the boss.
            Assert.True((bool)boss.GetComponentInChildren<Animator>().parameters["laserTrigger"]);
            boss.GetComponentInChildren<laserAttack>().callLaser();
            Assert.Same(boss.transform, GameObject.Find("Laser(Clone)").transform.parent);
        };
    }

    Action BB()
    {
        atBB01 b = Boss<atBB01>(1);
        b.spreadGO = Shot("Spread");
        b.bombG0 = Shot("Bomb");
        b.bombSpeed = 3;
        b.helper1 = Fighter("HelperA");
        b.helper2 = Fighter("HelperB");
        b.maxHelpers = 5;
        b.fireEffect = Child(b.gameObject, "FireEffect", 0, 1, false);
        b.warning = StageScene.Part("Warning", typeof(warningSnd));
        b.warning.GetComponent<warningSnd>().singleSnd = 13;
        b.warning.GetComponent<warningSnd>().alertSnd = 12;
        float low = 99;
        // 99 starts above any position on screen, so the first frame with a boss replaces it.
        watch = () => { if (boss) low = Math.Min(low, boss.transform.position.y); };
        return () =>
        {
            Seen("Spread(Clone)", "Bomb(Clone)", "HelperA(Clone)", "HelperB(Clone)", "Warning(Clone)", "FireEffect");
            Assert.True(peak.ContainsKey("HelperAShot(Clone)") || peak.ContainsKey("HelperBShot(Clone)"));
            // sfx13 is the clip whose number, 13, was given to the warning's singleSnd.
            Assert.Contains(Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots, c => c.name == "sfx13");
            // The ram goes down to the bottom bound plus half the boss's width.
            Assert.InRange(low, globalVars.Instance.minY + 2, globalVars.Instance.minY + 2.12f);
        };
    }

    Action BC()
    {
        atBC01 b = Boss<atBC01>(2);
        b.sweepGO = Shot("Sweep");
        b.eyeGO = Shot("Eye");
        b.eyeLockGO = Shot("EyeLock", typeof(timedHomming));
        b.spawnPnt1 = Child(b.gameObject, "ArmL", -2, 0);
        b.spawnPnt2 = Child(b.gameObject, "ArmR", 2, 0);
        b.eyePnt = Child(b.gameObject, "Eye", 0, -1);
        b.helper = Fighter("Helper");
        b.maxHelpers = 3;
        return () =>
        {
            Seen("Sweep(Clone)", "Eye(Clone)", "Helper(Clone)", "HelperShot(Clone)");
            Assert.Equal(2, peak["Helper(Clone)"]);
            // The eye lock waits for half health.
            Assert.False(peak.ContainsKey("EyeLock(Clone)"));
            // 150 damage out of 300 health leaves exactly half; Play(2) then gives the eye lock
            // two seconds and adds to the same peak table.
            boss.GetComponent<enHealth>().getDamaged(150);
            Play(2);
            Seen("EyeLock(Clone)");
        };
    }

    Action BD()
    {
        atBD01 b = Boss<atBD01>(3);
        b.flameGO = Shot("Flame");
        b.ballG0 = Shot("Ball", typeof(fireBall));
        b.maxBalls = 3;
        b.wheelGO = StageScene.Part("Wheel", typeof(moveWheel));
        b.wheelGO.GetComponent<moveWheel>().speed = 20;
        b.warnTime = 0.2f;
        b.warningG0 = StageScene.Part("WheelWarning");
        b.bombGO = Shot("Bomb");
        b.walls = StageScene.Part("Walls");
        return () =>
        {
            Seen("Flame(Clone)", "Ball(Clone)", "Wheel(Clone)", "WheelWarning(Clone)", "Bomb(Clone)");
            // Walls appear only once, and balls reach maxBalls (3) at the same moment but never
            // more.
            Assert.Equal(1, peak["Walls(Clone)"]);
            Assert.Equal(3, peak["Ball(Clone)"]);
        };
    }

    static GameObject Mine()
    {
        GameObject mine = Shot("Mine", typeof(mineHealth));
        mineHealth mh = mine.GetComponent<mineHealth>();
        mh.hp = 2;
        mh.lifeAfterDeath = 1.5f;
        mh.blastGraphic = Child(mine, "BlastGraphic", 0, 0, false);
        mh.blastDmg = Child(mine, "BlastDmg", 0, 0, false);
        BoxCollider2D blast = mh.blastDmg.AddComponent<BoxCollider2D>();
        blast.size = new Vector2(3, 3);
        blast.isTrigger = true;
        mh.blastDmg.AddComponent<blastDmg>().dmg = 20;
        return mine;
    }

    static GameObject RotChangers()
    {
        GameObject go = Host.Prefab("RotChangers");
        foreach (int side in new[] { -1, 1 })
        {
            GameObject c = Child(go, side < 0 ? "TurnRight" : "TurnLeft", 10 + side * 10, 6);
            c.AddComponent<BoxCollider2D>().size = new Vector2(2, 12);
            // Side -1 gives TurnRight at x 0 turning by -90 degrees, and side 1 gives TurnLeft at
            // x 20 turning by +90; each 2 by 12 box sits on its child at y 6.
            c.AddComponent<changeRotation>().rotation = new Vector3(0, 0, side * 90);
        }
        return go;
    }

    Action BE()
    {
        atBE01 b = Boss<atBE01>(4);
        b.mineG0 = Mine();
        b.arcGO = Shot("Arc", typeof(Rotation), typeof(canChangeRotation));
        b.arcGO.GetComponent<Rotation>().rotDegressPerSec = 90;
        b.msleG01 = Shot("MissileL");
        b.msleG02 = Shot("MissileR");
        b.msleG03 = Shot("MissileD");
        b.pod1 = Child(b.gameObject, "Pod1", -2, 0);
        b.pod2 = Child(b.gameObject, "Pod2", 2, 0);
        b.pod3 = Child(b.gameObject, "Pod3", 0, -1);
        b.rotChangers = RotChangers();
        b.warning4 = StageScene.Part("MissileWarning");
        b.smoke = StageScene.Part("Smoke");
        return () =>
        {
            Seen("Mine(Clone)", "Arc(Clone)", "MissileWarning(Clone)", "Smoke(Clone)");
            // Any one of the three missile kinds is enough; RotChangers must be placed only once.
            Assert.Contains(peak.Keys, k => k is "MissileL(Clone)" or "MissileR(Clone)" or "MissileD(Clone)");
            Assert.Equal(1, peak["RotChangers(Clone)"]);
        };
    }

    Action BF()
    {
        atBF01 b = Boss<atBF01>(5);
        b.shieldG0 = Child(b.gameObject, "BossShield", 0, 0, false);
        b.shieldG0.AddComponent<Rigidbody2D>();
        b.shieldG0.AddComponent<BoxCollider2D>().size = new Vector2(6, 4);
        b.shieldG0.GetComponent<BoxCollider2D>().isTrigger = true;
        b.shieldG0.AddComponent<destroyPlProj>();
        b.shieldDuration = 0.5f;
        b.laserG0 = Child(b.gameObject, "SweepLaser", 0, -6, false);
        b.laserG0.AddComponent<enemyProjectile>();
        b.lsrSweepSpd = 10;
        b.rEdge = new Vector2(21, 11);
        b.lEdge = new Vector2(-1, 11);
        b.center = new Vector2(10, 11);
        b.laserCtrls = Host.Prefab("LaserCtrls");
        // The centre checkpoint starts inactive with stopLaser set; the two edges, just beyond
        // lEdge and rEdge at x -1.5 and 21.5, point their center field at it.
        laserCtrl stop = Child(b.laserCtrls, "Center", 10, 11, false).AddComponent<laserCtrl>();
        stop.stopLaser = true;
        stop.center = stop.gameObject;
        foreach (float x in new[] { -1.5f, 21.5f }) Child(b.laserCtrls, "Edge", x, 11).AddComponent<laserCtrl>().center = stop.gameObject;
        // The true argument includes the inactive Center, so all three checkpoints get trigger
        // colliders.
        foreach (laserCtrl c in b.laserCtrls.GetComponentsInChildren<laserCtrl>(true)) c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        b.warning = StageScene.Part("LaserWarning");
        b.hMsleGO = Shot("HMissile", typeof(hommingMsle));
        // Six spawn points across the boss, from x -2.5 to 2.5 in steps of 1.
        for (int i = 0; i < 6; i++) b.spwnPnts[i] = Child(b.gameObject, "Pnt" + i, i - 2.5f, 0);
        b.guardBot = StageScene.Part("GuardBot", typeof(atGuardBot));
        b.guardBot.GetComponent<atGuardBot>().projectile = Shot("GuardShot");
        b.guardBot.GetComponent<atGuardBot>().attackRate = 2;
        b.maxHelpers = 2;
        bool swept = false;
        watch = () =>
        {
            atBF01 live = boss.GetComponent<atBF01>();
            // The laser is on only on the way from an edge checkpoint to the centre one, with horizontalMove held.
            if (live.laserG0.activeSelf) Assert.True(live.moveC && !boss.GetComponent<horizontalMove>().canMove);
            // Latches true once the laser has been seen on in any frame.
            swept |= live.laserG0.activeSelf;
        };
        return () =>
        {
            Seen("BossShield", "SweepLaser", "Center", "LaserWarning(Clone)", "HMissile(Clone)", "GuardBot(Clone)", "GuardShot(Clone)");
            Assert.Equal(1, peak["LaserCtrls(Clone)"]);
            Assert.Equal(2, peak["GuardBot(Clone)"]);
            Assert.True(swept);
        };
    }

    Action BG()
    {
        // A cd of 0.1 instead of the default 0.2 puts every cd field, cd2 among them, at 0.1 s.
        atBG01 b = Boss<atBG01>(6, 0.1f);
        b.twinBeamsGO = Child(b.gameObject, "TwinBeams", 0, -6, false);
        b.beamLife = 0.5f;
        b.warningGO = StageScene.Part("BeamWarning");
        b.mGunG0 = Shot("MGun");
        b.mGunPods = new[] { Child(b.gameObject, "MPodL", -1, -1), Child(b.gameObject, "MPodR", 1, -1) };
        b.chaserMsleGO = Shot("Chaser", typeof(timedHomming));
        b.sGunG0 = Shot("SideShot");
        b.sGunPods = new[] { Child(b.gameObject, "SPodL", -2, 0), Child(b.gameObject, "SPodR", 2, 0) };
        bool beamsOn = false, beamsOff = false, gunTooSoon = false;
        int guns = 0, frame = 0, fired = -99;
        watch = () =>
        {
            // The machine gun fires again only after its cd2 lock (5 frames).
            int n = Object.FindObjectsOfType<Transform>().Count(t => t.name == "MGun(Clone)");
            // A rise in the count marks a new burst and is compared with the last rise: rises at
            // frames 8 and 12 are 4 frames apart and set gunTooSoon; fired starts at -99 so the
            // first rise never does.
            if (n > guns) (gunTooSoon, fired) = (gunTooSoon || frame - fired < 5, frame);
            (guns, frame) = (n, frame + 1);
            // While the beams are on the boss sweeps with the basic move; they go off after beamLife.
            bool lit = boss.transform.Find("TwinBeams").gameObject.activeSelf;
            if (lit) Assert.True(boss.GetComponent<horizontalMove>().hasBasicMove);
            // beamsOff is updated before beamsOn, so it needs the beams lit in an earlier frame
            // and then dark.
            beamsOff |= beamsOn && !lit;
            beamsOn |= lit;
        };
        return () =>
        {
            Seen("TwinBeams", "BeamWarning(Clone)", "MGun(Clone)", "Chaser(Clone)", "SideShot(Clone)");
            // The beam warning is placed under the boss, so it follows the boss's moves.
            Assert.Same(boss.transform, GameObject.Find("BeamWarning(Clone)").transform.parent);
            Assert.True(beamsOff);
            Assert.False(gunTooSoon);
        };
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 1)]
    [InlineData(2, 1)]
    [InlineData(3, 1)]
    [InlineData(4, 1)]
    [InlineData(5, 3)]
    [InlineData(6, 35)]
    public void BossOfItsZoneLaunchesItsAttacksAndFallsToTheShipsShots(int zone, int seed)
    {
        // The zone's method runs before Begin, because the prefab it fills in is the one the
        // spawner uses; its check runs after four seconds of Play.
        Action check = new Func<Action>[] { BA, BB, BC, BD, BE, BF, BG }[zone]();
        Begin(zone, seed);
        Play(4);
        check();
        ShootDown();
        // After ShootDown the boss must be gone, exactly one FinalBlast from bossExplosion must be
        // left, entry 3 of the zone's row in zoneStatus must be set and no error may have been
        // logged.
        Assert.False(boss);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "FinalBlast(Clone)");
        Assert.True(Object.FindObjectOfType<ZoneManager>().zoneStatus[zone, 3]);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void ARoundWaitsForTheCooldownOfTheAttackItKeeps(int zone)
    {
        // Only the prefab setup is needed here, with the default cd 0.2 and rate 5; the returned
        // check is thrown away.
        new Func<Action>[] { BA, BB, BC, BD, BE, BF, BG }[zone]();
        Begin(zone, 1);
        Assert.InRange(RoundGap(boss.GetComponent<atFighter>(), 5), 5, 250); // 0.1 s or more apart
    }

    static GameObject Spawn(GameObject prefab, float x, float y, float vx = 0, float vy = 0)
    {
        GameObject go = Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
        // The prefab needs a Rigidbody2D for the velocity to be set.
        go.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
        return go;
    }

    [Fact]
    public void MinesBlowOnTheirSecondHitOrNearTheBottomAndTheBlastHitsTheShipOnce()
    {
        Begin(7, 0);
        Host.Seconds(1.1f); // the ship's spawn invulnerability
        PlayerManager pm = PlayerManager.playerManager;
        float shields = pm.playerShields;
        GameObject prefab = Mine();
        // With timed life off, the mines last until they blow; lifeAfterDeath of 0.5 lets the
        // first one vanish within the 0.6 s that follow its second hit.
        prefab.GetComponent<enemyProjectile>().lifeIsTimed = false;
        prefab.GetComponent<mineHealth>().lifeAfterDeath = 0.5f;
        prefab.GetComponent<mineHealth>().invisColor = Color.clear;
        mineHealth shotMine = Spawn(prefab, 4, 8).GetComponent<mineHealth>();
        // A shot from the first weapon prefab, two units below the mine.
        Spawn(scene.weapons[0], 4, 6);
        Host.Seconds(0.3f);
        // After one hit of the two the mine needs, the blast is still off.
        Assert.False(shotMine.blastGraphic.activeSelf);
        Spawn(scene.weapons[0], 4, 6);
        Host.Seconds(0.3f);
        Assert.True(shotMine.blastGraphic.activeSelf && shotMine.blastDmg.activeSelf);
        Assert.Equal(Color.clear, shotMine.GetComponent<SpriteRenderer>().color);
        Assert.Equal(shields, pm.playerShields);
        Host.Seconds(0.3f);
        Assert.False(shotMine);

        // Set falling at 4 units a second from y 4, so it is near the bottom after 0.6 s and blows
        // without being hit.
        mineHealth falling = Spawn(prefab, 11.5f, 4, 0, -4).GetComponent<mineHealth>();
        Host.Seconds(0.6f);
        Assert.True(falling.blastDmg.activeSelf);
        // Shields drop by exactly the blastDmg value of 20, and the extra 1.5 s shows that the
        // blast hits only once.
        Assert.Equal(shields - 20, pm.playerShields);
        Host.Seconds(1.5f);
        Assert.Equal(shields - 20, pm.playerShields);
        Assert.False(falling);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WheelsAndArcsFollowTheirCourse()
    {
        Begin(7, 0);
        GameObject wheel = StageScene.Part("Wheel", typeof(moveWheel));
        wheel.GetComponent<moveWheel>().speed = 20;
        wheel.GetComponent<moveWheel>().duration = 0.5f;
        // Both wheels start 12 units outside x 0 and x 20; right is set only on the left-hand
        // wheel, which heads right.
        GameObject toRight = Spawn(wheel, -12, 6), toLeft = Spawn(wheel, 32, 6);
        toRight.GetComponent<moveWheel>().right = true;
        Object.Instantiate(RotChangers());
        GameObject arc = Shot("Arc", typeof(canChangeRotation));
        // arcL heads left into TurnRight at x 0 and arcR heads right into TurnLeft at x 20, while
        // plain has no canChangeRotation and keeps its heading.
        GameObject arcL = Spawn(arc, 3, 8, -4), arcR = Spawn(arc, 17, 8, 4), plain = Spawn(Shot("Plain"), 17, 10, 4);
        Host.Seconds(0.8f);
        Assert.Equal(new Vector3(0, 6), toRight.transform.position);
        Assert.Equal(new Vector3(20, 6), toLeft.transform.position);
        // The -90 degree turn reads back as 270 in eulerAngles, compared to two decimal places.
        Assert.Equal(270, arcL.transform.eulerAngles.z, 2);
        Assert.Equal(90, arcR.transform.eulerAngles.z, 2);
        Assert.Equal(0, plain.transform.eulerAngles.z);
        Host.Seconds(0.5f);
        // After stopping at x 0 and x 20, the wheels head back out past where they came in and are
        // destroyed before the last wait ends.
        Assert.True(toRight.transform.position.x < 0 && toLeft.transform.position.x > 20);
        Host.Seconds(0.7f);
        Assert.False(toRight || toLeft);
    }

    [Fact]
    public void ShieldOfAtBF01TakesTheShipsShotsInsteadOfTheBoss()
    {
        // Only the prefab setup from BF is needed; its check is not run.
        BF();
        Begin(5, 1);
        boss.GetComponent<atBF01>().enabled = false; // no attack loop: the shield is raised here as activateShield does
        enHealth health = boss.GetComponent<enHealth>();
        GameObject shield = boss.transform.Find("BossShield").gameObject;
        shield.SetActive(true);
        ShootDown(1.5f);
        // Health still at 300 means no shot reached the boss while the shield was up.
        Assert.Equal(300, health.health);
        shield.SetActive(false);
        ShootDown(1);
        Assert.True(health.health < 300);
    }
}
