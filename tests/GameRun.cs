using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// Runs the start in a fresh process (the scripts keep static state) with a command script, and
/// gives back what it printed.
/// </summary>
public static class GameRun
{
	/// <summary>A PlayerPrefs line of the engine stand-in's file: an int value.</summary>
	public static string Int(string key, int value)
	{
		return "i\t" + key + "\t" + value + "\n";
	}

	/// <summary>Every tutorial marked as seen, so a run is not paused by them.</summary>
	public static string TutorialsSeen()
	{
		StringBuilder lines = new StringBuilder();
		foreach (Tutorial tutorial in GameConstants.tutorials.Values) {
			lines.Append(Int(tutorial.pref, 1));
		}
		return lines.ToString();
	}

	public static string NewPrefs(string lines = "")
	{
		string path = Path.Combine(Path.GetTempPath(), "seal-" + Guid.NewGuid().ToString("N") + ".playerprefs");
		File.WriteAllText(path, lines);
		return path;
	}

	public static string Play(string commands, string prefs = null, string timeServer = "127.0.0.1")
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"");
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		start.Environment["PLAYERPREFS_FILE"] = prefs ?? NewPrefs();
		start.Environment["TIME_SERVER"] = timeServer;
		StringBuilder output = new StringBuilder();
		using (Process process = Process.Start(start)) {
			process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			process.StandardInput.Write(commands.Replace("\r", "") + "\n");
			process.StandardInput.Close();
			if (!process.WaitForExit(180000)) {
				process.Kill(true);
				throw new TimeoutException("the game did not end:\n" + output);
			}
			process.WaitForExit();
		}
		return output.ToString();
	}
}
