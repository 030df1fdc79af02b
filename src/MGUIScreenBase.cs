using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections.Generic;

/// a sort of MGCoreSystem, this type is used to display UI with MGCoreSystem.
/// (uses MGUICamera to show sprites and text).
public class MGUIScreenBase : MGCoreSystem
{
	#region ALIGNMENT_VECTORS
	/// relation of the object to its inner aligntment points
	public static Vector3 ALIGNMENT_CENTRE = Vector3.zero;
	public static Vector3 ALIGNMENT_LEFT = new Vector3(-1,0,0);
	public static Vector3 ALIGNMENT_RIGHT = new Vector3(1,0,0);
	public static Vector3 ALIGNMENT_TOP = new Vector3(0, 1, 0);
	public static Vector3 ALIGNMENT_BOTTOM = new Vector3(0, -1, 0);
	public static Vector3 ALIGNMENT_TOPLEFT = new Vector3(-1, 1, 0);
	#endregion

	/// this screens key used by menus to label it with
	public string screenKey = string.Empty;

	/// timers do allow for in/out/idle time
	private float _screenTimer = 0;
	private float _sectionTimer = 0;

	/// list of TimeSections used to describe the timed labeled sections of time passing
	private List<TimeSection> _timeSections = new List<TimeSection>();

	/// used to scale all UI to fit Aspect ratio
	protected static float _viewPortScale = 1;

	/// used for custom input
	protected string _customInputVal = string.Empty;

	/// should use worldSocket sound type?
	public bool triggerSoundOnOpen = true;

	/// whether this screen is recorded in the screen navigation trail
	public bool validInScreenNavTrail = true;


	/// dictionary from interaction collider name to the corresponding interaction data
	protected Dictionary<string, MGUIInteraction> _interactions;

	/// making sure all interactions have a unique key
	private int _interactionID = 0;

	/// cheap label for screen (to spare l component)
	protected bool _screenOpen = false;

	/// if there to allows sorting when viewing z order
	protected float _zStack = -1;
	protected float _zSeparation = 0.5f;



	/// holder for all UI
	public Transform _uiObjects { get; private set; }

	/// the scale of the screen can change with transitions, store it as provided or a custom scale
	protected float _adjustedScreenScale = 1f;

	/// keeping a reference to a transformed layout, kept for objects that need layout information / hitboxes / positioning etc
	private Transform _layoutTransform = null;

	/// keeping a reference to all layout objects inside of the layout
	protected Dictionary<string, GameObject> _layoutObjects = null;

	//transition type things
	private int transitionTypeID = 0;
	private enum eTransitionTypes
	{
		instant,
		fade,
		custom
	}



	/// resets the z stack to the given value
	public void ResetZStack(float resetVal = -1)
	{
		_zStack = resetVal;
	}

	

	/// sets all base data for the screen
	public override void init()
	{
		base.init();
		calculateViewPortScale();
		reBuildBaseObj();
		_interactions = new Dictionary<string, MGUIInteraction>();
		_layoutObjects = new Dictionary<string, GameObject>();
		transitionTypeID = (int)eTransitionTypes.instant;
	}

	/// returns if this ui screen is open
	public bool isOpen
	{
		get
		{
			return _screenOpen;
		}
	}

	/// register a time section
	public void addTimeSection(string inSectionLabel, float inDuration)
	{
		TimeSection section = new TimeSection();
		section.label = inSectionLabel;
		section.duration = inDuration;
		_timeSections.Add( section );
	}

	/// skip the current time section, move on to the next time section ( uses remainer of time as needed)
	public void skipCurrentTimeSection()
	{
		// Skipping does not reset _sectionTimer, so time already spent counts toward the next
		// section.
		if( _timeSections.Count > 0 )
		{
			_timeSections.RemoveAt(0);
		}
	}

	/// clear out all registered time sections
	public void clearTimeSections()
	{
		_timeSections.Clear();
	}

	/// handle a time section label change
	protected virtual void handleTimeSectionLabelChange(string inNewLabel)
	{

	}

	/// return the current section label
	public string currentTimeSectionLabel
	{
		get
		{
			if(_timeSections.Count > 0)
			{
				return _timeSections[0].label;
			}

			// "end" is returned whenever no section is registered, so a real section with that
			// label cannot be told apart from having none.
			return "end";
		}
	}

	/// return the current section progress
	public float currentTimeSectionProgressP
	{
		get
		{
			if(_timeSections.Count > 0)
			{
				// A section with zero duration gives infinity or NaN here.
				return _sectionTimer / _timeSections[0].duration;
			}

			return 1f;
		}
	}

	/// setCameraOverride
	public void setCamera(Camera inCamera)
	{
		_uiCamera = inCamera;
		_uiCameraTramsform = inCamera.transform;
	}

	/// rebuild it as a gameobj that can have children (and can be destroyed to clear ui objects)
	private void reBuildBaseObj()
	{
		if( _uiObjects == null )
		{
			_uiObjects = new GameObject("uiObjects").transform;
			_uiObjects.parent = transform;
		}
	}

	/// sets the custom input val
	public void setCustomInputVal(string inVal)
	{
		_customInputVal = inVal;
	}

	/// reads the custom input val
	protected string readCustomInputVal()
	{
		return _customInputVal;
	}

	/// allows read access
	protected string customInputVal
	{
		get
		{
			return _customInputVal;
		}
	}

