// Part of the stand-in for the Unity engine, not a Unity API: the control panel for the host
// program and the tests (what the engine's native side and the device would do): advance frames,
// set the screen, data folder, language and Resources folder, feed touches and keys, raise
// application events, and read what the engine recorded (exceptions from scripts, opened URLs,
// quit, the on-screen list).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_ResourcesRoot;

		// Scripts' exceptions caught by the player loop (also logged), oldest first.
		public static List<Exception> Exceptions { get { return EngineCore.s_Exceptions; } }

		// URLs passed to Application.OpenURL.
		public static readonly List<string> OpenedUrls = new List<string>();

		// Set by Application.Quit.
		public static bool QuitRequested { get; set; }

		// The keyboard last opened by TouchScreenKeyboard.Open.
		public static TouchScreenKeyboard Keyboard { get; set; }

		// Folder of PlayerPrefs.json and Application.persistentDataPath.
		public static string PersistentDataPath
		{
			get { return Application.DataPath; }
			set { Application.s_PersistentDataPath = value; }
		}

		// The folder holding the Resources folder that Resources.Load reads. By default the first
		// folder, going up from the current directory or the program's directory, that holds
		// Game.csproj.
		public static string ResourcesRoot
		{
			get
			{
				if (s_ResourcesRoot == null)
					s_ResourcesRoot = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
				return s_ResourcesRoot;
			}
			set
			{
				s_ResourcesRoot = value;
				Resources.ClearCache();
			}
		}

		static string FindRoot(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
			return null;
		}

		public static SystemLanguage SystemLanguage
		{
			get { return Application.s_Language; }
			set { Application.s_Language = value; }
		}

		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.s_Width = width;
			Screen.s_Height = height;
			Screen.s_Dpi = dpi;
		}

		// The length in seconds of a frame that Frame() runs; Reset sets it back to 1/60.
		public static float FrameSeconds { get; set; } = 1f / 60f;

		// Set between Pause and Resume: an app in the background gets no frames.
		public static bool Paused { get; private set; }

		// Advances one frame of FrameSeconds, or of dt seconds (unscaled), unless paused.
		public static void Frame() { Frame(FrameSeconds); }
		public static void Frame(float dt)
		{
			if (!Paused) EngineCore.Frame(dt);
		}

		// Destroys every scene object and clears time, input, recorded exceptions and URLs, the
		// resource cache and the PlayerPrefs in memory (changes are written first), so that tests
		// can run one after another in one process.
		public static void Reset()
		{
			EngineCore.Reset();
			Physics.Reset();
			Time.Reset();
			Application.targetFrameRate = 30;
			Input.Reset();
			Resources.ClearCache();
			Shader.ClearCache();
			PlayerPrefs.Unload();
			OpenedUrls.Clear();
			QuitRequested = false;
			Keyboard = null;
			FrameSeconds = 1f / 60f;
			Paused = false;
		}

		// A finger (0, or 1 for a pinch), in screen pixels with the origin at the bottom left. Each
		// change is reported by Input on a following frame, one change per finger per frame.
		public static void TouchDown(float x, float y, int finger = 0) { Input.Queue(0, x, y, finger); }
		public static void TouchMove(float x, float y, int finger = 0) { Input.Queue(1, x, y, finger); }
		public static void TouchUp(float x, float y, int finger = 0) { Input.Queue(2, x, y, finger); }

		// The key is down (GetKeyDown and GetKey) during the next frame.
		public static void PressKey(KeyCode key) { Input.QueueKey(key); }

		// The app goes to the background (it loses focus and is paused) and comes back.
		public static void Pause()
		{
			EngineCore.Broadcast("OnApplicationFocus", false);
			EngineCore.Broadcast("OnApplicationPause", true);
			Paused = true;
		}

		public static void Resume()
		{
			Paused = false;
			EngineCore.Broadcast("OnApplicationPause", false);
			EngineCore.Broadcast("OnApplicationFocus", true);
		}

		// The player types text into the open keyboard (Keyboard) and, a frame later, closes it
		// with done. Returns false when no keyboard is open.
		public static bool Type(string text)
		{
			if (Keyboard == null || !Keyboard.active) return false;
			Keyboard.text = text;
			Frame();
			Keyboard.active = false;
			Keyboard.done = true;
			return true;
		}

		// The plain text renderer: one line per visible text or renderer (see TextRenderer.cs).
		public static List<string> Look() { return TextRenderer.Look(); }
	}
}
