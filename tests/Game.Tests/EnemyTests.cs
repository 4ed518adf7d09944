using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J14: ordinary enemies, their shots and movers, enemy health, explosions and score pop-ups.</summary>
public class EnemyTests : Stage
{
    static GameObject Body(string name, bool asset = true)
    {
        GameObject go = asset ? Host.Prefab(name) : new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>An enemy shot: a moving trigger with enemyProjectile.</summary>
    static GameObject EnemyShot(string name, float speed, bool asset = true)
    {
        GameObject shot = Body(name, asset);
        shot.AddComponent<Rigidbody2D>();
        enemyProjectile ep = shot.AddComponent<enemyProjectile>();
        ep.speed = speed;
        ep.fireSnd = 3;
        ep.lifeIsTimed = true;
        ep.timedLife = 1f;
        return shot;
    }

    static enHealth Health(GameObject go, float health, bool simpleDeath = true)
    {
        enHealth hp = go.AddComponent<enHealth>();
        hp.health = health;
        hp.damageTime = 0.1f;
        hp.damageColor = Color.red;
        hp.hitSnd = 5;
        hp.simpleDeath = simpleDeath;
        GameObject explosion = Body("Explosion");
        if (simpleDeath) go.AddComponent<simpleExplosion>().explosionGO = explosion;
        return hp;
    }

    /// <summary>An ordinary enemy as its prefab holds it: health, simple death, score pop-up, random fire.</summary>
    static GameObject Fighter(float health, int score)
    {
        GameObject enemy = Body("Fighter");
        Health(enemy, health);
        ScorePopUp pop = enemy.AddComponent<ScorePopUp>();
        pop.scoreValue = score;
        pop.scoreHolder = Host.Prefab("ScoreText");
        pop.scoreHolder.AddComponent<Text>();
        pop.scoreHolder.AddComponent<rmvPopUp>().floatDelta = 1f;
        atFighter at = enemy.AddComponent<atFighter>();
        at.attackRate = 2f;
        at.projectile = EnemyShot("EnemyShot", 5f);
        enemy.AddComponent<Enemy>();
        return enemy;
    }

    static EnemySpawner Formation(GameObject formation, GameObject enemy, float speed, int slots)
    {
        EnemySpawner spawner = formation.AddComponent<EnemySpawner>();
        spawner.enemyPrefab = enemy;
        spawner.speed = speed;
        spawner.spawnInterval = 0.1f;
        for (int i = 0; i < slots; i++) Host.Child(formation, "Slot" + i).transform.localPosition = new Vector3(2f * (i - 1), 0);
        return spawner;
    }

    static int[] Filled(EnemySpawner spawner)
    {
        return spawner.transform.Cast<Transform>().Select(t => t.childCount).ToArray();
    }

    static int Count(string prefix)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(prefix));
    }

    static string[] Sounds()
    {
        return Object.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().oneShots.Select(c => c.name).ToArray();
    }

    /// <summary>The "Game" stage with the managers started, then build() made as the scene's objects.</summary>
    void Scene(System.Action build)
    {
        StartScene("Game", () => { });
        Host.Frames(1);
        Host.Build(build);
    }

    [Fact]
    public void FormationEnemyShotDownAddsItsScoreAndCredits()
    {
        StageScene stage = new StageScene();
        Formation(stage.units[0], Fighter(50, 120), 1f, 3);
        StartScene("Game", () => stage.Build(1, 0));
        Host.Seconds(0.5f);
        EnemySpawner spawner = Object.FindObjectOfType<EnemySpawner>();
        Assert.Equal(new[] { 1, 1, 1 }, Filled(spawner));

        Host.SetButton("Fire1", true);
        for (int i = 0; i < 300 && PlayerManager.playerManager.playerScore == 0; i++) Host.Frames(1);
        Host.SetButton("Fire1", false);

        Assert.Equal(2, Filled(spawner).Sum());
        Assert.True(spawner.transform.position.x > 10.5f);
        Assert.Equal(120, PlayerManager.playerManager.playerScore);
        Assert.Equal(120, PlayerManager.playerManager.playerCredits);
        Assert.Equal(1, Count("Explosion"));
        Assert.Contains("sfx3", Sounds());
        Host.Frames(1);
        Assert.Equal("CREDITS: 120", GameObject.Find("creditsText").GetComponent<Text>().text);
        rmvPopUp pop = Object.FindObjectOfType<rmvPopUp>();
        Assert.Equal("120", pop.GetComponent<Text>().text);
        Assert.Equal("Canvas", pop.transform.parent.name);
        float y = pop.transform.position.y;
        Host.Seconds(0.5f);
        Assert.Equal(y + 0.5f, pop.transform.position.y, 2);
        pop.GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
        Host.Frames(1);
        Assert.False(pop);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FormationFillsSlotByIntervalTurnsAtItsEdgesAndRefillsOnlyWhenEmpty()
    {
        EnemySpawner spawner = null;
        Scene(() => spawner = Formation(At(new GameObject("Formation"), 10, 11), Body("Drone"), 10f, 3));
        Host.Frames(1);
        Assert.Equal(new[] { 1, 0, 0 }, Filled(spawner));
        Host.Seconds(0.2f);
        Assert.Equal(new[] { 1, 1, 1 }, Filled(spawner));

        float min = 10f, max = 10f;
        for (int i = 0; i < 150; i++)
        {
            Host.Frames(1);
            min = Mathf.Min(min, spawner.transform.position.x);
            max = Mathf.Max(max, spawner.transform.position.x);
        }
        // Edges 1 and 19 less half the formation's width 9.5, passed by at most one step.
        Assert.InRange(min, 5.75f - 0.2f, 5.75f);
        Assert.InRange(max, 14.25f, 14.25f + 0.2f);
        Assert.Equal(spawner.transform.GetChild(0).position.x, spawner.transform.GetChild(0).GetChild(0).position.x, 3);

        Object.Destroy(spawner.transform.GetChild(1).GetChild(0).gameObject);
        Host.Seconds(1f);
        Assert.Equal(new[] { 1, 0, 1 }, Filled(spawner));
        foreach (Transform slot in spawner.transform) foreach (Transform e in slot) Object.Destroy(e.gameObject);
        Host.Frames(2);
        Assert.Equal(new[] { 1, 0, 0 }, Filled(spawner));
        Host.Seconds(0.2f);
        Assert.Equal(new[] { 1, 1, 1 }, Filled(spawner));
    }

    [Fact]
    public void EnemyShotsAndTurretFireAtTheirRatesPlayTheirSoundAndEndAfterTheirLife()
    {
        GameObject turret = null, fighter = null, shredder = null;
        Scene(() =>
        {
            fighter = At(Body("Fighter", false), 5, 10);
            atFighter at = fighter.AddComponent<atFighter>();
            at.attackRate = 5f;
            at.projectile = EnemyShot("FighterShot", 4f);
            at.projectile.GetComponent<enemyProjectile>().lifeIsTimed = false;
            turret = At(new GameObject("Turret"), 15, 10);
            atHomming ah = turret.AddComponent<atHomming>();
            ah.attackRate = 5f;
            ah.origin = At(Host.Child(turret, "Muzzle"), 15, 9);
            ah.projectile = EnemyShot("TurretShot", 4f);
            shredder = At(Body("Shredder", false), 10, -2);
            shredder.GetComponent<BoxCollider2D>().size = new Vector2(30, 1);
            shredder.AddComponent<Shredder>();
        });
        Host.Seconds(10f);
        int fired = Sounds().Count(s => s == "sfx3");
        // Five a second each, on average, over ten seconds.
        Assert.InRange(fired, 70, 130);
        enemyProjectile[] left = Object.FindObjectsOfType<enemyProjectile>();
        // Turret shots last 1 s; fighter shots fall at 4 a second until the shredder below takes them.
        Assert.InRange(left.Count(s => s.name.StartsWith("TurretShot")), 1, 12);
        Assert.All(left.Where(s => s.name.StartsWith("TurretShot")), s => Assert.Equal(9f, s.transform.position.y));
        Assert.All(left.Where(s => s.name.StartsWith("FighterShot")), s => Assert.InRange(s.transform.position.y, -1.1f, 10f));
        Assert.Equal(new Vector2(0, -4), left.First(s => s.name.StartsWith("FighterShot")).GetComponent<Rigidbody2D>().velocity);
        Assert.True(shredder && fighter);
    }
}
