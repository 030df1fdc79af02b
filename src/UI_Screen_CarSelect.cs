/*
 * Runs the car-selection screen. It builds a horizontally scrolling row of car models, one
 * CarContainer per car index, and shows the car nearest the center as a large, rotatable model
 * with its name, odometer, color swatches and any unlock or purchase controls. Touches are split
 * by screen height into scroll drags and model-rotation drags. Update turns those drags into eased
 * scroll motion, snaps to the nearest car, loads and unloads models by distance, and rebuilds the
 * large display when the centered car changes. Unlocks come from the random-car button, coin and
 * in-app purchases, or a car ID in customInputVal, and each unlock starts a fanfare that Update
 * plays out.
 */
using System;
using System.Collections.Generic;
using DataTypes;
using ExtensionMethods;
using UnityEngine;

public class UI_Screen_CarSelect : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Assigned in init after the base initialisation, so instance returns the most recently
    /// initialised screen and is null before any init has run.
    /// </summary>
    private static UI_Screen_CarSelect _instance;

    public static UI_Screen_CarSelect instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Every car model spawned into the scroll row. SpawnSingleCar adds to it, and Update's
    /// nearest-car search and per-frame thumbnail easing walk it.
    /// </summary>
    public HashSet<GE_PlayerCar> cars = new HashSet<GE_PlayerCar>();
    /// <summary>
    /// Unowned cars for which IsFreeButLocked is true. SpawnSingleCar fills it and UnlockCar
    /// removes a car once it is granted; Remove does nothing for a car that is not in the set.
    /// </summary>
    public HashSet<GE_PlayerCar> lockedCars = new HashSet<GE_PlayerCar>();
    /// <summary>
    /// Unowned cars that are flagged isIntroCar or whose ID matches
    /// GE_GameSettings.overrideIntroCarUnlock, collected by SpawnSingleCar.
    /// </summary>
    public HashSet<GE_PlayerCar> introCars = new HashSet<GE_PlayerCar>();

    /// <summary>
    /// _carParent fixes the row's height; _carScrollInner is its child, which Update slides along x
    /// to scroll. Containers and thumbnail icons are parented to the inner object so they move with
    /// it.
    /// </summary>
    private MGBaseObject _carParent;
    private MGBaseObject _carScrollInner;

    /// <summary>
    /// Static, so a target set through setBackClass carries over to later screen instances;
    /// handleBack uses it once and then clears it.
    /// </summary>
    private static Type _backClass;

    private MGTextField _numCoins;
    /// <summary>
    /// The large model above the row: a copy of the centered thumbnail made by buildLargeFormCar,
    /// whose thumRef points back at that thumbnail.
    /// </summary>
    private GE_PlayerCar _currentCar;
    /// <summary>
    /// Scroll-space x of the last container, (carAmount - 1) * carGap. For example, 10 cars give
    /// 1575, so Update clamps the scroll offset to the range -1600 to 25.
    /// </summary>
    private float _carStackMax;
    /// <summary>
    /// Scroll offsets of _carScrollInner. Drags and jumps write the target; the current value eases
    /// toward it and is what gets applied. A car is centered when the offset equals minus its
    /// carUIX.
    /// </summary>
    private float _carPositionCurrent;
    private float _carPositionTarget;
    /// <summary>
    /// Time since the centered car last changed. Update rebuilds the large model only after this
    /// passes 0.5 s, so scrolling quickly past cars does not rebuild each one.
    /// </summary>
    private float _largeformCarTimer;
    /// <summary>
    /// Set by the first-car unlock; while true, Update keeps the random-car button hidden.
    /// </summary>
    private bool _autoExitOnFirstCar;

    private string _currentDisplayedName = String.Empty;
    private MGTextField _largeCarName;
    private MGBaseObject _lockIcon;
    private MGBaseObject _sponsorLogo;
    private MGButton _twitterFacebookConnectButton;

    /// <summary>
    /// Set while a store purchase is in flight, so handlePurchase ignores further taps until
    /// purchaseCallback clears it.
    /// </summary>
    private bool _iapInProgress;
    private MGBaseObject _purchaseBtn;
    private MGBaseObject _specialGlow;
    /// <summary>
    /// Set by a deferred store result; later buildLargeFormCar calls then keep the purchase button
    /// hidden.
    /// </summary>
    private bool _waitingForPurchaseApproval;

    /// <summary>
    /// Fanfare timeline in seconds after an unlock. The reveal fires at 1.25 s and the glow fades
    /// over the next 0.6 s. The sheen starts at 80% of the glow time (1.73 s) and runs for 1.33 s,
    /// ending near 3.06 s.
    /// </summary>
    private float _fanfareThreshold = 1.25f;
    private float _fanfareGlowDuration = 0.6f;
    private float _fanfareSheenDuration = 1.33f;
    private MGBaseObject _fanfareFlare;
    /// <summary>
    /// Copy of the large car's body material that carries the fanfare shader. buildLargeFormCar
    /// resets it to null, so each new large model gets its own copy.
    /// </summary>
    private Material _fanfareMat;

    /// <summary>
    /// Scroll-drag state: last touch position, delta of the latest move, and a smoothed delta. The
    /// smoothed delta keeps the row coasting after release and also carries the snap-to-center
    /// correction.
    /// </summary>
    private Vector3 _lastDragPos;
    private Vector3 _currentDragDiff;
    private Vector3 _falloffDragDiff;

    private bool _carDragEngaged;

    /// <summary>
    /// The same three values for rotation drags on the large model; Update reads only the per-move
    /// delta, to spin the model.
    /// </summary>
    private Vector3 _lastDragPos_Car;
    private Vector3 _currentDragDiff_Car;
    private Vector3 _falloffDragDiff_Car;

    private bool _carDragEngaged_Car;

    /// <summary>
    /// Sum of the absolute horizontal moves of the current rotation drag, times 5. handleCarSelect
    /// treats a release above 20, which is more than 4 pixels of sideways travel, as a drag rather
    /// than a tap.
    /// </summary>
    private float _carDragTotal;

    /// <summary>
    /// Strength of the snap-to-center pull. It is 0 while dragging and grows by 0.02 per frame
    /// after release, reaching 1 after 50 frames, so the snap eases in.
    /// </summary>
    private float _correctionVel;

    /// <summary>
    /// A thumbnail tap acts on release only if it was armed on press and the scroll-drag movement
    /// added since then stays at or below 25.
    /// </summary>
    private bool _thumbjumpArmed;
    private float _thumbJumpDisengage;

    /// <summary>
    /// Car ID that select taps act on, set by Update from the centered car. It is empty for locked
    /// cars that have no special or social unlock, and handleCarSelect then does nothing.
    /// </summary>
    private string _selectedCarString = String.Empty;
    /// <summary>
    /// Store product ID of the purchase in flight. While it is non-empty, new purchases are
    /// refused; on success it is matched against each car's purchaseID.
    /// </summary>
    private string _pendingPurchaseID = String.Empty;

    /// <summary>
    /// Large-model entry settings: wait 0.01 s, then drift in at a Lerp speed drawn between 5 and 8
    /// for each build. The idle turntable starts only after 3 s without a touch.
    /// </summary>
    private float _timeWaitUntilDrift = 0.01f;
    private float _driftInSpeed = 12f;
    private float _driftInSpeed_Min = 5f;
    private float _driftInSpeed_Max = 8f;
    private float _timeWaitUntilTurntableStarts = 3f;

    private MGTextField _freeCarTextTitle;
    private MGTextField _freeCarTextTime;
    /// <summary>
    /// Phase, in radians, of the random-car button wobble in AnimateFreeCarButton.
    /// </summary>
    private float _freeCarAnimationRate = 0;

    private MGBaseObject _carCam;

    private MGBaseObject _btnBuyRandomRandomCarIcon;
    private MGButton _btnBuyRandomThing;
    private MGBaseObject _btnBuyRandomThingCoinIcon;
    private MGButton _btnSponsor;
    private MGBaseObject _btnSelectInvis;

    /// <summary>
    /// Counts down every frame. While it is at or above zero, the snap-to-center correction is held
    /// off, so a programmatic jump (which sets it to 1) is not pulled back toward the car that was
    /// centered before.
    /// </summary>
    private float _autoScrollTimer;

    /// <summary>
    /// Makes Update rebuild the large model even when the centered car's name is unchanged, for
    /// example after an unlock changes that car's state.
    /// </summary>
    private bool _rebuildSelectedCarDisplay;

    /// <summary>
    /// _timeToStartDrifting holds the entry drift back after a build. _timeSinceLastTouch is reset
    /// by handleDown and gates the idle turntable.
    /// </summary>
    private float _timeToStartDrifting;
    private float _timeSinceLastTouch;

    private MGBaseObject _odometerBase;
    private MGTextField _milesInCar;
    private MGBaseObject _distIcon;
    private MGBaseObject _goButton;
    private MGBaseObject _colorUnlockBar;
    private MGTextField _milesToNextUnlock;
    private List<MGBaseObject> _carColorSwatches;
    private MGBaseObject _swatchSelectedTarget;
    /// <summary>
    /// One container per car index, in carDataIDs order; container i sits at x = i * carGap inside
    /// the scroll.
    /// </summary>
    public List<CarContainer> containers;

    private int carAmount;
    /// <summary>
    /// Spacing between cars in scroll space. Update also unloads containers more than 3.5 gaps
    /// (612.5) from the center.
    /// </summary>
    private float carGap = 175;
    /// <summary>
    /// Y angle the entering large model turns to. Update sets -120 or -240 from the sign of
    /// carChangeAmount, the opposite of the start angle chosen in buildLargeFormCar.
    /// </summary>
    private float rotationPoint = -240;
    private string lastURL;
    /// <summary>
    /// lastCarIndex is the index of the centered car. carChangeAmount is the signed index change at
    /// the last switch, and its sign picks the side the next large model enters from.
    /// </summary>
    private int lastCarIndex;
    private int carChangeAmount;

    public override void init()
    {
        GE_Assets.instance.getNumNormalLockedCars();
        straightUI = true;
        base.init();
        _instance = this;
    }


    /// <summary>
    /// Builds the row, camera, odometer, containers and an invisible select target, then takes one
    /// of two paths. On first run it unlocks a car at once and hides the row. Otherwise it builds
    /// the coin counter, free-car timer and random-car button, and grants a car named in
    /// customInputVal.
    /// </summary>
    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();

        // Must be read before SpawnContainers, which loops over carAmount.
        carAmount = GE_Assets.instance.carAmount;

        // Cleared so that Update recreates the coin and random-car icons for the button built on
        // this pass.
        _btnBuyRandomRandomCarIcon = null;
        _btnBuyRandomThingCoinIcon = null;

        createBackBtn(false);

        Shader.SetGlobalFloat("_E_LUMA_FG", 1f);
        Shader.SetGlobalFloat("_E_LUMA_BG", 1f);
        Shader.SetGlobalFloat("_FOG_LUMA", 1f);
        Shader.SetGlobalFloat("_SUN_EXPOSURE", 1f);

        _carParent = createObj("carParent");
        _carParent.transform.parent = transform;
        _carParent.LPZ();
        _carParent.y = MGUIScreenBase.bottomBorder + 210;

        _carScrollInner = createObj("carScrollInner");
        _carScrollInner.transform.parent = _carParent.transform;
        _carScrollInner.LPZ();

        // Camera for the large model, placed 1285 above and 1500 in front of the row;
        // buildLargeFormCar later moves it to y 350 and tilts it 10 degrees.
        _carCam = createObj(GE_Assets.instance.carCam);
        _carCam.GetComponent<Camera>().farClipPlane = 10000;
        _carCam.y = _carParent.y + 1285;
        _carCam.z = _carParent.z - 1500;

        _odometerBase = createText(String.Empty, Color.white);
        _odometerBase.y += MGUIScreenBase.bottomBorder / 3.35f;
        _milesInCar = createText("0", MGTextField.hAlign.left, MGTextField.vAlign.center, Color.white,
            GE_Assets.instance.englishFont, 42, 0);
        _milesInCar.y += _odometerBase.y - _odometerBase.h2 - 50;
        _milesInCar.alignment = MGTextField.hAlign.right;
        _milesInCar.alignment = MGTextField.hAlign.left;
        _milesInCar.uText.alignment = TextAnchor.MiddleLeft;
        _milesInCar.transform.SetParent(_odometerBase.transform);
        // Hidden here; the else branch below shows it, and buildLargeFormCar rebuilds it for each
        // owned car.
        _odometerBase.visible = false;

        // Spawns a model for every car and picks the starting scroll offset; Update later unloads
        // the containers that are far from the center.
        SpawnContainers();

		// A sprite made invisible through an alpha-0 mesh color and a max alpha of 0, then scaled
		// 4 by 2.5 at y 325, so a large tap area over the model routes to handleCarSelect.
		_btnSelectInvis = createSprite("gCoinIcon");
		MGMeshUtil.setMeshColor(_btnSelectInvis, new Color(1, 0, 0, 0), false, false);
		changeMaxAlphaOnObj(_btnSelectInvis, 0f);
		_btnSelectInvis.y = 325;
		_btnSelectInvis.transform.localScale = new Vector3(4, 2.5f, 2.5f);
		_btnSelectInvis.baseScale = _btnSelectInvis.transform.localScale;
		_btnSelectInvis.z = -50;
		setObjectInteraction(_btnSelectInvis, handleCarSelect, MGUIInteraction.interactionPhase.all, 1);

        // First run: no car has been unlocked yet. buyRandomThing(null) counts as a release and
        // takes the first-unlock branch, which charges nothing, so UnlockCar grants a random free
        // car, sets the flag and selects it. The row is then hidden and back leads to the main
        // menu.
        if (MGLocalStorage.getInt("didUnlockFirstCar", 0) == 0)
        {
            buyRandomThing(null);
            _carScrollInner.gameObject.SetActive(false);
            _carScrollInner.transform.parent.gameObject.SetActive(false);
            _odometerBase.visible = false;
            _backClass = typeof (UI_Screen_MainMenu);
        }
        else
        {
            // Normal path. _numCoins is created only here, which is what takes the screen out of
            // isFirstUnlockTutorialMode.
            _odometerBase.visible = true;
            var carTarget = createSprite("gCarTarget");
            carTarget.transform.parent = _carParent.transform;
            carTarget.LPZ();
            carTarget.ly = 30;
            carTarget.s = 0.65f;
            foreach (GE_PlayerCar car in cars)
            {
                car.transform.rotation = Quaternion.identity;
            }
            // Applies the offset chosen by SpawnContainers at once, so the first frame shows the
            // selected car centered instead of easing in from zero.
            _carScrollInner.transform.localPosition = new Vector3(_carPositionCurrent,
                _carScrollInner.transform.localPosition.y,
                _carScrollInner.transform.localPosition.z);

            _numCoins = createText(GE_GameSettings.numCoins.ToString("n0"), MGTextField.hAlign.right, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 48);
            _numCoins.x = MGUIScreenBase.rightBorder - 35;
            _numCoins.y = MGUIScreenBase.topBorder - 60;

            var coinIcon = createSprite("gCoinIcon");
            coinIcon.s = 0.75f;
            // Places the coin icon to the left of the right-aligned count, moving back along
            // slantForward by the text's w plus 10 plus the icon's w2.
            coinIcon.transform.position = _numCoins.transform.position - slantForward*(_numCoins.w + 10 + coinIcon.w2);

            // The countdown texts are built only while at least one normal locked car remains and
            // the timer service reports OK; Update fills them in and toggles their visibility each
            // frame.
            if (GE_Assets.instance.getNumNormalLockedCars() > 0 && GE_Timer.instance.statusOk())
            {
                _freeCarTextTitle = createText(GE_CopyDeck.FreeCar, MGTextField.hAlign.left,
                    MGTextField.vAlign.center,
                    GE_Assets.instance.color_UI_gold, null, 24);
                _freeCarTextTitle.x = MGUIScreenBase.leftBorder + 135;
                _freeCarTextTitle.y = MGUIScreenBase.topBorder - 40;

                _freeCarTextTime = createText(" ", MGTextField.hAlign.left, MGTextField.vAlign.center, null,
                    GE_Assets.instance.englishFont, 48);
                _freeCarTextTime.x = MGUIScreenBase.leftBorder + 135;
                _freeCarTextTime.y = _freeCarTextTitle.y - _freeCarTextTitle.h2 - 15;
            }

            string unlockString = string.Empty;
            if (MGLocalStorage.getInt("didUnlockFirstCar", 0) == 0)
                unlockString = GE_CopyDeck.UnlockCar;

            // The default font size is switched to 64 and UI animation is disabled only while the
            // button is created; both are restored afterwards, so objects created later are
            // unaffected.
            int cachedFontSize = MGTextField.defaultFontSize;
            MGTextField.defaultFontSize = 64;
            animatedUIEnabledOnNewObjects = false;
            Debug.Log("CREATE THE RANDOM THING BUTTON");
            _btnBuyRandomThing = createLabeledSprite("gBtnMedWhite", unlockString);
            setObjectInteraction(_btnBuyRandomThing, buyRandomThing, MGUIInteraction.interactionPhase.all, 1.3f);
            _btnBuyRandomThing.label.uText.font = GE_Assets.instance.englishFont;
            _btnBuyRandomThing.label.setColor(Color.black);
            animatedUIEnabledOnNewObjects = true;
            _btnBuyRandomThing.sx = 1.1f;
            _btnBuyRandomThing.y = MGUIScreenBase.bottomBorder + _btnBuyRandomThing.h2 + 35f;
            _btnBuyRandomThing.z = _bg.z - 5;


            ScaleTextFitObject(_btnBuyRandomThing.label, _btnBuyRandomThing, 0.85f, 0.45f);
            // Caps the label at 75% of the button's width and never enlarges it. For example, a w
            // of 300 with a label w of 400 gives 0.5625.
            float lScale = _btnBuyRandomThing.w/_btnBuyRandomThing.label.w*0.75f;
            if (lScale > 1)
                lScale = 1;
            _btnBuyRandomThing.label.s = lScale;
            _btnBuyRandomThing.baseScale = _btnBuyRandomThing.transform.localScale;
            MGTextField.defaultFontSize = cachedFontSize;

            // Dims the button and switches it to frame 2 when a car costs more than the player
            // has; Update reapplies frame 2 every frame under the same condition.
            if (GE_GameSettings.numCoins < GE_GameSettings.carCost)
                changeTargetFadeColorOnObj(_btnBuyRandomThing, new Color(1, 1, 1, 0.25f));

            changeTargetFadeColorOnObj(_btnBuyRandomThing.label, Color.black);

            if (GE_GameSettings.numCoins < GE_GameSettings.carCost)
                _btnBuyRandomThing.setCurrentFrame(2);

            // Dump straight to car
            if (customInputVal != String.Empty)
            {
                // customInputVal names a car to jump to and grant; IDs missing from carIDToIndDict
                // are ignored.
                if (GE_Assets.instance.carIDToIndDict.ContainsKey(customInputVal))
                {
                    GE_PlayerCar oCar = null;
                    int aValue = GE_Assets.instance.carIDToIndDict[customInputVal];
                    var oContainer = containers[aValue];
                    // The container may be unloaded, so the model is spawned first and the
                    // container's SetUnloadable coroutine is started.
                    if(!oContainer.isActive)
                    {
                        SpawnSingleCar(aValue);
                        StartCoroutine(oContainer.SetUnloadable());
                    }
                    oCar = containers[aValue].car;
                    if (oCar != null)
                    {
                        // Jumps the scroll to the car, stops any coasting, and holds the snap off
                        // for 1 s so the jump is not pulled back.
                        _carPositionTarget = -oCar.carUIX;
                        _falloffDragDiff = Vector3.zero;
                        _autoScrollTimer = 1f;
						MGLocalStorage.setInt("didUnlockFirstCar", 1);
                        // Grants the car with no payment: stores ownership, raises the owned count
                        // before the achievement check, and starts the reveal sound and fanfare.
                        if (!oCar.isOwned)
                        {
                            GE_GameSettings.unlockCar(oCar.carDataID);
                            GE_GameSettings.numCarsOwned++;
                            SetAchievementCarsOwned();
                            if (lockedCars.Contains(oCar))
                            {
                                lockedCars.Remove(oCar);
                            }

                            if (oCar.thumRef != null)
                            {
                                oCar.thumRef.fanfareActive = true;
                            }

                            oCar.fanfareActive = true;
                            oCar.fanfareTimer = 0;
                            MGSoundManager.instance.playSoundByName("carRevealAnticipation", 1.2f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// _autoExitOnFirstCar is cleared before the base open, so a new opening starts with the
    /// random-car button allowed again.
    /// </summary>
    public override void openScreen()
    {
        _autoExitOnFirstCar = false;
        base.openScreen();
        SetAchievementCarsOwned();

        // Tutorial mode offers no way back: the back button is hidden, its handling is turned off
        // and its object is destroyed. Otherwise back returns to level select.
        if (isFirstUnlockTutorialMode)
        {
            _backBtn.visible = false;
            _handleBackButton = false;
            _backBtn.gameObject.SetActive(false);
            Destroy(_backBtn.gameObject);
        }
        else
        {
            setBackClass<UI_Screen_LevelSelect>();
        }
    }

    /// <summary>
    /// Destroys any previously spawned models, clears the three car sets, then creates one
    /// container per car index, each at the running x and at z _bg.z - 100, and spawns its model.
    /// </summary>
    private void SpawnContainers()
    {
        float carStackLength = 0;

        foreach (MGBaseObject oCarObj in cars)
        {
            oCarObj.destruct();
        }
        foreach (var oCarObj in lockedCars)
        {
            oCarObj.destruct();
        }

        containers = new List<CarContainer>();
        cars.Clear();
        lockedCars.Clear();
        introCars.Clear();

        for (int i = 0; i < carAmount; i++)
        {
            // For example, index 3 is placed at 3 * 175 = 525; if it is the selected car, the
            // start offset becomes -525 so it sits at the center.
            var contanerGO = new GameObject();
            contanerGO.transform.parent = _carScrollInner.transform;
            contanerGO.name = GE_Assets.instance.carDataIDs[i];
            contanerGO.transform.localPosition = new Vector3(carStackLength, 0,
                contanerGO.transform.position.z);

            contanerGO.AddComponent<CarContainer>();
            var currentContainer = contanerGO.GetComponent<CarContainer>();

            currentContainer.Init(i, carStackLength, _bg.z - 100);

            // Only used when customInputVal is empty, because that path sets its own scroll target
            // later.
            if (customInputVal == String.Empty && GE_Assets.instance.carDataIDs[i] == GE_GameSettings.selectedCar)
            {
                _carPositionTarget = -carStackLength;
                _carPositionCurrent = -carStackLength;
            }

            // After the loop this holds the last car's x, which is the far scroll limit.
            _carStackMax = carStackLength;
            carStackLength += carGap;

            containers.Add(currentContainer);
            SpawnSingleCar(i);
        }
    }

    /// <summary>
    /// Loads the prefab "cars/" + name for index ind, builds the model inside its container, wires
    /// it as a tap target, sorts unowned cars into the locked and intro sets, adds its icon, and
    /// marks the container active. Called at startup, by Update when a container comes back in
    /// range, and by the unlock paths.
    /// </summary>
    private void SpawnSingleCar(int ind)
    {
        var currentContainer = containers[ind];

        var carPrefabName = GE_Assets.instance.carPrefabNames[ind];
        var carPrefab = Resources.Load<Transform>("cars/" + carPrefabName);

        GE_PlayerCar newCar = createObj<GE_PlayerCar>(carPrefab);
        newCar.carSelectInd = ind;

        newCar.transform.parent = currentContainer.transform;
        newCar.gameObject.name = carPrefabName;

        // The UI copy keeps no collider object and loses its GE_InvisCollider component.
        if (newCar.colliderObj != null)
        {
            newCar.colliderObj.SetActive(false);
        }

        setObjectInteraction(newCar, handleCarThumbSelect, MGUIInteraction.interactionPhase.all,
			3.25f);
        GE_InvisCollider invisCol = newCar.gameObject.GetComponent<GE_InvisCollider>();
        Destroy(invisCol);
        newCar.isInUI = true;
        newCar.x = currentContainer.xPos;
        newCar.carUIX = currentContainer.xPos;
        newCar.ly = 0;
        newCar.z = currentContainer.zPos;
        // Starts s at 35, the value Update eases every thumbnail's s toward. The pivot gets a (10,
        // -135, 10) tilt, which Update then turns toward a rotation of (10, 225, 10).
        newCar.s = 35f;
		newCar.basePivot.transform.localPosition = Vector3.zero;
		newCar.transform.localPosition = Vector3.zero;
		newCar.basePivot.transform.localRotation = Quaternion.Euler(new Vector3(10, -135, 10));


        // Unowned cars are drawn with mat_black. handleCoinPurchase and purchaseCallback call
        // ResetCarMaterials once such a car is bought.
        if (!newCar.isOwned)
        {
            if (newCar.IsFreeButLocked())
            {
                currentContainer.inLockedCars = true;
                lockedCars.Add(newCar);
            }
            if (GE_GameSettings.overrideIntroCarUnlock == newCar.carDataID || newCar.isIntroCar)
            {
                currentContainer.inIntroCars = true;
                introCars.Add(newCar);
            }

            newCar.SetCarMaterials(GE_Assets.instance.mat_black);
        }

        CheckCarIcons(newCar, newCar.transform);

        currentContainer.car = newCar;
        currentContainer.isActive = true;

        cars.Add(newCar);

        // Moves the whole hierarchy to the MGUI layer; buildLargeFormCar moves the large copy to
        // the carUI layer instead.
        MGTools.recursiveLayerChange(newCar.transform, "MGUI");
    }

    /// <summary>
    /// Gives an unowned car at most one badge, and the first matching case wins: a question mark
    /// for a special unlock, then a social-unlock logo, then an IAP marker. Badges are parented to
    /// _carScrollInner so they scroll with the row, and stored in uiLevelSelectIcon so UnlockCar
    /// can destroy them.
    /// </summary>
    private void CheckCarIcons(GE_PlayerCar car, Transform parent)
    {
        if (car.specialUnlockID != String.Empty && !car.isOwned)
        {
            var questionIcon = createSprite("gQuestionMark");
            questionIcon.transform.position = car.transform.position;
            questionIcon.s = 0.2f;
            questionIcon.y += 25;
            questionIcon.z = -100;
            questionIcon.transform.SetParent(_carScrollInner.transform);
            car.uiLevelSelectIcon = questionIcon;
        }
        else if (car.isUnlockedWithFacebook && !car.isOwned && customInputVal != car.carDataID)
        {
            var facebookIcon = createSprite("gLogoFB");
            facebookIcon.GetComponent<MeshRenderer>().material.color = UI_Screen_FacebookUnlock.facebookColor;
            facebookIcon.transform.position = car.transform.position;
            facebookIcon.s = 0.35f;
            facebookIcon.y += 10;
            facebookIcon.z = -100;
            facebookIcon.transform.SetParent(_carScrollInner.transform);
            car.uiLevelSelectIcon = facebookIcon;
        }
        else if (car.unlockedViaIAP && !car.isOwned && customInputVal != car.carDataID)
        {
            // The "piggybank" product gets a composed badge: an "X" text, a "2" text and two coin
            // sprites laid out along slantForward in one container. Any other product gets a
            // single tinted IAP sprite.
            if (car.getProductID() == "piggybank")
            {
                var lContainer = createObj("Container");
                lContainer.transform.position = car.transform.position;
                lContainer.transform.SetParent(_carScrollInner.transform);

                var lCoinUnit = createText("X", MGTextField.hAlign.center, MGTextField.vAlign.bottom, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 36, MGUIScreenBase.rightBorder*1.25f);
                lCoinUnit.transform.position = car.transform.position + (slantForward * (lCoinUnit.w2 + 5)) + new Vector3(-8, 12, -25);
                lCoinUnit.y += 25;
                lCoinUnit.z = -100;
                lCoinUnit.transform.SetParent(lContainer.transform);

                var lcoinCount = createText("2", MGTextField.hAlign.center, MGTextField.vAlign.bottom, Color.white, GE_Assets.instance.englishFont, 44, MGUIScreenBase.rightBorder*1.25f);
                lcoinCount.transform.position = lCoinUnit.transform.position + (slantForward*(lcoinCount.w2 + lCoinUnit.w2)) + new Vector3(0, 6, 0);
                lcoinCount.transform.SetParent(lContainer.transform);

                var twoCoins = createSprite("gCoinIcon");
                twoCoins.s = 0.3f;
                twoCoins.transform.position = lcoinCount.transform.position + (slantForward*(lcoinCount.w2 + twoCoins.w2 - 5)) + new Vector3(0, -5, 0);
                twoCoins.z -= 50;
                twoCoins.transform.SetParent(lContainer.transform);

                var oneCoins = createSprite("gCoinIcon");
                oneCoins.s = 0.3f;
                oneCoins.x = twoCoins.x + twoCoins.w2 + 2;
                oneCoins.y = twoCoins.y + 10;
                oneCoins.z -= 52;
                oneCoins.transform.SetParent(lContainer.transform);
                car.uiLevelSelectIcon = lContainer;
            }
            else
            {
                var IAPIcon = createSprite("gIAPIcon");
                IAPIcon.GetComponent<MeshRenderer>().material.color = (Color32) new Color32(70, 125, 70, 255);
                IAPIcon.transform.position = car.transform.position;
                IAPIcon.s = 0.2f;
                IAPIcon.y += 17;
                IAPIcon.z = -100;
                IAPIcon.transform.SetParent(_carScrollInner.transform);
                car.uiLevelSelectIcon = IAPIcon;
            }
        }
    }

    /// <summary>
    /// Records which colors the player has already seen. The value is -1 when the current car has
    /// no recolors, otherwise its lifetime distance divided by distancePerCarColorUnlock.
    /// buildLargeFormCar marks only swatch indices above it as new. After the base close, the
    /// cached materials for the selected car are cleared.
    /// </summary>
    public override void closeScreen()
    {
        if(_currentCar != null)
        {
           if(_currentCar.carRecolors.recolorsCount == 0)
           {
              GE_GameSettings.lastUnlockedColor = -1; 
           }
           else 
           {
              GE_GameSettings.lastUnlockedColor = GE_GameSettings.getDistanceAllTime(_currentCar.carDataID)/GE_GameSettings.distancePerCarColorUnlock; 
           }
        }
        base.closeScreen();
        GE_PlayerCar.ClearCarMaterialsDict(GE_GameSettings.selectedCar);
    }

    /// <summary>
    /// Logs the linkout, keeps the URL in lastURL and opens it through OpenLink, which can also be
    /// called again from outside.
    /// </summary>
    private void handleSponsorLinkout(MGUIInteraction uii)
    {
        GE_Analytics.Linkout("sponsorLink");

        lastURL = uii.stringVal;
        OpenLink();
    }

    public void OpenLink()
    {
        Application.OpenURL(lastURL);
    }

    /// <summary>
    /// The constraint restricts back targets to screens derived from UI_Screen_Thumbdrift_Base.
    /// </summary>
    public static void setBackClass<T>() where T : UI_Screen_Thumbdrift_Base
    {
        _backClass = typeof (T);
    }

    /// <summary>
    /// A button interaction scales the button on press and acts on release; a null uii is a direct
    /// back request and acts at once. The target is _backClass when it is set and differs from this
    /// screen's type; it is then cleared so it applies only once. Otherwise back opens level
    /// select.
    /// </summary>
    protected override void handleBack(MGUIInteraction uii = null)
    {
        bool oHandlePress = false;

        if (uii != null)
        {
            if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
            {
                if (uii.parentObj != null)
                    StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1.3f));
            }
            if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
            {
                if (uii.parentObj != null)
                    ScaleToBase(uii.parentObj);
            }
            if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
            {
                if (uii.parentObj != null)
                    ScaleToBase(uii.parentObj);

                oHandlePress = true;
            }
        }
        else
        {
            oHandlePress = true;
        }

        if (oHandlePress)
        {

            if (_backClass != null)
            {
				Debug.Log("backclass vs thisclass  " + _backClass.ToString() + " VS " + GetType().ToString());
            }
            if (_backClass != null && _backClass != GetType())
            {
                MGMenuSystem.instance.openUIScreen(_backClass);
                _backClass = null;
            }
            else
            {
                MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
            }
        }
    }

    /// <summary>
    /// Releasing on the car that is already shown selects it. Releasing on any other car jumps the
    /// scroll to it and sets lastUnlockedColor to 100; no swatch index (at most 8) exceeds 100, so
    /// new-color markers are suppressed after such a jump.
    /// </summary>
    private void handleCarThumbSelect(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            _thumbjumpArmed = true;
            _thumbJumpDisengage = 0;
        }

        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (_thumbjumpArmed)
            {
                var thumbRef = (GE_PlayerCar) uii.parentObj;

                if (_currentCar != null && thumbRef.carDataID == _currentCar.carDataID)
                {
                    handleCarSelect(uii);
                }
                else
                {
                    _carPositionTarget = -thumbRef.carUIX;
                    _falloffDragDiff = Vector3.zero;
                    _autoScrollTimer = 1f;
                    GE_GameSettings.lastUnlockedColor = 100;
                }

                _thumbjumpArmed = false;
            }
        }
    }

    /// <summary>
    /// Maps the touch height to UI space as (y / Screen.height - 0.5) * 2 * topBorder. For example,
    /// a 1000-pixel-tall screen with a topBorder of 640 and a touch at 200 gives -384. Touches
    /// below bottomBorder + 425 start a scroll drag unless in tutorial mode; all others start a
    /// rotation drag.
    /// </summary>
    public override bool handleDown(int tID, Vector3 tPosition)
    {
        var lReturn = base.handleDown(tID, tPosition);
        _carDragTotal = 0;

        float touchYRatio = (tPosition.y/Screen.height);
        float uiYPos = (touchYRatio - 0.5f)*(MGUIScreenBase.topBorder*2.0f);

        if (uiYPos < MGUIScreenBase.bottomBorder + 425f && !isFirstUnlockTutorialMode)
        {
            _lastDragPos = tPosition;
            _currentDragDiff = Vector3.zero;
            _carDragEngaged = true;
        }
        else
        {
            _lastDragPos_Car = tPosition;
            _currentDragDiff_Car = Vector3.zero;
            _carDragEngaged_Car = true;
        }

        _timeSinceLastTouch = 0;

        return lReturn;
    }

    /// <summary>
    /// Both smoothed deltas move halfway toward the latest delta each move: starting at 0, two
    /// moves of 10 give 5 and then 7.5. Only rotation drags add to _carDragTotal.
    /// </summary>
    public override bool handleMoved(Vector3 tVec, int tID, Vector3 tPosition)
    {
        base.handleMoved(tVec, tID, tPosition);

        if (_carDragEngaged && !isFirstUnlockTutorialMode)
        {
            _currentDragDiff = tPosition - _lastDragPos;
            _lastDragPos = tPosition;
            _falloffDragDiff += (_currentDragDiff - _falloffDragDiff)*0.5f;
        }
        if (_carDragEngaged_Car)
        {
            _currentDragDiff_Car = tPosition - _lastDragPos_Car;
            _lastDragPos_Car = tPosition;
            _falloffDragDiff_Car += (_currentDragDiff_Car - _falloffDragDiff_Car)*0.5f;
            _carDragTotal += Mathf.Abs(_currentDragDiff_Car.x)*5f;

        }

        // Uses the scroll delta, which still holds its last decaying value when no scroll drag is
        // active.
        _thumbJumpDisengage += _currentDragDiff.magnitude;

        if (_thumbJumpDisengage > 25)
        {
            _thumbjumpArmed = false;
        }

        return false;
    }

    /// <summary>
    /// Ends both drags and resets the drag total. _carDragEngaged is left alone in tutorial mode,
    /// where handleDown never sets it.
    /// </summary>
    public override bool handleUp(int tID, Vector3 tPosition)
    {
        var lReturn = base.handleUp(tID, tPosition);

        _carDragTotal = 0;
        _carDragEngaged_Car = false;

        if (!isFirstUnlockTutorialMode)
        {
            _carDragEngaged = false;
        }

        return lReturn;
    }

    private void earnCoins(MGUIInteraction uii)
    {
        UI_Screen_FullScreenAd.followUpScreen = GetType();
        UI_Screen_FullScreenAd.actionAfterComplete = null;
        GE_GameSettings.addCoins(10);
        MGMenuSystem.instance.openUIScreen<UI_Screen_FullScreenAd>("reward");
    }

    /// <summary>
    /// Scales the button on press and restores it on release or move-out, then acts on a release or
    /// on a null uii. Operator precedence reads the condition as (uii != null &amp;&amp; up) || uii
    /// == null.
    /// </summary>
    private void buyRandomThing(MGUIInteraction uii)
    {
        if (uii != null && _btnBuyRandomThing != null)
        {
            if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
            {
                StartCoroutine(ScaleBtn(_btnBuyRandomThing, 1f, 1.1f));
            }
            if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
            {
                ScaleToBase(_btnBuyRandomThing);
            }
        }


        if (uii != null && uii.currentPhase == MGUIInteraction.interactionPhase.up || uii == null)
        {
            if (_btnBuyRandomThing)
            {
                ScaleToBase(_btnBuyRandomThing);
            }

            // Candidates are cars not stored as owned whose data reports IsFreeButLocked; with
            // none, the method returns without charging anything.
            var unlockIDs = new List<int>();
            for (int i = 0; i < GE_Assets.instance.carDataIDs.Length; i++)
            {
                string carDataID = GE_Assets.instance.carDataIDs[i];
                if (MGLocalStorage.getInt(GE_GameSettings.carOwnedkey + carDataID, 0) == 0 &&
                    Data.Cars.GetCar(carDataID).IsFreeButLocked())
                {
                    unlockIDs.Add(i);
                }
            }

            if (unlockIDs.Count < 1)
            {
                return;
            }

            // Random.Range with int bounds excludes the upper bound, so any of the Count
            // candidates can be picked. The pick is made before payment is checked.
            var unlockCarID = GE_Assets.instance.carDataIDs[unlockIDs[UnityEngine.Random.Range(0, unlockIDs.Count)]];

            // Payment order: the first unlock is free (the empty branch falls through to
            // UnlockCar), then an expired freebie timer while the timer service is OK, then
            // carCost coins. Otherwise the method returns with nothing unlocked.
            if(MGLocalStorage.getInt("didUnlockFirstCar",0) == 0)
            {
            }
            else if (GE_GameSettings.timeTilFreebie.TotalSeconds <= 0 && GE_Timer.instance.statusOk())
            {
                GE_GameSettings.claimFreebie();
                GE_Analytics.ClaimFreeCar(GE_GameSettings.numCarsOwned);
                SetAchievementBuyCar(true);
            }
            else if (GE_GameSettings.numCoins >= GE_GameSettings.carCost)
            {
                GE_GameSettings.spendCoins(GE_GameSettings.carCost);
                // Refreshes the on-screen count right after spending, with thousands separators
                // from the "n0" format.
                _numCoins.setString(GE_GameSettings.numCoins.ToString("n0"));
                GE_Analytics.PurchaseCarWithCoins(GE_GameSettings.numCarsOwned);
                GE_Analytics.SpendCoins(GE_GameSettings.carCost, "Random Car");

                SetAchievementBuyCar(false);
            }
            else
            {
                Debug.LogWarning("@@@ NOT ENOUGH COINS -- notify here");
                return;
            }

            UnlockCar(unlockCarID);
        }
    }

    /// <summary>
    /// Shared ending for the unlock paths. It spawns the model if it is unloaded, tears down the
    /// detail UI (not the large model), and sets _rebuildSelectedCarDisplay so Update rebuilds the
    /// large model with the new state. It then stores ownership, jumps the scroll and starts the
    /// fanfare.
    /// </summary>
    private void UnlockCar(string carDataID)
    {
        int carIndex = GE_Assets.instance.carIDToIndDict[carDataID];
        var currentContainer = containers[carIndex];
        if (!currentContainer.isActive)
        {
            SpawnSingleCar(carIndex);
            StartCoroutine(currentContainer.SetUnloadable());
        }

        GE_PlayerCar oCar = currentContainer.car;

        if (_largeCarName != null)
        {
            _largeCarName.destruct();
        }
        if (_purchaseBtn != null)
        {
            _purchaseBtn.destruct();
        }
        if (_lockIcon != null)
        {
            _lockIcon.destruct();
        }
        if (_sponsorLogo != null)
        {
            _sponsorLogo.destruct();
        }
        if (_odometerBase != null)
        {
            _odometerBase.destruct();
        }
        if (_twitterFacebookConnectButton != null)
        {
            _twitterFacebookConnectButton.destruct();
        }
        if (oCar.uiLevelSelectIcon != null)
        {
            oCar.uiLevelSelectIcon.destruct();
        }

        _rebuildSelectedCarDisplay = true;

		// First unlock: hides the button, sets the flag, selects the car, and sets
		// _autoExitOnFirstCar so Update keeps the button hidden.
		if (MGLocalStorage.getInt("didUnlockFirstCar", 0) == 0)
        {
            if (_btnBuyRandomThing != null)
            {
                _btnBuyRandomThing.gameObject.SetActive(false);
            }

            MGLocalStorage.setInt("didUnlockFirstCar", 1);
            GE_GameSettings.selectedCar = oCar.carDataID;
            _autoExitOnFirstCar = true;
        }

        // numCarsOwned is raised before SetAchievementCarsOwned, which reads it.
        GE_GameSettings.unlockCar(carDataID);
        GE_GameSettings.numCarsOwned++;
        SetAchievementCarsOwned();

        lockedCars.Remove(oCar);
        _carPositionTarget = -oCar.carUIX;
        _falloffDragDiff = Vector3.zero;
        _autoScrollTimer = 1f;

        // Flags the thumbnail. buildLargeFormCar reads thumbRef.fanfareActive to keep the rebuilt
        // large model black and to hold back its name until the reveal.
        oCar.fanfareActive = true;
        oCar.fanfareTimer = 0;

        MGSoundManager.instance.playSoundByName("carRevealAnticipation");

        GE_Assets.instance.getNumNormalLockedCars();
    }

    private void handleSecretCoinBoost(MGUIInteraction uii)
    {
    }

    private void handleSecretDistanceBoost(MGUIInteraction uii)
    {
    }

    /// <summary>
    /// Scales the button on press and, on release, opens the Facebook unlock screen for
    /// _selectedCarString.
    /// </summary>
    private void handleFacebookLike(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            if (uii.parentObj != null)
                StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1.1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            if (uii.parentObj != null)
                ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (uii.parentObj != null)
                ScaleToBase(uii.parentObj);
            MGMenuSystem.instance.openUIScreen<UI_Screen_FacebookUnlock>(_selectedCarString);
        }
    }

    /// <summary>
    /// Shared by the invisible target, the GO button and re-taps on the shown thumbnail. On release
    /// it stops if the touch was a drag (total over 20), no car ID is selectable, or no large model
    /// exists. It then acts by unlock type: open the hint URL, ignore a Twitter car, go to the
    /// Facebook unlock, or select an owned car.
    /// </summary>
    private void handleCarSelect(MGUIInteraction uii = null)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            if (_carDragTotal < 20f)
            {
                if (uii.parentObj != null)
                    StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1.1f));
            }
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            if (uii.parentObj != null)
                ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up) 
        {
            if (uii.parentObj != null)
                ScaleToBase(uii.parentObj);

            if (_carDragTotal > 20f) return;
            if (_selectedCarString == string.Empty) return;
            if (_currentCar == null) return;

            if (!_currentCar.isOwned && _currentCar.specialUnlockID != String.Empty)
            {
                string hintURL = string.Empty;
                // Linear search of Data.Cars for the hint URL; when none is found, or the URL is
                // empty, nothing opens.
                foreach (Cars car in Data.Cars)
                {
                    if (car.DataID == _currentCar.carDataID)
                    {
                        hintURL = car.hintURL;
                        break;
                    }
                }

                if (hintURL != string.Empty)
                {
                    Application.OpenURL(hintURL);
                }

            }
            else if (!_currentCar.isOwned && _currentCar.isUnlockedWithTwitter)
            {
                return;
            }
            else if (!_currentCar.isOwned && _currentCar.isUnlockedWithFacebook)
            {
                handleFacebookLike(uii);
            }
            else if (_currentCar.isOwned)
            {
                // Stores the car and its chosen color. A player who has not played the tutorial
                // goes straight into the tutorial track instead of level select.
                GE_GameSettings.selectedCar = _selectedCarString;
                GE_GameSettings.selectedCarColor = _currentCar.selectedCarColor;

                if (!GE_GameSettings.hasPlayedTutorial)
                {
                    GE_Main.instance.startLevel(Data.Tracks.tutorial);
                }
                else
                {
                    MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
                }
            }
        }
    }

    /// <summary>
    /// Requires a verified network and no purchase in flight. It dims the button, then subscribes
    /// purchaseCallback before starting the store purchase, so the result event has a listener when
    /// it arrives. uii.stringVal is the purchaseID given when the button was wired.
    /// </summary>
    private void handlePurchase(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            if (uii.parentObj != null)
                StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            if (uii.parentObj != null)
                ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (!NetChecker.Instance.isNetVerified())
            {
                 Debug.Log("Not connect to internet");
                return;
            }

            if (_pendingPurchaseID != String.Empty || _iapInProgress)
            {
                return;
            }

            MGMeshUtil.setMeshColor(_purchaseBtn, Color.black*0.5f, false, false);
            _iapInProgress = true;
            _pendingPurchaseID = uii.stringVal;
            Debug.Log("handlePurchase() > _pendingPurchaseID: " + _pendingPurchaseID + " uii.stringVal: " + uii.stringVal);
            GE_Analytics.PurchaseBegin(_pendingPurchaseID);
            MGIAP.TransactionComplete += purchaseCallback;
            MGIAP.BailPurchaseItem(_pendingPurchaseID);
           
        }
    }

    /// <summary>
    /// uii.intVal is the coin price and uii.stringVal the car ID, both given when the button was
    /// wired. Affordability is checked again at release, since the coin count may have changed
    /// after the button was built.
    /// </summary>
    private void handleCoinPurchase(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            if (uii.parentObj != null)
                StartCoroutine(ScaleBtn(uii.parentObj, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            if (uii.parentObj != null)
                ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (uii.intVal > GE_GameSettings.numCoins)
            {
                return;
            }
            GE_GameSettings.spendCoins(uii.intVal);
            GE_GameSettings.selectedCar = uii.stringVal;
            GE_GameSettings.unlockCar(uii.stringVal);

            GE_Analytics.PurchaseCarWithCoins(uii.stringVal, GE_GameSettings.numCarsOwned);
            SetAchievementCarsOwned();
            Debug.Log("did buy with coins: " + uii.stringVal);

            // Restores real materials on the bought car's thumbnail, stopping at the first match.
            foreach (GE_PlayerCar car in cars)
            {
                if (uii.stringVal != String.Empty && car.carDataID == uii.stringVal)
                {
                    car.ResetCarMaterials();
                    break;
                }
            }

            UnlockCar(uii.stringVal);

            if (_purchaseBtn != null)
            {
                _purchaseBtn.gameObject.SetActive(false);
            }
            if (_lockIcon != null)
            {
                _lockIcon.gameObject.SetActive(false);
            }

            if (_numCoins != null)
            {
                _numCoins.setString(GE_GameSettings.numCoins.ToString("n0"));
            }
        }
    }

    /// <summary>
    /// On failure, unsubscribes. On a deferred result, stays subscribed and flags the wait. On
    /// success, unsubscribes, records the product and unlocks every car whose purchaseID matches
    /// the pending ID. For any state, the button color and the in-flight markers are reset at the
    /// end.
    /// </summary>
    public void purchaseCallback(IAP_GENERIC_STATE inState, string productID)
    {
        Debug.Log("CarSelect > purchaseCallbck > inState: " + inState + " / productID: " + productID + " _pendingPurchaseID: " + _pendingPurchaseID);
        switch (inState)
        {
            case IAP_GENERIC_STATE.failed:
                MGIAP.TransactionComplete -= purchaseCallback;
                break;
            case IAP_GENERIC_STATE.deferred:
                Debug.Log("pending purchase -- handle deferred callback");
                _waitingForPurchaseApproval = true;
                break;
            case IAP_GENERIC_STATE.succeeded:
                Debug.Log("CarSelect > purchaseCallbck > succeeded > _pendingPurchaseID: " + _pendingPurchaseID);
                MGIAP.TransactionComplete -= purchaseCallback;
                GE_GameSettings.setItemPurchaseded(productID);
                _rebuildSelectedCarDisplay = true;

                // If no car's purchaseID matches, only the product purchase is recorded.
                foreach (GE_PlayerCar car in cars)
                {
                    if (_pendingPurchaseID != string.Empty && car.purchaseID == _pendingPurchaseID)
                    {
                        GE_GameSettings.hasPurchasediAP(car.getProductID());
                        GE_GameSettings.unlockCar(car.carDataID);
                        SetAchievementCarsOwned();
                        UnlockCar(car.carDataID);
                        GE_Analytics.PurchaseCarWithIAP(car.carDataID, GE_GameSettings.numCarsOwned);
                        car.ResetCarMaterials();
                    }
                }
                break;
        }

        MGMeshUtil.setMeshColor(_purchaseBtn, Color.white, false, false);
        _pendingPurchaseID = String.Empty;
        _iapInProgress = false;
    }

    /// <summary>
    /// Destroys the previous detail objects and large model, then clones the thumbnail into a new
    /// large model and poses it for entry. It builds detail UI by ownership: lock or social
    /// controls for locked cars; odometer, GO button and swatches for owned cars. Finally it adds
    /// the name, purchase controls and camera placement, and starts the drift delay.
    /// </summary>
    private void buildLargeFormCar(Transform inTransform, GE_PlayerCar thumbRef)
    {
        _largeformCarTimer = 0;

        if (_largeCarName != null)
        {
            _largeCarName.destruct();
        }
        if (_purchaseBtn != null)
        {
            _purchaseBtn.destruct();
        }
        if (_lockIcon != null)
        {
            _lockIcon.destruct();
        }
        if (_sponsorLogo != null)
        {
            _sponsorLogo.destruct();
        }
        if (_currentCar != null)
        {
            _currentCar.destruct();
        }
        if (_odometerBase != null)
        {
            _odometerBase.destruct();
        }
        if (_twitterFacebookConnectButton != null)
        {
            _twitterFacebookConnectButton.destruct();
        }

        _currentCar = createObj<GE_PlayerCar>(inTransform);
        // Height is 360 plus the car's own offset, lowered by 65 to make room for a sponsor logo
        // unless the car uses a social unlock.
        _currentCar.y = 360f + _currentCar.carSelectYOffset;
        
        //we don't want to shift car up to make room for sponsor logo if using twitter or facebook
        if (_currentCar.sponsorLogo != String.Empty && !_currentCar.isUnlockedWithTwitter && !_currentCar.isUnlockedWithFacebook)
        {
            _currentCar.y -= 65f;
        }
        _currentCar.transform.rotation = Quaternion.Euler(-20f, 0f, 0f);
        _fanfareMat = null;

        // Real materials only for owned cars with no fanfare pending; others are drawn black until
        // the fanfare shader takes over during the reveal.
        if (!thumbRef.fanfareActive && thumbRef.isOwned)
        {
            thumbRef.ResetCarMaterials();
            _currentCar.ResetCarMaterials();
        }
        else
        {
            _currentCar.SetCarMaterials(GE_Assets.instance.mat_black);
        }

        _currentCar.thumRef = thumbRef;
        _currentDisplayedName = _currentCar.carDisplayName;

        _currentCar.basePivot.transform.localRotation = Quaternion.identity;
        _currentCar.x = _carCam.x;
        _currentCar.s = 240f*_currentCar.carSelectScale;

        // Owned cars enter from off screen: the pivot is moved 15100 along the camera's right
        // axis, 11200 forward and a random 0 to 1999 up. A positive carChangeAmount uses the
        // negative right offset, a -240 start angle and wheels steered -35 times the multiplier;
        // Update then turns the model to -120. Otherwise the signs flip.
        if (_currentCar.isOwned)
        {
            if (carChangeAmount > 0)
            {
                _currentCar.basePivot.transform.Translate(_uiCamera.transform.right*-15100f +
                                                          _uiCamera.transform.forward*11200f +
                                                          _uiCamera.transform.up*UnityEngine.Random.Range(0, 2000));
                _currentCar.basePivot.transform.localRotation =
                    Quaternion.Euler(new Vector3(0, -240f, 0));

                if (_currentCar.w_model_fr)
                {
                    _currentCar.w_model_fr.transform.Rotate(0, -35f *_currentCar.frontWheelTurnMultiplier, 0);
                }
                if (_currentCar.w_model_fl)
                {
                    _currentCar.w_model_fl.transform.Rotate(0, -35f*_currentCar.frontWheelTurnMultiplier, 0);
                }
            }
            else
            {
                _currentCar.basePivot.transform.Translate(_uiCamera.transform.right*15100f +
                                                          _uiCamera.transform.forward*11200f +
                                                          _uiCamera.transform.up*UnityEngine.Random.Range(0, 2000));
                _currentCar.basePivot.transform.localRotation =
                    Quaternion.Euler(new Vector3(0, -120f, 0));

                if (_currentCar.w_model_fr)
                {
                    _currentCar.w_model_fr.transform.Rotate(0, 35f *_currentCar.frontWheelTurnMultiplier, 0);
                }
                if (_currentCar.w_model_fl)
                {
                    _currentCar.w_model_fl.transform.Rotate(0, 35f*_currentCar.frontWheelTurnMultiplier, 0);
                }
            }
        }
        else
        {
            // Locked cars are placed immediately at -120 with no entry drift.
            _currentCar.basePivot.transform.localRotation =
                Quaternion.Euler(0, -120f, 0);
        }

        _driftInSpeed = UnityEngine.Random.Range(_driftInSpeed_Min, _driftInSpeed_Max);

        _currentDisplayedName = _currentCar.carDisplayName;
        string oDisplayName = _currentDisplayedName;
        float textOffset = 0;

        // IAP and coin cars get their controls further down. Social and special-unlock icons are
        // built only when no fanfare is pending. Locked cars lose the odometer.
        if (!_currentCar.isOwned)
        {
            if (_currentCar.unlockedViaIAP)
            {
            }
            else if (_currentCar.requiredCoinsToUnlock > 0)
            {
            }
            else if (!thumbRef.fanfareActive)
            {
                if(_currentCar.isUnlockedWithTwitter)
                {
                }
                else if(_currentCar.isUnlockedWithFacebook)
                {
                    _lockIcon = createSprite("gLogoFB");
                    _lockIcon.GetComponent<MeshRenderer>().material.color = UI_Screen_FacebookUnlock.facebookColor;
                    _twitterFacebookConnectButton = createLabeledButtonSprite("Connect", "gBtnMedWhite", handleFacebookLike, String.Empty);
                    _twitterFacebookConnectButton.GetComponent<MeshRenderer>().material.color = UI_Screen_FacebookUnlock.facebookColor;
                    _twitterFacebookConnectButton.y -= 120;
                    _twitterFacebookConnectButton.label.lz = -220;
                    var fbConnectText = createText("Like CALVAVEX Studio on Facebook to get this car", MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 30);
                    fbConnectText.transform.SetParent(_twitterFacebookConnectButton.transform);
                    fbConnectText.y = _twitterFacebookConnectButton.y + _twitterFacebookConnectButton.h + fbConnectText.h2 + 10;
                }
                else if (_currentCar.specialUnlockID == String.Empty)
                {
                    _lockIcon = createSprite("gLockIconLarge");
                }
                else
                {
                    _lockIcon = createSprite("gQuestionMark");
                    // Raises the question-mark icon 30 above the lock icon's height.
                    textOffset = 30;

                } 
            }

            if (_odometerBase != null)
            {
                _odometerBase.destruct();
            }
        }
        else if (!isFirstUnlockTutorialMode)
        {
            // Distance is shown multiplied by 0.1, so 123456 is displayed as 12,346 under the "n0"
            // format.
            float lifetimeDistance = GE_GameSettings.getDistanceAllTime(_currentCar.carDataID);
            _odometerBase = createText(String.Empty, Color.white);
            _odometerBase.name = "odometerBase";
            _odometerBase.LPZ();
            _milesInCar = createText((lifetimeDistance*0.1f).ToString("n0"), MGTextField.hAlign.left,
                MGTextField.vAlign.center, Color.white,
                GE_Assets.instance.englishFont, 60);
            _milesInCar.transform.SetParent(_odometerBase.transform);
            _distIcon = createSprite("gIconOdometer");
            _distIcon.transform.SetParent(_odometerBase.transform);

            _distIcon.lx = -_milesInCar.w2 - 10;
            _milesInCar.lx = _distIcon.lBorderRight + 10;

            _goButton = createSprite("gBtnMedGo");
            setObjectInteraction(_goButton, handleCarSelect, MGUIInteraction.interactionPhase.all, 2.0f);
            _goButton.transform.SetParent(_odometerBase.transform);
            _goButton.baseScale = _goButton.transform.localScale;

            var shadowSprite = createSprite("gBtnMedGo", Color.black * 0.5f, true, true, false);
            shadowSprite.transform.SetParent(_goButton.transform);
            shadowSprite.lx = 5;
            shadowSprite.ly = -5;
            shadowSprite.lz = 2;
            _goButton.baseScale = _goButton.transform.localScale;

            // The car with ID "Random" hides the distance text and icon.
            if (_currentCar.carDataID == "Random")
            {
                _milesInCar.visible = false;
                _distIcon.visible = false;
            }
            else
            {
                _milesInCar.visible = true;
                _distIcon.visible = true;
            }

            // Cars with fewer than 2 recolors get the simple layout with no swatches.
            if (_currentCar.carRecolors.recolorsCount < 2)
            {
                _milesInCar.y = -170f;
                _distIcon.y = _milesInCar.y;
                _goButton.y = -290f;
            }
            else
            {
                float svgyoffset = 115;
                _odometerBase.x = 200;
                _milesInCar.y = -40f;
                _distIcon.y = _milesInCar.y;


                // The progress block appears only while some color is still locked; the last
                // swatch, index count - 1, needs (count - 1) * distancePerCarColorUnlock.
                if (lifetimeDistance < (_currentCar.carRecolors.recolorsCount - 1) * GE_GameSettings.distancePerCarColorUnlock)
                {
                    _goButton.y = -290f;
                    // Rounds lifetimeDistance + 1 up to the next multiple of 100000 and scales it
                    // by 0.1 for display, capped at the scaled distance for all colors. For
                    // example, 250000 gives ceil(2.50001) = 3, so 30000.
                    float distanceInMiles = Mathf.Clamp(Mathf.Ceil((lifetimeDistance + 1) / 100000) * 10000, 0, (_currentCar.carRecolors.recolorsCount - 1) * (GE_GameSettings.distancePerCarColorUnlock * 0.1f));

                    var lockIcon = createSprite("gLockIconSmall");
                    lockIcon.transform.SetParent(_odometerBase.transform);
                    lockIcon.s = 0.6f;
                    lockIcon.lx = -_goButton.w2 + lockIcon.w2;
                    lockIcon.y = -135f;

                    var nextUnlock = createText(GE_CopyDeck.NextUnlock, MGTextField.hAlign.left, MGTextField.vAlign.center, Color.gray, GE_Assets.instance.currentFont, 24);
                    nextUnlock.transform.SetParent(_odometerBase.transform);
                    nextUnlock.x = lockIcon.borderRight + 10;
                    nextUnlock.y = lockIcon.y;

                    _milesToNextUnlock = createText(distanceInMiles.ToString("n0"), MGTextField.hAlign.right, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 24);
                    _milesToNextUnlock.transform.SetParent(_odometerBase.transform);
                    _milesToNextUnlock.lx = _goButton.w2 - 2;
                    _milesToNextUnlock.y = lockIcon.y;

                    var colorUnlockBarTrack = createSprite("gColorSwatch", Color.black*0.5f, true, true, true);
                    colorUnlockBarTrack.transform.SetParent(_odometerBase.transform);
                    colorUnlockBarTrack.sx = (_goButton.w - 10) / colorUnlockBarTrack.baseW;
                    colorUnlockBarTrack.sy = 0.40f;
                    colorUnlockBarTrack.lx = 5;
                    colorUnlockBarTrack.y = _milesToNextUnlock.y - 45f;

                    _colorUnlockBar = createSprite("gColorSwatch", Color.white, true, true, true);
                    _colorUnlockBar.transform.SetParent(colorUnlockBarTrack.transform);
                    _colorUnlockBar.s = 1;
                    _colorUnlockBar.ly = 0;
                    if (lifetimeDistance >= (_currentCar.carRecolors.recolorsCount - 1) * GE_GameSettings.distancePerCarColorUnlock)
                    {
                        _colorUnlockBar.sx = 1;
                    }
                    else
                    {
                        // Fraction of the current unlock step already driven. For example, with
                        // distancePerCarColorUnlock at 1000 and a distance of 2500, sx becomes
                        // 0.5.
                        _colorUnlockBar.sx = (lifetimeDistance % GE_GameSettings.distancePerCarColorUnlock) / GE_GameSettings.distancePerCarColorUnlock;
                        _colorUnlockBar.lx = -(colorUnlockBarTrack.w2 / colorUnlockBarTrack.sx) + _colorUnlockBar.w2;
                    }
                }
                else
                {
                    _goButton.y = -175f;
                }

                var swatchContainer = createSprite(String.Empty, null, false, false, false);
                swatchContainer.transform.SetParent(_odometerBase.transform);
                swatchContainer.name = "swatchContainer";
                swatchContainer.x = -200f;
                swatchContainer.y = -175f;
                if (_carColorSwatches == null)
                {
                    _carColorSwatches = new List<MGBaseObject>();
                }
                else
                {
                    _carColorSwatches.Clear();
                }

                // At most 9 swatches, in a 3 by 3 grid: column (i % 3) - 1 and row -((i / 3) - 1)
                // times 115. For example, i = 0 gives (-115, 115), i = 4 gives (0, 0) and i = 8
                // gives (115, -115). Swatch i unlocks at i * distancePerCarColorUnlock, so swatch
                // 0 is always unlocked.
                for (int i = 0; i < Mathf.Min(_currentCar.carRecolors.recolorsCount, 9); i++)
                {
                    if (lifetimeDistance >= i*GE_GameSettings.distancePerCarColorUnlock)
                    {
                        // Two-tone colors (when refColor2 has alpha above 0) use two triangles;
                        // the second is flipped with s = -1 and placed behind with lz 1.
                        if (_currentCar.carRecolors.refColor2.a > 0)
                        {
                            var color1 = _currentCar.carRecolors.GetSwatchColor1(i);
                            color1.a = 1;
                            _carColorSwatches.Add(createSprite("gColorSwatchTri", color1, true, true, true));
                            var color2 = _currentCar.carRecolors.GetSwatchColor2(i);
                            color2.a = 1;
                            var colorContainer = createSprite("gColorSwatchTri", color2, true, true, false);
                            colorContainer.transform.SetParent(_carColorSwatches[i].transform);
                            colorContainer.LPZ();
                            colorContainer.lz = 1;
                            colorContainer.s = -1;
                        }
                        else
                        {
                            var color1 = _currentCar.carRecolors.GetSwatchColor1(i);
                            _carColorSwatches.Add(createSprite("gColorSwatch", color1, true, true, true));
                        }
                        // Marks a swatch as new only for the selected car and only above the index
                        // recorded by closeScreen.
                        if (_currentCar.carDataID == GE_GameSettings.selectedCar && i > GE_GameSettings.lastUnlockedColor)
                        {
                            var markerContainer = createSprite("gWarningMarker", null, true, true, false);
                            markerContainer.transform.SetParent(_carColorSwatches[i].transform);
                            markerContainer.lx = _carColorSwatches[i].w2 - 10f;
                            markerContainer.ly = _carColorSwatches[i].h2 - 10f;
                        }
                        // The swatch index i travels as intVal to HandleCarRecolorSelected.
                        setObjectInteraction(_carColorSwatches[i], HandleCarRecolorSelected, MGUIInteraction.interactionPhase.all, 1.25f, String.Empty, i);
                        _carColorSwatches[i].transform.SetParent(swatchContainer.transform);
                        _carColorSwatches[i].lx = ((i % 3) - 1) * svgyoffset;
                        _carColorSwatches[i].ly = -((i / 3) - 1) * svgyoffset;
                    }
                    else
                    {
                        _carColorSwatches.Add(createSprite("gColorSwatch", Color.black, true, true, true));
                        _carColorSwatches[i].transform.SetParent(swatchContainer.transform);
                        _carColorSwatches[i].lx = ((i % 3) - 1) * svgyoffset;
                        _carColorSwatches[i].ly = -((i / 3) - 1) * svgyoffset;
                        var lock1 = createSprite("gLockIconSmall", null, true, true, false);
                        lock1.transform.SetParent(_carColorSwatches[i].transform);
                        lock1.ly = lock1.lx = 0f;
                    }

                    var shadowSprite1 = createSprite("gColorSwatch", Color.black * 0.25f, true, true, false);
                    shadowSprite1.transform.SetParent(_carColorSwatches[i].transform);
                    shadowSprite1.lx = 5;
                    shadowSprite1.ly = -5;
                    shadowSprite1.lz = 1;
                }
                _swatchSelectedTarget = createSprite("gColorTarget");
                _swatchSelectedTarget.transform.SetParent(swatchContainer.transform);
                _swatchSelectedTarget.ly = 0;
                // _carColorSwatches holds at most 9 entries, so any stored color index outside the
                // list falls back to 0 with a warning.
                if (_currentCar.selectedCarColor >= _carColorSwatches.Count || _currentCar.selectedCarColor < 0)
                {
                    Debug.LogWarning("Selected car colour was " + _currentCar.selectedCarColor + ", is now 0");
                    _currentCar.selectedCarColor = 0;
                }
                _swatchSelectedTarget.transform.position =
                    _carColorSwatches[_currentCar.selectedCarColor].transform.position;

                _carColorSwatches[_currentCar.selectedCarColor].s = 0.85f;
            }
        }
        else
        {
            // Tutorial mode: the GO button is created hidden, and Update shows it when the fanfare
            // reveal fires.
            _goButton = createSprite("gBtnMedGo");
            setObjectInteraction(_goButton, handleCarSelect, MGUIInteraction.interactionPhase.all, 2.0f);
            _goButton.y = MGUIScreenBase.bottomBorder * 0.2f;
            _goButton.visible = false;
            _goButton.baseScale = _goButton.transform.localScale;
        }

        if (_lockIcon != null)
        {
            // Puts the icon 50 in front of the UI camera on the carUI layer; the Twitter and
            // Facebook logos use s 1.0 instead of 0.5.
            _lockIcon.y = 425f + textOffset;
            _lockIcon.x = 0;
            _lockIcon.s = 0.5f;
            _lockIcon.z = _uiCamera.transform.position.z + 50f;
            _lockIcon.gameObject.layer = LayerMask.NameToLayer("carUI");

            if(_currentCar.isUnlockedWithTwitter)
            {
                _lockIcon.s = 1.0f;
            }
            else if(_currentCar.isUnlockedWithFacebook)
            {
                _lockIcon.s = 1.0f;
            }
            prepAnim();
        }

        // While a fanfare is pending, the name is left out here; Update's reveal step calls
        // buildCarName.
        if (!thumbRef.fanfareActive)
        {
            buildCarName(oDisplayName, _currentCar);
        }

        if (_purchaseBtn != null)
        {
            if (_waitingForPurchaseApproval)
            {
                _purchaseBtn.gameObject.SetActive(false);
            }
            else
            {
                _purchaseBtn.gameObject.SetActive(true);
            }
        }

        if (_currentCar != null)
        {
            if (_largeCarName != null)
            {
                // Cars sold by IAP or coins, or unlocked socially, get a light burst behind the
                // name.
                if (_currentCar.unlockedViaIAP || _currentCar.requiredCoinsToUnlock > 0 || _currentCar.isUnlockedWithTwitter || _currentCar.isUnlockedWithFacebook)
                {
                    _specialGlow = createSprite("gLightBurst");
                    _specialGlow.transform.SetParent(_largeCarName.transform);
                    _specialGlow.lx = 0;
                    _specialGlow.y = 50f;
                    _specialGlow.z = 175f;
                    _specialGlow.s = 5f;
                }

                // The IAP button shows the price text returned by MGIAP.BailGetPrice and passes
                // purchaseID as stringVal to handlePurchase on release.
                if (_currentCar.unlockedViaIAP && !_currentCar.isOwned)
                {
                    _purchaseBtn = createSprite("gPurchaseFrame");
                    _purchaseBtn.transform.SetParent(_largeCarName.transform);
                    _purchaseBtn.LPZ();
                    _purchaseBtn.y = -260f;
                    _purchaseBtn.lz = 10f;
                    setObjectInteraction(_purchaseBtn, handlePurchase, MGUIInteraction.interactionPhase.up,
                        1.5f, _currentCar.purchaseID);
                    var lCoinUnit = createText(MGIAP.BailGetPrice(_currentCar.purchaseID), MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 36);
                    lCoinUnit.transform.SetParent(_purchaseBtn.transform);
                    lCoinUnit.LPZ();
                    lCoinUnit.y = -260f;
                    lCoinUnit.lz += 210f;
                    _purchaseBtn.lz = 5f;
                }
                if (_currentCar.requiredCoinsToUnlock > 0 && !_currentCar.isOwned)
                {
                    // Coin unlock button: white when affordable; otherwise dimmed, with red text
                    // and a null handler, so taps do nothing.
                    bool oHasCoins = GE_GameSettings.numCoins >= _currentCar.requiredCoinsToUnlock;
                    _purchaseBtn = createSprite("gPurchaseFrame",
                        oHasCoins ? Color.white : (Color.white*0.25f));
                    _purchaseBtn.transform.SetParent(_largeCarName.transform);
                    _purchaseBtn.LPZ();
                    _purchaseBtn.y = -380f;
                    _purchaseBtn.lz = 10f;

                    if (oHasCoins)
                    {
                        setObjectInteraction(_purchaseBtn, handleCoinPurchase, MGUIInteraction.interactionPhase.up,
                            1.5f,
                            _currentCar.carDataID, _currentCar.requiredCoinsToUnlock);
                    }

                    var lCoinUnit = createSprite("gCoinIcon");
                    lCoinUnit.transform.SetParent(_purchaseBtn.transform);
                    lCoinUnit.s = 0.5f;
                    lCoinUnit.x = _purchaseBtn.x + lCoinUnit.w2;
                    lCoinUnit.y = _purchaseBtn.y;

                    var lcoinCount = createText(_currentCar.requiredCoinsToUnlock.ToString(),
                        MGTextField.hAlign.left, MGTextField.vAlign.center,
                        (oHasCoins ? Color.white : Color.red),
                        GE_Assets.instance.englishFont, 36);
                    lcoinCount.transform.SetParent(_purchaseBtn.transform);
                    lcoinCount.LPZ();
                    lcoinCount.transform.rotation = Quaternion.identity;
                    lcoinCount.x = lCoinUnit.x + lCoinUnit.w2 + 10;
                    lcoinCount.y = lCoinUnit.y;
                    lcoinCount.z -= 100f;

                    var lCoinText = createText(GE_CopyDeck.Unlock, MGTextField.hAlign.right, MGTextField.vAlign.center, (oHasCoins ? Color.white : Color.red), GE_Assets.instance.englishFont, 36);
                    lCoinText.transform.SetParent(_purchaseBtn.transform);
                    lCoinText.LPZ();
                    lCoinText.transform.rotation = Quaternion.identity;
                    lCoinText.x = lCoinUnit.x - lCoinUnit.w2 - 10;
                    lCoinText.y = lCoinUnit.y;
                    lCoinText.z -= 100f;

                    if (GE_GameSettings.numCoins >= _currentCar.requiredCoinsToUnlock)
                    {
                        setObjectInteraction(_purchaseBtn, handleCoinPurchase, MGUIInteraction.interactionPhase.up,
                            1.5f,
                            _currentCar.carDataID, _currentCar.requiredCoinsToUnlock);
                    }
                    else
                    {
                        changeTargetFadeColorOnObj(_purchaseBtn, new Color(0.35f, 0.35f, 0.35f, 0.1f));
                        MGMeshUtil.setMeshColor(_purchaseBtn, new Color(0.35f, 0.35f, 0.35f, 0.1f), false, false);
                        setObjectInteraction(_purchaseBtn, null, MGUIInteraction.interactionPhase.up,
                            1.5f,
                            _currentCar.carDataID, _currentCar.requiredCoinsToUnlock);
                    }
                }
            }

            // Moves the camera to the large model's height and marks the drift delay to start
            // counting.
            _carCam.y = 350f;
            _carCam.transform.eulerAngles = new Vector3(10f, 0f, 0f);
            MGTools.recursiveLayerChange(_currentCar.transform, "carUI");
            _timeToStartDrifting = _timeWaitUntilDrift;
        }
    }

    /// <summary>
    /// Upper-cases the name and shrinks it when w is over 1.5 * rightBorder. For example, a
    /// rightBorder of 640 and a w of 1200 give s = 960 / 1200 = 0.8. It then adds the sponsor logo
    /// (with a link when a URL is set), a perk line for purchasable locked cars, and the odometer,
    /// which is shown for owned cars and destroyed for others.
    /// </summary>
    private void buildCarName(string inName, GE_PlayerCar car = null)
    {
        string lName = inName.ToUpper();
        _largeCarName = createText(lName.ToUpper(), MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 60);

        _largeCarName.x = 0;
        _largeCarName.y = MGUIScreenBase.topBorder - 225f + 40f;
        prepAnim();

        if (_largeCarName.w > MGUIScreenBase.rightBorder*1.5f)
        {
            _largeCarName.s = MGUIScreenBase.rightBorder * 1.5f / _largeCarName.w;
        }

        if (car != null)
        {
            if (car.sponsorLogo != String.Empty)
            {
                _sponsorLogo = createSprite(car.sponsorLogo);
                _sponsorLogo.y = _largeCarName.y - _largeCarName.h2 - 20f - _sponsorLogo.h2;
                _sponsorLogo.x = 0;
                _sponsorLogo.z = _uiCamera.transform.position.z + 50f;

                if (car.sponsorURL != String.Empty)
                {
                    setObjectInteraction(_sponsorLogo, handleSponsorLinkout, MGUIInteraction.interactionPhase.up,
						1.25f, car.sponsorURL);
                }
            }

            if (!car.isOwned)
            {
                if (car.unlockedViaIAP || car.requiredCoinsToUnlock > 0)
                {
                    if (!string.IsNullOrEmpty(Data.Cars.GetCar(car.carDataID).purchasePerkTranslateID))
                    {
                        var purchasePerkText = createText(
                            Data.copy[Data.Cars.GetCar(car.carDataID).purchasePerkTranslateID],
                            MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null,
							42);
                        purchasePerkText.transform.SetParent(_largeCarName.transform);
                        purchasePerkText.LPZ();
                        purchasePerkText.ly = -922f;
                    }
                }
            }

            if (_odometerBase != null)
            {
                if (car.isOwned)
                {
                    _odometerBase.gameObject.SetActive(true);
                    // The same 0.1 display scale as the odometer built in buildLargeFormCar,
                    // written as division by 10.
                    _milesInCar.uText.text = (GE_GameSettings.getDistanceAllTime(_currentCar.carDataID)/10).ToString("n0");
                }
                else
                {
                    _odometerBase.destruct();
                }
            }
        }
    }

    /// <summary>
    /// Per frame, in order: load or unload containers by distance, update the timer text and
    /// button, find the centered car, tear down detail UI on a change, run the fanfare, rebuild or
    /// drift the large model, apply drag rotation, call base.Update, ease thumbnails, and run the
    /// scroll physics and button visibility.
    /// </summary>
    public override void Update()
    {
        for (int i = 0; i < containers.Count; i++)
        {
            var currentContainer = containers[i];
            float distToUI = Mathf.Abs(currentContainer.transform.position.x);
            // Containers more than 612.5 from x = 0 are unloaded when active, allowed to unload
            // and not in a fanfare; inactive containers within that range spawn their model again.
            if (distToUI >= carGap * 3.5f)
            {
                if (currentContainer.isActive && currentContainer.canUnload &&
                    !currentContainer.IsInFanfair())
                {
                    currentContainer.Destroy();
                }
            }
            else
            {
                if (currentContainer.isActive == false)
                {
                    SpawnSingleCar(i);
                }
            }
        }

        if (GE_GameSettings.numCoins < GE_GameSettings.carCost && _btnBuyRandomThing != null)
            _btnBuyRandomThing.setCurrentFrame(2);

        float minDistToUI = float.MaxValue;
        GE_PlayerCar thumRef = null;

        // Read once per frame and shared by the countdown text and the button layout below.
        TimeSpan freeInterval = GE_GameSettings.timeTilFreebie;
        bool wasForced = false;

        if (_freeCarTextTime != null)
        {
            // Pads each field to two digits; 0 + hours is string concatenation, so 3 h 5 m 9 s
            // shows as "03:05:09". Once the timer reaches zero, wasForced makes the button look
            // affordable and wobble.
            if (freeInterval.TotalSeconds > 0)
            {
                string hours = freeInterval.Hours.ToString();
                if (hours.Length < 2)
                    hours = 0 + hours;

                string minutes = freeInterval.Minutes.ToString();
                if (minutes.Length < 2)
                    minutes = 0 + minutes;

                string seconds = freeInterval.Seconds.ToString();
                if (seconds.Length < 2)
                    seconds = 0 + seconds;

                _freeCarTextTime.setString(hours + ":" + minutes + ":" + seconds);
            }
            else
            {
                wasForced = true;
                _freeCarTextTime.setString(GE_CopyDeck.Available);
            }
        } 

        // The coin icon is created once, hidden, and shown only in the paid layout below.
        if (_btnBuyRandomThingCoinIcon == null && _btnBuyRandomThing != null)
        {
            animatedUIEnabledOnNewObjects = false;
            _btnBuyRandomThingCoinIcon = createSprite("gCoinIcon");
            _btnBuyRandomThingCoinIcon.transform.parent = _btnBuyRandomThing.transform;
            _btnBuyRandomThingCoinIcon.LPZ();
            _btnBuyRandomThingCoinIcon.z = _btnBuyRandomThing.z - 50;
            _btnBuyRandomThingCoinIcon.s = 0.45f;
            _btnBuyRandomThingCoinIcon.visible = false;
            animatedUIEnabledOnNewObjects = true;
        }

        // Button layout applies only after the first unlock. When the freebie is ready, it shows
        // the free label and no icons; otherwise it shows carCost with the coin icon, red when
        // unaffordable, and a random-car icon.
        if (MGLocalStorage.getInt("didUnlockFirstCar", 0) == 1)
        {
            if (freeInterval.TotalSeconds <= 0 && GE_Timer.instance.statusOk() && _btnBuyRandomThing != null)
            {
                _btnBuyRandomThingCoinIcon.visible = false;
                MGMeshUtil.setMeshColor(_btnBuyRandomThing, Color.white, false, false);
                _btnBuyRandomThing.label.setString(GE_CopyDeck.FreeCarExclamation);
                _btnBuyRandomThing.label.setColor(Color.black);
                _btnBuyRandomThing.label.transform.localPosition = Vector3.zero;
                _btnBuyRandomThing.label.z = _btnBuyRandomThing.z - 50;
                _btnBuyRandomThing.label.y += 4f;
                if (_btnBuyRandomRandomCarIcon != null)
                {
                    _btnBuyRandomRandomCarIcon.destruct();
                }
            }
            else if (_btnBuyRandomThing != null)
            {
                _btnBuyRandomThing.label.setString(GE_GameSettings.carCost.ToString());

                if (GE_GameSettings.numCoins >= GE_GameSettings.carCost || wasForced)
                {
                    MGMeshUtil.setMeshColor(_btnBuyRandomThing, Color.white, false, false);
                    _btnBuyRandomThing.label.setColor(Color.black);
                }
                else
                {
                    MGMeshUtil.setMeshColor(_btnBuyRandomThing, Color.white*0.5f, false, false);
                    _btnBuyRandomThing.label.setColor(Color.red);
                }

                _btnBuyRandomThingCoinIcon.visible = true;
                _btnBuyRandomThingCoinIcon.transform.position = _btnBuyRandomThing.transform.position + (slantForward*(_btnBuyRandomThingCoinIcon.w2 - 20f));
                _btnBuyRandomThingCoinIcon.z = _btnBuyRandomThing.z - 50;
                _btnBuyRandomThing.label.transform.position = _btnBuyRandomThingCoinIcon.transform.position + (slantForward* (_btnBuyRandomThingCoinIcon.w2 + (_btnBuyRandomThing.label.w2 + 10f)));
                _btnBuyRandomThing.label.z = _btnBuyRandomThing.z - 50;

                if (_btnBuyRandomRandomCarIcon == null)
                {
                    animatedUIEnabledOnNewObjects = false;
                    _btnBuyRandomRandomCarIcon = createSprite("gRandomCarIcon");
                    animatedUIEnabledOnNewObjects = true;
                    _btnBuyRandomRandomCarIcon.transform.parent = _btnBuyRandomThing.transform;

                    // Scales the random-car icon so its w is at most the button's w2, and never
                    // above 1.
                    if (_btnBuyRandomRandomCarIcon.w > _btnBuyRandomThing.w2)
                    {
                        _btnBuyRandomRandomCarIcon.s = (_btnBuyRandomThing.w2/_btnBuyRandomRandomCarIcon.w);
                        if (_btnBuyRandomRandomCarIcon.s > 1)
                        {
                            _btnBuyRandomRandomCarIcon.s = 1;
                        }
                    }

                    _btnBuyRandomRandomCarIcon.transform.position = _btnBuyRandomThing.transform.position - (slantForward*
                                                                                                             (_btnBuyRandomThing
                                                                                                                 .w2 -
                                                                                                              _btnBuyRandomRandomCarIcon
                                                                                                                  .w2 -
                                                                                                              30f));
                    _btnBuyRandomRandomCarIcon.z = _btnBuyRandomThing.z - 50;
                    prepAnim();
                }                
            }

            if (_btnBuyRandomThing != null)
            {
                // Keeps the label within 75% of the button using the text's preferred width,
                // capped at 1.
                float oScalerValue = _btnBuyRandomThing.w/_btnBuyRandomThing.label.uText.preferredWidth*0.75f;
                if (oScalerValue > 1)
                {
                    oScalerValue = 1;
				}

                _btnBuyRandomThing.label.s = oScalerValue;
            }
        }

        if (GE_GameSettings.numCoins >= GE_GameSettings.carCost || wasForced)
        {
            AnimateFreeCarButton();
        }

        // The free-car texts are hidden when the timer service is not OK, no locked cars remain,
        // the screen is in tutorial mode, or the button is missing or inactive.
        if (!GE_Timer.instance.statusOk() || GE_Assets.lockedCars == 0 || isFirstUnlockTutorialMode || _btnBuyRandomThing == null ||
            (_btnBuyRandomThing != null && _btnBuyRandomThing.gameObject.activeSelf == false))
        {
            if (_freeCarTextTitle != null)
            {
                _freeCarTextTitle.gameObject.SetActive(false);
            }
            if (_freeCarTextTime != null)
            {
                _freeCarTextTime.gameObject.SetActive(false);
            }

        }
        else
        {
            if (_btnBuyRandomThing != null && _btnBuyRandomThing.gameObject.activeSelf == true)
            {
                if (_freeCarTextTitle != null)
                {
                    if (_freeCarTextTitle.gameObject.activeSelf == false)
                    {
                        _freeCarTextTitle.gameObject.SetActive(true);
                    }
                }
                if (_freeCarTextTime != null)
                {
                    if (_freeCarTextTime.gameObject.activeSelf == false)
                    {
                        _freeCarTextTime.gameObject.SetActive(true);
                    }
                }
            }
        }

        prepAnim();
        // The local starts at the stored index, so with no cars the index stays unchanged. The
        // loop picks the car with the smallest absolute car.x.
        int lastCarIndex = this.lastCarIndex;
        foreach (GE_PlayerCar car in cars)
        {
            if (Mathf.Abs(car.x) < minDistToUI)
            {
                minDistToUI = Mathf.Abs(car.x);
                thumRef = car;
                lastCarIndex = car.carSelectInd;
            }
        }

        // On a change, records the signed step and the new index, restarts the rebuild timer and
        // destroys the detail UI so it does not linger over the wrong car.
        if (lastCarIndex != this.lastCarIndex)
        {
            carChangeAmount = lastCarIndex - this.lastCarIndex;
            this.lastCarIndex = lastCarIndex;
            _largeformCarTimer = 0;
            if (_largeCarName != null)
            {
                _largeCarName.destruct();
            }
            if (_purchaseBtn != null)
            {
                _purchaseBtn.destruct();
            }
            if (_lockIcon != null)
            {
                _lockIcon.destruct();
            }
            if (_sponsorLogo != null)
            {
                _sponsorLogo.destruct();
            }
            if (_odometerBase != null)
            {
                _odometerBase.destruct();
            }
            if (_twitterFacebookConnectButton != null)
            {
                _twitterFacebookConnectButton.destruct();
            }
        }

        if (carChangeAmount > 0)
        {
            rotationPoint = -120;
        }
        else
        {
            rotationPoint = -240;
        }

        if (_fanfareFlare != null)
        {
            // The flare starts at s 100 and shrinks by 10% each frame; it drops below 0.05 after
            // 73 frames and is destroyed.
            _fanfareFlare.s *= 0.9f;
            if (_fanfareFlare.s < 0.05f)
            {
                _fanfareFlare.destruct();
            }
        }

        if (_currentCar != null)
        {
            // The timer runs while a fanfare is flagged or has started. fanfareActive is cleared
            // after the reveal, so the timer > 0 check keeps the glow and sheen running.
            if (_currentCar.fanfareActive || _currentCar.fanfareTimer > 0)
            {
                _currentCar.fanfareTimer += MGTime.deltaTime;

                if (_currentCar.fanfareTimer > _fanfareThreshold)
                {
                    if (!_currentCar.didEmitFanfareBlast)
                    {
                        buildCarName(_currentCar.carDisplayName, _currentCar);
                        MGSoundManager.instance.stopSoundByName("carRevealAnticipation");
                        MGSoundManager.instance.playSoundByName("carUnlockFanfare");

                        if (_fanfareFlare != null)
                        {
                            _fanfareFlare.destruct();
                        }

                        _fanfareFlare = createObj(GE_Assets.instance.fanfareFlare);
                        _fanfareFlare.LPZ();
                        _fanfareFlare.y = 260f;
                        _fanfareFlare.z = _bg.z - 5f;
                        _fanfareFlare.transform.Rotate(new Vector3(90, 0, 0));
                        _fanfareFlare.s = 100f;
                        _fanfareFlare.gameObject.layer = LayerMask.NameToLayer("MGUI");
                        _currentCar.didEmitFanfareBlast = true;

                        // enable GO button for first tutorial
                        if (isFirstUnlockTutorialMode)
                        {
                            _goButton.visible = true;
                        }
                    }

                    // At t = 2.0 the glow is 1 - clamp(0.75 / 0.6) = 0 and the sheen is (2.0 -
                    // 1.25 - 0.48) / 1.33 ≈ 0.203, giving _SheenZ ≈ 1746 and _Sheenwhite ≈ 0.263.
                    float oGlowStrength =
                        1f - Mathf.Clamp((_currentCar.fanfareTimer - _fanfareThreshold)/_fanfareGlowDuration, 0f, 1f);
                    float oSheenStrength =
                        Mathf.Clamp(
                            (_currentCar.fanfareTimer - _fanfareThreshold - _fanfareGlowDuration*0.8f)/_fanfareSheenDuration, 0f,
                            1f);

                    // Created once per large model and shared with the thumbnail, so both show the
                    // effect.
                    if (_fanfareMat == null)
                    {
                        _currentCar.PopulateCarMaterials();
                        _fanfareMat = new Material(_currentCar.GetCarBodyMaterial());
                        _currentCar.SetCarMaterials(_fanfareMat);
                        _currentCar.thumRef.SetCarMaterials(_fanfareMat);
                        _currentCar.carRecolors.SetPropertiesToMaterial(_currentCar.selectedCarColor, _fanfareMat);
                    }

                    _fanfareMat.shader = GE_Assets.instance.fanfareShader;
                    _fanfareMat.SetFloat("_Glow", oGlowStrength*25f);
                    _fanfareMat.SetFloat("_SheenZ", 2000f - 1250f*oSheenStrength);
                    _fanfareMat.SetFloat("_Sheenwhite", 0.33f*(1 - oSheenStrength));

                    _currentCar.fanfareActive = false;
                    _currentCar.thumRef.fanfareActive = false;
                }
            }
        }

        if (_currentCar == null)
        {
            _currentDisplayedName = string.Empty;
        }

        float distToTable = 0;

        if (thumRef != null)
        {
            // Fills an empty selectedCar with the centered owned or always-unlocked car, but only
            // while the scroll delta is moving right.
            if (thumRef.isOwned || thumRef.alwaysUnlocked)
            {
                if (_currentDragDiff.x > 0.01f && GE_GameSettings.selectedCar == String.Empty)
                {
                    GE_GameSettings.selectedCar = thumRef.carDataID;
                }
            }

            // Updated only when no scroll drag is active, so a car passing under the finger during
            // a drag is not taken.
            if (!_carDragEngaged)
            {
                _selectedCarString = (!thumRef.isOwned && !thumRef.alwaysUnlocked &&
                                      thumRef.specialUnlockID == String.Empty &&
                                      !thumRef.isUnlockedWithTwitter && !thumRef.isUnlockedWithFacebook)
                    ? String.Empty
                    : thumRef.carDataID;
            }

            // Snap to center: pushes the smoothed delta toward 10% of the offset to the middle,
            // scaled by _correctionVel, once the jump hold-off has expired.
            if (!_carDragEngaged && _autoScrollTimer < 0)
            {
                float offsetToMiddle = -thumRef.x;
                _falloffDragDiff += new Vector3(
                    offsetToMiddle*0.1f*_correctionVel,
                    0f, 0f);
                _falloffDragDiff += ((new Vector3(
                                         offsetToMiddle*0.1f, 0f, 0f)) -
                                     _falloffDragDiff)*0.25f*_correctionVel;
            }

            // Update adds 0.025 here and multiplies by 0.9 later, so the speed settles where s =
            // 0.9s + 0.0225, at 0.225; the turntable reads it after the add, turning 0.25 degrees
            // per frame.
            thumRef.turnTableSpeed += 0.025f;
            if (thumRef.turnTableSpeed > 1f)
            {
                thumRef.turnTableSpeed = 1f;
            }

            _largeformCarTimer += MGTime.deltaTime;

            // Rebuilds when the centered car's name differs from the displayed one and the scroll
            // delta is under 50, or when forced. The old model goes at once, but the new one is
            // built only after 0.5 s.
            if ((thumRef.carDisplayName != _currentDisplayedName && Mathf.Abs(_currentDragDiff.x) < 50f) || _rebuildSelectedCarDisplay)
            {
                if (_currentCar != null)
                {
                    _currentCar.destruct();
                }
                if (_largeformCarTimer > 0.5f)
                {
                    buildLargeFormCar(thumRef.transform, thumRef);
                    _rebuildSelectedCarDisplay = false;
                }
            }
            else if (_currentCar != null)
            {
                // Eases the pivot back to zero. The model turns to rotationPoint while within 0.02
                // to 10 of rest. Once settled, it spins on the turntable after 3 s idle, owned
                // cars only.
                distToTable = Vector3.Distance(_currentCar.basePivot.transform.localPosition, Vector3.zero);
                if (_timeToStartDrifting <= 0)
                {
                    _currentCar.basePivot.transform.localPosition = Vector3.Lerp(
                        _currentCar.basePivot.transform.localPosition, Vector3.zero, _driftInSpeed*MGTime.deltaTime);

                    if (distToTable > 0.02f &&
                        distToTable < 10f)
                    {
                        _currentCar.basePivot.transform.localRotation = Quaternion.Lerp(
                            _currentCar.basePivot.transform.localRotation, Quaternion.Euler(0, rotationPoint, 0),
                            _driftInSpeed*1.65f*MGTime.deltaTime);
                    }
                    else if (_timeSinceLastTouch > _timeWaitUntilTurntableStarts && _currentCar.isOwned)
                    {
                        _currentCar.basePivot.transform.Rotate(new Vector3(0, thumRef.turnTableSpeed, 0));
                    }
                }
                _timeToStartDrifting -= MGTime.deltaTime;
            }
        }

        // Manual spin only once the model has settled: a rotation-drag delta of 40 turns it -6
        // degrees, clamped to ±20. The delta decays by 10% per frame, so a flick keeps turning
        // briefly.
        if (_currentCar != null && _currentCar.isOwned && distToTable <= 0.02f)
        {
            _currentCar.basePivot.transform.Rotate(new Vector3(0,
                Mathf.Clamp(-_currentDragDiff_Car.x*0.15f, -20f,
                    20f), 0f));
        }

        base.Update();

        // Eases every thumbnail's s toward 35, its pivot position toward zero by a third, and its
        // rotation toward (10, 225, 10), and decays its turntable speed.
        foreach (GE_PlayerCar car in cars)
        {
            car.s += (35f - car.s)*MGTime.delta25;
            car.basePivot.transform.localPosition += ((new Vector3(0, 0, 0)) - car.basePivot.transform.localPosition) *
                                                     0.33f;
            car.turnTableSpeed *= 0.9f;
            var oCurrentRotation = car.basePivot.transform.rotation;
            car.basePivot.transform.rotation = Quaternion.RotateTowards(oCurrentRotation,
                Quaternion.Euler(new Vector3(10, 225f, 10)),
                Quaternion.Angle(oCurrentRotation, Quaternion.Euler(new Vector3(0, 225f, 0)))*
                0.1f);
        }

        _autoScrollTimer -= MGTime.deltaTime;

        // While dragging, the scroll follows the finger one-to-one and the snap strength is reset
        // to 0. Otherwise the smoothed delta keeps it coasting.
        if (_carDragEngaged)
        {
            _correctionVel = 0;
            _carPositionTarget += _currentDragDiff.x;
            _carPositionCurrent += _currentDragDiff.x;
        }
        else
        {
            _correctionVel += 0.02f;
            if (_correctionVel > 1)
            {
                _correctionVel = 1;
            }

            _carPositionTarget += _falloffDragDiff.x;
            _carPositionCurrent += _falloffDragDiff.x;
        }

        _currentDragDiff_Car *= 0.9f;

        _currentDragDiff *= 0.95f;

        // Clamps both offsets to 25 past either end and halves the drag delta when the target hits
        // a limit.
        if (_carPositionTarget < -_carStackMax - 25f)
        {
            _carPositionTarget = -_carStackMax - 25f;
            _currentDragDiff.x *= 0.5f;
        }

        if (_carPositionTarget > 25f)
        {
            _carPositionTarget = 25f;
            _currentDragDiff.x *= 0.5f;
        }

        if (_carPositionCurrent < -_carStackMax - 25f)
        {
            _carPositionCurrent = -_carStackMax - 25f;
        }

        if (_carPositionCurrent > 25f)
        {
            _carPositionCurrent = 25f;
        }

        // The current offset closes 25% of the gap to the target each frame; a target of -175 from
        // 0 gives -43.75 on the first frame.
        _carPositionCurrent += (_carPositionTarget - _carPositionCurrent)*0.25f;
        _carScrollInner.transform.localPosition = new Vector3(_carPositionCurrent, 0, 0);

        // Coasting decays by 2% per frame.
        _falloffDragDiff *= 0.98f;

        // The button stays visible while locked cars remain, except after the first-car unlock.
        if (GE_Assets.lockedCars > 0 && !_autoExitOnFirstCar)
        {
            if (_btnBuyRandomThing != null)
            {
                _btnBuyRandomThing.gameObject.SetActive(true);
            }
        }
        else
        {
            if (_btnBuyRandomThing != null)
            {
                _btnBuyRandomThing.gameObject.SetActive(false);
            }
        }
        _timeSinceLastTouch += MGTime.deltaTime;
    }

    /// <summary>
    /// Sets the free-car or new-car achievement, then checks the owned-count achievements.
    /// </summary>
    private void SetAchievementBuyCar(bool freeCar) 
    {
        if(freeCar == true)
        {
            MGGameServices.SetAchievement(Data.achievement.car_free);
        }
        else
        {
            MGGameServices.SetAchievement(Data.achievement.car_new);
        }
        SetAchievementCarsOwned();
    }

    /// <summary>
    /// Thresholds at 10 and 30 owned cars; both are checked, so reaching 30 also reports 10.
    /// </summary>
    private void SetAchievementCarsOwned()
    {
        if(GE_GameSettings.numCarsOwned >= 10)
        {
            MGGameServices.SetAchievement(Data.achievement.car_10);
        }
        if(GE_GameSettings.numCarsOwned >= 30)
        {
            MGGameServices.SetAchievement(Data.achievement.car_30);
        }
    }

    /// <summary>
    /// True when createScreenArrangement skipped the coin counter, which happens only on the
    /// first-run path.
    /// </summary>
    public bool isFirstUnlockTutorialMode
    {
        get { return this._numCoins == null; }
    }

    private static bool ShowCarRecolorSystem = true;

    /// <summary>
    /// Shrinks the newly picked swatch and returns the previous one to s 1. It applies the color to
    /// the large model and its thumbnail, moves the selection target, and hides the new-color
    /// marker, looked up by the child name gWarningMarker.
    /// </summary>
    private void HandleCarRecolorSelected(MGUIInteraction mguii)
    {
       _carColorSwatches[_currentCar.selectedCarColor].s = 1;
      _currentCar.SetCarColor(mguii.intVal);

      if(_currentCar.thumRef != null)
      {
         _currentCar.thumRef.SetCarColor(mguii.intVal);
      }

      if(_swatchSelectedTarget != null)
      {
        _swatchSelectedTarget.transform.position = _carColorSwatches[_currentCar.selectedCarColor].transform.position; 
        _carColorSwatches[_currentCar.selectedCarColor].s = 0.85f;
      }

      Transform markerTransform = _carColorSwatches[_currentCar.selectedCarColor].transform.Find("gWarningMarker");
      if(markerTransform != null)
      {
         markerTransform.gameObject.SetActive(false); 
      }
    }

    /// <summary>
    /// Wobbles the button: a ±1 degree tilt from the sine of the phase and a cosine x nudge added
    /// on top of the current position. The phase advances 3.125 rad/s, a period of about 2.01 s.
    /// </summary>
    private void AnimateFreeCarButton()
    {
        if (_btnBuyRandomThing != null)
        {
            var rotation = _btnBuyRandomThing.transform.localPosition;
			var euler = _btnBuyRandomThing.transform.localEulerAngles;
            
            euler.z = Mathf.Sin(_freeCarAnimationRate)*1f;
            _btnBuyRandomThing.transform.localEulerAngles = euler;
            
            _btnBuyRandomThing.transform.localPosition = rotation + new Vector3(Mathf.Cos(_freeCarAnimationRate)*1f, 0, 0);
			_freeCarAnimationRate += 3.125f*UnityEngine.Time.deltaTime;
        }
    }
}
