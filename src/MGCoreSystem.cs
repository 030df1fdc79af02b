/*
 * Base Unity component for a system that builds and owns scene objects, UI screens and child
 * systems, and routes pointer input to them. `init` must run first because it finds the UI camera
 * that `addUIScreen` and `openUIScreen` rely on. The factory methods create objects, give them
 * this system as parent system, and queue them in `_newObjects`; the next `Update` calls
 * `secondaryInit` on each queued object and then empties the queue. Screens and subsystems are
 * held in dictionaries keyed by type, with at most one of each type. `openUIScreen` records
 * screens in a navigation trail, and `openPreviousScreenInTrail` walks back along it.
 * `handleUserInput` turns touches or the mouse into down, moved, up, pinch and wheel calls, which
 * are passed to the current screen and then to every subsystem.
 */
#define DEBUG_MODE

using UnityEngine;
using System.Collections.Generic;

public class MGCoreSystem : MonoBehaviour
{
    /// <summary>
    /// Stays null unless `setParentSystem` is called, so a top-level system has no parent.
    /// </summary>
    protected MGCoreSystem _parentSystem;

    protected MGUIScreenBase        _currentScreen;
    /// <summary>
    /// Objects created since the last `Update`, waiting for `secondaryInit`; `Update` clears the
    /// list every frame.
    /// </summary>
    List<MGBaseObject>              _newObjects                 = new List<MGBaseObject>();
    /// <summary>
    /// Every pool made by `createObjectPool`, kept so that `destructObjects` can clear them.
    /// </summary>
    List<MGObjectPool>              _poolList                   = new List<MGObjectPool>();
    /// <summary>
    /// Holds one screen instance per screen type. It is filled lazily by `openUIScreen`, and
    /// screens stay registered while inactive.
    /// </summary>
    Dictionary<System.Type,MGUIScreenBase>          _uiScreens  = new Dictionary<System.Type, MGUIScreenBase>();
    /// <summary>
    /// Holds one child system per type, keyed by the type argument used when it was added.
    /// </summary>
    Dictionary<System.Type,MGCoreSystem>            _subSystems = new Dictionary<System.Type, MGCoreSystem>();
    /// <summary>
    /// Stack of screen types; the last entry is the most recently opened screen that allows trail
    /// navigation.
    /// </summary>
    List<System.Type> _screenTrail              = new List<System.Type>();


    List<Touch>             _touches            = null;

    /// <summary>
    /// Mobile updates this on touch Began and on single-touch Moved; desktop updates it at the end
    /// of every `handleUserInput` call.
    /// </summary>
    protected Vector3       _lastInputPosition  = new Vector3();
    /// <summary>
    /// On desktop this is the mouse movement measured on the previous `handleUserInput` call, so
    /// `handleMoved` receives a delta that is one call old.
    /// </summary>
    protected Vector3       _inputPositionDiff  = new Vector3();
    /// <summary>
    /// Set to 1 in `init`; `handleMoved` compares against its square because `_dragAmount` sums
    /// squared magnitudes.
    /// </summary>
    protected float         _dragThreshhold     = 0;
    /// <summary>
    /// Reset to 0 by `handleDown`, then grows with each `handleMoved` until it reaches the
    /// threshold.
    /// </summary>
    protected float         _dragAmount         = 0;

    protected Camera        _uiCamera;
    protected Transform     _uiCameraTramsform;

    /// <summary>
    /// Slot 0 holds the mouse position in centre-origin coordinates with y growing downward; only
    /// slot 0 is ever written, in `Update`.
    /// </summary>
    protected float[]       touchX              = new float[2];
    protected float[]		touchY				= new float[2];
    protected bool[]		touchActive			= new bool[2];

    public MGCoreSystem()
    {
    }

    public virtual void init()
    {
        // Set before the camera search so the threshold exists even when no UI camera is found.
        _dragThreshhold = 1.0f;

        if (_uiCamera == null)
        {
            // Search this object and its children first; this overload of
            // `GetComponentsInChildren` skips inactive objects.
            Camera[] cams = this.gameObject.GetComponentsInChildren<Camera>();
            if (cams.Length < 1)
            {
                // check any
                cams = new Camera[1] { MGTools.findComponentInParentHeirarchy<Camera>(this.gameObject) };
            }
            foreach (Camera cam in cams)
            {
                if (cam != null)
                {
                    // The first camera on the MGUI layer is adopted and the search stops.
                    if (cam.gameObject.layer == LayerMask.NameToLayer("MGUI"))
                    {
                        _uiCamera = cam;
                        _uiCameraTramsform = cam.transform;
                        break;
                    }
                    else if (cams.Length == 1)
                    {
                        if (this.gameObject.layer == LayerMask.NameToLayer("MGUI"))
                        {
                            Debug.LogWarning("found camera but not on MGUI layer");
                        }
                    }
                }
            }
        }
    }
    
    public Camera uiCam
    {
        get { return _uiCamera; }
    }

    public Transform uiCamTransform
    {
        get { return _uiCameraTramsform; }
    }

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void reset()
    {

    }

