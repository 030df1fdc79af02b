/*
 * Holds inspector-assigned colors, materials, shaders, fonts and prefabs, plus a car table built
 * at startup, and exposes them through a static instance. Start calls init, which records the
 * instance, builds parallel prefab-name and data-ID arrays with an ID-to-index dictionary from
 * CarDataList, sets carAmount and loads the preloader sprite sheet. loadMainAssets then loads the
 * other sheets and the sounds once. The font properties cache one font per family and resolve it
 * again when GE_GameSettings.chosenLanguage changes, falling back to English. The locked-car
 * counters ask Data.Cars, either over the whole sheet or over the IDs in carDataIDs.
 */
using UnityEngine;
using System.Collections.Generic;
using DataTypes;
using System;

/// <summary>
/// One row of the car table; CreateDataStructures splits an array of these into carPrefabNames and
/// carDataIDs at the same index.
/// </summary>
public class CarStringData
{
    public string prefabName;
    public string carDataID;

    public CarStringData(string name, string data)
    {
        prefabName = name;
        carDataID = data;
    }
}


public class GE_Assets : MonoBehaviour
{
    /// <summary>
    /// Assigned in init, so instance stays null until Start has run on this component.
    /// </summary>
    private static GE_Assets _instance;

    [Space(10)]
    [Header("Colors")]
    public Color color_UI_beige;
    public Color color_UI_gold;
    public Color color_UI_darkGrey;
    public Color citySkyColor;
    public Transform engineSound;

    public Material mat_mask;
    public Material mat_maskText;
    public Shader maskedUiShader;
    public Material mat_black;
    public Material mat_ground_grass;
    public Material mat_ground_concrete;
    public Shader fanfareShader;

    [Space(10)]

    CarStringData[] carStringData;

    public string[] carPrefabNames;
    public string[] carDataIDs;

    /// <summary>
    /// Maps a car data ID to its index in carPrefabNames and carDataIDs; Dictionary.Add throws on a
    /// repeated ID, so IDs in CarDataList must be unique.
    /// </summary>
    public Dictionary<string, int> carIDToIndDict;

    public int carAmount;

    [Space(10)]
    [Header("Object Fog Shaders (low, medium, high quality)")]
    public Shader unlitShader;
    public Shader unlitTransparentShader;
    public Shader mediumShader;
    public List<Shader> standardCurvedFogShaders;
    public List<Shader> transparentShaders;

    [Space(10)]
    [Header("Fonts")]
    public Font comboFont;
    [HideInInspector] public bool carsLoaded;
    /// <summary>
    /// Language the roboto cache was last resolved for; with chosenfont_roboto it forms the cache
    /// that currentFont reads.
    /// </summary>
    DTranslation.eLanguage lastLoadedFontLanguage_roboto;
    Font chosenfont_roboto;
    DTranslation.eLanguage lastLoadedFontLanguage_DIN;
    Font chosenfont_DIN;
    public List<LocalisedFont> fonts_roboto;
    public List<LocalisedFont> fonts_DIN;

    public GE_PlayerCar selectedCar;
    public Transform defaultCar;

    public List<Transform> driftSmoke;

    [Serializable]
    public class LocalisedFont
    {
        public Font font;
        public DTranslation.eLanguage lang;
    }

    [Space(10)]
    [Header("Core Prefabs")]
    public Transform engineTransform;
    public Transform menuTransform;

    [Space(10)]
    [Header("General Prefabs")]
    public Transform carCam;
    public Transform carBoom;
    public Transform carBoom_retro;
    public Transform skidLine;
    public Transform fanfareFlare;
    public Transform coin;
    public Transform coinChina;
    public Transform tutorialFinger;
    public Transform uiSmokeParticles;
    public Transform dynamicBarrier;
    public Transform driver_ragdoll;


    private bool _hasLoadedMainAssets;
    private Transform[] cars;
    /// <summary>
    /// Stays -1 until getNumNormalLockedCars stores a count.
    /// </summary>
    public static int lockedCars = -1;

    /// <summary>
    /// Resolves the font again only when the language differs from the cached one or nothing is
    /// cached. Example: a language with no entry falls to the English entry, which is then cached.
    /// The English entry must exist, because lf.font is read with no null check.
    /// </summary>
    public Font currentFont
    {
        get
        {
            if (lastLoadedFontLanguage_roboto != GE_GameSettings.chosenLanguage || chosenfont_roboto == null){
                lastLoadedFontLanguage_roboto = GE_GameSettings.chosenLanguage;
                LocalisedFont lf = fonts_roboto.Find(r => r.lang == GE_GameSettings.chosenLanguage);
                if (lf != null)
                {
                    chosenfont_roboto = lf.font;
                }
                else
                {
                    lf = fonts_roboto.Find(r => r.lang == DTranslation.eLanguage.en);
                    chosenfont_roboto = lf.font;
                }
                return lf.font;
            } else return chosenfont_roboto;
        }
    }

    public void Start()
    {
        init();
    }

    /// <summary>
    /// Uncached lookup in fonts_roboto with the same English fallback; it does not touch the cache
    /// used by currentFont.
    /// </summary>
    public Font GetFont(DTranslation.eLanguage lang)
    {
        return GetFont(lang, fonts_roboto);
    }

