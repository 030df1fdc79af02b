using System;
using UnityEngine;

/// <summary>
/// Start-up screen: loads main assets after a short delay, applies remote settings, then picks
/// menu, update notes or update reminder from the version comparison.
/// </summary>
public class UI_Screen_Launch : UI_Screen_Thumbdrift_Base
{
	private string _serverVersion = "0.0.0.0";

	private LOAD_RESPONSE _loadResponse;

	private float _vnumCheckTimer;

	private MGBaseObject _loadingSprite;

	private MGTextField _header;

	private float _loadStartTimer;

	private bool _sentMainLoadedEvent;

	private bool _assetsLoaded;

	private bool _versionChecked;

	private bool _didGiveRewardCoins;

	private bool _hasFinishedLoading;

	public UI_Screen_Launch ()
	{
	}

	public override void init ()
	{
		base.init ();
		// The launch screen picks its own music in createBaseNoticeDisplay, so the base open sound
		// and menu music stay off.
		triggerSoundOnOpen = false;
		_triggerMenuMusic = false;
		_handleBackButton = true;
	}

	protected override void createScreenArrangement ()
	{
		resetAnimationData ();
		_uiCamera.clearFlags = CameraClearFlags.SolidColor;
		_loadStartTimer = 0f;
		// The request starts before the loading sprite exists; dataLoaded only sets flags and
		// values, and drawing waits for Update.
		LoadServerData ();
		// The preloader is created with animated UI off so it appears at once; the flag is
		// restored for later objects.
		animatedUIEnabledOnNewObjects = false;
		_loadingSprite = createSprite ("preloaderGraphic", null);
		animatedUIEnabledOnNewObjects = true;
	}

	public void LoadServerData ()
	{
		MGServerData.instance.loadData ("https://ads.gamestudio.example/data/android/Thumbdrift");
		// The handler is attached after loadData is called and removed inside dataLoaded, so it
		// runs once per request.
		MGServerData.LoadFinished += dataLoaded;
	}

	private void createBaseNoticeDisplay (string title, Color titleColor)
	{
		// The preloader is destroyed only if it still exists; the notice screens replace it.
		if ((bool)_loadingSprite) {
			_loadingSprite.destruct ();
		}
		resetAnimationData ();
		if (MGLocalStorage.getInt ("musicOn", 1) > 0) {
			MGSoundManager.instance.setMusic ("td_menuloop", true);
			MGSoundManager.instance.ChangeMusicVolume (0.6f);
		}
		if (_bg == null) {
			createBG ("uiTitleScreen");
		}
		MGBaseObject mGBaseObject = createSprite ("gBlackTransBar", null);
		// Scale is relative to the sprite's own width, so the bar spans twice the screen width
		// whatever the texture size; the tilt needs the extra length to cover the corners.
		mGBaseObject.sx = MGUIScreenBase.rightBorder * 2f / mGBaseObject.w * 2f;
		mGBaseObject.sy = 3.5f;
		mGBaseObject.y = MGUIScreenBase.topBorder - mGBaseObject.h2 + 150f;
		mGBaseObject.rz = MathLib.degreesToRadians (10f);
		// Shared vertical anchor for the header band, title and accent below it.
		float num = MGUIScreenBase.topBorder - 200f;
		MGBaseObject mGBaseObject2 = createSprite ("gBtnMedWhite", Color.black);
		mGBaseObject2.sx = MGUIScreenBase.rightBorder * 2f / mGBaseObject2.w + 0.5f;
		mGBaseObject2.y = num;
		mGBaseObject2.rz = MathLib.degreesToRadians (6f);
		mGBaseObject2.sy *= 1.15f;
		_header = createText (title, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont, 60);
		_header.y = num + 10f;
		MGBaseObject mGBaseObject3 = createSprite ("gPrimaryBtnHigh", null);
		mGBaseObject3.x = 0f;
		mGBaseObject3.y = num - 30f;
		mGBaseObject3.sx = 70f / mGBaseObject3.w + 0.5f;
		mGBaseObject3.sy = 0.5f;
		mGBaseObject3.rz = MathLib.degreesToRadians (10f);
	}

