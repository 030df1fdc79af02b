/*
 * Runs the game's launch sequence. It shows a preloader, requests remote server data, and about
 * half a second later loads the main assets. When the server responds, dataLoaded copies its
 * values into GE_GameSettings and compares the installed version with the server version and the
 * last version seen. It stores the result in _loadResponse. Once assets are loaded and the version
 * check is done, Update acts on that result: it goes to the menu, shows update notes with a
 * one-time coin reward, or shows an update reminder. Every path ends by setting
 * _hasFinishedLoading, which makes Update open the loading screen with the main menu as its
 * follow-up.
 */
using System;
using UnityEngine;

public class UI_Screen_Launch : UI_Screen_Thumbdrift_Base
{
	/// <summary>
	/// Starts at the emptyVersion sentinel and stays there when the server gives no "version" key;
	/// dataLoaded then proceeds to the menu normally.
	/// </summary>
	private string _serverVersion = MGServerData.emptyVersion;

	/// <summary>
	/// Written by dataLoaded and read by Update, which resets it to waitingForInput after acting so
	/// each notice is built only once.
	/// </summary>
	private LOAD_RESPONSE _loadResponse;

	/// <summary>
	/// Counts only on frames after the assets are loaded, and feeds the 5 and 30 second fallbacks
	/// in Update.
	/// </summary>
	private float _vnumCheckTimer;

	private MGBaseObject _loadingSprite;

	private MGTextField _header;

	private float _loadStartTimer;

	private bool _sentMainLoadedEvent;

	private bool _assetsLoaded;

	private bool _versionChecked;

	/// <summary>
	/// Keeps the update reward coins to a single grant per screen instance, even if
	/// setUpdateRewardDisplay runs again.
	/// </summary>
	private bool _didGiveRewardCoins;

	/// <summary>
	/// Set only by proceedToMenu; every Update that sees it true opens the loading screen.
	/// </summary>
	private bool _hasFinishedLoading;

	public UI_Screen_Launch ()
	{
	}

	public override void init ()
	{
		base.init ();
		// The launch screen plays no open sound and does not start menu music here; music starts
		// only when a notice is built.
		triggerSoundOnOpen = false;
		_triggerMenuMusic = false;
		_handleBackButton = true;
	}

	protected override void createScreenArrangement ()
	{
		resetAnimationData ();
		_uiCamera.clearFlags = CameraClearFlags.SolidColor;
		_loadStartTimer = 0f;
		// Starts the server request before the preloader sprite is created, so the fetch overlaps
		// the asset loading in Update.
		LoadServerData ();
		// Turned off only while the preloader sprite is created, so that sprite appears without
		// the UI animation and later objects animate again.
		animatedUIEnabledOnNewObjects = false;
		_loadingSprite = createSprite ("preloaderGraphic", null);
		animatedUIEnabledOnNewObjects = true;
	}

	public void LoadServerData ()
	{
		MGServerData.instance.loadData ("https://ads.gamestudio.example/data/android/Thumbdrift");
		// dataLoaded removes itself from this event, so the handler runs once for this
		// subscription.
		MGServerData.LoadFinished += dataLoaded;
	}

