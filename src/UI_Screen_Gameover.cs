using System.Collections;
using UnityEngine;

public class UI_Screen_Gameover : UI_Screen_Thumbdrift_Base
{
    private int _numCoinsPre;
    private int _numCoinsEarned;
    private float _coinAnimationTimer;
    private float _coinAnimationSubTimer;
    private MGTextField _coinsTotal;
    private MGTextField _coinsAdditional;
    private MGBaseObject _coinsAdditionalBase;
    private bool _iapInProgress;
    private bool _waitingForPurchaseApproval;
    private MGBaseObject _recordBase;
    private float _animationRate;
    private MGButton _removeAdsBtn;
    public MGBaseObject _customizeNotifier;
    private MGBaseObject playIcon;

    public override void init()
    {
        base.init();
        validInScreenNavTrail = false;
        _triggerMenuMusic = false;
    }

    IEnumerator CleanUpMemory()
    {
        yield return new WaitForSeconds(1f);
        AsyncOperation a = Resources.UnloadUnusedAssets();
        yield return a;
        Debug.Log("memory cleanup done");
    }

    /// <summary>
    /// Starts the memory cleanup first. The coroutine waits one second, so the unload runs after
    /// this screen and its sprites are built.
    /// </summary>
    protected override void createScreenArrangement()
    {
        StartCoroutine(CleanUpMemory());
        _useBG = false;
        base.createScreenArrangement();

        resetAnimationData();
        _coinAnimationTimer = 0f;
        _coinAnimationSubTimer = 0f;

        if (GE_GameEngine.instance != null)
        {
            GE_GameEngine.instance.gameObject.SetActive(true);
        }

        float num = GE_GameEngine.instance.currentLevel.fixedTrack ? (MGUIScreenBase.bottomBorder + 400f) : (MGUIScreenBase.bottomBorder + 330f);
        float num2 = GE_GameEngine.instance.currentLevel.fixedTrack ? (num + 480f) : (num + 480f);
        int num3 = 0;

        if (GE_GameEngine.instance.getNumCoinsCollected() > 0)
            GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsCollected(), "from track");

