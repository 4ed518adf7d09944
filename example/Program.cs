using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part for the title scene. It builds "01_Title", runs its frames, and
/// takes each argument as a button press (a method name, then its number where it takes one),
/// printing the state after each. "--data DIR" first sets the data folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int next = 0;
        if (args.Length > 1 && args[0] == "--data") { Host.SetDataPath(args[1]); next = 2; }
        Host.SetScenes(TitleScene.BuildList);
        MainMenu menu = null;
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "01_Title") menu = TitleScene.Build(); };
        Host.StartScene("01_Title");
        Host.Frames(5);
        Console.WriteLine("data folder: " + Application.persistentDataPath);
        Print("start", menu);

        while (next < args.Length && !Host.quitRequested)
        {
            string press = args[next++];
            int value = 0;
            bool hasValue = next < args.Length && int.TryParse(args[next], NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            if (hasValue) next++;
            Press(press, hasValue ? (object)value : null, menu);
            Host.Frames(5);
            Print(press + (hasValue ? " " + value : ""), menu);
        }
    }

    /// <summary>Calls the public method of that name on the title scene's components, as its button would.</summary>
    static void Press(string method, object value, MainMenu menu)
    {
        object[] args = value == null ? new object[0] : new[] { value };
        bool found = false;
        foreach (MonoBehaviour target in new MonoBehaviour[] { menu, UnityEngine.Object.FindObjectOfType<LevelManager>() })
        {
            if (target == null) continue;
            var m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            found = true;
            // As Unity's console would, an exception from the game's code is shown and the game goes on.
            try { m.Invoke(target, args); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
        // The difficulty buttons also set the run's difficulty through the LevelManager.
        if (method == "setDifficulty" && value != null) UnityEngine.Object.FindObjectOfType<LevelManager>().setGameDifficulty((int)value);
        if (!found) Console.WriteLine("no title-scene button calls " + method);
    }

    static void Print(string after, MainMenu menu)
    {
        Console.WriteLine("after " + after + ":");
        Console.WriteLine("  scene: " + SceneManager.GetActiveScene().name);
        if (menu)
        {
            GameObject[] panels = { menu.mainMenu, menu.startMenu, menu.loadMenu, menu.difficultyMenu, menu.gametypeMenu };
            Console.WriteLine("  visible panel: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
            Console.WriteLine("  continue button: " + (menu.continueBtn.interactable ? "enabled" : "disabled"));
            if (menu.loadMenu.activeSelf) Console.WriteLine("  slot buttons: " + string.Join(" ", menu.slotBtns.Select((b, i) => (i + 1) + (b.interactable ? " enabled" : " disabled"))));
        }
        PlayerManager pm = PlayerManager.playerManager;
        Console.WriteLine("  stored difficulty: " + PlayerPrefsManager.GetGameDifficulty() + ", run difficulty: " + pm.difficulty + ", lives: " + pm.maxLives + ", game type: " + pm.gameType);
    }
}
