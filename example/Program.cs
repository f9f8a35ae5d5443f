using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- [--data DIR] [--platform Android]. Builds the scenes,
/// loads MainMenu and reads typed commands from standard input.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		string data = "data";
		RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true);
		}
		Scenes.Start(Path.GetFullPath(data), platform);
		Commands.Run(Console.In, Console.Out);
	}
}