        if (GE_GameEngine.instance.getNumCoinsFromMission() > 0)
            GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsFromMission(), "from mission");

        if (GE_GameEngine.instance != null)
        {
            // Earned coins are the run total times the multiplier. For example, 30 coins with a
            // multiplier of 2 books 60.
            num3 += GE_GameEngine.instance.getNumCoinsTotal() * GE_GameEngine.instance.coinMultiplier;

            // With a multiplier above 1, the extra part equals one run total, so analytics records
            // it as a separate gain. It is tagged as the premium auto-double or the opted-in
            // double.
            if (GE_GameEngine.instance.coinMultiplier > 1 && GE_GameEngine.instance.getNumCoinsTotal() > 0)
            {
                if (GE_GameSettings.hasPurchasediAP("gopremium"))
                    GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsTotal(), "premium-auto-double");
                else
                    GE_Analytics.AcquireCoins(GE_GameEngine.instance.getNumCoinsTotal(), "opt-double");
            }
        }

        // The custom input value is read and then cleared straight away. This lets a "didShare"
        // flag pay the share bonus on one game over only, not again on later screens.
        string customInputVal = this.readCustomInputVal();
        this.setCustomInputVal(string.Empty);

        // The order here matters. Coins go into settings first, then the engine's count is zeroed
        // so the same run can't be added twice. After that, coinsPreAddition is read as the
        // starting figure for the counting animation.
        GE_GameSettings.addCoins(num3);
        GE_GameEngine.instance.resetCoinsToZero();
        this._numCoinsPre = GE_GameSettings.coinsPreAddition;
        this._numCoinsEarned = num3;

        // The 100 share coins are added to the displayed "+" figure so the counter includes them.
        // Booking them is left to redeemCoinsForSharing.
        if (customInputVal == "didShare" && GE_GameSettings.eligibleForShareCoins)
        {
            this._numCoinsEarned += 100;
            GE_GameSettings.redeemCoinsForSharing();
        }

        // This moves the baseline up to the new balance, so the next game over counts up from
        // here.
        GE_GameSettings.coinsPreAddition = GE_GameSettings.numCoins;

        float num4 = 0f;

        // Distance is divided by 10 and rounded. For example, 12345 shows as "1,235", with
        // grouping from the "n0" format.
        MGTextField mgtextField = createText(string.Concat(new object[]
            {Mathf.Round(GE_GameEngine.instance.getPlayerDist() / 10f).ToString("n0"),}), MGTextField.hAlign.center, MGTextField.vAlign.center, new Color?(
        Color.white), GE_Assets.instance.englishFont, 300, num4);
        mgtextField.y = MGUIScreenBase.topBorder * 0.15f + num2 + 50f;
        mgtextField.s = 1f;

        MGTextField mgtextField2 = createText(Mathf.Round(GE_GameSettings.getDistanceRecord(GE_Main.instance.currentLevel) / 10f).ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, new Color?(
    Color.white), GE_Assets.instance.englishFont, 74, 0f);
        mgtextField2.x = MGUIScreenBase.rightBorder * 0.2f + 12f;
        // Adding slantForward.y times x keeps the label on the same slanted line as the other
        // items.
        mgtextField2.y = mgtextField.y - mgtextField.h2 - 5f + this.slantForward.y * mgtextField2.x;


        MGBaseObject mgbaseObject5 = createSprite("gIconTrophy", default(Color?), true, true, true);
        mgbaseObject5.s = 0.4f;
        mgbaseObject5.transform.parent = mgtextField2.transform;
        mgbaseObject5.lx = -mgbaseObject5.w2 - 15f;
        mgbaseObject5.ly = 0f;
        // The record text is pushed right by half the trophy's width, so the child icon set at -w2
        // - 15 doesn't overlap the text to its left.
        mgtextField2.x += mgbaseObject5.w2;


        this._coinsTotal = createText(this._numCoinsPre.ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, new Color?(
Color.white), GE_Assets.instance.englishFont, (GE_GameEngine.instance.currentLevel.fixedTrack ? 164 : 74), num4);

        // On normal tracks the coin total sits at the left under the distance. On the sponsored
        // fixed track it is centred and larger, and the distance, record and trophy are hidden.
        if (!GE_GameEngine.instance.currentLevel.fixedTrack)
        {
            this._coinsTotal.x = MGUIScreenBase.leftBorder * 0.35f + 12f;

            this._coinsTotal.y = mgtextField.y - mgtextField.h2 - 15f + this.slantForward.y * this._coinsTotal.x;
        }
        else
        {
            this._coinsTotal.x = -(this._coinsTotal.w / 2f);
            this._coinsTotal.y = MGUIScreenBase.topBorder * 0.15f + num2 - 120f;
            mgtextField.visible = false;
            mgtextField2.visible = false;
            mgbaseObject5.visible = false;
        }

        MGBaseObject mgbaseObject6 = createSprite("gCoinIcon", default(Color?), true, true, true);
        mgbaseObject6.s = (GE_GameEngine.instance.currentLevel.fixedTrack ? 0.7f : 0.5f);
        mgbaseObject6.transform.parent = this._coinsTotal.transform;
        mgbaseObject6.lx = -mgbaseObject6.w2 - 15f;
        mgbaseObject6.ly = -mgbaseObject6.h * 0.08f;
        MGBaseObject mgbaseObject7 = addHorizontalSlamItem("gBtnplayBase", new Vector3(0f, num, 0f), -1f, 1f, false);
        mgbaseObject7.sy = 0.6f;
        mgbaseObject7.sx *= 4f;
        mgbaseObject7.rz = MathLib.degreesToRadians(10f);
        setObjectInteraction(mgbaseObject7, new System.Action<MGUIInteraction>(this.handleReplay), MGUIInteraction.interactionPhase.all, 1.33f, string.Empty, -1);
        this.playIcon = createSprite("gRespawnIcon", default(Color?), true, true, true);
        this.playIcon.s = 0.5f;
        this.playIcon.y = num + 17.5f;
        this.playIcon.z -= 25f;
        this.playIcon.baseScale = this.playIcon.transform.localScale;
        // "renlatoReplays" limits the fixed track to one retry. At 0, the watch-video hint is
        // shown. Above 0, replay is hidden and the count goes back to 0, so the following game
        // over offers the retry again. handleReplay raises the count.
        int @int = MGLocalStorage.getInt("renlatoReplays", 0);
        if (GE_GameEngine.instance.currentLevel.fixedTrack && @int == 0)
        {
            MGTextField mgtextField3 = createText((string)Data.copy.renlato_WatchVideoTryAgain, MGTextField.hAlign.right, MGTextField.vAlign.center, new Color?(
            Color.black), null, 50, MGUIScreenBase.rightBorder * 0.75f);
            mgtextField3.lx = -135f;
            mgtextField3.y = num - 2f;
            mgtextField3.lz = -5f;
        }
        if (GE_GameEngine.instance.currentLevel.fixedTrack && @int > 0)
        {
            mgbaseObject7.visible = false;
            this.playIcon.visible = false;
            MGLocalStorage.setInt("renlatoReplays", 0);
        }
        MGBaseObject mgbaseObject8 = addHorizontalSlamItem("g256Square", new Vector3(0f, -20f + num2, 25f), -1f, 1f, false);
        MGMeshUtil.setMeshColor(mgbaseObject8, new Color(0f, 0f, 0f, 0.5f), false, false);
        // The square texture is 256 wide, so this scale makes the strip twice the full screen
        // width (2 * rightBorder), which covers the slant.
        mgbaseObject8.sx = MGUIScreenBase.rightBorder * 2f / 256f * 2f;
        mgbaseObject8.sy = (GE_GameEngine.instance.currentLevel.fixedTrack ? 2.7f : 3.75f);
        // The strip's slam target sits just above the replay button, with a 5-unit overlap.
        changeSlamPosition(mgbaseObject8, new Vector3(0f, num + mgbaseObject7.h2 + mgbaseObject8.h2 - 5f, 25f));
        changeSlamDelay(mgbaseObject8, 0f);
        float num5 = 1f;
        // Phones use 0.75 scale for the bottom and share icons, and tablets use 1.
        if (!MGDeviceData.isTablet)
        {
            num5 = 0.75f;
        }


        {
            MGBaseObject mgbaseObject10 = createSprite("gIconReplaykit", default(Color?), true, true, true);
            setObjectInteraction(mgbaseObject10, new System.Action<MGUIInteraction>(this.handleShareVid), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            mgbaseObject10.s = num5;
            mgbaseObject10.y = this._coinsTotal.y - this._coinsTotal.h - num2 - 50f;
            if (GE_GameEngine.instance.currentLevel.fixedTrack)
            {
                mgbaseObject10.y += 80f;
            }
            mgbaseObject10.baseScale = mgbaseObject10.transform.localScale;

            string gameObjName = "gIconGameOverShare_android";
            MGBaseObject mgbaseObject2 = createSprite(gameObjName, default(Color?), true, true, true);
            setObjectInteraction(mgbaseObject2, new System.Action<MGUIInteraction>(this.handleShare), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            mgbaseObject2.s = num5;
            mgbaseObject2.transform.position = mgbaseObject10.transform.position + this.slantForward * (MGUIScreenBase.rightBorder / 2f);

            mgbaseObject2.baseScale = mgbaseObject2.transform.localScale;
            MGBaseObject mgbaseObject3 = createSprite("gIconCustomizeGameover", default(Color?), true, true, true);
            setObjectInteraction(mgbaseObject3, new System.Action<MGUIInteraction>(this.handleCustomise), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            mgbaseObject3.s = num5;
            mgbaseObject3.transform.position = mgbaseObject10.transform.position + this.slantForward * (MGUIScreenBase.rightBorder / -2f);

            mgbaseObject3.baseScale = mgbaseObject3.transform.localScale;

            // When no recording is running, the video-share icon is hidden. The share and
            // customise icons each move 0.3 of rightBorder inward along the slant to close the
            // gap.
            if (!MGReplaySystem.IsRecording())
            {
                mgbaseObject10.visible = false;
                mgbaseObject3.transform.position += this.slantForward * MGUIScreenBase.rightBorder * 0.3f;
                mgbaseObject2.transform.position -= this.slantForward * MGUIScreenBase.rightBorder * 0.3f;
            }

            if (GE_Assets.instance.getNumLockedCarsFromSheet() > 0)
            {
                // The notifier shows only when there are locked cars, and either coins are
                // strictly above carCost or a freebie is available and the timer reports ok.
                if (GE_GameSettings.numCoins > GE_GameSettings.carCost || (GE_GameSettings.freebieAvailable && GE_Timer.instance.statusOk()))
                {
                    this._customizeNotifier = this.createSprite("gWarningMarker", default(Color?), true, true, true);
                    this._customizeNotifier.s = 0.75f;
                    this._customizeNotifier.x = mgbaseObject3.x + mgbaseObject3.w2 * 0.6f;
                    this._customizeNotifier.y = mgbaseObject3.y + mgbaseObject3.h2 * 0.6f;
                }
                else
                {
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


        this._recordBase = createSprite("gBtnMedWhite", new Color?(GE_Assets.instance.color_UI_gold), true, true, true);
        this._recordBase.s = 0.77f;
        this._recordBase.x = 0f;
        MGTextField mgtextField4 = createText(GE_CopyDeck.NewRecord.ToUpper(), MGTextField.hAlign.center, MGTextField.vAlign.center, new Color?(
    Color.black), null, 64, this._recordBase.w);
        mgtextField4.GetComponent<RectTransform>().sizeDelta = new Vector2(this._recordBase.w * 0.85f, this._recordBase.h * 0.85f);
        mgtextField4.uText.verticalOverflow = VerticalWrapMode.Truncate;
        mgtextField4.uText.resizeTextMinSize = 12;
        mgtextField4.x = 0f;
        mgtextField4.y = mgtextField.y + mgtextField.h2 + mgtextField4.h2 - 60f;
        _recordBase.y = mgtextField4.y;
        mgtextField4.z -= 50f;
        mgtextField4.transform.parent = _recordBase.transform;
        mgtextField4.lrz = 0f;
        // The NEW RECORD badge appears only on normal tracks, when this run's distance equals the
        // stored record. That means the run set or matched it.
        if (GE_GameEngine.instance.currentLevel.fixedTrack || GE_GameEngine.instance.getPlayerDist() != GE_GameSettings.getDistanceRecord(GE_GameEngine.instance.level))
        {
            _recordBase.visible = false;
        }

        MGBaseObject mgbaseObject11 = createSprite("gIconGameOverHome", default(Color?), true, true, true);
        setObjectInteraction(mgbaseObject11, new System.Action<MGUIInteraction>(this.handleHome), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
        mgbaseObject11.s = num5;
        mgbaseObject11.y = MGUIScreenBase.bottomBorder + mgbaseObject11.h2 + 40f;
        mgbaseObject11.x = MGUIScreenBase.leftBorder + mgbaseObject11.w2 + 50f;
        mgbaseObject11.baseScale = mgbaseObject11.transform.localScale;

        if (MGGameServices.isReady)
        {
            string tempID = "gIconGameOverLeaderboard";

            MGBaseObject mgbaseObject12 = createSprite(tempID, default(Color?), true, true, true);
            setObjectInteraction(mgbaseObject12, new System.Action<MGUIInteraction>(this.handleLeaderboard), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            mgbaseObject12.s = num5;
            mgbaseObject12.y = MGUIScreenBase.bottomBorder + mgbaseObject12.h2 + 40f;
            mgbaseObject12.x = MGUIScreenBase.rightBorder - mgbaseObject12.h2 - 50f;
            mgbaseObject12.baseScale = mgbaseObject12.transform.localScale;
        }
        // Remove-ads is offered only to non-premium players and never on the sponsored fixed
        // track.
        if (!GE_GameSettings.hasPurchasediAP("gopremium") && !GE_GameEngine.instance.currentLevel.fixedTrack)
        {
            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            this._removeAdsBtn = this.createLabeledSprite("gRectangleBtn", GE_CopyDeck.RemoveAds);
            this.setObjectInteraction(this._removeAdsBtn, new System.Action<MGUIInteraction>(this.handleRemoveAds), MGUIInteraction.interactionPhase.all, 1.25f, string.Empty, -1);
            this._removeAdsBtn.label.rz = 0f;
            this._removeAdsBtn.s = 0.75f;
            this._removeAdsBtn.y = mgbaseObject11.y;
            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            this._removeAdsBtn.baseScale = this._removeAdsBtn.transform.localScale;
        }

        // The "+" badge exists only when something was earned. Update() relies on _coinsAdditional
        // being null otherwise.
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
            this.ScaleTextFitObject(this._coinsAdditional, this._coinsAdditionalBase, 0.7f, 0.6f);
            // 0.19198622 radians is 11 degrees. The tilt is applied after ScaleTextFitObject so
            // that fitting is measured unrotated.
            this._coinsAdditionalBase.rz = 0.19198622f;
        }
    }

    public override void openScreen()
    {
        base.openScreen();

        // The horn plays only when the new-car notifier is showing.
        if (_customizeNotifier != null && _customizeNotifier.visible) {
            StartCoroutine(PlayBeepBeepSound());
        }

        Debug.Log("Check autoswitch dialog: " + GE_GameEngine.instance.qualitySwitched
                   + " , " + GE_GameSettings.runsSinceAutoSwitch
                   + " , " + GE_GameSettings.hasManuallySetPerformance);
        
        // runsSinceAutoSwitch == -1 is the value that lets the check run for the first time. A
        // reset to 0 followed by the increment below leaves it at 1.
        if (GE_GameEngine.instance.qualitySwitched
            && (GE_GameSettings.runsSinceAutoSwitch > 5 || GE_GameSettings.runsSinceAutoSwitch == -1)
            && !GE_GameSettings.hasManuallySetPerformance)
        {
            GE_GameSettings.runsSinceAutoSwitch = 0;
        }

        GE_GameSettings.runsSinceAutoSwitch++;

        _handleBackButton = true;
    }

    /// <summary>
    /// The game is closed before Settings is opened, so the run does not stay active behind it.
    /// </summary>
    public void GoToSettings()
    {
        GE_Main.instance.closeGame(true, true);
        MGMenuSystem.instance.openUIScreen<UI_Screen_Settings>(string.Empty);
    }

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
            if (GE_GameEngine.instance.currentLevel.fixedTrack)
            {
                // Counting the retry here is what makes the next game over on the fixed track hide
                // replay.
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
            // This guard stops a second tap from subscribing the callback twice or starting a
            // second purchase while one is open.
            if (this._iapInProgress)
            {
                return;
            }
            MGMeshUtil.setMeshColor(this._removeAdsBtn, new Color(1f, 1f, 1f, 0.5f), false, false);
            this._iapInProgress = true;
            // Subscribe before starting the purchase, so an immediate result is not missed.
            MGIAP.TransactionComplete += new System.Action<IAP_GENERIC_STATE, string>(this.purchaseCallback);
            MGIAP.BailPurchaseItem("gopremium");
            GE_Analytics.PurchaseBegin("gopremium");
        }
    }

    public void purchaseCallback(IAP_GENERIC_STATE inState, string productID)
    {
        switch (inState)
        {
            // The failed and succeeded results unsubscribe. A deferred result keeps the
            // subscription, so the later approval or failure still arrives here.
            case IAP_GENERIC_STATE.failed:
                MGIAP.TransactionComplete -= new System.Action<IAP_GENERIC_STATE, string>(this.purchaseCallback);
                break;
            case IAP_GENERIC_STATE.deferred:
                Debug.Log("pending purchase -- handle deferred callback");
                this._waitingForPurchaseApproval = true;
                break;
            case IAP_GENERIC_STATE.succeeded:
                MGIAP.TransactionComplete -= new System.Action<IAP_GENERIC_STATE, string>(this.purchaseCallback);
                GE_GameSettings.setItemPurchaseded(productID);
                if (this._removeAdsBtn != null)
                {
                    this._removeAdsBtn.destruct();
                }
                break;
        }
        // This runs for every state, deferred included. It restores the button colour and allows
        // another tap.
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
            // The car select screen's back button is set to level select, since the game is closed
            // first.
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
            MGReplaySystem.StopRecording();
        }
    }

    public override void Update()
    {
        base.Update();
        // _recordBase is always created in createScreenArrangement, so no null check is needed
        // here.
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
            if (this._numCoinsEarned > 0)
            {
                this._coinAnimationTimer += MGTime.deltaTime;
                if (this._coinAnimationTimer > 2f + 0.1f)
                {
                    this._coinAnimationSubTimer += MGTime.deltaTime;
                    if (this._coinAnimationSubTimer > 0.15f)
                    {
                        this._coinAnimationSubTimer = 0f;
                        this._numCoinsEarned--;
                        this._numCoinsPre++;
                        MGSoundManager.instance.playSoundByName("coinCollect", 1f, 1f);
                        this._coinsTotal.setString(this._numCoinsPre.ToString("n0"));
                        this._coinsAdditional.setString("+" + this._numCoinsEarned.ToString("n0"));
                        // The text is refitted each step because the "+" string can get shorter.
                        this.ScaleTextFitObject(this._coinsAdditional, this._coinsAdditionalBase, 0.7f, 0.6f);
                    }
                }
            }
            else
            {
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
    /// _animationRate goes up by 337.5 / 60 = 5.625 radians per second. The tilt swings 10 ± 1
    /// degrees, and x moves by cos(rate) each frame.
    /// </summary>
    private void AnimateJiggly(Transform t)
    {
        Vector3 a = t.localPosition;
        Vector3 a2 = t.localEulerAngles;
        a2.z = 10f + Mathf.Sin(this._animationRate) * 1f;
        t.localEulerAngles = a2;
        t.localPosition = a + new Vector3(Mathf.Cos(this._animationRate) * 1f, 0, 0);
        this._animationRate += 337.5f / 60f * MGTime.deltaTime;
    }

    /// <summary>
    /// Scale runs from 0.75 up to 1.35 over the positive half of the sine and rests at 0.75 for the
    /// negative half. The wobble of ±10 degrees at four times the rate runs only while the scale is
    /// above 0.75. The rate goes up by about 3.75 radians per second, so one cycle takes about 1.68
    /// s. This method and AnimateJiggly share _animationRate, so both add to it when both are
    /// visible.
    /// </summary>
    private void AnimateBubble(Transform t)
    {
        Vector3 a = t.localEulerAngles;
        if (t.localScale.x > 0.75f)
        {
            a.z = Mathf.Sin(this._animationRate * 4f) * 10f;
            t.localEulerAngles = a;
        }
        else
        {
            a.z = 0f;
            t.localEulerAngles = a;
        }
        float a2 = Mathf.Sin(this._animationRate);
        Vector3 a3 = t.localScale;
        a3.x = 0.75f + Mathf.Clamp01(a2) * 0.6f;
        a3.y = 0.75f + Mathf.Clamp01(a2) * 0.6f;
        t.localScale = a3;
        this._animationRate += 3.7499998f * MGTime.deltaTime;
    }

    /// <summary>
    /// The first horn is held back 1.15 s, until after the screen opens. The second follows 0.15 s
    /// later as a double beep.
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
