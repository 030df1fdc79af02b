/*
 * Extends DCars with a tvOS SKU and a constructor that sets every field, inherited ones included,
 * from one list of values.
 */
using UnityEngine;

namespace DataTypes
{
    public class Cars : DCars
    {
		public int tvosSKU;

		/// <summary>
		/// Sets no fields itself, so any field not set in DCars keeps its type default.
		/// </summary>
		public Cars ()
		{

		}

        /// <summary>
        /// Copies each argument, unchecked, into the field of the same name; many neighbouring
        /// parameters share a type, so swapped arguments still compile.
        /// </summary>
        public Cars(string id, string DataID, string nameSpreadsheet, string prefabName, bool unlocksYouTuber, bool unlockedViaIAP,
            int coinPrice, int sortOrder,
			string purchaseID, string purchasePerkTranslateID, bool isIntroCar, bool twitterUnlocked, bool facebookUnlocked,
			bool parentalWarning, string includeInVersion, int buildToIncludeIn,
			string secretUnlockCode,
			string specialUnlockID, string hintURL, int tvosSKU)
        {
            this.id = id;
            this.DataID = DataID;
            this.nameSpreadsheet = nameSpreadsheet;
            this.prefabName = prefabName;
            this.unlocksYouTuber = unlocksYouTuber;
            this.unlockedViaIAP = unlockedViaIAP;
            this.coinPrice = coinPrice;
            this.sortOrder = sortOrder;
			this.purchaseID = purchaseID;
            this.purchasePerkTranslateID = purchasePerkTranslateID;
            this.isIntroCar = isIntroCar;
			this.twitterUnlocked = twitterUnlocked;
			this.facebookUnlocked = facebookUnlocked;
			this.parentalWarning = parentalWarning;
			this.includeInVersion = includeInVersion;
			this.buildToIncludeIn = buildToIncludeIn;
			this.secretUnlockCode = secretUnlockCode;
			this.specialUnlockID = specialUnlockID;
			this.hintURL = hintURL;
			// tvosSKU is the only field this class declares.
			this.tvosSKU = tvosSKU;
        }
    }
}