    public MGUIScreenBase getCurrentScreen()
    {
        return _currentScreen;
    }

    /// <summary>
    /// Includes screens that are currently inactive, because closed screens stay in `_uiScreens`.
    /// </summary>
    public void recalculateUIScreenScaleValues()
    {
        foreach (KeyValuePair<System.Type,MGUIScreenBase> kvp in _uiScreens)
        {
            MGUIScreenBase screen = kvp.Value;
            screen.calculateViewPortScale();
        }
    }

    /// <summary>
    /// The container is parented under this system, so destroying the system takes the container
    /// with it; the pool is also recorded for `destructObjects`.
    /// </summary>
    public virtual MGObjectPool createObjectPool(string inName)
    {
        MGObjectPool newPool = new MGObjectPool();

        newPool.container = new GameObject(inName);
        newPool.container.transform.parent = this.transform;

        _poolList.Add(newPool);

        return newPool;
    }

    /// <summary>
    /// Wraps a camera in a new holder at this system's origin. The camera's local offset is zeroed,
    /// so moving the returned `MGCamera` moves the camera. `init` runs on the holder before it is
    /// parented.
    /// </summary>
    public MGCamera attachMGCamera(Camera attachedCamera)
    {
        GameObject go = new GameObject("mgCam_" + attachedCamera.name);
        MGCamera mgCam = go.AddComponent<MGCamera>();
        mgCam.init();
        mgCam.transform.parent = this.transform;
        mgCam.transform.localPosition = Vector3.zero;
        attachedCamera.transform.parent = mgCam.transform;
        attachedCamera.transform.localPosition = Vector3.zero;

        return mgCam;
    }

    public virtual MGBaseObject createRTTSprite(RenderTexture rtInstnace, string shader)
    {
        GameObject go = new GameObject(rtInstnace.name);
        MGBaseObject image = go.AddComponent<MGBaseObject>();
        go.layer = this.gameObject.layer;
        go.transform.parent = this.transform;
        image.setParentSystem(this);

        MGSpriteData tileData = new MGSpriteData();
        // One frame whose sprite data covers the full render-texture width and height.
        tileData.prepArraysWithNumFrames(1);
        tileData.initData("rtt", rtInstnace.width, rtInstnace.height, 0, 0, 0, 0, 0, 0);
        tileData.createBaseRenderDataFromSourceSize(rtInstnace.width, rtInstnace.height);

        image.initFromRTInstance(tileData, rtInstnace, shader);
        // `init` runs after the texture is bound; `secondaryInit` follows on the next `Update`.
        image.init();
        _newObjects.Add(image);

        return image;
    }

    // when a width limit is desired, pass this value in next (to be used for localisation support)
    // it set will set multiple lines and appropriate constraint in UGUI.
    // when this value is 0, single line is assumed.
    public virtual MGTextField createText(string inString, int inSize, float fieldWidthLimit = 0)
    {
        // Centre-aligned text with the default colour and font.
        return createText(inString, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, inSize, fieldWidthLimit);
    }// createText

    public virtual MGTextField createText(string inString, Color? inColor)
    {
        // Passing size 0 selects `MGTextField.defaultFontSize` in the full overload.
        return createText(inString, MGTextField.hAlign.center, MGTextField.vAlign.center, inColor, null, 0, 0);
    }// createText