    /// <summary>
    /// Same cache scheme as currentFont, but over fonts_DIN with its own language and font fields.
    /// </summary>
    public Font font_DINAlternateBold
    {
        get { 
            if (lastLoadedFontLanguage_DIN != GE_GameSettings.chosenLanguage || chosenfont_DIN == null){
                lastLoadedFontLanguage_DIN = GE_GameSettings.chosenLanguage;
                LocalisedFont lf = fonts_DIN.Find(r => r.lang == GE_GameSettings.chosenLanguage);
                if (lf != null)
                {
                    chosenfont_DIN = lf.font;
                }
                else
                {
                    lf = fonts_DIN.Find(r => r.lang == DTranslation.eLanguage.en);
                    chosenfont_DIN = lf.font;
                }
                return lf.font;
            } else return chosenfont_DIN;
        }
    }

    public Font GetFont_DIN(DTranslation.eLanguage lang)
    {
        return GetFont(lang, fonts_DIN);
    }

    /// <summary>
    /// Tries an exact language match first, then English; the list must hold an English entry.
    /// </summary>
    private Font GetFont(DTranslation.eLanguage lang, List<LocalisedFont> fontList)
    {
        LocalisedFont l = fontList.Find(r => r.lang == lang);
        if (l == null)
        {
            l = fontList.Find(r => r.lang == DTranslation.eLanguage.en);
        }
        return l.font;
    }

    public void RefreshFonts()
    {

        // Reading both properties makes each one refresh its cache if the language has changed.
        var temp = currentFont;
        temp = font_DINAlternateBold;
         if (temp)
		{
		}
    }

    public Font englishFont{
        // Always the English DIN font, whatever the chosen language.
        get{ return fonts_DIN.Find(r => r.lang == DTranslation.eLanguage.en).font; }
    }

    public bool DoesFontMatch(Font chosenFont, DTranslation.eLanguage lang)
    {
        // Compares by name against both the DIN and the roboto font for lang, so a match in either
        // family counts.
        return chosenFont.name == GetFont_DIN(lang).name || chosenFont.name == GetFont(lang).name;
    }

    public void init()
    {

        // Set first so other code can reach instance; the car table must be built before carAmount
        // reads carPrefabNames.Length.
        _instance = this;
        
        CreateDataStructures();

        carAmount = carPrefabNames.Length;

        new MGAtlasLoader();
        new MGBitmapFontLoader();
        MGTextField.defaultColor = Color.white;
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_preloader");
    }

    /// <summary>
    /// _hasLoadedMainAssets makes repeated calls do nothing. The five UI sheets get a shader found
    /// by name; the last three are loaded with no shader argument.
    /// </summary>
    public void loadMainAssets()
    {
        if (_hasLoadedMainAssets)
        {
            return;
        }

        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_bg", Shader.Find("MG/MGBasic_VColor_TexOverexpose"));
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_title", Shader.Find("MG/MGBasic_VColor_TexOverexpose"));
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_menu", Shader.Find("MG/MGBasic_VColor_TexOverexpose"));
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_dm", Shader.Find("MG/MGBasic_VColor_TexOverexpose"));
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_levelSelect", Shader.Find("MG/MGBasic_VColor_TexOverexpose"));

        MGAtlasLoader.loadSheet("spritesheets/", "sheet_gp_01");
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_sponsorLogos");
        MGAtlasLoader.loadSheet("spritesheets/", "sheet_ui_largeThings");

        MGSoundManager.instance.loadSoundsInFolder("sound");

        _hasLoadedMainAssets = true;
    }

    public GE_PlayerCar LoadSingleCar(string prefabName)
    {
        // Loads from the Resources path "cars/<prefabName>"; Resources.Load returns null when no
        // matching asset exists.
        return Resources.Load<GE_PlayerCar>("cars/" + prefabName);
    }

    /// <summary>
    /// Counts every car in the data sheet whose IsFreeButLocked is true and logs each ID; unlike
    /// getNumNormalLockedCars it leaves lockedCars unchanged.
    /// </summary>
    public int getNumLockedCarsFromSheet()
    {
        int toReturn = 0;

        foreach (DataTypes.Cars carData in Data.Cars)
        {



            if (carData.IsFreeButLocked())
            {
                Debug.LogWarning("Locked car: " + carData.DataID);
                toReturn++;
            }
        }

        return toReturn;
    }

    /// <summary>
    /// Counts only the cars listed in carDataIDs, so init must have run first; the result is also
    /// stored in the static lockedCars.
    /// </summary>
    public int getNumNormalLockedCars()
    {
        // find locked  cars.
        int toReturn = 0;

        foreach (string carID in carDataIDs)
        {
            Cars carData = Data.Cars.GetCar(carID);

            if (carData.IsFreeButLocked())
            {
                toReturn++;
            }
        }

        lockedCars = toReturn;

        return toReturn;
    }

    public static GE_Assets instance
    {
        get {return _instance;}
    }

    /// <summary>
    /// Both arrays take the table's length, and index i in each refers to the same car, the same
    /// index that carIDToIndDict stores.
    /// </summary>
    void CreateDataStructures()
    {
        carIDToIndDict = new Dictionary<string, int>();

        this.carStringData = new CarDataList().carData;

        this.carPrefabNames = new string[this.carStringData.Length];
        this.carDataIDs = new string[this.carStringData.Length];

        int i = 0;
        foreach (CarStringData strdat in this.carStringData)
        {
            this.carPrefabNames[i] = strdat.prefabName;
            this.carDataIDs[i] = strdat.carDataID;
            carIDToIndDict.Add(strdat.carDataID, i);

            i++;
        }
    }
}

public class CarStat
{
    public int distance;
    public string carID = string.Empty;
}
