// The host does the engine's part: it builds the scenes, runs frames, types touches and clicks
// read from standard input, and prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    private const int FramesPerSecond = 30;

    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-host");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
            else if (args[i] == "--res-server") ApplicationConst.ResServerUrl = args[i + 1].TrimEnd('/');
        }
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Directory.CreateDirectory(Application.persistentDataPath);

        Engine.Init();
        SceneManager.Register("Gaming", SceneBuilder.GamingScene);
        SceneBuilder.StartScene().SetActive(true);
        RunSeconds(0);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            RunSeconds(1);
        }

        Application.Quit();
        Console.Out.Flush();
        return Engine.ErrorCount > 0 ? 1 : 0;
    }

    private static void RunSeconds(float seconds)
    {
        for (int i = 0; i < seconds * FramesPerSecond && !Engine.QuitRequested; i++) Engine.Frame();
    }

    private static void Command(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Press(ScreenText.FindButton(arg), "click " + arg);
                break;
            case "tap":
                var item = MonoSingle<GameTileManager>.I.Matrix[int.Parse(arg), int.Parse(words[2])];
                var button = item?.Tile.GetComponentsInChildren<Button>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
                Press(button, $"tap {arg} {words[2]}");
                break;
            case "swipe":
                Swipe(arg);
                break;
            case "key":
                Engine.Keys.Add(arg == "home" ? KeyCode.Home : KeyCode.Escape);
                break;
            case "slide":
                var slider = ScreenText.All().FirstOrDefault(t => t.name == arg && t.gameObject.activeInHierarchy)?.GetComponent<Slider>();
                if (slider == null) Console.WriteLine($"slide {arg}: no such slider");
                else slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "net":
                Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "wait":
                RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture) - 1);
                break;
            case "screen":
                Console.Write(ScreenText.Print());
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        Console.Out.Flush();
    }

    private static void Press(Button button, string what)
    {
        if (button == null)
        {
            Console.WriteLine(what + ": no such button");
            return;
        }
        string why = button.Press();
        Console.WriteLine(why == null ? what : $"{what}: cannot land, {why}");
    }

    private static void Swipe(string direction)
    {
        var start = new Vector2(540, 960);
        var move = direction switch
        {
            "left" => new Vector2(-300, 0),
            "right" => new Vector2(300, 0),
            "up" => new Vector2(0, 300),
            _ => new Vector2(0, -300),
        };
        Engine.Touches.Add(new Touch { position = start, phase = TouchPhase.Began });
        Engine.Frame();
        Engine.Touches.Add(new Touch { position = start + move, phase = TouchPhase.Ended });
        Console.WriteLine("swipe " + direction);
    }
}
