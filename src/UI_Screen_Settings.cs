/*
 * Builds and runs the settings screen as a set of touch rows and buttons, and saves each choice to
 * local storage the moment it is toggled. createScreenArrangement lays out, from the top down, a
 * tilted steering slider and five toggle rows for music, sound, control flipping, graphics quality
 * and language. It then stacks the support, enter-code and remove-ads buttons up from the bottom
 * edge, and shows each toggle's current state by reading storage. Touch handlers react to the
 * down, moveOutside and up phases: they scale the button on press and act on release. Update polls
 * the on-screen keyboard and passes finished text to EnteredUnlockCode. The purchase flow shares
 * the _iapInProgress and _waitingForPurchasesRestored flags, so a purchase and a restore never
 * start on top of each other.
 */
using static Data;
using RTLService;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Settings menu screen. Every control is created in code in createScreenArrangement; nothing is
/// placed by hand in the scene.
/// </summary>
public class UI_Screen_Settings : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Steering slider. Its stored key is "steerSensitivity", which createSliderBar receives along
    /// with the 0.25 to 1 range and 0.6 start value.
    /// </summary>
    private MGSliderBar _turnSensitivity;
    private MGTextField _tmLabel;
    private MGTextField _tsfxLabel;
    private MGTextField _tnLabel;
    private MGTextField _tctrlLabel;
    private MGTextField _tLanguageLabel;
    private MGButton _restorePurchasesBtn;
    private MGButton _removeAdsBtn;
    /// <summary>
    /// Keyboard opened by the enter-code button. Update polls it every frame, and it is never set
    /// back to null.
    /// </summary>
    private TouchScreenKeyboard _keyboard;
    /// <summary>
    /// Last text read from the keyboard while it was open. It is submitted once the keyboard
    /// reports done.
    /// </summary>
    private string _enteredCode;
    /// <summary>
    /// Set while the keyboard is active and cleared by EnteredUnlockCode, so a finished keyboard
    /// submits its code only once even though _keyboard.done stays true.
    /// </summary>
    private bool _hasEnteredCode;
    /// <summary>
    /// Tap counter for handleSecretReset, which wipes data on the 13th call and starts counting
    /// again from zero.
    /// </summary>
    private int _secretReset;
    /// <summary>
    /// True from the moment a restore request starts until restorePurchasesCallback runs. While it
    /// is set, new restore or purchase taps are ignored.
    /// </summary>
    private bool _waitingForPurchasesRestored;
    /// <summary>
    /// True from the start of a purchase until purchaseCallback runs, whatever the result. It
    /// blocks both a second purchase and a restore.
    /// </summary>
    private bool _iapInProgress;
    private bool _waitingForPurchaseApproval;
    private MGTextField _tQualityLabel;

    protected override void createScreenArrangement()
    {
        // The base class has to build its arrangement first, because createBackBtn and the border
        // values used below come from it.
        base.createScreenArrangement();

        // Cleared on every rebuild, so reopening the screen, for example after a data reset, never
        // starts out locked.
        _waitingForPurchasesRestored = false;

        createBackBtn();

        // Set before any text is created, so every label on this screen uses the game's current
        // font.
        MGTextField.defaultFont = GE_Assets.instance.currentFont;

        // Hidden button in the top-right corner. Its renderer is turned off, so it is invisible
        // but still takes touches, and it replays the tutorial once the tutorial has been played.
        MGBaseObject secretBtnObj = createSprite("gCoinIcon");
        secretBtnObj.x = rightBorder - (secretBtnObj.w2);
        secretBtnObj.y = topBorder - (secretBtnObj.h2);
        secretBtnObj.GetComponent<Renderer>().enabled = false;
        setObjectInteraction(secretBtnObj, new System.Action<MGUIInteraction>(handleSecretTutorial), MGUIInteraction.interactionPhase.all, 5);

        #region slider bar
        // The slider runs from 0.25 to 1 and starts at 0.6. Both callbacks handed to it here have
        // empty bodies, so moving it changes nothing on this screen itself.
        _turnSensitivity = createSliderBar("gSliderBase", "gSliderHandle", 0.25f, 1f, 0.6f, 10f, true, new System.Action<MGSliderBar, float>(changeSliderVal), new System.Action<MGSliderBar, float>(saveSliderVal), "steerSensitivity", GE_CopyDeck.SteerSensitivity);
        // The label bands run without gaps from 0 up to 1.01. The top bound of 1.01 keeps a value
        // of exactly 1.0 inside the Max band even if bands leave out their upper end.
        _turnSensitivity.addLabelOverride(0f, 0.26f, GE_CopyDeck.SliderMin);
        _turnSensitivity.addLabelOverride(0.26f, 0.45f, GE_CopyDeck.SliderLow);
        _turnSensitivity.addLabelOverride(0.45f, 0.75f, GE_CopyDeck.SliderNormal);
        _turnSensitivity.addLabelOverride(0.75f, 0.9f, GE_CopyDeck.SliderHigh);
        _turnSensitivity.addLabelOverride(0.9f, 1.01f, GE_CopyDeck.SliderMax);
        _turnSensitivity.updateLabelDisplay();
        // The whole slider is tilted 10 degrees to match the slanted layout, and its label is kept
        // level.
        _turnSensitivity.sliderLabel.rz = 0;
        _turnSensitivity.rz = MathLib.degreesToRadians(10);

        _turnSensitivity.transform.parent = transform;

        MGBaseObject iconSensitivity = createSprite("gSensitivityIcon");
        // The icon is parented to the handle so it moves with it. LPZ is called before the
        // offsets, which are then applied on top of the handle's position.
        iconSensitivity.transform.parent = _turnSensitivity.sliderHandle.transform;
        iconSensitivity.LPZ();
        iconSensitivity.x -= 9;
        iconSensitivity.y += 18;
        iconSensitivity.z -= 50;
        iconSensitivity.s = 0.75f;

        // The slider shrinks to 75% on phones, and also on tablets where the space left of the
        // right border, less a 50-unit margin, is narrower than the slider base.
        if ((!MGDeviceData.isTablet) || ((rightBorder - 50) < _turnSensitivity.sliderBase.w))
        {
            _turnSensitivity.s = 0.75f;
        }

        _turnSensitivity.y = topBorder - 240;
        
        #endregion

        #region toggle buttons
        MGBaseObject toggle;
        MGBaseObject iconMusic = createSprite("gToggleBtn");
        setObjectInteraction(iconMusic, new System.Action<MGUIInteraction>(handleToggleMusic), MGUIInteraction.interactionPhase.all, 1);
        iconMusic.x = 120;
        iconMusic.y = _turnSensitivity.y - 140;
        MGTextField titleMusic = createText(GE_CopyDeck.Music);
        // The title goes to one side of the button along the slant direction. The distance is both
        // half-widths plus a 30-unit gap, so a longer title moves further out and never overlaps
        // the button.
        titleMusic.transform.position = iconMusic.transform.position - (slantForward * (titleMusic.w2 + iconMusic.w2 + 30)) + new Vector3(-20, 20, 0);
        _tmLabel = createText(GE_CopyDeck.On, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.black, null, 50);
        // The state label sits over the button, pushed 50 units back in z, the opposite way from
        // the grey band's +5 offset, so label and band fall on either side of the button in depth.
        _tmLabel.transform.position = iconMusic.transform.position + new Vector3(-18, 30, -50);
        // The scale after layout is stored as baseScale, which ScaleToBase returns to after the
        // press animation.
        iconMusic.baseScale = iconMusic.transform.localScale;

        // "musicOn" defaults to 1, meaning on, when nothing is stored. Only a stored value below 1
        // switches the row to the white Off label and frame 1.
        if (MGLocalStorage.getInt("musicOn", 1) < 1)
        {
            _tmLabel.setString(GE_CopyDeck.Off);
            changeTargetFadeColorOnObj(_tmLabel, Color.white);
            iconMusic.setCurrentFrame(1);
        }
        toggle = createSprite("gGreyBand");
        // The band is stretched to twice rightBorder plus half a band width, so it spans the
        // screen behind the row. It is tilted 10 degrees like the slider.
        toggle.sx = rightBorder * 2 / toggle.w + 0.5f;
        toggle.y = iconMusic.y;
        toggle.rz = MathLib.degreesToRadians(10);
        toggle.z = iconMusic.z + 5;


        MGBaseObject iconSFX = createSprite("gToggleBtn");
        setObjectInteraction(iconSFX, new System.Action<MGUIInteraction>(handleToggleSFX), MGUIInteraction.interactionPhase.all, 1);
        iconSFX.x = 120;
        // Each row sits one full button height below the one above, minus 20 units. With h2 at 60,
        // for example, rows are 100 units apart and overlap slightly.
        iconSFX.y = iconMusic.y - iconSFX.h2 - iconSFX.h2 + 20;
        MGTextField titleSFX = createText(GE_CopyDeck.SoundFX);
        titleSFX.transform.position = iconSFX.transform.position - (slantForward * (titleSFX.w2 + iconSFX.w2 + 30)) + new Vector3(-20, 20, 0);
        _tsfxLabel = createText(GE_CopyDeck.On, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.black, null, 50);
        _tsfxLabel.transform.position = iconSFX.transform.position + new Vector3(-18, 30, -50);
        iconSFX.baseScale = iconSFX.transform.localScale;

        if (MGLocalStorage.getInt("sfxOn", 1) < 1)
        {
            _tsfxLabel.setString(GE_CopyDeck.Off);
            changeTargetFadeColorOnObj(_tsfxLabel, Color.white);
            iconSFX.setCurrentFrame(1);
        }
        toggle = createSprite("gGreyBand");
        toggle.sx = rightBorder * 2 / toggle.w + 0.5f;
        toggle.y = iconSFX.y;
        toggle.rz = MathLib.degreesToRadians(10);
        toggle.z = iconSFX.z + 5;

        MGBaseObject iconC = createSprite("gToggleBtn");
        setObjectInteraction(iconC, new System.Action<MGUIInteraction>(handleToggleControlFlip), MGUIInteraction.interactionPhase.all, 1);
        iconC.x = 120;
        iconC.y = iconSFX.y - iconSFX.h2 - iconC.h2 + 20;
        MGTextField titleFlip = createText(GE_CopyDeck.FlipControls);
        titleFlip.transform.position = iconC.transform.position - (slantForward * (titleFlip.w2 + iconC.w2 + 30)) + new Vector3(-20, 20, 0);
        _tctrlLabel = createText(GE_CopyDeck.Off, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.black, null, 50);
        _tctrlLabel.transform.position = iconC.transform.position + new Vector3(-18, 30, -50);
        iconC.baseScale = iconC.transform.localScale;

        // "invertSteer" defaults to 1. A stored value above 0 shows the Off label on frame 1, and
        // only a stored 0 shows On on frame 0.
        if (MGLocalStorage.getInt("invertSteer", 1) > 0)
        {
            _tctrlLabel.setString(GE_CopyDeck.Off);
            changeTargetFadeColorOnObj(_tctrlLabel, Color.white);
            iconC.setCurrentFrame(1);
        }
        else
        {
            _tctrlLabel.setString(GE_CopyDeck.On);
            changeTargetFadeColorOnObj(_tctrlLabel, Color.black);
            iconC.setCurrentFrame(0);
        }

        toggle = createSprite("gGreyBand");
        toggle.sx = rightBorder * 2 / toggle.w + 0.5f;
        toggle.y = iconC.y;
        toggle.rz = MathLib.degreesToRadians(10);
        toggle.z = iconC.z + 5;

        MGBaseObject iconQuality = createSprite("gToggleBtn");
        setObjectInteraction(iconQuality, new System.Action<MGUIInteraction>(handleToggleQuality), MGUIInteraction.interactionPhase.all, 1);
        iconQuality.x = 120;
        iconQuality.y = iconC.y - iconC.h2 - iconQuality.h2 + 20;
        // These starting frame and label values are always replaced by one of the three
        // performance branches below.
        iconQuality.setCurrentFrame(1);
        MGTextField titleQuality = createText(GE_CopyDeck.GraphicsQuality);
        titleQuality.transform.position = iconQuality.transform.position - (slantForward * (titleQuality.w2 + iconQuality.w2 + 30)) + new Vector3(-20, 20, 0);
        _tQualityLabel = createText(GE_CopyDeck.SliderMax, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, null, 50);
        _tQualityLabel.transform.position = iconQuality.transform.position + new Vector3(-18, 30, -50);
        containTextInFrame(_tQualityLabel, iconQuality);
        iconQuality.baseScale = iconQuality.transform.localScale;

        // Performance level 2 shows Low, 1 shows Medium, and any other value shows High. This is
        // the same mapping handleToggleQuality uses after each tap.
        if (GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_LOW)
        {
            _tQualityLabel.setString(GE_CopyDeck.GraphicsQualityLow);
            changeTargetFadeColorOnObj(_tQualityLabel, Color.black);
            iconQuality.setCurrentFrame(0);
        }
        else if (GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_MED)
        {
            _tQualityLabel.setString(GE_CopyDeck.GraphicsQualityMed);
            changeTargetFadeColorOnObj(_tQualityLabel, Color.black);
            iconQuality.setCurrentFrame(0);
        }
        else
        {
            _tQualityLabel.setString(GE_CopyDeck.GraphicsQualityHigh);
            changeTargetFadeColorOnObj(_tQualityLabel, Color.black);
            iconQuality.setCurrentFrame(0);
        }

        toggle = createSprite("gGreyBand");
        toggle.sx = rightBorder * 2 / toggle.w + 0.5f;
        toggle.y = iconQuality.y;
        toggle.rz = MathLib.degreesToRadians(10);
        toggle.z = iconQuality.z + 5;

        MGBaseObject iconLanguage = createSprite("gToggleBtn");
        setObjectInteraction(iconLanguage, new System.Action<MGUIInteraction>(handleToggleLanguage), MGUIInteraction.interactionPhase.all, 1);
        iconLanguage.x = 120;
        iconLanguage.y = iconQuality.y - iconQuality.h2 - iconLanguage.h2 + 20;
        MGTextField titleLanguage = createText(GE_CopyDeck.Language);
        titleLanguage.transform.position = iconLanguage.transform.position - (slantForward * (titleLanguage.w2 + iconLanguage.w2 + 30)) + new Vector3(-20, 20, 0);
        _tLanguageLabel = createText(GE_CopyDeck.LanguageTranslated, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.black, null, 50);
        _tLanguageLabel.transform.position = iconLanguage.transform.position + new Vector3(-18, 30, -50);
        // The language row always shows the current language's translated name and frame 1,
        // because there is no on/off state to read. Tapping it opens the language screen.
        _tLanguageLabel.setString(GE_CopyDeck.LanguageTranslated);
        changeTargetFadeColorOnObj(_tLanguageLabel, Color.white);
        iconLanguage.setCurrentFrame(1);
        ScaleTextFitObject(_tLanguageLabel, iconLanguage, 0.75f, 0.35f);

        iconLanguage.baseScale = iconLanguage.transform.localScale;

        toggle = createSprite("gGreyBand");
        toggle.sx = rightBorder * 2 / toggle.w + 0.5f;
        toggle.y = iconLanguage.y;
        toggle.rz = MathLib.degreesToRadians(10);
        toggle.z = iconLanguage.z + 5;
        #endregion
        MGTextField.defaultFont = GE_Assets.instance.currentFont;

        // The restore button is created and positioned but hidden just below, which leaves the
        // support button laid out from the bottom border.
        _restorePurchasesBtn = createLabeledButtonSprite(GE_CopyDeck.RestorePurchases, "gRectangleBtn", new System.Action<MGUIInteraction>(handleRestorePurchases), string.Empty);

        if (!MGDeviceData.isTablet)
        {
            _restorePurchasesBtn.s = 0.75f;
        }
        _restorePurchasesBtn.label.rz = 0;

        // Bottom buttons are placed 35 units above the bottom border, and in landscape they are
        // pushed right to 20 units from the right border.
        _restorePurchasesBtn.y = bottomBorder + _restorePurchasesBtn.h2 + 35f;
        if (Screen.width > Screen.height)
        {
            _restorePurchasesBtn.x = rightBorder - _restorePurchasesBtn.w2 - 20f;
        }
        if (!MGIAP.isStoreReady || !NetChecker.Instance.isNetVerified())
        {
            _restorePurchasesBtn.visible = false;
        }

        _restorePurchasesBtn.visible = false;

        MGButton supportBtn = createLabeledSprite("gRectangleBtn", GE_CopyDeck.Support);
        setObjectInteraction(supportBtn, new System.Action<MGUIInteraction>(handleSupport), MGUIInteraction.interactionPhase.all, 2);

        if (!MGDeviceData.isTablet)
        {
            supportBtn.s = 0.75f;
        }
        supportBtn.label.rz = 0;

        // Support goes above the restore button when that button is visible, and otherwise sits
        // directly at the bottom border.
        if (_restorePurchasesBtn != null && _restorePurchasesBtn.visible)
        {
            supportBtn.y = _restorePurchasesBtn.y + _restorePurchasesBtn.h2 + supportBtn.h2 + 35f;
        }
        else
        {
            supportBtn.y = bottomBorder + supportBtn.h2 + 35f;
        }
        if (Screen.width > Screen.height)
        {
            supportBtn.x = rightBorder - supportBtn.w2 - 20f;
        }
        supportBtn.baseScale = supportBtn.transform.localScale;

        MGButton enterCodeBtn = createLabeledSprite("gRectangleBtn", GE_CopyDeck.EnterCode);
        setObjectInteraction(enterCodeBtn, new System.Action<MGUIInteraction>(handleCarCodeClick), MGUIInteraction.interactionPhase.all, 2);

        if (!MGDeviceData.isTablet)
        {
            enterCodeBtn.s = 0.75f;
        }

        enterCodeBtn.label.rz = 0;
        
        // The enter-code button stacks one support-button height plus 35 units above support.
        enterCodeBtn.y = supportBtn.y + supportBtn.h2 + supportBtn.h2 + 35f;
        if (Screen.width > Screen.height)
        {
            enterCodeBtn.x = rightBorder - enterCodeBtn.w2 - 20f;
        }
        enterCodeBtn.baseScale = enterCodeBtn.transform.localScale;

        // The remove-ads button exists only while "gopremium" has not been bought. Otherwise
        // _removeAdsBtn stays null, which is why every later use checks for null.
        if (!GE_GameSettings.hasPurchasediAP("gopremium"))
        {
            // The text is lowercased first because ToTitleCase leaves all-capital words unchanged.
            // For example, "REMOVE ADS" becomes "Remove Ads".
            _removeAdsBtn = createLabeledSprite("gRectangleBtn", System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(GE_CopyDeck.RemoveAds.ToLower()));
            setObjectInteraction(_removeAdsBtn, new System.Action<MGUIInteraction>(handleRemoveAds), MGUIInteraction.interactionPhase.all, 2);
            if (!MGDeviceData.isTablet)
            {
                _removeAdsBtn.s = 0.75f;
            }
            _removeAdsBtn.label.rz = 0;
            if (enterCodeBtn.visible)
            {
                _removeAdsBtn.y = enterCodeBtn.y + enterCodeBtn.h2 + enterCodeBtn.h2 + 35f;
            }
            else
            {
                _removeAdsBtn.y = supportBtn.y + supportBtn.h2 + supportBtn.h2 + 35f;
            }
            if (Screen.width > Screen.height)
            {
                _removeAdsBtn.x = rightBorder - _removeAdsBtn.w2 - 20f;
            }
            _removeAdsBtn.baseScale = _removeAdsBtn.transform.localScale;
        }

        // The remove-ads button is hidden while the store is not ready or the network check has
        // not passed. It is still created, so purchaseCallback can find it.
        if ((!MGIAP.isStoreReady || !NetChecker.Instance.isNetVerified()))
        {
            if (_removeAdsBtn != null)
            {
                _removeAdsBtn.visible = false;
            }
        }
        MGTextField.defaultFont = GE_Assets.instance.currentFont;
    }

    /// <summary>
    /// Opens the support page in the external browser on release and logs the link-out. On press
    /// the button only grows, and it shrinks back if the finger slides off.
    /// </summary>
    void handleSupport(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            Application.OpenURL(@"https://support.example/policy/");
            GE_Analytics.Linkout("support email");
        }
    }

    /// <summary>
    /// On release this opens the device's touch keyboard with empty text. Update then reads it
    /// until it closes and submits the code.
    /// </summary>
    void handleCarCodeClick(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);

            Debug.LogError("LOAD CAR CODES");

            _keyboard = TouchScreenKeyboard.Open(string.Empty);
        }
    }

    void changeSliderVal(MGSliderBar slider, float val)
    {

    }

    void saveSliderVal(MGSliderBar slider, float val)
    {

    }

    /// <summary>
    /// Starts a purchase restore unless a purchase or another restore is already running. It dims
    /// the button to half alpha and subscribes both callbacks before making the request, so a fast
    /// reply is not missed.
    /// </summary>
    void handleRestorePurchases(MGUIInteraction uii = null)
    {
        if (_iapInProgress)
        {
            return;
        }
        if (_waitingForPurchasesRestored)
        {
            return;
        }
        _waitingForPurchasesRestored = true;
        MGMeshUtil.setMeshColor(_restorePurchasesBtn, new Color(1, 1, 1, 0.5f), false, false);
        MGIAP.TransactionComplete += purchaseCallback;
        MGIAP.PurchasesRestored += restorePurchasesCallback;
        GE_Analytics.RestorePurchasesBegin();
        MGIAP.BailRestorePurchases();
    }

    /// <summary>
    /// Always clears the restore flag and restores full alpha. It unsubscribes itself only on
    /// failed or restored, so any other state leaves it listening for a later reply.
    /// </summary>
    public void restorePurchasesCallback(IAP_GENERIC_STATE inState, string msg)
    {
        _waitingForPurchasesRestored = false;
        MGMeshUtil.setMeshColor(_restorePurchasesBtn, new Color(1, 1, 1, 1), false, false);
        GE_Analytics.RestorePurchasesCallback(inState.ToString());

        switch (inState)
        {
            case IAP_GENERIC_STATE.failed:
                MGIAP.PurchasesRestored -= restorePurchasesCallback;
                break;
            case IAP_GENERIC_STATE.restored:
                MGIAP.PurchasesRestored -= restorePurchasesCallback;
                break;
        }
    }

    /// <summary>
    /// On release, checks connectivity first. If offline, it logs and returns without dimming or
    /// setting any flag, so the player can simply try again.
    /// </summary>
    void handleRemoveAds(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 1, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            if (!NetChecker.Instance.isNetVerified())
            {
                Debug.Log("Not connect to internet");
                return;
            }
            else
            {
                if (_iapInProgress)
                {
                    return;
                }
                if (_waitingForPurchasesRestored)
                {
                    return;
                }
                if (_removeAdsBtn != null )
                {
                    MGMeshUtil.setMeshColor(_removeAdsBtn, new Color(1, 1, 1, 0.5f), false, false);
                }
                // The flag is set before the store call, so further taps are ignored until
                // purchaseCallback runs.
                _iapInProgress = true;
                MGIAP.TransactionComplete += purchaseCallback;
                MGIAP.BailPurchaseItem("gopremium");
                GE_Analytics.PurchaseBegin("gopremium");
            }
        }
    }

    /// <summary>
    /// Handles the store's reply. It removes itself from TransactionComplete only on failed or
    /// succeeded, and on success it destroys the remove-ads button. For every state it brings the
    /// button back to full alpha and clears _iapInProgress.
    /// </summary>
    public void purchaseCallback(IAP_GENERIC_STATE inState, string productID)
    {
        switch (inState)
        {
            case IAP_GENERIC_STATE.failed:
                MGIAP.TransactionComplete -= purchaseCallback;
                break;
            case IAP_GENERIC_STATE.succeeded:
                GE_GameSettings.setItemPurchaseded(productID);

                MGIAP.TransactionComplete -= purchaseCallback;
                GE_GameSettings.setItemPurchaseded(productID);
                if (_removeAdsBtn != null)
                {
                    _removeAdsBtn.destruct();
                }
                break;
            case IAP_GENERIC_STATE.restored:
                GE_GameSettings.setItemPurchaseded(productID);
                break;
            case IAP_GENERIC_STATE.deferred:
                //deferred means the purchase was done but is not approved, potentailly this could take hours or days.
                Debug.Log("pending purchase -- handle deferred callback");
                _waitingForPurchaseApproval = true;
                break;
        }
        if (_removeAdsBtn != null)
        {
            MGMeshUtil.setMeshColor(_removeAdsBtn, new Color(1, 1, 1, 1), false, false);
        }
        _iapInProgress = false;
    }

    /// <summary>
    /// Replays the tutorial track, but only for players who have already played it once.
    /// </summary>
    void handleSecretTutorial(MGUIInteraction uii = null)
    {
        if(GE_GameSettings.hasPlayedTutorial)
        {
            GE_Main.instance.startLevel(Tracks.tutorial);
        }
    }

    /// <summary>
    /// Counts calls and wipes all saved data on the 13th, since the counter must pass 12. It then
    /// starts counting again from zero.
    /// </summary>
    void handleSecretReset(MGUIInteraction uii = null)
    {
        _secretReset++;
        if (_secretReset > 12)
        {
            _secretReset = 0;
            handleResetData();
        }
    }

    /// <summary>
    /// Music toggle. Each release flips "musicOn" between 0 and 1 and updates the label colour and
    /// frame to match.
    /// </summary>
    void handleToggleMusic(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 12f, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            MGSoundManager.instance.playSoundByName("UI_toggle");
            if (MGLocalStorage.getInt("musicOn", 1) > 0)
            {
                MGLocalStorage.setInt("musicOn", 0);
                _tmLabel.setString(GE_CopyDeck.Off);
                _tmLabel.setColor(Color.white);
                uii.parentObj.setCurrentFrame(1);
            }
            else
            {
                MGLocalStorage.setInt("musicOn", 1);
                _tmLabel.setString(GE_CopyDeck.On);
                _tmLabel.setColor(Color.black);
                uii.parentObj.setCurrentFrame(0);
            }
        }

        // This runs on every touch phase, not only on release, so the audio is kept in step with
        // the stored value. Off sets volume to 0 and stops the music. On sets it to 0.6 and
        // restarts the menu loop.
        if (MGLocalStorage.getInt("musicOn", 1) < 1)
        {
            MGSoundManager.instance.ChangeMusicVolume(0);
            MGSoundManager.instance.stopMusic();
        }
        else
        {
            MGSoundManager.instance.ChangeMusicVolume(0.6f);
            MGSoundManager.instance.setMusic("td_menuloop", true);
        }
    }
    
    void handleToggleSFX(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 12f, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            MGSoundManager.instance.playSoundByName("UI_toggle");
            if (MGLocalStorage.getInt("sfxOn", 1) > 0)
            {
                MGLocalStorage.setInt("sfxOn", 0);
                _tsfxLabel.setString(GE_CopyDeck.Off);
                _tsfxLabel.setColor(Color.white);
                uii.parentObj.setCurrentFrame(1);
            }
            else
            {
                MGLocalStorage.setInt("sfxOn", 1);
                _tsfxLabel.setString(GE_CopyDeck.On);
                _tsfxLabel.setColor(Color.black);
                uii.parentObj.setCurrentFrame(0);
            }
        }

        // As with music, this runs on every phase. Sound volume is either 0 or 1 depending on the
        // stored "sfxOn".
        if (MGLocalStorage.getInt("sfxOn", 1) < 1)
        {
            MGSoundManager.instance.ChangeVolume(0);
        }
        else
        {
            MGSoundManager.instance.ChangeVolume(1f);
        }
    }

    void handleToggleControlFlip(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 12f, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            MGSoundManager.instance.playSoundByName("UI_toggle");
            // Flips the stored value between 0 and 1, then reads it back to pick the label. A
            // stored 1 shows Off, and 0 shows On.
            MGLocalStorage.setInt("invertSteer", MGLocalStorage.getInt("invertSteer", 1) > 0 ? 0 : 1);
            if (MGLocalStorage.getInt("invertSteer", 1) > 0)
            {
                _tctrlLabel.setString(GE_CopyDeck.Off);
                _tctrlLabel.setColor(Color.white);
                uii.parentObj.setCurrentFrame(1);
            }
            else
            {
                _tctrlLabel.setString(GE_CopyDeck.On);
                _tctrlLabel.setColor(Color.black);
                uii.parentObj.setCurrentFrame(0);
            }
        }
    }

    void handleToggleQuality(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 12f, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            MGSoundManager.instance.playSoundByName("UI_toggle");
            
            // Steps through the levels in order 0, 1, 2 and back to 0, which is High, then Medium,
            // then Low, then High again. For example, level 2 plus 1 is 3, and 3 mod 3 gives 0.
            int lvl = GE_GameSettings.performanceLevel + 1;
            lvl %= 3;

            GE_GameSettings.SetPerformanceLevel(lvl);

            // The level is read back after SetPerformanceLevel, so the label matches whatever
            // value the settings actually kept.
            switch (GE_GameSettings.performanceLevel)
            {
                case GE_GameSettings.PERFORMANCE_LOW:
                    _tQualityLabel.setString(GE_CopyDeck.GraphicsQualityLow);
                    _tQualityLabel.setColor(Color.black);
                    uii.parentObj.setCurrentFrame(0);
                    break;
                case GE_GameSettings.PERFORMANCE_MED:
                    _tQualityLabel.setString(GE_CopyDeck.GraphicsQualityMed);
                    _tQualityLabel.setColor(Color.black);
                    uii.parentObj.setCurrentFrame(0);
                    break;
                case GE_GameSettings.PERFORMANCE_HIGH:
                    _tQualityLabel.setString(GE_CopyDeck.GraphicsQualityHigh);
                    _tQualityLabel.setColor(Color.black);
                    uii.parentObj.setCurrentFrame(0);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Reacts only to release, so unlike the other rows there is no press animation.
    /// </summary>
    void handleToggleLanguage(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            MGMenuSystem.instance.openUIScreen<UI_Screen_Languages>();
        }
    }

    /// <summary>
    /// Deletes everything in both local storage and PlayerPrefs and resets the two reward anchor
    /// points. It then closes and reopens the screen, so every toggle is rebuilt from default
    /// values.
    /// </summary>
    void handleResetData(MGUIInteraction uii = null)
    {
        MGLocalStorage.deleteAll();

        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        GE_GameSettings.resetShareCoinsAnchorPoint();
        GE_GameSettings.resetFreebieAnchorPoint();
        closeScreen();
        openScreen();
    }

    public override void closeScreen()
    {
        base.closeScreen();
    }

    /// <summary>
    /// A null interaction, which happens when this is called without a touch, goes straight to the
    /// main menu. With a touch, only release navigates, while press and slide-off only animate the
    /// button.
    /// </summary>
    protected override void handleBack(MGUIInteraction uii = null)
    {
        if (uii != null)
        {
            if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
            {
                StartCoroutine(ScaleBtn(uii.parentObj, 1, 1.3f));
            }
            if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
            {
                ScaleToBase(uii.parentObj);
            }
            if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
            {
                MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>();
            }
        }
        else
        {
            MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>();
        }
    }

    /// <summary>
    /// Runs the base handling but always returns false, whatever the base returns.
    /// </summary>
    public override bool handleUp(int tID, Vector3 tPosition)
    {
        base.handleUp(tID, tPosition);

        return false;
    }
    public override void Update()
    {
        base.Update();

        // Pressing the D key submits a fixed unlock code, with no keyboard needed.
        if (Input.GetKeyDown(KeyCode.D))
        {
            EnteredUnlockCode("mrmaNgO");
        }
        //check code enter
        if (_keyboard != null)
        {
            // While the keyboard is open, its text is copied every frame. After it closes with
            // done, the last copied text is submitted once, because EnteredUnlockCode clears
            // _hasEnteredCode.
            if (_keyboard.active)
            {
                _enteredCode = _keyboard.text;
                _hasEnteredCode = true;
            }
            else if (_keyboard.done)
            {
                if (_hasEnteredCode)
                {
                    EnteredUnlockCode(_enteredCode);
                }
            }
        }
    }

    /// <summary>
    /// "resetdata" and "tutorial" run their actions, but the code is still passed to TryUnlockCar
    /// afterwards. A non-null result is the car to select, and it opens the car loading screen with
    /// that car.
    /// </summary>
    public void EnteredUnlockCode(string code)
    {
        if (code == "resetdata")
        {
            handleResetData();
        }
        if (code == "tutorial")
        {
            GE_Main.instance.startLevel(Tracks.tutorial);
        }

        _hasEnteredCode = false;
        string unlock = GE_GameSettings.TryUnlockCar(code);
        if (unlock != null)
        {
            //reset selection
            GE_GameSettings.selectedCar = unlock;
            //go to unlock screen
            MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>(unlock);
        }
    }
}
