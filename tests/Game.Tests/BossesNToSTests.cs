/*
 * Builds bosses for zones 13 to 18 through Boss<T>, which gives them a common body and writes them
 * into stage.units; each test then fills the boss's own fields before Play<T> starts the "Game"
 * scene inside four Shredder triggers. Watch steps frames, calling a probe after each, and counts
 * the distinct objects seen under each name. The tests assert on those counts, then ShootDown
 * steers the ship and fires until the boss ends and its zone is marked complete. The later tests
 * drive shared parts directly: ice walls, ice bombs, laser pods, the tri-laser row, the black
 * hole, throwers and uShot. The stage is created per test in the constructor, so every prefab must
 * be set up before Play builds the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J15, bosses atBN01 to atBS01 (zones 13 to 18), each spawned by basicSpawner as its zone's unit.</summary>
public class BossesNToSTests : Stage
{
    readonly StageScene stage;

    public BossesNToSTests() { stage = new StageScene(); }

    /// <summary>A placeholder enemy shot of this speed with the given scripts.</summary>
    static GameObject Shot(string name, float speed, params Type[] scripts)
    {
        // Other code here reads a BoxCollider2D, Rigidbody2D and SpriteRenderer from objects made
        // by Part. Speed 0 is used for lasers and flames.
        GameObject go = StageScene.Part(name, scripts);
        enemyProjectile p = go.AddComponent<enemyProjectile>();
        p.speed = speed;
        p.damage = 1;
        return go;
    }

    /// <summary>A child of a prefab at a local position, hidden unless active.</summary>
    static GameObject Pod(GameObject parent, string name, float x = 0f, float y = -1f, bool active = true)
    {
        // By default the pod sits 1 unit below its parent.
        GameObject go = Host.Child(parent, name);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>units[zone]: the boss script T with Boss, enHealth, bossExplosion and horizontalMove, 3 units wide.</summary>
    T Boss<T>(int zone, float cd) where T : atFighter
    {
        // The prefab is named after the script type, for example "atBN01". Its box is widened to 3
        // by 2.
        GameObject boss = StageScene.Part(typeof(T).Name);
        boss.GetComponent<BoxCollider2D>().size = new Vector2(3f, 2f);
        horizontalMove move = boss.AddComponent<horizontalMove>();
        // Basic movement runs at speed 2. The atBR01 test checks that the speed returns to 2 after
        // side firing.
        move.hasBasicMove = true;
        move.speed = 2f;
        boss.AddComponent<Boss>();
        enHealth health = boss.AddComponent<enHealth>();
        // The boss starts with 150 health; the black-hole test counts its half-health point from
        // this.
        health.health = 150f;
        health.damageTime = 0.1f;
        T script = boss.AddComponent<T>();
        script.attackRate = 5f;
        // Reflection sets the four public fields cd1 to cd4 by name. Type.GetField returns null
        // for a missing or non-public field, and SetValue then throws.
        foreach (string f in new[] { "cd1", "cd2", "cd3", "cd4" }) typeof(T).GetField(f).SetValue(script, cd);
        bossExplosion end = boss.AddComponent<bossExplosion>();
        end.explosionGO = StageScene.Part("Explosion");
        end.finalExplosionGO = StageScene.Part("FinalExplosion");
        end.cooldown = 0.2f;
        end.explosionRate = 2;
        end.script = script;
        // Writing to units at this zone's index is what makes the stage spawn this boss.
        stage.units[zone] = boss;
        return script;
    }

    /// <summary>Starts the stage of the zone, framed by Shredders, with Random seeded; returns its live T (the boss).</summary>
    T Play<T>(int zone, int seed) where T : Component
    {
        // The seed is set before the scene builds, so the boss's random choices repeat from run to
        // run.
        Host.Seed(seed);
        StartScene("Game", () =>
        {
            stage.Build(1, zone);
            // Each Vector4 holds x, y, width and height. Bars at y 17 and -5 are 60 wide, bars at
            // x -22 and 42 are 30 tall, and all are centred on x 10 or y 6.
            foreach (Vector4 r in new[] { new Vector4(10f, 17f, 60f, 2f), new Vector4(10f, -5f, 60f, 2f), new Vector4(-22f, 6f, 2f, 30f), new Vector4(42f, 6f, 2f, 30f) })
            {
                GameObject edge = new GameObject("Shredder", typeof(Shredder));
                edge.transform.position = new Vector3(r.x, r.y);
                edge.AddComponent<BoxCollider2D>().size = new Vector2(r.z, r.w);
                edge.GetComponent<BoxCollider2D>().isTrigger = true;
            }
        });
        // Two frames let the spawner place the boss before it is looked up. T can also be
        // PlayerShip when zone 0 is built only for the player.
        Host.Frames(2);
        return Object.FindObjectOfType<T>();
    }

    /// <summary>Runs seconds of play, calling each after every frame; counts the clones of each name that showed up.</summary>
    static Dictionary<string, int> Watch(float seconds, Action each = null)
    {
        HashSet<GameObject> seen = new HashSet<GameObject>();
        // The loop runs while i < seconds / frameLength, so a fractional frame count rounds up to
        // one more frame.
        for (int i = 0; i < seconds / Host.frameLength; i++)
        {
            Host.Frames(1);
            each?.Invoke();
            // A set of GameObjects counts each instance once, however many frames it lives.
            // Children and scene objects are counted too.
            foreach (Transform t in Object.FindObjectsOfType<Transform>()) seen.Add(t.gameObject);
        }
        // Counts are keyed by name with "(Clone)" removed, so prefab clones group under their
        // prefab name.
        return seen.GroupBy(g => g.name.Replace("(Clone)", "")).ToDictionary(g => g.Key, g => g.Count());
    }

    /// <summary>The player steers under the boss and holds fire until it ends through bossExplosion and its zone is completed.</summary>
    static void ShootDown(Component boss, int zone)
    {
        GameObject go = boss.gameObject;
        Host.SetButton("Fire1", true);
        // Up to 1000 frames. The loop stops as soon as Unity reports the boss destroyed.
        for (int i = 0; i < 1000 && go; i++)
        {
            float dx = go.transform.position.x - StageScene.Ship().transform.position.x;
            // The ship stays still within 0.3 units of the boss's x; otherwise it steers at full
            // axis toward the boss.
            Host.SetAxisRaw("Horizontal", Math.Abs(dx) < 0.3f ? 0f : Math.Sign(dx));
            Host.Frames(1);
        }
        Assert.False(go);
        // Both the FinalExplosion clone and zone column 3 show that the boss ended through
        // bossExplosion.
        Assert.True(GameObject.Find("FinalExplosion(Clone)"));
        Assert.True(Object.FindObjectOfType<ZoneManager>().zoneStatus[zone, 3]);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BN01RainsAsteroidsSpreadsHalosAndAShadow()
    {
        atBN01 b = Boss<atBN01>(13, 0.2f);
        GameObject p = b.gameObject;
        b.spreadGO = Shot("Spread", 6f);
        b.asteroidGO = Shot("Asteroid", 4f);
        b.haloG0 = Shot("Halo", 5f);
        b.shadowGO = Shot("Shadow", 3f);
        b.spreadPod = Pod(p, "SpreadPod");
        b.haloPod = Pod(p, "HaloPod");
        b.shadowPod = Pod(p, "ShadowPod");
        b.asteroidPod = Pod(p, "AsteroidPod", 0f, 2f);
        b.warning = StageScene.Part("Warning", typeof(warningSnd));
        b.glow = Pod(p, "Glow", active: false);
        b.attackRate2 = b.attackRate3 = 6f;
        b.warnTime = 0.5f;
        // Boss<T> and the field setup above must come before this call, because Play builds the
        // scene from stage.units.
        atBN01 boss = Play<atBN01>(13, 6);

        int glowing = 0;
        Dictionary<string, int> seen = Watch(5f, () => glowing += boss.glow.activeSelf ? 1 : 0);
        // The Spread count must be a positive multiple of seven.
        Assert.True(seen["Spread"] >= 7 && seen["Spread"] % 7 == 0);
        Assert.True(seen["Asteroid"] > 0 && seen["Halo"] > 0);
        // Each shadow must have had a warning, and the glow must have shown on at least 24 frames.
        Assert.True(seen["Shadow"] > 0 && seen["Warning"] >= seen["Shadow"] && glowing >= 24);
        ShootDown(boss, 13);
    }

    [Fact]
    public void BO01DropsIceBallsWallsDiamondsAndASplittingBomb()
    {
        atBO01 b = Boss<atBO01>(14, 0.3f);
        GameObject p = b.gameObject;
        b.iceBallGO = Shot("IceBall", 4f, typeof(fireBall));
        b.iceBarrierGO = IceWall();
        b.diamondGO = Shot("Diamond", 6f);
        b.bombGO = IceBomb();
        b.warn = StageScene.Part("Warning", typeof(warningSnd));
        b.walls = Host.Prefab("Walls");
        b.iceWallGenPnt = Pod(p, "IceWallGenPnt", 0f, 2f);
        b.spreadOrigin = Pod(p, "SpreadOrigin");
        b.attackRate2 = 4f;
        b.maxBalls = 2;
        b.maxWalls = 2;
        atBO01 boss = Play<atBO01>(14, 14);

        int balls = 0;
        // balls tracks the peak count of live fireBall components. IceBall is the only fireBall
        // here, so the peak must stay within maxBalls, which is 2.
        Dictionary<string, int> seen = Watch(5f, () => balls = Math.Max(balls, Object.FindObjectsOfType<fireBall>().Length));
        // The Walls prefab must appear exactly once in the 5 seconds.
        Assert.Equal(1, seen["Walls"]);
        Assert.True(seen["IceBall"] > 0 && balls <= 2 && seen["IceWall"] > 0);
        // The Diamond count must be a positive multiple of eleven.
        Assert.True(seen["Diamond"] >= 11 && seen["Diamond"] % 11 == 0);
        // The bomb must have split into both ShardL and ShardR.
        Assert.True(seen["IceBomb"] > 0 && seen["ShardL"] > 0 && seen["ShardR"] > 0);
        ShootDown(boss, 14);
    }

    /// <summary>An ice wall that shatters into three shards, each from its spawn point.</summary>
    static GameObject IceWall()
    {
        GameObject wall = Shot("IceWall", 2f, typeof(iceBarrier));
        iceBarrier ice = wall.GetComponent<iceBarrier>();
        ice.shard = Shot("IceShard", 5f);
        ice.fadeFactor = 0.1f;
        ice.breakPnt = 0.25f;
        ice.life = 0.5f;
        // The three spawn points sit at local x -1, 0 and 1, one shard per point.
        ice.spawnPnts = new[] { Pod(wall, "Pnt1", -1f, 0f), Pod(wall, "Pnt2", 0f, 0f), Pod(wall, "Pnt3", 1f, 0f) };
        return wall;
    }

    /// <summary>A bomb that splits at y 8 into two shards that turn sideways at y 6.</summary>
    static GameObject IceBomb()
    {
        GameObject bomb = Shot("IceBomb", 4f, typeof(iceBomb));
        iceBomb split = bomb.GetComponent<iceBomb>();
        // The bomb uses threshold 8 and the shards use 6. Only ShardL sets moveLeft, so ShardR
        // keeps its default.
        split.heightUmbral = 8f;
        split.shardL = Shot("ShardL", 3f, typeof(moveSideways));
        split.shardR = Shot("ShardR", 3f, typeof(moveSideways));
        split.shardL.GetComponent<moveSideways>().moveLeft = true;
        split.shardL.GetComponent<moveSideways>().heightUmbral = split.shardR.GetComponent<moveSideways>().heightUmbral = 6f;
        return bomb;
    }

    /// <summary>atBP01 with its gun, tri-laser row (spawnLaser, timedDisable), glow and laser pods.</summary>
    void BP01()
    {
        atBP01 b = Boss<atBP01>(15, 0.4f);
        GameObject p = b.gameObject;
        b.gunGO = Shot("Gun", 6f);
        // The row starts hidden. spawnLaser gives it one DmgLaser and two Lasers at the offsets in
        // dirs, and timedDisable hides it after 0.5 s.
        b.triLaserG0 = Pod(p, "TriLaser", active: false);
        spawnLaser row = b.triLaserG0.AddComponent<spawnLaser>();
        row.dmgLaser = Shot("DmgLaser", 0f);
        row.laser = StageScene.Part("Laser");
        row.height = -5f;
        row.dirs = new[] { 0f, -3f, 3f };
        b.triLaserG0.AddComponent<timedDisable>().lifeTime = 0.5f;
        b.gunPod = Pod(p, "GunPod");
        b.warning = StageScene.Part("Warning", typeof(warningSnd));
        b.glow = Pod(p, "Glow", active: false);
        b.laserPods = LaserPods();
        b.warnTime = 0.3f;
    }

    [Fact]
    public void BP01FiresItsGunATriLaserAndSweepsItsPods()
    {
        BP01();
        atBP01 boss = Play<atBP01>(15, 15);

        // Sorting by name puts laserPodL first and laserPodR second.
        laserPod[] pods = Object.FindObjectsOfType<laserPod>().OrderBy(l => l.name).ToArray();
        // far[0] tracks the rightmost x of the left pod and far[1] the leftmost x of the right
        // pod. They start at 2 and 18.
        float[] far = { 2f, 18f };
        float tilt = 0f;
        Dictionary<string, int> seen = Watch(5f, () =>
        {
            far[0] = Math.Max(far[0], pods[0].transform.position.x);
            far[1] = Math.Min(far[1], pods[1].transform.position.x);
            // localRotation.z is the quaternion component, sin(angle / 2), so the 0.35 asserted
            // below means a turn of about 41°.
            foreach (laserPod pod in pods) tilt = Math.Max(tilt, Math.Abs(pod.transform.localRotation.z));
        });
        Assert.True(seen["Gun"] > 0 && seen["Warning"] > 0);
        // Each DmgLaser must come with exactly two Lasers.
        Assert.True(seen["DmgLaser"] > 0 && seen["Laser"] == 2 * seen["DmgLaser"]);
        // At least one pod must reach the centre at x 10, and some pod must have turned.
        Assert.True((far[0] >= 10f || far[1] <= 10f) && tilt >= 0.35f);
        ShootDown(boss, 15);
    }

    /// <summary>The pods prefab: laserPodL and laserPodR 8 units either side, each with a hidden beam.</summary>
    static GameObject LaserPods()
    {
        GameObject pods = Host.Prefab("LaserPods");
        foreach (string side in new[] { "L", "R" })
        {
            // The left pod sits 8 units left of the LaserPods prefab and the right pod 8 units
            // right.
            laserPod pod = Pod(pods, "laserPod" + side, side == "L" ? -8f : 8f, 0f).AddComponent<laserPod>();
            pod.beam = Pod(pod.gameObject, "Beam", active: false);
            pod.moveSpeed = 20f;
            pod.rotationDelta = 120f;
        }
        return pods;
    }

    /// <summary>atBQ01 with its beam, tracker, zigzags, black hole and pods.</summary>
    void BQ01()
    {
        atBQ01 b = Boss<atBQ01>(16, 0.4f);
        GameObject p = b.gameObject;
        b.beamGO = Shot("Beam", 8f);
        b.trackerGO = Shot("Tracker", 4f, typeof(timedHomming));
        b.zigZagLGO = Shot("ZigZag", 4f);
        // Both zigzags share the name "ZigZag", so Watch counts them together.
        b.zigZagRGO = Shot("ZigZag", 4f);
        b.bHoleGO = Shot("BlackHole", 3f, typeof(blackHole));
        b.bHoleGO.GetComponent<blackHole>().suckSpeed = 3f;
        // This overrides the 0.4 that Boss<T> set. The black-hole test expects 2 to halve to 1.
        b.cd4 = 2f;
        b.laserPod = Pod(p, "LaserPod");
        b.bHolePod = Pod(p, "BHolePod", 2f);
        b.warning = StageScene.Part("Warning", typeof(warningSnd));
        b.glow = Pod(p, "Glow", active: false);
        b.attackRate2 = 5f;
        b.warnTime = 0.3f;
    }

    [Fact]
    public void BQ01FiresBeamsTrackersZigZagsAndABlackHole()
    {
        BQ01();
        atBQ01 boss = Play<atBQ01>(16, 16);

        // Nine seconds give the slower attacks of this boss time to appear.
        Dictionary<string, int> seen = Watch(9f);
        Assert.True(seen["Beam"] > 0 && seen["Tracker"] > 0);
        Assert.True(seen["ZigZag"] > 0 && seen["Warning"] >= seen["ZigZag"] && seen["BlackHole"] > 0);
        ShootDown(boss, 16);
    }

    [Fact]
    public void BR01LaunchesTrackersThrowersAndInsects()
    {
        atBR01 b = Boss<atBR01>(17, 0.4f);
        GameObject p = b.gameObject;
        b.insectGO = Shot("Insect", 3f);
        b.insectHeight = Pod(p, "InsectHeight", 0f, 2f);
        b.sideThrowersGO = Pod(p, "SideThrowers", active: false);
        Thrower(Pod(b.sideThrowersGO, "ThrowerL", -2f), "SideFlame");
        Thrower(Pod(b.sideThrowersGO, "ThrowerR", 2f), "SideFlame");
        b.mainThrowerGO = Thrower(Pod(p, "MainThrower", active: false), "MainFlame");
        b.trackerGO = Shot("Tracker", 4f, typeof(timedHomming));
        b.shieldGO = Pod(p, "Shield", active: false);
        b.warning = StageScene.Part("Warning", typeof(warningSnd));
        b.glowSide = Pod(p, "GlowSide", active: false);
        b.glowMain = Pod(p, "GlowMain", active: false);
        // Six missile pods at local x -2.5 to 2.5, one unit apart.
        b.mslePods = Enumerable.Range(0, 6).Select(i => Pod(p, "MslePod" + i, i - 2.5f)).ToArray();
        b.attackRate = 8f;
        b.warnSideTime = b.warnMainTime = 0.3f;
        b.sideDuration = b.mainDuration = 1f;
        b.shieldDelay = 0.5f;
        b.sideFireSpeed = 1f;
        atBR01 boss = Play<atBR01>(17, 17);

        horizontalMove move = boss.GetComponent<horizontalMove>();
        bool shielded = false;
        Dictionary<string, int> seen = Watch(6f, () =>
        {
            // While the side throwers show, the boss must move at sideFireSpeed 1 without basic
            // movement. Otherwise the shield must be hidden and basic movement on.
            if (boss.sideThrowersGO.activeSelf) Assert.True(move.speed == 1f && !move.hasBasicMove);
            else Assert.True(!boss.shieldGO.activeSelf && move.hasBasicMove);
            // The speed must be back to 2 whenever neither the side throwers nor their glow show.
            if (!boss.sideThrowersGO.activeSelf && !boss.glowSide.activeSelf) Assert.Equal(2f, move.speed);
            shielded |= boss.shieldGO.activeSelf;
        });
        Assert.True(seen["Tracker"] > 0 && seen["Insect"] > 0);
        Assert.True(seen["SideFlame"] > 0 && shielded && seen["MainFlame"] > 0);
        ShootDown(boss, 17);
    }

    /// <summary>A thrower that spawns a flame (falling at 8) every 0.1 s while it shows.</summary>
    static GameObject Thrower(GameObject go, string flame)
    {
        rptdSpawn spawn = go.AddComponent<rptdSpawn>();
        // The flame spawns at speed 0, and speedUp gives it an initial speed of 8. A new flame
        // comes every 0.1 s.
        spawn.GO = Shot(flame, 0f, typeof(speedUp));
        spawn.GO.GetComponent<speedUp>().initSpeed = 8f;
        spawn.spawnDelay = 0.1f;
        return go;
    }

    [Fact]
    public void BS01ThrowsBladesLasersUShotsAndCharges()
    {
        atBS01 b = Boss<atBS01>(18, 0.4f);
        GameObject p = b.gameObject;
        // Rotation starts disabled. The test expects it enabled exactly while the wind swoosh
        // shows.
        p.AddComponent<Rotation>().rotDegressPerSec = 720f;
        p.GetComponent<Rotation>().enabled = false;
        b.bladeGO = Shot("Blade", 4f, typeof(fireBall));
        b.laserGO = Shot("Laser", 6f);
        b.uShotGO = Shot("UShot", 3f, typeof(uShot));
        b.uShotGO.GetComponent<uShot>().wideness = 4f;
        b.uShotGO.GetComponent<uShot>().hSpeed = 4f;
        b.warning = StageScene.Part("Warning", typeof(warningSnd));
        b.glow = Pod(p, "Glow", active: false);
        b.blade1Pod = Pod(p, "Blade1Pod", -1f);
        b.blade2Pod = Pod(p, "Blade2Pod", 1f);
        b.laser1Pod = Pod(p, "Laser1Pod", -1f);
        b.laser2Pod = Pod(p, "Laser2Pod", 1f);
        b.wallGO = Host.Prefab("Wall");
        // Both charge routes share this path object, which carries simpleDetach. Each route adds
        // its own Down and Home pods.
        GameObject path = Pod(p, "ChargePath", 0f, 0f);
        path.AddComponent<simpleDetach>();
        b.chargeL = Charge(Pod(p, "ChargeL", 0f, 0f, false), Pod(path, "L1", -6f, -5f), Pod(path, "Down", 0f, -8f), Pod(path, "Home", 0f, 0f));
        b.chargeR = Charge(Pod(p, "ChargeR", 0f, 0f, false), Pod(path, "R1", 6f, -5f), Pod(path, "Down", 0f, -8f), Pod(path, "Home", 0f, 0f));
        b.windSwooshGO = Pod(p, "WindSwoosh", active: false);
        b.attackRate2 = 3f;
        b.warnTime = 0.3f;
        b.maxBlades = 2;
        atBS01 boss = Play<atBS01>(18, 18);

        // lowest starts at 11 and must drop to 3.01 or below, so a charge has to take the boss
        // down.
        float lowest = 11f;
        Dictionary<string, int> seen = Watch(6f, () =>
        {
            lowest = Math.Min(lowest, boss.transform.position.y);
            // The wind swoosh must show exactly when the boss cannot move.
            Assert.True(boss.windSwooshGO.activeSelf != boss.GetComponent<horizontalMove>().canMove);
            Assert.Equal(boss.windSwooshGO.activeSelf, boss.GetComponent<Rotation>().enabled);
        });
        Assert.Equal(1, seen["Wall"]);
        // The Laser count must be even, and Wall must appear exactly once.
        Assert.True(seen["Blade"] > 0 && seen["Laser"] > 0 && seen["Laser"] % 2 == 0 && seen["UShot"] > 0);
        Assert.True(seen["Warning"] > 0 && lowest <= 3.01f);
        ShootDown(boss, 18);
    }

    /// <summary>A hidden charge path over these waypoints.</summary>
    static GameObject Charge(GameObject go, params GameObject[] waypoints)
    {
        spcWaypointFollow follow = go.AddComponent<spcWaypointFollow>();
        // The follower visits the waypoints in the order given, at speed 0.3.
        follow.waypoints = waypoints.Select(w => w.transform).ToArray();
        follow.speed = 0.3f;
        return go;
    }

    /// <summary>The live clones of the prefab of this name.</summary>
    static GameObject[] Live(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name + "(Clone)").ToArray();
    }

    [Fact]
    public void IceWallsBreakOnTheFourthHitAndIceBombsSplitIntoShardsThatTurnSideways()
    {
        // Both prefabs are built before Play. Zone 0 with seed 0 starts the scene, and the lookup
        // returns the player ship.
        GameObject wallPrefab = IceWall(), bombPrefab = IceBomb();
        Play<PlayerShip>(0, 0);
        // The wall sits at (3, 8). Each hit is a player weapon spawned 2 units below it, with 0.3
        // s between hits.
        GameObject wall = Object.Instantiate(wallPrefab, new Vector3(3f, 8f), Quaternion.identity);
        for (int hit = 0; hit < 4; hit++)
        {
            // The collider must stay enabled before each of the four hits and be disabled after
            // the fourth.
            Assert.True(wall.GetComponent<BoxCollider2D>().enabled);
            Object.Instantiate(stage.weapons[0], new Vector3(3f, 6f), Quaternion.identity);
            Host.Seconds(0.3f);
        }
        Assert.False(wall.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0f, wall.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(3, Live("IceShard").Length);
        // Three shards must fall at y speed -5, each with some sideways speed.
        Assert.All(Live("IceShard"), s => Assert.True(s.GetComponent<Rigidbody2D>().velocity.y == -5f && s.GetComponent<Rigidbody2D>().velocity.x != 0f));
        Host.Seconds(0.3f);
        // The wall must be destroyed within another 0.3 s.
        Assert.False(wall);

        GameObject bomb = Object.Instantiate(bombPrefab, new Vector3(15f, 9f), Quaternion.identity);
        // The bomb starts at y 9 moving down at 4, so it passes y 8 after 0.25 s and must have
        // split by 0.4 s.
        bomb.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -4f);
        Host.Seconds(0.4f);
        Assert.False(bomb);
        Rigidbody2D left = Live("ShardL").Single().GetComponent<Rigidbody2D>(), right = Live("ShardR").Single().GetComponent<Rigidbody2D>();
        // The shards start diagonally at (∓3, -3). About 0.8 s later, below y 6, they must move
        // only sideways.
        Assert.True(left.velocity == new Vector2(-3f, -3f) && right.velocity == new Vector2(3f, -3f));
        Host.Seconds(0.8f);
        Assert.True(left.velocity == new Vector2(-3f, 0f) && right.velocity == new Vector2(3f, 0f));
        // The left shard must stay left of x 13 and the right shard right of x 17.
        Assert.True(left.position.y > 5.9f && left.position.x < 13f && right.position.x > 17f);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LaserPodsSweepToTheCentreAndBackAndTheTriLaserRowLastsItsLifeTime()
    {
        BP01();
        atBP01 boss = Play<atBP01>(15, 15);
        // Disabling the boss script leaves the pods to move only through the calls below.
        boss.enabled = false;
        laserPod l = GameObject.Find("laserPodL").GetComponent<laserPod>(), r = GameObject.Find("laserPodR").GetComponent<laserPod>();
        l.goRight();
        r.rotateRightPod();
        float far = 0f, tilt = 0f;
        Watch(1.5f, () =>
        {
            far = Math.Max(far, l.transform.position.x);
            tilt = Math.Min(tilt, r.transform.localRotation.z);
            // Each beam must show exactly while its pod moves or rotates.
            Assert.True(l.move == l.beam.activeSelf && r.rotate == r.beam.activeSelf);
        });
        // The left pod must reach an x from 10 to just under 10.5, then stop back at x 2.
        Assert.True(far >= 10f && far < 10.5f && l.transform.position.x == 2f && !l.move);
        // The right pod must tilt to a quaternion z of -0.35 or below, then settle at 0 or above
        // with rotation stopped.
        Assert.True(tilt <= -0.35f && r.transform.localRotation.z >= 0f && !r.rotate);

        Transform row = boss.triLaserG0.transform;
        // Showing the row twice checks that each showing spawns a fresh set of lasers.
        for (int shown = 0; shown < 2; shown++)
        {
            row.gameObject.SetActive(true);
            Host.Frames(1);
            Assert.Equal(new[] { "DmgLaser(Clone)", "Laser(Clone)", "Laser(Clone)" }, row.Cast<Transform>().Select(t => t.name));
            // Child x offsets from the row, rounded to three decimals, must match dirs: 0, -3 and
            // 3.
            Assert.Equal(new[] { 0f, -3f, 3f }, row.Cast<Transform>().Select(t => (float)Math.Round(t.position.x - row.position.x, 3)));
            Host.Seconds(0.5f);
            Assert.False(row.gameObject.activeSelf);
            // After 0.5 s the row must be hidden and all its children gone.
            Assert.Equal(0, row.childCount);
        }
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BlackHolesTrapTaggedPlayerShotsAndHalfHealthHalvesTheirCooldownOnce()
    {
        BQ01();
        atBQ01 boss = Play<atBQ01>(16, 16);
        boss.enabled = false;
        // The hole sits at (3, 7). The tagged shot starts 2 units below it, and the untagged one
        // 0.2 to the side.
        GameObject hole = Object.Instantiate(boss.bHoleGO, new Vector3(3f, 7f), Quaternion.identity);
        GameObject trapped = Object.Instantiate(stage.weapons[0], new Vector3(3f, 5f), Quaternion.identity);
        GameObject passing = Object.Instantiate(stage.weapons[0], new Vector3(3.2f, 5f), Quaternion.identity);
        passing.tag = "Untagged";
        Host.Seconds(0.5f);
        // The tagged shot must be held still at the hole's centre, while the untagged one passes
        // above y 9.
        Assert.True(trapped.GetComponent<Rigidbody2D>().velocity == Vector2.zero && trapped.transform.position == hole.transform.position);
        Assert.True(passing.transform.position.y > 9f);

        boss.enabled = true;
        enHealth health = boss.GetComponent<enHealth>();
        // 74 damage leaves 76 of 150, above half, so cd4 stays 2. Another 2 leaves 74, below half,
        // so cd4 becomes 1. A third hit must leave it at 1.
        foreach (float cd in new[] { 2f, 1f, 1f })
        {
            health.getDamaged(cd == 2f ? 74f : 2f);
            Host.Frames(1);
            Assert.Equal(cd, boss.cd4);
        }
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ThrowersSpawnWhileShownAndUShotsWeaveAcrossTheirWidth()
    {
        GameObject thrower = Thrower(Host.Prefab("Thrower"), "Flame");
        GameObject weave = Shot("UShot", 0f, typeof(uShot));
        weave.GetComponent<uShot>().wideness = 4f;
        weave.GetComponent<uShot>().hSpeed = 4f;
        Play<PlayerShip>(0, 0);
        GameObject t = Object.Instantiate(thrower, new Vector3(3f, 15f), Quaternion.identity);
        // 0.55 s at one flame per 0.1 s gives 5 flames. While hidden the thrower adds none, and
        // once shown again it adds 5 more.
        Host.Seconds(0.55f);
        Assert.Equal(5, Live("Flame").Length); // one repeat, though OnEnable and Start both run
        t.SetActive(false);
        Host.Seconds(0.55f);
        Assert.Equal(5, Live("Flame").Length);
        t.SetActive(true);
        Host.Seconds(0.55f);
        Assert.Equal(10, Live("Flame").Length);

        // The uShot starts at x 15 with wideness 4. Over 2.5 s its x must span exactly 13 to 17,
        // half the width each side.
        Transform u = Object.Instantiate(weave, new Vector3(15f, 8f), Quaternion.identity).transform;
        float lo = 15f, hi = 15f;
        Watch(2.5f, () => { lo = Math.Min(lo, u.position.x); hi = Math.Max(hi, u.position.x); });
        Assert.True(lo == 13f && hi == 17f);
        Assert.Empty(Host.errors);
    }
}