    /// <summary>
    /// Builds a UGUI Text label and derives its pivot and size. When `fieldWidthLimit` is greater
    /// than 0 and the text is wider, wrapping is enabled and the rect width is clamped to the
    /// limit.
    /// </summary>
    public virtual MGTextField createText(string inString, MGTextField.hAlign inHAlignment = MGTextField.hAlign.center, MGTextField.vAlign inVAlignment = MGTextField.vAlign.center, Color? inColor = null, Font inFont = null, int inSize = 0, float fieldWidthLimit = 0)
    {
        if (inFont == null)
        {
            if (MGTextField.defaultFont != null)
            {
                inFont = MGTextField.defaultFont;
            }
            else
            {
                Debug.LogError("@@@ ERROR: no UGUI font supplied and no default is set, creating empty MGTextField object");
                // Returns a field with no Text component instead of null, so callers always get an
                // object back.
                return createObj<MGTextField>("FAILED TEXT FIELD");
            }
        }

        // Names the object from the first 10 characters; for example "Hello world!" gives
        // "uguitext_Hello worl". `createObj<T>` sets the layer but does not parent the object
        // under this system.
        MGTextField out_mgText = createObj<MGTextField>("uguitext_" + (inString.Length <= 10 ? inString : (inString.Substring(0,10))));

        // Adding a UGUI Graphic also adds the RectTransform that the next line reads.
        UnityEngine.UI.Text textField = out_mgText.gameObject.AddComponent<UnityEngine.UI.Text>();
        RectTransform textRectTrans = textField.GetComponent<RectTransform>();

        // variables for evaluating any text changes before displaying
        textField.horizontalOverflow = HorizontalWrapMode.Overflow;
        // Overflow on both axes makes `preferredWidth` report the unwrapped width used by the
        // limit check below.
        textField.verticalOverflow  = VerticalWrapMode.Overflow;
        // The anchor's vertical part is always Middle; vertical alignment only affects the pivot
        // set further down.
        textField.alignment         = TextAnchor.MiddleCenter;
        if (inHAlignment == MGTextField.hAlign.left)    textField.alignment = TextAnchor.MiddleLeft;
        if (inHAlignment == MGTextField.hAlign.right)   textField.alignment = TextAnchor.MiddleRight;

        // Markup characters are shown literally and are counted in the preferred size.
        textField.supportRichText = false;

        // autoscaling in UGUI is very buggy. It tends to undersize on the very first frame is is called then grabs a big jump on the next.
        // I am forcing  a larger initial size here and it seems to correct most of the time. visual fix only, doesn't effect bounds calcs
        if (inFont != null && inFont.dynamic) textField.resizeTextForBestFit = true;

        textField.font              = inFont;
        // The same fallback also caps best-fit growth through `resizeTextMaxSize`.
        textField.fontSize          = inSize <= 0 ? MGTextField.defaultFontSize : inSize;
        textField.text              = inString;
        textField.color             = (inColor != null) ? ((Color)inColor) : (Color)MGTextField.defaultColor;
        textField.resizeTextMaxSize = inSize <= 0 ? MGTextField.defaultFontSize : inSize;

        out_mgText.tfType   = TFType.uguitext;
        out_mgText.uText    = textField;

        // Left keeps whatever `hPivot` the field already has; only `hPivot.x` is used when the
        // rect pivot is set.
        switch (inHAlignment)
        {
            case MGTextField.hAlign.left:
                // default
                break;

            case MGTextField.hAlign.center:
                out_mgText.hPivot = new Vector2(0.5f, 0.5f);
                break;

            case MGTextField.hAlign.right:
                out_mgText.hPivot = Vector2.one;
                break;
        }

        // Top keeps the existing `vPivot`; only `vPivot.y` is used when the rect pivot is set.
        switch (inVAlignment)
        {
            case MGTextField.vAlign.top:
                break;

            case MGTextField.vAlign.center:
                out_mgText.vPivot = new Vector2(0.5f, 0.5f);
                break;

            case MGTextField.vAlign.bottom:
                out_mgText.vPivot = Vector2.one;
                break;
        }

        // if inFieldWidthLimit > 0, we need to check we've not gone over our intended value.
        // uGUI will auto scale font just to make the text fit, I want to scale back to our max value and allow a wrap 
        var actualPrefferedWidth = textField.preferredWidth;
        // Example: with a limit of 300 and a preferred width of 420, wrapping turns on and the
        // rect is 300 wide. A limit of 0 skips this step.
        if (textField.preferredWidth > fieldWidthLimit && fieldWidthLimit > 0)
        {
            textField.horizontalOverflow = HorizontalWrapMode.Wrap;
            actualPrefferedWidth = fieldWidthLimit;
            out_mgText.h = textField.flexibleHeight;
        }
        // The height is read after any switch to Wrap, so it reflects the wrapped line count.
        textRectTrans.sizeDelta = new Vector2(actualPrefferedWidth, textField.preferredHeight);
        textRectTrans.pivot = new Vector2(out_mgText.hPivot.x, out_mgText.vPivot.y);
        
        // `w` stores `preferredWidth`, not the clamped width, so it can exceed the rect width when
        // a limit applied.
        out_mgText.w = textField.preferredWidth;
        // `h` keeps the larger of its earlier value and the preferred height.
        if (textField.preferredHeight > out_mgText.h)
        {
            out_mgText.h = textField.preferredHeight;
        }

        // Multiplies the existing scale, so the object's starting scale of the field is kept; for
        // example, a Russian font turns scale 1 into 0.7.
        out_mgText.s *= UpdateScaleBasedOnFont(inFont);

        return out_mgText;
    }// createText

    /// <summary>
    /// Checks fonts in a fixed order and the first match wins; any other font returns 1, which
    /// leaves the scale unchanged.
    /// </summary>
    private float UpdateScaleBasedOnFont(Font chosenFont)
    {
        if (GE_Assets.instance.DoesFontMatch(chosenFont, DTranslation.eLanguage.ru))
            return 0.7f;
        else if (GE_Assets.instance.DoesFontMatch(chosenFont, DTranslation.eLanguage.ar))
            return 0.9f;
        else if (GE_Assets.instance.DoesFontMatch(chosenFont, DTranslation.eLanguage.pt_PT))
            return 0.8f;

        return 1.0f;
    }

