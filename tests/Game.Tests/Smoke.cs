using UnityEngine;
using Xunit;
public class Smoke : Stage
{
    [Theory, InlineData(1), InlineData(2), InlineData(3)]
    public void StageRuns(int ship)
    {
        StageScene stage = new StageScene();
        StartScene("Game", () => stage.Build(ship, 0));
        Host.SetButton("Fire1", true);
        var sw = System.Diagnostics.Stopwatch.StartNew(); Host.Seconds(3); System.Console.WriteLine("ms " + sw.ElapsedMilliseconds + " objs " + Object.FindObjectsOfType<Transform>().Length);
        Assert.Empty(Host.errors);
        Assert.NotNull(StageScene.Ship());
        System.Console.WriteLine(StageScene.Ship().transform.position + " " + PlayerManager.playerManager.playerAmmo);
    }
}
