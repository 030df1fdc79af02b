/*
 * Builds menu screens whose parts animate in. Sprites and text made through the overrides start
 * hidden at alpha 0 and are recorded in shared fade, overexposure, offset-correction and
 * activation lists. Update then reveals them frame by frame: it activates queued objects, fades in
 * one item at a time, slides items back from a slanted offset to their spawn position, pulses a
 * shader overexposure value, and drops slam-in sprites from far off-screen with camera shake.
 * Tweaks such as changeSlamDelay or changePositionOffset only find items already created, and
 * resetAnimationData clears the lists when the arrangement is rebuilt. The back button and the
 * Escape key return to the previous screen, or to the main menu when there is none.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Animation state for one sprite (obj) or one text field (tf). The same instance can sit in
/// several lists at once, so progress in one list is visible to the others.
/// </summary>
public class FadeUpItem
{
    public MGTextField tf;
    public MGBaseObject obj;
    public float alphaMax = 1f;
    public Color currentColor;
    /// <summary>
    /// Runs from 0 to 1 while the item is at the head of the fade list, growing by fadeStep per
    /// frame: 0.4, 0.8, then 1.2 clamped to 1. It also gates the overexposure pulse (above 0.5) and
    /// offset correction (above 0).
    /// </summary>
    public float fadeLevel;
    public float fadeStep = 0.4f;

    /// <summary>
    /// Written to the material's _Overexpose each frame. It rises toward exposureMax, then decays
    /// toward 0.
    /// </summary>
    public float exposure = -0.5f;
    public float exposureMax = 2f;
    public Material materialInstance;
    /// <summary>
    /// Unscaled seconds since fadeLevel passed 0.5. The first 0.5 s ramp exposure up; after that it
    /// decays.
    /// </summary>
    public float exposureTimer = 0f;

    /// <summary>
    /// Once true, spawnPosition and offsetPosition are treated as captured, so the 100-unit shift
    /// back is applied only once.
    /// </summary>
    public bool didSetSpawnPosition = false;
    public bool doneCorrecting = false;
    public Vector3 spawnPosition;
    public Vector3 offsetPosition;
    /// <summary>
    /// Interpolation factor from offsetPosition (0) to spawnPosition (1), eased toward 1 in Update.
    /// </summary>
    public float offsetCorrectionProgress;
    public float offsetCorrectionSpeed = 0.33f;

    public bool didPlaySound = false;
}
/// <summary>
/// State for a sprite that slides along its own right axis from far off-screen to restPosition
/// after a delay.
/// </summary>
public class HorizontalSlamItemItem
{
    public MGBaseObject obj;
    public Vector3 restPosition;
    public bool useLocalPosition = false;
    /// <summary>
    /// Seconds left before the slide. The slide runs only while this value is between 0 and -1, so
    /// it lasts one second.
    /// </summary>
    public float introTime = 0;
    public float shakeAmp = 1;
    public bool didPlaySound = false;
}

public class UI_Screen_Thumbdrift_Base : MGUIScreenBase {

    /// <summary>
    /// Shared by all screens. When false, new objects are neither hidden nor registered for
    /// animation.
    /// </summary>
    static public bool animatedUIEnabledOnNewObjects = true;
    protected bool _triggerMenuMusic = true;

    /// <summary>
    /// The background's _Overexpose value. It starts at -2, climbs toward _bgExposureMax, then
    /// decays to 0.
    /// </summary>
    private float _bgExposure = -2;
    protected float _bgExposureMax = 2;

    /// <summary>
    /// Objects kept inactive at creation. Update activates each one once its nval counter exceeds
    /// 1.
    /// </summary>
    private List<MGBaseObject> _activationList = new List<MGBaseObject>();

    private List<FadeUpItem> _fadeUpList = new List<FadeUpItem>();
    private List<FadeUpItem> _overexposureList = new List<FadeUpItem>();
    private List<FadeUpItem> _offsetCorrectionList = new List<FadeUpItem>();
    private List<HorizontalSlamItemItem> _slamItems = new List<HorizontalSlamItemItem>();
    /// <summary>
    /// Static, so it outlives one screen: it holds the material instance of the first background
    /// that had a renderer.
    /// </summary>
    private static Material _oxMaterial;

    /// <summary>
    /// Default delay for the next slam item. Each addHorizontalSlamItem adds 0.15, so items arrive
    /// one after another.
    /// </summary>
    protected float _hSlamIntroStack = 0.15f;
    private GameObject _slantForwardHolder;

    /// <summary>
    /// Seconds since reset. Fading starts after 0.33, and the timer jumps to 1.5 once the
    /// background exposure peaks.
    /// </summary>
    protected float _revealTimer = 0;
    protected MGBaseObject _backBtn;
    protected MGBaseObject _bg;

    /// <summary>
    /// Multiplied by 0.98 each frame; the camera shakes only while it is above 0.05.
    /// </summary>
    private float _shakeAmp = 0;

    /// <summary>
    /// Lets Escape trigger handleBack even when no back button is shown.
    /// </summary>
    protected bool _handleBackButton = false;

    public MGTextField fpsCounter;
    public MGBaseObject backBtn
    {
        get
        {
            return _backBtn;
        }
    }
    protected bool _useBG = true;

    public bool straightUI = false;
    /// <summary>
    /// One flag shared by every running ScaleBtn coroutine. ScaleToBase clears it so a running
    /// coroutine finishes on the base scale.
    /// </summary>
    private bool lerping;
    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();

        // Clears the animation lists first, so entries from an earlier arrangement don't keep
        // fading or moving.
        resetAnimationData();

        if (_useBG == true)
        {
            createBG("uiBG");
        }

        fpsCounter = createText("00 FPS", Color.green);
        // Places the counter at the top-right corner, inset by 10% of its own size. It is made
        // through createText, so it also joins the fade lists.
        fpsCounter.y = MGUIScreenBase.topBorder - fpsCounter.h * 1.1f;
        fpsCounter.x = MGUIScreenBase.rightBorder - fpsCounter.w * 1.1f;
        fpsCounter.rz = 0;
        fpsCounter.visible = false;
    }

    public bool isPortrait
    {
        get
        {
            return (Screen.height > Screen.width);
        }
    }
    public Vector3 slantForward
    {
        get
        {
            // The holder is created once and parented to this screen. Changing straightUI later
            // doesn't change its tilt.
            if (_slantForwardHolder == null)
            {
                _slantForwardHolder = new GameObject("slant fwd");
                _slantForwardHolder.transform.parent = transform;
                if (straightUI == false)
                {
                    _slantForwardHolder.transform.Rotate(new Vector3(0, 0, 10));
                }
            }
            // The holder's world right axis, tilted 10° unless straightUI. Items are pushed back
            // and slid forward along it.
            return _slantForwardHolder.transform.right;
        }
    }
    public override void openScreen()
    {
        base.openScreen();

        string nameStr = name.ToString();
        // "_"[0] is the char '_'. A name like "UI_Screen_Options" reports "Options"; names with
        // fewer than three parts are reported whole.
        string[] nSplit = nameStr.Split("_"[0]);
        if (nSplit.Length >= 3)
        {
            nameStr = nSplit[2];
        }
        GE_Analytics.Screen(nameStr);

        if (_triggerMenuMusic == true)
        {
            if (MGSoundManager.instance != null)
            {
                // The stored musicOn value defaults to 1, so music plays unless it was saved as 0
                // or less.
                if (MGLocalStorage.getInt("musicOn", 1) > 0)
                {
                    MGSoundManager.instance.ChangeMusicVolume(0.6f);
                    MGSoundManager.instance.setMusic("td_menuloop", true);
                }
            }
        }
    }
    /// <summary>
    /// _activationList is not cleared, so objects already queued are still activated. The slam
    /// delay restarts at 0.33, not the field's initial 0.15.
    /// </summary>
    protected void resetAnimationData()
    {
        _fadeUpList.Clear();
        _overexposureList.Clear();
        _offsetCorrectionList.Clear();
        _slamItems.Clear();
        _hSlamIntroStack = 0.33f;
        _revealTimer = 0;
        _bgExposure = -2;
    }
    /// <summary>
    /// Changes only the first matching item, and only while it is still in the fade list. Its alpha
    /// keeps being replaced by fadeLevel * alphaMax.
    /// </summary>
    public void changeTargetFadeColorOnObj(MGBaseObject obj, Color inColor)
    {
        foreach (FadeUpItem fItem in _fadeUpList)
        {
            if (fItem.obj == obj || fItem.tf == obj)
            {
                fItem.currentColor = inColor;
                break;
            }
        }
    }
    /// <summary>
    /// Caps the final alpha of the first matching item still fading. For example, 0.5 makes it end
    /// at half opacity.
    /// </summary>
    public void changeMaxAlphaOnObj(MGBaseObject obj, float inMax)
    {
        foreach (FadeUpItem fItem in _fadeUpList)
        {
            if (fItem.obj == obj || fItem.tf == obj)
            {
                fItem.alphaMax = inMax;
                break;
            }
        }
    }

    /// <summary>
    /// Overrides the stacked delay of the first slam item that uses this object.
    /// </summary>
    protected void changeSlamDelay(MGBaseObject obj, float delay)
    {
        foreach (HorizontalSlamItemItem item in _slamItems)
        {
            if (obj == item.obj)
            {
                item.introTime = delay;
                break;
            }
        }
    }

    /// <summary>
    /// Marks the item as captured so prepAnim and Update won't overwrite the given offset with the
    /// default 100-unit shift.
    /// </summary>
    protected void changePositionOffset(MGBaseObject obj, Vector3 offset)
    {
        foreach (FadeUpItem item in _offsetCorrectionList)
        {
            if (item.obj == obj || item.tf == obj)
            {
                item.offsetPosition = offset;
                item.didSetSpawnPosition = true;
                break;
            }
        }
    }
    /// <summary>
    /// Moves the rest x and y while keeping its z. The object is also reset to its off-screen
    /// start, so the slide replays from there.
    /// </summary>
    protected void changeSlamPosition(MGBaseObject obj, Vector3 targetPosition)
    {
        foreach (HorizontalSlamItemItem item in _slamItems)
        {
            if (obj == item.obj)
            {
                item.restPosition.x = targetPosition.x;
                item.restPosition.y = targetPosition.y;
                // Start distance behind the rest point along the right axis. Objects wider than 5
                // * rightBorder use 2.5 * w; otherwise 5 * rightBorder + w2 + 100. With
                // rightBorder 500, w 300 and w2 150 that is 2500 + 150 + 100 = 2750.
                obj.transform.position = item.restPosition - obj.transform.right * ((obj.w > rightBorder * 5f) ? obj.w * 2.5f : rightBorder * 5 + obj.w2 + 100);
                break;
            }
        }
    }
    /// <summary>
    /// An introTime of -1 means "use the stacked delay". The sprite comes from base.createSprite,
    /// so it skips the fade, overexposure, offset and activation lists and is visible at once,
    /// waiting off-screen.
    /// </summary>
    public MGBaseObject addHorizontalSlamItem(string inSprite, Vector3 restPosition, float inIntroTime = -1, float shakeAmp = 1f, bool useLocalPosition = false)
    {
        if (inIntroTime == -1)
        {
            inIntroTime = _hSlamIntroStack;
        }
        // The given z is treated as relative to _zStack.
        restPosition.z = _zStack + restPosition.z;
        HorizontalSlamItemItem item = new HorizontalSlamItemItem();
        item.restPosition = restPosition;
        item.introTime = inIntroTime;
        item.useLocalPosition = useLocalPosition;
        item.shakeAmp = shakeAmp;

        MGBaseObject obj = base.createSprite(inSprite);
        if (straightUI == false)
        {
            obj.transform.Rotate(new Vector3(0, 0, 10));
        }
        obj.transform.position = restPosition - obj.transform.right * ((obj.w > rightBorder * 5) ? obj.w * 2.5f : rightBorder * 5 + obj.w2 + 100); ;
        item.obj = obj;
        _slamItems.Add(item);
        // After a reset, default delays run 0.33, 0.48, 0.63 and so on.
        _hSlamIntroStack += 0.15f;
        return obj;
    }
    public override MGBaseObject createSprite(string inName)
    {
        // Routes the plain override to the overload below with fade, exposure and offset animation
        // all enabled.
        return createSprite(inName, null, true, true, true);
    }
    public override T createSprite<T>(string inName)
    {
        T obj = base.createSprite<T>(inName);
        if (obj == null) return null;

        // Unlike the non-generic overload, a renderer is optional here, and exposure starts at 0
        // instead of -0.5. The item always joins all three animation lists.
        if (animatedUIEnabledOnNewObjects == true)
        {
            FadeUpItem item = new FadeUpItem();
            item.obj = obj;

            item.currentColor = Color.white;
            item.currentColor.a = 0;

            item.exposure = 0;
            if (obj.GetComponent<Renderer>() != null)
            {
                item.materialInstance = obj.GetComponent<Renderer>().material;
            }

            MGMeshUtil.setMeshColor(obj, item.currentColor, false, false);
            _fadeUpList.Add(item);
            _overexposureList.Add(item);
            _offsetCorrectionList.Add(item);
            _activationList.Add(obj);

            obj.gameObject.SetActive(false);
        }
        return obj;
    }
    public MGBaseObject createSprite(string inName, Color? offsetColor = default(Color?), bool applyAnimFade = true, bool applyAnimExposure = true, bool applyAnimOffset = true)
    {
        MGBaseObject obj = base.createSprite(inName);
        if(obj == null)
        {
            return null;
        }
        // Objects without a renderer are returned visible and are not animated.
        if (obj.GetComponent<Renderer>() == null)
        {
            return obj;
        }
        if (animatedUIEnabledOnNewObjects == true)
        {
            FadeUpItem item = new FadeUpItem();
            item.obj = obj;

            // offsetColor sets the tint, and its alpha becomes alphaMax; without it the item fades
            // to opaque white. Every object still starts at alpha 0 and is queued for activation,
            // whatever the flags say.
            item.currentColor = (offsetColor == null) ? Color.white : offsetColor.Value;
            item.currentColor.a = 0;

            item.alphaMax = (offsetColor == null) ? 1 : offsetColor.Value.a;
            item.materialInstance = obj.GetComponent<Renderer>().material;
            MGMeshUtil.setMeshColor(obj, item.currentColor, false, false);

            if(applyAnimFade == true)
            {
                _fadeUpList.Add(item);
            }
            if (applyAnimExposure == true)
            {
                _overexposureList.Add(item);
            }
            if (applyAnimOffset == true)
            {
                _offsetCorrectionList.Add(item);
            }
            _activationList.Add(obj);

            obj.gameObject.SetActive(false);
        }
        return obj;
    }

    public override MGTextField createText(string inString, MGTextField.hAlign inHAlignment = MGTextField.hAlign.center, MGTextField.vAlign inVAlignment = MGTextField.vAlign.center, Color? inColor = null, Font inFont = null, int inSize = 0, float fieldWidthLimit = 0)
    {
        MGTextField txtField = base.createText(inString, inHAlignment, inVAlignment, inColor, inFont, inSize, fieldWidthLimit);

        // Text is tilted 10° to match the slanted layout. It joins the fade and offset lists but
        // not the overexposure list.
        if (straightUI == false)
        {
            txtField.transform.Rotate(new Vector3(0, 0, 10));
        }
        
        if (animatedUIEnabledOnNewObjects == true)
        {
            FadeUpItem item = new FadeUpItem();
            item.tf = txtField;

            // Without an explicit colour, text fades to the shared UI beige.
            item.currentColor = (inColor == null) ? GE_Assets.instance.color_UI_beige : inColor.Value;
            item.currentColor.a = 0;

            txtField.setColor(item.currentColor);
            _fadeUpList.Add(item);
            _offsetCorrectionList.Add(item);
            _activationList.Add(txtField);
            txtField.gameObject.SetActive(false);
        }
        return txtField;
    }
    /// <summary>
    /// Queues an existing text field to fade in again from alpha 0 at 0.25 per frame, which takes
    /// four frames. The item is not added to the offset list; prepAnim only captures positions for
    /// items already waiting there.
    /// </summary>
    public void ReanimateObject(MGTextField obj)
    {
        FadeUpItem item = new FadeUpItem();
        item.tf = obj;

        item.currentColor = obj.currentColor;
        item.currentColor.a = 0;
        item.fadeStep = 0.25f;

        obj.setColor(item.currentColor);
        _fadeUpList.Add(item);

        prepAnim(false);
    }
    /// <summary>
    /// The background is created through base.createSprite, so it bypasses the fade lists; its
    /// exposure is driven separately through _bgExposure.
    /// </summary>
    protected void createBG(string bgImage = "uiBG")
    {
        _bg = base.createSprite(bgImage);
        if (straightUI == true)
        {
            if (Screen.width > Screen.height)
            {
                // Scales the background so it covers the half-screen extent on the longer axis.
                // For example, rightBorder 960 and w2 512 give s = 960 / 510 ≈ 1.88.
                _bg.s = rightBorder / (_bg.w2 - 2);
            }
            else
            {
                _bg.s = topBorder / (_bg.h2 - 2);
            }
        }
        else
        {
            if (Screen.width > Screen.height)
            {
                // The tilted layout uses a 100 margin instead of 2, then offsets, rotates 10° and
                // widens the background by 1.5 so its edges don't show.
                _bg.s = rightBorder / (_bg.w2 - 100);
            }
            else
            {
                _bg.s = topBorder / (_bg.h2 - 100);
            }
            _bg.x = -30;
            _bg.y = -90;
            _bg.lrz = 10 * Mathf.Deg2Rad;
            _bg.sx *= 1.5f;
        }
        _bg.z = 200;

        // The first background with a renderer keeps its material instance in the static field.
        // Later backgrounds copy their texture into that material and set its _Overexpose back to
        // -2.
        if (_oxMaterial == null && _bg.GetComponent<Renderer>())
        {
            _oxMaterial = _bg.GetComponent<Renderer>().material;
        }
        else if (_bg.GetComponent<Renderer>())
        {
            _oxMaterial.SetTexture("_MainTex", _bg.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
            _oxMaterial.SetFloat("_Overexpose", -2);
        }
    }

    protected void createBackBtn(bool bottom = false)
    {
        // Created through the animated createSprite, so it fades in with the rest of the screen.
        _backBtn = createSprite("gBtnBack");
        setObjectInteraction(_backBtn, handleBack);
        if (Screen.width > Screen.height)
        {
            if (MGDeviceData.isTablet == false)
            {
                _backBtn.s = 0.9f;
            }
            else
            {
                _backBtn.s = 1.25f;
            }
        }
        else
        {
            if (MGDeviceData.isTablet == false)
            {
                _backBtn.s = 0.5f;
            }
            else
            {
                _backBtn.s = 1f;
            }
        }
        _backBtn.x = MGUIScreenBase.leftBorder + _backBtn.w2 + 40;
        _backBtn.y = bottom?MGUIScreenBase.bottomBorder + _backBtn.h2 + 30:MGUIScreenBase.topBorder - _backBtn.h2 - 30;
        _backBtn.z -= 50;
        _backBtn.soundUp = "UI_goBack";
        // Records the scale after sizing, so the press animation and ScaleToBase work from this
        // size.
        _backBtn.baseScale = _backBtn.transform.localScale;
    }

    /// <summary>
    /// For touches, a press grows the button to 1.3x; speed 1 is replaced with scaleSpeed 10, so
    /// this takes about 0.1 s. Moving outside restores the scale, and release navigates. Called
    /// with no interaction, as from Escape, it navigates at once, falling back to the main menu
    /// when the trail has no previous screen.
    /// </summary>
    protected virtual void handleBack(MGUIInteraction uii = null)
    {
        if(uii != null)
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
                if (MGMenuSystem.instance.openPreviousScreenInTrail() == false)
                {
                    MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>("");
                }
            }
            return;
        }
        if (MGMenuSystem.instance.openPreviousScreenInTrail() == false)
        {
            MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>("");
        }
    }

    /// <summary>
    /// Removes only the first match. The item stays in the fade and offset lists, and its exposure
    /// stays at whatever value was last written.
    /// </summary>
    public void removeFromOverexposureList(MGBaseObject obj)
    {
        for(int i = 0; i < _overexposureList.Count; i++)
        {
            FadeUpItem f = _overexposureList[i];
            if(f != null)
            {
                if(f.tf == obj || f.obj == obj)
                {
                    _overexposureList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// For each item not yet captured, it records the current local position as spawnPosition and
    /// pushes the item 100 units back along slantForward. Update later glides it back. After
    /// removing an entry whose objects are both gone, the loop stops, leaving later items for the
    /// next call.
    /// </summary>
    public override void prepAnim(bool logInfo = false)
    {
        if (logInfo) Debug.Log("prep anim > _offsetCorrectionList.Count: " + _offsetCorrectionList.Count);
        for (int i = 0; i < _offsetCorrectionList.Count; i++)
        {
            FadeUpItem item = _offsetCorrectionList[i];
            if (item.obj == null && item.tf == null)
            {
                _offsetCorrectionList.Remove(item);
                i--;
                break;
            }

            if (logInfo) Debug.Log("fItem.didSetSpawnPosition: " + item.didSetSpawnPosition);
            if (item.didSetSpawnPosition == false)
            {
                item.didSetSpawnPosition = true;
                if (item.obj != null)
                {
                    if (logInfo) Debug.Log("fItem.obj.transform.localPosition: " + item.obj.transform.localPosition);
                    item.spawnPosition = item.obj.transform.localPosition;
                    item.obj.transform.localPosition -= slantForward * 100;
                    item.offsetPosition = item.obj.transform.localPosition;
                }
                if (item.tf != null)
                {
                    item.spawnPosition = item.tf.transform.localPosition;
                    item.tf.transform.localPosition -= slantForward * 100;
                    item.offsetPosition = item.tf.transform.localPosition;
                }
            }
        }
    }

    public void FPSCounterUpdate()
    {
        if(fpsCounter != null)
        {
            // Two lines: frames per second, then average frame time in ms. For example, 0.0167 s
            // shows as "16.70".
            string fString = MGTime.fpsToIntString;
            fString = fString + "\n" + (MGTime.averageFrameTime * 1000).ToString("00.00");
            fpsCounter.uText.text = fString;
            // Below 35 fps shows red, 35 up to 45 yellow, otherwise green. The 0.8 multiplier also
            // scales alpha.
            if (MGTime.fps < 35)
            {
                fpsCounter.uText.color = Color.red;
            }
            else if (MGTime.fps < 45)
            {
                fpsCounter.uText.color = (Color.yellow * 0.8f);
            }
            else
            {
                fpsCounter.uText.color = (Color.green*0.8f);
            }
        }
    }
    public override void Update()
    {
        base.Update();
        _revealTimer += MGTime.deltaTime;
        // Recentres the camera each frame before shakes are added, so shake offsets never build
        // up.
        _uiCamera.transform.position = new Vector3(0, 0, _uiCamera.transform.position.z);

        for (int i = 0; i < _slamItems.Count; i++)
        {
            HorizontalSlamItemItem item = _slamItems[i];
            if(item.obj == null)
            {
                _slamItems.Remove(item);
                i--;
                // After removing a destroyed slam item, the rest of the list waits until the next
                // frame.
                break;
            }

            item.introTime -= MGTime.deltaTime;
            // Active for one second after the delay; the sound plays once on entry.
            if (item.introTime < 0 && item.introTime > -1)
            {
                if (item.didPlaySound == false)
                {
                    item.didPlaySound = true;
                    MGSoundManager.instance.playOneShot("UI_itemSlamIn", 0.75f);
                }
                float val = 0;
                if (item.useLocalPosition)
                {
                    Vector3 vDist = (item.restPosition - item.obj.transform.localPosition);
                    // Remaining distance to the rest point. It drives the shake strength, so the
                    // shake fades as the item lands.
                    val = vDist.magnitude;
                }
                else
                {
                    Vector3 vDist = (item.restPosition - item.obj.transform.position);
                    val = vDist.magnitude;
                }

                if (item.shakeAmp != 0)
                {
                    // With 1000 units left and shakeAmp 1, the x shake is 15 plus up to 2.5 of
                    // random.
                    _uiCamera.transform.position += new Vector3(val * 0.015f + UnityEngine.Random.value * val * 0.0025f, MathLib.rsplit * val * 0.0005f, 0) * item.shakeAmp;
                }
                if (item.useLocalPosition)
                {
                    // Each frame closes 33% of the remaining gap; for example, 2750 left becomes
                    // 1842.5.
                    item.obj.transform.localPosition += (item.restPosition - item.obj.transform.localPosition) * 0.33f;
                }
                else
                {
                    item.obj.transform.position += (item.restPosition - item.obj.transform.position) * 0.33f;
                }
            }
        }
        // Only the head is removed once done. Finished items further down stay in the list but are
        // skipped by the doneCorrecting check.
        if (_offsetCorrectionList.Count > 0 && _offsetCorrectionList[0].doneCorrecting == true)
        {
            _offsetCorrectionList.RemoveAt(0);
        }

        for(int i = 0; i < _offsetCorrectionList.Count; i++)
        {
            FadeUpItem item = _offsetCorrectionList[i];
            if ((item.obj == null && item.tf == null) || item == null)
            {
                _offsetCorrectionList.Remove(item);
                i--;
                break;
            }
            // Correction waits until the item has started fading in, so movement follows the
            // reveal order.
            if (item.fadeLevel > 0 && item.doneCorrecting == false)
            {
                // Fallback capture for items prepAnim never handled; the glide then starts on the
                // next frame.
                if (item.didSetSpawnPosition == false)
                {
                    item.didSetSpawnPosition = true;
                    if (item.obj != null)
                    {
                        item.spawnPosition = item.obj.transform.localPosition;
                        item.obj.transform.localPosition -= slantForward * 100;
                        item.offsetPosition = item.obj.transform.localPosition;
                    }
                    if (item.tf != null)
                    {
                        item.spawnPosition = item.tf.transform.localPosition;
                        item.tf.transform.localPosition -= slantForward * 100;
                        item.offsetPosition = item.tf.transform.localPosition;
                    }
                }
                else
                {
                    if (item.didPlaySound == false)
                    {
                        item.didPlaySound = true;
                        if (MGSoundManager.instance.checkSoundExists("UI_itemPopIn"))
                        {
                            MGSoundManager.instance.playOneShot("UI_itemPopIn", 0.5f);
                        }
                    }

                    if (item.obj != null)
                    {
                        item.obj.transform.localPosition = item.offsetPosition + (item.spawnPosition - item.offsetPosition) * item.offsetCorrectionProgress;
                    }
                    if (item.tf != null)
                    {
                        item.tf.transform.localPosition = item.offsetPosition + (item.spawnPosition - item.offsetPosition) * item.offsetCorrectionProgress;
                    }

                    // Progress only approaches 1, so at 0.99 the item is snapped exactly to its
                    // spawn position and marked done.
                    if (item.offsetCorrectionProgress >= 0.99)
                    {
                        item.doneCorrecting = true;
                        if (item.obj != null)
                        {
                            item.obj.transform.localPosition = item.spawnPosition;
                        }
                        if (item.tf != null)
                        {
                            item.tf.transform.localPosition = item.spawnPosition;
                        }
                    }

                    // Eased step. If deltaPUI were 1, progress would go 0 → 0.33 → 0.551 → 0.699.
                    item.offsetCorrectionProgress += (1 - item.offsetCorrectionProgress) * item.offsetCorrectionSpeed * MGTime.deltaPUI;
                    if (item.offsetCorrectionProgress >= 1)
                    {
                        item.offsetCorrectionProgress = 1;
                    }
                }
            }
        }

        bool didCheckLast = true;
        for (int i = 0; i < _activationList.Count; i++)
        {
            MGBaseObject a = _activationList[i];
            if (a != null)
            {
                didCheckLast = false;
            }
            else
            {
                continue;
            }
            // Each live object's nval grows by one per frame until it exceeds 1. Starting from 0,
            // an object is activated on its third Update.
            if (a.nval > 1)
            {
                a.gameObject.SetActive(true);
                _activationList.Remove(a);
                i--;
            }
            a.nval += 1;
            
        }
        // True when no live entries remain; the list then holds only destroyed objects, so it is
        // emptied.
        if(didCheckLast == true)
        {
            if (_activationList.Count > 0)
            {
                _activationList.Clear();
            }
        }

        for (int i = 0; i < _overexposureList.Count; i++)
        {
            FadeUpItem overItem = _overexposureList[i];
            if(overItem == null)
            {
                continue;
            }
            if (overItem.obj == null && overItem.tf == null)
            {
                _overexposureList.Remove(overItem);
                i--;
                break;
            }
            // Exposure rises toward exposureMax at delta25UI for up to 0.5 unscaled seconds, then
            // decays toward 0. The material is updated even before the item fades in.
            if (overItem.fadeLevel > 0.5f)
            {
                overItem.exposureTimer += MGTime.deltaTimeUnscaled;
                if (overItem.exposureTimer < 0.5f)
                {
                    if (overItem.exposure > overItem.exposureMax*0.9f)
                    {
                        // Reaching 90% of the maximum (1.8 with the default 2) ends the ramp
                        // early.
                        overItem.exposureTimer = 0.5f;
                    }
                    overItem.exposure += (overItem.exposureMax - overItem.exposure) * MGTime.delta25UI;
                }
                else
                {
                    overItem.exposure += (-overItem.exposure) * MGTime.delta10UI * 0.5f;
                }
            }
            if (overItem.materialInstance != null)
            {
                overItem.materialInstance.SetFloat("_Overexpose", overItem.exposure);
            }
        }

        for (int i = 0; i < _fadeUpList.Count; i++)
        {
            // Drops destroyed entries from the head only, so the head is always live or the list
            // is empty.
            if (_fadeUpList[0].obj == null && _fadeUpList[0].tf == null)
            {
                _fadeUpList.RemoveAt(0);
            }
            else
            {
                break;
            }
        }
        // Only the head fades, so items appear one after another in creation order, starting after
        // 0.33 s.
        if (_revealTimer > 0.33f && _fadeUpList.Count > 0)
        {
            FadeUpItem item = _fadeUpList[0];
            item.fadeLevel += item.fadeStep;
            if(item.fadeLevel >= 1)
            {
                item.fadeLevel = 1;
            }
            if (item.tf != null)
            {
                item.currentColor.a = item.fadeLevel * item.alphaMax;
                item.tf.setColor(item.currentColor);
            }
            if (item.obj != null)
            {
                item.currentColor.a = item.fadeLevel * item.alphaMax;
                MGMeshUtil.setMeshColor(item.obj, item.currentColor, false, false);
            }
            if(item.fadeLevel >= 1)
            {
                _fadeUpList.RemoveAt(0);
            }
        }
        // The background exposure rises until it reaches 90% of its maximum or until 1.5 s pass,
        // then decays. Jumping the timer to 1.5 also opens the 0.33 s fade gate.
        if(_revealTimer < 1.5f)
        {
            _bgExposure += (_bgExposureMax - _bgExposure) * MGTime.delta10UI;
            if(_bgExposure >= _bgExposureMax*0.9f)
            {
                _revealTimer = 1.5f;
            }
        }
        else
        {
            _bgExposure += (-_bgExposure) * MGTime.delta10UI * 0.5f;
        }
        if(_bg != null && _bg.GetComponent<Renderer>())
        {
            // Written to the shared material, so every renderer using it changes.
            _bg.GetComponent<Renderer>().sharedMaterial.SetFloat("_Overexpose", _bgExposure);
        }

        _shakeAmp *= 0.98f;
        if (_shakeAmp > 0.05f)
        {
            _uiCamera.transform.position += new Vector3(Mathf.Sin(_shakeAmp * 0.8f) * 0.1f * _shakeAmp, Mathf.Sin(_shakeAmp * 0.4f) * 0.09f * _shakeAmp, 0);
        }

        HandleOSBackButton();
    }

    /// <summary>
    /// Escape (which also receives the Android back key in Unity) calls handleBack with no
    /// interaction.
    /// </summary>
    protected virtual void HandleOSBackButton()
    {
        if ((_backBtn != null && _backBtn.gameObject.activeInHierarchy) || _handleBackButton)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                handleBack();
            }
        }
    }

    /// <summary>
    /// Defaults used when ScaleBtn receives 1 for mult or speed.
    /// </summary>
    private float maxScaleMult = 1.2f;
    private float scaleSpeed = 10f;

    /// <summary>
    /// Restores the base scale at once and clears lerping, so a running ScaleBtn also ends on the
    /// base scale.
    /// </summary>
    public void ScaleToBase(MGBaseObject btn)
    {
        lerping = false;
        btn.transform.localScale = btn.baseScale;
    }

    /// <summary>
    /// Grows the button from baseScale to mult times it in 1/speed seconds of scaled time. At speed
    /// 10 and 60 fps, delta rises about 0.167 per frame, so about six frames. Passing 1 selects the
    /// defaults. If lerping was cleared meanwhile, the loop still finishes but the last step
    /// restores baseScale.
    /// </summary>
    public IEnumerator ScaleBtn(MGBaseObject btn, float speed=1f, float mult=1f)
    {
        if(speed == 1f)
        {
            speed = scaleSpeed;
        }

        if(mult == 1)
        {
            mult = maxScaleMult;
        }

        var t = btn.transform;
        Vector3 baseScale = btn.baseScale;
        lerping = true;
        float delta = 0f;
        float newScale;
        while (delta < 1)
        {
            newScale = Mathf.Lerp(1, mult, delta);
            t.localScale = baseScale * newScale;
            
            delta += Time.deltaTime * speed;
            yield return null;
        }
        if (lerping == true)
        {
            t.localScale = baseScale * mult;
            lerping = false;
        }
        else
        {
            t.localScale = baseScale;
        }
    }
}