    public virtual MGTextField createBitmapText(string inString, MGTextField.hAlign inHAlignment = MGTextField.hAlign.center, MGTextField.vAlign inVAlignment = MGTextField.vAlign.center, Color? inColor = null, string inFont = "", float fieldWidthLimit = 0)
    {
        // An empty name falls back to the default bitmap font. If that is also empty, only a
        // warning is logged and creation carries on.
        if (inFont.Length < 1)
        {
            inFont = MGTextField.defaultBitmapFont;
        }
        if (inFont.Length < 1)
        {
            Debug.LogWarning("createText failed, no font specified and no default font set");
        }

        string gameObjectName = inString;
        if (gameObjectName.Split(' ').Length > 1)
        {
            gameObjectName = gameObjectName.Split(' ')[0];
        }
        if (gameObjectName.Length > 12)
        {
            gameObjectName = gameObjectName.Substring(0, 12);
        }

        MGTextField out_mgText = createObj<MGTextField>(gameObjectName);
        // Unity's object-to-bool check, which is false for null or destroyed objects.
        if(out_mgText)
        {
            out_mgText.fieldWidthLimit  = fieldWidthLimit;
            out_mgText.alignment        = inHAlignment;
            out_mgText.vertAlignment    = inVAlignment;
            out_mgText.setBitmapString(inString, inHAlignment, inVAlignment, inFont, inColor);
            out_mgText.gameObject.name = inString;
        }

        return out_mgText;
    }// createText
    
    // create from font char - a sprite unit containing one letter on a bitmap font.
    public virtual MGFontCharacterSprite createFontCharacterFromKeycode(int keyCode, string inFont)
    {
        // `ConvertFromUtf32` throws for surrogate or out-of-range code points, so `keyCode` must
        // be a valid Unicode scalar.
        GameObject go = new GameObject("fontCharacter_" + System.Char.ConvertFromUtf32(keyCode));
        MGFontCharacterSprite out_character = go.AddComponent<MGFontCharacterSprite>();
        out_character.setParentSystem(this);
        out_character.createSpriteData(MGBitmapFontLoader.getSpriteForKeycode(keyCode, inFont));

        // make sure we've got valid data before continuing
        if (out_character.charData == null)
        {
            // Bails out before layer, parenting, `init` and queuing, so a failed character never
            // receives `secondaryInit`.
            return null;
        }

        go.layer = this.gameObject.layer;
        go.transform.parent = this.transform;

        out_character.init();
        _newObjects.Add(out_character);

        return out_character;
    }// createFontCharacterFromKeycode

    /// <summary>
    /// The atlas sprite is looked up by the same name given to the GameObject.
    /// </summary>
    public virtual MGBaseObject createSprite(string inName)
    {
        GameObject go = new GameObject(inName);
        MGBaseObject image = go.AddComponent<MGBaseObject>();
        image.setParentSystem(this);

        image.createSpriteData(MGAtlasLoader.getSpriteNamed(inName));

        go.layer = this.gameObject.layer;
        go.transform.parent = this.transform;

        image.init();
        _newObjects.Add(image);

        return image;
    }

    public virtual T createSprite<T>(string inName) where T : MGBaseObject
    {
        GameObject go = new GameObject(inName);
        T image = go.AddComponent<T>();
        // Returns null before any parent system, sprite data or parenting is set.
        if (image == null)
        {
            Debug.LogError("MGCoreSystem > createSprite > creation failed - could not cast requested type as MGBaseObject (" + inName + ")");
            return null;
        }
        image.setParentSystem(this);
        image.createSpriteData(MGAtlasLoader.getSpriteNamed(inName));

        go.layer = this.gameObject.layer;
        go.transform.parent = this.transform;

        image.init();
        _newObjects.Add(image);

        return image;
    }


    /// <summary>
    /// Makes a bare object with no sprite data and no parent transform; only the layer is copied
    /// from this system.
    /// </summary>
    public virtual T createObj<T>(string inName) where T : MGBaseObject
    {
        GameObject go = new GameObject(inName);
        T newObject = go.AddComponent<T>();

        if (newObject == null)
        {
            Debug.LogError("MGCoreSystem > createObj > creation failed - could not cast requested type as MGBaseObject (" + inName + ")");
            return null;
        }

        newObject.setParentSystem(this);
        go.layer = this.gameObject.layer;
        newObject.init();

        _newObjects.Add(newObject);

        return newObject;
    }

    /// <summary>
    /// Requires an `MGBaseObject` on the prefab root. Width and height come from world-space mesh
    /// bounds, and the layer is taken from the prefab rather than this system.
    /// </summary>
    public virtual MGBaseObject createObj(Transform prefab)
    {
        Transform newInstance   = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
        GameObject newGameObj   = newInstance.gameObject;
        MGBaseObject newObject  = newGameObj.GetComponent<MGBaseObject>();
        if (newObject == null)
        {
            Debug.LogError("MGCoreSystem > createObj > creation failed - could not cast requested type as MGBaseObject");
            return null;
        }

        // Renaming drops the "(Clone)" suffix that `Instantiate` adds.
        newObject.name = prefab.name;
        newObject.setParentSystem(this);

        MeshRenderer meshRend = newObject.GetComponent<MeshRenderer>();
        if (meshRend != null)
        {
            newObject.w = meshRend.bounds.size.x;
            newObject.h = meshRend.bounds.size.y;
        }

        newGameObj.layer = prefab.gameObject.layer;
        newGameObj.transform.parent = this.transform;
        newObject.init();

        _newObjects.Add(newObject);

        return newObject;
    }