	/// distribute layout
	protected void initLayoutDictionaryFromTransform(Transform inLayoutTransform)
	{
		// The layout is instantiated as a copy so the source asset is not altered or destroyed;
		// openScreen destroys this copy.
		_layoutTransform = Instantiate(inLayoutTransform) as Transform;

		if( _layoutObjects == null )
		{
			_layoutObjects = new Dictionary<string, GameObject>();
		}

		foreach( Transform layoutObjTransform in _layoutTransform )
		{
			// Dictionary.Add throws if two direct children share a name, and only direct children
			// are indexed.
			_layoutObjects.Add(layoutObjTransform.gameObject.name, layoutObjTransform.gameObject);
		}
	}

	/// allows this screen to grab its screen camera from wherever it needs
	public virtual Camera screenCamera
	{
		get
		{
			return _parentSystem.uiCam;
		}
	}

	/// get the position of the given position in ui space
	public Vector3 ScreenPositionToUIPosition(Vector3 screenPos)
	{
		// Screen pixels are converted to UI units and shifted so the screen centre is the origin;
		// UIPositionToScreenPosition is the exact inverse.
		screenPos.x = screenPos.x / _viewPortScale - width * 0.5f;
		screenPos.y = screenPos.y / _viewPortScale - height * 0.5f;

		return screenPos;
	}

	/// get the position of the given position in ui space
	public Vector3 UIPositionToScreenPosition(Vector3 uiPos)
	{
		uiPos.x = (uiPos.x + width * 0.5f) * _viewPortScale;
		uiPos.y = (uiPos.y + height * 0.5f) * _viewPortScale;

		return uiPos;
	}

	/// calculate the scale factor needed to fit the screen based on its aspect ratio
	public void calculateViewPortScale()
	{
		// UI space is built on a reference height of 1536 units; e.g. a 768 pixel high portrait
		// screen gives a scale of 0.5, so one UI unit is half a pixel.
		_viewPortScale = Screen.height / 1536f;

		//handling landscape aspect ratios
		if (Screen.width > Screen.height)
		{
			// In landscape the scale is divided by height/width, which makes it width/1536; e.g.
			// 2048x1536 gives 1536/1536 / 0.75, about 1.333, so the 1536 units span the shorter
			// side's counterpart width.
			float ratio = (float)Screen.height / (float)Screen.width;
			_viewPortScale = _viewPortScale / ratio;
		}
	}

	/// attaches a interaction to a ui object (and links a required collider to its parentObject)
	/// note: this uses the objects box collider and will try to auto-create one if absent
	public MGUIInteraction setObjectInteraction(MGBaseObject obj, Action<MGUIInteraction> inMethod,
	                                            MGUIInteraction.interactionPhase inTriggerPhase = MGUIInteraction.interactionPhase.all, 
	                                            float bcExpand = 1.0f, string stringVal = "", int intVal = -1)
	{
		//cleaning up the _interactions
		purgeRedundantInteractions();

		//getting colider and setting defaults
		BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
		if( boxCollider == null )
		{
			//creating custom collider if interactions need precise positioning
			boxCollider = obj.addCustomBoxCollider();
		}

		if( boxCollider == null )
		{
			boxCollider = obj.GetComponentInChildren<BoxCollider>();
		}

		if( boxCollider == null )
		{
			boxCollider = obj.gameObject.AddComponent<BoxCollider>();
		}
		// The collider name is the key into _interactions and is what the raycast hits are looked
		// up by, so the running ID keeps two colliders on same-named objects from colliding as
		// keys.
		boxCollider.name = string.Concat("uiCollider_", obj.name, _interactionID);
		// The expansion scales the collider's existing size, so calling this again on the same
		// object enlarges it again.
		boxCollider.size *= bcExpand;

		//increment interaction ID
		_interactionID++;

		//getting the rigidbody, and configuring it
		Rigidbody rigidbody = obj.GetComponent<Rigidbody>();
		if( rigidbody == null )
		{
			rigidbody = obj.gameObject.AddComponent<Rigidbody>();
		}
		// A kinematic rigidbody without gravity keeps the collider raycastable without the physics
		// engine moving the UI object.
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		rigidbody.detectCollisions = true;

		//now registering this interaction
		MGUIInteraction interaction = new MGUIInteraction();
		interaction.methodCall = inMethod;
		interaction.stringVal = stringVal;
		interaction.intVal = intVal;
		interaction.parentObj = obj;
		interaction.triggerPhase = inTriggerPhase;
		interaction.collider = boxCollider;

		// Dictionary.Add throws if the key already exists; the incrementing ID keeps keys unique
		// within this screen.
		_interactions.Add(boxCollider.name, interaction);

		return interaction;
	}

	//since purgeRedundantInteractions involved a List.Remove, which would cause enumeration
	//issues this method must be called during update or clean up and never within a loop through the dictionary
	public void purgeRedundantInteractions()
	{
		//purge redundant interactions
		List<string> interactionsToRemove = new List<string>();
		foreach( KeyValuePair<string, MGUIInteraction> dictionaryEntry in _interactions )
		{
			MGUIInteraction interaction = dictionaryEntry.Value;
			if( interaction.parentObj == null )
			{
				interactionsToRemove.Add(dictionaryEntry.Key);
			}
		}

		//remove the redundant interactions
		foreach( string interactionKey in interactionsToRemove)
		{
			_interactions.Remove(interactionKey);
		}
	}


	protected float getLayoutObjectWidth(string objName)
	{
		if( _layoutObjects.ContainsKey(objName) )
		{
			return _layoutObjects[objName].transform.localScale.x;
		}
		
		Debug.Log("#### ERROR: getLayoutObjectWidth() > failed to find a layout object nameed: " + objName);
		return 100;
	}

