/*
 * Holds one Cars row for each entry of CarDataList, in the same order, with its prefab name and
 * DataID. Rows with a specialUnlockID are the hidden cars, owned once the game sets that key (a
 * landmark hit in a race, or the sixth daily reward), each with a placeholder hint address; the
 * piggybank product buys PiggyBank; Stallion and StallionFacebook are the Twitter and Facebook
 * cars; BigVern and Hamburghini cost coins; every other row with no flag is a free car that the
 * random unlock can grant. Named properties read fixed positions, so they must follow the rows.
 */
using System;
using System.Collections;

namespace DataTypes
{
    /// <summary>
    /// Holds a fixed table of car rows. It can be read by position, by id, through GetCar, by
    /// foreach or through the named properties, and each instance builds its own copy.
    /// </summary>
    public class SheetCars : IEnumerable
    {
        /// <summary>
        /// A public, writable value set by the field initializer; every new SheetCars starts with
        /// the same value, and changing one instance does not touch the others.
        /// </summary>
        public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
        /// <summary>
        /// Twenty columns, in the order each row below passes its constructor arguments. Across all
        /// 105 rows, unlocksYouTuber and parentalWarning are always false, includeInVersion is
        /// always empty, and buildToIncludeIn and tvosSKU are always 0. sortOrder always equals the
        /// row's own position, from 0 for RandomCar to 104 for the last row.
        /// </summary>
        public string[] labels = {"string id","string DataID","string nameSpreadsheet","string prefabName","bool unlocksYouTuber","bool unlockedViaIAP","int coinPrice","int sortOrder","string purchaseID","string purchasePerkTranslateID","bool isIntroCar","bool twitterUnlocked","bool facebookUnlocked","bool parentalWarning","string includeInVersion","int buildToIncludeIn","string secretUnlockCode","string specialUnlockID","string hintURL","int tvosSKU"};