    public virtual MGBaseObject createObj(string objName)
    {
        GameObject newGameObj   = new GameObject(objName);
        MGBaseObject newObject  = newGameObj.AddComponent<MGBaseObject>();

        newObject.name = newGameObj.name;

        newObject.setParentSystem(this);
        // Placeholder size of 1×1 because there is no mesh to measure.
        newObject.w = 1;
        newObject.h = 1;

        newGameObj.layer = this.gameObject.layer;
        newGameObj.transform.parent = this.transform;
        newObject.init();

        _newObjects.Add(newObject);

        return newObject;
    }

    public virtual MGBaseObject loadPrefab(string prefabName)
    {
        return loadPrefab<MGBaseObject>(prefabName);
    }

    /// <summary>
    /// Unlike the `createObj` methods, this sets no parent system, calls no `init` and does not
    /// queue the object for `secondaryInit`.
    /// </summary>
    public virtual T loadPrefab<T>(string prefabName) where T : MGBaseObject
    {
        Debug.Log("loadPrefab > prefabName: " + prefabName);
        T newObject = Instantiate(Resources.Load(prefabName, typeof(T))) as T;
        newObject.transform.parent = this.transform;
        return newObject;
    }

    public virtual T createObj<T>(Transform prefab) where T : MGBaseObject
    {
        Transform newInstance   = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
        GameObject newGameObj   = newInstance.gameObject;
        T newObject             = newGameObj.GetComponent<T>();
        if (newObject == null)
        {
            Debug.LogError("MGCoreSystem > createObj > creation failed - could not get specified component on new instance");
            return null;
        }
        newObject.name = prefab.name;
        newObject.setParentSystem(this);

        MeshRenderer meshRend = newObject.GetComponent<MeshRenderer>();
        if (meshRend != null)
        {
            newObject.w = meshRend.bounds.size.x;
            newObject.h = meshRend.bounds.size.y;
        }
        // Here the layer comes from this system, unlike the non-generic prefab overload, which
        // copies the prefab's layer.
        newGameObj.layer = this.gameObject.layer;
        newGameObj.transform.parent = this.transform;
        newObject.init();

        _newObjects.Add(newObject);

        return newObject;
    }

    public virtual T createDynamicMesh<T>(string inName, Material inMaterial, int triangleCount = -1) where T : MGBaseObject
    {
        GameObject go = new GameObject("dynamicMesh_" + inName);
        T newObject = go.AddComponent<T>();
        if (newObject == null)
        {
            Debug.LogError("MGCoreSystem > createDynamicMesh > creation failed - could not cast requested type as MGBaseObject (" + typeof(T) + ")");
            return null;
        }

        newObject.setParentSystem(this);
        // `triangleCount` −1 is passed through unchanged as the default.
        newObject.createDynamicMesh(inMaterial, triangleCount);

        go.layer = this.gameObject.layer;
        go.transform.parent = this.transform;
        newObject.init();

        _newObjects.Add(newObject);
        return newObject;
    }

    protected virtual MGUIScreenBase addUIScreen<T>() where T : MGUIScreenBase
    {
        return addUIScreen(typeof(T));
    }

    /// <summary>
    /// Returns null for a type already registered. A new screen gets the UI camera before `init`,
    /// sits on the MGUI layer at this system's position, and starts inactive until `openUIScreen`
    /// shows it.
    /// </summary>
    protected virtual MGUIScreenBase addUIScreen(System.Type inScreenClass)
    {
        if (_uiScreens.ContainsKey(inScreenClass))
        {
            Debug.LogError("MGCoreSystem > addSubSystem > already has subsystem for key: " + inScreenClass);
            return null;
        }

        GameObject go = new GameObject("UI SCREEN " + inScreenClass);
        MGUIScreenBase newScreen = go.AddComponent(inScreenClass) as MGUIScreenBase;
        newScreen.setCamera(_uiCamera);
        newScreen.setParentSystem(this);
        newScreen.gameObject.layer = LayerMask.NameToLayer("MGUI");
        newScreen.init();
        newScreen.transform.parent = this.transform;
        newScreen.transform.position = this.transform.position;

        _uiScreens.Add(inScreenClass, newScreen);

        newScreen.gameObject.SetActive(false);

        return newScreen;
    }

    /// <summary>
    /// Adds one subsystem per type from a prefab; the prefab root must carry a T component. `init`
    /// runs before parenting, and `SetParent` with false keeps the prefab's local pose relative to
    /// this system.
    /// </summary>
    protected T addSubSystemFromPrefab<T>(Transform inPrefab) where T : MGCoreSystem
    {
        if (_subSystems.ContainsKey(typeof(T)))
        {
            Debug.LogError("MGCoreSystem > addSubSystem > already has subsystem for key: " + typeof(T));
            return null;
        }

        Transform newInstance           = GameObject.Instantiate(inPrefab, Vector3.zero, Quaternion.identity) as Transform;
        T newSubSystem                  = newInstance.gameObject.GetComponent<T>();
        if (newSubSystem == null)
        {
            Debug.LogError("MGCoreSystem > addSubSystem > failed - could not cast requested type as MGCoreSystem (" + typeof(T) + ")");
            return null;
        }
        newSubSystem.setParentSystem(this);
        newSubSystem.init();

        newSubSystem.transform.SetParent(this.transform, false);

        _subSystems.Add(typeof(T), newSubSystem);

        return newSubSystem;
    }