	/// moves the provided layout object into a screen object, and removes it from the layout
	protected MGBaseObject transferLayoutObjectToScreenObject(string objName)
	{
		if( _layoutObjects.ContainsKey(objName) )
		{
			MGBaseObject layoutObject = createObj<MGBaseObject>(objName);
			layoutObject.transform.position = _layoutObjects[objName].transform.position;

			//transfer the layout object
			_layoutObjects[objName].transform.parent = layoutObject.transform;

			return layoutObject;
		}
		
		Debug.Log("#### ERROR: transferLayoutObjectToScreenObject() > failed to find a layout object nameed: " + objName);
		return null;
	}

	/// uses the target object's bounding data to align itself with the provided object
	protected void setObjTransformFromLayoutObj(GameObject inObj, string inLayoutObjName, Vector3 inOuterAlignment, float inInnerAlignmentP = 0.0f)
	{
		//sanity check
		if( !_layoutObjects.ContainsKey(inLayoutObjName) )
		{
			Debug.LogError("setObjTransformFromLayoutObj > _layoutObjects doesn't contain key: " + inLayoutObjName);
			return;
		}

		//we will need bounding information about the target object
		GameObject inLayoutObj = _layoutObjects[inLayoutObjName];
		if( inLayoutObj == null )
		{
			Debug.LogError("setObjTransformFromLayoutObj > inLayoutObj has been destroyed or was never assigned");
			return;
		}

		//clean transforms
		Vector3 objScale = inLayoutObj.transform.localScale;
		// Scale is reset before parenting so the child's local offsets are in unscaled units; the
		// saved scale is then used as the layout box size.
		inLayoutObj.transform.localScale = Vector3.one;
		inObj.transform.parent = inLayoutObj.transform;

		//collecting x,y translates
		inObj.transform.localPosition = Vector3.zero + new Vector3(0.0f, 0.0f, 1.0f);

		//is the outer alignment in x or y?
		if( inOuterAlignment.x != 0)
		{
			// An alignment of -1 or 1 moves the object to that edge of the layout box; e.g. a
			// width of 200 with ALIGNMENT_LEFT gives x = -100.
			inObj.transform.localPosition = new Vector3(inObj.transform.localPosition.x + objScale.x / 2.0f * inOuterAlignment.x,
			                                            inObj.transform.localPosition.y,
			                                            inObj.transform.localPosition.z);
		}
		if( inOuterAlignment.y != 0)
		{
			inObj.transform.localPosition = new Vector3(inObj.transform.localPosition.x,
			                                            inObj.transform.localPosition.y + objScale.y / 2.0f * inOuterAlignment.y,
			                                            inObj.transform.localPosition.z);
		}

		//done
		inObj.transform.parent = base.transform;

		//destroy leftover objects
		Destroy(inLayoutObj);
	}

	public void doNothing(MGUIInteraction uiInteraction)
	{

	}

	public MGSliderBar createSliderBar(string inBaseGraphic, string inHandleGraphic, float min, float max,
	                                   float defaultVal = 0.5f, float valDisplayMod = 1, bool useRounded = false, 
	                                   Action<MGSliderBar, float> inChangeCallback = null, Action<MGSliderBar, float> inSaveCallback = null, string inSaveKey = null, string inTextLabel = "",
	                                   float hitExpandBase = 3.0f, float hitExpandHandle = 3.0f)
	{
		//create object, softly attach base and handle
		MGSliderBar sliderBar = createObj<MGSliderBar>("sliderBar");
		
		MGBaseObject sliderBase = createSprite(inBaseGraphic);
		sliderBase.transform.parent = sliderBar.transform;
		sliderBar.sliderBase = sliderBase;

		MGBaseObject sliderHandle = createSprite(inHandleGraphic);
		sliderHandle.transform.parent = sliderBar.transform;
		sliderBar.sliderHandle = sliderHandle;

		sliderBar.valDisplaymultiple = valDisplayMod;
		sliderBar.useRoundedDisplay = useRounded;

		// Lowering the handle's z puts it in front of the base, since lower z sorts first in the
		// hit ordering.
		sliderHandle.z = sliderHandle.z - 1;

		//configure data
		sliderBar.min = min;
		sliderBar.max = max;

		if(inTextLabel != string.Empty)
		{
			sliderBar.labelString = inTextLabel;

			MGTextField sliderLabel = createText(inTextLabel + ": " + sliderBar.getValDisplay(sliderBar.val));
			sliderLabel.transform.SetParent(sliderBar.transform);
			// The label sits above the taller of base and handle by that half height plus its own
			// half height plus 10 units.
			sliderLabel.ly = ((sliderBase.h2 > sliderHandle.h2) ? sliderBase.h2 : sliderHandle.h2) + sliderLabel.h2 + 10;
			sliderBar.sliderLabel = sliderLabel;
		}

		//setup interaction
		setObjectInteraction(sliderBase, sliderDrag, MGUIInteraction.interactionPhase.all, hitExpandBase);

		//remember data
		sliderBar.changeCallback = inChangeCallback;
		sliderBar.saveCallback = inSaveCallback;
		sliderBar.saveKey = inSaveKey;

		//set value
		if(inSaveKey != string.Empty)
		{
			sliderBar.val = MGLocalStorage.getFloat(inSaveKey, defaultVal);
		}


		return sliderBar;
	}

