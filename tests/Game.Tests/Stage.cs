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

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }
}
