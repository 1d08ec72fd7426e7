using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the start (host) as a child process on a prefs file of the test's own, feeding it typed
/// commands, and gives back what it printed.
/// </summary>
public sealed class Start
{
	public readonly string Prefs;

	public Start() {
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Prefs = Path.Combine(dir, "game.prefs");
	}

	/// <summary>
	/// The program started on SCENE (with COMPONENT names after it); env adds settings.
	/// </summary>
	public Process Launch(string scene, params string[] env) {
		var info = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = Path.GetDirectoryName(Prefs),
		};
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
		foreach (string a in scene.Split(' ')) info.ArgumentList.Add(a);
		info.Environment["GAME_PREFS"] = Prefs;
		for (int i = 0; i + 1 < env.Length; i += 2) info.Environment[env[i]] = env[i + 1];
		return Process.Start(info);
	}

	/// <summary>
	/// One run of the program: SCENE and the commands (one a line); env adds settings.
	/// </summary>
	public string Run(string commands, string scene = "Menu", params string[] env) {
		using (Process p = Launch(scene, env)) {
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			string errors = err.Result;
			if (errors.Length > 0) output += "\n[stderr]\n" + errors;
			return output;
		}
	}

	/// <summary>
	/// What the prefs file holds now, by key.
	/// </summary>
	public Dictionary<string, string> Saved() {
		var d = new Dictionary<string, string>();
		if (!File.Exists(Prefs)) return d;
		foreach (string line in File.ReadAllLines(Prefs)) {
			string[] f = line.Split('\t');
			if (f.Length >= 3) d[f[0]] = f[2];
		}
		return d;
	}

	/// <summary>
	/// Writes prefs before a run (key, value pairs; ints as ints), as a returning player would have them.
	/// </summary>
	public void Save(params object[] kv) {
		var lines = new List<string>();
		if (File.Exists(Prefs)) lines.AddRange(File.ReadAllLines(Prefs));
		for (int i = 0; i + 1 < kv.Length; i += 2) {
			lines.RemoveAll(l => l.StartsWith(kv[i] + "\t"));
			lines.Add(kv[i] + "\t" + (kv[i + 1] is int ? "int" : "string") + "\t" + kv[i + 1]);
		}
		File.WriteAllLines(Prefs, lines);
	}
}