        /// <summary>
        /// 105 rows at positions 0 to 104, which the named properties read by number, so the order
        /// is fixed. Few rows set anything beyond names and sortOrder: coinPrice is 5000 at row 1
        /// and 10000 at row 2. unlockedViaIAP and purchaseID are set only at row 4, twitterUnlocked
        /// only at 5 and facebookUnlocked only at 6. isIntroCar is set only at 23 and
        /// secretUnlockCode only at 34, and specialUnlockID with a hintURL at 44, 49, 56, 66, 83,
        /// 89, 94 and 99.
        /// </summary>
        Cars[] _rows = new Cars[] {
            new Cars("RandomCar", "Random", "Random", "car_Random", false, false, 0, 0, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("BigVern", "BigVern", "BigVern", "car_BigVern", false, false, 5000, 1, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Hamburghini", "Hamburghini", "Hamburghini", "car_Lambo", false, false, 10000, 2, "", "message_HamburginiDesc", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("MerxedexBenx", "MerxedexBenx", "MerxedexBenx", "car_MerxedexBenx", false, false, 0, 3, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("PiggyBank", "PiggyBank", "PiggyBank", "car_PiggyBank", false, true, 0, 4, "piggybank", "car_earn2x", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Stallion", "Stallion", "Stallion", "car_Stallion", false, false, 0, 5, "", "", false, true, false, false, "", 0, "", "", "", 0),
            new Cars("StallionFacebook", "StallionFacebook", "StallionFacebook", "car_StallionFacebook", false, false, 0, 6, "", "", false, false, true, false, "", 0, "", "", "", 0),
            new Cars("_1320", "1320", "1320", "car_1320", false, false, 0, 7, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Bosslogic", "Bosslogic", "Bosslogic", "car_Bosslogic", false, false, 0, 8, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("CorvetteC6Z06", "CorvetteC6Z06", "CorvetteC6Z06", "car_CorvetteC6Z06", false, false, 0, 9, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("DriftVan", "DriftVan", "DriftVan", "car_DriftVan", false, false, 0, 10, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("EnterSandman", "EnterSandman", "EnterSandman", "car_EnterSandman", false, false, 0, 11, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TheBros", "TheBros", "TheBros", "car_TheBros", false, false, 0, 12, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("_4x4", "4x4", "4x4", "car_4x4", false, false, 0, 13, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("BulletproofR35", "BulletproofR35", "BulletproofR35", "car_BulletproofR35", false, false, 0, 14, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("JackSepticEye", "JackSepticEye", "JackSepticEye", "car_JackSepticEye", false, false, 0, 15, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RicePirate", "RicePirate", "RicePirate", "car_RicePirate", false, false, 0, 16, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RomanAtwod", "RomanAtwod", "RomanAtwod", "car_RomanAtwod", false, false, 0, 17, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Trike", "Trike", "Trike", "car_Trike", false, false, 0, 18, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("LZBMX", "LZBMX", "LZBMX", "car_Nissan240SX", false, false, 0, 19, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RedMini", "RedMini", "RedMini", "car_RedMini", false, false, 0, 20, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ANDROID_EXCLUSIVE", "ANDROID EXCLUSIVE", "ANDROID EXCLUSIVE", "car_AndroidCar", false, false, 0, 21, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TurboBee", "TurboBee", "TurboBee", "car_Beetle_Default", false, false, 0, 22, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TsubomashiEMO", "TsubomashiEMO", "TsubomashiEMO", "car_MitsubishiEvo_Default", false, false, 0, 23, "", "", true, false, false, false, "", 0, "", "", "", 0),
            new Cars("SubzeroWRECKX", "SubzeroWRECKX", "SubzeroWRECKX", "car_SubaruWRX_Blue", false, false, 0, 24, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Achilles86", "Achilles86", "Achilles86", "car_Achilles_86", false, false, 0, 25, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ObscuraNXS", "ObscuraNXS", "ObscuraNXS", "car_AcuraNSX_Default", false, false, 0, 26, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RowdyGR8", "RowdyGR8", "RowdyGR8", "car_AudiR8_Default 23", false, false, 0, 27, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Batmobile", "Batmobile", "Batmobile", "car_Batmobile_Default 24", false, false, 0, 28, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Ladybug", "Ladybug", "Ladybug", "car_Beetle_Ladybug", false, false, 0, 29, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("BMWm6", "BMWm6", "BMWm6", "car_BMWm6", false, false, 0, 30, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("BlondLotos", "BlondLotos", "BlondLotos", "car_BondLotus_Default", false, false, 0, 31, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("BSquad", "BSquad", "BSquad", "car_BSquad", false, false, 0, 32, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ChewyCornetto", "ChewyCornetto", "ChewyCornetto", "car_ChevroletCorvetteGrandSport_Default", false, false, 0, 33, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TheDomesticMango", "TheDomesticMango", "TheDomesticMango", "car_Commodore", false, false, 0, 34, "", "", false, false, false, false, "", 0, "mrmaNgO", "", "", 0),
            new Cars("Cronulla80SIX", "Cronulla80SIX", "Cronulla80SIX", "car_Corolla_Default", false, false, 0, 35, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TofuDrifter", "TofuDrifter", "TofuDrifter", "car_Corolla_TOFU", false, false, 0, 36, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("DapperHotrod", "DapperHotrod", "DapperHotrod", "car_dapper_hotrod", false, false, 0, 37, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ShockMansionWats", "ShockMansionWats", "ShockMansionWats", "car_Datsun1200_ShockMansion", false, false, 0, 38, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Hellcat", "Hellcat", "Hellcat", "car_Default_Hellcat", false, false, 0, 39, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Hotrod", "Hotrod", "Hotrod", "car_Default_hotrod", false, false, 0, 40, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("outtahell", "outtahell", "outtahell", "car_Default_Outtahell", false, false, 0, 41, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Shamrocker", "Shamrocker", "Shamrocker", "car_Default_shamrocker", false, false, 0, 42, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("SpeedRacer", "SpeedRacer", "SpeedRacer", "car_Default_SpeedRacer", false, false, 0, 43, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("SuperMustardEX", "SuperMustardEX", "SuperMustardEX", "car_Default_SuperMustard", false, false, 0, 44, "", "", false, false, false, false, "", 0, "", "DailyRewardCarUnlocked", "https://support.example/hints/DailyRewardCarUnlocked", 0),
            new Cars("TheUnwashed", "TheUnwashed", "TheUnwashed", "car_Default_Unwashed", false, false, 0, 45, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Outatime", "Outatime", "Outatime", "car_Delorean_Default 2", false, false, 0, 46, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("MyBoyBlue", "MyBoyBlue", "MyBoyBlue", "car_EagleSpeedster_Default", false, false, 0, 47, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("BoastinPowers", "Boastin'Powers", "Boastin'Powers", "car_EagleSpeedster_Shagged", false, false, 0, 48, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RollingStone", "RollingStone", "RollingStone", "car_flintstones_Default", false, false, 0, 49, "", "", false, false, false, false, "", 0, "", "hasHitBoulder", "https://support.example/hints/hasHitBoulder", 0),
            new Cars("FordEscort", "FordEscort", "FordEscort", "car_FordEscortRS2000_Default", false, false, 0, 50, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("DorfSiesta", "DorfSiesta", "DorfSiesta", "car_FordFiesta_Default 4", false, false, 0, 51, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("golfr32", "golfr32", "golfr32", "car_GolfR32", false, false, 0, 52, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("gt40", "gt40", "gt40", "car_GT40", false, false, 0, 53, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("HondaS2000", "HondaS2000", "HondaS2000", "car_HondaS2000", false, false, 0, 54, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("wasp", "wasp", "wasp", "car_HondaS2000WASP", false, false, 0, 55, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("iScream", "iScream", "iScream", "car_iceCream_Default", false, false, 0, 56, "", "", false, false, false, false, "", 0, "", "hasHitCow", "https://support.example/hints/hasHitCow", 0),
            new Cars("infinitig35", "infinitig35", "infinitig35", "car_infinityg35", false, false, 0, 57, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Onemoreline2000CALVAVEX", "Onemoreline2000CALVAVEX", "Onemoreline2000CALVAVEX", "car_Kenmeri", false, false, 0, 58, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("LanciaStratos", "LanciaStratos", "LanciaStratos", "car_LanciaStratos", false, false, 0, 59, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RadRexV8", "RadRexV8", "RadRexV8", "car_MadMax", false, false, 0, 60, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("CarThrottleNazda", "CarThrottleNazda", "CarThrottleNazda", "car_MazdaMX5_CarThrottle", false, false, 0, 61, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("MazgaXR7", "MazgaXR7", "MazgaXR7", "car_MazdaRx7", false, false, 0, 62, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("MaxiTrooper", "MaxiTrooper", "MaxiTrooper", "car_MiniCoop_Default", false, false, 0, 63, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("GTAWiseGuy", "GTAWiseGuy", "GTAWiseGuy", "car_MitsubishiEvo_GTAWiseGuy", false, false, 0, 64, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ModelT", "ModelT", "ModelT", "car_ModelT_Default", false, false, 0, 65, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Moonbuggy", "Moonbuggy", "Moonbuggy", "car_MoonBuggy", false, false, 0, 66, "", "", false, false, false, false, "", 0, "", "hasHitPurpleCow", "https://support.example/hints/hasHitPurpleCow", 0),
            new Cars("MustangTRTZ", "MustangTRTZ", "MustangTRTZ", "car_MustangTRTZ", false, false, 0, 67, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Nissan180SX", "Nissan180SX", "Nissan180SX", "car_Nissan180SX", false, false, 0, 68, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ZenGTR", "ZenGTR", "ZenGTR", "car_NissanR32_zengtr", false, false, 0, 69, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("OMGelement", "OMGelement", "OMGelement", "car_OMGhondaElement", false, false, 0, 70, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("OzzyMan", "OzzyMan", "OzzyMan", "car_OzzyMan_Falcon", false, false, 0, 71, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("PewDiePie", "PewDiePie", "PewDiePie", "car_PewDiePie", false, false, 0, 72, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Formula8bit", "Formula8bit", "Formula8bit", "car_pixel_Default", false, false, 0, 73, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TheFiveO", "TheFiveO", "TheFiveO", "car_police_Default", false, false, 0, 74, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("pontiac", "pontiac", "pontiac", "car_Pontiac", false, false, 0, 75, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("pugmobile", "pugmobile", "pugmobile", "car_pugmobile", false, false, 0, 76, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("purrari", "purrari", "purrari", "car_Purrari", false, false, 0, 77, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("r34", "r34", "r34", "car_R34", false, false, 0, 78, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("r34panthaa", "r34panthaa", "r34panthaa", "car_R34panthaa", false, false, 0, 79, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("FormulaFossil", "FormulaFossil", "FormulaFossil", "car_RetroF1_Default", false, false, 0, 80, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RSeriesRadiant", "RSeriesRadiant", "RSeriesRadiant", "car_RSeriesValiant_Default 18", false, false, 0, 81, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Tactical", "Tactical", "Tactical", "car_RT_Tactical", false, false, 0, 82, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Santa", "Santa", "Santa", "car_Santa", false, false, 0, 83, "", "", false, false, false, false, "", 0, "", "hasHitSnowman", "https://support.example/hints/hasHitSnowman", 0),
            new Cars("SaudiGamer", "SaudiGamer", "SaudiGamer", "car_SaudiChevelle", false, false, 0, 84, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("ShoolBus", "ShoolBus", "ShoolBus", "car_SchoolBus_Default", false, false, 0, 85, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("StreetFX86", "StreetFX86", "StreetFX86", "car_StreetFX_86", false, false, 0, 86, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("RallyWRECKX", "RallyWRECKX", "RallyWRECKX", "car_SubaruWRX_Default", false, false, 0, 87, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("SUPA", "SUPA", "SUPA", "car_Supra", false, false, 0, 88, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("TacoDrifter", "TacoDrifter", "TacoDrifter", "car_Tacodrifter", false, false, 0, 89, "", "", false, false, false, false, "", 0, "", "hasHitCactus", "https://support.example/hints/hasHitCactus", 0),
            new Cars("Treaded", "Treaded", "Treaded", "car_Tank_Default", false, false, 0, 90, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("GreenPeace", "GreenPeace", "GreenPeace", "car_Tank_Green", false, false, 0, 91, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Vagabond", "Vagabond", "Vagabond", "car_The_Vagabond", false, false, 0, 92, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Tomcat86", "Tomcat86", "Tomcat86", "car_Tomcat_86", false, false, 0, 93, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("OldMacDonald", "OldMacDonald", "OldMacDonald", "car_Tractor", false, false, 0, 94, "", "", false, false, false, false, "", 0, "", "hasHitCowboySnowman", "https://support.example/hints/hasHitCowboySnowman", 0),
            new Cars("VegasGT", "VegasGT", "VegasGT", "car_vega_Default", false, false, 0, 95, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Kombi", "Kombi", "Kombi", "car_VolkswagenKombi", false, false, 0, 96, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("VoxeyLady", "VoxeyLady", "VoxeyLady", "car_VoxCar", false, false, 0, 97, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("DuneBuggy", "DuneBuggy", "DuneBuggy", "car_VWDuneBuggy_Default", false, false, 0, 98, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("wiener", "wiener", "wiener", "car_wienerMobile", false, false, 0, 99, "", "", false, false, false, false, "", 0, "", "hasHitBoomgate", "https://support.example/hints/hasHitBoomgate", 0),
            new Cars("WongMobile", "WongMobile", "WongMobile", "car_WongMobile", false, false, 0, 100, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("YasidRenlato", "YasidRenlato", "YasidRenlato", "car_YasidRenlato", false, false, 0, 101, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("YellowTaxi", "YellowTaxi", "YellowTaxi", "car_YellowTaxi", false, false, 0, 102, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Yogscast", "Yogscast", "Yogscast", "car_Yogscast", false, false, 0, 103, "", "", false, false, false, false, "", 0, "", "", "", 0),
            new Cars("Bulletproof_Automotive_Z4_GT", "Bulletproof Automotive Z4 GT", "Bulletproof Automotive Z4 GT", "car_Z4_Bulletproof", false, false, 0, 104, "", "", false, false, false, false, "", 0, "", "", "", 0)
        };

        /// <summary>
        /// Does nothing itself; the field initializer builds a new _rows array and 105 new Cars
        /// objects for every SheetCars, so two sheets never share row objects.
        /// </summary>
        public SheetCars() {}

        /// <summary>
        /// Returns a new SheetEnumerator on each call, so nested or repeated foreach loops each
        /// keep their own position. Items arrive as object and need a cast to Cars.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new SheetEnumerator(this);
        }

        /// <summary>
        /// Walks the sheet's _rows by position. It reads the live array on each step, so an element
        /// replaced through ToArray during a loop is seen when the loop reaches it.
        /// </summary>
        private class SheetEnumerator : IEnumerator
        {
            /// <summary>
            /// The sheet being walked, held by reference.
            /// </summary>
            private SheetCars t;
            /// <summary>
            /// -1 means before the first row; reading Current at this point indexes _rows[-1] and
            /// throws IndexOutOfRangeException.
            /// </summary>
            private int idx = -1;

            public SheetEnumerator(SheetCars t) {
                this.t = t;
            }

            public bool MoveNext() {
                // Advances only while idx is below Length - 1. For 105 rows it returns true 105
                // times, with idx running from 0 to 104. It then returns false and leaves idx at
                // 104, so Current after the end keeps returning the last row instead of throwing.
                if(idx < t._rows.Length - 1) {
                    idx++;
                    return true;
                }
                // Past the last row it returns false without moving idx, so further calls keep
                // returning false until Reset.
                return false;
            }

            /// <summary>
            /// Back to before the first row, so the next MoveNext yields row 0 again.
            /// </summary>
            public void Reset() {
                idx = -1;
            }

            /// <summary>
            /// Returns the row at idx with no check of its own; only the array bounds guard it.
            /// </summary>
            public object Current {
                get { return t._rows[idx]; }
            }
        }

        /// <summary>
        /// 105 for the rows above; valid int indexes run from 0 to Length - 1.
        /// </summary>
        public int Length {
            get { return _rows.Length; }
        }

        /// <summary>
        /// Plain array access: 105 or -1 throws IndexOutOfRangeException instead of returning null
        /// as the string indexer does.
        /// </summary>
        public Cars this[int idx]
        {
            get { return _rows[idx]; }
        }

        /// <summary>
        /// Scans the ids in order; null when no row has this id.
        /// </summary>
        public Cars this[string id] {
            get {
                // Matches on id, not DataID, with exact, case-sensitive string ==. For the five
                // rows whose id and DataID differ, the DataID spelling misses: this["1320"]
                // returns null, while this["_1320"] finds row 7. The same holds for "4x4",
                // "ANDROID EXCLUSIVE", "Boastin'Powers" and "Bulletproof Automotive Z4 GT".
                for(int a = 0; a < _rows.Length; a++) {
                    if(_rows[a].id == id) {
                        return _rows[a];
                    }
                }
                // Reached only after all 105 rows were compared without a match.
                return null;
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy. Replacing an element through it changes
        /// what the indexers, the enumerator and the named properties return.
        /// </summary>
        public Cars[] ToArray() {
            return _rows;
        }

        /// <summary>
        /// Finds a car by DataID through the shared lookup in CarsExtensionMethods; null on a miss.
        /// </summary>
        public Cars GetCar(string dataID) {
            // The as cast gives null rather than throwing if the shared lookup returns anything
            // that is not a Cars.
            return CarsExtensionMethods.GetCar(this, dataID) as Cars;
        }

        // Each named property returns the row at a fixed position of _rows.
        public Cars RandomCar { get { return _rows[0]; } }
        /// <summary>
        /// Row 1, the first of the only two rows with a coinPrice, here 5000.
        /// </summary>
        public Cars BigVern { get { return _rows[1]; } }
        /// <summary>
        /// Row 2, priced at 10000 coins. With row 4 it is one of only two rows with a
        /// purchasePerkTranslateID, and its prefab name does not repeat its id.
        /// </summary>
        public Cars Hamburghini { get { return _rows[2]; } }
        public Cars MerxedexBenx { get { return _rows[3]; } }
        /// <summary>
        /// Row 4, the only row with unlockedViaIAP true and a purchaseID, "piggybank"; its perk id
        /// is car_earn2x.
        /// </summary>
        public Cars PiggyBank { get { return _rows[4]; } }
        /// <summary>
        /// Row 5, the only row with twitterUnlocked true; the next row is the only one with
        /// facebookUnlocked true.
        /// </summary>
        public Cars Stallion { get { return _rows[5]; } }
        public Cars StallionFacebook { get { return _rows[6]; } }
        /// <summary>
        /// Row 7. A C# name cannot start with a digit, so the id and this property carry a leading
        /// underscore, while DataID and nameSpreadsheet are plain 1320.
        /// </summary>
        public Cars _1320 { get { return _rows[7]; } }
        public Cars Bosslogic { get { return _rows[8]; } }
        public Cars CorvetteC6Z06 { get { return _rows[9]; } }
        public Cars DriftVan { get { return _rows[10]; } }
        public Cars EnterSandman { get { return _rows[11]; } }
        public Cars TheBros { get { return _rows[12]; } }
        /// <summary>
        /// Row 13, built like _1320: an underscore in the id and none in DataID.
        /// </summary>
        public Cars _4x4 { get { return _rows[13]; } }
        public Cars BulletproofR35 { get { return _rows[14]; } }
        public Cars JackSepticEye { get { return _rows[15]; } }
        public Cars RicePirate { get { return _rows[16]; } }
        public Cars RomanAtwod { get { return _rows[17]; } }
        public Cars Trike { get { return _rows[18]; } }
        public Cars LZBMX { get { return _rows[19]; } }
        public Cars RedMini { get { return _rows[20]; } }
        /// <summary>
        /// Row 21, where the id joins the words with an underscore and DataID has a space.
        /// </summary>
        public Cars ANDROID_EXCLUSIVE { get { return _rows[21]; } }
        public Cars TurboBee { get { return _rows[22]; } }
        /// <summary>
        /// Row 23, the only row with isIntroCar true.
        /// </summary>
        public Cars TsubomashiEMO { get { return _rows[23]; } }
        public Cars SubzeroWRECKX { get { return _rows[24]; } }
        public Cars Achilles86 { get { return _rows[25]; } }
        public Cars ObscuraNXS { get { return _rows[26]; } }
        /// <summary>
        /// Row 27. Its prefab name keeps a trailing space and digits as written, as do those of
        /// Batmobile, Outatime, DorfSiesta and RSeriesRadiant, so a lookup by prefab name must use
        /// the exact string.
        /// </summary>
        public Cars RowdyGR8 { get { return _rows[27]; } }
        public Cars Batmobile { get { return _rows[28]; } }
        public Cars Ladybug { get { return _rows[29]; } }
        public Cars BMWm6 { get { return _rows[30]; } }
        public Cars BlondLotos { get { return _rows[31]; } }
        public Cars BSquad { get { return _rows[32]; } }
        public Cars ChewyCornetto { get { return _rows[33]; } }
        /// <summary>
        /// Row 34, the only row with a non-empty secretUnlockCode.
        /// </summary>
        public Cars TheDomesticMango { get { return _rows[34]; } }
        public Cars Cronulla80SIX { get { return _rows[35]; } }
        public Cars TofuDrifter { get { return _rows[36]; } }
        public Cars DapperHotrod { get { return _rows[37]; } }
        public Cars ShockMansionWats { get { return _rows[38]; } }
        public Cars Hellcat { get { return _rows[39]; } }
        public Cars Hotrod { get { return _rows[40]; } }
        public Cars outtahell { get { return _rows[41]; } }
        public Cars Shamrocker { get { return _rows[42]; } }
        public Cars SpeedRacer { get { return _rows[43]; } }
        /// <summary>
        /// Row 44, the first of the eight rows with a specialUnlockID. Its key is
        /// DailyRewardCarUnlocked, while the keys of the other seven all begin with hasHit.
        /// </summary>
        public Cars SuperMustardEX { get { return _rows[44]; } }
        public Cars TheUnwashed { get { return _rows[45]; } }
        public Cars Outatime { get { return _rows[46]; } }
        public Cars MyBoyBlue { get { return _rows[47]; } }
        /// <summary>
        /// Row 48, where DataID and nameSpreadsheet hold an apostrophe that the id leaves out.
        /// </summary>
        public Cars BoastinPowers { get { return _rows[48]; } }
        /// <summary>
        /// Row 49, with specialUnlockID hasHitBoulder and a hintURL.
        /// </summary>
        public Cars RollingStone { get { return _rows[49]; } }
        public Cars FordEscort { get { return _rows[50]; } }
        public Cars DorfSiesta { get { return _rows[51]; } }
        public Cars golfr32 { get { return _rows[52]; } }
        public Cars gt40 { get { return _rows[53]; } }
        public Cars HondaS2000 { get { return _rows[54]; } }
        public Cars wasp { get { return _rows[55]; } }
        /// <summary>
        /// Row 56, with specialUnlockID hasHitCow.
        /// </summary>
        public Cars iScream { get { return _rows[56]; } }
        public Cars infinitig35 { get { return _rows[57]; } }
        public Cars Onemoreline2000CALVAVEX { get { return _rows[58]; } }
        public Cars LanciaStratos { get { return _rows[59]; } }
        public Cars RadRexV8 { get { return _rows[60]; } }
        public Cars CarThrottleNazda { get { return _rows[61]; } }
        public Cars MazgaXR7 { get { return _rows[62]; } }
        public Cars MaxiTrooper { get { return _rows[63]; } }
        public Cars GTAWiseGuy { get { return _rows[64]; } }
        public Cars ModelT { get { return _rows[65]; } }
        /// <summary>
        /// Row 66, with specialUnlockID hasHitPurpleCow.
        /// </summary>
        public Cars Moonbuggy { get { return _rows[66]; } }
        public Cars MustangTRTZ { get { return _rows[67]; } }
        public Cars Nissan180SX { get { return _rows[68]; } }
        public Cars ZenGTR { get { return _rows[69]; } }
        public Cars OMGelement { get { return _rows[70]; } }
        public Cars OzzyMan { get { return _rows[71]; } }
        public Cars PewDiePie { get { return _rows[72]; } }
        public Cars Formula8bit { get { return _rows[73]; } }
        public Cars TheFiveO { get { return _rows[74]; } }
        public Cars pontiac { get { return _rows[75]; } }
        public Cars pugmobile { get { return _rows[76]; } }
        public Cars purrari { get { return _rows[77]; } }
        public Cars r34 { get { return _rows[78]; } }
        public Cars r34panthaa { get { return _rows[79]; } }
        public Cars FormulaFossil { get { return _rows[80]; } }
        public Cars RSeriesRadiant { get { return _rows[81]; } }
        public Cars Tactical { get { return _rows[82]; } }
        /// <summary>
        /// Row 83, with specialUnlockID hasHitSnowman.
        /// </summary>
        public Cars Santa { get { return _rows[83]; } }
        public Cars SaudiGamer { get { return _rows[84]; } }
        public Cars ShoolBus { get { return _rows[85]; } }
        public Cars StreetFX86 { get { return _rows[86]; } }
        public Cars RallyWRECKX { get { return _rows[87]; } }
        public Cars SUPA { get { return _rows[88]; } }
        /// <summary>
        /// Row 89, with specialUnlockID hasHitCactus.
        /// </summary>
        public Cars TacoDrifter { get { return _rows[89]; } }
        public Cars Treaded { get { return _rows[90]; } }
        public Cars GreenPeace { get { return _rows[91]; } }
        public Cars Vagabond { get { return _rows[92]; } }
        public Cars Tomcat86 { get { return _rows[93]; } }
        /// <summary>
        /// Row 94, with specialUnlockID hasHitCowboySnowman.
        /// </summary>
        public Cars OldMacDonald { get { return _rows[94]; } }
        public Cars VegasGT { get { return _rows[95]; } }
        public Cars Kombi { get { return _rows[96]; } }
        public Cars VoxeyLady { get { return _rows[97]; } }
        public Cars DuneBuggy { get { return _rows[98]; } }
        /// <summary>
        /// Row 99, the last row with a specialUnlockID, here hasHitBoomgate.
        /// </summary>
        public Cars wiener { get { return _rows[99]; } }
        public Cars WongMobile { get { return _rows[100]; } }
        public Cars YasidRenlato { get { return _rows[101]; } }
        public Cars YellowTaxi { get { return _rows[102]; } }
        public Cars Yogscast { get { return _rows[103]; } }
        /// <summary>
        /// Row 104, the last one, equal to Length - 1. Its DataID has spaces where the id has
        /// underscores, so only the id form finds it through the string indexer.
        /// </summary>
        public Cars Bulletproof_Automotive_Z4_GT { get { return _rows[104]; } }
    }
}
