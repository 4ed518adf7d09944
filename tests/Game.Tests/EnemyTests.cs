/*
 * Builds small Unity scenes of enemies, formations, shots and movers, then steps time through Host
 * and checks positions, health, sounds, scores and which objects still exist. The static factories
 * Body, Shot, Health and Formation set up each piece, and every test builds its scene before it
 * steps any frames. The read-back helpers do the checking: Filled counts enemies per formation
 * slot, Count counts live objects by name, Sweep records an x range while frames advance, and
 * Sounds lists the played one-shot clips.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J14: ordinary enemies, their shots and movers, enemy health, explosions and score pop-ups.</summary>
public class EnemyTests : Stage
{
    /// <summary>A trigger with a sprite at (x, y); a prefab unless live.</summary>
    static GameObject Body(string name, float x = 0, float y = 0, bool live = false)
    {
        // Non-live bodies act as templates, and their spawned copies are later found by the
        // "(Clone)" suffix Unity adds to instantiated objects.
        GameObject go = live ? new GameObject(name) : Host.Prefab(name);
        go.transform.position = new Vector3(x, y);
        go.AddComponent<SpriteRenderer>();
        // A trigger collider reports overlaps without any physical push, so shots and enemies pass
        // through each other while still registering contact.
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>An enemy shot with fire sound 3, timed when life is above 0.</summary>
    static GameObject Shot(string name, float speed, float life, float x = 0, float y = 0, bool live = false)
    {
        GameObject shot = Body(name, x, y, live);
        shot.AddComponent<Rigidbody2D>();
        // A life of 0 makes the shot untimed: FighterShot uses 0 and lasts until the shredder,
        // while TurretShot uses 1 and ends after a second.
        enemyProjectile ep = shot.AddComponent<enemyProjectile>();
        (ep.speed, ep.fireSnd, ep.lifeIsTimed, ep.timedLife) = (speed, 3, life > 0, life);
        return shot;
    }

    static enHealth Health(GameObject go, float health, bool simpleDeath = true)
    {
        // A damageTime of 0.1 is the flash that the health test checks: red right after a hit and
        // white again 0.1 s later; hit and death sounds appear as "sfx5" and "sfx6".
        enHealth hp = go.AddComponent<enHealth>();
        (hp.health, hp.damageTime, hp.damageColor, hp.hitSnd, hp.deathSnd, hp.simpleDeath) = (health, 0.1f, Color.red, 5, 6, simpleDeath);
        // Only simple deaths get an explosion template; the boss passes false and explodes through
        // bossExplosion instead.
        if (simpleDeath) go.AddComponent<simpleExplosion>().explosionGO = Body("Explosion");
        return hp;
    }

    /// <summary>
    /// Adds a spawner that fills one slot per 0.1 s interval into three child slots.
    /// </summary>
    static EnemySpawner Formation(GameObject formation, GameObject enemy, float speed)
    {
        EnemySpawner spawner = formation.AddComponent<EnemySpawner>();
        (spawner.enemyPrefab, spawner.speed, spawner.spawnInterval) = (enemy, speed, 0.1f);
        // Slot local x is 2·(i − 1): i = 0, 1, 2 gives −2, 0 and 2.
        for (int i = 0; i < 3; i++) Host.Child(formation, "Slot" + i).transform.localPosition = new Vector3(2f * (i - 1), 0);
        return spawner;
    }

    /// <summary>
    /// One entry per slot in child order, each the number of enemies under it; {1, 0, 1} means only
    /// the middle slot is empty.
    /// </summary>
    static int[] Filled(EnemySpawner spawner) { return spawner.transform.Cast<Transform>().Select(t => t.childCount).ToArray(); }

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so destroyed or disabled ones are not counted.
    /// </summary>
    static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

    /// <summary>
    /// Takes one sample before each frame step, for frames samples in all; the loop steps once more
    /// after the last sample, and that final position is not recorded.
    /// </summary>
    static (float, float) Sweep(Transform t, int frames)
    {
        float min = t.position.x, max = min;
        for (int i = 0; i < frames; i++, Host.Frames(1)) (min, max) = (Mathf.Min(min, t.position.x), Mathf.Max(max, t.position.x));
        return (min, max);
    }

    /// <summary>
    /// Clips are read in play order, which is why the tests use Last() as the most recent sound.
    /// </summary>
    static string[] Sounds() { return Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots.Select(c => c.name).ToArray(); }

    /// <summary>The "Game" stage, its managers started, then build() made as the scene's objects.</summary>
    void Scene(System.Action build)
    {
        StartScene("Game", () => { });
        Host.Build(build);
    }

    /// <summary>
    /// A fighter template (health 50, worth 120, firing EnemyShot) fills the first formation in
    /// StageScene's units, then the player fires until one kill lands.
    /// </summary>
    [Fact]
    public void FormationEnemyShotDownAddsItsScoreAndCredits()
    {
        StageScene stage = new StageScene();
        GameObject fighter = Body("Fighter");
        Health(fighter, 50);
        ScorePopUp pop = fighter.AddComponent<ScorePopUp>();
        (pop.scoreValue, pop.scoreHolder) = (120, Host.Prefab("ScoreText"));
        pop.scoreHolder.AddComponent<Text>();
        pop.scoreHolder.AddComponent<rmvPopUp>().floatDelta = 1f;
        atFighter at = fighter.AddComponent<atFighter>();
        (at.attackRate, at.projectile) = (2f, Shot("EnemyShot", 5f, 1f));
        fighter.AddComponent<Enemy>();
        Formation(stage.units[0], fighter, 1f);
        StartScene("Game", () => stage.Build(1, 0));
        // At a 0.1 s interval, half a second is enough to fill all three slots, which the next
        // assert confirms.
        Host.Seconds(0.5f);
        EnemySpawner spawner = Object.FindObjectOfType<EnemySpawner>();
        Assert.Equal(new[] { 1, 1, 1 }, Filled(spawner));

        Host.SetButton("Fire1", true);
        // Fire is held for at most 300 frames and stops as soon as the score leaves 0, so exactly
        // one kill is measured.
        for (int i = 0; i < 300 && PlayerManager.playerManager.playerScore == 0; i++) Host.Frames(1);
        Host.SetButton("Fire1", false);
        // One of the three enemies is gone, leaving two.
        Assert.Equal(2, Filled(spawner).Sum());
        Assert.Equal(120, PlayerManager.playerManager.playerScore);
        // The scoreValue of 120 goes to both score and credits.
        Assert.Equal(120, PlayerManager.playerManager.playerCredits);
        Assert.Equal(1, Count("Explosion(Clone)"));
        Host.Frames(1);
        // The credits HUD is read one frame after the kill.
        Assert.Equal("CREDITS: 120", GameObject.Find("creditsText").GetComponent<Text>().text);
        Text text = Object.FindObjectOfType<rmvPopUp>().GetComponent<Text>();
        Assert.Equal("120", text.text);
        // With floatDelta 1, the pop-up should rise 0.5 in 0.5 s, checked to two decimals.
        float y = text.transform.position.y;
        Host.Seconds(0.5f);
        Assert.Equal(y + 0.5f, text.transform.position.y, 2);
        // Lowering alpha to 0.2 makes the pop-up disappear on the next frame; a destroyed Unity
        // object then tests false.
        text.color = new Color(1, 1, 1, 0.2f);
        Host.Frames(1);
        Assert.False(text);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FormationFillsSlotByIntervalTurnsAtItsEdgesAndRefillsOnlyWhenEmpty()
    {
        EnemySpawner spawner = null;
        // The formation sits live at (10, 11) and moves at speed 10.
        Scene(() => spawner = Formation(Body("Formation", 10, 11, true), Body("Drone"), 10f));
        Host.Frames(1);
        // After one frame only the first slot holds an enemy; 0.2 s later, at a 0.1 s interval,
        // all three are full.
        Assert.Equal(new[] { 1, 0, 0 }, Filled(spawner));
        Host.Seconds(0.2f);
        Assert.Equal(new[] { 1, 1, 1 }, Filled(spawner));
        (float min, float max) = Sweep(spawner.transform, 150);
        // Edges 1 and 19 less half the formation's width 9.5, passed by at most one step.
        Assert.InRange(min, 5.55f, 5.75f);
        Assert.InRange(max, 14.25f, 14.45f);
        // Each enemy sits exactly at its slot's x, to three decimals.
        Assert.Equal(spawner.transform.GetChild(0).position.x, spawner.transform.GetChild(0).GetChild(0).position.x, 3);

        // Losing only the middle enemy leaves its slot empty for a whole second, because refills
        // start only once every slot is empty.
        Object.Destroy(spawner.transform.GetChild(1).GetChild(0).gameObject);
        Host.Seconds(1f);
        Assert.Equal(new[] { 1, 0, 1 }, Filled(spawner));
        // After every enemy is cleared, the first slot refills within two frames and the rest
        // follow one interval apart.
        foreach (Transform slot in spawner.transform) foreach (Transform e in slot) Object.Destroy(e.gameObject);
        Host.Frames(2);
        Assert.Equal(new[] { 1, 0, 0 }, Filled(spawner));
        Host.Seconds(0.2f);
        Assert.Equal(new[] { 1, 1, 1 }, Filled(spawner));
    }

    [Fact]
    public void FighterAndTurretFireAtTheirRatesAndShotsEndAfterTheirLifeOrAtTheShredder()
    {
        Scene(() =>
        {
            // The fighter fires FighterShot at rate 5 from (5, 10); the turret fires timed
            // TurretShot from the muzzle at (15, 9).
            atFighter at = Body("Fighter", 5, 10, true).AddComponent<atFighter>();
            (at.attackRate, at.projectile) = (5f, Shot("FighterShot", 4f, 0));
            atHomming ah = new GameObject("Turret").AddComponent<atHomming>();
            (ah.attackRate, ah.origin, ah.projectile) = (5f, Body("Muzzle", 15, 9, true), Shot("TurretShot", 4f, 1f));
            // A 30-wide shredder centred at (10, −2) spans x −5 to 25 and catches falling fighter
            // shots.
            Body("Shredder", 10, -2, true).AddComponent<Shredder>().GetComponent<BoxCollider2D>().size = new Vector2(30, 1);
        });
        Host.Seconds(10f);
        // Five a second each, on average, over ten seconds.
        Assert.InRange(Sounds().Count(s => s == "sfx3"), 70, 130);
        enemyProjectile[] shots = Object.FindObjectsOfType<enemyProjectile>();
        // A turret shot lives only one second, so few remain; 1 to 12 of them are still at the
        // muzzle height of 9.
        Assert.InRange(shots.Count(s => s.name == "TurretShot(Clone)" && s.transform.position.y == 9f), 1, 12);
        // Surviving fighter shots are all above the shredder's band and move straight down at
        // their speed of 4.
        Assert.All(shots.Where(s => s.name == "FighterShot(Clone)"), s => Assert.True(s.transform.position.y > -1.1f && s.GetComponent<Rigidbody2D>().velocity.y == -4f));
    }

    [Fact]
    public void EnemyHealthHasTheZoneBonusTakesShotsAndBlastsFlashesAndDies()
    {
        StartScene("Game", () => { });
        PlayerManager pm = PlayerManager.playerManager;
        (pm.nextZone, pm.gameType, pm.difficulty) = (7, 2, 2);
        for (int z = 0; z < 4; z++) Object.FindObjectOfType<ZoneManager>().updateStatus(z, 3);
        enHealth enemy = null, boss = null;
        Host.Build(() =>
        {
            enemy = Health(Body("Enemy", 5, 10, true), 100);
            boss = Health(Body("Boss", 12, 12, true), 100, false);
            boss.criticalHitSnd = 8;
            boss.gameObject.AddComponent<Boss>();
            boss.gameObject.AddComponent<horizontalMove>();
            bossExplosion be = boss.gameObject.AddComponent<bossExplosion>();
            (be.explosionGO, be.finalExplosionGO, be.cooldown, be.explosionRate) = (Body("Explosion"), Body("Explosion"), 0.05f, 2);
        });
        // 2.5% more for each of the four completed zones.
        Assert.Equal(110f, enemy.health);

        // A player shot with ID 0 overlapping the enemy is used up in one frame and cuts health
        // from 110 to 80.
        GameObject shot = Object.Instantiate(StageScene.Shot("Shot", 0, "playerProjectile"), enemy.transform.position, Quaternion.identity);
        Host.Frames(1);
        Assert.False(shot);
        Assert.Equal(80f, enemy.health);
        Assert.Equal(Color.red, enemy.GetComponent<SpriteRenderer>().color);
        Assert.Equal("sfx5", Sounds().Last());
        Host.Seconds(0.1f);
        Assert.Equal(Color.white, enemy.GetComponent<SpriteRenderer>().color);

        // An 80-damage blast on 80 remaining health kills the enemy, and the blast is used up too.
        GameObject blast = Body("Blast", 5, 10, true);
        blast.AddComponent<Rigidbody2D>();
        blast.AddComponent<damageBlast>().damage = 80;
        Host.Frames(1);
        Assert.False(blast);
        Assert.False(enemy);
        Assert.Equal("sfx6", Sounds().Last());
        // The single explosion clone is drawn with sorting order 1.
        Assert.Equal(1, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name == "Explosion(Clone)" && r.sortingOrder == 1));

        // Damage of 110, the bonused health seen on the enemy, plays critical-hit sound 8; the
        // boss still exists a frame later and is gone within 0.2 s, with cooldown 0.05.
        boss.getDamaged(110);
        Assert.Equal("sfx8", Sounds().Last());
        Host.Frames(1);
        Assert.True(boss);
        Host.Seconds(0.2f);
        Assert.False(boss);
        // The zone status entry [7, 3] becomes true, 7 being the nextZone set above.
        Assert.True(Object.FindObjectOfType<ZoneManager>().zoneStatus[7, 3]);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AimedShotsFlyAtTheShipThenFallAndTheOthersFollowTheirFields()
    {
        GameObject ship = null, msle = null, timed = null, yoyo = null, orb = null, side = null, fast = null, weave = null;
        flare fl = null;
        Scene(() =>
        {
            // The ship starts at (4, 2), which is the aim point the missile keeps.
            ship = Body("Ship", 4, 2, true);
            ship.AddComponent<PlayerShip>();
            Body("Launcher", 15, 12, true);
            (msle = Shot("Missile", 5, 0, 10, 12, true)).AddComponent<hommingMsle>();
            (timed = Shot("Tracker", 5, 0, 10, 12, true)).AddComponent<timedHomming>();
            yoyoObject y = (yoyo = Shot("Saw", 10, 0, 15, 11, true)).AddComponent<yoyoObject>();
            (y.anchor, y.returnSndPnt, y.returnSnd) = ("Launcher", 5, 4);
            (orb = Shot("Orb", 5, 0, 10, 10, true)).AddComponent<orbFall>().heightThreshhold = 10;
            (side = Shot("Shard", 5, 0, 10, 12, true)).AddComponent<moveSideways>().heightUmbral = 10;
            side.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
            speedUp su = (fast = Shot("Bomb", 5, 0, 0, 0, true)).AddComponent<speedUp>();
            (su.initSpeed, su.speedDelta) = (2, 4);
            uShot u = (weave = Shot("UShot", 5, 0, 10, 12, true)).AddComponent<uShot>();
            (u.wideness, u.hSpeed) = (4, 4);
            splitIn8 split = new GameObject("Splitter").AddComponent<splitIn8>();
            split.splinter = Shot("Splinter", 1, 0);
            split.directions = Enumerable.Range(0, 8).Select(i => new Vector3(i, 1)).ToArray();
            fl = Shot("Flare", 5, 0, 10, 12, true).AddComponent<flare>();
            (fl.target, fl.ltarget, fl.rtarget, fl.ctarget) = (new Vector3(10, 8), new Vector3(2, 8), new Vector3(18, 8), new Vector3(10, 6));
            (fl.color1, fl.color2, fl.color3, fl.horizontalSpeed) = (Color.red, Color.black, Color.white, 4);
            scaleObject so = fl.gameObject.AddComponent<scaleObject>();
            (so.enabled, so.augmentRatio, so.maxX) = (false, Vector3.one, 3);
            timedFade tf = fl.gameObject.AddComponent<timedFade>();
            (tf.enabled, tf.life, tf.fadeRate, tf.alphaDeathValue) = (false, 1, 0.1f, 0.2f);
        });
        // Each splinter's velocity equals its direction (i, 1), in the same order as the
        // directions array.
        Host.Seconds(0.5f);
        Assert.Equal(Enumerable.Range(0, 8).Select(i => new Vector2(i, 1)), Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.name == "Splinter(Clone)").Select(r => r.velocity));
        // Moving the ship to x 16 after 0.5 s lets the later asserts tell apart the missile's
        // first aim (x 4) from the tracker's re-aim (x 16).
        ship.transform.position = new Vector3(16, 2);
        Host.Seconds(0.7f);
        Assert.InRange(weave.transform.position.x, 8f, 12f);
        // The shard started moving down at 5 and, past its heightUmbral of 10, now moves right at
        // 5 from x 10.
        Assert.True(side.transform.position.x > 10f && side.GetComponent<Rigidbody2D>().velocity == new Vector2(5, 0));
        // With initSpeed 2 and speedDelta 4, after 1.2 s the bomb's speed is 2 + 4 × 1.2 = 6.8,
        // moving down.
        Assert.Equal(-6.8f, fast.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(orb.transform.position == new Vector3(10, 4));
        // The white flare grows and, a second after reaching its first point, fades away.
        Assert.Equal(Color.white, fl.GetComponent<SpriteRenderer>().color);
        // The flare is on x 10 below y 6.5, near its centre target (10, 6), and has grown past
        // scale 1.3.
        Assert.True(fl.transform.position.x == 10f && fl.transform.position.y < 6.5f && fl.transform.localScale.x > 1.3f);
        Host.Seconds(2.8f);
        Assert.False(fl);
        // The missile keeps its first aim; the tracker re-aims once, halfway down; both then fall.
        Assert.Equal(4f, msle.transform.position.x, 3);
        Assert.Equal(16f, timed.transform.position.x, 3);
        Assert.True(msle.transform.position.y < 0f && timed.transform.position.y < 0f);
        // The saw went to the ship's first place, fell to 0, then rose back to the launcher and went.
        Assert.False(yoyo);
        // The saw's return sound, number 4, plays exactly once.
        Assert.Equal(1, Sounds().Count(c => c == "sfx4"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SidewaysMoverBouncesFreezesForAWhileAndEnragesOnceWhenItsPartnerDies()
    {
        GameObject partner = null, watcher = null;
        horizontalMove mover = null;
        WaypointFollower path = null;
        Scene(() =>
        {
            (mover = Body("Twin", 10, 10, true).AddComponent<horizontalMove>()).hasBasicMove = true;
            mover.speed = 10;
            mover.gameObject.AddComponent<isFreezable>();
            // The enrage partner is also the object the conditionedKill on watcher depends on.
            mover.gameObject.AddComponent<enrage>().partner = partner = new GameObject("Partner");
            (watcher = new GameObject("Part")).AddComponent<conditionedKill>().dependantGO = partner;
            (path = Body("Diver", 0, 1, true).AddComponent<WaypointFollower>()).gameObject.AddComponent<Rigidbody2D>();
            (path.speed, path.destroyAtLastWaypoint, path.waypoints) = (0.1f, true, new[] { new GameObject().transform, Body("W", 4, 0, true).transform, watcher.transform });
        });
        Host.Seconds(0.6f);
        // 0.1 a step to the origin, then to (4, 0); gone at the last waypoint.
        Assert.True(path.transform.position == new Vector3(1.9f, 0));
        (float min, float max) = Sweep(mover.transform, 40);
        Assert.True(path && path.transform.position.x < 4); // turned to the last waypoint, still on its way
        (float min2, float max2) = Sweep(mover.transform, 110);
        (min, max) = (Mathf.Min(min, min2), Mathf.Max(max, max2));
        Assert.False(path);
        // Edges 1 and 19 less half its width, passed by at most one step.
        Assert.True(min < 1.5f && min >= 1.3f && max > 18.5f && max <= 18.7f);

        GameObject ice = Body("Freeze");
        ice.AddComponent<Rigidbody2D>();
        freezingShot fs = ice.AddComponent<freezingShot>();
        (fs.freezeTime, fs.freezeSpeed, fs.freezeColor) = (0.5f, 1f, Color.black);
        // A freeze hit sets speed to the freezeSpeed of 1 and the colour to black.
        Object.Instantiate(ice, mover.transform.position, Quaternion.identity);
        Host.Frames(2);
        Assert.Equal((1f, Color.black), (mover.speed, mover.GetComponent<SpriteRenderer>().color));
        Object.Instantiate(ice, mover.transform.position, Quaternion.identity); // a second hit while frozen
        Host.Seconds(0.55f);
        // Once the 0.5 s freezeTime has passed, speed 10 and white are back.
        Assert.Equal((10f, Color.white), (mover.speed, mover.GetComponent<SpriteRenderer>().color));

        // When the partner is destroyed, speed rises from 10 to 15 and the watcher, which depends
        // on the partner, is removed.
        Object.Destroy(partner);
        Host.Seconds(0.5f);
        Assert.Equal(15f, mover.speed);
        Assert.False(watcher);
    }

    [Fact]
    public void LegacyEnemyTakesAShotOnceAndItsFormationThawsAfterTheFirstFreezeOrTheFrozenEnemysDeath()
    {
        EnemySpawner spawner = null;
        Scene(() =>
        {
            GameObject score = new GameObject("scoreText");
            // EnemyBackup is given a scoreManager with a credits text in the scene.
            score.AddComponent<scoreManager>().creditsText = score.AddComponent<Text>();
            GameObject drone = Body("Drone");
            drone.AddComponent<EnemyBackup>().health = 100;
            spawner = Formation(Body("Formation", 10, 11, true), drone, 10f);
        });
        Host.Seconds(0.3f);
        EnemyBackup[] e = spawner.GetComponentsInChildren<EnemyBackup>();
        Object.Instantiate(StageScene.Shot("Shot", 0, "playerProjectile"), e[0].transform.position, Quaternion.identity);
        Host.Frames(1);
        // Health falls by weapon 0's damage at tier 0, as read from WpnDataManager.
        Assert.Equal(100 - Object.FindObjectOfType<WpnDataManager>().weaponStats[0].damage[0], e[0].health);

        GameObject ice = Body("Freeze");
        ice.AddComponent<Rigidbody2D>();
        freezingShot fs = ice.AddComponent<freezingShot>();
        (fs.freezeTime, fs.freezeSpeed, fs.freezeColor) = (0.5f, 1f, Color.black);
        // Each ice copy is destroyed after 0.05 s, so it can hit only around its spawn time.
        void Freeze(int i) { Object.Destroy(Object.Instantiate(ice, e[i].transform.position, Quaternion.identity), 0.05f); }
        Freeze(0);
        Host.Seconds(0.1f);
        // Freezing a second enemy while frozen, then waiting 0.6 s, leaves the formation back at
        // speed 10.
        Freeze(1); // while the formation is frozen
        Host.Seconds(0.6f);
        Assert.Equal(10f, spawner.speed);
        // A fresh freeze slows the formation to 1; destroying the frozen enemy restores 10 within
        // one frame.
        Freeze(2);
        Host.Seconds(0.1f);
        Assert.Equal(1f, spawner.speed);
        Object.Destroy(e[2].gameObject);
        Host.Frames(1);
        Assert.Equal(10f, spawner.speed);
    }

    [Fact]
    public void GluedPartKeepsItsTurnOnATurnedHull()
    {
        GameObject part = null;
        Scene(() =>
        {
            GameObject hull = Body("Hull", 5, 5, true);
            // Rotating the local offset (1, 0) by the hull's 90° turn gives (0, 1), so the part
            // lands at (5, 5) + (0, 1) = (5, 6) and keeps the 90° turn.
            hull.transform.eulerAngles = new Vector3(0, 0, 90);
            (part = Host.Child(hull, "Part")).AddComponent<glueCpnt>().lPos = new Vector3(1, 0);
        });
        Host.Frames(2);
        Assert.Equal(90, part.transform.eulerAngles.z, 3);
        Assert.Equal(new Vector3(5, 6), part.transform.position);
    }

    [Fact]
    public void ShieldsComeOnAt70And50And30PercentAndSmokeAtHalfHealth()
    {
        enHealth hp = null;
        Scene(() =>
        {
            hp = Health(Body("Carrier", 10, 10, true), 100);
            shieldActivator sa = hp.gameObject.AddComponent<shieldActivator>();
            (sa.shield1, sa.shield2, sa.shield3) = (Host.Child(hp.gameObject, "S1"), Host.Child(hp.gameObject, "S2"), Host.Child(hp.gameObject, "S3"));
            genSmoke smoke = hp.gameObject.AddComponent<genSmoke>();
            (smoke.smokeGO, smoke.cooldown, smoke.cloudsPerIteration) = (Host.Prefab("Smoke"), 1f, 2);
            // The shields start inactive, so only damage can switch them on.
            foreach (Transform t in hp.transform) t.gameObject.SetActive(false);
        });
        Host.Frames(1);
        // Damage adds up to health 71, 69, 49 and 29: shield 1 turns on below 70, shield 2 and two
        // smoke clouds below 50, shield 3 below 30; the 1 s smoke cooldown keeps the cloud count
        // at 2.
        foreach ((float damage, string shields, int smoke) in new[] { (29f, "FFF", 0), (2f, "TFF", 0), (20f, "TTF", 2), (20f, "TTT", 2) })
        {
            hp.getDamaged(damage);
            Host.Frames(1);
            Assert.Equal(shields, string.Concat(hp.transform.Cast<Transform>().Select(c => c.gameObject.activeSelf ? "T" : "F")));
            Assert.Equal(smoke, Count("Smoke(Clone)"));
        }
    }
}
