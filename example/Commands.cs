using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The typed commands, one a line: wait SECONDS, key K, hold B, release B, mouse X Y, click X Y,
/// axis NAME VALUE, touch|touch2 began|moved|stationary|ended X Y, screen. Input takes effect in
/// the next frame; only wait runs frames.
/// </summary>
public static class Commands {
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Execute(string line, TextWriter output) {
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string rest = string.Join(" ", words, 1, words.Length - 1);
		switch (words[0]) {
			case "wait": Host.Run(Number(rest)); break;
			case "key": Host.Key(rest); break;
			case "hold": Host.Hold(rest); break;
			case "release": Host.Release(rest); break;
			case "mouse": Host.Mouse(Number(words[1]), Number(words[2])); break;
			case "click": Host.Click(Number(words[1]), Number(words[2])); break;
			case "axis": Host.Axis(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1])); break;
			case "touch":
			case "touch2":
				TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[1], true);
				Host.Touch(words[0] == "touch" ? 0 : 1, phase, Number(words[2]), Number(words[3]));
				break;
			case "screen": output.Write(Host.DescribeScreen()); break;
			default: output.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>Reads commands until the end of input or until the game quits.</summary>
	public static void Run(TextReader input, TextWriter output) {
		string line;
		while (!Host.HasQuit && (line = input.ReadLine()) != null) {
			try {
				Execute(line, output);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				output.WriteLine("bad command: " + line);
			}
		}
		if (Host.HasQuit) output.WriteLine("the game quit");
	}
}
