using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J9 stage start, J10 ship movement, J20 background and decoration.</summary>
public class StageStartTests : Stage
{
    readonly StageScene stage;

    public StageStartTests() { stage = new StageScene(); }

    GameObject StartStage(int ship, int zone, System.Action extra = null)
    {
        StartScene("Game", () => { stage.Build(ship, zone); extra?.Invoke(); });
        Host.Frames(1);
        return StageScene.Ship();
    }

    static GameObject Clone(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name + "(Clone)");
    }

    [Fact]
    public void StageStartsWithTheActiveShipAtTheBottomCentreAndTheZonesUnit()
    {
        foreach (GameObject prefab in stage.ships) prefab.GetComponent<SpriteRenderer>().sprite = new Sprite("ship", 1f, 1.5f);
        GameObject ship = StartStage(2, 4, () =>
        {
            spawnAtPos decor = new GameObject("spawnAtPos").AddComponent<spawnAtPos>();
            decor.unit = Host.Prefab("Decor");
            decor.location = new Vector2(3f, 9f);
        });
        Host.Seconds(1);

        Assert.Empty(Host.errors);
        Assert.Single(Object.FindObjectsOfType<PlayerShip>());
        Assert.Equal(2, ship.GetComponent<PlayerShip>().shipType);
        Assert.Equal(new Vector3(10f, 1.2625f + 0.75f, 0f), ship.transform.position);
        Assert.True(ship.GetComponent<Fire1>().firstSpawn && ship.GetComponent<Fire2>().firstSpawn
            && ship.GetComponent<FireMissile>().firstSpawn && ship.GetComponent<FireBomb>().firstSpawn);
        Assert.Equal(new Vector3(10f, 11f, 0f), Clone("Unit4").transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Unit"));
        Assert.Equal(new Vector3(3f, 9f, 0f), Clone("Decor").transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Decor(Clone)");
        Assert.Equal(PlayerManager.playerManager.maxLives, PlayerManager.playerManager.crntLifes);
        Assert.True(GameObject.Find("fadePanelParent/FadePanel"));
    }

    [Fact]
    public void ImmunityTurnsTheCollidersOffAndBlinksForItsTimeThenRestoresThem()
    {
        immunity shield = stage.ships[0].AddComponent<immunity>();
        shield.shipShields = stage.ships[0].GetComponent<CircleCollider2D>();
        shield.shipArmor = stage.ships[0].GetComponent<PolygonCollider2D>();
        shield.immuneTime = 1f;
        shield.delta = 0.05f;
        GameObject ship = StartStage(1, 0);
        Host.Seconds(0.3f);

        Assert.False(ship.GetComponent<CircleCollider2D>().enabled);
        Assert.False(ship.GetComponent<PolygonCollider2D>().enabled);
        float alpha = ship.GetComponent<SpriteRenderer>().color.a;
        Assert.InRange(alpha, 0.45f, 0.95f);
        Host.Seconds(0.2f);
        Assert.NotEqual(alpha, ship.GetComponent<SpriteRenderer>().color.a);

        Host.Seconds(0.6f);
        Assert.True(ship.GetComponent<CircleCollider2D>().enabled);
        Assert.True(ship.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(1f, ship.GetComponent<SpriteRenderer>().color.a);
        Assert.Null(ship.GetComponent<immunity>());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HeldInputMovesTheShipAndTheEdgeStopsIt()
    {
        GameObject ship = StartStage(1, 0);
        Host.SetAxisRaw("Horizontal", 1f);
        Host.Seconds(0.5f);
        Assert.Equal(10f + 7.7f * 0.5f, ship.transform.position.x, 2);
        Host.Seconds(1.5f);
        Assert.Equal(globalVars.Instance.maxX, ship.transform.position.x, 3);
        Host.SetAxisRaw("Horizontal", -1f);
        Host.Seconds(3f);
        Assert.Equal(globalVars.Instance.minX, ship.transform.position.x, 3);
        Assert.Empty(Host.errors);
    }
}
