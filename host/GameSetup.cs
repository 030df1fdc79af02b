using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The engine's part of the start, as the game's scene held it: a phone screen, the data folder,
/// the root object with GE_Main and the scene components the start path reads, and their
/// inspector fields filled with blank placeholders (fonts, shaders, materials, colours) and with
/// the prefab placeholders under Resources/scene/. The host and the tests start the game through
/// this class alone; frames are then run with EngineHost.Frame.
/// </summary>
public static class GameSetup
{
	public const int ScreenWidth = 1080;
	public const int ScreenHeight = 1920;
	public const float ScreenDpi = 420f;

	/// <summary>
	/// The data folder used when none is given: "game-host" under the user's local application
	/// data, or under the current folder where there is none.
	/// </summary>
	public static string DefaultDataFolder
	{
		get
		{
			string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			return Path.Combine(string.IsNullOrEmpty(root) ? Directory.GetCurrentDirectory() : root, "game-host");
		}
	}

	/// <summary>
	/// Clears the engine, then sets the screen, the data folder (PlayerPrefs and
	/// persistentDataPath), the invariant culture and GAME_SERVER_DIR (the repository's
	/// stubs/GameServer when unset; set empty, the game is offline), and creates the root object. GE_Main is added last, so the
	/// other components wake and start before it; the game starts on the next frames.
	/// </summary>
	public static GE_Main Start(string dataFolder = null)
	{
		EngineHost.Reset();
		EngineHost.SetScreen(ScreenWidth, ScreenHeight, ScreenDpi);
		EngineHost.PersistentDataPath = Path.GetFullPath(dataFolder ?? DefaultDataFolder);
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		if (Environment.GetEnvironmentVariable("GAME_SERVER_DIR") == null)
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_DIR", Path.Combine(EngineHost.ResourcesRoot, "stubs", "GameServer"));
		}

		GameObject root = new GameObject("GE_Main");
		GE_Assets assets = root.AddComponent<GE_Assets>();
		fillAssets(assets);
		root.AddComponent<MGSoundManager>();
		root.AddComponent<MGServerData>();
		root.AddComponent<GE_Advertising>();
		root.AddComponent<FacebookManager>();
		root.AddComponent<NetChecker>();
		root.AddComponent<GE_Timer>();
		return root.AddComponent<GE_Main>();
	}

	static void fillAssets(GE_Assets assets)
	{
		assets.color_UI_beige = new Color(0.96f, 0.92f, 0.82f, 1f);
		assets.color_UI_gold = new Color(1f, 0.8f, 0.2f, 1f);
		assets.color_UI_darkGrey = new Color(0.2f, 0.2f, 0.2f, 1f);
		assets.citySkyColor = new Color(0.6f, 0.7f, 0.8f, 1f);

		assets.comboFont = new Font("combo");
		assets.fonts_roboto = fonts("roboto");
		assets.fonts_DIN = fonts("DIN");

		assets.maskedUiShader = Shader.Find("MG/MaskedUI");
		assets.fanfareShader = Shader.Find("MG/Fanfare");
		assets.unlitShader = Shader.Find("MG/Unlit");
		assets.unlitTransparentShader = Shader.Find("MG/UnlitTransparent");
		assets.mediumShader = Shader.Find("MG/Medium");
		assets.standardCurvedFogShaders = new List<Shader> { Shader.Find("MG/CurvedFog") };
		assets.transparentShaders = new List<Shader> { Shader.Find("MG/Transparent") };
		assets.mat_mask = material("mat_mask");
		assets.mat_maskText = material("mat_maskText");
		assets.mat_black = material("mat_black");
		assets.mat_ground_grass = material("mat_ground_grass");
		assets.mat_ground_concrete = material("mat_ground_concrete");

		assets.menuTransform = prefab("MenuSystem");
		assets.engineTransform = prefab("GameEngine");
		assets.carCam = prefab("CarCam");
		assets.uiSmokeParticles = prefab("UISmokeParticles");
		assets.fanfareFlare = prefab("FanfareFlare");
		assets.engineSound = prefab("EngineSound");
		assets.driftSmoke = new List<Transform> { prefab("DriftSmoke") };
		assets.coin = assets.coinChina = prefab("Coin");
		assets.skidLine = prefab("SkidLine");
		assets.carBoom = prefab("CarBoom");
		assets.driver_ragdoll = prefab("DriverRagdoll");
		assets.dynamicBarrier = prefab("DynamicBarrier");
		assets.tutorialFinger = prefab("TutorialFinger");
		// The car the menu shows before one is selected: the first car after the random entry.
		assets.defaultCar = Resources.Load<Transform>("cars/" + new CarDataList().carData[1].prefabName);
	}

	// One blank font per language, named apart so that the per-language font checks tell them apart.
	static List<GE_Assets.LocalisedFont> fonts(string family)
	{
		List<GE_Assets.LocalisedFont> list = new List<GE_Assets.LocalisedFont>();
		foreach (DTranslation.eLanguage lang in Enum.GetValues(typeof(DTranslation.eLanguage)))
		{
			GE_Assets.LocalisedFont lf = new GE_Assets.LocalisedFont();
			lf.lang = lang;
			lf.font = new Font(family + "_" + lang);
			list.Add(lf);
		}
		return list;
	}

	static Material material(string name)
	{
		Material m = new Material(Shader.Find("MG/Unlit"));
		m.name = name;
		return m;
	}

	static Transform prefab(string name)
	{
		return Resources.Load<Transform>("scene/" + name);
	}
}
