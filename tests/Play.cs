using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;

/// <summary>Plays the game in the host program, as a person does, and returns what it printed.</summary>
public static class Play
{
    public static string Run(string scene, string language, params string[] commands)
    {
        string host = Path.Combine(Path.GetDirectoryName(typeof(Play).Assembly.Location), "Host.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        foreach (string argument in new[] { host, scene, language })
            start.ArgumentList.Add(argument);
        using Process process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>Closes a dialogue of that many lines: Return is taken once the first half second has passed.</summary>
    public static IEnumerable<string> Skip(int lines)
    {
        return new[] { "wait 0.6" }.Concat(Enumerable.Repeat("press Return", lines)).Append("wait 0.6");
    }

    /// <summary>The screens that show printed, each from its scene's name on.</summary>
    public static string[] Screens(string output)
    {
        return output.Split("-- ").Skip(1).ToArray();
    }
}
