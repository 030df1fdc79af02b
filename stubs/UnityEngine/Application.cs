// Stand-in for the Unity engine's Screen, Application and TouchScreenKeyboard: an Android phone
// whose screen size, data folder and language the host sets (EngineHost); OpenURL and Quit are
// recorded for the host.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, tvOS = 31 }

	public enum SystemLanguage
	{
		Arabic = 1, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23,
		Portuguese = 28, Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	public static class Screen
	{
		internal static int s_Width = 1080, s_Height = 1920;
		internal static float s_Dpi = 420f;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return s_Dpi; } }
	}

	public static class Application
	{
		internal static SystemLanguage s_Language = SystemLanguage.English;
		internal static string s_PersistentDataPath;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return s_Language; } }

		// The engine reports -1 ("platform default") until a script sets it; the platform default
		// on Android is 30 frames a second, which is what is reported here so that scripts that
		// divide by it stay sane.
		public static int targetFrameRate { get; set; } = 30;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(DataPath);
				return DataPath;
			}
		}

		// The data folder (a folder under the temporary folder until the host sets one).
		internal static string DataPath
		{
			get { return s_PersistentDataPath ?? Path.Combine(Path.GetTempPath(), "engine-persistent-data"); }
		}

		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}
	}

	// The on-screen keyboard: Open returns an instance whose text/done/active the host or a test sets.
	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; set; }

		public static TouchScreenKeyboard Open(string text)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text;
			k.active = true;
			EngineHost.Keyboard = k;
			return k;
		}
	}
}