    /// <summary>
    /// Same rules as the prefab version, but builds an empty GameObject named after the type.
    /// </summary>
    protected T addSubSystem<T>() where T : MGCoreSystem
    {
        if (_subSystems.ContainsKey(typeof(T)))
        {
            Debug.LogError("MGCoreSystem > addSubSystem > already has subsystem for key: " + typeof(T));
            return null;
        }

        GameObject go = new GameObject(typeof(T).ToString());
        T newSubSystem = go.AddComponent<T>();
        newSubSystem.setParentSystem(this);
        newSubSystem.init();
        newSubSystem.transform.parent = this.transform;

        _subSystems.Add(typeof(T), newSubSystem);

        return newSubSystem;
    }

    // this should kill the subsystem entirely
    protected void removeSubSystem(MGCoreSystem inSubSystem)
    {
        // The lookup uses the runtime type, so only subsystems stored under their exact runtime
        // type are found. `destruct` runs before the entry is removed.
        if (inSubSystem == null)
        {
            Debug.LogError("### attempting to remove null subSystem");
            return;
        }
        if (_subSystems.ContainsKey(inSubSystem.GetType()))
        {
            inSubSystem.destruct();
            _subSystems.Remove(inSubSystem.GetType());
        }
        else
        {
            Debug.LogError("### removeSubSystem() > _subSystems does not contain: " + inSubSystem.GetType());
        }
    }

    public void setParentSystem(MGCoreSystem inParentSystem)
    {
        _parentSystem = inParentSystem;
    }

    
    /// <summary>
    /// Registers the screen first if needed; the non-generic overload repeats the check.
    /// </summary>
    public virtual void openUIScreen<T>(string customInputVal = "") where T : MGUIScreenBase
    {
        if (!_uiScreens.ContainsKey(typeof(T)))
        {
            addUIScreen<T>();
        }

        openUIScreen(typeof(T), customInputVal);
    }
    
    /// <summary>
    /// Shows a screen and hides the previous one. The order is: push to trail, play sound, pass
    /// transferables, activate, reset, apply custom input, open, then close the old screen.
    /// `_uiCamera` must be non-null, so `init` has to have found it.
    /// </summary>
    public void openUIScreen(System.Type inScreenClass, string customInputVal = "")
    {
        if (!_uiScreens.ContainsKey(inScreenClass))
        {
            this.addUIScreen(inScreenClass);
        }

        MGUIScreenBase oldScreen = _currentScreen;
        MGUIScreenBase newScreen = _uiScreens[inScreenClass];

        // if we are already on this screen, bail out to prevent duplication
        if (oldScreen == newScreen && oldScreen.isOpen)
        {
            return;
        }

        // The push happens after the duplicate check, so reopening the same open screen adds no
        // trail entry.
        if (newScreen.validInScreenNavTrail)
        {
            _screenTrail.Add(inScreenClass);    
        }

        if (MGSoundManager.instance != null && newScreen.triggerSoundOnOpen)
        {
            MGSoundManager.instance.playGenericOpenScreenSound(0.5f);
        }

        // grab transferables from current screen
        if (_currentScreen != null)
        {
            // Passes every active `MGBaseObject` under the outgoing screen to the new one before
            // the old screen is closed.
            newScreen.setTransferrableObjects(_currentScreen.gameObject.GetComponentsInChildren<MGBaseObject>());
        }

        // The shared UI camera is turned off, and the new screen's own camera is turned on at the
        // end.
        _uiCamera.gameObject.SetActive(false);
        _currentScreen = newScreen;
        _currentScreen.gameObject.SetActive(true);
        _currentScreen.reset();
        _currentScreen.setCustomInputVal(customInputVal);
        _currentScreen.openScreen();

        if (oldScreen != null && oldScreen != _currentScreen)
        {
            oldScreen.closeScreen();
            oldScreen.gameObject.SetActive(false);
        }

        _currentScreen.screenCamera.gameObject.SetActive(true);
    }

    protected void CleanupOffscreenObjects()
    {
        if (_currentScreen != null)
        {
            _currentScreen.CleanupOffscreenObjects();
        }
    }