	public void sliderDrag( MGUIInteraction uii )
	{
		if( uii.parentObj != null )
		{
			//set handle down state
			if(uii.currentPhase == MGUIInteraction.interactionPhase.down)
			{
				// The handler expects the slider base to be a direct child of an MGSliderBar, as
				// createSliderBar sets up.
				MGSliderBar sliderBar = uii.parentObj.gameObject.transform.parent.gameObject.GetComponent<MGSliderBar>();
				if( sliderBar != null )
				{
					sliderBar.isHandleDown = true;
				}
			}
			//lift handle
			if(uii.currentPhase == MGUIInteraction.interactionPhase.up || uii.currentPhase == MGUIInteraction.interactionPhase.upOutside)
			{
				MGSliderBar sliderBar = uii.parentObj.gameObject.transform.parent.gameObject.GetComponent<MGSliderBar>();
				if( sliderBar != null )
				{
					sliderBar.isHandleDown = false;

					sliderBar.save();
				}
			}


			//move handle
			if(uii.currentPhase == MGUIInteraction.interactionPhase.move || uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
			{
				MGSliderBar sliderBar = uii.parentObj.gameObject.transform.parent.gameObject.GetComponent<MGSliderBar>();
				if( sliderBar != null )
				{
					if( sliderBar.isHandleDown )
					{
						sliderBar.change(uii.touchPosition);
					}
				}
			}
		}
	}

	/// create text and scales it for aspect ratio
	public override MGTextField createText(string inString,
	                              MGTextField.hAlign inHAlignment = MGTextField.hAlign.center,
	                              MGTextField.vAlign inVAlignment = MGTextField.vAlign.center,
                     Color? inColor = default(Color?),
	                              Font inFont = null,
	                              int inSize = 0,
	                              float fieldWidthLimit = 0)
	{
		MGTextField mgText = base.createText(inString, inHAlignment, inVAlignment, inColor, inFont, inSize, fieldWidthLimit);

		if (mgText != null )
		{
			// Passing false to SetParent keeps local values rather than world position, so the
			// text is not rescaled by the parent move.
			mgText.transform.SetParent(_uiObjects, false);
			mgText.transform.localPosition = new Vector3(0, 0, _zStack);

			RectTransform rectTransform = mgText.GetComponent<RectTransform>();
			if( rectTransform != null )
			{
				rectTransform.localPosition = new Vector3(0,0,_zStack);
			}

			// Each created object takes the next z slot half a unit closer, so later objects draw
			// and hit-test in front.
			_zStack -= _zSeparation;
			mgText.setUIScreen(this);
		}

		return mgText;
	}

	public override MGTextField createBitmapText(string inString, MGTextField.hAlign inHAlignment = MGTextField.hAlign.center, MGTextField.vAlign inVAlignment = MGTextField.vAlign.center,
	                                             Color? inColor = null,
	                                             string inFont = "", float fieldWidthLimit = 0)
	{
		MGTextField mgText = base.createBitmapText(inString, inHAlignment, inVAlignment, inColor, inFont, fieldWidthLimit);
		
		if (mgText != null )
		{
			mgText.transform.parent = _uiObjects;
			mgText.transform.localPosition = new Vector3(0, 0, _zStack);
			_zStack -= _zSeparation;
			mgText.setUIScreen(this);
		}
		
		return mgText;
	}

	/// create sprite and scales it for aspect ratio
	public override MGBaseObject createSprite(string inName)
	{
		MGBaseObject mgSprite = base.createSprite(inName);

		if (mgSprite != null)
		{
			mgSprite.transform.parent = _uiObjects;
			mgSprite.transform.localPosition = new Vector3(0, 0, _zStack);
			_zStack -= _zSeparation;
			mgSprite.setUIScreen(this);
		}

		return mgSprite;
	}

	/// create sprite and scales it for aspect ratio
	public override T createSprite<T>(string inName)
	{
		T mgSprite = base.createSprite<T>(inName);

		if (mgSprite != null)
		{
			mgSprite.transform.parent = _uiObjects;
			mgSprite.transform.localPosition = new Vector3(0, 0, _zStack);
			_zStack -= _zSeparation;
			mgSprite.setUIScreen(this);
		}

		return mgSprite;
	}

	private void addBtnLabel(MGButton btn, string inLabel)
	{
		MGTextField label = createText(inLabel);
		label.transform.SetParent(btn.transform, false);
		label.LPZ();
		// Label z of -50 puts it in front of its button.
		label.lz = -50.0f;
		containTextInFrame(label, btn);
		btn.label = label;
	}

	/// works out a scale transfom needed to lock textfields inside bounds
	public void containTextInFrame(MGTextField inText, MGBaseObject inFrame)
	{
		containTextInFrame(inText, inFrame.w, inFrame.h);
	}

	public void containTextInFrame(MGTextField inText, float width, float height)
	{
		// Each ratio is capped at 1 so text is only ever shrunk, to 90% of the frame in that
		// dimension; e.g. text 200 wide in a 100 wide frame scales by 0.45.
		float horizRatio = width / inText.w * 0.9f;
		if(horizRatio > 1.0f)
		{
			horizRatio = 1.0f;
		}
		inText.s *= horizRatio;
		
		// The height ratio uses the text height after the width shrink, so both limits hold
		// afterwards.
		horizRatio = height / inText.h * 0.9f;
		if(horizRatio > 1.0f)
		{
			horizRatio = 1.0f;
		}
		inText.s *= horizRatio;

	}

	/// adjusting the dimensions of the text's object to fit on the screen instead
	/// (also enforce constraints to ensure there is no autosizing)
	protected virtual void ScaleTextFitObject(MGTextField textField, float width, float height)
	{
		//set the size after scaling due to transform scaling occuring on awake
		//this scale only effects the box bounds of the text only
		textField.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

		//enforce overflow constraints
		textField.uText.verticalOverflow = VerticalWrapMode.Truncate;
		textField.uText.horizontalOverflow = HorizontalWrapMode.Wrap;
		textField.uText.resizeTextMinSize = 12;
	}

	protected virtual void ScaleTextFitObject(MGTextField textField, MGBaseObject container, float widthPercentage, float heightPercentage)
	{
		ScaleTextFitObject(textField, container.w * widthPercentage, container.h * heightPercentage);
	}

	/// create labeled button sprite (not yet tested).
	public virtual MGButton createLabeledButtonSprite(string inLabel, 
	                                             string inName, Action<MGUIInteraction> callback, string stringVal = "", int intVal = -1, float bcExpand = 1f)
	{
		MGButton button = createButtonSprite(inName, callback, stringVal, intVal, bcExpand);
		addBtnLabel(button, inLabel);
		return button;
	}

	public virtual MGButton createLabeledSprite(string inName, string inLabel)
	{
		MGButton btn = createSprite<MGButton>(inName);
		addBtnLabel(btn, inLabel);
		return btn;
	}

	/// create labeled button sprite (not yet tested).
	public virtual MGButton createLabeledButtonSprite(string inLabel, 
	                                             string inName, Type destination, string stringVal = "", int intVal = -1, float bcExpand = 1f)
	{
		MGButton button = createButtonSprite(inName, destination, stringVal, intVal, bcExpand);
		addBtnLabel(button, inLabel);
		return button;
	}

	/// create sprite and scale it for aspect ratio (not yet tested).
	public virtual MGButton createButtonSprite(string inName, 
	                                             Action<MGUIInteraction> callback, string stringVal = "", int intVal = -1, float bcExpand = 1f)
	{
		MGButton button = createSprite<MGButton>(inName);
		button.InitButton(callback, stringVal, intVal, bcExpand);
		return button;
	}

	/// create sprite and scale it for aspect ratio (not yet tested).
	public virtual MGButton createButtonSprite(string inName, 
	                                           Type destination, string stringVal = "", int intVal = -1, float bcExpand = 1f)
	{
		MGButton button = createSprite<MGButton>(inName);
		button.InitButton(destination, stringVal, intVal, bcExpand);
		return button;
	}

	public virtual MGButtonColor createButtonColorSprite(string inName, 
	                                             Color normalColor, Color pressedColor,
	                                             Action<MGUIInteraction> callback, string stringVal = "", int intVal = -1)
	{
		MGButtonColor button = createSprite<MGButtonColor>(inName);
		button.InitButton( callback, normalColor, pressedColor, stringVal, intVal);
		return button;
	}

	/// create object
	public override MGBaseObject createObj(Transform prefab)
	{
		MGBaseObject mgObject = base.createObj(prefab);

		if (mgObject != null )
		{
			mgObject.transform.parent = _uiObjects;
			mgObject.transform.localPosition = new Vector3(0, 0, _zStack);
			_zStack -= _zSeparation;
			mgObject.setUIScreen(this);
		}
		return mgObject;
	}

	/// create generic object
	public override T createObj<T>(Transform prefab)
	{
		T mgObject = base.createObj<T>(prefab);
		
		if (mgObject == null)
		{
			return default(T);
		}

		// Unlike the other create methods, this one does not assign a z slot or advance the z
		// stack.
		mgObject.transform.parent = _uiObjects;
		mgObject.setUIScreen(this);

		return mgObject;
	}
	
	/// create generic object
	public override T createObj<T>(string inName)
	{
		T mgObject = base.createObj<T>(inName);
		
		if (mgObject != null)
		{
			mgObject.transform.parent = _uiObjects;
			mgObject.transform.localPosition = new Vector3(0, 0, _zStack);
			_zStack = _zStack - _zSeparation;
			mgObject.setUIScreen(this);
		}
		
		return mgObject;
	}

	/// create object
	public override MGBaseObject createObj(string inName)
	{
		MGBaseObject mgObject = base.createObj(inName);
		
		if (mgObject != null)
		{
			mgObject.transform.parent = _uiObjects;
			mgObject.transform.localPosition = new Vector3(0, 0, _zStack);
			_zStack -= _zSeparation;
			mgObject.setUIScreen(this);
		}
		
		return mgObject;
	}

	/// close this mode
	public virtual void closeScreen()
	{
		//no fancy transition, just get rid of everything
		switch(transitionTypeID)
		{
		case (int)eTransitionTypes.instant:
			// Only the instant transition is handled, so for any other transition type this leaves
			// the screen open.
			destructObjects();
			_screenOpen = false;
			break;
		}
	}

	/// clean self up though if it isn't transferred
	public override void destructObjects()
	{
		base.destructObjects();

		//reset object after clear
		reBuildBaseObj();

		//clear all current interactions
		_interactions.Clear();
	}

	/// objects will carry over as part of the next screen (and removes references to the old screen)
	protected List<MGBaseObject> _transferredObjects;
	protected T reuseAssetByName<T>(string inName) where T : MGBaseObject
	{
		if( _transferredObjects != null )
		{
			for( int i = 0; i < _transferredObjects.Count; i++ )
			{
				// The type must match exactly, so subclasses of T are not reused.
				if( _transferredObjects[i].name == inName && _transferredObjects[i].GetType() == typeof(T))
				{
					T trueObj = _transferredObjects[i] as T;
					
					//place back in the canvas
					trueObj.transform.parent = transform;
					
					//remove from _transferredObjects list
					_transferredObjects.Remove(trueObj);
					return trueObj;
				}
			}
		}
		
		return default(T);
	}
	
	protected void reuseAll()
	{
		if( _transferredObjects != null )
		{
			//place back
			for( int i = 0; i < _transferredObjects.Count; i++ )
			{
				_transferredObjects[i].transform.parent = this.transform;
			}
			
			//clear list
			_transferredObjects.Clear();
		}
	}
	
	//notify screen about the screens it will share objects with
	public void setTransferrableObjects(MGBaseObject[] inObjects)
	{
		if(_transferredObjects == null)
		{
			_transferredObjects = new List<MGBaseObject>();
		}
		
		_transferredObjects.AddRange(inObjects);
	}

	/// open a transition
	public virtual void openScreen()
	{
		_screenOpen = true;

		//adjust transform scale / position to fit aspect-able display (global scale)
		transform.localScale = Vector3.one;
		_adjustedScreenScale = 1.0f;

		//clean up screen - relaxed for performance
		destructObjects();

		//initialize z stack
		ResetZStack();

		//reset timer
		_screenTimer = 0;
		_sectionTimer = 0;

		createScreenArrangement();

		prepAnim();

		//clear all transferred objects (were already included in the open screen function) now done for all screens
		if( _transferredObjects != null )
		{
			// Transferred objects are only usable during createScreenArrangement; after that the
			// list is dropped.
			_transferredObjects.Clear();
			_transferredObjects = null;
		}

		//get rid of layout objects
		if( (_layoutTransform != null) )
		{
			// The layout copy is destroyed after the arrangement has used it, so layout lookups
			// only work during createScreenArrangement.
			Destroy (_layoutTransform.gameObject);
			_layoutObjects.Clear();
			_layoutObjects = null;
			_layoutTransform = null;
		}
	}

    public float viewPortScale
    {
        get { return _viewPortScale; }
    }



    public static float width
    {
        // Two extra pixels are added before scaling; e.g. a 1536 pixel high portrait screen at
        // scale 1 reports a height of 1538.
        get { return (Screen.width + 1 + 1) / _viewPortScale; }
    }

    public static float height
    {
        get { return (Screen.height + 1 + 1) / _viewPortScale; }
    }

    public static float bottomBorder
    {
        // The sum is an int, so halving it truncates before the float division; the borders are
        // half of width and height centred on the origin.
        get { return -((Screen.height + 1 + 1) / 2) / _viewPortScale; }
    }

    public static float topBorder
    {
        get { return ((Screen.height + 1 + 1) / 2) / _viewPortScale; }
    }

    public static float leftBorder
    {
        get { return -((Screen.width + 1 + 1) / 2) / _viewPortScale; }
    }

    public static float rightBorder
    {
        get { return ((Screen.width + 1 + 1) / 2) / _viewPortScale; }
    }

	/// abstract method intended for use as a GameObject arragner instead of an override-able constructor
	protected virtual void createScreenArrangement()
	{
	}

	/// prepare animations
	public virtual void prepAnim(bool logInfo = false)
	{

	}

	/// handle layout changes that would require a rebuild from screen (mostly due to resize)
	public virtual void refreshLayout()
	{
		// Refreshing restarts the z stack at 0 rather than the -1 used on open.
		_zStack = 0;
		destructObjects();
		createScreenArrangement();
	}

	//sorts two hits by their z values
	private int sortHitsByZ(RaycastHit a, RaycastHit b)
	{
		if( a.point.z < b.point.z )
		{
			return -1;
		}
		else if( a.point.z > b.point.z )
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	//interaction state can change depending on current state(
	public override bool handleDown(int tID, Vector3 tPosition)
	{
		bool blockTouch = false;

		//collecting touch position on screen and converting it from screenspace to uiSpace
		Ray mRay = screenCamera.ScreenPointToRay(tPosition);
		tPosition = ScreenPositionToUIPosition(tPosition);

		int inclusiveLayers = 1 << LayerMask.NameToLayer("MGUI");
		// The XOR sets the mask bit if it was clear and clears it if already set, so the mask
		// layer is only added when its index differs from the UI layer's.
		inclusiveLayers ^= 1 << LayerMask.NameToLayer("MGUIMask");

		//collecting objects selected by touch
		RaycastHit[] touchedObjects = Physics.RaycastAll(mRay, float.MaxValue, inclusiveLayers);
		//sorting list by z
		System.Array.Sort(touchedObjects,sortHitsByZ);

		if( touchedObjects.Length > 0 )
		{
			for( int i = 0; i < touchedObjects.Length; i++ )
			{
				//first only accept the first registered object, as well as those ahead of the ray
				if( _interactions.ContainsKey(touchedObjects[i].collider.name) )
				{
						//was the object visible anyways?
						MGUIInteraction draggedInteraction = _interactions[touchedObjects[i].collider.name];

						if( draggedInteraction.parentObj.visible )
						{
							draggedInteraction.currentPhase = MGUIInteraction.interactionPhase.down;
							if( draggedInteraction.methodCall != null )
							{
								draggedInteraction.touchID = tID;
							}

							//send method call
							if(draggedInteraction.triggerPhase == MGUIInteraction.interactionPhase.down || draggedInteraction.triggerPhase == MGUIInteraction.interactionPhase.all)
							{
								if( draggedInteraction.methodCall != null )
								{
									draggedInteraction.touchID = tID;
									draggedInteraction.touchPosition = tPosition;
									draggedInteraction.methodCall((draggedInteraction));
								}
							}
							
							if( !draggedInteraction.canFallThrough)
							{
								blockTouch = true;
							}
							// Only the front-most visible registered hit receives the down, even
							// when canFallThrough is set; canFallThrough only decides whether the
							// touch is blocked for other systems.
							break;
						}
				}
				// This runs for every hit not broken out of, including hidden or unregistered
				// ones, so the touch is blocked whenever the ray hit anything and no visible
				// interaction was found first.
				blockTouch = true;
			}
		}

		

		return blockTouch;
	}
	
	public override bool handleMoved(Vector3 tVec, int tID, Vector3 tPosition)
	{
		//collecting touch position on screen and converting it from screenspace to uiSpace
		tPosition = ScreenPositionToUIPosition(tPosition);

		// Iterates over a copy of the values so callbacks can change _interactions without
		// breaking the enumeration.
		List<MGUIInteraction> interactions = new List<MGUIInteraction>(_interactions.Values);
		for( int i = 0; i < interactions.Count; i++ )
		{
			//only consider the interaction if it is being interacted with
			if( interactions[i].touchID == tID )
			{
				if( interactions[i].parentObj == null )
                {
                    continue;
                }

                if (interactions[i].parentObj.visible)
				{
					if( interactions[i].currentPhase == MGUIInteraction.interactionPhase.down)
					{
						//test for move or upOutside depending on whether the touch is intersecting an object
						if(MGTools.IsPointWithinBoxCollider(tPosition,interactions[i].parentObj.transform.position,interactions[i].collider,true) )
						{
							interactions[i].deltaTouchPosition = tVec;
							interactions[i].touchPosition = tPosition;
							//process move
							interactions[i].currentPhase = MGUIInteraction.interactionPhase.move;
							if( interactions[i].triggerPhase == MGUIInteraction.interactionPhase.move || interactions[i].triggerPhase == MGUIInteraction.interactionPhase.all)
							{
								interactions[i].methodCall((interactions[i]));
							}
							// The phase is set back to down after the move callback so the next
							// move event is tested from the down state again; move is only visible
							// inside the callback.
							interactions[i].currentPhase = MGUIInteraction.interactionPhase.down;
						}
						else
						{
							interactions[i].currentPhase = MGUIInteraction.interactionPhase.downOutside;
							//send down out
							if( interactions[i].triggerPhase == MGUIInteraction.interactionPhase.downOutside || interactions[i].triggerPhase == MGUIInteraction.interactionPhase.all)
							{
								interactions[i].methodCall((interactions[i]));
							}
						}
					}
					else if( interactions[i].currentPhase == MGUIInteraction.interactionPhase.downOutside)
					{
						//test for move or upOutside depending on whether the touch is intersecting an object
						if(MGTools.IsPointWithinBoxCollider(tPosition,interactions[i].parentObj.transform.position,interactions[i].collider,true) )
						{
							//send down
							interactions[i].currentPhase = MGUIInteraction.interactionPhase.down;
							if( interactions[i].triggerPhase == MGUIInteraction.interactionPhase.down || interactions[i].triggerPhase == MGUIInteraction.interactionPhase.all)
							{
								interactions[i].methodCall((interactions[i]));
							}
						}
						else
						{
							interactions[i].deltaTouchPosition = tVec;
							interactions[i].touchPosition = tPosition;
							//process move
							interactions[i].currentPhase = MGUIInteraction.interactionPhase.moveOutside;
							if( interactions[i].triggerPhase == MGUIInteraction.interactionPhase.moveOutside || interactions[i].triggerPhase == MGUIInteraction.interactionPhase.all)
							{
								interactions[i].methodCall((interactions[i]));
							}
							// The phase returns to downOutside after the callback so later moves
							// keep reporting moveOutside until the touch re-enters the collider.
							interactions[i].currentPhase = MGUIInteraction.interactionPhase.downOutside;
						}
					}
				}

				
			}
		}

		return false;
	}
	
	public override bool handleUp(int tID, Vector3 tPosition)
	{
		bool blockTouch = false;

		//collecting touch position on screen and converting it from screenspace to uiSpace
		Ray mRay = screenCamera.ScreenPointToRay(tPosition);
		tPosition = ScreenPositionToUIPosition(tPosition);

		int inclusiveLayers = 1 << LayerMask.NameToLayer("MGUI");
		inclusiveLayers ^= 1 << LayerMask.NameToLayer("MGUIMask");

		//collecting objects selected by touch
		RaycastHit[] touchedObjects = Physics.RaycastAll(mRay, float.MaxValue, inclusiveLayers);
		System.Array.Sort(touchedObjects,sortHitsByZ);
		if( touchedObjects.Length > 0 )
		{
			for( int i = 0; i < touchedObjects.Length; i++ )
			{
				//first only accept the first registered object, as well as those ahead of the ray
				if( _interactions.ContainsKey(touchedObjects[i].collider.name) )
				{
					if( _interactions.ContainsKey(touchedObjects[i].collider.name) )
					{
						//don't register as press unless it was previously pressed down
						MGUIInteraction draggedInteraction = _interactions[touchedObjects[i].collider.name];
						// An up only counts as a press when the down began on this control and the
						// touch is still inside it; a touch that slid out stays downOutside and is
						// handled as upOutside below.
						if( draggedInteraction.currentPhase == MGUIInteraction.interactionPhase.down || draggedInteraction.currentPhase == MGUIInteraction.interactionPhase.move )
						{
							//was the object visible anyways?
							if( draggedInteraction.parentObj.visible )
							{
								draggedInteraction.currentPhase = MGUIInteraction.interactionPhase.up;
								//send method call
								if(draggedInteraction.triggerPhase == MGUIInteraction.interactionPhase.up || draggedInteraction.triggerPhase == MGUIInteraction.interactionPhase.all)
								{
									draggedInteraction.touchPosition = tPosition;
									
									blockTouch = true;
									
									if( draggedInteraction.methodCall != null )
									{
										draggedInteraction.methodCall((draggedInteraction));
										
										//invalidate the touch ID - so that actions performed don't effect the old touch ID registered
										//as another action.
										draggedInteraction.touchID = -1;
									}
								}
								
								if( !draggedInteraction.canFallThrough)
								{
									break;
								}
							}
						}
					}
				}

			}
		}

		//go through interactions calling upOutside for
		//interactions that had a touch down
		List<MGUIInteraction> interactions = new List<MGUIInteraction>(_interactions.Values);
		// Interactions still in down or downOutside for this touch were not released over their
		// collider above, so they receive upOutside instead.
		for( int i = 0; i < interactions.Count; i++ )
		{
			//only consider the interaction if it is being interacted with
			if( interactions[i].currentPhase == MGUIInteraction.interactionPhase.down ||
			   interactions[i].currentPhase == MGUIInteraction.interactionPhase.downOutside)
			{
				//find the interaction associated with this touch
				if( interactions[i].touchID == tID )
				{
					//only fire if the object was visible anyways
					if( interactions[i].parentObj.visible )
					{
						interactions[i].currentPhase = MGUIInteraction.interactionPhase.upOutside;
						if( interactions[i].triggerPhase == MGUIInteraction.interactionPhase.upOutside || interactions[i].triggerPhase == MGUIInteraction.interactionPhase.all)
						{
							interactions[i].methodCall((interactions[i]));

							//now invalidate this touchID for safety (& for debugging reason)
							interactions[i].touchID = -1;
						}
					}
				}
							
			}
		}

		//if touch touch a ui object return true
		return blockTouch;
	}

	public void snapScreenObjectToWorldPosition(MGBaseObject screenObj, Camera worldCamera, Vector3 worldPosition, Vector3 inOffset, bool keepInframe = true, bool hideIfInCenter = false, bool hideIfOutOfCenter = false)
	{
		if(screenObj == null)
		{
			return;
		}

		//blank exit, shouldn't happen
		if( _uiCamera == null )
		{
			return;
		}

		Vector3 screenPosition = worldCamera.WorldToScreenPoint(worldPosition);

		//the account for the different viewports the world math has to be modified
		//note: this no longer relies on the output of WorldToScreenPoint being related to just the screenwidth 
		//which is his signified by the use of viewPortScale
		Vector3 uiPosition = new Vector3((screenPosition.x/_viewPortScale) - rightBorder,(screenPosition.y/_viewPortScale) - topBorder, screenPosition.z) + inOffset;
		
		//keep position in frame
		bool inCenter = true;
		if(keepInframe)
		{
			// The left edge keeps an extra margin of 100 scaled by MGDeviceData.uiScale beyond the
			// object's width, so the clamp is not symmetric with the right edge.
			if(uiPosition.x < leftBorder + screenObj.w + 100 * MGDeviceData.uiScale)
			{
				uiPosition.x = (leftBorder + screenObj.w) + 100 * MGDeviceData.uiScale;
				inCenter = false;
			}
			if(uiPosition.x > rightBorder - screenObj.w)
			{
				uiPosition.x = rightBorder - screenObj.w;
				inCenter = false;
			}
			
			if(uiPosition.y < bottomBorder + screenObj.h)
			{
				uiPosition.y = bottomBorder + screenObj.h;
				inCenter = false;
			}
			if(uiPosition.y > topBorder - screenObj.h)
			{
				uiPosition.y = topBorder - screenObj.h;
				inCenter = false;
			}
		}
		
		//should the object fade / scale when in center / out of center?
		if(hideIfInCenter)
		{
			if(inCenter == true)
			{
				// Scale shrinks by 10% per call, so it takes about 29 calls from 1 to drop below
				// 0.05 and deactivate the object.
				screenObj.transform.localScale = new Vector3(screenObj.transform.localScale.x * 0.9f, screenObj.transform.localScale.y * 0.9f, screenObj.transform.localScale.z * 0.9f);
				if( screenObj.transform.localScale.x < 0.05f )
				{
					screenObj.gameObject.SetActive(false);
				}
			}
			else
			{
				// Scale moves 10% of the remaining way back toward 1 per call and only the x
				// component is read, so the object becomes uniformly scaled.
				screenObj.transform.localScale = Vector3.one * (screenObj.transform.localScale.x + (1.0f - screenObj.transform.localScale.x) * 0.1f);
				screenObj.gameObject.SetActive(true);
			}
		}
		if(hideIfOutOfCenter)
		{
			if(inCenter == false)
			{
				screenObj.transform.localScale = new Vector3(screenObj.transform.localScale.x * 0.9f, screenObj.transform.localScale.y * 0.9f, screenObj.transform.localScale.z * 0.9f);
				if( screenObj.transform.localScale.x < 0.05f )
				{
					screenObj.gameObject.SetActive(false);
				}
			}
			else
			{
				screenObj.transform.localScale = Vector3.one * (screenObj.transform.localScale.x + (1.0f - screenObj.transform.localScale.x) * 0.1f);
				screenObj.gameObject.SetActive(true);
			}
		}
		
		// Z is fixed near -95 and varies slightly with x so overlapping snapped objects get a
		// stable draw order.
		screenObj.transform.position = new Vector3(uiPosition.x, uiPosition.y, -95 + uiPosition.x*0.01f);
	}

	/// track screen time and time sections
	public override void Update()
	{
		//track screen time
		_screenTimer += MGTime.deltaTime;
		_sectionTimer += MGTime.deltaTime;

		//update valid time sections
		if( _timeSections.Count > 0 )
		{
			// When a section ends the overflow time is discarded, not carried into the next
			// section.
			if( _sectionTimer >= _timeSections[0].duration )
			{
				_sectionTimer = 0;

				//go to the next time section! ASAP
				if( _timeSections.Count > 0 )
				{
					_timeSections.RemoveAt(0);
				}

				//notify of label change
				handleTimeSectionLabelChange(currentTimeSectionLabel);
			}
		}

		//base update
		base.Update();
	}
}
