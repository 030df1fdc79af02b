/*
 * Post-race offer screen that shows the run's coin total and a swaying button that doubles the
 * coins by way of a rewarded ad. createScreenArrangement switches the game engine back on and sums
 * its collected and mission coins. It also parents the X, 2, coin and video icons to the button so
 * they move with it. Choosing double sets the engine's coin multiplier to 2, resets the ad
 * counters and opens the full-screen ad screen with the "reward" input. Skipping bumps those
 * counters and opens game-over. Update sways the button and reveals tap-to-continue after
 * _timeWaitBeforeSkip seconds, the same delay that gates taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Screen_DoubleCoins : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Seconds since the layout was built, advanced with MGTime in Update and compared with
    /// _timeWaitBeforeSkip in handleUp.
    /// </summary>
    private float _spawnTimer;
    private MGButton _btnDoubleCoins;

    private MGBaseObject _tapToContinue;

    /// <summary>
    /// Sway phase in radians for AnimateDoubler; it advances 3.125 per second, so one full cycle
    /// takes about 2 seconds.
    /// </summary>
    private float _animationRate = 0;

    /// <summary>
    /// A tap in the upper part can double after 0.945 s (70 percent of this); anywhere else, a tap
    /// skips only after 1.35 s.
    /// </summary>
    private float _timeWaitBeforeSkip = 1.35f;

    public override void init()
    {
        base.init();
        validInScreenNavTrail = false;
        _triggerMenuMusic = false;
        _handleBackButton = true;
    }

    protected override void createScreenArrangement()
    {
        _spawnTimer = 0;
        resetAnimationData();

        // handleDouble switches the engine object off; this turns it back on whenever the layout
        // is built.
        if (GE_GameEngine.instance != null)
            GE_GameEngine.instance.gameObject.SetActive(true);

        // make counter

        // add bg rectangle
        MGBaseObject textBg = addHorizontalSlamItem("g256Square", new Vector3(0, ((topBorder / 2)) + 200, 25));

        MGMeshUtil.setMeshColor(textBg, new Color(0, 0, 0, 0.5f));
        // Scales the 256-unit square to twice the screen width: with a rightBorder of 320, the x
        // scale is 640 / 256 * 2 = 5.
        textBg.sx = (rightBorder * 2) / 256 * 2;
        textBg.sy = 3;

        // add num coins
        int totalCoins = 0;
        int totalBonusCoins = 0;

        // Without an engine both counts stay 0, and the screen shows 0.
        if (GE_GameEngine.instance != null)
        {
            totalCoins += GE_GameEngine.instance.getNumCoinsCollected();
            totalBonusCoins += GE_GameEngine.instance.getNumCoinsFromMission();
        }

        MGTextField collectedText = createText(GE_CopyDeck.Collected.ToUpper(), MGTextField.hAlign.center,
            MGTextField.vAlign.center,
            GE_Assets.instance.color_UI_gold, null, 48);
        collectedText.y = topBorder - collectedText.h - 55;

        // make coins + "icon" here

        MGBaseObject collectedIcon = createSprite("gCoinIcon");

        // The "n0" format adds group separators and no decimals, so 12345 becomes 12,345 under an
        // English culture.
        MGTextField collectedCoinsNumber = base.createText((totalCoins + totalBonusCoins).ToString("n0"),
            MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 164);
        collectedCoinsNumber.x = slantForward.x * (collectedIcon.w2 + 6);
        collectedCoinsNumber.y = collectedText.y - collectedText.h2 - collectedCoinsNumber.h2 - slantForward.y * (collectedIcon.h2 + 6) +
                       35;

        collectedIcon.s = 0.7f;

        // Places the icon to the left along the slant, half the number's width plus half its own
        // width plus 15 away.
        collectedIcon.transform.position = collectedCoinsNumber.transform.position -
                                           slantForward * (collectedCoinsNumber.w2 + (collectedIcon.w2 + 15));

        // Help text
        MGBaseObject watchShareBtn = createSprite("gToggleBtn_f0002");
        watchShareBtn.sx = (rightBorder * 2.05f) / watchShareBtn.w + 2;
        watchShareBtn.rz = MathLib.degreesToRadians(7);
        watchShareBtn.sy *= 2;
        watchShareBtn.x += watchShareBtn.w2 * 0.1f;
        watchShareBtn.ly = 163;

        MGTextField doubleReward = createText(GE_CopyDeck.DoubleCoinsSubline, MGTextField.hAlign.right,
            MGTextField.vAlign.center, Color.white, null, 50, rightBorder * 0.9f);

        doubleReward.ly = collectedIcon.ly - collectedIcon.h2 - doubleReward.h2 - 255;
        doubleReward.lx = -135;
        doubleReward.ly = 187;
        doubleReward.lz = -5;

        ScaleTextFitObject(doubleReward, watchShareBtn, 0.24f, 0.56f);

        // Kept in a field so AnimateDoubler can sway it each frame; the sprites and texts parented
        // to it below inherit that motion.
        _btnDoubleCoins = createButtonSprite("gBtnMiniBlack", handleDouble, string.Empty, -1, 2.25f);
        _btnDoubleCoins.x = 60;
        _btnDoubleCoins.ly = 291;
        _btnDoubleCoins.lz = -60;
        _btnDoubleCoins.s = 1.67f;

        // Add purchase
        MGBaseObject purchaseSpr = createSprite("gPurchaseBtn");
        purchaseSpr.transform.SetParent(_btnDoubleCoins.transform);
        purchaseSpr.lx = 50;
        purchaseSpr.ly = -6;
        purchaseSpr.lz = 5;
        purchaseSpr.s = 1.14f;

        // double icon
        MGBaseObject videoIcon = createSprite("gBtnPlayIcon");
        videoIcon.transform.SetParent(_btnDoubleCoins.transform);
        videoIcon.lx = 120;
        videoIcon.ly = 8;
        videoIcon.lz = -37;
        videoIcon.s = 0.187f;

        MGTextField xTxt = createText("X", MGTextField.hAlign.center, MGTextField.vAlign.center,
            GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 58,
            rightBorder * 1.25f);
        // The world position from the slant is set before SetParent, and the local values that
        // follow then replace it relative to the button.
        xTxt.transform.position = _btnDoubleCoins.transform.position + slantForward * xTxt.w2;
        xTxt.transform.SetParent(_btnDoubleCoins.transform);
        xTxt.lx = -2.3f;
        xTxt.ly = -0.7f;
        xTxt.lz = -45;
        xTxt.s = 0.8f;

        RectTransform xTxtUiSizing = xTxt.GetComponent<RectTransform>();
        // The RectTransform is pinned as well as the local position, fixing the text box to 34 by
        // 75.
        xTxtUiSizing.anchoredPosition = new Vector2(-2.3f,-.7f);
        xTxtUiSizing.sizeDelta = new Vector2(34, 75);

        MGTextField numberTwo = createText("2", MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white,
            GE_Assets.instance.englishFont, 100,
            rightBorder * 1.25f);
        numberTwo.transform.position = xTxt.transform.position + slantForward * (numberTwo.w2 + xTxt.w2);
        numberTwo.transform.SetParent(_btnDoubleCoins.transform);
        numberTwo.lx = 28;
        numberTwo.ly = 90;
        numberTwo.lz = 0;
        numberTwo.s = 0.8f;

        RectTransform numberTwoUiSizing = numberTwo.GetComponent<RectTransform>();
        numberTwoUiSizing.anchoredPosition = new Vector2(38,11);
        numberTwoUiSizing.sizeDelta = new Vector2(52, 129);

        // add mini coin icon
        MGBaseObject foreGroundCoinIcon = createSprite("gCoinIcon");
        foreGroundCoinIcon.s = 0.65f;

        foreGroundCoinIcon.transform.position = _btnDoubleCoins.transform.position -
                                                slantForward * ((_btnDoubleCoins.w2 - foreGroundCoinIcon.w2) - 35) +
                                                new Vector3(0, -5, 0);

        foreGroundCoinIcon.z -= 50;
        foreGroundCoinIcon.transform.SetParent(_btnDoubleCoins.transform);
        foreGroundCoinIcon.lx = -54;
        foreGroundCoinIcon.ly = -5;
        foreGroundCoinIcon.lz = -50;
        foreGroundCoinIcon.s = 0.4f;

        // add congrats coin icon
        MGBaseObject backgroundCoinIcon = createSprite("gCoinIcon");
        backgroundCoinIcon.s = 0.65f;
        backgroundCoinIcon.x = foreGroundCoinIcon.x - 10;
        backgroundCoinIcon.y = foreGroundCoinIcon.y + 10;
        backgroundCoinIcon.transform.SetParent(_btnDoubleCoins.transform);
        backgroundCoinIcon.lx = -36.8f;
        backgroundCoinIcon.ly = -9.4f;
        backgroundCoinIcon.lz = -21f;
        backgroundCoinIcon.s = 0.4f;

        // add tap to continue
        _tapToContinue = createSprite("gTapToContinue");
        _tapToContinue.y = bottomBorder + (_tapToContinue.h2) + 50;
        _tapToContinue.visible = false;
    }

    /// <summary>
    /// closeGame runs before the destination screen opens, here and in the achievements and
    /// customise handlers below.
    /// </summary>
    private void handleHome(MGUIInteraction uii)
    {
        GE_Main.instance.closeGame(false, true);
        MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>();
    }

    private void handleShare(MGUIInteraction uii)
    {
    }

    /// <summary>
    /// handleUp calls this with null; the uii argument is never read.
    /// </summary>
    private void handleDouble(MGUIInteraction uii)
    {
        if (GE_GameEngine.instance != null)
        {
            GE_GameEngine.instance.coinMultiplier = 2;
            GE_GameEngine.instance.gameObject.SetActive(false);
        }
        // Runs even when the engine instance is null, so the coin total falls back to 0 in that
        // case.
        GE_Analytics.DoubleCoins(GE_GameEngine.instance != null ? GE_GameEngine.instance.getNumCoinsTotal() : 0, GE_GameSettings.numCoins, GE_GameSettings.numCarsOwned);
        // Resets the ad-pacing counters that handleSkip increments, so accepting the offer
        // restarts them.
        GE_Main.instance.timeSinceLastAd = 0;
        GE_GameSettings.currentNumAdlessRaces = 0;
        GE_GameSettings.runsBetweenDoubleCoinOffer = 0;
        GE_GameSettings.bonusAdFreeBuffer = 1; // dont skip buffer race on return to menu
        // Clearing the static action makes the ad screen fall back to followUpScreen or the
        // game-over screen when it finishes.
        UI_Screen_FullScreenAd.actionAfterComplete = null;
        MGMenuSystem.instance.openUIScreen<UI_Screen_FullScreenAd>("reward");
    }

    private void handleAchievements(MGUIInteraction uii)
    {
        GE_Main.instance.closeGame(false, true);
        MGMenuSystem.instance.openUIScreen<UI_Screen_GameSocial>();
    }

    private void handleCustomise(MGUIInteraction uii)
    {
        GE_Main.instance.closeGame(false, true);
        MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>();
    }

    private void handleEveryplay(MGUIInteraction uii)
    {
    }

    /// <summary>
    /// Runs the base handler first, then skips only on a release phase, or when called with no
    /// interaction at all.
    /// </summary>
    protected override void handleBack(MGUIInteraction uii = null)
    {
        base.handleBack(uii);
        if (uii != null)
        {
            if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
            {
                handleSkip();
            }
        }
        else
        {
            handleSkip();
        }
    }

    private void handleSkip()
    {
        // Logs the skip with the engine's total (0 without an engine), then bumps both counters
        // that handleDouble resets.
        GE_Analytics.SkipCoinDoubler(GE_GameEngine.instance != null ? GE_GameEngine.instance.getNumCoinsTotal() : 0, GE_GameSettings.numCoins, GE_GameSettings.numCarsOwned);
        GE_GameSettings.runsBetweenDoubleCoinOffer++;
        GE_GameSettings.currentNumAdlessRaces++;
        MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>();
    }

    /// <summary>
    /// Always returns false, even when the base handled the touch. Unhandled releases with y above
    /// 0.4 × Screen.height (768 on a 1920-high screen) double after 0.945 s. Any other release
    /// skips only after 1.35 s; before that, a lower release does nothing.
    /// </summary>
    public override bool handleUp(int tID, Vector3 tPosition)
    {
        bool eventHandled = base.handleUp(tID, tPosition);
        if (eventHandled == false)
        {
            if (tPosition.y > Screen.height * 0.4f && _spawnTimer > _timeWaitBeforeSkip * 0.7f)
            {
                handleDouble(null);
            }
            else if (_spawnTimer > _timeWaitBeforeSkip)
            {
                handleSkip();
            }
        }
        return false;
    }

    public override void Update()
    {
        base.Update();

        AnimateDoubler();

        _spawnTimer += MGTime.deltaTime;


        if (!_tapToContinue.visible && _spawnTimer > _timeWaitBeforeSkip)
        {
            _tapToContinue.visible = true;
        }
    }

    /// <summary>
    /// Sets the button's z rotation to sin(phase) degrees, between -1 and 1. It also adds
    /// cos(phase) to the current local x each frame, so the x offset builds on the previous frame's
    /// position. The phase uses Time.deltaTime, while _spawnTimer uses MGTime.deltaTime.
    /// </summary>
    private void AnimateDoubler()
    {
        Vector3 originalPos = _btnDoubleCoins.transform.localPosition;

        Vector3 originalRotation = _btnDoubleCoins.transform.localEulerAngles;

        _btnDoubleCoins.transform.localEulerAngles =
            new Vector3(originalRotation.x, originalRotation.y, (Mathf.Sin(_animationRate) * 1));
        _btnDoubleCoins.transform.localPosition = originalPos + new Vector3(Mathf.Cos(_animationRate) * 1, 0, 0);

        _animationRate += 3.125f * Time.deltaTime;

    }
}