    /// <summary>
    /// Example: the trail [A,B,C] with C current pops C, then pops B and opens it, which pushes B
    /// back to give [A,B]. With only [A], the trail empties and false is returned without opening
    /// anything.
    /// </summary>
    public virtual bool openPreviousScreenInTrail()
    {
        if (_screenTrail.Count > 0)
        {
            _screenTrail.RemoveAt(_screenTrail.Count - 1);
        }

        if (_screenTrail.Count > 0)
        {
            System.Type previousScreen = _screenTrail[_screenTrail.Count - 1];
            _screenTrail.RemoveAt(_screenTrail.Count - 1);
            this.openUIScreen(previousScreen, string.Empty);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Origin at screen centre with y flipped: on 1024×768, (0,0) maps to (−512, 384).
    /// </summary>
    protected Vector2 worldSpace2DFromTouchPosition(Vector2 inPosition)
    {
        return new Vector2(inPosition.x - Screen.width / 2f, Screen.height / 2f - inPosition.y);
    }

    /// <summary>
    /// Children are torn down before the component and GameObject; Unity carries out `Destroy` at
    /// the end of the frame.
    /// </summary>
    public virtual void destruct()
    {
        destructObjects();

        Destroy(this);
        Destroy(this.gameObject);
    }

    public virtual void destructObjects()
    {
        foreach (MGObjectPool pool in _poolList)
        {
            if (pool != null)
            {
                pool.clearPool();
            }
        }

        // Without `includeInactive`, objects under inactive GameObjects are not reached here.
        MGBaseObject[] allObjs = this.GetComponentsInChildren<MGBaseObject>();
        foreach (MGBaseObject obj in allObjs)
        {
            obj.destruct();
        }
    }


    /// <summary>
    /// Returns true if any handler claimed the input. Touch is used on mobile platforms, and the
    /// left mouse button plus the scroll wheel everywhere else.
    /// </summary>
    public bool handleUserInput()
    {
        bool ret = false;

        if (Application.isMobilePlatform)
        {
            // Reset every call so a frame without a single-touch move leaves the stored diff at
            // zero.
            _inputPositionDiff.x = 0;
            _inputPositionDiff.y = 0;

            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    // handle opening vector
                    if (touch.phase == TouchPhase.Began)
                    {
                        _lastInputPosition.x = touch.position.x;
                        _lastInputPosition.y = touch.position.y;

                        // The `? true : ret` pattern keeps true once set while still running every
                        // handler.
                        ret = handleDown(touch.fingerId, touch.position) ? true : ret;
                    }

                    //normalize inpur difference
                    float touchRatio = 1f;

                    // Runs once per frame for a two-finger move: when both fingers move it fires
                    // on the second touch's iteration, and when only one moves it fires on that
                    // touch's iteration.
                    if (Input.touchCount == 2 && touch.phase == TouchPhase.Moved && (touch.fingerId == Input.GetTouch(1).fingerId || Input.GetTouch(1).phase != TouchPhase.Moved))
                    {
                        // // Store both touches.
                        Touch touchZero = Input.GetTouch(0);
                        Touch touchOne = Input.GetTouch(1);

                        // Despite the names, these are current positions; for example, (100,100)
                        // and (300,200) give the centroid (200,150).
                        Vector2 touchZeroPrevPos = touchZero.position;
                        Vector2 touchOnePrevPos = touchOne.position;

                        Vector2 centroid = touchZeroPrevPos + ((touchOnePrevPos - touchZeroPrevPos) * 0.5f);

                        // Find the magnitude of the vector (the distance) between the touches in each frame.
                        float prevTouchDeltaMag = Vector2.SqrMagnitude(touchZero.position - touchOne.position);
                        // Compares the squared distance now with the squared distance after adding
                        // this frame's deltas; a larger value counts as pinch open.
                        float touchDeltaMag = Vector2.SqrMagnitude((touchZero.position + touchZero.deltaPosition) - (touchOne.position + touchOne.deltaPosition));

                        // calc magnitude from deltas
                        float mag = (touchZero.deltaPosition.magnitude + touchOne.deltaPosition.magnitude) * (Screen.width / 1024f);
                        Debug.Log(new object[] { "multitouch >> mag: " + mag });

                        // get the dot product of the two touch deltas
                        float dot = Vector2.Dot(touchZero.deltaPosition, touchOne.deltaPosition);
                        if (dot > 0)
                        {
                            touchRatio = 1f - (dot / 1f);
                        }
                        touchRatio = 1f;

                        if (touchDeltaMag > prevTouchDeltaMag)
                        {
                            ret = this.handlePinchOpen(mag, touchRatio, centroid) ? true : ret;
                        }
                        else
                        {
                            ret = this.handlePinchClose(mag, touchRatio, centroid) ? true : ret;
                        }
                    }

                    // The diff computed here is stored only; `handleMoved` on mobile receives the
                    // scaled raw `deltaPosition`.
                    if (touch.phase == TouchPhase.Moved)
                    {
                        if (Input.touchCount == 1)
                        {
                            _inputPositionDiff.x = touch.deltaPosition.x * touch.deltaTime;
                            _inputPositionDiff.y = touch.deltaPosition.y * touch.deltaTime;

                            _lastInputPosition.x = touch.position.x;
                            _lastInputPosition.y = touch.position.y;
                        }
                        float inputRatio = 1f;
                        inputRatio = 1f;

                        // normalise to 1024 width regardless of screen width
                        ret = handleMoved(touch.deltaPosition * (1024f / Screen.width) * inputRatio, touch.fingerId, touch.position) ? true : ret;
                    }

                    // A cancelled touch is reported as an up so handlers can close any press they
                    // track.
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        ret = handleUp(touch.fingerId, touch.position) ? true : ret;
                    }
                }
            }

            return ret;
        }
        else
        {
            // Only one of down, held or up is reported per call, always with id 0.
            if (Input.GetMouseButtonDown(0))
            {
                ret = handleDown(0, Input.mousePosition) ? true : ret;
            }
            else if (Input.GetMouseButton(0))
            {
                ret = handleMoved(_inputPositionDiff, 0, Input.mousePosition) ? true : ret;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                ret = handleUp(0, Input.mousePosition) ? true : ret;
            }

            // Checked independently of the button states, so scrolling while dragging reports
            // both.
            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                ret = handleMouseWheel(Input.GetAxis("Mouse ScrollWheel"), Input.mousePosition) ? true : ret;
            }

