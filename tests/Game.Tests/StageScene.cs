using Type = System.Type;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Game" stage as its scene and prefabs would hold it: the three ship prefabs with their
/// scripts, WpnDataManager's weapon, missile and bomb prefabs, the HUD objects that the ship's
/// scripts look up by name, a LevelManager that spawns the ship and a basicSpawner with one unit
/// per zone. Tests add what their job needs to the prefabs before starting the stage.
/// </summary>
public class StageScene
{
    public readonly GameObject[] weapons = new GameObject[12];
    /// <summary>msleBombs: the three missiles (0 to 2), then the three bombs' launchers' bombs (3 to 5).</summary>
    public readonly GameObject[] msleBombs = new GameObject[6];
    public readonly GameObject[] ships = new GameObject[3];
    public readonly GameObject[] units = new GameObject[25];
    public GameObject basicProjectile;

    /// <summary>The layer of the player's shots, missiles, blasts and bombs.</summary>
    public static int PlayerShots { get { return LayerMask.NameToLayer("PlayerShots"); } }

    /// <summary>
    /// The shield's circle collider is on the "Shield" child, where playerShield meets hits. As the
    /// project's layer collision matrix does, the ship and its shield ("Player"), the player's shots
    /// and the splinters that modData moves to "Splinters" meet neither each other nor themselves.
    /// </summary>
    public StageScene()
    {
        foreach (string a in new[] { "PlayerShots", "Splinters" })
            foreach (string b in new[] { "Player", "PlayerShots", "Splinters" })
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(a), LayerMask.NameToLayer(b));
        for (int i = 0; i < weapons.Length; i++) weapons[i] = Shot("Weapon" + i, i, "playerProjectile");
        basicProjectile = Shot("BasicShot", 0, "playerProjectile");
        basicProjectile.AddComponent<unlimitedAmmo>();
        for (int i = 0; i < 3; i++) msleBombs[i] = Shot("Missile" + i, i, "playerProjectile");
        for (int i = 3; i < 6; i++) (msleBombs[i] = Host.Prefab("Bomb" + i)).layer = PlayerShots;
        for (int i = 0; i < units.Length; i++) units[i] = Host.Prefab("Unit" + i);
        GameObject explosion = Host.Prefab("ShipExplosion");
        for (int i = 0; i < 3; i++) ships[i] = Ship(i + 1, explosion);
    }

    /// <summary>A placeholder prefab: a blank sprite and the given scripts.</summary>
    public static GameObject Placeholder(string name, params Type[] scripts)
    {
        GameObject go = Host.Prefab(name);
        go.AddComponent<SpriteRenderer>();
        foreach (Type t in scripts) go.AddComponent(t);
        return go;
    }

    /// <summary>A placeholder prefab that meets others: blank sprite, body, trigger and the given scripts.</summary>
    public static GameObject Part(string name, params Type[] scripts)
    {
        GameObject go = Placeholder(name);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        foreach (Type t in scripts) go.AddComponent(t);
        return go;
    }

    /// <summary>A placeholder shot: playerProjectile with the weapon's table row, a trigger and a body.</summary>
    public static GameObject Shot(string name, int id, string tag)
    {
        GameObject shot = Host.Prefab(name);
        shot.tag = tag;
        shot.layer = PlayerShots;
        shot.AddComponent<SpriteRenderer>();
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<BoxCollider2D>().isTrigger = true;
        shot.AddComponent<playerProjectile>().ID = id;
        return shot;
    }

    GameObject Ship(int type, GameObject explosion)
    {
        GameObject ship = Host.Prefab("Ship" + type);
        ship.layer = LayerMask.NameToLayer("Player");
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<PolygonCollider2D>();
        ship.AddComponent<PlayerShip>().shipType = type;
        controlAnimation ctrl = ship.AddComponent<controlAnimation>();
        ctrl.tcScript = ship.AddComponent<TouchControl>();
        ctrl.tmScript = ship.AddComponent<TouchMove>();
        ctrl.mvScript = ship.AddComponent<MoveShip>();
        ctrl.mvScript.haxis = "Horizontal";
        ctrl.mvScript.vaxis = "Vertical";
        ctrl.phScript = ship.AddComponent<playerHealth>();
        ctrl.phScript.explosion = explosion;
        ctrl.phScript.invulTime = 0.5f;
        ctrl.phScript.spawninvulTime = 1f;
        ctrl.phScript.dmgTime = 0.1f;
        ctrl.f1Script = ship.AddComponent<Fire1>();
        ctrl.f2Script = ship.AddComponent<Fire2>();
        ctrl.fmScript = ship.AddComponent<FireMissile>();
        ctrl.fmScript.projectile = msleBombs[type - 1];
        GameObject launcher = Host.Child(ship, "BombLauncher");
        playerBomb bomb = launcher.AddComponent<playerBomb>();
        bomb.bomb = msleBombs[type + 2];
        bomb.cooldown = 1f;
        ctrl.fbScript = ship.AddComponent<FireBomb>();
        ctrl.fbScript.bomb = launcher;
        ctrl.lsrwScript = ship.AddComponent<LastResortWpn>();
        ctrl.lsrwScript.basicProjectile = basicProjectile;
        GameObject shield = Host.Child(ship, "Shield");
        shield.layer = ship.layer;
        shield.AddComponent<SpriteRenderer>();
        shield.AddComponent<CircleCollider2D>();
        ctrl.psScript = shield.AddComponent<playerShield>();
        ctrl.psScript.shieldDmgObj = Host.Prefab("ShieldHit");
        ctrl.psScript.shieldDmgObj.AddComponent<SpriteRenderer>();
        return ship;
    }

    /// <summary>
    /// Builds the stage's objects for ship 1 to 3 in a zone, with the ship's starting weapons; the
    /// persistent managers must exist (Stage.StartScene builds them first).
    /// </summary>
    public void Build(int ship, int zone)
    {
        PlayerManager pm = Object.FindObjectOfType<PlayerManager>();
        pm.activePlayer = ship;
        pm.playerWpn1 = (ship - 1) * 4;
        pm.playerWpn2 = (ship - 1) * 4 + 1;
        pm.nextZone = zone;
        if (pm.maxLives == 0) pm.setGameDifficulty(2);
        Object.FindObjectOfType<WpnDataManager>().weapons = weapons;
        Object.FindObjectOfType<WpnDataManager>().msleBombs = msleBombs;
        Object.FindObjectOfType<playerShipSpawner>().playerShip = ships;
        new GameObject("PlayerPrefsSetter").AddComponent<PlayerPrefsSetter>();

        GameObject canvas = TitleScene.BuildCanvas();
        TitleScene.BuildFadePanel();
        GameObject credits = Host.Child(canvas, "creditsText");
        credits.AddComponent<scoreManager>().creditsText = credits.AddComponent<Text>();
        GameObject lives = Host.Child(canvas, "Lives");
        lives.AddComponent<lifesManager>().lifes = lives.AddComponent<Text>();
        FireButtons(canvas, "RegularFIre", "PrmWpnL", "PrmWpnR", "SecWpnL", "SecWpnR");
        FireButtons(canvas, "AutoFire", "AutoPL", "AutoPR", "AutoSL", "AutoSR");

        new GameObject("LevelManager").AddComponent<LevelManager>().spawnPlayerShip = true;
        basicSpawner spawner = new GameObject("basicSpawner").AddComponent<basicSpawner>();
        spawner.units = units;
        spawner.location = new Vector2(10f, 11f);
    }

    static void FireButtons(GameObject canvas, string group, params string[] names)
    {
        GameObject holder = Host.Child(canvas, group);
        foreach (string name in names) Host.Child(holder, name).AddComponent<Button>();
    }

    /// <summary>The live player ship, or null.</summary>
    public static GameObject Ship()
    {
        PlayerShip ship = Object.FindObjectOfType<PlayerShip>();
        return ship ? ship.gameObject : null;
    }
}
