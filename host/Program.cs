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
	const string Usage = "frames N [SECONDS] | tap X Y | down X Y | move X Y | up X Y | drag X1 Y1 X2 Y2 N | pinch X Y FROM TO N | type TEXT | back | pause | resume | look | quit";

	public static int Main(string[] args)
	{
		GameSetup.Start(args.Length > 0 ? args[0] : null);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && Command(line))
		{
		}
		Console.Error.WriteLine("engine exceptions: " + EngineHost.Exceptions.Count);
		return 0;
	}

	/// <summary>
	/// Runs one command line; returns false for `quit`.
	/// </summary>
	public static bool Command(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		if (w[0] == "type")
		{
			// The open keyboard gets the rest of the line as typed text and is done.
			if (!EngineHost.Type(line.Trim().Substring(4).Trim())) Console.WriteLine("? no keyboard is open");
			frames(StepFrames);
			return true;
		}
		float[] n = new float[w.Length - 1];
		try
		{
			for (int i = 1; i < w.Length; i++) n[i - 1] = float.Parse(w[i], CultureInfo.InvariantCulture);
			return run(w[0], n);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("? " + line + "  (" + Usage + ")");
			return true;
		}
	}

	static bool run(string command, float[] n)
	{
		switch (command)
		{
			case "frames":
				// The optional frame length holds for the frames that follow, as a slower phone's.
				if (n.Length > 1) EngineHost.FrameSeconds = n[1];
				frames((int)n[0]);
				return true;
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
			case "pinch":
				// Two fingers either side of (X, Y), FROM pixels apart, moving to TO apart in N steps.
				EngineHost.TouchDown(n[0] - n[2] / 2, n[1], 0);
				EngineHost.TouchDown(n[0] + n[2] / 2, n[1], 1);
				frames(1);
				for (int i = 1; i <= (int)n[4]; i++)
				{
					float half = (n[2] + (n[3] - n[2]) * i / (int)n[4]) / 2;
					EngineHost.TouchMove(n[0] - half, n[1], 0);
					EngineHost.TouchMove(n[0] + half, n[1], 1);
					frames(1);
				}
				EngineHost.TouchUp(n[0] - n[3] / 2, n[1], 0);
				EngineHost.TouchUp(n[0] + n[3] / 2, n[1], 1);
				break;
			case "back": EngineHost.PressKey(KeyCode.Escape); break;
			// In the background the app gets no frames until `resume`.
			case "pause": EngineHost.Pause(); return true;
			case "resume": EngineHost.Resume(); break;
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
