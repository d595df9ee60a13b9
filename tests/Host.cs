using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the host program (example) in a data folder of the test's own, types the commands a
/// user would and gives back everything it printed; reads and writes the save it keeps there.
/// </summary>
public class Host
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "naval-" + Guid.NewGuid().ToString("N"));

    public string Run(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet");
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(Data);
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    /// <summary>The save as the game left it: key to value.</summary>
    public Dictionary<string, string> Prefs()
    {
        Dictionary<string, string> prefs = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(Path.Combine(Data, "playerprefs.txt")))
        {
            string[] part = line.Split('\t');
            prefs[part[1]] = part[2];
        }
        return prefs;
    }

    /// <summary>Sets a whole-number value in the save before the next start.</summary>
    public void SetPref(string key, int value)
    {
        File.AppendAllText(Path.Combine(Data, "playerprefs.txt"), "i\t" + key + "\t" + value + "\n");
    }
}