	private void createBaseNoticeDisplay (string title, Color titleColor)
	{
		// Removes the preloader so the notice replaces it; the check skips destruct when the
		// sprite reference is absent.
		if ((bool)_loadingSprite) {
			_loadingSprite.destruct ();
		}
		resetAnimationData ();
		// Menu music starts only if the stored "musicOn" value, which defaults to 1, is above
		// zero.
		if (MGLocalStorage.getInt ("musicOn", 1) > 0) {
			MGSoundManager.instance.setMusic ("td_menuloop", true);
			MGSoundManager.instance.ChangeMusicVolume (0.6f);
		}
		if (_bg == null) {
			createBG ("uiTitleScreen");
		}
		MGBaseObject blackBar = createSprite ("gBlackTransBar", null);
		// Width span divided by sprite width, doubled. For example, rightBorder 400 and w 200 give
		// 800 / 200 * 2 = 8.
		blackBar.sx = MGUIScreenBase.rightBorder * 2f / blackBar.w * 2f;
		blackBar.sy = 3.5f;
		blackBar.y = MGUIScreenBase.topBorder - blackBar.h2 + 150f;
		blackBar.rz = MathLib.degreesToRadians (10f);
		float headerY = MGUIScreenBase.topBorder - 200f;
		MGBaseObject headerBand = createSprite ("gBtnMedWhite", Color.black);
		// Scales the band to the span between borders, plus half the sprite's width, before it is
		// tilted 6 degrees.
		headerBand.sx = MGUIScreenBase.rightBorder * 2f / headerBand.w + 0.5f;
		headerBand.y = headerY;
		headerBand.rz = MathLib.degreesToRadians (6f);
		headerBand.sy *= 1.15f;
		// Kept in a field because buildUpdateNotes positions the version line from it, so
		// createBaseNoticeDisplay must run first.
		_header = createText (title, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont, 60);
		_header.y = headerY + 10f;
		MGBaseObject headerAccent = createSprite ("gPrimaryBtnHigh", null);
		headerAccent.x = 0f;
		headerAccent.y = headerY - 30f;
		headerAccent.sx = 70f / headerAccent.w + 0.5f;
		headerAccent.sy = 0.5f;
		headerAccent.rz = MathLib.degreesToRadians (10f);
	}

