using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Entitas;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: loads the game's scene, then reads typed commands until the input ends.
///   tap PATH METHOD [ARG]   calls METHOD on the object's component (or SetActive on the object)
///   wait SECONDS            runs the player loop
///   show                    prints the screen
///   scene NAME              loads the scene under that name
///   installer NAME          sets the store that installed the app (com.amazon.venezia: Amazon)
///   online true|false       sets the internet reachability
///   swipe DX DY             presses the pointer, moves it by DX, DY and releases it
///   take                    the claw takes an item out of the machine, and its content moves
/// The first argument is the save folder.
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Host.Build = GameScene.Build;
        SceneManager.LoadScene("Main");
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            } catch (Exception e) {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Run(string[] words) {
        if (words.Length == 0) return;
        switch (words[0]) {
            case "tap": Tap(Host.Find(words[1]) ?? throw new ArgumentException("no object " + words[1]), words[2], words.Skip(3).FirstOrDefault()); break;
            case "wait": Host.Wait(float.Parse(words[1])); break;
            case "show": Console.Write(Host.Screen()); break;
            case "scene": SceneManager.LoadScene(words[1]); break;
            case "installer": Application.installerName = words[1]; break;
            case "swipe":
                Input.Press(Vector3.zero, false);
                Host.Wait(0);
                Input.Press(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), true);
                Host.Wait(0);
                break;
            case "take":
                ItemsHelper.GetItems().FirstOrDefault()?.Destroy();
                Contexts.sharedInstance.game.CreateEntity().IsMovingPhase(true);
                break;
            case "online": Application.internetReachability = bool.Parse(words[1]) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>Calls a public method the way a Unity button's OnClick does.</summary>
    public static void Tap(GameObject go, string method, string argument) {
        foreach (object target in go.GetComponents<Component>().Append<object>(go)) {
            MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
            if (m == null) continue;
            m.Invoke(target, argument == null ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType) });
            return;
        }
        throw new ArgumentException("no method " + method + " on " + go.name);
    }
}
