using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' shared start: a fresh engine, its own data folder and the scene build list. Each
/// test class derives from it.
/// </summary>
public abstract class Stage : IDisposable
{
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Stage()
    {
        Host.Reset();
        Directory.CreateDirectory(dataFolder);
        Host.SetDataPath(dataFolder);
        Host.SetScenes(TitleScene.BuildList);
    }

    /// <summary>
    /// Loads a scene whose objects build() makes. A run with no managers alive comes through the
    /// title scene first, as the game does, so the persistent managers have started by then.
    /// </summary>
    protected void StartScene(string name, Action build)
    {
        if (PlayerManager.playerManager == null)
        {
            SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "01_Title" && name != "01_Title") TitleScene.Build(); };
            Host.StartScene("01_Title");
            Host.Frames(1);
        }
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == name) build(); };
        SceneManager.LoadScene(name);
        Host.Frames(1);
    }

    /// <summary>
    /// Gives the boss's cooldowns cd1, cd2, ... the lengths 0.1, 0.2, ... seconds and returns the
    /// fewest frames between two attack rounds that it opens (its getNextAttack turning true) in
    /// the seconds.
    /// </summary>
    protected static int RoundGap(Component boss, float seconds)
    {
        Type type = boss.GetType();
        for (int i = 1; type.GetField("cd" + i) != null; i++) type.GetField("cd" + i).SetValue(boss, 0.1f * i);
        FieldInfo open = type.GetField("getNextAttack", BindingFlags.NonPublic | BindingFlags.Instance);
        int gap = int.MaxValue, last = -1;
        for (int n = 0; n < seconds / 0.02f; n++)
        {
            bool was = (bool)open.GetValue(boss);
            Host.Frames(1);
            if (was || !(bool)open.GetValue(boss)) continue;
            if (last >= 0) gap = Math.Min(gap, n - last);
            last = n;
        }
        return gap;
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }
}
