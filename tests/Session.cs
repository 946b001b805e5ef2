using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The start in a fresh process, fed a command at a time, so a test can wait for what the screen
/// shows (a run lasts as long as its bounces do).
/// </summary>
public sealed class Session : IDisposable
{
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();
	int screens;
	bool quit;

	/// <param name="settings">Scene settings for the start, as "NAME=value".</param>
	public Session(string prefs, params string[] settings)
	{
		process = GameRun.Start(prefs, "127.0.0.1", settings);
		process.OutputDataReceived += (s, e) => Add(e.Data);
		process.ErrorDataReceived += (s, e) => Add(e.Data);
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	void Add(string line)
	{
		if (line == null) return;
		lock (output) {
			output.AppendLine(line);
			if (line == "--- end ---") screens++;
		}
	}

	public void Send(string commands)
	{
		process.StandardInput.Write(commands + "\n");
		process.StandardInput.Flush();
	}

	public string Screen()
	{
		int before;
		lock (output) before = screens;
		Send("screen");
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < 30) {
			lock (output) {
				if (screens > before) {
					string text = output.ToString();
					int start = text.LastIndexOf("--- screen ---");
					return text.Substring(start, text.LastIndexOf("--- end ---") - start);
				}
			}
			Thread.Sleep(10);
		}
		throw new TimeoutException("no screen:\n" + output);
	}

	/// <summary>All that the start has printed so far.</summary>
	public string Output()
	{
		lock (output) return output.ToString();
	}

	/// <summary>Lets the game run until the screen shows what is asked, looked at every 0.2 s.</summary>
	public string WaitFor(Func<string, bool> shown, double seconds = 60)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds) {
			Send("wait 0.2");
			string screen = Screen();
			if (shown(screen)) return screen;
		}
		throw new TimeoutException("not shown:\n" + output);
	}

	/// <summary>Quits, and waits for the program to end (it saves its PlayerPrefs).</summary>
	public void Quit()
	{
		quit = true;
		Send("quit");
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(60000), "the game did not end");
	}

	public void Dispose()
	{
		if (!quit) {
			quit = true;
			Send("quit");
			process.StandardInput.Close();
		}
		if (!process.WaitForExit(20000)) process.Kill(true);
	}
}
