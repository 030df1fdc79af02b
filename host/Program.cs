using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: sets up the game (GameSetup) and reads typed commands from standard input until it
/// ends or `quit`. Coordinates are screen pixels, origin bottom left, as `look` prints them. Each
/// input command is followed by StepFrames frames (half a second) so the game moves on; `frames N`
/// advances N frames and `look` none. The log goes to standard error. The one argument, if given,
/// is the data folder.
/// </summary>
public static class Program
{
	const int StepFrames = 30;

	public static int Main(string[] args)
	{
		GameSetup.Start(args.Length > 0 ? args[0] : null);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			float[] n = new float[w.Length - 1];
			try
			{
				for (int i = 1; i < w.Length; i++) n[i - 1] = float.Parse(w[i], CultureInfo.InvariantCulture);
				if (!run(w[0], n)) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? " + line + "  (frames N | tap X Y | down X Y | move X Y | up X Y | drag X1 Y1 X2 Y2 N | back | look | quit)");
			}
		}
		Console.Error.WriteLine("engine exceptions: " + EngineHost.Exceptions.Count);
		return 0;
	}

	static bool run(string command, float[] n)
	{
		switch (command)
		{
			case "frames": frames((int)n[0]); return true;
			case "tap":
				EngineHost.TouchDown(n[0], n[1]);
				frames(3);
				EngineHost.TouchUp(n[0], n[1]);
				break;
			case "down": EngineHost.TouchDown(n[0], n[1]); break;
			case "move": EngineHost.TouchMove(n[0], n[1]); break;
			case "up": EngineHost.TouchUp(n[0], n[1]); break;
			case "drag":
				EngineHost.TouchDown(n[0], n[1]);
				frames(1);
				for (int i = 1; i <= (int)n[4]; i++)
				{
					float t = (float)i / (int)n[4];
					EngineHost.TouchMove(n[0] + (n[2] - n[0]) * t, n[1] + (n[3] - n[1]) * t);
					frames(1);
				}
				EngineHost.TouchUp(n[2], n[3]);
				break;
			case "back": EngineHost.PressKey(KeyCode.Escape); break;
			case "look":
				foreach (string l in EngineHost.Look()) Console.WriteLine(l);
				Console.WriteLine("--");
				return true;
			case "quit": return false;
			default: throw new FormatException();
		}
		frames(StepFrames);
		return true;
	}

	static void frames(int count)
	{
		for (int i = 0; i < count && !EngineHost.QuitRequested; i++) EngineHost.Frame();
	}
}