            // Measured after the handlers run, so the next call's `handleMoved` uses this delta.
            _inputPositionDiff = Input.mousePosition - _lastInputPosition;
            _lastInputPosition = Input.mousePosition;

            return ret;
        }
    }

    // --------------------------------------------------------------------------------------------
    // child class should override these and handle input directly
    // --------------------------------------------------------------------------------------------
    public virtual bool handleDown(int tID, Vector3 tPosition)
    {
        // Resets the drag accumulator, then gives the event to the screen and every subsystem; all
        // of them see it even after one has claimed it.
        bool ret = false;
        _dragAmount = 0;

        if (_currentScreen != null) ret = _currentScreen.handleDown(tID, tPosition);

        foreach (KeyValuePair<System.Type, MGCoreSystem> subSystem in _subSystems)
        {
            MGCoreSystem tSubSystem = subSystem.Value;
            ret = tSubSystem.handleDown(tID, tPosition) ? true : ret;
        }

        return ret;
    }// handleDown

    public virtual bool handleMoved(Vector3 tVec, int tID, Vector3 tPosition)
    {
        // dragAmount is total inputMoved distance, check a lower threshold hasnt been crossed
        _dragAmount += tVec.sqrMagnitude;
        // Sums squared step lengths, not the square of the total. With threshold 1, three steps of
        // 0.6 give 0.36, 0.72 and then 1.08, so the third step passes. Once passed, moves keep
        // passing until the next `handleDown`.
        if (_dragAmount < (_dragThreshhold * _dragThreshhold))
        {
            return false;
        }

        bool ret = false;
        if (_currentScreen != null) ret = _currentScreen.handleMoved(tVec, tID, tPosition);

        foreach (KeyValuePair<System.Type, MGCoreSystem> subSystem in _subSystems)
        {
            MGCoreSystem tSubSystem = subSystem.Value;
            ret = tSubSystem.handleMoved(tVec, tID, tPosition) ? true : ret;
        }

        return ret;
    }// handleMoved

    public virtual bool handleUp(int tID, Vector3 tPosition)
    {
        // Same fan-out as `handleDown`, without touching drag state.
        bool ret = false;
        if (_currentScreen != null) ret = _currentScreen.handleUp(tID, tPosition);

        foreach (KeyValuePair<System.Type, MGCoreSystem> subSystem in _subSystems)
        {
            MGCoreSystem tSubSystem = subSystem.Value;
            ret = tSubSystem.handleUp(tID, tPosition) ? true : ret;
        }

        return ret;
    }// handleUp

    /// <summary>
    /// Default pinch handlers claim nothing; subclasses override them.
    /// </summary>
    public virtual bool handlePinchClose(float mag, float ratio, Vector3 centroid)
    {
        return false;
    }
    
    public virtual bool handlePinchOpen(float mag, float ratio, Vector3 centroid)
    {
        return false;
    }

    public virtual bool handleMouseWheel(float wDelta, Vector3 mousePosition)
    {
        bool ret = false;
        // Only the current screen gets wheel input; subsystems are not called.
        if (_currentScreen != null)
        {
            float mMultiplier = 1f;
            ret = _currentScreen.handleMouseWheel(wDelta * mMultiplier, mousePosition);
        }
        return ret;
    }

    // ---------------------------------------------------------------------------------


    public virtual void Update()
    {
        // Uses the live `Count`, so objects queued by a `secondaryInit` call are processed in the
        // same pass before the clear.
        for (int i = 0; i < _newObjects.Count; ++i)
        {
            MGBaseObject obj = _newObjects[i];
            obj.secondaryInit();
        }
        _newObjects.Clear();

        // Cleared each frame so slot 0 is active only while the mouse button is held.
        touchActive[0] = false;
        touchActive[1] = false;

        // only handling one point
        if (Input.GetMouseButton(0))
        {
            touchX[0] = Input.mousePosition.x - Screen.width / 2f;
            touchY[0] =  Screen.height / 2f -  Input.mousePosition.y;
            touchActive[0] = true;
        }
    }// Update
}

/// <summary>
/// Parallel per-item lists plus an active count; nothing in this class fills them.
/// </summary>
public class PoolSnapshot
{
    public List<Vector3> positionData = new List<Vector3>();
    public List<Quaternion> rotationData = new List<Quaternion>();
    public List<float> alphaData = new List<float>();
    public List<float> scaleData = new List<float>();
    public int numActive = 0;
}
