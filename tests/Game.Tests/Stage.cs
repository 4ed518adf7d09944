using System;
using System.IO;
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

    /// <summary>Starts a scene whose objects build() makes, with the persistent managers in it.</summary>
    protected void StartScene(string name, Action build)
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != name) return;
            if (PlayerManager.playerManager == null) TitleScene.BuildManagers();
            build();
        };
        Host.StartScene(name);
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }
}
