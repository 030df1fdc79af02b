/*
 * Holds a fixed, in-code table of car entries, each a CarStringData built from two strings: a key
 * that starts with "car_" and a second name. The second name sometimes matches the key without its
 * prefix (for example "car_Trike" and "Trike") and sometimes does not ("car_Tractor" and
 * "OldMacDonald"). Nothing is loaded or computed here: the field initializer builds the table when
 * each CarDataList is constructed. The class has no methods, so other code does all reading
 * through the public carData field, either by index or by searching the strings. Entries are
 * grouped by blank lines, and the last and largest group is ordered largely alphabetically by key,
 * ignoring case.
 */
using UnityEngine;

/// <summary>
/// Plain class rather than a MonoBehaviour, so it is created with new instead of being attached to
/// a GameObject; each instance allocates its own copy of the whole table, so constructing it
/// repeatedly repeats that allocation.
/// </summary>
public class CarDataList {


    /// <summary>
    /// The array keeps the order written here, with "car_Random" at index 0; inserting or removing
    /// an entry shifts the index of every later one, which matters to any caller that reads by
    /// position. Nothing here checks that keys are unique, nor trims or normalises them: a few keys
    /// contain a space and a trailing number, and one second string is "ANDROID EXCLUSIVE", so text
    /// is stored exactly as written, casing included. The field is public and not readonly, so
    /// callers can replace the array or its elements at runtime.
    /// </summary>
    public CarStringData[] carData = new CarStringData[] {
        new CarStringData("car_Random","Random"),
        new CarStringData("car_BigVern","BigVern"),
        new CarStringData("car_Lambo","Hamburghini"),
        new CarStringData("car_MerxedexBenx","MerxedexBenx"),
        new CarStringData("car_PiggyBank","PiggyBank"),
        new CarStringData("car_Stallion","Stallion"),
        new CarStringData("car_StallionFacebook","StallionFacebook"),
        new CarStringData("car_1320","1320"),
        new CarStringData("car_Bosslogic","Bosslogic"),
        new CarStringData("car_CorvetteC6Z06","CorvetteC6Z06"),
        new CarStringData("car_DriftVan","DriftVan"),
        new CarStringData("car_EnterSandman","EnterSandman"),
        new CarStringData("car_TheBros","TheBros"),
        new CarStringData("car_4x4","4x4"),
        new CarStringData("car_BulletproofR35","BulletproofR35"),
        new CarStringData("car_JackSepticEye","JackSepticEye"),
        new CarStringData("car_RicePirate","RicePirate"),
        new CarStringData("car_RomanAtwod","RomanAtwod"),
        new CarStringData("car_Trike","Trike"),
        new CarStringData("car_Nissan240SX","LZBMX"),
        new CarStringData("car_RedMini","RedMini"),

        new CarStringData("car_AndroidCar","ANDROID EXCLUSIVE"),

        new CarStringData("car_Beetle_Default", "TurboBee"),
        new CarStringData("car_MitsubishiEvo_Default", "TsubomashiEMO"),
        new CarStringData("car_SubaruWRX_Blue", "SubzeroWRECKX"),

        new CarStringData("car_Achilles_86", "Achilles86"),
        new CarStringData("car_AcuraNSX_Default", "ObscuraNXS"),
        new CarStringData("car_AudiR8_Default 23", "RowdyGR8"),
        new CarStringData("car_Batmobile_Default 24", "Batmobile"),
        new CarStringData("car_Beetle_Ladybug","Ladybug"),
        new CarStringData("car_BMWm6","BMWm6"),
        new CarStringData("car_BondLotus_Default", "BlondLotos"),
        new CarStringData("car_BSquad","BSquad"),
        new CarStringData("car_ChevroletCorvetteGrandSport_Default", "ChewyCornetto"),
        new CarStringData("car_Commodore", "TheDomesticMango"),
        new CarStringData("car_Corolla_Default", "Cronulla80SIX"),
        new CarStringData("car_Corolla_TOFU", "TofuDrifter"),
        new CarStringData("car_dapper_hotrod", "DapperHotrod"),
        new CarStringData("car_Datsun1200_ShockMansion", "ShockMansionWats"),
        new CarStringData("car_Default_Hellcat", "Hellcat"),
        new CarStringData("car_Default_hotrod", "Hotrod"),
        new CarStringData("car_Default_Outtahell", "outtahell"),
        new CarStringData("car_Default_shamrocker", "Shamrocker"),
        new CarStringData("car_Default_SpeedRacer", "SpeedRacer"),
        new CarStringData("car_Default_SuperMustard", "SuperMustardEX"),
        new CarStringData("car_Default_Unwashed", "TheUnwashed"),
        new CarStringData("car_Delorean_Default 2", "Outatime"),
        new CarStringData("car_EagleSpeedster_Default", "MyBoyBlue"),
        new CarStringData("car_EagleSpeedster_Shagged", "Boastin'Powers"),
        new CarStringData("car_flintstones_Default", "RollingStone"),
        new CarStringData("car_FordEscortRS2000_Default", "FordEscort"),
        new CarStringData("car_FordFiesta_Default 4", "DorfSiesta"),
        new CarStringData("car_GolfR32","golfr32"),
        new CarStringData("car_GT40","gt40"),
        new CarStringData("car_HondaS2000","HondaS2000"),
        new CarStringData("car_HondaS2000WASP","wasp"),
        new CarStringData("car_iceCream_Default", "iScream"),
        new CarStringData("car_infinityg35","infinitig35"),
        new CarStringData("car_Kenmeri", "Onemoreline2000CALVAVEX"),
        new CarStringData("car_LanciaStratos", "LanciaStratos"),
        new CarStringData("car_MadMax", "RadRexV8"),
        new CarStringData("car_MazdaMX5_CarThrottle", "CarThrottleNazda"),
        new CarStringData("car_MazdaRx7","MazgaXR7"),
        new CarStringData("car_MiniCoop_Default", "MaxiTrooper"),
        new CarStringData("car_MitsubishiEvo_GTAWiseGuy", "GTAWiseGuy"),
        new CarStringData("car_ModelT_Default", "ModelT"),
        new CarStringData("car_MoonBuggy","Moonbuggy"),
        new CarStringData("car_MustangTRTZ","MustangTRTZ"),
        new CarStringData("car_Nissan180SX","Nissan180SX"),
        new CarStringData("car_NissanR32_zengtr","ZenGTR"),
        new CarStringData("car_OMGhondaElement","OMGelement"),
        new CarStringData("car_OzzyMan_Falcon","OzzyMan"),
        new CarStringData("car_PewDiePie","PewDiePie"),
        new CarStringData("car_pixel_Default","Formula8bit"),
        new CarStringData("car_police_Default","TheFiveO"),
        new CarStringData("car_Pontiac", "pontiac"),
        new CarStringData("car_pugmobile","pugmobile"),
        new CarStringData("car_Purrari", "purrari"),
        new CarStringData("car_R34","r34"),
        new CarStringData("car_R34panthaa","r34panthaa"),
        new CarStringData("car_RetroF1_Default", "FormulaFossil"),
        new CarStringData("car_RSeriesValiant_Default 18", "RSeriesRadiant"),
        new CarStringData("car_RT_Tactical","Tactical"),
        new CarStringData("car_Santa","Santa"),
        new CarStringData("car_SaudiChevelle","SaudiGamer"),
        new CarStringData("car_SchoolBus_Default", "ShoolBus"),
        new CarStringData("car_StreetFX_86", "StreetFX86"),
        new CarStringData("car_SubaruWRX_Default", "RallyWRECKX"),
        new CarStringData("car_Supra","SUPA"),
        new CarStringData("car_Tacodrifter","TacoDrifter"),
        new CarStringData("car_Tank_Default", "Treaded"),
        new CarStringData("car_Tank_Green", "GreenPeace"),
        new CarStringData("car_The_Vagabond","Vagabond"),
        new CarStringData("car_Tomcat_86", "Tomcat86"),
        new CarStringData("car_Tractor","OldMacDonald"),
        new CarStringData("car_vega_Default", "VegasGT"),
        new CarStringData("car_VolkswagenKombi","Kombi"),
        new CarStringData("car_VoxCar","VoxeyLady"),
        new CarStringData("car_VWDuneBuggy_Default", "DuneBuggy"),
        new CarStringData("car_wienerMobile","wiener"),
        new CarStringData("car_WongMobile","WongMobile"),
        new CarStringData("car_YasidRenlato","YasidRenlato"),
        new CarStringData("car_YellowTaxi","YellowTaxi"),
        new CarStringData("car_Yogscast","Yogscast"),
        new CarStringData("car_Z4_Bulletproof", "Bulletproof Automotive Z4 GT")


    };
}
