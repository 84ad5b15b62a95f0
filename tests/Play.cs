using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the example as a player would: in a fresh folder whose PlayerPrefs.txt holds prefs
/// (key=value, space-separated), with the commands (separated by ';') typed in, one a line.
/// Output is what it printed; Prefs what it saved.
/// </summary>
class Play
{
    public string Output, Prefs;

    public Play(string commands, string prefs = "", string scene = "1")
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), prefs.Replace(' ', '\n'));
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + scene);
        start.WorkingDirectory = folder;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process process = Process.Start(start))
        {
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(commands.Replace(';', '\n') + "\n");
            process.StandardInput.Close();
            Output = output.Result;
            process.WaitForExit();
        }
        Prefs = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
        Directory.Delete(folder, true);
    }

    /// <summary>The command n times, as one line of commands.</summary>
    public static string Times(string command, int n)
    {
        return string.Join(";", Enumerable.Repeat(command, n));
    }

    /// <summary>How many printed lines start with the text.</summary>
    public int Count(string text)
    {
        return Output.Split('\n').Count(line => line.StartsWith(text));
    }

    /// <summary>What was printed after the last time the command was typed.</summary>
    public string After(string command)
    {
        return Output.Substring(Output.LastIndexOf("> " + command + "\n"));
    }

    /// <summary>The numbers that each printed "name: N" line showed, in order.</summary>
    public int[] Values(string name)
    {
        return Regex.Matches(Output, "^" + Regex.Escape(name) + ": x?(\\d+)", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }
}
