/*
 * Builds six boss prefabs out of placeholder shots and child objects, makes each one the unit of
 * its zone in a StageScene, starts the "Game" scene and steps frames through Host to check the
 * attacks, parts and end of each boss. BuildBoss fills the shared fields stage, parts and extras,
 * which Begin and the tests read later, so Begin must run before Play or before any assert on
 * parts. Play records the name of every live object into seen on each frame, and the shoot-down
 * theory checks each expected part name against that set. Until and Live poll the scene for the
 * tests that each cover one boss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>
/// J15, bosses atBH01 to atBM01 (zones 7 to 12): each spawned by basicSpawner as its zone's unit in
/// the "Game" stage with the player's ship, its attack loop, its parts, and its end.
/// </summary>
public class BossesHToMTests : Stage
{
    /// <summary>
    /// The order of this array sets the zones: Zone adds 7 to the index, so atBH01 is zone 7 and
    /// atBM01 is zone 12.
    /// </summary>
    static readonly string[] Names = { "atBH01", "atBI01", "atBJ01", "atBK01", "atBL01", "atBM01" };
    /// <summary>
    /// Holds object names with "(Clone)" stripped, gathered across every Play call of one test.
    /// xUnit builds a new instance for each test case, so the set starts empty each time.
    /// </summary>
    readonly HashSet<string> seen = new HashSet<string>();
    /// <summary>
    /// Scene-building step that only the atBK01 case sets. Begin clears it unless the caller passes
    /// withExtras.
    /// </summary>
    Action extras;
    StageScene stage;
    /// <summary>
    /// Names that the boss's attacks must show during the theory test. An entry "a|b" counts if
    /// either name was seen.
    /// </summary>
    string[] parts;

    /// <summary>
    /// Example: "atBJ01" sits at index 2, so its zone is 9. A name that is not in Names gives
    /// IndexOf -1 and so zone 6.
    /// </summary>
    static int Zone(string name) { return Array.IndexOf(Names, name) + 7; }

    /// <summary>A placeholder enemy shot: body, trigger, enemyProjectile with a timed life.</summary>
    static GameObject Shot(string name, params Type[] scripts)
    {
        // The trigger collider and Rigidbody2D let the shot meet other colliders through trigger
        // contacts. The enemyProjectile values are the same for every shot built here: speed 5,
        // damage 1, timed life 2.
        GameObject go = StageScene.Placeholder(name, scripts);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        enemyProjectile p = go.AddComponent<enemyProjectile>();
        p.speed = 5;
        p.damage = 1;
        p.lifeIsTimed = true;
        p.timedLife = 2;
        return go;
    }

    /// <summary>
    /// Places a child at a local offset. Parts that a boss script turns on later are created
    /// inactive.
    /// </summary>
    static GameObject Kid(GameObject parent, string name, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = Host.Child(parent, name);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static GameObject[] Kids(GameObject parent, string name, int n)
    {
        // Example: n = 7 gives children name0 to name6 at local x -1, -0.8, ..., 0.2, all at y -1.
        return Enumerable.Range(0, n).Select(i => Kid(parent, name + i, i * 0.2f - 1, -1)).ToArray();
    }

    /// <summary>A small ship with enHealth that dies simply (helpers, masks).</summary>
    static GameObject Simple(GameObject go, float health)
    {
        // Both masks and helpers use this, with a 4 by 1 box collider. Their death spawns the
        // "Pop" placeholder, which atBL01's parts list expects.
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
        enHealth hp = go.AddComponent<enHealth>();
        hp.health = health;
        hp.simpleDeath = true;
        go.AddComponent<simpleExplosion>().explosionGO = StageScene.Placeholder("Pop");
        return go;
    }

    static atBattleSphere Sphere(GameObject go, float rate)
    {
        // Both atBI01 (rate 5) and atBM01 (rate 0) use this. Its laser carries isInvulnerable, and
        // its origin is the sphere object itself.
        atBattleSphere s = go.AddComponent<atBattleSphere>();
        s.projectile = Shot("SphereShot");
        s.laser = Shot("SphereLaser", typeof(isInvulnerable));
        s.origin = go;
        s.attackRate = rate;
        return s;
    }

    /// <summary>Makes the boss's prefab the unit of its zone; parts: what its attacks show ("a|b": either).</summary>
    void BuildBoss(string name)
    {
        // Writing to units at the zone's index is what makes basicSpawner spawn this prefab for
        // that zone.
        GameObject boss = stage.units[Zone(name)] = Host.Prefab(name);
        boss.AddComponent<SpriteRenderer>().sprite = new Sprite("boss", 4, 2);
        boss.AddComponent<Boss>();
        enHealth hp = boss.AddComponent<enHealth>();
        // The boss starts with 450 health. The atBI01 test counts its half-health point from this
        // value.
        hp.health = 450;
        hp.damageTime = 0.1f;
        // bossExplosion stops the boss's horizontalMove, so every boss carries one.
        boss.AddComponent<horizontalMove>().speed = 4;
        bossExplosion end = boss.AddComponent<bossExplosion>();
        end.explosionGO = StageScene.Placeholder("Blast");
        end.finalExplosionGO = StageScene.Placeholder("FinalBlast");
        end.cooldown = 0.15f;
        end.explosionRate = 1;
        // Each case builds the boss script and its parts, links end.script to that script, and
        // sets parts to the names the theory test must see.
        switch (name)
        {
            case "atBH01":
                atBH01 h = boss.AddComponent<atBH01>();
                h.clawG0 = Shot("Claw");
                h.bombG0 = Shot("Bomb");
                h.chaserMsleGO = Shot("Chaser");
                h.spreadG0 = Shot("Spread");
                h.warningGO = StageScene.Placeholder("Warning");
                h.healingMod = Kid(boss, "HealingMod", 1.5f, -1.5f, false);
                h.healingMod.AddComponent<BoxCollider2D>().isTrigger = true;
                h.healingMod.AddComponent<regenHealth>().heart = StageScene.Placeholder("Heart");
                h.lClawPos = Kids(boss, "L", 7);
                h.rClawPos = Kids(boss, "R", 7);
                h.bombPos = Kids(boss, "B", 10);
                // The chained assignment gives cd1 and cd4 the same 0.25.
                h.cd1 = h.cd4 = 0.25f;
                h.cd2 = 0.02f;
                h.cd3 = 1;
                h.attackRate3 = 10;
                h.regenDuration = 1;
                end.script = h;
                parts = new[] { "Warning", "Claw", "Bomb", "HealingMod", "Spread" };
                break;
            case "atBI01":
                atBI01 i = boss.AddComponent<atBI01>();
                i.mainGunGO = Shot("MainGun");
                i.slowBombGO = Shot("SlowBomb");
                i.sawG0 = Shot("Saw", typeof(yoyoObject));
                // The anchor name "Core" matches the Kid created two lines below.
                i.sawG0.GetComponent<yoyoObject>().anchor = "Core";
                i.sawG0.GetComponent<yoyoObject>().returnThreshhold = 3;
                i.core = Kid(boss, "Core");
                i.pod1 = Kid(boss, "Pod1", -1, -1);
                i.pod2 = Kid(boss, "Pod2", 1, -1);
                // The second sphere starts hidden; SecondSphereWakesAtHalfHealth expects the boss
                // to show it.
                i.bSphere02 = Kid(boss, "BSphere02", 0, -1, false);
                Sphere(i.bSphere02, 5);
                i.warningGO = StageScene.Placeholder("Warning");
                i.warningSpot = Kid(boss, "WarningSpot");
                i.cd1 = i.cd2 = i.cd3 = i.cd4 = 0.25f;
                i.attackRate2 = 10;
                i.bombSpeed = 3;
                end.script = i;
                parts = new[] { "MainGun", "SlowBomb", "Warning", "Saw", "BSphere02", "SphereShot" };
                break;
            case "atBJ01":
                atBJ01 j = boss.AddComponent<atBJ01>();
                j.laserGO = Shot("Laser");
                j.cannonFireG0 = Shot("Cannon");
                j.sparkBombGO = Shot("SparkBomb");
                j.thunderGO = Shot("Thunder", typeof(isInvulnerable));
                j.laserPod = Kid(boss, "LaserPod", 0, -1);
                j.thunderPod = Kid(boss, "ThunderPod", 0, -1);
                j.glow = Kid(boss, "Glow", 0, 0, false);
                j.warning = StageScene.Placeholder("Warning");
                j.cannonPods = Kids(boss, "C", 6);
                j.cd1 = j.cd2 = j.cd3 = j.cd4 = 0.25f;
                j.attackRate = j.attackRate2 = 10;
                j.thunderTime = 1;
                end.script = j;
                parts = new[] { "Laser", "Cannon", "SparkBomb", "Glow", "Warning", "Thunder" };
                break;
            case "atBK01":
                atBK01 k = boss.AddComponent<atBK01>();
                k.mainGunGO = Shot("MainGun");
                k.bombMod = Kid(boss, "BombMod", 0, -1, false);
                atFighter bomber = k.bombMod.AddComponent<atFighter>();
                bomber.projectile = Shot("Bomb");
                bomber.attackRate = 10;
                k.spreadGO = Shot("Spread");
                k.flame = Kid(boss, "Flame", 0, 1, false);
                k.warning = StageScene.Placeholder("Warning");
                k.cd1 = k.cd2 = 0.02f;
                k.cd3 = 1;
                k.cd4 = 0.1f;
                k.attackRate2 = 10;
                // atBK01 alone switches basic movement on here and adds Edge triggers at x 0.5 and
                // 19.5. Those triggers exist only when Begin is asked for extras.
                boss.GetComponent<horizontalMove>().hasBasicMove = true;
                boss.GetComponent<horizontalMove>().speed = 4;
                end.script = k;
                extras = () => { Edge(0.5f); Edge(19.5f); };
                parts = new[] { "MainGun", "BombMod", "Bomb", "Spread" }; // the ram, which the 0.99 gun roll nearly always replaces, has its own test
                break;
            case "atBL01":
                atBL01 l = boss.AddComponent<atBL01>();
                l.cannonFireG0 = Shot("Cannon");
                l.bombGO = Shot("Bomb");
                l.laserGOl = Shot("LaserL", typeof(isInvulnerable), typeof(moveAgain));
                l.laserGOr = Shot("LaserR", typeof(isInvulnerable), typeof(moveAgain));
                l.cannonPod1 = Kid(boss, "CannonPod1", -1, -1);
                l.cannonPod2 = Kid(boss, "CannonPod2", 1, -1);
                l.eyeCore = Kid(boss, "EyeCore");
                l.helper1 = Helper("Helper1");
                l.helper2 = Helper("Helper2");
                l.warnPod1 = Kid(boss, "WarnPod1", -1, 0);
                l.warnPod2 = Kid(boss, "WarnPod2", 1, 0);
                l.warning = StageScene.Placeholder("Warning");
                l.glow = Kid(boss, "Glow", 0, 0, false);
                l.mask1 = Simple(Kid(boss, "Mask1", 0, -1.2f), 60);
                l.mask2 = Simple(Kid(boss, "Mask2", 0, -2.4f), 60);
                // The brain collider starts disabled. The atBL01 test expects enableBrainDmg to
                // enable it only after both masks are gone.
                boss.AddComponent<CircleCollider2D>().enabled = false;
                enableBrainDmg brain = boss.AddComponent<enableBrainDmg>();
                brain.mask1 = l.mask1;
                brain.mask2 = l.mask2;
                l.cd1 = l.cd2 = l.cd3 = l.cd4 = 0.25f;
                l.attackRate = l.attackRate2 = 10;
                l.warnTime = 0.25f;
                l.maxHelpers = 3;
                end.script = l;
                parts = new[] { "Cannon", "Bomb", "Helper1|Helper2", "Pop", "Glow", "Warning", "LaserL|LaserR" };
                break;
            case "atBM01":
                atBM01 m = boss.AddComponent<atBM01>();
                m.wideShotGO = Shot("WideShot");
                m.origin = Kid(boss, "Origin", 0, -1);
                m.glow = Kid(boss, "Glow", 0, 0, false);
                m.warning = StageScene.Placeholder("Warning");
                GameObject holder = Kid(boss, "Spheres");
                m.rotationScript = holder.AddComponent<Rotation>();
                m.rotationScript.rotDegressPerSec = 90;
                // The two spheres sit 2 units either side of the holder that carries Rotation, so
                // they turn with it.
                m.spheres = new[] { Kid(holder, "Sphere1", -2, 0), Kid(holder, "Sphere2", 2, 0) };
                // Both spheres get attack rate 0.
                foreach (GameObject s in m.spheres) Sphere(s, 0);
                m.cd1 = m.cd2 = m.cd3 = m.cd4 = 0.25f;
                end.script = m;
                parts = new[] { "WideShot", "SphereShot", "Glow", "Warning", "SphereLaser" };
                break;
        }
        // Only atBL01 adds a Collider2D to the boss object itself, so every other boss gets a 4 by
        // 2 box here. GetComponent checks only the boss object, not its children.
        if (!boss.GetComponent<Collider2D>()) boss.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
    }

    static GameObject Helper(string name)
    {
        // A helper is a separate prefab, not a child of the boss, with 30 health and its own
        // atFighter firing HelperShot.
        GameObject go = Simple(Host.Prefab(name), 30);
        atFighter f = go.AddComponent<atFighter>();
        f.projectile = Shot("HelperShot");
        f.attackRate = 1;
        return go;
    }

    /// <summary>A bombardManager trigger at a side of the play area, at the boss's height.</summary>
    static void Edge(float x)
    {
        // The Rigidbody2D lets the trigger report contacts. The 2 by 6 box at y 11 spans the
        // boss's height, so a boss passing its x reaches bombardManager.
        GameObject go = new GameObject("Edge");
        go.transform.position = new Vector3(x, 11);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(2, 6);
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<bombardManager>();
    }

    /// <summary>Runs frames, noting the names of the live objects; with aim, the player steers under the boss.</summary>
    void Play(float seconds, GameObject aim = null)
    {
        // Each frame counts as 0.02 s, and the frame count is rounded. Play(4) runs 200 frames and
        // Play(0.02f) runs exactly one.
        for (int n = 0; n < Mathf.RoundToInt(seconds / 0.02f); n++)
        {
            GameObject ship = StageScene.Ship();
            // Only the ship's x follows the aim, and its y is kept. The Unity null check skips
            // this step once either object is destroyed.
            if (aim && ship) ship.transform.position = new Vector3(aim.transform.position.x, ship.transform.position.y);
            Host.Frames(1);
            // Stripping "(Clone)" lets instantiated prefabs match the plain names in parts.
            foreach (Transform t in Object.FindObjectsOfType<Transform>()) seen.Add(t.name.Replace("(Clone)", ""));
        }
    }

    /// <summary>Runs frames until done holds, for at most the given seconds; returns whether it did.</summary>
    static bool Until(Func<bool> done, float seconds)
    {
        // done is checked before each frame. It is checked once more on return, so a condition
        // that turns true on the last frame still counts. For example, 6 seconds allows up to 300
        // frames.
        for (int n = 0; n < seconds / 0.02f && !done(); n++) Host.Frames(1);
        return done();
    }

    static List<GameObject> Live(string name)
    {
        // Matches only instantiated clones. The prefab itself and children named without the
        // suffix are left out.
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == name + "(Clone)").Select(t => t.gameObject).ToList();
    }

    /// <summary>Whether a shot is turned by degrees times its sideways speed.</summary>
    static bool Tilted(GameObject shot, float degrees)
    {
        // want is a z rotation of degrees times the shot's x velocity. For example, degrees 15 and
        // velocity.x 2 give 30°. The shot's right vector must match want's within 0.001.
        Quaternion want = Quaternion.Euler(0, 0, degrees * shot.GetComponent<Rigidbody2D>().velocity.x);
        return Vector3.Distance(shot.transform.rotation * Vector3.right, want * Vector3.right) < 0.001f;
    }

    /// <summary>The boss spawned by basicSpawner for its zone, with Random seeded; the scene's extras only if asked.</summary>
    T Begin<T>(string name, bool withExtras = false) where T : Component
    {
        // The seed is set before anything is built, so the boss's random choices repeat from run
        // to run.
        Host.Seed(1);
        stage = new StageScene();
        BuildBoss(name);
        // BuildBoss for atBK01 always sets extras, so it is cleared here unless this test asks for
        // the Edge triggers.
        if (!withExtras) extras = null;
        StartScene("Game", () => { stage.Build(1, Zone(name)); extras?.Invoke(); });
        // One frame lets the spawner create the boss before it is looked up. The result is null if
        // the boss has no T.
        Host.Frames(1);
        return Object.FindObjectOfType<Boss>().GetComponent<T>();
    }

    public static IEnumerable<object[]> Bosses() { return Names.Select(n => new object[] { n }); }

    [Theory]
    [MemberData(nameof(Bosses))]
    public void BossOfItsZoneAttacksAndFallsToThePlayersShots(string name)
    {
        // The theory test is the only caller that keeps extras, so atBK01 meets its edges here.
        GameObject boss = Begin<Boss>(name, true).gameObject;
        Assert.Equal(name + "(Clone)", boss.name);
        // The first 4 seconds run without firing, so the boss shows its attacks first. Then fire
        // is held and the ship follows the boss for up to 600 one-frame steps, about 12 s.
        Play(4);
        Host.SetButton("Fire1", true);
        for (int n = 0; n < 600 && boss; n++) Play(0.02f, boss);

        // Unity's overloaded bool on a destroyed object is false, so this asserts the boss is
        // gone.
        Assert.False(boss);
        // Each entry is split on '|', and at least one of its names must be in seen.
        Assert.All(parts, p => Assert.True(p.Split('|').Any(seen.Contains), p));
        Assert.Contains("FinalBlast", seen);
        // Column 3 of this zone's row in zoneStatus must be set once the boss has ended.
        Assert.True(Object.FindObjectOfType<ZoneManager>().zoneStatus[Zone(name), 3]);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [MemberData(nameof(Bosses))]
    public void ARoundWaitsForTheCooldownOfTheAttackItKeeps(string name)
    {
        // Begin returns the boss's atFighter component.
        Assert.InRange(RoundGap(Begin<atFighter>(name), 5), 5, 250); // 0.1 s or more apart
    }

    [Fact]
    public void HealingModuleHealsTwiceAShotsDamageForItsDurationAndClawsFanFromTheWarnedSide()
    {
        atBH01 h = Begin<atBH01>("atBH01");
        enHealth hp = h.GetComponent<enHealth>();
        Assert.True(Until(() => h.healingMod.activeSelf, 6));
        float before = hp.health;
        // A player weapon is placed 0.7 below the module. One frame later health must have risen
        // by twice the shot's damage, and the shot must still exist.
        GameObject shot = Object.Instantiate(stage.weapons[0], h.healingMod.transform.position + new Vector3(0, -0.7f), Quaternion.identity);
        Host.Frames(1);
        Assert.Equal(before + 2 * shot.GetComponent<playerProjectile>().damage, hp.health);
        Assert.Single(Live("Heart"));
        Assert.True(shot);
        // regenDuration is 1, so the module is still shown at 0.9 s and hidden by 1.0 s.
        Host.Seconds(0.9f);
        Assert.True(h.healingMod.activeSelf);
        Host.Seconds(0.1f);
        Assert.False(h.healingMod.activeSelf);

        Assert.True(Until(() => Live("Claw").Count > 0, 8));
        // A warning at x 0 means the claws fan toward negative x; anywhere else means positive x.
        float side = Live("Warning")[0].transform.position.x == 0 ? -1 : 1;
        List<GameObject> claws = Live("Claw");
        // Seven claws, sorted by side times speed. Their x velocities must be 0, 1, ..., 6 times
        // side, one step per claw.
        Assert.Equal(Enumerable.Range(0, 7).Select(i => side * i), claws.Select(c => c.GetComponent<Rigidbody2D>().velocity.x).OrderBy(x => side * x));
        // Each claw must be turned 15° per unit of sideways speed.
        Assert.All(claws, c => Assert.True(Tilted(c, 15)));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SecondSphereWakesAtHalfHealth()
    {
        atBI01 i = Begin<atBI01>("atBI01");
        enHealth hp = i.GetComponent<enHealth>();
        // 180 of 450 leaves 270, above half, so the sphere stays hidden. The further 45 leaves
        // 225, exactly half, which must wake it.
        hp.getDamaged(180);
        Host.Frames(2);
        Assert.False(i.bSphere02.activeSelf);
        hp.getDamaged(45);
        Host.Frames(1);
        Assert.True(i.bSphere02.activeSelf);
        Assert.True(Until(() => Live("SphereShot").Count > 0, 2));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CannonsFanFromTheirPodsAndThunderStrikesWhenTheGlowEnds()
    {
        atBJ01 j = Begin<atBJ01>("atBJ01");
        Assert.True(Until(() => Live("Cannon").Count > 0, 4));
        List<GameObject> cannons = Live("Cannon");
        // The six cannon pods must give x velocities of -2, -1, -0.5, 0.5, 1 and 2.
        Assert.Equal(new[] { -2f, -1f, -0.5f, 0.5f, 1f, 2f }, cannons.Select(c => c.GetComponent<Rigidbody2D>().velocity.x).OrderBy(x => x));

        Assert.True(Until(() => j.glow.activeSelf, 6));
        // No thunder may exist while the glow shows. Within 1.1 s (thunderTime is 1) the glow ends
        // and one thunder appears at the thunder pod.
        Assert.Empty(Live("Thunder"));
        Assert.True(Until(() => !j.glow.activeSelf, 1.1f));
        Assert.Equal(j.thunderPod.transform.position, Assert.Single(Live("Thunder")).transform.position);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void RamDropsToTheFloorAndClimbsBackAndEdgesSwitchTheBombModule()
    {
        atBK01 k = Begin<atBK01>("atBK01");
        horizontalMove move = k.GetComponent<horizontalMove>();
        // MonoBehaviour.Invoke with delay 0 calls ramAttack by name.
        k.Invoke("ramAttack", 0); // as a round that keeps the ram
        Assert.True(Until(() => k.flame.activeSelf, 1));
        Assert.False(move.canMove);
        float low = k.transform.position.y;
        // low records the lowest y reached while the flame shows. The lambda returns true once the
        // flame hides.
        Assert.True(Until(() => { low = Mathf.Min(low, k.transform.position.y); return !k.flame.activeSelf; }, 3));
        // At its lowest the ram must be 2 to 2.2 above minY, and it must end at maxY - 2, to three
        // decimals.
        Assert.InRange(low, globalVars.Instance.minY + 2, globalVars.Instance.minY + 2.2f);
        Assert.Equal(globalVars.Instance.maxY - 2, k.transform.position.y, 3);
        Assert.True(move.canMove);

        // An Edge at the boss's x meets the boss on the next frame. The first contact must show
        // bombMod and clear beginBombing.
        Assert.True(Until(() => k.beginBombing, 4));
        Edge(k.transform.position.x);
        Host.Frames(1);
        Assert.True(k.bombMod.activeSelf);
        Assert.False(k.beginBombing);
        // With the boss tilted 30°, the second contact must hide bombMod and reset the z angle to
        // 0.
        k.transform.eulerAngles = new Vector3(0, 0, 30);
        Edge(k.transform.position.x);
        Host.Frames(1);
        Assert.False(k.bombMod.activeSelf);
        Assert.Equal(0, k.transform.eulerAngles.z);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BrainOpensOnlyOnceBothMasksFallAndTheEyeLaserHoldsTheBossUntilItsAnimationEnds()
    {
        atBL01 l = Begin<atBL01>("atBL01");
        Collider2D brain = l.GetComponent<CircleCollider2D>();
        int most = 0;
        // The lambda always returns false, so Until runs the full 3 s while tracking the peak
        // number of atFighter components. That peak must equal maxHelpers, which is 3.
        Until(() => { most = Math.Max(most, Object.FindObjectsOfType<atFighter>().Length); return false; }, 3);
        Assert.Equal(l.maxHelpers, most);
        Assert.False(l.glow.activeSelf);
        // Each mask has 60 health, so one 60-point hit ends it. Two frames pass before each check.
        l.mask1.GetComponent<enHealth>().getDamaged(60);
        Host.Frames(2);
        Assert.False(brain.enabled);
        l.mask2.GetComponent<enHealth>().getDamaged(60);
        Host.Frames(2);
        Assert.True(brain.enabled);

        horizontalMove move = l.GetComponent<horizontalMove>();
        Assert.True(Until(() => l.glow.activeSelf, 4));
        Assert.False(move.canMove);
        GameObject laser = null;
        // The first LaserL or LaserR clone must be parented to eyeCore, and the glow must be off
        // by then.
        Assert.True(Until(() => (laser = Live("LaserL").Concat(Live("LaserR")).FirstOrDefault()) != null, 1));
        Assert.Same(l.eyeCore.transform, laser.transform.parent);
        Assert.False(l.glow.activeSelf);
        // After a second the boss still cannot move. Calling restoreMovement on the laser's
        // moveAgain gives movement back at once.
        Host.Seconds(1);
        Assert.False(move.canMove);
        laser.GetComponent<moveAgain>().restoreMovement();
        Assert.True(move.canMove);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SpheresFireDualShotsAndLasersWhileTheirRotationWaits()
    {
        atBM01 m = Begin<atBM01>("atBM01");
        Assert.True(Until(() => Live("SphereShot").Count > 0, 4));
        Assert.False(m.rotationScript.enabled);
        List<GameObject> shots = Live("SphereShot");
        // The two spheres must fire four shots in all, two at x velocity -2 and two at 2, each
        // turned 22.5° per unit of sideways speed.
        Assert.Equal(new[] { -2f, -2f, 2f, 2f }, shots.Select(s => s.GetComponent<Rigidbody2D>().velocity.x).OrderBy(x => x));
        Assert.All(shots, s => Assert.True(Tilted(s, 22.5f)));

        // Rotation must stay disabled while the spheres fire.
        Assert.True(Until(() => Live("SphereLaser").Count > 0, 4));
        Assert.False(m.rotationScript.enabled);
        Assert.False(m.glow.activeSelf);
        // The lasers must be parented to the spheres in the same order as spheres. The rotation
        // must resume within 1.6 s.
        Assert.Equal(m.spheres.Select(s => s.transform), Live("SphereLaser").Select(s => s.transform.parent));
        Assert.True(Until(() => m.rotationScript.enabled, 1.6f));
        Assert.Empty(Host.errors);
    }
}