	private void buildUpdateNotes (string vnum)
	{
		MGTextField versionLine = createText (GE_CopyDeck.Version + " " + vnum, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color (0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.englishFont, 24);
		versionLine.rz = 0f;
		versionLine.y = _header.y - _header.h2 - versionLine.h2 - 100f;
		float noteY = versionLine.y - versionLine.h2 - 55f;
		// Stacks the notes downward. Each note sits at noteY, then noteY drops by that note's
		// height plus 25. With noteY at 0 and a 40-high note, the next note goes to -65.
		foreach (string updateNote in GE_Main.instance.updateNotes) {
			MGTextField noteText = createText (updateNote, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 36);
			noteText.rz = 0f;
			noteText.y = noteY;
			noteY -= noteText.h + 25f;
		}
		Color releaseNoteColor = new Color (0.9f, 0.9f, 0.9f, 1f);
		// The release paragraph wraps at a width of rightBorder * 1.5.
		MGTextField releaseNoteText = createText (GE_Main.instance.releaseNoteLarge, MGTextField.hAlign.center, MGTextField.vAlign.center, releaseNoteColor, GE_Assets.instance.englishFont, 26, MGUIScreenBase.rightBorder * 1.5f);
		releaseNoteText.rz = 0f;
		releaseNoteText.y = noteY - 50f;
	}

	private void buildRewardDisplay (float baseY, Color headerColor, string subLine)
	{
		// An empty text object used only as a parent, so every reward element below moves as one
		// group.
		MGBaseObject rewardGroup = createText (string.Empty, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 0);
		MGBaseObject greyBand = createSprite ("gGreyBand", null);
		greyBand.sx = MGUIScreenBase.rightBorder * 2f / greyBand.w + 0.5f;
		greyBand.rz = MathLib.degreesToRadians (10f);
		// Hidden, but its y is still the reference that the title and amount are placed from.
		greyBand.visible = false;
		greyBand.y = MGUIScreenBase.bottomBorder + 300f + greyBand.h + greyBand.h2 * 1.15f;
		greyBand.transform.SetParent (rewardGroup.transform);
		MGTextField rewardTitle = createText (GE_CopyDeck.UpdateReward, MGTextField.hAlign.center, MGTextField.vAlign.center, headerColor, null, 36);
		// Offsets by half the width so the text's left edge sits 50 units inside leftBorder; the
		// amount mirrors this on the right.
		rewardTitle.x = MGUIScreenBase.leftBorder + rewardTitle.w2 + 50f;
		rewardTitle.y = greyBand.y + rewardTitle.h2 - 40f;
		rewardTitle.z -= 50f;
		rewardTitle.transform.SetParent (rewardGroup.transform);
		MGTextField rewardSubLine = createText (subLine, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 30);
		rewardSubLine.x = MGUIScreenBase.leftBorder + rewardSubLine.w2 + 50f;
		rewardSubLine.y = rewardTitle.y - rewardTitle.h2 - rewardSubLine.h2 + 2.5f;
		rewardSubLine.z -= 50f;
		rewardSubLine.transform.SetParent (rewardGroup.transform);
		MGTextField rewardAmount = createText (GE_GameSettings.updateRewardCoins.ToString (), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 76);
		rewardAmount.x = MGUIScreenBase.rightBorder - rewardAmount.w2 - 50f;
		rewardAmount.y = greyBand.y + 64f;
		rewardAmount.z -= 50f;
		rewardAmount.transform.SetParent (rewardGroup.transform);
		MGBaseObject coinIcon = createSprite ("gCoinIcon", null);
		coinIcon.s = 0.5f;
		// Steps back from the amount's centre along slantForward by both half-widths plus 10,
		// which leaves a 10 unit gap between number and coin.
		coinIcon.transform.position = rewardAmount.transform.position - slantForward * (rewardAmount.w2 + coinIcon.w2 + 10f);
		coinIcon.transform.SetParent (rewardGroup.transform);
	}

	private void setUpdateRewardDisplay ()
	{
		createBaseNoticeDisplay (GE_CopyDeck.GameUpdated, Color.white);
		buildUpdateNotes (GE_Main.instance.vnum);
		MGBaseObject continueButton = addHorizontalSlamItem ("gBtnplayBase", new Vector3 (0f, MGUIScreenBase.bottomBorder + 300f, 0f), -1f, 1f);
		continueButton.rz = MathLib.degreesToRadians (10f);
		// Stretches the button to three times rightBorder over its own width.
		continueButton.sx = MGUIScreenBase.rightBorder * 3f / continueButton.w;
		continueButton.sy = 0.7f;
		setObjectInteraction (continueButton, proceedToMenu, MGUIInteraction.interactionPhase.all, 1.1f);
		MGBaseObject playIconSprite = createSprite ("gBtnPlayIcon", null);
		playIconSprite.LPZ ();
		playIconSprite.y = MGUIScreenBase.bottomBorder + 300f;
		playIconSprite.ly += 15f;
		playIconSprite.s = 0.66f;
		playIconSprite.z -= 25f;
		// Adds the coins and logs them only on the first call; the reward panel is still drawn on
		// later calls.
		if (!_didGiveRewardCoins) {
			_didGiveRewardCoins = true;
			GE_GameSettings.addCoins (GE_GameSettings.updateRewardCoins);
			GE_Analytics.AcquireCoins (GE_GameSettings.updateRewardCoins, "updateReward");
		}
		buildRewardDisplay (continueButton.y, Color.white, GE_CopyDeck.YouReceived);
	}

	/// <summary>
	/// Builds the same notice as the reward screen, but with latestV, the server version, in the
	/// notes. Its main button opens the store, and a "No Thanks" text goes to the menu.
	/// </summary>
	private void setUpdateReminder (string latestV)
	{
		createBaseNoticeDisplay (GE_CopyDeck.UpdateReminder, GE_Assets.instance.color_UI_gold);
		buildUpdateNotes (latestV);
		MGBaseObject updateButton = addHorizontalSlamItem ("gBtnplayBase", new Vector3 (0f, MGUIScreenBase.bottomBorder + 300f, 0f), -1f, 1f);
		updateButton.rz = MathLib.degreesToRadians (10f);
		updateButton.sx = MGUIScreenBase.rightBorder * 3f / updateButton.w;
		updateButton.sy = 0.7f;
		setObjectInteraction (updateButton, handleUpdateOK, MGUIInteraction.interactionPhase.all, 1.1f);
		MGBaseObject playIconSprite = createSprite ("gBtnPlayIcon", null);
		playIconSprite.LPZ ();
		playIconSprite.y = MGUIScreenBase.bottomBorder + 300f;
		playIconSprite.ly += 15f;
		playIconSprite.s = 0.66f;
		playIconSprite.z -= 25f;
		buildRewardDisplay (updateButton.y, GE_Assets.instance.color_UI_gold, GE_CopyDeck.ReceiveBonus);
		MGTextField noThanksText = createText (GE_CopyDeck.NoThanks, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont, 26);
		noThanksText.rz = 0f;
		noThanksText.y = MGUIScreenBase.bottomBorder + noThanksText.h2 + 65f;
		setObjectInteraction (noThanksText, proceedToMenu, MGUIInteraction.interactionPhase.all, 3f);
	}

	private void handleUpdateOK (MGUIInteraction uii)
	{
		// Logs the link-out before opening the store page.
		GE_Analytics.Linkout ("game update");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.thumbdrift.racingcar");
	}

	private void dataLoaded (WWW www)
	{
		// The list is cleared and then refilled with the four text keys on each load, before any
		// values are read.
		MGServerData.omitKeysFromLocalStorage.Clear ();
		MGServerData.omitKeysFromLocalStorage.Add ("versionParagraph");
		MGServerData.omitKeysFromLocalStorage.Add ("updateNotes");
		MGServerData.omitKeysFromLocalStorage.Add ("bulletinTitle");
		MGServerData.omitKeysFromLocalStorage.Add ("bulletinBody");
		MGServerData.LoadFinished -= dataLoaded;
		// Success and error both set _versionChecked, so Update can leave the screen either way.
		if (www.error == null) {
			_versionChecked = true;
			// The notes are split on '/', so "A/B" becomes two lines. They are appended to the
			// existing list rather than replacing it.
			string[] updateNoteLines = MGServerData.instance.getString ("updateNotes", string.Empty, true).Split ('/');
			foreach (string item in updateNoteLines) {
				GE_Main.instance.updateNotes.Add (item);
			}
			GE_Main.instance.releaseNoteLarge = MGServerData.instance.getString ("versionParagraph", string.Empty, false);
			_serverVersion = MGServerData.instance.getString ("version", MGServerData.emptyVersion);
			MGLocalStorage.setString ("currentVersion", _serverVersion);
			// Each setting is read with its current value as the fallback, so a missing key leaves
			// that setting unchanged.
			GE_GameSettings.timeTilMaxSpeed = MGServerData.instance.getFloat ("timeTilMaxSpeed", GE_GameSettings.timeTilMaxSpeed);
			GE_GameSettings.missionRewardBase = MGServerData.instance.getInt ("missionRewardBase", GE_GameSettings.missionRewardBase);
			GE_GameSettings.missionRewardInc = MGServerData.instance.getInt ("missionRewardInc", GE_GameSettings.missionRewardInc);
			GE_GameSettings.baseCarCost = MGServerData.instance.getInt ("baseCarCost", GE_GameSettings.baseCarCost);
			GE_GameSettings.carCostIncrease = MGServerData.instance.getInt ("carCostIncrease", GE_GameSettings.carCostIncrease);
			GE_Main.instance.setCarDataInterval (MGServerData.instance.getInt ("carDataFrequency", 0, true));
			// Ads stay on only for the exact string "true"; any other value, including "True",
			// turns them off.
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
			// The fallback turns the current deadline into a short date string and parses it back,
			// so a missing key keeps the date and drops any time of day.
			GE_GameSettings.betaExpiryDeadlineDate = DateTime.Parse (MGServerData.instance.getString ("betaExpiryDeadlineDate", GE_GameSettings.betaExpiryDeadlineDate.ToShortDateString ()));
			GE_GameSettings.prereleaseVersion = MGServerData.instance.getString ("prereleaseVersion", GE_GameSettings.prereleaseVersion);
			GE_GameSettings.tutorialVideoURL = MGServerData.instance.getString ("tutorialVideoURL", GE_GameSettings.tutorialVideoURL);
			string text = "Android";
			// Reads the platform key "doesBetaExpireOnAndroid". bool.Parse accepts "true" or
			// "false" in any letter case.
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
			string lastSeenVersion = MGLocalStorage.getString ("lastSavedLocalVersion", MGServerData.emptyVersion);
			// On the first run there is no stored version, so the current vnum is saved; a fresh
			// install therefore does not see update notes.
			if (lastSeenVersion == MGServerData.emptyVersion) {
				lastSeenVersion = vnum;
				MGLocalStorage.setString ("lastSavedLocalVersion", lastSeenVersion);
			}
			if (_serverVersion == MGServerData.emptyVersion) {
				_loadResponse = LOAD_RESPONSE.proceedNormal;
				return;
			}
			// If IsVersionNewerOrEqual accepts vnum against the server version, the notes are
			// shown only when the last seen version fails the same check against vnum. vnum is
			// then stored, so the notes appear once per update. If the first check fails, the
			// reminder is shown.
			if (MGServerData.IsVersionNewerOrEqual (vnum, _serverVersion)) {
				if (!MGServerData.IsVersionNewerOrEqual (lastSeenVersion, vnum)) {
					_loadResponse = LOAD_RESPONSE.showUpdateNotes;
					MGLocalStorage.setString ("lastSavedLocalVersion", vnum);
				} else {
					_loadResponse = LOAD_RESPONSE.proceedNormal;
				}
				return;
			}
			_loadResponse = LOAD_RESPONSE.showUpdateRequirement;
		} else {
			// On a request error, the settings keep their defaults and the launch continues
			// normally.
			Debug.Log ("could not load vnum > Error: " + www.error);
			_versionChecked = true;
			_loadResponse = LOAD_RESPONSE.proceedNormal;
		}
	}

	/// <summary>
	/// Only sets the flag, and Update does the screen switch. The optional parameter lets the
	/// method serve both as an interaction handler and as a direct call.
	/// </summary>
	private void proceedToMenu (MGUIInteraction uii = null)
	{
		if (!_hasFinishedLoading) {
			_hasFinishedLoading = true;
		}
	}

	protected override void handleBack (MGUIInteraction uii = null)
	{
		// Back behaves like Continue and No Thanks, including on the update reminder.
		proceedToMenu (uii);
	}

	public override void Update ()
	{
		base.Update ();
		_loadStartTimer += MGTime.deltaTime;
		// The first frame past 0.5 seconds loads the main assets. The version timer and the
		// MainStart analytics call begin on the next frame that passes the check.
		if (_loadStartTimer > 0.5f) {
			if (!_assetsLoaded) {
				GE_Assets.instance.loadMainAssets ();
				_assetsLoaded = true;
			} else {
				_vnumCheckTimer += MGTime.deltaTime;
				if (!_sentMainLoadedEvent) {
					_sentMainLoadedEvent = true;
					GE_Analytics.MainStart (GE_Main.instance.getLoadedSeconds ());
				}
			}
		}
		// Acts only when both assets and version are ready. _loading and waitingForInput do
		// nothing, and the reset below keeps the other cases from rebuilding every frame.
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
			_loadResponse = LOAD_RESPONSE.waitingForInput;
		}
		// Goes to the menu 5 seconds after asset loading if the server has not answered. It also
		// goes after 30 seconds in any case, which leaves an update notice that is still waiting
		// for input.
		if ((_assetsLoaded && !_versionChecked && _vnumCheckTimer > 5f) || (_assetsLoaded && _vnumCheckTimer > 30f)) {
			proceedToMenu ();
		}
		if (_hasFinishedLoading) {
			// The follow-up screen type is set before the loading screen opens.
			UI_Screen_Loading.followUpScreen = typeof (UI_Screen_MainMenu);
			MGMenuSystem.instance.openUIScreen<UI_Screen_Loading> (string.Empty);
		}
	}
}