	private void buildUpdateNotes (string vnum)
	{
		MGTextField mGTextField = createText (GE_CopyDeck.Version + " " + vnum, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color (0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.englishFont, 24);
		mGTextField.rz = 0f;
		mGTextField.y = _header.y - _header.h2 - mGTextField.h2 - 100f;
		// Notes stack downward from under the version line; each step is the note height plus 25
		// units of gap.
		float num = mGTextField.y - mGTextField.h2 - 55f;
		foreach (string updateNote in GE_Main.instance.updateNotes) {
			MGTextField mGTextField2 = createText (updateNote, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 36);
			mGTextField2.rz = 0f;
			mGTextField2.y = num;
			num -= mGTextField2.h + 25f;
		}
		Color offWhiteGreyColorC4C4C = new Color (0.9f, 0.9f, 0.9f, 1f);
		// The large release note is wrapped to 1.5 times the right border.
		MGTextField mGTextField3 = createText (GE_Main.instance.releaseNoteLarge, MGTextField.hAlign.center, MGTextField.vAlign.center, offWhiteGreyColorC4C4C, GE_Assets.instance.englishFont, 26, MGUIScreenBase.rightBorder * 1.5f);
		mGTextField3.rz = 0f;
		mGTextField3.y = num - 50f;
	}

	private void buildRewardDisplay (float baseY, Color headerColor, string subLine)
	{
		// An empty text object serves as a parent, so the band, labels, amount and coin icon are
		// grouped under one transform.
		MGBaseObject mGBaseObject = createText (string.Empty, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 0);
		MGBaseObject mGBaseObject2 = createSprite ("gGreyBand", null);
		mGBaseObject2.sx = MGUIScreenBase.rightBorder * 2f / mGBaseObject2.w + 0.5f;
		mGBaseObject2.rz = MathLib.degreesToRadians (10f);
		// The grey band is only a layout reference; it stays hidden while the rest is placed from
		// its y.
		mGBaseObject2.visible = false;
		mGBaseObject2.y = MGUIScreenBase.bottomBorder + 300f + mGBaseObject2.h + mGBaseObject2.h2 * 1.15f;
		mGBaseObject2.transform.SetParent (mGBaseObject.transform);
		MGTextField mGTextField = createText (GE_CopyDeck.UpdateReward, MGTextField.hAlign.center, MGTextField.vAlign.center, headerColor, null, 36);
		mGTextField.x = MGUIScreenBase.leftBorder + mGTextField.w2 + 50f;
		mGTextField.y = mGBaseObject2.y + mGTextField.h2 - 40f;
		mGTextField.z -= 50f;
		mGTextField.transform.SetParent (mGBaseObject.transform);
		MGTextField mGTextField2 = createText (subLine, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 30);
		mGTextField2.x = MGUIScreenBase.leftBorder + mGTextField2.w2 + 50f;
		mGTextField2.y = mGTextField.y - mGTextField.h2 - mGTextField2.h2 + 2.5f;
		mGTextField2.z -= 50f;
		mGTextField2.transform.SetParent (mGBaseObject.transform);
		MGTextField mGTextField3 = createText (GE_GameSettings.updateRewardCoins.ToString (), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 76);
		mGTextField3.x = MGUIScreenBase.rightBorder - mGTextField3.w2 - 50f;
		mGTextField3.y = mGBaseObject2.y + 64f;
		mGTextField3.z -= 50f;
		mGTextField3.transform.SetParent (mGBaseObject.transform);
		MGBaseObject mGBaseObject3 = createSprite ("gCoinIcon", null);
		mGBaseObject3.s = 0.5f;
		// The coin sits left of the amount along slantForward, so it follows the tilted layout
		// rather than the screen x axis.
		mGBaseObject3.transform.position = mGTextField3.transform.position - slantForward * (mGTextField3.w2 + mGBaseObject3.w2 + 10f);
		mGBaseObject3.transform.SetParent (mGBaseObject.transform);
	}

	private void setUpdateRewardDisplay ()
	{
		createBaseNoticeDisplay (GE_CopyDeck.GameUpdated, Color.white);
		buildUpdateNotes (GE_Main.instance.vnum);
		MGBaseObject mGBaseObject = addHorizontalSlamItem ("gBtnplayBase", new Vector3 (0f, MGUIScreenBase.bottomBorder + 300f, 0f), -1f, 1f);
		mGBaseObject.rz = MathLib.degreesToRadians (10f);
		mGBaseObject.sx = MGUIScreenBase.rightBorder * 3f / mGBaseObject.w;
		mGBaseObject.sy = 0.7f;
		setObjectInteraction (mGBaseObject, proceedToMenu, MGUIInteraction.interactionPhase.all, 1.1f);
		MGBaseObject mGBaseObject2 = createSprite ("gBtnPlayIcon", null);
		mGBaseObject2.LPZ ();
		mGBaseObject2.y = MGUIScreenBase.bottomBorder + 300f;
		mGBaseObject2.ly += 15f;
		mGBaseObject2.s = 0.66f;
		mGBaseObject2.z -= 25f;
		// The flag keeps coins from being granted twice if this display is built again on this
		// screen instance.
		if (!_didGiveRewardCoins) {
			_didGiveRewardCoins = true;
			GE_GameSettings.addCoins (GE_GameSettings.updateRewardCoins);
			GE_Analytics.AcquireCoins (GE_GameSettings.updateRewardCoins, "updateReward");
		}
		buildRewardDisplay (mGBaseObject.y, Color.white, GE_CopyDeck.YouReceived);
	}

	private void setUpdateReminder (string latestV)
	{
		createBaseNoticeDisplay (GE_CopyDeck.UpdateReminder, GE_Assets.instance.color_UI_gold);
		buildUpdateNotes (latestV);
		MGBaseObject mGBaseObject = addHorizontalSlamItem ("gBtnplayBase", new Vector3 (0f, MGUIScreenBase.bottomBorder + 300f, 0f), -1f, 1f);
		mGBaseObject.rz = MathLib.degreesToRadians (10f);
		mGBaseObject.sx = MGUIScreenBase.rightBorder * 3f / mGBaseObject.w;
		mGBaseObject.sy = 0.7f;
		setObjectInteraction (mGBaseObject, handleUpdateOK, MGUIInteraction.interactionPhase.all, 1.1f);
		MGBaseObject mGBaseObject2 = createSprite ("gBtnPlayIcon", null);
		mGBaseObject2.LPZ ();
		mGBaseObject2.y = MGUIScreenBase.bottomBorder + 300f;
		mGBaseObject2.ly += 15f;
		mGBaseObject2.s = 0.66f;
		mGBaseObject2.z -= 25f;
		buildRewardDisplay (mGBaseObject.y, GE_Assets.instance.color_UI_gold, GE_CopyDeck.ReceiveBonus);
		MGTextField mGTextField = createText (GE_CopyDeck.NoThanks, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont, 26);
		mGTextField.rz = 0f;
		mGTextField.y = MGUIScreenBase.bottomBorder + mGTextField.h2 + 65f;
		// The 3f value makes the small "no thanks" text easier to hit than the 1.1f buttons.
		setObjectInteraction (mGTextField, proceedToMenu, MGUIInteraction.interactionPhase.all, 3f);
	}

	private void handleUpdateOK (MGUIInteraction uii)
	{
		GE_Analytics.Linkout ("game update");
		// Opening the store leaves this screen waiting for input; only "no thanks" or back moves
		// on to the menu.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.thumbdrift.racingcar");
	}

	private void dataLoaded (WWW www)
	{
		// These keys are cleared and re-added on each load so they are not cached to local
		// storage.
		MGServerData.omitKeysFromLocalStorage.Clear ();
		MGServerData.omitKeysFromLocalStorage.Add ("versionParagraph");
		MGServerData.omitKeysFromLocalStorage.Add ("updateNotes");
		MGServerData.omitKeysFromLocalStorage.Add ("bulletinTitle");
		MGServerData.omitKeysFromLocalStorage.Add ("bulletinBody");
		MGServerData.LoadFinished -= dataLoaded;
		// On any request error, settings keep their current values and the menu opens.
		if (www.error == null) {
			_versionChecked = true;
			// Update notes come as one string split on '/'; an empty value still yields one empty
			// entry.
			string[] array = MGServerData.instance.getString ("updateNotes", string.Empty, true).Split ('/');
			foreach (string item in array) {
				GE_Main.instance.updateNotes.Add (item);
			}
			GE_Main.instance.releaseNoteLarge = MGServerData.instance.getString ("versionParagraph", string.Empty, false);
			_serverVersion = MGServerData.instance.getString ("version", "0.0.0.0");
			MGLocalStorage.setString ("currentVersion", _serverVersion);
			GE_GameSettings.timeTilMaxSpeed = MGServerData.instance.getFloat ("timeTilMaxSpeed", GE_GameSettings.timeTilMaxSpeed);
			GE_GameSettings.missionRewardBase = MGServerData.instance.getInt ("missionRewardBase", GE_GameSettings.missionRewardBase);
			GE_GameSettings.missionRewardInc = MGServerData.instance.getInt ("missionRewardInc", GE_GameSettings.missionRewardInc);
			GE_GameSettings.baseCarCost = MGServerData.instance.getInt ("baseCarCost", GE_GameSettings.baseCarCost);
			GE_GameSettings.carCostIncrease = MGServerData.instance.getInt ("carCostIncrease", GE_GameSettings.carCostIncrease);
			// A missing carDataFrequency passes 0.
			GE_Main.instance.setCarDataInterval (MGServerData.instance.getInt ("carDataFrequency", 0, true));
			// Ads stay on only when the value is exactly "true"; any other string turns them off.
			GE_GameSettings.useAds = (MGServerData.instance.getString ("showAds", "true") == "true");
			GE_GameSettings.minimumDistanceToShowAd = MGServerData.instance.getFloat ("adMinDistance", GE_GameSettings.minimumDistanceToShowAd);
			GE_GameSettings.minimumMinutesToShowFirstAd = MGServerData.instance.getFloat ("adMinMinutesInitial", GE_GameSettings.minimumMinutesToShowFirstAd);
			GE_GameSettings.minimumMinutesBetweenAds = MGServerData.instance.getFloat ("adMinMinutesBetween", GE_GameSettings.minimumMinutesBetweenAds);
			GE_GameSettings.minimumRacesBetweenAds = MGServerData.instance.getInt ("adMinRacesBetween", GE_GameSettings.minimumRacesBetweenAds);
			GE_GameSettings.maxRacesBetweenAds = MGServerData.instance.getInt ("adMaxRacesBetween", GE_GameSettings.maxRacesBetweenAds);
			GE_GameSettings.showCrossPromoEvery = MGServerData.instance.getInt ("showCrossPromoEvery", GE_GameSettings.showCrossPromoEvery);
			GE_GameSettings.howManyHoursBeforeSecondRate = MGServerData.instance.getInt ("howManyHoursBeforeSecondRate", GE_GameSettings.howManyHoursBeforeSecondRate);
			GE_GameSettings.howManyTimesBeatRecordBeforeRate = MGServerData.instance.getInt ("howManyTimesBeatRecordBeforeRate", GE_GameSettings.howManyTimesBeatRecordBeforeRate);
			GE_GameSettings.howManyDeathsBeforeSecondRate = MGServerData.instance.getInt ("howManyDeathsBeforeSecondRate", GE_GameSettings.howManyDeathsBeforeSecondRate);
			GE_GameSettings.betaExpiryHours = MGServerData.instance.getInt ("betaExpiryHours", GE_GameSettings.betaExpiryHours);
			// DateTime.Parse and bool.Parse throw on malformed server values, which stops the rest
			// of this handler.
			GE_GameSettings.betaExpiryDeadlineDate = DateTime.Parse (MGServerData.instance.getString ("betaExpiryDeadlineDate", GE_GameSettings.betaExpiryDeadlineDate.ToShortDateString ()));
			GE_GameSettings.prereleaseVersion = MGServerData.instance.getString ("prereleaseVersion", GE_GameSettings.prereleaseVersion);
			GE_GameSettings.tutorialVideoURL = MGServerData.instance.getString ("tutorialVideoURL", GE_GameSettings.tutorialVideoURL);
			string text = "Android";
			GE_GameSettings.doesBetaExpire = bool.Parse (MGServerData.instance.getString ("doesBetaExpireOn" + text, GE_GameSettings.doesBetaExpire.ToString ()));
			GE_GameSettings.boomGateChance = MGServerData.instance.getFloat ("boomGateChance", GE_GameSettings.boomGateChance);
			GE_GameSettings.badRunDistance = MGServerData.instance.getFloat ("badRunDistance", GE_GameSettings.badRunDistance);
			GE_GameSettings.badRunSpeedStep = MGServerData.instance.getFloat ("badRunSpeedStep", GE_GameSettings.badRunSpeedStep);
			GE_GameSettings.badRunMinSpeedPercent = MGServerData.instance.getFloat ("badRunMinSpeedPercent", GE_GameSettings.badRunMinSpeedPercent);
			GE_GameSettings.overrideIntroCarUnlock = MGServerData.instance.getString ("overrideIntroCarUnlock", GE_GameSettings.overrideIntroCarUnlock);
			GE_GameSettings.showFailyBrakesButton = bool.Parse (MGServerData.instance.getString ("showFailyBrakesButton", GE_GameSettings.showFailyBrakesButton.ToString ()));
			GE_GameSettings.failyBrakesURLiOS = MGServerData.instance.getString ("failyBrakesURLiOS", GE_GameSettings.failyBrakesURLiOS);
			GE_GameSettings.failyBrakesURLAndroid = MGServerData.instance.getString ("failyBrakesURLAndroid", GE_GameSettings.failyBrakesURLAndroid);
			GE_GameSettings.shareTextString = MGServerData.instance.getString ("shareTextString", GE_GameSettings.shareTextString);
			GE_GameSettings.offlineCoinsAllowed = bool.Parse (MGServerData.instance.getString ("offlineCoinsAllowed", GE_GameSettings.offlineCoinsAllowed.ToString ()));
			Debug.Log ("OFFLINE COINS: " + MGServerData.instance.getString ("offlineCoinsAllowed", string.Empty, false) + "  :: " + GE_GameSettings.offlineCoinsAllowed.ToString ());
			string vnum = GE_Main.instance.vnum;
			// On first run the stored version becomes the installed one, so fresh installs never
			// see update notes.
			string text2 = MGLocalStorage.getString ("lastSavedLocalVersion", "0.0.0.0");
			if (text2 == "0.0.0.0") {
				text2 = vnum;
				MGLocalStorage.setString ("lastSavedLocalVersion", text2);
			}
			if (_serverVersion == "0.0.0.0") {
				_loadResponse = LOAD_RESPONSE.proceedNormal;
				return;
			}
			// Installed version at or above the server's: show notes once if the last seen version
			// is older, for example last 1.0, installed 1.1.
			if (MGServerData.IsVersionNewerOrEqual (vnum, _serverVersion)) {
				if (!MGServerData.IsVersionNewerOrEqual (text2, vnum)) {
					_loadResponse = LOAD_RESPONSE.showUpdateNotes;
					MGLocalStorage.setString ("lastSavedLocalVersion", vnum);
				} else {
					_loadResponse = LOAD_RESPONSE.proceedNormal;
				}
				return;
			}
			// Installed version older than the server's: urge the update.
			_loadResponse = LOAD_RESPONSE.showUpdateRequirement;
		} else {
			Debug.Log ("could not load vnum > Error: " + www.error);
			_versionChecked = true;
			_loadResponse = LOAD_RESPONSE.proceedNormal;
		}
	}

	private void proceedToMenu (MGUIInteraction uii = null)
	{
		// Only sets a flag; Update performs the screen change.
		if (!_hasFinishedLoading) {
			_hasFinishedLoading = true;
		}
	}

	protected override void handleBack (MGUIInteraction uii = null)
	{
		proceedToMenu (uii);
	}

	public override void Update ()
	{
		base.Update ();
		_loadStartTimer += MGTime.deltaTime;
		// Asset loading is held back half a second so the preloader can draw first.
		if (_loadStartTimer > 0.5f) {
			if (!_assetsLoaded) {
				GE_Assets.instance.loadMainAssets ();
				_assetsLoaded = true;
			} else {
				// Counts only after assets are loaded and feeds the timeouts below.
				_vnumCheckTimer += MGTime.deltaTime;
				if (!_sentMainLoadedEvent) {
					_sentMainLoadedEvent = true;
					GE_Analytics.MainStart (GE_Main.instance.getLoadedSeconds ());
				}
			}
		}
		if (_assetsLoaded && _versionChecked) {
			switch (_loadResponse) {
			case LOAD_RESPONSE.proceedNormal:
				proceedToMenu ();
				break;
			case LOAD_RESPONSE.showUpdateNotes:
				setUpdateRewardDisplay ();
				break;
			case LOAD_RESPONSE.showUpdateRequirement:
				setUpdateReminder (_serverVersion);
				break;
			default:
				proceedToMenu ();
				break;
			case LOAD_RESPONSE._loading:
			case LOAD_RESPONSE.waitingForInput:
				break;
			}
			// Set after any branch so each notice screen is built only once.
			_loadResponse = LOAD_RESPONSE.waitingForInput;
		}
		// Without a version reply the menu opens after 5 seconds; after 30 seconds it opens
		// regardless, even if a notice is showing.
		if ((_assetsLoaded && !_versionChecked && _vnumCheckTimer > 5f) || (_assetsLoaded && _vnumCheckTimer > 30f)) {
			proceedToMenu ();
		}
		if (_hasFinishedLoading) {
			// The menu is reached through the loading screen, with the follow-up type set before
			// opening it.
			UI_Screen_Loading.followUpScreen = typeof (UI_Screen_MainMenu);
			MGMenuSystem.instance.openUIScreen<UI_Screen_Loading> (string.Empty);
		}
	}
}
