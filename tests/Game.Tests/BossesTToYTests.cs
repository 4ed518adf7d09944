/*
 * Builds, for each zone from 19 to 24, a boss prefab with its parts and enemy shots, then starts
 * the Game scene on that zone with a fixed random seed and checks what the boss spawns, shows and
 * moves. Each Build method stores the prefab in stage.units[zone] and returns a closure of
 * assertions, so Build must run before Start, and the closure only after Play has filled the seen
 * set. The theory then holds Fire1 and expects the boss to be hurt, to die with its explosions,
 * and to set its zone's status. The facts each drive one mechanism of one boss, sometimes by
 * moving, damaging or invoking its parts directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J15, part 2: the bosses atBT01 to atBY01 (zones 19 to 24) and their parts.</summary>
public class BossesTToYTests : Stage
{
    /// <summary>
    /// Shared with the scene setup: each Build writes the zone's boss prefab into units, and Start
    /// hands Build(1, zone) to StartScene.
    /// </summary>
    readonly StageScene stage;
    /// <summary>
    /// Every name Play has met in this test; xUnit makes a new instance per test, so it starts
    /// empty each time.
    /// </summary>
    readonly HashSet<string> seen = new HashSet<string>();

    public BossesTToYTests() { stage = new StageScene(); }

    /// <summary>An enemy shot: a body, a trigger, enemyProjectile, then the given scripts.</summary>
    static GameObject S(string name, params Type[] scripts)
    {
        GameObject go = StageScene.Placeholder(name);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        // The starting speed is non-zero so that BuildU's check can tell a stopped flameSpark by a
        // speed of exactly 0.
        go.AddComponent<enemyProjectile>().speed = 4f;
        go.AddComponent<isInvulnerable>(); // the ship leaves it, so that the test can count it
        foreach (Type t in scripts) go.AddComponent(t);
        return go;
    }

    /// <summary>A part of a boss or prefab, at a local position, shown or hidden.</summary>
    static GameObject C(GameObject parent, string name, float x = 0, float y = 0, bool on = true)
    {
        // The position is local to the parent. A part made hidden shows up in seen only once the
        // boss activates it, because Play, N and Live only find active objects.
        GameObject go = Host.Child(parent, name);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(on);
        return go;
    }

    /// <summary>
    /// Except leaves the names that were never met, so a failure lists exactly the missing ones.
    /// </summary>
    void Seen(params string[] names) { Assert.Empty(names.Except(seen)); }
    /// <summary>
    /// Counts only live clones, because Instantiate appends "(Clone)"; the prefab itself and
    /// anything already destroyed are not counted. Checks such as a multiple of 8 therefore expect
    /// shots to stay on screen as whole volleys.
    /// </summary>
    static int N(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)"); }
    /// <summary>
    /// GameObject.Find takes a plain name or a path such as "RedOrb(Clone)/Orb", and returns null
    /// for hidden or destroyed objects.
    /// </summary>
    static GameObject Live(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Returns null once the boss is destroyed, which is what Play's until condition and the
    /// Assert.Null after it rely on.
    /// </summary>
    static T Boss<T>() where T : Component { return Object.FindObjectOfType<T>(); }

    /// <summary>Runs frames, noting the name of every active object met.</summary>
    void Play(float seconds, Func<bool> until = null)
    {
        // Each frame counts as 0.02 s, so Play(4f) runs at most 200 frames. until is tested before
        // every frame, so Play runs no frame when it is already true.
        for (int i = 0; i < seconds / 0.02f && (until == null || !until()); i++)
        {
            Host.Frames(1);
            // Recorded after every frame, so a short-lived object counts as seen if it is active
            // at the end of at least one frame.
            foreach (Transform t in Object.FindObjectsOfType<Transform>()) seen.Add(t.name);
        }
    }

    /// <summary>The boss prefab of a zone: sprite, collider, Boss, enHealth, bossExplosion, horizontalMove and its script.</summary>
    T Make<T>(int zone, out GameObject b) where T : Component
    {
        // The prefab goes both into the stage's unit table and out through b, so the Build method
        // can hang parts on it.
        b = stage.units[zone] = Host.Prefab("Boss" + zone);
        b.AddComponent<SpriteRenderer>().sprite = new Sprite("boss", 6, 3);
        b.AddComponent<BoxCollider2D>().size = new Vector2(6, 3);
        b.AddComponent<Boss>();
        (b.AddComponent<enHealth>().health, b.GetComponent<enHealth>().damageTime) = (300, 0.1f);
        bossExplosion ex = b.AddComponent<bossExplosion>();
        (ex.explosionGO, ex.finalExplosionGO, ex.cooldown, ex.explosionRate) = (StageScene.Placeholder("Explosion"), StageScene.Placeholder("FinalExplosion"), 0.2f, 2);
        b.AddComponent<horizontalMove>().speed = 0.2f;
        // The boss script is also kept in bossExplosion.script, and the theory reads that field
        // back to check that the spawned boss carries the same script type. The cast through
        // object is needed because T is only known to be a Component.
        return (T)(object)(ex.script = b.AddComponent<T>());
    }

    void Start(int zone, int seed = 1)
    {
        // Seeded before the scene starts, so each theory row replays the same choice of attacks.
        Host.Seed(seed);
        StartScene("Game", () => stage.Build(1, zone));
    }

    // ---- The six bosses' prefabs, each with the checks of its attacks after some seconds ----

    Action BuildT()
    {
        atBT01 t = Make<atBT01>(19, out GameObject b);
        (t.wingAGO, t.wingBGO) = (StageScene.Placeholder("WingA", typeof(wingRestore)), StageScene.Placeholder("WingB", typeof(wingRestore)));
        (t.wingAGO.GetComponent<wingRestore>().minDistance, t.wingBGO.GetComponent<wingRestore>().minDistance) = (2, 2);
        // Only WingB is the right wing; the wing test uses this flag to pick BaseWingB rather than
        // BaseWingA as the docked sprite.
        t.wingBGO.GetComponent<wingRestore>().rightWing = true;
        (t.glow1, t.glow2, t.glow3) = (C(b, "Glow1", on: false), C(b, "Glow2", on: false), C(b, "Glow3", on: false));
        t.warning = StageScene.Placeholder("Warning", typeof(warningSnd));
        (t.wingPod1, t.wingPod2, t.warnPod) = (C(b, "Pod1", -3, -1), C(b, "Pod2", 3, -1), C(b, "WarnPod", 0, -2));
        (t.baseWingA, t.baseWingB) = (C(b, "BaseWingA", -3), C(b, "BaseWingB", 3));
        t.baseWingA.AddComponent<SpriteRenderer>(); t.baseWingA.AddComponent<leftWing>();
        t.baseWingB.AddComponent<SpriteRenderer>(); t.baseWingB.AddComponent<rightWing>();
        // All three sentries share these shot prefabs. The laser lives 0.5 s, and the wing test
        // expects the sentries to move again 0.55 s after they stop.
        GameObject spread = S("SentrySpread"), laser = S("SentryLaser", typeof(timedLife)), tracker = S("SentryTracker");
        laser.GetComponent<timedLife>().lifeTime = 0.5f;
        t.sentryArray = Host.Prefab("Sentries");
        for (int i = 0; i < 3; i++)
        {
            float y = i == 2 ? 3 : 8; // the third sentry flies below both thresholds
            GameObject s = C(t.sentryArray, "Sentry" + i);
            s.AddComponent<Rigidbody2D>();
            WaypointFollower wf = s.AddComponent<WaypointFollower>();
            (wf.waypoints, wf.speed) = (new[] { C(t.sentryArray, "WpA" + i, 4 * i - 8, y - 7).transform, C(t.sentryArray, "WpB" + i, 4 * i - 4, y - 7).transform }, 0.05f);
            sentry st = s.AddComponent<sentry>();
            (st.startPos, st.spreadGO, st.laserGO, st.trackerGO, st.laserPod) = (new Vector2(4 * i + 2, y), spread, laser, tracker, C(s, "LaserPod"));
        }
        (t.cd1, t.cd2, t.cd3, t.cd4, t.cd5, t.warnTime, t.glowOffTime) = (1.5f, 1.5f, 0.4f, 1, 0.4f, 0.2f, 0.3f);
        (t.spreadThreshold, t.trackerThreshold, t.warnSnd) = (5, 5, 3);
        return () =>
        {
            // The three glows start hidden, so seeing them means the boss lit them during its
            // attacks.
            Seen("Warning(Clone)", "Glow1", "Glow2", "Glow3", "SentryLaser(Clone)");
            Assert.True(seen.Contains("WingA(Clone)") || seen.Contains("WingB(Clone)"));
            // Whole volleys only: spread shots in groups of 8 and trackers in pairs.
            Assert.True(N("SentrySpread") > 0 && N("SentrySpread") % 8 == 0);
            Assert.True(N("SentryTracker") > 0 && N("SentryTracker") % 2 == 0);
        };
    }

    Action BuildU()
    {
        atBU01 u = Make<atBU01>(20, out GameObject b);
        (u.laserOrbGO, u.laserGO, u.spreadGO) = (S("LaserOrb"), S("RainLaser"), S("Star"));
        // Homing starts disabled; the closure expects every flame ball's beginHomming to have
        // switched it on by the time the checks run.
        u.flameBallGO = S("FlameBall", typeof(hommingMsle), typeof(beginHomming), typeof(flameBall));
        (u.flameBallGO.GetComponent<hommingMsle>().enabled, u.flameBallGO.GetComponent<beginHomming>().speedDelta) = (false, 1f);
        u.flameSparkGO = S("FlameSpark", typeof(flameSpark));
        flameSpark fs = u.flameSparkGO.GetComponent<flameSpark>();
        (fs.xThreshold, fs.accelSpeed, fs.reactionTime, fs.minY, fs.groundY) = (2, 8, 0.2f, 3, 1);
        (u.flameSparkPnt, u.spreadPnt, u.glow) = (C(b, "SparkPnt", 0, -1), C(b, "StarPnt", 0, -1), C(b, "Glow", on: false));
        (u.warningGO, u.basicWarnGO) = (StageScene.Placeholder("Warning", typeof(warningSnd)), StageScene.Placeholder("LaneWarning"));
        // Four ball points one unit apart, at local x -1.5, -0.5, 0.5 and 1.5.
        u.flameBallOrigin = Enumerable.Range(0, 4).Select(i => C(b, "BallPnt" + i, i - 1.5f, -1)).ToArray();
        // The barrage starts disabled. The fire-breath test expects maxShots, 5 flames, after 0.5
        // s, and then expects the barrage disabled again.
        u.fBarrage = b.AddComponent<flameBarrage>();
        (u.fBarrage.enabled, u.fBarrage.flameGO, u.fBarrage.maxShots, u.fBarrage.timeBetweenShots) = (false, S("Flame"), 5, 0.1f);
        (u.flameGO, u.energyGO) = (u.fBarrage.flameGO, StageScene.Placeholder("Energy"));
        (u.cd1, u.cd2, u.cd4, u.cd5, u.cd6, u.attackRate5, u.laserWarn, u.warnTime) = (0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 10, 0.3f, 0.3f);
        return () =>
        {
            Seen("Warning(Clone)", "LaneWarning(Clone)", "RainLaser(Clone)", "Star(Clone)");
            Assert.True(N("LaserOrb") > 0 && N("LaserOrb") % 7 == 0);
            Assert.True(N("FlameBall") > 0 && N("FlameBall") % 4 == 0);
            // The boss holds the only beginHomming components, on its flame balls, so this checks
            // every live ball.
            Assert.All(Object.FindObjectsOfType<beginHomming>(), f => Assert.True(f.GetComponent<hommingMsle>().enabled));
            // A spark stops over the ship's x, then rushes at where the ship was.
            Assert.Contains(Object.FindObjectsOfType<flameSpark>(), s => s.GetComponent<enemyProjectile>().speed == 0 && s.transform.position.y < 5);
        };
    }

    Action BuildV()
    {
        atBV01 v = Make<atBV01>(21, out GameObject b);
        // Each claw is its own prefab; the closure expects two disableClaw components, one per
        // spawned claw.
        v.clawLGO = Claw("ClawL");
        v.clawRGO = Claw("ClawR");
        (v.clawLpos, v.clawRpos) = (new Vector2(4, 8), new Vector2(16, 8));
        (v.bombGO, v.fangGO, v.sWarningGO, v.warningGO) = (S("Bomb"), S("Fang"), StageScene.Placeholder("FangWarning"), StageScene.Placeholder("Warning", typeof(warningSnd)));
        // Hidden until the boss raises it; its trigger collider and regenHealth let the healing
        // test shoot it and expect one Heart.
        v.healingMod = C(b, "HealingMod", 2.5f, -2.5f, false);
        v.healingMod.AddComponent<BoxCollider2D>().isTrigger = true;
        v.healingMod.AddComponent<regenHealth>().heart = StageScene.Placeholder("Heart");
        v.helperGO = StageScene.Placeholder("Helper", typeof(atFighter));
        (v.helperGO.GetComponent<atFighter>().projectile, v.helperGO.GetComponent<atFighter>().attackRate) = (S("HelperShot"), 2);
        v.mouthPnt = C(b, "Mouth", 0, -1);
        (v.fangPntL, v.fangPntR) = (new[] { C(b, "FangL", -2, -1) }, new[] { C(b, "FangR", 2, -1) });
        (v.cd1, v.cd2, v.cd3, v.cd5, v.cd6, v.attackRate2, v.clawWarnTime, v.bombSpeed) = (0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 10, 0.2f, 4);
        (v.regenDuration, v.fangWarnTime, v.maxHelpers, v.growlSnd) = (1, 0.2f, 3, 6);
        return () =>
        {
            Seen("HealingMod", "Warning(Clone)", "FangWarning(Clone)", "Bomb(Clone)");
            // The test expects one or two helpers after 4 s, fewer than maxHelpers.
            Assert.InRange(N("Helper"), 1, 2);
            Assert.True(N("Fang") > 0 && N("Fang") % 2 == 0);
            Assert.Contains(Object.FindObjectsOfType<enemyProjectile>(), f => f.transform.localScale.x == -3.6f);
            Assert.Equal(2, Object.FindObjectsOfType<disableClaw>().Length);
        };
    }

    /// <summary>A claw: its waypoints down and home, and the claw that the follower drives, stopped by disableClaw at home.</summary>
    static GameObject Claw(string name)
    {
        // The claw is a child of the root, and both waypoints are siblings under that same root.
        GameObject root = Host.Prefab(name), claw = C(root, "Claw");
        claw.AddComponent<Rigidbody2D>();
        WaypointFollower wf = claw.AddComponent<WaypointFollower>();
        (wf.waypoints, wf.speed, wf.enabled) = (new[] { C(root, "Down", 0, -5).transform, C(root, "Home").transform }, 0.25f, false);
        // Home is the second waypoint, the one the claw is expected to come to rest at.
        claw.AddComponent<disableClaw>().lastPnt = wf.waypoints[1];
        return root;
    }

    Action BuildW()
    {
        atBW01 w = Make<atBW01>(22, out GameObject b);
        (w.normalGO, w.sideGO, w.haloGO, w.warningGO) = (S("Normal"), S("Side"), S("Halo"), StageScene.Placeholder("Warning", typeof(warningSnd)));
        w.normalPnt = C(b, "NormalPnt", 0, -1);
        // Starts hidden with a flat 6 by 1 collider. The shield test fires a shot just right of
        // its centre and expects a Deflect at the shot's x and the heightAdjust y of 8.5.
        w.shieldGO = C(b, "BossShield", 0, -2, false);
        w.shieldGO.AddComponent<BoxCollider2D>().size = new Vector2(6, 1);
        (w.shieldGO.AddComponent<shieldReflect>().deflectGO, w.shieldGO.GetComponent<shieldReflect>().heightAdjust) = (StageScene.Placeholder("Deflect"), 8.5f);
        (w.rayGO, w.glowGO, w.shieldGlowGO) = (C(b, "Ray", on: false), C(b, "Glow", on: false), C(b, "ShieldGlow", on: false));
        (w.attackRate, w.cd1, w.cd2, w.cd3, w.cd4, w.cd5, w.shieldDuration) = (10, 0.3f, 0.3f, 0.3f, 2, 0.3f, 1);
        (w.rayWarnTime, w.rayDuration, w.shieldWarnTime, w.shieldWarnSnd) = (0.2f, 1, 0.2f, 3);
        return () =>
        {
            Seen("BossShield", "ShieldGlow", "Ray", "Glow", "Warning(Clone)", "Side(Clone)", "Halo(Clone)");
            Assert.True(N("Normal") > 0 && N("Normal") % 7 == 0);
        };
    }

    Action BuildX()
    {
        atBX01 x = Make<atBX01>(23, out GameObject b);
        // The laser part of the X test expects this rotation to be disabled while the lasers warn
        // and fire, and re-enabled afterwards.
        b.AddComponent<Rotation>().rotDegressPerSec = 10;
        (x.lasersGO, x.glowGO, x.beams) = (C(b, "Lasers", on: false), C(b, "Glow", on: false), C(b, "Beams"));
        (x.spreadGO, x.trackerGO, x.warningGO) = (S("XSpread"), S("XTracker"), StageScene.Placeholder("Warning", typeof(warningSnd)));
        (x.walls, x.blastGO) = (Host.Prefab("Walls"), StageScene.Placeholder("Blast"));
        Boxes(x.walls, 0.5f); // solid, just outside the play area
        x.orbGO = S("Orb", typeof(XOrb));
        x.orbGO.AddComponent<CircleCollider2D>(); // solid, to bounce; its trigger box hits the ship
        XOrb orb = x.orbGO.GetComponent<XOrb>();
        (orb.speed, orb.extentGO, orb.glowGO) = (3, C(x.orbGO, "Extent", on: false), C(x.orbGO, "OrbGlow", on: false));
        x.spreadPnts = new[] { C(b, "SP0", -2, -1), C(b, "SP1", 2, -1) };
        (x.cd1, x.cd2, x.cd3, x.cd5, x.attackRate2, x.lasersDuration, x.laserWarnTime, x.blastWarn, x.blastSnd) = (0.3f, 0.3f, 0.3f, 0.1f, 10, 0.5f, 0.2f, 0.2f, 4);
        return () =>
        {
            Seen("Walls(Clone)", "Lasers", "Glow", "OrbGlow", "Warning(Clone)", "XSpread(Clone)");
            // Every XSpread shot still alive must be falling: a negative y velocity.
            Assert.All(Object.FindObjectsOfType<enemyProjectile>(), p => Assert.True(p.name != "XSpread(Clone)" || p.GetComponent<Rigidbody2D>().velocity.y < 0));
            Assert.True(N("XTracker") > 0 && N("XTracker") % 2 == 0);
            // Live returns null for a destroyed or a hidden object, so either passes.
            Assert.Null(Live("Beams"));
            // Each live orb must carry a Blast clone as a child.
            Assert.All(Object.FindObjectsOfType<XOrb>(), o => Assert.NotNull(o.transform.Find("Blast(Clone)")));
        };
    }

    /// <summary>A frame of four boxes d outside the play area (globalVars' bounds): walls in a prefab, else trigger Shredders in the scene.</summary>
    static void Boxes(GameObject walls, float d)
    {
        // A new globalVars on a fresh prefab only supplies minX, maxX, minY and maxY; the boxes
        // are placed from those values.
        globalVars g = Host.Prefab("Area").AddComponent<globalVars>();
        // Each Vector4 is a box centre (x, y) and a size (z, w): the two side boxes are 1 wide and
        // 30 tall at y 7, the top and bottom ones 30 wide and 1 tall at x 10. With d 0.5 the left
        // box spans minX-1 to minX, so its inner face lies on the bound.
        foreach (Vector4 r in new[] { new Vector4(g.minX - d, 7, 1, 30), new Vector4(g.maxX + d, 7, 1, 30), new Vector4(10, g.minY - d, 30, 1), new Vector4(10, g.maxY + d, 30, 1) })
        {
            // A null walls makes Unity's bool conversion false, so the boxes become Shredders in
            // the scene instead of walls in the prefab.
            GameObject go = walls ? C(walls, "Wall", r.x, r.y) : new GameObject("Shredder", typeof(Shredder));
            // C set a local position, but this sets the world position, so the frame lines up with
            // the bounds wherever the walls parent sits.
            go.transform.position = new Vector3(r.x, r.y);
            (go.AddComponent<BoxCollider2D>().size, go.GetComponent<BoxCollider2D>().isTrigger) = (new Vector2(r.z, r.w), !walls);
        }
    }

    Action BuildY()
    {
        atBY01 y = Make<atBY01>(24, out GameObject b);
        (y.gBallGO, y.trackerGO, y.hommingGO) = (S("GBall"), S("Decoy"), S("Homing", typeof(hommingMsle)));
        (y.warningGO, y.basicWarnGO, y.glow) = (StageScene.Placeholder("Warning", typeof(warningSnd)), StageScene.Placeholder("LaneWarning"), C(b, "Glow", on: false));
        y.laserHolderGO = C(b, "LaserHolder", on: false);
        laserRotation lr = C(y.laserHolderGO, "Laser").AddComponent<laserRotation>();
        (lr.rotDegressPerSec, lr.maxCtr) = (90, 20);
        y.redOrbGO = Orb("RedOrb");
        // Child 0 is the "Orb" object that Orb made first under the root.
        y.redOrbGO.AddComponent<OrbDisablerR>().orb = y.redOrbGO.transform.GetChild(0).gameObject;
        y.blueOrbGO = Orb("BlueOrb");
        y.blueOrbGO.AddComponent<OrbDisablerB>().orb = y.blueOrbGO.transform.GetChild(0).gameObject;
        (y.gBallPnt, y.redPnt, y.bluePnt) = (C(b, "GBallPnt", 0, -1), C(b, "RedPnt", -5, -1), C(b, "BluePnt", 5, -1));
        (y.rShPnt, y.bShPnt) = (C(b, "RShPnt", -2, 1), C(b, "BShPnt", 2, 1));
        (y.rShoulder, y.bShoulder) = (C(b, "RShoulder", -2), C(b, "BShoulder", 2));
        y.rShoulder.AddComponent<OrbRed>();
        y.bShoulder.AddComponent<OrbBlue>();
        foreach (GameObject sh in new[] { y.rShoulder, y.bShoulder })
            (b.AddComponent<shoulderSwitch>().activeShoulder, b.GetComponents<shoulderSwitch>().Last().inactiveShoulder) = (sh, C(b, sh.name + "Off", on: false));
        shieldWatcher sw = b.AddComponent<shieldWatcher>();
        (sw.LOrb, sw.ROrb, sw.shield) = (y.rShoulder, y.bShoulder, C(b, "BossShield"));
        (y.cd1, y.cd2, y.cd3, y.cd4, y.gBallWarnTime, y.laserWarnTime, y.hommingDelay, y.gBallSnd) = (0.3f, 0.3f, 0.3f, 1, 0.2f, 0.2f, 0.3f, 5);
        return () =>
        {
            Seen("LaserHolder", "Glow", "Warning(Clone)");
            Assert.True(N("GBall") > 0 && N("GBall") % 13 == 0);
            Assert.True(N("Decoy") % 2 == 0 && N("Homing") > 0 && N("Homing") % 2 == 0);
            // At least 4 live shots from the orbs' cannons, two guns per orb.
            Assert.True(N("OrbShot") >= 4);
            // Exactly one of each orb is expected alive.
            Assert.Equal((1, 1), (N("RedOrb"), N("BlueOrb")));
        };
    }

    /// <summary>A shoulder orb: a holder with its disabler (added by the caller) and the orb, with health and two cannons.</summary>
    static GameObject Orb(string name)
    {
        GameObject root = Host.Prefab(name), orb = C(root, "Orb");
        orb.AddComponent<SpriteRenderer>();
        orb.AddComponent<BoxCollider2D>();
        (orb.AddComponent<enHealth>().health, orb.GetComponent<enHealth>().simpleDeath) = (50, true);
        orb.AddComponent<simpleExplosion>().explosionGO = StageScene.Placeholder("OrbExplosion");
        atCannonOrb cannon = orb.AddComponent<atCannonOrb>();
        (cannon.shotGO, cannon.cd, cannon.angles) = (S("OrbShot"), 0.5f, new Vector3[2]);
        cannon.origins = new[] { C(orb, "Gun0", -0.5f), C(orb, "Gun1", 0.5f) };
        return root;
    }

    Action Build(int zone)
    {
        // Any zone other than 19 to 23 builds the atBY01 boss.
        return zone switch { 19 => BuildT(), 20 => BuildU(), 21 => BuildV(), 22 => BuildW(), 23 => BuildX(), _ => BuildY() };
    }

    [Theory]
    [InlineData(19, 11)]
    [InlineData(20, 2)]
    [InlineData(21, 1)]
    [InlineData(22, 2)]
    [InlineData(23, 10)]
    [InlineData(24, 5)]
    public void TheZonesBossAttacksThenFallsToTheShipsShots(int zone, int seed)
    {
        // Build must come first, because the scene builds the stage from stage.units[zone].
        Action attacksSeen = Build(zone);
        Start(zone, seed);
        Play(4f);
        // The boss found in the scene must carry the script type that Make stored in the prefab's
        // bossExplosion.
        Assert.NotNull(Boss<Boss>().GetComponent(stage.units[zone].GetComponent<bossExplosion>().script.GetType()));
        attacksSeen();
        Assert.Empty(Host.errors);

        Host.SetButton("Fire1", true);
        enHealth hp = Boss<Boss>().GetComponent<enHealth>();
        Host.Seconds(1f);
        // After one second of held fire the boss is damaged but not dead.
        Assert.InRange(hp.health, 1, 299);
        // Runs until the boss is gone or 8 s have passed, so the Assert.Null that follows catches
        // a boss that outlived the fire.
        Play(8f, () => !Boss<Boss>());
        Assert.Null(Boss<Boss>());
        Assert.True(N("Explosion") >= 10);
        Assert.Equal(1, N("FinalExplosion"));
        Assert.Empty(Object.FindObjectsOfType<enHealth>()); // its small ships went with it
        // The test expects the zone's status flag at index 3 to be set once its boss falls.
        Assert.True(Object.FindObjectOfType<ZoneManager>().zoneStatus[zone, 3]);
        Assert.Empty(Host.errors);
    }

    // ---- The rules that the bosses' parts rest on ----

    [Theory]
    [InlineData(20)]
    [InlineData(24)]
    public void ARoundWaitsForTheCooldownOfTheAttackItKeeps(int zone)
    {
        // The returned checks are not needed here; only the prefab in stage.units is.
        Build(zone);
        Start(zone);
        Host.Frames(1);
        Assert.InRange(RoundGap(Boss<Boss>().GetComponent<atFighter>(), 5), 5, 250); // 0.1 s or more apart
    }

    [Fact]
    public void AtBT01sLaunchedWingDocksAgainAfterASecondWithinReachAndItsLaserOrderHoldsTheSentries()
    {
        BuildT();
        Start(19, 3);
        // Stops as soon as either wing clone is alive; the docked sprite on that side is then
        // expected to be invisible.
        Play(6, () => N("WingA") + N("WingB") > 0);
        GameObject wing = Live("WingA(Clone)") ?? Live("WingB(Clone)");
        SpriteRenderer docked = Live(wing.GetComponent<wingRestore>().rightWing ? "BaseWingB" : "BaseWingA").GetComponent<SpriteRenderer>();
        Assert.Equal(0f, docked.color.a);
        // Half a second near its launch point is not enough to dock.
        Host.Seconds(0.5f);
        Assert.Equal(0f, docked.color.a);
        wing.transform.position += Vector3.down * 6; // where its flight animation takes it
        // Still undocked while away, even though more than a second has now passed.
        Host.Seconds(0.7f);
        Assert.Equal(0f, docked.color.a);
        wing.transform.position += Vector3.up * 6;
        // Back within minDistance after more than a second, the wing docks in the next frame and
        // its base sprite is fully opaque again.
        Host.Frames(1);
        Assert.Equal(1f, docked.color.a);

        Func<IEnumerable<float>> speeds = () => Object.FindObjectsOfType<WaypointFollower>().Select(f => f.speed);
        // Runs until any sentry stops; all three must stop at once and fire one laser each.
        Play(6, () => speeds().Contains(0f));
        Assert.Equal(new[] { 0f, 0f, 0f }, speeds());
        Assert.Equal(3, N("SentryLaser"));
        Host.Seconds(0.55f);
        // Once the 0.5 s lasers are gone, all three followers are back at their speed of 0.05.
        Assert.Equal(new[] { 0.05f, 0.05f, 0.05f }, speeds());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AtBU01BreathesFireOnlyAtHalfHealthFromTheCentreThenMovesOn()
    {
        BuildU();
        Start(20, 2);
        Play(3);
        // No glow is expected while the boss is above half health.
        Assert.DoesNotContain("Glow", seen);
        atBU01 u = Boss<atBU01>();
        // 151 of 300 health brings the boss below half.
        u.GetComponent<enHealth>().getDamaged(151);
        Play(6, () => Live("Glow"));
        // Counts taken when the breath starts, to show that no new balls or sparks are added
        // during it.
        int balls = N("FlameBall"), sparks = N("FlameSpark");
        Play(4, () => N("Flame") > 0);
        // The boss must be at (10, 11) and held still while the flames come.
        Assert.Equal(new Vector3(10, 11), u.transform.position);
        Assert.False(u.GetComponent<horizontalMove>().canMove);
        // 5 shots at 0.1 s apart take 0.5 s.
        Host.Seconds(0.5f);
        Assert.Equal(5, N("Flame"));
        Assert.True(u.GetComponent<horizontalMove>().canMove);
        Assert.False(u.fBarrage.enabled);
        Assert.Equal((balls, sparks), (N("FlameBall"), N("FlameSpark")));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AtBV01sClawSweepsAndStopsAtHomeAndItsHealingModHealsTwiceAShotsDamage()
    {
        BuildV();
        Start(21, 1);
        // The first enabled follower is the claw that is moving; the others are still waiting.
        Func<WaypointFollower> moving = () => Object.FindObjectsOfType<WaypointFollower>().FirstOrDefault(f => f.enabled);
        Play(6, () => moving() != null);
        WaypointFollower claw = moving();
        // Its position when it starts moving is taken as home; the checks below expect it to drop
        // 5 units and come back exactly here.
        Vector3 home = claw.transform.position;
        Play(2, () => claw.transform.position.y <= home.y - 5);
        Play(2, () => !claw.enabled);
        Assert.False(claw.enabled);
        Assert.Equal(home, claw.transform.position);

        Play(6, () => Live("HealingMod"));
        enHealth hp = Boss<atBV01>().GetComponent<enHealth>();
        float health = hp.health;
        // A weapon shot fired onto the healing module is expected to raise the boss's health by 60
        // and to spawn one Heart.
        Object.Instantiate(stage.weapons[0], Live("HealingMod").transform.position, Quaternion.identity);
        Host.Frames(1);
        Assert.Equal((health + 60, 1), (hp.health, N("Heart")));
        // The module is expected to hide within regenDuration, 1 s, plus a margin.
        Play(1.1f, () => !Live("HealingMod"));
        Assert.Null(Live("HealingMod"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AtBW01sShieldDeflectsAtItsHeightAndItsRaySlowsItUntilItEnds()
    {
        BuildW();
        Start(22, 2);
        Play(6, () => Live("BossShield"));
        // One unit right of the shield's centre, still inside its 6-wide collider.
        GameObject shot = Object.Instantiate(stage.weapons[0], Live("BossShield").transform.position + Vector3.right, Quaternion.identity);
        Host.Frames(1);
        // Unity's Vector3 == compares approximately, so a small float error still passes.
        Assert.True(new Vector3(shot.transform.position.x, 8.5f) == Live("Deflect(Clone)").transform.position);
        Play(6, () => Live("Ray"));
        horizontalMove move = Boss<horizontalMove>();
        Assert.Equal((true, 0.1f), (move.hasBasicMove, move.speed));
        Play(2, () => !Live("Ray"));
        Assert.Equal((false, 0.2f), (move.hasBasicMove, move.speed));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AtBX01KeepsItsOrbsAtFullSpeedAndInsideItsWallsAndStopsTurningWhileItsLasersFire()
    {
        BuildX();
        Start(23, 2);
        // Shredders 3 units outside the bounds catch anything that leaves the play area.
        Boxes(null, 3);
        Host.Frames(2);
        // Two frames after the start, every orb must move at a vertical speed of 8.
        Assert.All(Object.FindObjectsOfType<XOrb>(), o => Assert.Equal(8f, Mathf.Abs(o.GetComponent<Rigidbody2D>().velocity.y)));
        globalVars g = globalVars.Instance;
        XOrb[] orbs = Object.FindObjectsOfType<XOrb>();
        int turned = 0;
        for (int i = 0; i < 1500; i++) // 30 s
        {
            Vector2[] was = orbs.Select(o => o.GetComponent<Rigidbody2D>().velocity).ToArray();
            Host.Frames(1);
            for (int k = 0; k < 2; k++)
            {
                Vector2 p = orbs[k].transform.position, v = orbs[k].GetComponent<Rigidbody2D>().velocity;
                // m is the distance from the orb's centre to the nearest bound.
                float m = Mathf.Min(Mathf.Min(p.x - g.minX, g.maxX - p.x), Mathf.Min(p.y - g.minY, g.maxY - p.y)); // to the nearest wall
                // 0.49 allows the orb's 0.5 half width: it is expected to touch the walls but
                // never pass their inner faces.
                Assert.InRange(m, 0.49f, 9f); // the whole orb, 1 unit wide, inside the walls
                // A velocity component changing sign within 0.6 of a bound counts as a bounce off
                // a wall.
                if ((v.x * was[k].x < 0 || v.y * was[k].y < 0) && m < 0.6f) turned++; // turned back at a wall
            }
        }
        Assert.True(turned > 0);
        Assert.All(orbs, o => Assert.NotNull(o.transform.Find("Blast(Clone)")));

        Boss<atBX01>().Invoke("warnLasers", 0); // as a round that keeps the laser over the blast
        Play(1, () => Live("Glow"));
        // While the glow shows, the boss's turning must be stopped.
        Rotation turn = Boss<Rotation>();
        Assert.False(turn.enabled);
        // Turning must resume, and the lasers must be shown and hidden again, within 2 s.
        Play(2, () => turn.enabled);
        Assert.Contains("Lasers", seen);
        Assert.Null(Live("Lasers"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AtBY01sShotOrbsHideTheirShouldersAndShieldAndComeBackAfterTheirCooldown()
    {
        BuildY();
        Start(24, 5);
        Host.Seconds(0.5f);
        foreach (string orb in new[] { "RedOrb", "BlueOrb" })
        {
            // Each orb is hit by two shots fired at its "Orb" child.
            for (int i = 0; i < 2; i++) Object.Instantiate(stage.weapons[0], Live(orb + "(Clone)/Orb").transform.position, Quaternion.identity);
            Host.Frames(3);
            Assert.Null(Live(orb + "(Clone)"));
            Assert.Null(Live(orb == "RedOrb" ? "RShoulder" : "BShoulder"));
            Assert.NotNull(Live(orb == "RedOrb" ? "RShoulderOff" : "BShoulderOff"));
            // The shield stays while the blue orb is alive and goes once both orbs are down.
            Assert.Equal(orb == "RedOrb", Live("BossShield") != null);
        }
        // 0.9 s later both orbs must still be gone, and within the following second both must
        // return.
        Host.Seconds(0.9f);
        Assert.Equal((0, 0), (N("RedOrb"), N("BlueOrb")));
        Play(1, () => N("RedOrb") + N("BlueOrb") == 2);
        Host.Frames(1);
        // After the return, the shoulders and shield are shown and the Off twins hidden.
        Assert.Equal(new[] { true, true, true, false, false }, new[] { "RShoulder", "BShoulder", "BossShield", "RShoulderOff", "BShoulderOff" }.Select(n => Live(n) != null));

        Play(6, () => Live("LaserHolder"));
        laserRotation laser = Object.FindObjectOfType<laserRotation>();
        // The rotation is expected to be clockwise exactly when the latest warningSnd sits at x
        // 18.
        Assert.Equal(Object.FindObjectsOfType<warningSnd>().Last().transform.position.x == 18, laser.clockWiseRotation);
        Play(1, () => !Live("LaserHolder"));
        Assert.NotEqual(0f, laser.transform.eulerAngles.z);
        Assert.Null(Live("LaserHolder"));
        Assert.Empty(Host.errors);
    }
}
