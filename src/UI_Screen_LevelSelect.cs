/*
 * Builds and runs the track-selection screen. It shows the selected car in a 3D preview with its
 * own camera, a free-car countdown, and a vertical scrolling column of track banners. Each banner
 * is playable, locked behind a distance total, or the timed bonus track. createScreenArrangement
 * drives the build and calls createTrackBanner for each listed track, which adds score, lock or
 * countdown details and registers leaderboard text fields that DisplayScores fills later. Touch
 * handlers record drag deltas and a running drag total, which Update applies to the scroll
 * container every frame; the drag total also lets button handlers ignore a release that ends a
 * drag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensionMethods;

public class UI_Screen_LevelSelect : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Track banners keyed by track id. The count sets which banners get the second slam argument,
    /// the restored scroll position and the scroll limit. It is filled with Add, so a repeated
    /// track id throws.
    /// </summary>
    Dictionary<string, MGBaseObject> _levelButtons = new Dictionary<string, MGBaseObject>();

    /// <summary>
    /// Trophy icons and score texts made by addLevelInfo; the next createScreenArrangement
    /// destructs them before rebuilding.
    /// </summary>
    List<MGBaseObject> _subButtonsCurrent = new List<MGBaseObject>();

    /// <summary>
    /// Leaderboard text fields keyed by the leaderboard type's ToString() name. addLevelInfo
    /// registers all six dictionaries together with empty text, and DisplayScores writes into them.
    /// </summary>
    Dictionary<string, MGTextField> _allTimeBestTitle = new Dictionary<string, MGTextField>();
    Dictionary<string, MGTextField> _allTimeBest = new Dictionary<string, MGTextField>();
    Dictionary<string, MGTextField> _allTimeBestName = new Dictionary<string, MGTextField>();

    Dictionary<string, MGTextField> _dailyBestTitle = new Dictionary<string, MGTextField>();
    Dictionary<string, MGTextField> _dailyBest = new Dictionary<string, MGTextField>();
    Dictionary<string, MGTextField> _dailyBestName = new Dictionary<string, MGTextField>();

    MGBaseObject _selectedTrack = null;

    Transform scrollContainer;

    MGBaseObject _carCam;
    GE_Assets _assets { get { return GE_Assets.instance; } }

    /// <summary>
    /// Created only when locked normal cars remain and the timer status is ok; Update runs the
    /// countdown only while _timeDisplay is not null.
    /// </summary>
    MGTextField _newCarDisplay;
    MGTextField _timeDisplay;

    /// <summary>
    /// Y position for the next banner. It starts at topBorder - 490 and drops by each banner's
    /// height minus 2, so neighbouring banners overlap by 2 units.
    /// </summary>
    float _bannerYStack = 0;


    /// <summary>
    /// Masked copies keyed by the original shared material, so renderers that share a material also
    /// share one masked copy. The cache is created only once and persists across rebuilds.
    /// </summary>
    Dictionary<Material, Material> maskMaterials;

    /// <summary>
    /// Static, so it outlives rebuilds of this screen. handleLevelStart sets it and
    /// createTrackBanner compares against it to scroll back to that track.
    /// </summary>
    public static DataTypes.Tracks lastLevelPlayed;

    #region Scrolling
    /// <summary>
    /// Vertical offset of the scroll container, clamped each Update to the range from
    /// _minScrollAmount to _maxScrollAmount.
    /// </summary>
    float _scrollAmount = 0;

    float _maxScrollAmount = 0;
    float _minScrollAmount = 0;

    /// <summary>
    /// Momentum used after release. handleMoved smooths drag deltas into it, Update adds it while
    /// no finger is down, and it decays by 0.98 per frame.
    /// </summary>
    float _scrollFalloff = 0;

    bool _scrollEngaged = false;

    Vector3 _lastDragPos;

    Vector3 _currentDragDiff;

    /// <summary>
    /// Adds 5 times each vertical move. The handlers treat a total above 10 as a drag and ignore
    /// the release: a 2-unit move gives exactly 10 and still counts as a tap, while 3 units gives
    /// 15 and does not.
    /// </summary>
    float _dragTotal = 0f;

    #endregion

    #region Renlato

    /// <summary>
    /// Countdown text on the bonus banner, rewritten every frame by Update.
    /// </summary>
    private MGTextField _renlatoTimeLabel = null;

    /// <summary>
    /// Availability seen on the previous frame, compared by CheckRenlatoUnlock.
    /// </summary>
    private bool _lastRenlatoUnlockState = false;

    #endregion
    public override void init()
    {
        base.init();

        GE_Assets.instance.getNumNormalLockedCars();

        // Stores the starting state so that CheckRenlatoUnlock rebuilds only when the state
        // actually changes.
        _lastRenlatoUnlockState = GE_GameSettings.isRenlatoAvailable;
    }

    protected override void createScreenArrangement()
    {
        //a track unlocked since the last check opens its notice in place of this screen
        if (GE_GameSettings.CheckIsLevelUnlocked())
            return;

        // The base arrangement is built first, and everything below is added on top of it.
        base.createScreenArrangement();

        // Removes the previous build's score objects; the null check skips entries that are
        // already gone.
        foreach (MGBaseObject uIObj in _subButtonsCurrent)
        {
            if (uIObj != null)
                uIObj.destruct();
        }

        #region create car

        Transform go = null;

        // Maps the selected car id to an index, then to a prefab name, and loads it from the
        // Resources "cars/" folder. Resources.Load returns null when nothing matches.
        go = Resources.Load<Transform>("cars/" + GE_Assets.instance.carPrefabNames[GE_Assets.instance.carIDToIndDict[GE_GameSettings.selectedCar]]);


        // Without a prefab there is nothing to preview, so the method opens the car-select loader
        // and stops building the rest of the screen.
        if (go == null)
        {
            Debug.LogError("### selected car could not be found, returning to car selector");
            MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>(customInputVal);
            return;
        }


        GE_PlayerCar playerCar = createObj<GE_PlayerCar>(go);
        playerCar.transform.recursiveLayerChange("carUI");

        GE_InvisCollider invisCollider = playerCar.gameObject.GetComponent<GE_InvisCollider>();

        Destroy(invisCollider);
        playerCar.isInUI = true;
        // The offsets come from the car's own tuning values. For example, uiNameShiftInLS of 40
        // gives x = leftBorder + 130.
        playerCar.x = leftBorder + 120f + playerCar.uiNameShiftInLS * 0.25f;
        playerCar.y = topBorder - 230f + playerCar.carSelectYOffset / 4.4f;
        playerCar.z = -210;


        playerCar.s = 47f * playerCar.carSelectScale;
        playerCar.ry = 2.3f;
        playerCar.rx = 0.01f;

        playerCar.basePivot.transform.localPosition = Vector3.zero;

        if (playerCar.carDataID == Data.Cars.WongMobile)
        {
            playerCar.ry += Mathf.PI;
        }

        #endregion

        #region create name, gold carType, price

        // Camera depth. On landscape screens it is scaled by height/width: 1920x1080 gives 0.5625,
        // and -1130 becomes about -635.6, bringing the camera closer.
        float baseY = -1130f;

        if (Screen.width > Screen.height)
        {

            float asp = (float)Screen.height / (float)Screen.width;

            baseY *= asp;
        }

        _carCam = createObj(_assets.carCam);
        _carCam.z = baseY;
        _carCam.y = topBorder - 100;

        // This aim is temporary: the later LookAt at the origin sets the final orientation, and
        // the x and y shifts after it move the camera without re-aiming it.
        _carCam.transform.LookAt(playerCar.transform);

        Camera cc = _carCam.gameObject.GetComponent<Camera>();
        cc.fieldOfView = 60f;

        // An invisible hit area over the car. The colour and max alpha are zero, but it still
        // routes touches to handleCarPress.
        MGBaseObject btnBase = createSprite("gBtnPlayIcon", null);
        btnBase.s = 0.9f;
        btnBase.x = playerCar.x;
        btnBase.y = playerCar.y;
        btnBase.z -= 125f;
        btnBase.setMeshColor(new Color(1f, 0, 0f, 0f));
        changeMaxAlphaOnObj(btnBase, 0f);
        setObjectInteraction(btnBase, handleCarPress, MGUIInteraction.interactionPhase.all, 1.4f, string.Empty, -1);

        MGTextField carName = createText(playerCar.carDisplayName, MGTextField.hAlign.left, MGTextField.vAlign.center, _assets.color_UI_gold, _assets.englishFont, 42);
        carName.transform.position = playerCar.transform.position + slantForward * (220f + playerCar.uiNameShiftInLS);

        _carCam.y -= 50f;
        _carCam.transform.LookAt(Vector3.zero);
        _carCam.x -= 135f;
        _carCam.y += 60f;

        // If the car lands less than 100 pixels from the left edge, it is pushed along
        // slantForward by the shortfall. A screen x of 40 clamps to -60, so it moves 60. At 100 or
        // more it does not move, and the push is capped at 100.
        Vector3 defaultScreenPos = cc.WorldToScreenPoint(playerCar.transform.position);

        playerCar.transform.position += slantForward * Mathf.Abs(Mathf.Clamp(defaultScreenPos.x - 100, -100, 0f));

        #endregion

        #region create free car count
        if (_assets.getNumNormalLockedCars() > 0 && GE_Timer.instance.statusOk())
        {
            _newCarDisplay = createText(GE_CopyDeck.FreeCar, MGTextField.hAlign.center, MGTextField.vAlign.center, _assets.color_UI_gold, _assets.currentFont, 24);

            _newCarDisplay.transform.rotation = Quaternion.identity;

            _newCarDisplay.y = topBorder - _newCarDisplay.h2 - 16f;

            _timeDisplay = createText(GE_CopyDeck.Available, MGTextField.hAlign.center, MGTextField.vAlign.center, null, _assets.currentFont, 24);

            _timeDisplay.transform.rotation = Quaternion.identity;

            _timeDisplay.y = _newCarDisplay.y;
            // The timer hugs the right border with a 16-unit margin, and the label sits 5 units to
            // its left, both measured by half-widths.
            _timeDisplay.x = rightBorder - _timeDisplay.w2 - 16f;

            _newCarDisplay.x = _timeDisplay.x - _timeDisplay.w2 - _newCarDisplay.w2 - 5f;

        }
        #endregion

        // Emptied so that addLevelInfo refills from zero. Clearing _levelButtons lets the Add
        // calls in createTrackBanner succeed on a rebuild.
        _subButtonsCurrent.Clear();
        _levelButtons.Clear();

        _subButtonsCurrent.Clear();

        createBackBtn();

        _bannerYStack = topBorder - 490f;

        // Banners are parented to this container, so moving its local y scrolls them all together.
        scrollContainer = createObj("Scroller").transform;
        scrollContainer.localPosition = Vector3.zero;

        MGBaseObject comingSoonBanner = createSprite("gGKBanner");

        comingSoonBanner.s = 10f;
        comingSoonBanner.lx = 0f;
        comingSoonBanner.ly = _bannerYStack + comingSoonBanner.h2 + comingSoonBanner.baseH * 0.5f + 40f;

        comingSoonBanner.transform.localRotation = Quaternion.Euler(0, 0, 10f);
        comingSoonBanner.GetComponent<Renderer>().sharedMaterial = _assets.mat_mask;

        // Only tracks marked showInLevelSelect get a banner, and the one with id "renlato" is
        // built as the bonus track. The index i becomes the interaction value that
        // handleLevelStart uses to index Data.Tracks.
        for (int i = 0; i < Data.Tracks.Length; i++)
        {
            if (Data.Tracks[i].showInLevelSelect)
                createTrackBanner(Data.Tracks[i], i, Data.Tracks[i].id == "renlato");
        }


        // Scroll limit: (banner count + 2) times the "gymkhana" banner height, minus the screen
        // height. With 6 banners of height 200 and a height of 1136, the limit is 1600 - 1136 =
        // 464. If no banner has that id, the lookup throws KeyNotFoundException.
        _maxScrollAmount = (_levelButtons.Count + 2) * _levelButtons["gymkhana"].h - height;

        // Scrolling starts at 70 and cannot go below it.
        _minScrollAmount = 70;

        _scrollAmount = 70;

        scrollContainer.transform.localPosition = new Vector3(0f, _scrollAmount, 0f);

        if (maskMaterials == null)
            maskMaterials = new Dictionary<Material, Material>();

        //mask the banners, replacing the shader
        foreach (MeshRenderer mr in scrollContainer.GetComponentsInChildren<MeshRenderer>(true))
        {
            // Reading mr.material gives a per-renderer copy. Its shader is swapped for the masked
            // one and the copy is then shared by every renderer that used the same original.
            Material og = mr.sharedMaterial;

            if (!maskMaterials.ContainsKey(og))
            {
                maskMaterials.Add(og, mr.material);
                maskMaterials[og].shader = _assets.maskedUiShader;
            }

            mr.sharedMaterial = maskMaterials[og];
        }

        //mask all the text
        foreach (MGTextField t in scrollContainer.GetComponentsInChildren<MGTextField>(true))
        {
            // Text uses the masked text material, so it is clipped the same way as the banners.
            t.uMaterial = _assets.mat_maskText;
        }
    }

    /// <summary>
    /// Builds one banner at _bannerYStack with its title, then picks one of three layouts
    /// (unlocked, bonus or locked), registers the banner and advances the stack.
    /// </summary>
    void createTrackBanner(DataTypes.Tracks track, int trackNum, bool isBonus = false)
    {
        float banner2TextRatio = 0.85f;

        // The last argument is 1 for the first five banners (count 0 to 4) and 0 from the sixth
        // onward.
        MGBaseObject trackBanner = addHorizontalSlamItem(track.bannerName, new Vector3(0f, _bannerYStack - 36f, 0), -1f, _levelButtons.Count >= 5 ? 0f : 1f);
        trackBanner.transform.parent = scrollContainer;

        // Stretches the banner to 1.5 times twice rightBorder, whatever its sprite width.
        trackBanner.sx = rightBorder * 2f / trackBanner.w * 1.5f;
        trackBanner.sy = banner2TextRatio;

        MGTextField levelTitle = createText(Data.copy[track.levelNameCopy].copy, MGTextField.hAlign.left, MGTextField.vAlign.center, Color.white, null, 0, rightBorder * 2f);

        // The frame height given to containTextInFrame is 2.5 times the title's height.
        float titleSpace = levelTitle.h * 2.5f;

        levelTitle.uText.alignment = TextAnchor.LowerLeft;

        levelTitle.transform.SetParent(trackBanner.transform);
        levelTitle.lx = leftBorder * 0.95f / trackBanner.sx + 10f;
        levelTitle.ly = 46f;
        levelTitle.lz = -250;

        trackBanner.title = levelTitle;

        containTextInFrame(levelTitle, rightBorder * 1.35f, titleSpace);

        // Counters the parent's uneven scale. With sx 3 and sy 0.85, the ratio is about 0.283, so
        // the title's y scale grows about 3.53 times.
        levelTitle.sy /= (trackBanner.sy / trackBanner.sx);

        UnityEngine.UI.Shadow s = levelTitle.gameObject.AddComponent<UnityEngine.UI.Shadow>();

        s.effectColor = new Color(0, 0, 0, 0.5f);
        s.effectDistance = new Vector2(2.5f, -4f);

        //track unlocked case
        if (track.unlockDistance == 0 || GE_GameSettings.totalDistanceAdjusted >= track.unlockDistance || MGLocalStorage.getInt("specialUnlock_"+track.id, 0) == 1)
        {
            if (!isBonus)
            {
                addLevelInfo(trackBanner, track, levelTitle);

                setObjectInteraction(trackBanner, handleLevelStart, MGUIInteraction.interactionPhase.all, 1f, string.Empty, trackNum);
            }
            //this is for the bonus track
            else
            {
                // While the bonus track is unavailable, its banner gets no interaction, so tapping
                // does nothing. addRenlatoLevelInfo still shows the time until unlock.
                if(!GE_GameSettings.isRenlatoAvailable)
                {
                    trackBanner.GetComponent<Renderer>().material.SetFloat("_Overexpose", -0.75f);
                    removeFromOverexposureList(trackBanner);
                }
                else
                {
                    setObjectInteraction(trackBanner, handleLevelStart, MGUIInteraction.interactionPhase.all, 1f, string.Empty, trackNum);
                }

                addRenlatoLevelInfo(trackBanner, track, _bannerYStack, levelTitle);
            }
        }
        //track is locked, show required distance
        else
        {
            createDistanceRequiredLockText(trackBanner.transform, _bannerYStack, levelTitle, track.unlockDistance);

            // Locked banners get the same _Overexpose value and overexposure-list removal as the
            // unavailable bonus banner.
            trackBanner.GetComponent<Renderer>().material.SetFloat("_Overexpose", -0.75f);
            removeFromOverexposureList(trackBanner);
        }

        _bannerYStack -= trackBanner.h - 2f;

        _levelButtons.Add(track.id, trackBanner);

        // Records the banner's final scale after stretching as its baseScale.
        trackBanner.baseScale = trackBanner.transform.localScale;

        // Scrolls back to the last played track: (count - 2) times the banner height. For the 4th
        // banner with height 200, that is 400.
        if (lastLevelPlayed == track)
        {
            _scrollAmount = (_levelButtons.Count - 2) * trackBanner.h;
        }
    }

    /// <summary>
    /// Lays out a lock icon, a grey label and a gold "current / required" distance in a row along
    /// slantForward, 50 units below yStack. The texts are placed in world space first and then
    /// parented to the banner. The "n0" format adds group separators, so 25000 shows as "25,000" in
    /// cultures that use commas.
    /// </summary>
    void createDistanceRequiredLockText(Transform trackBanner, float yStack, MGTextField levelTitle, int dist)
    {
        MGBaseObject lockIcon = createSprite("gLockIcon");
        lockIcon.transform.SetParent(trackBanner);
        lockIcon.s = 0.33f;
        lockIcon.y = yStack - 50f;
        lockIcon.lx = levelTitle.lx;

        //level title
        MGTextField unlockText = createText(GE_CopyDeck.DistanceRequired, MGTextField.hAlign.left, MGTextField.vAlign.center, new Color(0.6f, 0.6f, 0.6f, 0.6f), null, 24);
        unlockText.uText.alignment = TextAnchor.MiddleLeft;

        unlockText.y = yStack - 50f;

        unlockText.transform.position = lockIcon.transform.position + slantForward * (lockIcon.w + 10f);

        MGTextField distTextField = createText(GE_GameSettings.totalDistanceDisplay + " / " + dist.ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, _assets.color_UI_gold, _assets.englishFont, 24);
        distTextField.uText.alignment = TextAnchor.MiddleLeft;

        distTextField.y = yStack - 50f;

        distTextField.transform.position = unlockText.transform.position + slantForward * (unlockText.w + 15f);

        distTextField.transform.SetParent(trackBanner);
        unlockText.transform.SetParent(trackBanner);
    }

    public override void openScreen()
    {
        base.openScreen();

        // While the stored flag is 1, every open of this screen calls unlockCar("Stallion").
        if(MGLocalStorage.getInt("twitterSafeGuard", 0) == 1)
        {
            GE_GameSettings.unlockCar("Stallion");
        }



        // The only effect here is a log line when leaderboards were refreshed within 60 seconds;
        // any exception from the services is logged by message instead of being thrown.
        try
        {
            if (MGGameServices.TimeSinceLeaderboardRefresh <= 60f)
            {
                Debug.Log(new System.Object[]
                {
                    "Leaderboards Refreshed in last 60 seconds, so cancelling refresh."
                });
            }
        }
        catch (Exception ex)
        {
            Debug.Log(new System.Object[]
            {
                ex.Message
            });
        }
    }

    public override void closeScreen()
    {
        base.closeScreen();
    }

    /// <summary>
    /// A null interaction goes straight to the main menu. A touch grows the button on down,
    /// restores it when the finger slides off, and navigates on release. This handler has no drag
    /// check.
    /// </summary>
    protected override void handleBack(MGUIInteraction uii)
    {
        if (uii != null)
        {
            if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
            {
                StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1.3f));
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
    /// Only a release that was not part of a drag opens the car-select loader.
    /// </summary>
    void handleCarPress(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (_dragTotal > 10)
                return;

            MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>(customInputVal);
        }
    }

    /// <summary>
    /// Puts a trophy and the player's record under pinObj, then, if game services are ready, six
    /// empty leaderboard fields in two columns (daily at lx 20, all-time at lx 300) and three rows
    /// (ly 51, -14, -82). The record shown is the distance record divided by 10 and rounded: 12347
    /// becomes 1234.7, then 1235, displayed as "1,235".
    /// </summary>
    void addLevelInfo(MGBaseObject parentObj, DataTypes.Tracks track, MGBaseObject pinObj)
    {
        Color textColor = Color.white;

        MGBaseObject scoreIcon = createSprite("gIconTrophy");
        scoreIcon.transform.SetParent(parentObj.transform);
        scoreIcon.s = 0.3f;
        scoreIcon.lx = pinObj.lx + scoreIcon.w2;
        scoreIcon.ly = pinObj.ly - pinObj.h2 - 60f;
        scoreIcon.z -= 10f;

        _subButtonsCurrent.Add(scoreIcon);

        //score displayed
        MGTextField scoreText = createText(Mathf.Round(GE_GameSettings.getDistanceRecord(track) / 10f).ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, _assets.englishFont, 58);
        scoreText.transform.SetParent(parentObj.transform);

        scoreText.uText.alignment = TextAnchor.MiddleLeft;
        scoreText.lx = pinObj.lx + 80;
        scoreText.ly = pinObj.ly - pinObj.h2 - scoreText.h2 - 15f;
        scoreText.lz -= 60;

        UnityEngine.UI.Shadow s = scoreText.gameObject.AddComponent<UnityEngine.UI.Shadow>();

        s.effectColor = new Color(0, 0, 0, 0.5f);
        s.effectDistance = new Vector2(2.5f, -4f);

        _subButtonsCurrent.Add(scoreText);

        //if the leaderboards are available, show that information
        if (MGGameServices.isReady)
        {
            //Daily title
            MGTextField dailyTitle = createText(string.Empty, MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, null, 34);
            dailyTitle.transform.SetParent(parentObj.transform);

            dailyTitle.uText.alignment = TextAnchor.MiddleLeft;
            dailyTitle.lx = 20f;
            dailyTitle.ly = 51f;
            dailyTitle.lz = -63;

            containTextInFrame(dailyTitle, rightBorder * 0.42f, dailyTitle.h);

            s = dailyTitle.gameObject.AddComponent<UnityEngine.UI.Shadow>();

            s.effectColor = new Color(0, 0, 0, 0.5f);
            s.effectDistance = new Vector2(2.5f, -4f);

            //Daily score
            MGTextField dailyText = createText(string.Empty, MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, _assets.englishFont, 36);
            dailyText.transform.SetParent(parentObj.transform);

            dailyText.uText.alignment = TextAnchor.MiddleLeft;
            dailyText.lx = 20f;
            dailyText.ly = -14f;
            dailyText.lz = -63;

            s = dailyText.gameObject.AddComponent<UnityEngine.UI.Shadow>();

            s.effectColor = new Color(0, 0, 0, 0.5f);
            s.effectDistance = new Vector2(2.5f, -4f);

            //Daily name
            MGTextField dailyName = createText(string.Empty, MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, _assets.englishFont, 24);
            dailyName.transform.SetParent(parentObj.transform);

            dailyName.uText.alignment = TextAnchor.MiddleLeft;
            dailyName.lx = 10f;
            dailyName.ly = -82f;
            dailyName.lz = -63;

            s = dailyName.gameObject.AddComponent<UnityEngine.UI.Shadow>();

            s.effectColor = new Color(0, 0, 0, 0.5f);
            s.effectDistance = new Vector2(2.5f, -4f);

            //All time title
            MGTextField allTimeTitle = createText(string.Empty, MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, null, 34);
            allTimeTitle.transform.SetParent(parentObj.transform);

            allTimeTitle.uText.alignment = TextAnchor.MiddleLeft;
            allTimeTitle.lx = 300f;
            allTimeTitle.ly = 51f;
            allTimeTitle.lz = -63;

            containTextInFrame(allTimeTitle, rightBorder * 0.63f, allTimeTitle.h);

            s = allTimeTitle.gameObject.AddComponent<UnityEngine.UI.Shadow>();

            s.effectColor = new Color(0, 0, 0, 0.5f);
            s.effectDistance = new Vector2(2.5f, -4f);

            //All time displayed
            MGTextField allTimeText = createText(string.Empty, MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, _assets.englishFont, 36);
            allTimeText.transform.SetParent(parentObj.transform);

            allTimeText.uText.alignment = TextAnchor.MiddleLeft;
            allTimeText.lx = 300f;
            allTimeText.ly = -14f;
            allTimeText.lz = -63;

            s = allTimeText.gameObject.AddComponent<UnityEngine.UI.Shadow>();

            s.effectColor = new Color(0, 0, 0, 0.5f);
            s.effectDistance = new Vector2(2.5f, -4f);

            //All time name displayed
            MGTextField allTimeName = createText(string.Empty, MGTextField.hAlign.left, MGTextField.vAlign.center, textColor, _assets.englishFont, 24);
            allTimeName.transform.SetParent(parentObj.transform);

            allTimeName.uText.alignment = TextAnchor.MiddleLeft;
            allTimeName.lx = 290f;
            allTimeName.ly = -82f;
            allTimeName.lz = -63;

            s = allTimeName.gameObject.AddComponent<UnityEngine.UI.Shadow>();

            s.effectColor = new Color(0, 0, 0, 0.5f);
            s.effectDistance = new Vector2(2.5f, -4f);

            DataTypes.Leaderboard leaderboardType = Data.leaderboard[track.leaderboardID];

            //associate the data with the leaderboard info
            RepopulateTextEntry(_allTimeBestTitle, leaderboardType, allTimeTitle);
            RepopulateTextEntry(_allTimeBest, leaderboardType, allTimeText);
            RepopulateTextEntry(_allTimeBestName, leaderboardType, allTimeName);

            RepopulateTextEntry(_dailyBestTitle, leaderboardType, dailyTitle);
            RepopulateTextEntry(_dailyBest, leaderboardType, dailyText);
            RepopulateTextEntry(_dailyBestName, leaderboardType, dailyName);
        }
    }

    /// <summary>
    /// RENLATO
    /// </summary>
    /// <param name="banner"></param>
    /// <param name="track"></param>
    void addRenlatoLevelInfo(MGBaseObject banner, DataTypes.Tracks track, float yStack, MGTextField levelTitle)
    {
        if (GE_GameSettings.isRenlatoAvailable)
        {
            //level title
            MGTextField timeRemainingLabel = createText(Data.copy.renlato_TimeRemaining, MGTextField.hAlign.left, MGTextField.vAlign.center, new Color(0.6f, 0.6f, 0.6f, 0.6f), null, 24);
            timeRemainingLabel.transform.SetParent(banner.transform);
            timeRemainingLabel.uText.alignment = TextAnchor.MiddleLeft;
            timeRemainingLabel.y = yStack - 50f;
            timeRemainingLabel.lx = levelTitle.lx;

            _renlatoTimeLabel = createText(GE_GameSettings.renlatoTimeRemainingFormatted, MGTextField.hAlign.left, MGTextField.vAlign.center, _assets.color_UI_gold, _assets.englishFont, 24);
            _renlatoTimeLabel.uText.alignment = TextAnchor.MiddleLeft;
            _renlatoTimeLabel.y = timeRemainingLabel.y;

            _renlatoTimeLabel.transform.position = timeRemainingLabel.transform.position + slantForward * (timeRemainingLabel.w + 10f);

            _renlatoTimeLabel.transform.SetParent(banner.transform);
        }
        else
        {
            MGBaseObject lockIcon = createSprite("gLockIcon");
            lockIcon.transform.SetParent(banner.transform);
            lockIcon.s = 0.33f;
            lockIcon.y = yStack - 50f;
            lockIcon.lx = levelTitle.lx;

            //level title
            MGTextField timeToUnlockLabel = createText(Data.copy.renlato_TimeToUnlock, MGTextField.hAlign.left, MGTextField.vAlign.center, new Color(0.6f, 0.6f, 0.6f, 0.6f), null, 24);
            timeToUnlockLabel.uText.alignment = TextAnchor.MiddleLeft;
            timeToUnlockLabel.y = lockIcon.y;

            timeToUnlockLabel.transform.position = lockIcon.transform.position + slantForward * (lockIcon.w + 10f);

            _renlatoTimeLabel = createText(GE_GameSettings.renlatoTimeToUnlockFormatted, MGTextField.hAlign.left, MGTextField.vAlign.center, _assets.color_UI_gold, _assets.englishFont, 24);
            _renlatoTimeLabel.uText.alignment = TextAnchor.MiddleLeft;
            _renlatoTimeLabel.y = lockIcon.y;

            _renlatoTimeLabel.transform.position = timeToUnlockLabel.transform.position + slantForward * (timeToUnlockLabel.w + 15f);

            _renlatoTimeLabel.transform.SetParent(banner.transform);

            timeToUnlockLabel.transform.SetParent(banner.transform);
        }
    }

    /// <summary>
    /// Makes the same choice as addRenlatoLevelInfo, so the per-frame text matches the text the
    /// label was created with.
    /// </summary>
    string GetRenlatoTime()
    {
        return !GE_GameSettings.isRenlatoAvailable ? GE_GameSettings.renlatoTimeToUnlockFormatted : GE_GameSettings.renlatoTimeRemainingFormatted;
    }

    /// <summary>
    /// Simple helper function to handle textfield update whether a new entry or replacing
    /// </summary>
    void RepopulateTextEntry(Dictionary<string, MGTextField> dictEntry, DataTypes.Leaderboard levelType, MGTextField textField)
    {
        if (!dictEntry.ContainsKey(levelType.ToString()))
        {
            dictEntry.Add(levelType.ToString(), textField);
        }
        else
        {
            dictEntry[levelType.ToString()] = textField;
        }
    }

    /// <summary>
    /// Renlato unlock button
    /// </summary>
    /// <param name="uii"></param>
    void handleSecretUnlock(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (_dragTotal > 10f)
                return;

            GE_GameSettings.addToTotalDistance(10000);

            //reset the renlato unlock time
            DateTime endTime = UnbiasedTime.Instance.Now();

            if (GE_GameSettings.isRenlatoAvailable)
                endTime = endTime.AddMinutes(3.0);

            MGLocalStorage.setString("renlatoUnlockTime", endTime.ToString());

            this.closeScreen();
            this.openScreen();
        }
    }

    /// <summary>
    /// The title grows on down and returns to base on slide-off or release. The release is ignored
    /// after a drag; otherwise it starts the track whose Data.Tracks index is in intVal.
    /// </summary>
    void handleLevelStart(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj.title, 1f, 1f));
        }

        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj.title);
        }

        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj.title);

            if (_dragTotal > 10f)
                return;

            //make sure that renlato is still unlocked, if they're trying to load it
            if(uii.intVal == 1)
            {
                if(GE_GameSettings.isRenlatoAvailable)
                {
                    MGLocalStorage.setInt("renlatoReplays", 0);

                    //keep the effect going everytime the player picks renlato
                    //longer they stay away, the more build up of replay value
                    GE_GameSettings.UpdateRenlatoUnlockTime(false);
                }
                else
                {
                    // Availability can lapse while the screen is open, so an unavailable bonus
                    // track starts nothing.
                    return;
                }
            }

            // Queues the track, clears the stored random-car name, remembers the track for scroll
            // restore, then opens the loading screen.
            GE_Main.instance.pendingLevel = Data.Tracks[uii.intVal];
            MGLocalStorage.setString("randomCarLoaded", string.Empty);
            lastLevelPlayed = GE_Main.instance.pendingLevel;

            MGMenuSystem.instance.openUIScreen<UI_Screen_LevelLoad>();
        }
    }



    public override void Update()
    {
        base.Update();

        // The T and D keys start the tutorial and bonus tracks directly, skipping this screen's
        // checks.
        if (Input.GetKeyDown(KeyCode.T))
            GE_Main.instance.startLevel(Data.Tracks.tutorial);
        if (Input.GetKeyDown(KeyCode.D))
            GE_Main.instance.startLevel(Data.Tracks.renlato);

        //display free car timer
        if(_timeDisplay != null)
        {
            // Formats the countdown as zero-padded hh:mm:ss. TimeSpan.Hours excludes whole days,
            // so 1 day 2 hours shows "02". For example, 3725 seconds shows "01:02:05"; zero or
            // less shows the available text.
            TimeSpan ts = GE_GameSettings.timeTilFreebie;

            if(ts.TotalSeconds > 0)
            {
                string hours = ts.Hours.ToString();
                if (hours.Length < 2)
                    hours = "0" + hours;
                string min = ts.Minutes.ToString();
                if (min.Length < 2)
                    min = "0" + min;
                string sec = ts.Seconds.ToString();
                if (sec.Length < 2)
                    sec = "0" + sec;

                _timeDisplay.setString(hours + ":" + min + ":" + sec);
            }
            else
            {
                _timeDisplay.setString(GE_CopyDeck.Available);
            }
        }

        //Update Renlato time remaining
        if(_renlatoTimeLabel != null)
        {
            _renlatoTimeLabel.setString(GetRenlatoTime());
        }

        // This can close and reopen the screen partway through Update; the scroll step below still
        // runs afterward.
        CheckRenlatoUnlock();

        // While a finger is down, the last move delta is added each frame; after release, the
        // decaying momentum is added instead.
        if (_scrollEngaged)
        {
            _scrollAmount += _currentDragDiff.y;
        }
        else
        {
            _scrollAmount += _scrollFalloff;
        }

        // handleMoved only fires on movement, so this decay keeps a held-still finger from
        // repeating its last delta at full strength.
        _currentDragDiff *= 0.95f;

        // The max check runs second, so if _maxScrollAmount is below 70 (few banners), the max
        // value wins.
        if (_scrollAmount < _minScrollAmount)
        {
            _scrollAmount = _minScrollAmount;
        }

        if (_scrollAmount > _maxScrollAmount)
        {
            _scrollAmount = _maxScrollAmount;
        }

        scrollContainer.transform.localPosition = new Vector3(0f, _scrollAmount, 0f);

        // Momentum fades geometrically: 10, then 9.8, then 9.604.
        _scrollFalloff *= 0.98f;
    }


    public override bool handleDown(int tID, Vector3 tPosition)
    {
        bool retVal = base.handleDown(tID, tPosition);

        float yOffset = tPosition.y / Screen.height;

        float yDrawn = (yOffset - 0.5f) * (topBorder * 2);

        // Starts a drag-scroll for this touch.
        _scrollEngaged = true;

        // Each touch starts a new tap-versus-drag measurement and drops the last frame's delta and
        // the coast of the last fling.
        _dragTotal = 0f;

        _lastDragPos = tPosition;

        _currentDragDiff = Vector3.zero;

        _scrollFalloff = 0f;

        return retVal;
    }

    /// <summary>
    /// Measures each move against the previous position. The momentum moves halfway toward the
    /// latest delta: starting from 0, a delta of 8 gives 4, and another 8 gives 6. It returns false
    /// whatever the base handler returned.
    /// </summary>
    public override bool handleMoved(Vector3 tVec, int tID, Vector3 tPosition)
    {
        base.handleMoved(tVec, tID, tPosition);

        if (_scrollEngaged)
        {
            _currentDragDiff = tPosition - _lastDragPos;
            _lastDragPos = tPosition;

            _scrollFalloff += (_currentDragDiff.y - _scrollFalloff) * 0.5f;

            _dragTotal += Mathf.Abs(_currentDragDiff.y) * 5f;
        }

        return false;
    }

    public override bool handleUp(int tID, Vector3 tPosition)
    {
        bool retVal = base.handleUp(tID, tPosition);

        // Ending engagement hands the scroll over to the _scrollFalloff momentum in Update.
        _scrollEngaged = false;

        return retVal;
    }

    /// <summary>
    /// For every leaderboard type except none that has registered fields, writes the best player's
    /// name only if the name field is still empty, so each build gets at most one write per type.
    /// The score and title appear only when the name is non-empty; otherwise they are cleared.
    /// Double quotes in the daily name become spaces.
    /// </summary>
    public void DisplayScores()
    {
        foreach(DataTypes.Leaderboard itemType in Data.leaderboard)
        {
            if (itemType == Data.leaderboard.none)
                continue;

            string iType = itemType.ToString();

            //all time
            if (_allTimeBest.ContainsKey(iType))
            {
                // Presence in _allTimeBest implies the name and title entries exist, since
                // addLevelInfo registers all six together.
                string textEntry = _allTimeBestName[iType].uText.text;

                string bestEntryName = MGGameServices.GetAllTimeBestPlayer(itemType);

                string parsedBestEntryName = bestEntryName;

                Debug.Log("BEST: _" + parsedBestEntryName + "_");

                if (textEntry != parsedBestEntryName && textEntry == string.Empty)
                {
                    _allTimeBestName[iType].uText.text = parsedBestEntryName;
                    Debug.Log(bestEntryName);

                    //show the scores
                    if (_allTimeBestName[iType].uText.text != string.Empty)
                    {
                        _allTimeBest[iType].uText.text = string.Empty + MGGameServices.GetAllTimeBest(itemType).ToString("n0");

                        _allTimeBestTitle[iType].uText.text = GE_CopyDeck.AllTime;
                    }
                    else
                    {
                        _allTimeBest[iType].uText.text = string.Empty;
                        _allTimeBestTitle[iType].uText.text = string.Empty;
                    }
                }
            }

            if (_dailyBest.ContainsKey(iType))
            {
                string textEntry = _dailyBestName[iType].uText.text;

                string bestEntryName = string.Empty+ MGGameServices.GetDailyBestPlayer(itemType).Replace('"', ' ');

                string parsedBestEntryName = bestEntryName;

                Debug.Log("BEST: _" + parsedBestEntryName + "_");

                if (textEntry != parsedBestEntryName && textEntry == string.Empty)
                {
                    _dailyBestName[iType].uText.text = string.Empty + MGGameServices.GetDailyBestPlayer(itemType).Replace('"', ' ');

                    //show the scores
                    if (_dailyBestName[iType].uText.text != string.Empty)
                    {
                        _dailyBest[iType].uText.text = string.Empty + MGGameServices.GetDailyBest(itemType).ToString("n0");

                        _dailyBestTitle[iType].uText.text = GE_CopyDeck.Today;
                    }
                    else
                    {
                        _dailyBest[iType].uText.text = string.Empty;
                        _dailyBestTitle[iType].uText.text = string.Empty;
                    }
                }
            }
        }
    }

    #region Renlato Available

    /// <summary>
    /// Stores the new state before reopening, so the reopen does not trigger again on the next
    /// frame.
    /// </summary>
    void CheckRenlatoUnlock()
    {
        bool currentState = GE_GameSettings.isRenlatoAvailable;

        if (_lastRenlatoUnlockState != currentState)
        {
            _lastRenlatoUnlockState = currentState;

            closeScreen();
            openScreen();

        }
    }
    #endregion
}
