using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

/// <summary>
/// Runs the built host in its own process on a fresh data folder, as a player would, and reads
/// its screens.
/// </summary>
public sealed class GameHost : IDisposable
{
    public const string SignIn = "click _agreeProtocolButton\nclick _tapLoginButton\nwait 12\n";
    public const string Login = "wait 10\n" + SignIn;

    public string Data { get; } = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    private static string HostDll
    {
        get
        {
            string tests = AppContext.BaseDirectory;
            var dir = new DirectoryInfo(tests);
            while (!File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
            string config = new DirectoryInfo(tests).Parent.Name;
            return Path.Combine(dir.FullName, "host", "bin", config, "net10.0", "Host.dll");
        }
    }

    public string Err { get; private set; }

    /// <summary>Feeds the commands on standard input and gives standard output; the engine logs no error.</summary>
    public string Run(string commands, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in new[] { HostDll, "--data", Data, "--res-server", "http://127.0.0.1:9" }.Concat(args)) start.ArgumentList.Add(arg);
        using var process = Process.Start(start);
        var err = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(commands);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Err = err.Result;
        Xunit.Assert.True(process.ExitCode == 0, Err);
        return output;
    }

    /// <summary>The screens in an output, in order.</summary>
    public static string[] Screens(string output) =>
        output.Split("== screen").Skip(1).Select(s => s.Substring(0, s.IndexOf('\n', s.IndexOf("\nmixer", StringComparison.Ordinal) + 1) + 1)).ToArray();

    /// <summary>The board of a screen, row by row.</summary>
    public static int[][] Board(string screen)
    {
        var lines = screen.Split('\n');
        int at = Array.IndexOf(lines, "board");
        return lines.Skip(at + 1).Take(4).Select(l => l.Trim().Split(' ').Select(int.Parse).ToArray()).ToArray();
    }

    public static string Text(string screen, string name)
    {
        string line = screen.Split('\n').FirstOrDefault(l => l.StartsWith($"  {name}=\""));
        return line?.Substring(name.Length + 4).TrimEnd('"');
    }

    private string SavePath => Path.Combine(Data, "SaveFile.es3");

    /// <summary>The player save, a JSON string under its key in the ES3 file.</summary>
    public JObject LoadSave() => JObject.Parse((string)JObject.Parse(File.ReadAllText(SavePath))["PlayerData"]);

    public void WriteSave(JObject save)
    {
        var file = JObject.Parse(File.ReadAllText(SavePath));
        file["PlayerData"] = save.ToString(Newtonsoft.Json.Formatting.None);
        File.WriteAllText(SavePath, file.ToString());
    }

    /// <summary>Writes an unfinished game with this board (rows of levels) into the save.</summary>
    public void WriteGame(int[][] board, int score, GameMode mode = GameMode.Normal)
    {
        var save = LoadSave();
        for (int i = 0; i < 16; i++) save["Map"][i.ToString()] = board[i / 4][i % 4];
        save["Score"] = score;
        save["GameMode"] = (int)mode;
        save["IsHasUnfinishedGame"] = true;
        WriteSave(save);
    }

    public void Dispose()
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
