using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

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

	/// <summary>The start, with its input and output redirected; settings are "NAME=value".</summary>
	public static Process Start(string prefs, string timeServer, string[] settings)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"");
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		start.Environment["PLAYERPREFS_FILE"] = prefs ?? NewPrefs();
		start.Environment["TIME_SERVER"] = timeServer;
		foreach (string setting in settings) {
			int equals = setting.IndexOf('=');
			start.Environment[setting.Substring(0, equals)] = setting.Substring(equals + 1);
		}
		return Process.Start(start);
	}

	public static string Play(string commands, string prefs = null, string timeServer = "127.0.0.1", params string[] settings)
	{
		StringBuilder output = new StringBuilder();
		using (Process process = Start(prefs, timeServer, settings)) {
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

	/// <summary>What each `screen` printed, in order (the lines between its markers).</summary>
	public static string[] Screens(string output)
	{
		MatchCollection found = Regex.Matches(output, "--- screen ---(.*?)--- end ---", RegexOptions.Singleline);
		string[] screens = new string[found.Count];
		for (int i = 0; i < found.Count; i++) {
			screens[i] = found[i].Groups[1].Value;
		}
		return screens;
	}

	/// <summary>One panel of a screen: its header line up to the next panel's.</summary>
	public static string Panel(string screen, string name)
	{
		int start = screen.IndexOf("[" + name + "]");
		if (start < 0) return "";
		int end = screen.IndexOf("\n[", start);
		return end < 0 ? screen.Substring(start) : screen.Substring(start, end - start);
	}

	/// <summary>The text a label of a panel shows.</summary>
	public static string Value(string panel, string label)
	{
		Match match = Regex.Match(panel, "\\n  " + label + ": ([^\\n]*)");
		Assert.True(match.Success, label + " not in " + panel);
		return match.Groups[1].Value;
	}

	/// <summary>A value of the PlayerPrefs file (its lines are "type TAB key TAB value"), or null.</summary>
	public static string Pref(string prefs, string key)
	{
		Match match = Regex.Match(File.ReadAllText(prefs), "^.\\t" + Regex.Escape(key) + "\\t(.*)$", RegexOptions.Multiline);
		return match.Success ? match.Groups[1].Value : null;
	}
}
