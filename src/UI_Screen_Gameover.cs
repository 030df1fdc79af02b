/*
 * Builds and runs the end-of-run screen. createScreenArrangement banks the run's coins into
 * GE_GameSettings and records analytics. It then lays out the distance, record and coin counters,
 * the replay button and a row of action icons. Update then animates the earned coins into the
 * displayed total one at a time. _numCoinsPre and _numCoinsEarned are seeded in the arrangement
 * and drained in Update, and _animationRate is a phase shared by both idle animations. Each button
 * handler follows one pattern: grow on down, restore on moveOutside, act on up. The remove-ads
 * purchase runs through an MGIAP.TransactionComplete subscription that purchaseCallback removes
 * again on failure or success.
 */
using System.Collections;
using UnityEngine;

public class UI_Screen_Gameover : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Coin total shown before this run's coins are added; Update raises it by one per counting
    /// step until it meets the saved total plus any share bonus.
    /// </summary>
    private int _numCoinsPre;
    /// <summary>
    /// Coins still waiting to be moved into the displayed total; this can include the 100 share
    /// bonus added only to this display count.
    /// </summary>
    private int _numCoinsEarned;
    /// <summary>
    /// Time since the arrangement was built; counting begins only after it passes 2.1 s.
    /// </summary>
    private float _coinAnimationTimer;
    /// <summary>
    /// Accumulates time between counting steps and is reset to 0 after each coin moves.
    /// </summary>
    private float _coinAnimationSubTimer;
    private MGTextField _coinsTotal;
    private MGTextField _coinsAdditional;
    private MGBaseObject _coinsAdditionalBase;
    /// <summary>
    /// Set while a remove-ads request is open so repeated releases don't start a second request;
    /// purchaseCallback clears it.
    /// </summary>
    private bool _iapInProgress;
    private bool _waitingForPurchaseApproval;
    private MGBaseObject _recordBase;
    /// <summary>
    /// Phase shared by AnimateJiggly and AnimateBubble; each call advances it, so when both badges
    /// are visible the phase moves faster.
    /// </summary>
    private float _animationRate;
    private MGButton _removeAdsBtn;
    /// <summary>
    /// Created only when a new car is affordable or a freebie is ready; it stays null otherwise,
    /// which openScreen and Update check before use.
    /// </summary>
    public MGBaseObject _customizeNotifier;
    /// <summary>
    /// Kept so handleReplay can grow and shrink the icon rather than the button base it sits on.
    /// </summary>
    private MGBaseObject playIcon;

    public override void init()
    {
        base.init();
        // Flags read by the base class: this screen is left out of the navigation trail and does
        // not start menu music.
        validInScreenNavTrail = false;
        _triggerMenuMusic = false;
    }

    /// <summary>
    /// Waits 1 s after being started, then asks Unity to unload assets that are no longer
    /// referenced and waits for that operation before logging.
    /// </summary>
    IEnumerator CleanUpMemory()
    {
        yield return new WaitForSeconds(1f);
        AsyncOperation a = Resources.UnloadUnusedAssets();
        yield return a;
        Debug.Log("memory cleanup done");
    }

    /// <summary>
    /// Banks coins and builds every element of the screen; runs before Update, which expects
    /// _recordBase to exist.
    /// </summary>
    protected override void createScreenArrangement()
    {
        StartCoroutine(CleanUpMemory());
        _useBG = false;
        base.createScreenArrangement();

        resetAnimationData();
        // Both counting timers restart at 0 so each fresh arrangement waits the full 2.1 s before
        // counting.
        _coinAnimationTimer = 0f;
        _coinAnimationSubTimer = 0f;

        if (GE_GameEngine.instance != null)
        {
            GE_GameEngine.instance.gameObject.SetActive(true);
        }

        // Fixed tracks place the replay button 400 above the bottom border, others 330; the stats
        // block sits 480 above the replay button in both cases.
        float replayButtonY = GE_GameEngine.instance.currentLevel.fixedTrack ? (MGUIScreenBase.bottomBorder + 400f) : (MGUIScreenBase.bottomBorder + 330f);
        float statsY = GE_GameEngine.instance.currentLevel.fixedTrack ? (replayButtonY + 480f) : (replayButtonY + 480f);
        int coinsEarned = 0;

        // Track coins and mission coins are reported separately and before any multiplier is
        // applied.
        if (GE_GameEngine.instance.getNumCoinsCollected() > 0)
            GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsCollected(), "from track");

        if (GE_GameEngine.instance.getNumCoinsFromMission() > 0)
            GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsFromMission(), "from mission");

        if (GE_GameEngine.instance != null)
        {
            // Earned coins are the engine's total times the multiplier, e.g. 12 coins with
            // multiplier 2 bank 24.
            coinsEarned += GE_GameEngine.instance.getNumCoinsTotal() * GE_GameEngine.instance.coinMultiplier;

            // When a multiplier applies, the extra is reported as one more copy of the base total,
            // labelled by whether the premium product is owned.
            if (GE_GameEngine.instance.coinMultiplier > 1 && GE_GameEngine.instance.getNumCoinsTotal() > 0)
            {
                if (GE_GameSettings.hasPurchasediAP("gopremium"))
                    GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsTotal(), "premium-auto-double");
                else
                    GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsTotal(), "opt-double");
            }
        }

        // The value is read, then cleared at once, so a single share marker can award the bonus on
        // only one game over.
        string customInputVal = this.readCustomInputVal();
        this.setCustomInputVal(string.Empty);

        // Coins are banked before coinsPreAddition is read, and the engine's count is zeroed so
        // the same run is not banked again.
        GE_GameSettings.addCoins(coinsEarned);
        GE_GameEngine.instance.resetCoinsToZero();
        this._numCoinsPre = GE_GameSettings.coinsPreAddition;
        this._numCoinsEarned = coinsEarned;

        // Share bonus: when the marker is "didShare" and the player is eligible, 100 is added to
        // the count-up display and redeemCoinsForSharing handles the settings side.
        if (customInputVal == "didShare" && GE_GameSettings.eligibleForShareCoins)
        {
            this._numCoinsEarned += 100;
            GE_GameSettings.redeemCoinsForSharing();
        }

        // Moves the baseline to the new saved total so the next game over counts up from here.
        GE_GameSettings.coinsPreAddition = GE_GameSettings.numCoins;

        float textWidthLimit = 0f;

        // Distance is shown as player distance divided by 10, rounded, with group separators; e.g.
        // 12344 becomes "1,234".
        MGTextField distanceText = createText(string.Concat(new object[]
            {Mathf.Round(GE_GameEngine.instance.getPlayerDist() / 10f).ToString("n0"),}), MGTextField.hAlign.center, MGTextField.vAlign.center, new Color?(
        Color.white), GE_Assets.instance.englishFont, 300, textWidthLimit);
        distanceText.y = MGUIScreenBase.topBorder * 0.15f + statsY + 50f;
        distanceText.s = 1f;

        // The record uses the same divide-by-10 scale, so it reads in the same units as the
        // distance.
        MGTextField recordText = createText(Mathf.Round(GE_GameSettings.getDistanceRecord(GE_Main.instance.currentLevel) / 10f).ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, new Color?(
    Color.white), GE_Assets.instance.englishFont, 74, 0f);
        recordText.x = MGUIScreenBase.rightBorder * 0.2f + 12f;
        // The y value is shifted by slantForward.y times x so the text follows the slanted layout
        // line.
        recordText.y = distanceText.y - distanceText.h2 - 5f + this.slantForward.y * recordText.x;


        MGBaseObject trophyIcon = createSprite("gIconTrophy", default(Color?), true, true, true);
        trophyIcon.s = 0.4f;
        trophyIcon.transform.parent = recordText.transform;
        trophyIcon.lx = -trophyIcon.w2 - 15f;
        trophyIcon.ly = 0f;
        // The trophy hangs to the left of the record text, so the text is pushed right by half the
        // trophy width.
        recordText.x += trophyIcon.w2;


        // The coin total uses font size 164 on fixed tracks and 74 otherwise.
        this._coinsTotal = createText(this._numCoinsPre.ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, new Color?(
Color.white), GE_Assets.instance.englishFont, (GE_GameEngine.instance.currentLevel.fixedTrack ? 164 : 74), textWidthLimit);

        if (!GE_GameEngine.instance.currentLevel.fixedTrack)
        {
            this._coinsTotal.x = MGUIScreenBase.leftBorder * 0.35f + 12f;

            this._coinsTotal.y = distanceText.y - distanceText.h2 - 15f + this.slantForward.y * this._coinsTotal.x;
        }
        else
        {
            // With left alignment, x = -width/2 centres the total; distance, record and trophy are
            // hidden on fixed tracks.
            this._coinsTotal.x = -(this._coinsTotal.w / 2f);
            this._coinsTotal.y = MGUIScreenBase.topBorder * 0.15f + statsY - 120f;
            distanceText.visible = false;
            recordText.visible = false;
            trophyIcon.visible = false;
        }

        MGBaseObject coinIcon = createSprite("gCoinIcon", default(Color?), true, true, true);
        coinIcon.s = (GE_GameEngine.instance.currentLevel.fixedTrack ? 0.7f : 0.5f);
        coinIcon.transform.parent = this._coinsTotal.transform;
        coinIcon.lx = -coinIcon.w2 - 15f;
        coinIcon.ly = -coinIcon.h * 0.08f;
        // The replay base is stretched to 4x width and 0.6 height and tilted 10 degrees.
        MGBaseObject replayButton = addHorizontalSlamItem("gBtnplayBase", new Vector3(0f, replayButtonY, 0f), -1f, 1f, false);
        replayButton.sy = 0.6f;
        replayButton.sx *= 4f;
        replayButton.rz = MathLib.degreesToRadians(10f);
        setObjectInteraction(replayButton, new System.Action<MGUIInteraction>(this.handleReplay), MGUIInteraction.interactionPhase.all, 1.33f, string.Empty, -1);
        this.playIcon = createSprite("gRespawnIcon", default(Color?), true, true, true);
        this.playIcon.s = 0.5f;
        this.playIcon.y = replayButtonY + 17.5f;
        this.playIcon.z -= 25f;
        // baseScale is stored so ScaleToBase can restore the icon after a press.
        this.playIcon.baseScale = this.playIcon.transform.localScale;
        // "renlatoReplays" limits the fixed track to one retry. At 0, the watch-video hint is
        // shown. Above 0, replay is hidden and the count goes back to 0, so the following game
        // over offers the retry again. handleReplay raises the count.
        int renlatoReplays = MGLocalStorage.getInt("renlatoReplays", 0);
        if (GE_GameEngine.instance.currentLevel.fixedTrack && renlatoReplays == 0)
        {
            MGTextField watchVideoHint = createText((string)Data.copy.renlato_WatchVideoTryAgain, MGTextField.hAlign.right, MGTextField.vAlign.center, new Color?(
            Color.black), null, 50, MGUIScreenBase.rightBorder * 0.75f);
            watchVideoHint.lx = -135f;
            watchVideoHint.y = replayButtonY - 2f;
            watchVideoHint.lz = -5f;
        }
        if (GE_GameEngine.instance.currentLevel.fixedTrack && renlatoReplays > 0)
        {
            replayButton.visible = false;
            this.playIcon.visible = false;
            MGLocalStorage.setInt("renlatoReplays", 0);
        }
        // The semi-transparent black strip behind the stats gets sx = rightBorder * 4 / 256, so
        // the 256-unit sprite spans four times the right border distance.
        MGBaseObject statsStrip = addHorizontalSlamItem("g256Square", new Vector3(0f, -20f + statsY, 25f), -1f, 1f, false);
        MGMeshUtil.setMeshColor(statsStrip, new Color(0f, 0f, 0f, 0.5f), false, false);
        statsStrip.sx = MGUIScreenBase.rightBorder * 2f / 256f * 2f;
        statsStrip.sy = (GE_GameEngine.instance.currentLevel.fixedTrack ? 2.7f : 3.75f);
        // The strip is then moved to sit on top of the replay button, overlapping it by 5 units,
        // and slams in with no delay.
        changeSlamPosition(statsStrip, new Vector3(0f, replayButtonY + replayButton.h2 + statsStrip.h2 - 5f, 25f));
        changeSlamDelay(statsStrip, 0f);
        float iconScale = 1f;
        // Phones use 0.75 scale for the action icons and tablets use 1.
        if (!MGDeviceData.isTablet)
        {
            iconScale = 0.75f;
        }


        {
            // The share-video icon anchors the row; the share icon sits half a right border
            // forward along slantForward and the customise icon the same distance back.
            MGBaseObject shareVideoIcon = createSprite("gIconReplaykit", default(Color?), true, true, true);
            setObjectInteraction(shareVideoIcon, new System.Action<MGUIInteraction>(this.handleShareVid), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            shareVideoIcon.s = iconScale;
            // The row's height comes from the coin total's position and statsY, and is raised 80
            // units on fixed tracks.
            shareVideoIcon.y = this._coinsTotal.y - this._coinsTotal.h - statsY - 50f;
            if (GE_GameEngine.instance.currentLevel.fixedTrack)
            {
                shareVideoIcon.y += 80f;
            }
            shareVideoIcon.baseScale = shareVideoIcon.transform.localScale;

            string gameObjName = "gIconGameOverShare_android";
            MGBaseObject shareIcon = createSprite(gameObjName, default(Color?), true, true, true);
            setObjectInteraction(shareIcon, new System.Action<MGUIInteraction>(this.handleShare), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            shareIcon.s = iconScale;
            shareIcon.transform.position = shareVideoIcon.transform.position + this.slantForward * (MGUIScreenBase.rightBorder / 2f);

            shareIcon.baseScale = shareIcon.transform.localScale;
            MGBaseObject customiseIcon = createSprite("gIconCustomizeGameover", default(Color?), true, true, true);
            setObjectInteraction(customiseIcon, new System.Action<MGUIInteraction>(this.handleCustomise), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            customiseIcon.s = iconScale;
            customiseIcon.transform.position = shareVideoIcon.transform.position + this.slantForward * (MGUIScreenBase.rightBorder / -2f);

            customiseIcon.baseScale = customiseIcon.transform.localScale;

            // With no active recording the share-video icon is hidden, and the other two icons
            // each move 0.3 * rightBorder toward the middle to close the gap.
            if (!MGReplaySystem.IsRecording())
            {
                shareVideoIcon.visible = false;
                customiseIcon.transform.position += this.slantForward * MGUIScreenBase.rightBorder * 0.3f;
                shareIcon.transform.position -= this.slantForward * MGUIScreenBase.rightBorder * 0.3f;
            }

            // The notifier needs locked cars plus either coins strictly above carCost or a ready
            // freebie; e.g. 500 coins against a cost of 500 shows nothing unless a freebie is
            // ready.
            if (GE_Assets.instance.getNumLockedCarsFromSheet() > 0)
            {
                if (GE_GameSettings.numCoins > GE_GameSettings.carCost || (GE_GameSettings.freebieAvailable && GE_Timer.instance.statusOk()))
                {
                    this._customizeNotifier = this.createSprite("gWarningMarker", default(Color?), true, true, true);
                    this._customizeNotifier.s = 0.75f;
                    this._customizeNotifier.x = customiseIcon.x + customiseIcon.w2 * 0.6f;
                    this._customizeNotifier.y = customiseIcon.y + customiseIcon.h2 * 0.6f;
                }
                else
                {
                    // The "2" log marks cars being locked but not affordable; the "1" log below
                    // marks no locked cars.
                    Debug.Log(string.Concat(new object[]
                    {"2No new car available: ",GE_GameSettings.numCoins,"/",GE_GameSettings.carCost," coins, Freebie? ",GE_GameSettings.freebieAvailable," : Timer? ",GE_Timer.instance.statusOk()}));
                }
            }
            else
            {
                Debug.Log(string.Concat(new object[]
                {"1No new car available: ",GE_GameSettings.numCoins,"/",GE_GameSettings.carCost," coins, Freebie? ",GE_GameSettings.freebieAvailable," : Timer? ",GE_Timer.instance.statusOk()}));
            }
        }


        // New-record badge; its text is parented to it so both move together while AnimateJiggly
        // runs.
        this._recordBase = createSprite("gBtnMedWhite", new Color?(GE_Assets.instance.color_UI_gold), true, true, true);
        this._recordBase.s = 0.77f;
        this._recordBase.x = 0f;
        MGTextField newRecordText = createText(GE_CopyDeck.NewRecord.ToUpper(), MGTextField.hAlign.center, MGTextField.vAlign.center, new Color?(
    Color.black), null, 64, this._recordBase.w);
        // The text box is limited to 85% of the badge and overflow is truncated, so long
        // translations shrink rather than spill out.
        newRecordText.GetComponent<RectTransform>().sizeDelta = new Vector2(this._recordBase.w * 0.85f, this._recordBase.h * 0.85f);
        newRecordText.uText.verticalOverflow = VerticalWrapMode.Truncate;
        newRecordText.uText.resizeTextMinSize = 12;
        newRecordText.x = 0f;
        newRecordText.y = distanceText.y + distanceText.h2 + newRecordText.h2 - 60f;
        _recordBase.y = newRecordText.y;
        newRecordText.z -= 50f;
        newRecordText.transform.parent = _recordBase.transform;
        newRecordText.lrz = 0f;
        // The badge stays visible only off fixed tracks and when this run's distance equals the
        // stored record, i.e. when the run set it.
        if (GE_GameEngine.instance.currentLevel.fixedTrack || GE_GameEngine.instance.getPlayerDist() != GE_GameSettings.getDistanceRecord(GE_GameEngine.instance.level))
        {
            _recordBase.visible = false;
        }

        MGBaseObject homeIcon = createSprite("gIconGameOverHome", default(Color?), true, true, true);
        setObjectInteraction(homeIcon, new System.Action<MGUIInteraction>(this.handleHome), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
        homeIcon.s = iconScale;
        // The home icon sits in the bottom-left corner, 40 units up and 50 in from the border.
        homeIcon.y = MGUIScreenBase.bottomBorder + homeIcon.h2 + 40f;
        homeIcon.x = MGUIScreenBase.leftBorder + homeIcon.w2 + 50f;
        homeIcon.baseScale = homeIcon.transform.localScale;

        // The leaderboard icon is added only when game services report ready, mirrored to the
        // bottom-right corner.
        if (MGGameServices.isReady)
        {
            string tempID = "gIconGameOverLeaderboard";

            MGBaseObject leaderboardIcon = createSprite(tempID, default(Color?), true, true, true);
            setObjectInteraction(leaderboardIcon, new System.Action<MGUIInteraction>(this.handleLeaderboard), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            leaderboardIcon.s = iconScale;
            leaderboardIcon.y = MGUIScreenBase.bottomBorder + leaderboardIcon.h2 + 40f;
            leaderboardIcon.x = MGUIScreenBase.rightBorder - leaderboardIcon.h2 - 50f;
            leaderboardIcon.baseScale = leaderboardIcon.transform.localScale;
        }
        // Remove-ads is offered only to non-premium players off fixed tracks, at the same height
        // as the home icon.
        if (!GE_GameSettings.hasPurchasediAP("gopremium") && !GE_GameEngine.instance.currentLevel.fixedTrack)
        {
            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            this._removeAdsBtn = this.createLabeledSprite("gRectangleBtn", GE_CopyDeck.RemoveAds);
            this.setObjectInteraction(this._removeAdsBtn, new System.Action<MGUIInteraction>(this.handleRemoveAds), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            this._removeAdsBtn.label.rz = 0f;
            this._removeAdsBtn.s = 0.75f;
            this._removeAdsBtn.y = homeIcon.y;
            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            this._removeAdsBtn.baseScale = this._removeAdsBtn.transform.localScale;
        }

        // The coin badge exists only when something was earned; Update counts it down. It sits 62
        // above the total on fixed tracks and at y = 10 otherwise.
        if (this._numCoinsEarned > 0)
        {
            this._coinsAdditionalBase = createSprite("gSliderHandle", default(Color?), true, true, true);
            this._coinsAdditionalBase.s = 0.6f;
            this._coinsAdditionalBase.rz = 0f;
            this._coinsAdditionalBase.z = this._coinsTotal.z - 10f;
            this._coinsAdditionalBase.x = this._coinsTotal.x + this._coinsTotal.w + 50f;
            this._coinsAdditionalBase.y = GE_GameEngine.instance.currentLevel.fixedTrack ? (this._coinsTotal.y + 62f):10f;
            this._coinsAdditionalBase.z -= 25f;
            this._coinsAdditional = createText("+" + this._numCoinsEarned.ToString("n0"), MGTextField.hAlign.center, MGTextField.vAlign.center, new Color?(
            UnityEngine.Color.black), GE_Assets.instance.englishFont, 46, 0f);
            this._coinsAdditional.x = this._coinsAdditionalBase.x;
            this._coinsAdditional.y = this._coinsAdditionalBase.y + 10f;
            this._coinsAdditional.rz = 0f;
            this._coinsAdditional.z = this._coinsAdditionalBase.z - 100f;
            this._coinsAdditional.transform.SetParent(this._coinsAdditionalBase.transform);
            // The text is fitted into the badge before the badge is tilted, so the fit uses
            // unrotated sizes.
            this.ScaleTextFitObject(this._coinsAdditional, this._coinsAdditionalBase, 0.7f, 0.6f);
            this._coinsAdditionalBase.rz = 0.19198622f;
        }
    }

    public override void openScreen()
    {
        base.openScreen();

        // Two horn sounds play only when the customise notifier was created and is shown.
        if (_customizeNotifier != null && _customizeNotifier.visible) {
            StartCoroutine(PlayBeepBeepSound());
        }

        Debug.Log("Check autoswitch dialog: " + GE_GameEngine.instance.qualitySwitched
                   + " , " + GE_GameSettings.runsSinceAutoSwitch
                   + " , " + GE_GameSettings.hasManuallySetPerformance);
        
        // When quality was auto-switched, not set by hand, and the counter is -1 or above 5, it
        // resets to 0; e.g. 6 becomes 0 and then 1 below, while 3 just becomes 4.
        if (GE_GameEngine.instance.qualitySwitched
            && (GE_GameSettings.runsSinceAutoSwitch > 5 || GE_GameSettings.runsSinceAutoSwitch == -1)
            && !GE_GameSettings.hasManuallySetPerformance)
        {
            GE_GameSettings.runsSinceAutoSwitch = 0;
        }

        GE_GameSettings.runsSinceAutoSwitch++;

        // Turns on back-key handling, which routes to handleBack.
        _handleBackButton = true;
    }

    public void GoToSettings()
    {
        // The game session is closed before the settings screen is opened.
        GE_Main.instance.closeGame(true, true);
        MGMenuSystem.instance.openUIScreen<UI_Screen_Settings>(string.Empty);
    }

    /// <summary>
    /// Presses grow playIcon rather than the pressed base.
    /// </summary>
    private void handleReplay(MGUIInteraction uii)
    {
        if (uii.currentPhase == global::MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(playIcon, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(this.playIcon);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(this.playIcon);
            // On fixed tracks each replay bumps the stored count; the next arrangement sees it
            // above 0, hides replay and resets it, allowing one retry per cycle.
            if (GE_GameEngine.instance.currentLevel.fixedTrack)
            {
                int renlatoReplays = MGLocalStorage.getInt("renlatoReplays", 0) + 1;
                MGLocalStorage.setInt("renlatoReplays", renlatoReplays);     
            }            
            GE_GameEngine.instance.restart();
        }
    }

    private void handleRemoveAds(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            // Releases are ignored while a request is open; otherwise the button is dimmed to half
            // alpha, the callback is subscribed and the request is sent.
            if (this._iapInProgress)
            {
                return;
            }
            MGMeshUtil.setMeshColor(this._removeAdsBtn, new Color(1f, 1f, 1f, 0.5f), false, false);
            this._iapInProgress = true;
            MGIAP.TransactionComplete += new System.Action<IAP_GENERIC_STATE, string>(this.purchaseCallback);
            MGIAP.BailPurchaseItem("gopremium");
            GE_Analytics.PurchaseBegin("gopremium");
        }
    }

    /// <summary>
    /// Failed and succeeded remove the subscription; deferred keeps it so a later result still
    /// arrives. In all three cases the button is restored to full alpha and the in-progress flag is
    /// cleared afterwards.
    /// </summary>
    public void purchaseCallback(IAP_GENERIC_STATE inState, string productID)
    {
        switch (inState)
        {
            case IAP_GENERIC_STATE.failed:
                MGIAP.TransactionComplete -= new System.Action<IAP_GENERIC_STATE, string>(this.purchaseCallback);
                break;
            case IAP_GENERIC_STATE.deferred:
                Debug.Log("pending purchase -- handle deferred callback");
                this._waitingForPurchaseApproval = true;
                break;
            case IAP_GENERIC_STATE.succeeded:
                MGIAP.TransactionComplete -= new System.Action<IAP_GENERIC_STATE, string>(this.purchaseCallback);
                // On success the product is recorded as owned, and the button is removed because
                // premium no longer needs it.
                GE_GameSettings.setItemPurchaseded(productID);
                if (this._removeAdsBtn != null)
                {
                    this._removeAdsBtn.destruct();
                }
                break;
        }
        MGMeshUtil.setMeshColor(this._removeAdsBtn, new Color(1f, 1f, 1f, 1f), false, false);
        this._iapInProgress = false;
    }

    private void handleHome(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == global::MGUIInteraction.interactionPhase.up)
        {
            // The release closes the session and opens the main menu; no scale restore is needed
            // because the screen is left.
            GE_Main.instance.closeGame(false, true);
            MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>(string.Empty);
        }
    }

    private void handleShare(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == global::MGUIInteraction.interactionPhase.up)
        {
            // Release opens UI_Screen_Replay without closing the game session.
            MGMenuSystem.instance.openUIScreen<UI_Screen_Replay>(string.Empty);
        }
    }

    private void handleLeaderboard(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            this.ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            // Opens the leaderboard for the current level, passing its id as a string.
            MGGameServices.ShowLeaderboard(GE_GameEngine.instance.currentLevel.leaderboardID.ToString());
        }
    }

    private void handleCustomise(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            // Closes the session, sets level select as the car-select back target, then opens the
            // loading screen for car select.
            GE_Main.instance.closeGame(false, true);
            UI_Screen_CarSelect.setBackClass<UI_Screen_LevelSelect>();
            MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>(string.Empty);
        }
    }

    private void handleShareVid(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            // Release stops the replay recording.
            MGReplaySystem.StopRecording();
        }
    }

    public override void Update()
    {
        // Idle animations run every frame while their badges are visible.
        base.Update();
        if (this._recordBase.visible)
        {
            this.AnimateJiggly(_recordBase.transform);
        }
        if (this._customizeNotifier != null && this._customizeNotifier.visible)
        {
            this.AnimateBubble(_customizeNotifier.transform);
        }
        // The counter starts 2.1 s after the screen opens. Every 0.15 s after that it moves one
        // coin from earned to total and plays a sound, until earned reaches 0. Then the badge is
        // hidden.
        if (this._coinsAdditional != null)
        {
            // _coinsAdditional is null when nothing was earned, so the count-up runs only for
            // screens that built the badge.
            if (this._numCoinsEarned > 0)
            {
                this._coinAnimationTimer += MGTime.deltaTime;
                if (this._coinAnimationTimer > 2f + 0.1f)
                {
                    this._coinAnimationSubTimer += MGTime.deltaTime;
                    // The sub-timer resets to 0 rather than subtracting, so at most one coin moves
                    // per step; 20 coins take at least 3 s after the 2.1 s wait.
                    if (this._coinAnimationSubTimer > 0.15f)
                    {
                        this._coinAnimationSubTimer = 0f;
                        this._numCoinsEarned--;
                        this._numCoinsPre++;
                        MGSoundManager.instance.playSoundByName("coinCollect", 1f, 1f);
                        this._coinsTotal.setString(this._numCoinsPre.ToString("n0"));
                        this._coinsAdditional.setString("+" + this._numCoinsEarned.ToString("n0"));
                        this.ScaleTextFitObject(this._coinsAdditional, this._coinsAdditionalBase, 0.7f, 0.6f);
                    }
                }
            }
            else
            {
                // Once the count reaches 0 the badge object is deactivated.
                this._coinsAdditionalBase.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Back behaves like the home button after the base handling; the back key (no interaction)
    /// as the button's release.
    /// </summary>
    protected override void handleBack(MGUIInteraction uii = null)
    {
        base.handleBack(uii);
        this.handleHome(uii ?? new MGUIInteraction { currentPhase = MGUIInteraction.interactionPhase.up });
    }

    /// <summary>
    /// Tilts the badge to 10 degrees plus or minus 1 following sin of the phase. Each frame it adds
    /// cos of the phase to the current x, so the motion builds on the prior position. The phase
    /// advances 337.5 / 60 = 5.625 per second.
    /// </summary>
    private void AnimateJiggly(Transform t)
    {
        Vector3 currentPosition = t.localPosition;
        Vector3 euler = t.localEulerAngles;
        euler.z = 10f + Mathf.Sin(this._animationRate) * 1f;
        t.localEulerAngles = euler;
        t.localPosition = currentPosition + new Vector3(Mathf.Cos(this._animationRate) * 1f, 0, 0);
        this._animationRate += 337.5f / 60f * MGTime.deltaTime;
    }

    /// <summary>
    /// Scale is 0.75 + clamp01(sin) * 0.6, ranging from 0.75 to 1.35, and holds at 0.75 through the
    /// negative half of each cycle. While enlarged it also wobbles ±10 degrees at four times the
    /// phase; at rest its rotation is zeroed. The phase advances about 3.75 per second.
    /// </summary>
    private void AnimateBubble(Transform t)
    {
        Vector3 euler = t.localEulerAngles;
        if (t.localScale.x > 0.75f)
        {
            euler.z = Mathf.Sin(this._animationRate * 4f) * 10f;
            t.localEulerAngles = euler;
        }
        else
        {
            euler.z = 0f;
            t.localEulerAngles = euler;
        }
        float pulse = Mathf.Sin(this._animationRate);
        Vector3 scale = t.localScale;
        scale.x = 0.75f + Mathf.Clamp01(pulse) * 0.6f;
        scale.y = 0.75f + Mathf.Clamp01(pulse) * 0.6f;
        t.localScale = scale;
        this._animationRate += 3.7499998f * MGTime.deltaTime;
    }

    /// <summary>
    /// Plays two short horns 0.15 s apart, starting 1.15 s after openScreen begins.
    /// </summary>
    private IEnumerator PlayBeepBeepSound()
    {
        yield return new WaitForSeconds(1.15f);

        MGSoundManager.instance.playSoundByName("hornMini", 1f, 1f);

        yield return new WaitForSeconds(0.15f);

        MGSoundManager.instance.playSoundByName("hornMini", 1f, 1f);

        yield return null;
    }
}
