/*
 * Runs one driving session as the singleton engine subsystem. init builds the player car, its
 * collider, engine sound and a pool of drift smoke. setLevel loads the track, and setIntroMode or
 * setAsRespawn prepare a run. Each Update advances timers, turns touch drags or keys into
 * _inputTurn, steers and moves the car with speed and grip interpolated between the static
 * begin/end values, records a rolling buffer of FrameSnapshots and drives one of six camera modes.
 * After setCarIsDead the camera eases toward the crash and setGameoverUI picks the next screen;
 * setReplayPoint scrubs the recorded frames with a separate replay car. Time.timeScale is shared
 * by pause, the focus-restore countdown and ragdoll slow motion.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Overrides the MGCoreSystem lifecycle and input hooks; init, destruct, destructObjects, the
/// down/moved/up handlers and Update all call their base versions.
/// </summary>
public class GE_GameEngine : MGCoreSystem
{

public ENGINE_MODE _currentMode=ENGINE_MODE.gameplay;

/// <summary>
/// Static so setReplayPoint can load the same car prefab that init chose; -1 until init has run.
/// </summary>
static int curCarInd=-1;


/// <summary>
/// Rolling buffer of at most _snapshotCount entries, oldest at index 0 and newest at the end.
/// Update fills it while the player car exists, setAsRespawn clears it and setReplayPoint reads it.
/// </summary>
List<FrameSnapshot> _frameSnapshots = new List<FrameSnapshot>();
static GE_GameEngine _instance;
public Camera gameCamera,skyboxCamera;

GE_BaseGameLevel _currentGameLevel;
float _keySteer;



public static GE_GameEngine instance{get{return _instance;}}

bool _firstRaceOnTrack = false;

/// <summary>
/// Static tuning ends for the difficulty blend in Update: gbalMod 0 gives the _begin values and 1
/// gives the _end values. A negative gbalMod, which the lower clamp allows, extrapolates past the
/// _begin values.
/// </summary>
public static float speed_begin;
public static float grip_begin;
public static float slowdown_begin;
public static float speed_end;
public static float grip_end;
public static float slowdown_end;



/// <summary>
/// Set by setReplayPoint to inP * 3, so a full scrub (inP 1) reports 3.
/// </summary>
float _replayTime = 0;
bool _replayMode = false;
/// <summary>
/// Each setReplayPoint call eases replayOrbitAdjust toward its target; the eased value times 360 is
/// the orbit angle in degrees around the replay car.
/// </summary>
public float replayOrbitAdjust, replayOrbitAdjustTarget;
/// <summary>
/// Scaled by 10 for the replay camera's vertical offset and by 1.5 (subtracted) for the look point
/// height.
/// </summary>
public float replayCamHeightAdjust = -0.42f;
public float replayCamHeightAdjustTarget = -0.42f;
public float replayCamZoomAdjust;
/// <summary>
/// Pivot at the car; during replay the camera is parented to it for a moment so rotating the pivot
/// swings the camera around the car.
/// </summary>
GameObject _replayCameraOrbitParent;


/// <summary>
/// Amplitude decays by 0.925 each Update and the phase advances in proportion to it, so the shake
/// slows as it fades.
/// </summary>
float _camShakeAmp = 0;
float _camShakeSin = 0;

/// <summary>
/// Decays by 0.7 each Update and snaps to 0 below 0.05; its phase advances by _camShakeVerticalFreq
/// per frame.
/// </summary>
float _camShakeVerticalAmp = 0;
float _camShakeVerticalFreq = 0.9f;
float _camShakeVerticalSin = 0;

float _tIDMagComp = 0;
/// <summary>
/// Set to the moving touch's id in handleMoved and reset to -1 at the end of every Update.
/// </summary>
int _activeTouchID = -1;
/// <summary>
/// Dot product of the camera's forward with world +Z, refreshed each Update: 1 when facing +Z, -1
/// when facing away.
/// </summary>
public float forwardCamDP;

/// <summary>
/// Kept after setLevel so restartGame and the reward-ad restart start the same track again.
/// </summary>
public DataTypes.Tracks level;

/// <summary>
/// Incremented every Update and wrapped to 0 past 10,000,000; resetReplayParams stores it as the
/// crash frame for skid line replay.
/// </summary>
private int _frameID = 0;
/// <summary>
/// The camera's orbit angle around the car on the XZ plane; updateCamera pulls it toward the car
/// heading and the travel direction.
/// </summary>
float camRadianCurrent = 0f;
/// <summary>
/// Screen height divided by width, set by calculateFOVAndFollowDist; 1.0 until that runs.
/// </summary>
float _camFOVMOdifier = 1f;

public ENGINE_MODE engineMode
{get{return _currentMode;}}

public GE_BaseGameLevel currentLevel
{get{return _currentGameLevel;}}

[HideInInspector]
public GameObject mechanicalGibs;

/// <summary>
/// _playerCar is the live car; _replayCar is created only on the first setReplayPoint call and
/// reused afterwards.
/// </summary>
GE_PlayerCar _playerCar;
GE_PlayerCar _replayCar;
public bool touchEngaged = false;
/// <summary>
/// Steering value clamped to ±3.4 in Update; _inputTurnLatent trails it slowly and feeds extra
/// grip. The steer point fields are screen x positions of the drag anchor and the current finger.
/// </summary>
float _inputTurn = 0f;
float _inputTurnLatent = 0f;
float _steerPointAnchor = 0f;
float _steerPointCurrent = 0f;

/// <summary>
/// Raw distance units; display values divide by 10. _distanceBonusMod holds the last 5000-unit mark
/// already rewarded.
/// </summary>
float _distanceReached = 0;
float _distanceBonusMod = 0;

Vector3 _camLoc;

/// <summary>
/// Eases toward 1 each Update and scales both the velocity response and the camera's turn toward
/// travel direction.
/// </summary>
float _easedSpeed = 0f;
[HideInInspector]
public string currentCarName = string.Empty;
public string currentCarLogo = string.Empty;
/// <summary>
/// -1 when the stored "invertSteer" value is below 1, which flips the sign of touch steering.
/// </summary>
public float axisFlip = 1f;

/// <summary>
/// _camTargetLast is the car position from the previous updateCamera call; _camTargetDiff is six
/// times the car's movement since then, and _camTargetDiffSmooth is its eased copy.
/// </summary>
Vector3 _camTargetLast = Vector3.zero;
Vector3 _camTargetDiff = Vector3.zero;
Vector3 _camTargetDiffSmooth = Vector3.zero;
Vector3 _camSideVec = Vector3.zero;
float _camSide = 0f;
/// <summary>
/// Seconds spent steering with the drift factor above 0.1; added to the lifetime total in
/// setCarIsDead.
/// </summary>
float _timeSpentDrifting = 0f;

/// <summary>
/// Three separate coin counts summed by getNumCoinsTotal; the combo counter resets once _comboTimer
/// drops below zero.
/// </summary>
int _numCoinsCollected = 0;
int _numCoinsFromMission = 0;
int _numCoinsFromDrift = 0;
public int coinMultiplier = 1;
int _coinCombo = 0;
float _comboTimer = 0f;

/// <summary>
/// Updated by the downward road raycast in Update; pieces without an on-track check count as on
/// track.
/// </summary>
public bool isOnTrack=true;

/// <summary>
/// Until set, the race timers stand still, the car does not move and updateCamera suppresses drift
/// and rumble.
/// </summary>
bool _firstTouch = false;
public float tutorialSuccessTimer = 0;
public int tutorialPhase = 0;
/// <summary>
/// Seconds continuously on the track; the tutorial needs it to exceed _tutorial_onTrackTimeMax (12,
/// lowered to 6 after a near miss).
/// </summary>
float _onTrackTimer = 0;
float _tutorial_onTrackTimeMax = 12f;



float _tutorialEndTimer = 0;

/// <summary>
/// Roll in degrees added to the camera's z rotation, eased toward the drift side in updateCamera.
/// </summary>
float _easedTilt = 0;

float _camRumbleSin=0;
/// <summary>
/// Fraction of the old turn kept per frame when easing toward the new steering value; at 0.5, half
/// the gap closes each frame.
/// </summary>
public float inputEase=0.5f;

/// <summary>
/// Camera position before the current frame's update; setCarIsDead turns the difference into the
/// crash drift vector.
/// </summary>
Vector3 _lastCameraPos = Vector3.zero;
Vector3 _camEaseOutVec = Vector3.zero;
Vector3 _crashPosition = Vector3.zero;

/// <summary>
/// Each pair is a target and a current value eased in two stages, so drift and track-piece camera
/// offsets change smoothly.
/// </summary>
float _cameraHeightAdjustTarget = 0f;
float _cameraHeightAdjustCurrent = 0f;
float _cameraHeightTrackModTarget = 0f;
float _cameraHeightTrackModCurrent = 0f;
float _cameraRearTrackModTarget = 0f;
float _cameraRearTrackModCurrent = 0f;
float _cameraFOVTrackModTarget = 0f;
float _cameraFOVTrackModCurrent = 0f;
GE_TrackPiece _lastTrackPiece;

/// <summary>
/// Scales the roll: with _camSide at 1, the tilt target is 30 * 0.25 = 7.5 degrees.
/// </summary>
float _camTilt = 30f;
/// <summary>
/// In camera mode 0 during gameplay, steering snaps the car's yaw to the camera's yaw before
/// applying the turn.
/// </summary>
bool _conformCarToCameraRotation = true;

float _bodyLean = 0f;

/// <summary>
/// Length of the replay buffer in frames; at 60 frames per second that is three seconds. The smoke
/// pool gets 20 more particles than this.
/// </summary>
int _snapshotCount = 180;

public override void init(){

	base.init();
	// Published first so code reached during car creation and other systems can reach this engine
	// through instance.
	_instance = this;

	coinMultiplier = 1;
	_cameraMode = MGLocalStorage.getInt("cameraMode",0);

	mechanicalGibs = new GameObject("mechanicalGibs");
	mechanicalGibs.transform.parent = transform;

	_replayCameraOrbitParent = new GameObject("replayCamOrbit");
	_replayCameraOrbitParent.transform.parent = transform;
	
	_generalGameTimer = 0;
	_raceTimer = 0;

	inputEase=0.5f;

	tutorialPhase = 0;

	string carName = string.Empty;

	// "Random" draws a random car id; any other value is mapped to a prefab index through the
	// asset lookup.
	if(GE_GameSettings.selectedCar=="Random")
	{
		curCarInd = GE_GameSettings.GetRandomCarID;
	}
	else
	{
		curCarInd = GE_Assets.instance.carIDToIndDict[GE_GameSettings.selectedCar];
	}
	carName = GE_Assets.instance.carPrefabNames[curCarInd];
	Transform carSample = Resources.Load<Transform>("cars/"+carName);
	// If the prefab is missing the game closes and init returns, leaving the car, audio, camera
	// and smoke pool set-up undone.
	if(carSample == null)
	{
		Debug.LogError("### selected car could not be found, returning to car selector");
		GE_Main.instance.closeGame(true,true);
		return;
	}
	_playerCar = createObj<GE_PlayerCar>(carSample);
	// Default scale; the easter egg flags below override it, and massive is checked last so it
	// wins if both are set.
	_playerCar.s=1.25f;
	
	// The engine sound object is only created with sound volume above zero; otherwise _engineAudio
	// stays null and Update skips its fade.
	if(MGSoundManager.instance._audioSoundVolume>0f)
	{	
		MGBaseObject g =  createObj(GE_Assets.instance.engineSound);
		g.transform.parent = _playerCar.transform;
		_engineAudio = g.GetComponent<AudioSource>();
	}
	
	_playerCar.transform.GetChild(0).transform.gameObject.SetActive(true);
	BoxCollider boxCollider = _playerCar.gameObject.GetComponentInChildren<BoxCollider>();
		
	if (boxCollider!= null)
	{
		// First all axes grow by 1.33, then x by a further 1.25, so the width ends at about 1.66
		// times the original; the collider is then moved 0.5 back along world z.
		boxCollider.size *= 1.33f;
		boxCollider.size = new Vector3(boxCollider.size.x * 1.25f,boxCollider.size.y,boxCollider.size.z);
		boxCollider.gameObject.transform.position = new Vector3(boxCollider.gameObject.transform.position.x,boxCollider.gameObject.transform.position.y,boxCollider.gameObject.transform.position.z - 0.5f);
	}
	Rigidbody rigidBody = _playerCar.gameObject.GetComponentInChildren<Rigidbody>();
	// All constraints frozen so physics never moves the car; Update places it directly from its
	// velocity.
	rigidBody.constraints = RigidbodyConstraints.FreezeAll;

	if(GE_Main.instance.easterEgg_tinyCars)
	{
		_playerCar.s=0.1f;
	}
	if(GE_Main.instance.easterEgg_massiveCars)
	{
		_playerCar.s=2.5f;
	}

	_playerCar.transform.position = new Vector3(0f,0.05f,0f);
	_camTargetDiffSmooth = Vector3.zero;
	_camTargetDiff = Vector3.zero;

	currentCarName = _playerCar.carDisplayName;
	currentCarLogo = _playerCar.sponsorLogo;

	// Angle from the car to a point 50 units behind it, so the camera starts behind the car.
	camRadianCurrent = MathLib.getXZVec3DiffRadians(_playerCar.transform.position,_playerCar.transform.position - (_playerCar.transform.forward * 50));

	_camEaseOutVec = Vector3.zero;


	// Starting offset is 10 units back along that angle and 5.9 up.
	Vector3 camVec = (MathLib.radiansToXZVector3(camRadianCurrent,10)) + new Vector3(0f,5.9f,0f);

	_camLoc = _playerCar.transform.position + camVec + _camSideVec;
	gameCamera.transform.position = _camLoc;


		_camSideVec = Vector3.zero;

gameCamera.transform.LookAt(_playerCar.transform.position + new Vector3(0f,1.6f,0f));
		gameCamera.fieldOfView = 88 * _camFOVMOdifier;

	_camTargetLast = _playerCar.transform.position;

	// A missing key reads as 1, which leaves steering uninverted.
	if(MGLocalStorage.getInt("invertSteer",1) < 1){
		axisFlip = -1;
	}

	_numCoinsCollected = 0;

	_smokePool = createObjectPool("smokePool");

	// Builds _snapshotCount + 20 (200) particles, each a random pick from the car's own smoke
	// prefabs when it has any, else from the shared drift smoke list.
	for(int i=0; i<_snapshotCount + 20; i++)
	{
		List<Transform> smokeList = GE_Assets.instance.driftSmoke;

		if(_playerCar != null && _playerCar.customSmoke.Count > 0)
		{
			smokeList = _playerCar.customSmoke;
		}

		GE_TrackSmokeParticle sp = createObj<GE_TrackSmokeParticle>(MGTools.getRandomElementFromList<Transform>(smokeList,false));
		_smokePool.addObjectToPool(sp);
	}
	
	// Lets the pool record per-frame state alongside _frameSnapshots so setReplayPoint can restore
	// it.
	_smokePool.enableSnapshots(_snapshotCount);

	MGTools.recursiveLayerChange(_playerCar.transform,"car");
}

public override void destruct ()
{

	// activeCar covers both the player car and the replay car, so screech stops whichever one
	// exists.
	if(activeCar != null)
	{
		activeCar.StopScreech();
	}

	base.destruct ();
}

public override void destructObjects (){

	// Pooled smoke is cleared before the base class tears down the remaining objects.
	_smokePool.clearPool();

	base.destructObjects ();
}

float _restoreFocusTimer = 0;
bool _restoringFromLostFocus = false;

/// <summary>
/// Starts the 3-2-1 countdown that Update runs while in gameplay mode.
/// </summary>
public void setFocusLossRestore(){
	_restoringFromLostFocus = true;
	_restoreFocusTimer = 0;
}
/// <summary>
/// Length of the focus-restore countdown in unscaled seconds.
/// </summary>
float _restoreDuation = 2f;

/// <summary>
/// -1 never matches a countdown index, so the first countdown frame always creates its text.
/// </summary>
int _displayedRestoreIndex = -1;

/// <summary>
/// Set by setGameoverUI and CheckConditionsForInterstitial, read by restart to decide on an
/// interstitial.
/// </summary>
bool _showAdOnRestart = false;

AudioSource _engineAudio;

public bool isPaused
{get{return _currentMode == ENGINE_MODE.paused;}}
/// <summary>
/// Closes the game before reporting the quit; totalLevelSeconds is read from the static instance
/// after the close.
/// </summary>
public void ExitToMenu(MGUIInteraction uii = null)
{
	GE_Main.instance.closeGame(true,true);
	GE_Analytics.QuitLevel(GE_Main.instance.currentLevel.ToString(),GE_GameEngine.instance.totalLevelSeconds);
}
/// <summary>
/// Toggles pause. The pause graphic it creates calls pauseGame again, so tapping it resumes;
/// resuming sets pauseTimer half a second ahead in unscaled time, which blocks an immediate
/// re-pause.
/// </summary>
public void pauseGame(MGUIInteraction uii = null){
		
	if(_currentMode == ENGINE_MODE.gameplay && Time.unscaledTime > pauseTimer)
	{
		// Without a back button there is nowhere to place the home button, so pausing is refused.
		if(UI_Screen_Gameplay.instance.backBtn == null)
		{
			return;
		}
		// timeScale 0 freezes scaled time; pauseTimer and the check above use unscaled time so
		// they still advance.
		Time.timeScale=0;
		_currentMode=ENGINE_MODE.paused;
		if(UI_Screen_Gameplay.instance.pauseGraphic!=null){
			UI_Screen_Gameplay.instance.pauseGraphic.destruct();
		}

		if(UI_Screen_Gameplay.instance.btnHome!=null){
			UI_Screen_Gameplay.instance.btnHome.destruct();
		}

UI_Screen_Gameplay.instance.pauseGraphic = UI_Screen_Gameplay.instance.createButtonSprite("gPauseGraphic",pauseGame);
		UI_Screen_Gameplay.instance.btnHome = UI_Screen_Gameplay.instance.createButtonSprite("gIconGameOverHome",ExitToMenu);
		UI_Screen_Gameplay.instance.btnHome.s = 0.75f;

		// The home button takes the back button's place, offset 20 right and 20 down, and the back
		// button is hidden until resume.
		UI_Screen_Gameplay.instance.btnHome.transform.position = UI_Screen_Gameplay.instance.backBtn.transform.position;

		UI_Screen_Gameplay.instance.btnHome.x +=20;
		UI_Screen_Gameplay.instance.btnHome.y +=-20;

		UI_Screen_Gameplay.instance.backBtn.visible = false;

		
	}
	else if(_currentMode == ENGINE_MODE.paused)
	{
		Time.timeScale=1;
		_currentMode = ENGINE_MODE.gameplay;
				if(UI_Screen_Gameplay.instance.pauseGraphic!=null){
			UI_Screen_Gameplay.instance.pauseGraphic.destruct();
		}

		if(UI_Screen_Gameplay.instance.btnHome!=null){
			UI_Screen_Gameplay.instance.btnHome.destruct();
		}

	
		UI_Screen_Gameplay.instance.backBtn.visible = true;
		pauseTimer = Time.unscaledTime + 0.5f;
	}
}
/// <summary>
/// Prepares the intro run-up. The start z is -250 times a factor that shrinks with bad runs: with
/// badRunCounter 2 and step 0.1 the factor is 0.8, so the car starts at z -200.
/// _transitionSwapoverP 0 makes the camera begin fully on the intro shot.
/// </summary>
public void setIntroMode(){

	_firstRaceOnTrack = true;

	MGSoundManager.instance.stopMusic();

	_currentMode = ENGINE_MODE.intro;

	_playerCar.transform.position = new Vector3(0,0.5f,-250 * Mathf.Clamp(1f - (GE_GameSettings.badRunCounter * GE_GameSettings.badRunSpeedStep),GE_GameSettings.badRunMinSpeedPercent,1f));
_baseCamHeight = 0.5f;
_transitionSwapoverP = 0f;

// Also clears qualitySwitched, allowing one automatic quality drop in this run.
setFirstTouch();
}

float _carSpeed;

public float carSpeed
{get{return _carSpeed;}}

/// <summary>
/// Degrees between the camera's rotation and a rotation looking along +Z: 0 when facing +Z, up to
/// 180.
/// </summary>
public float sunAngle
{get{
		return Quaternion.Angle(gameCamera.transform.rotation,Quaternion.LookRotation(new Vector3(0,0,1)));
	}
}

int _cameraMode = 0;

/// <summary>
/// Persisted to local storage on every set; Update wraps values above 5 back to 0.
/// </summary>
public int cameraMode{get{return _cameraMode;}set{
		
		_cameraMode = value;
		MGLocalStorage.setInt("cameraMode",value);
	
	}}

/// <summary>
/// Weight of the chase camera during the intro handoff; it is squared before being passed to
/// updateCamera.
/// </summary>
float _transitionSwapoverP=1f;

/// <summary>
/// Exact type comparison, so only a level whose runtime type is GE_Tutorial counts.
/// </summary>
public bool isTutorial
{get{return (currentLevel != null && currentLevel.GetType()==typeof(GE_Tutorial));}}

public bool carAlive
{get{return (_playerCar != null && !_carIsDead);}}

/// <summary>
/// Reads currentLevel.fixedTrack, so it needs a level loaded by setLevel.
/// </summary>
public bool doMissions
{
	get
	{
		return (!isTutorial && !_firstRaceOnTrack && !currentLevel.fixedTrack);
	}
}

public bool firstTouch{get{return _firstTouch;}}

/// <summary>
/// Null entries are skipped; the others are reparented to the engine and kept in _inheritedSkids,
/// which setReplayPoint reveals frame by frame.
/// </summary>
public void giveSkids(List<GE_SkidLine> inSkids)
{

	foreach(GE_SkidLine sl in inSkids)
	{
		if(sl != null){
			sl.transform.parent = transform;
			_inheritedSkids.Add(sl);
		}
	}
}
List<GE_SkidLine> _inheritedSkids = new List<GE_SkidLine>();

int _crashFrameID = 0;

/// <summary>
/// Marks the current frame as the crash frame; setReplayPoint counts snapshot frame ids back from
/// it.
/// </summary>
public void resetReplayParams()
{
	_crashFrameID = _frameID;
}

/// <summary>
/// Recomputes the FOV modifier, removes any previous level subsystem, then instantiates the prefab
/// under "Tracks/". The parent system is set before init, and initLevel runs after the level is
/// parented to the engine.
/// </summary>
public void setLevel(DataTypes.Tracks inLevel){

calculateFOVAndFollowDist();

level = inLevel;

_timeSpentDrifting=0;


GE_Analytics.LevelStart(level.id);

if(_currentGameLevel!=null){
	removeSubSystem(_currentGameLevel);
}

_currentGameLevel  = (GE_BaseGameLevel)Instantiate(Resources.Load<GE_BaseGameLevel>("Tracks/"+inLevel.prefabName));
_currentGameLevel.setParentSystem(this);
_currentGameLevel.init();
_currentGameLevel.transform.parent = transform;
_currentGameLevel.initLevel();
}

/// <summary>
/// Low and medium performance take their own far clip plane; every branch hides the skybox layer
/// from the main camera and enables the skybox camera instead.
/// </summary>
public void SetQualitySettings()
{

	if(GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_MED || GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_LOW)
	{
		
if(GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_LOW)
{
	gameCamera.farClipPlane = currentLevel.farClipPlaneLow;
}
else
{
	gameCamera.farClipPlane = currentLevel.farClipPlaneMed;
}
		// Clears only the bit of the "skybox" layer in the culling mask.
		gameCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("skybox"));
		skyboxCamera.gameObject.SetActive(true);


		// Both cameras clear to the fog colour of the big ground's first child, when that child
		// has a MeshRenderer.
		if(currentLevel._bigGround!=null && currentLevel._bigGround.transform.childCount > 0 && currentLevel._bigGround.transform.GetChild(0).GetComponent<MeshRenderer>()!=null)
		{
			gameCamera.backgroundColor = currentLevel._bigGround.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.GetColor("_FogColor");
			skyboxCamera.backgroundColor = gameCamera.backgroundColor;
		}
	}
	else
	{

gameCamera.farClipPlane = currentLevel.farClipPlaneHigh;

// remove these layers from camera
		gameCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("skybox"));
		skyboxCamera.gameObject.SetActive(true);

	if(currentLevel._bigGround!=null && currentLevel._bigGround.transform.childCount > 0 && currentLevel._bigGround.transform.GetChild(0).GetComponent<MeshRenderer>()!=null)
	{
		gameCamera.backgroundColor = currentLevel._bigGround.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.GetColor("_FogColor");
		skyboxCamera.backgroundColor = gameCamera.backgroundColor;
	}

	}
}

public void playMusic(){
	// The level's music is set only when music is enabled, but resumeMusic is called either way.
	if(MGLocalStorage.getInt("musicOn",1) > 0)
	{

		MGSoundManager.instance.ChangeMusicVolume(1f);	
		MGSoundManager.instance.setMusic(_currentGameLevel.musicID,true);
	}
	
	MGSoundManager.instance.resumeMusic();
}

float _generalGameTimer = 0;
float _raceTimer = 0;

public int frameID{get{return _frameID;}}

public float inputTurn{get{return _inputTurn;}}

public void addDistanceReached(float amount){
	_distanceReached += amount;
}

public float comboTimer{get{return _comboTimer;}}

/// <summary>
/// A doubler adds two coins but only one combo step. Each coin refreshes the combo window to 1.05
/// seconds; the 20-combo achievement fires when the combo equals 20 exactly.
/// </summary>
public void collectCoin(bool doubler=false){

	_numCoinsCollected++;

	if(doubler)
		_numCoinsCollected++;



	MGSoundManager.instance.playSoundByName("coinCollect");
	_coinCombo++;
	_comboTimer=1.05f;

	// sneaky coin combo stuff
	if(_coinCombo == 20)
	{
		MGGameServices.SetAchievement((string)Data.achievement.multi_20);
	}
	if(doMissions)
	{
		GE_GameSettings.checkMissionParams_coinCombo(_coinCombo);
		GE_GameSettings.checkMissionParams_coinCollected(_numCoinsCollected);

	}
}

/// <summary>
/// Both are truncated to whole seconds.
/// </summary>
public int totalLevelSeconds{get{return (int)_generalGameTimer;}}
public int currentRaceSeconds{get{return (int)_raceTimer;}}


public void addMissionCoins(int inVal){
	_numCoinsFromMission += inVal;
}

bool _carIsDead = false;
bool _setGameoverUI = false;
float _deadTimer = 0;

/// <summary>
/// Rounded raw distance; getDisplayPlayerDist divides by 10 first, so 1234.6 shows as 123.
/// </summary>
public float getPlayerDist(){
	return Mathf.Round(_distanceReached);
}

public int getDisplayPlayerDist(){
	return (int)Mathf.Round(_distanceReached/10);
}

public int getNumCoinsCollected(){
	return _numCoinsCollected;
}

public int getNumCoinsFromMission(){
	return _numCoinsFromMission;
}

public int getNumCoinsFromDrift(){
	return _numCoinsFromDrift;
}

public int getNumCoinsTotal(){
	return _numCoinsCollected + _numCoinsFromMission + _numCoinsFromDrift;
}

public void resetCoinsToZero(){
	_numCoinsCollected=0;
	_numCoinsFromMission=0;
	_numCoinsFromDrift=0;
}
float _baseCamHeight = 4f;

MGObjectPool _smokePool;

public GE_TrackSmokeParticle getSmokeParticle(){
	return _smokePool.getAvailableObject<GE_TrackSmokeParticle>();
}

/// <summary>
/// Height over width: portrait 1080x1920 gives 1.78, landscape 1920x1080 gives 0.5625, and
/// updateCamera uses it as FOV 60 + 24 × modifier.
/// </summary>
public void calculateFOVAndFollowDist(){

float screenRatio = (float)Screen.height / (float)Screen.width;
	_camFOVMOdifier = screenRatio;
}

/// <summary>
/// Casts from the screen point onto the "groundPlane" layer up to 10000 units; on a miss wc is
/// Vector3.zero and false is returned.
/// </summary>
public bool getGroundCoordinateFromScreenInput(Vector3 inInput, out Vector3 wc)
{
		Ray ray = gameCamera.ScreenPointToRay (inInput);
		int lMask = 1 << LayerMask.NameToLayer ("groundPlane");
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 10000, lMask)) {
			wc = hit.point;
				return true;
		}

wc = Vector3.zero;
return false;

}

/// <summary>
/// Order matters: the death count is raised before AchievementsEndRun reads totalDeaths, so this
/// run counts toward the crash achievements. The leaderboard gets the divided distance, and car
/// stats use _distanceReached / 10 rather than inDist.
/// </summary>
public void setDistanceRecord(int inDist,bool forceOverride=false){

GE_Main.instance.flagCloudSaveRequired();

	GE_GameSettings.setDistanceRecord(inDist,GE_Main.instance.currentLevel);
	GE_GameSettings.addToTotalDistance(inDist);
	GE_GameSettings.addToTotalDeatths(1);
AchievementsEndRun(inDist);

	if(_playerCar!=null){
		GE_GameSettings.addCarDistance(_playerCar.carDataID,inDist);
	}

	if(_currentGameLevel.leaderboardID != Data.leaderboard.none)
	{
		Debug.Log("SUBMIT SCORE to "+(string)_currentGameLevel.leaderboardID);
		MGGameServices.SubmitScore(GE_GameSettings.divideDistanceValue(inDist),(string)_currentGameLevel.leaderboardID);
	}
	
	var totalMeters = (int) Mathf.Round((_distanceReached/10f));

	GE_Main.instance.addCarStatsData(_playerCar.carDataID, totalMeters);
}

public void AddTimeDrifting(){
		GE_GameSettings.timeDriftingAllTime += (int)_timeSpentDrifting;
}

/// <summary>
/// units is inDist / 10 in integer division. The thresholds are separate ifs, so a 2600-unit run
/// sets all five distance achievements; the coin thresholds stack the same way.
/// </summary>
public void AchievementsEndRun(int inDist){
		int units = inDist / 10;
		
		if(_numCoinsCollected >= 100)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_run_100);
		}
		if(_numCoinsCollected >= 50)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_run_50);
		}
		if(_numCoinsCollected >= 25)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_run_25);
		}
		if(_numCoinsCollected == 1)
		{
			MGGameServices.SetAchievement((string)Data.achievement.coin_1);
		}
		// A coinless run lengthens the dry spell and any coin clears it; a run of 30 units or less
		// lengthens the short-run streak in the same way.
		if(_numCoinsCollected == 0)
		{
			GE_GameSettings.addToDrySpell(1);
		}
		else
		{
			GE_GameSettings.clearDrySpell();
		}

		if(units <= 30)
		{
			GE_GameSettings.addToUnder30Runs(1);
		}
		else
		{
			GE_GameSettings.clearUnder30Runs();
		}

		if(GE_GameSettings.totalDeaths >= 1000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.crash_1000);
		}
		if(GE_GameSettings.totalDeaths >= 100)
		{
			MGGameServices.SetAchievement((string)Data.achievement.crash_100);
		}

		if(units >= 2500)
		{
			MGGameServices.SetAchievement((string)Data.achievement.dist_2500);
		}
		if(units >= 1000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.dist_1000);
		}
		if(units >= 500)
		{
			MGGameServices.SetAchievement((string)Data.achievement.dist_500);
		}
		if(units >= 250)
		{
			MGGameServices.SetAchievement((string)Data.achievement.dist_250);
		}
		if(units >= 100)
		{
			MGGameServices.SetAchievement((string)Data.achievement.dist_100);
		}

}

/// <summary>
/// Records analytics and lifetime drift time, then prepares the crash camera and the game-over
/// delay.
/// </summary>
public void setCarIsDead(){

		GE_Analytics.CrashCar(GE_Main.instance.currentLevel.ToString(),(int)Mathf.Round((_distanceReached/10f)), _numCoinsCollected);
		GE_GameSettings.addToTotalDriftingTime(_timeSpentDrifting);
		
		if(GE_GameSettings.totalDriftingTime > 5000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.drift_5000);
		}
		if(GE_GameSettings.totalDriftingTime > 1000)
		{
			MGGameServices.SetAchievement((string)Data.achievement.drift_1000);
		}



	// The drift vector is the camera's last-frame motion plus 0.1 up, blended 25% toward a 3-unit
	// vector from the car to the closest track piece.
	_camEaseOutVec = gameCamera.transform.position - _lastCameraPos;
	_camEaseOutVec.y += 0.1f;
	if(_playerCar!=null){
		_crashPosition = _playerCar.transform.position;
		if(_currentGameLevel.closestTrackPiece!=null){
			_camEaseOutVec += (((_currentGameLevel.closestTrackPiece.transform.position - _playerCar.transform.position).normalized * 3f) - _camEaseOutVec) * 0.25f;
		}
	}

	_carIsDead = true;

	// The dead timer starts at a per-session value that grows by 0.04 per death up to 0.75, so
	// later deaths in a session reach the 3-second game-over threshold sooner.
	_deadTimer = GE_Main.instance.deadTimerAdjustPerSession;
	GE_Main.instance.deadTimerAdjustPerSession += 0.04f;
	if(GE_Main.instance.deadTimerAdjustPerSession > 0.75f)GE_Main.instance.deadTimerAdjustPerSession=0.75f;

	Debug.Log("DISTANCE: "+_distanceReached+" vs "+(GE_GameSettings.badRunDistance*10));
	// Runs beyond badRunDistance × 10 lower badRunCounter and shorter ones raise it; the counter
	// shortens the intro run-up and the speed blend in Update.
	if(_distanceReached > GE_GameSettings.badRunDistance*10)
	{
		GE_GameSettings.badRunCounter--;
	}
	else
	{
		GE_GameSettings.badRunCounter++;
	}

}

public void setFirstTouch(){
	_firstTouch = true;
	qualitySwitched = false;
}
/// <summary>
/// Prefers the live player car, falls back to the replay car, and returns null when neither exists.
/// </summary>
public GE_PlayerCar activeCar
{get{
		if(_playerCar != null)
		{
			return _playerCar;
		}
		else
		{
			if(_replayCar != null)
			{
				return _replayCar;
			}
		}
		return null;	

	}
}

/// <summary>
/// Only touch 0 below 60% of Screen.height starts steering; it sets the drag anchor at the finger's
/// x. Returns false in every case.
/// </summary>
public override bool handleDown(int tID, Vector3 tPosition){
		
	base.handleDown(tID,tPosition);

		if(tID>0 || tPosition.y >= Screen.height * 0.6f)
		{
			return false;
		}

		_steerPointAnchor = tPosition.x;
		
			_steerPointCurrent = _steerPointAnchor;
			touchEngaged=true;
return false;
}

/// <summary>
/// A second path into steering: a drag by touch 0 of more than 10 in x inside the same region
/// engages steering and also sets _firstTouch. The current steer point then follows the finger.
/// </summary>
public override bool handleMoved(Vector3 tVec,int tID, Vector3 tPosition){

	
	base.handleMoved(tVec,tID,tPosition);
	
	if(tID > 0)return false;

	_activeTouchID = tID;
		
	if(tID==_activeTouchID){
		if(!touchEngaged && Mathf.Abs( tVec.x ) > 10f && tPosition.y < Screen.height * 0.6f)
		{
			_firstTouch = true;
			touchEngaged=true;
			_steerPointAnchor = tPosition.x ;
			_steerPointCurrent = _steerPointAnchor;
		}


		_steerPointCurrent = tPosition.x;

	}
return false;
}
public override bool handleUp(int tID, Vector3 tPosition){


	base.handleUp(tID,tPosition);
	// Lifting touch 0 ends steering and lets Update ease the turn back to zero.
	if(tID==0)
	{
		touchEngaged=false;

		if(_carIsDead)	// added to try and see if someone can press go on gameover screen
			_deadTimer += 0.5f;


		return false;
	}


	return false;
}

/// <summary>
/// Fixed tracks restart through the reward ad screen; other tracks show an interstitial first only
/// when setGameoverUI flagged one.
/// </summary>
public void restart(){

	if(currentLevel.fixedTrack)
	{
		UI_Screen_FullScreenAd.followUpScreen = null;
		UI_Screen_FullScreenAd.actionAfterComplete = restartAfterRewardAd;

		MGMenuSystem.instance.openUIScreen<UI_Screen_FullScreenAd>("reward");
	}
	else
	{
		if(_showAdOnRestart)
			TryInterstitialAd(restartGame);
		else
		{
			GE_Advertising.Instance.CheckIfOnline();
			restartGame();
		}
	}
}

/// <summary>
/// Closes the current session and starts the same track again through the engine prefab.
/// </summary>
void restartGame()
{
	GE_Main.instance.closeGame(false,false);
	GE_Main.instance.startGame( GE_Assets.instance.engineTransform,level,true);
}

void restartAfterRewardAd()
{
	// Runs on GE_Main, so the coroutine does not stop if closeGame disables or destroys this
	// object.
	GE_Main.instance.StartCoroutine(restartAfterRewardAdInternal());
}

IEnumerator restartAfterRewardAdInternal()
{
	GE_Main.instance.closeGame(false,false);

	// Half a second passes between closing and starting the new session.
	yield return new WaitForSeconds(0.5f);

	GE_Main.instance.startGame( GE_Assets.instance.engineTransform,level,true);
}

/// <summary>
/// Resets all per-run state for a fresh attempt and snaps the camera behind the car. _camTargetDiff
/// is seeded before the snap so the travel angle has a direction.
/// </summary>
public void setAsRespawn()
{
	_camTargetDiff = new Vector3(0,1,-1);
_musicRestartTimer = 0;
Debug.Log("restart >> _musicRestartBackupTrigger to true");
// Update plays the music one second after first touch while this flag is still set.
_musicRestartBackupTrigger = true;
	_firstRaceOnTrack=false;


	updateCamera(7f,_baseCamHeight,1f,true);

	_frameID = 0;
	_raceTimer=0f;

	GE_GameSettings.generateMission();
	

// Replay data is dropped so the next crash only replays this run.
_frameSnapshots.Clear();
	_replayMode = false;

	_inheritedSkids.Clear();

	if (mechanicalGibs != null) {
		Destroy (mechanicalGibs);
	}
	mechanicalGibs = new GameObject("mechanicalGibs");
	mechanicalGibs.transform.parent = transform;

	resetCoinsToZero();

	_carIsDead=false;
	_setGameoverUI=false;
	_deadTimer = 0;

	coinMultiplier = 1;
}

/// <summary>
/// Chase camera. percentageAffect 1 moves the camera fully to its target this frame, smaller values
/// move only that fraction, and snap places it exactly and resets the side, tilt and smoothing
/// state.
/// </summary>
void updateCamera(float rearDist, float camHeight, float lookHeight, bool snap = false, float percentageAffect = 1f)
{
	// While the ragdoll camera is active LateUpdate owns the camera, so this returns without
	// changes.
	if(followRagdollOnDeath && (ragdoll != null || altRagdollCamFocus != null))
	{
		return;
	}

	// Drift above 10 counts as full. The height target steps 0.01 per call toward it and the
	// current value eases more slowly behind.
	float driftAmount = Mathf.Clamp(_playerCar.drift / 10f,0,1);

	if(driftAmount > _cameraHeightAdjustTarget)
	{
		_cameraHeightAdjustTarget += 0.01f;
	}
	if(driftAmount < _cameraHeightAdjustTarget)
	{
		_cameraHeightAdjustTarget -= 0.01f;
	}
	_cameraHeightAdjustCurrent += (_cameraHeightAdjustTarget - _cameraHeightAdjustCurrent) * MGTime.delta10 * 0.05f;

	// Track-piece offsets are eased twice, target toward the piece and current toward the target;
	// with no piece the targets decay by 5% per call.
	if(_currentGameLevel.closestTrackPiece != null)
	{
		_cameraHeightTrackModTarget += (_currentGameLevel.closestTrackPiece.cameraHeightMod - _cameraHeightTrackModTarget) * MGTime.delta10 * 0.5f;
		_cameraRearTrackModTarget += (_currentGameLevel.closestTrackPiece.cameraRearMod - _cameraRearTrackModTarget) * MGTime.delta10 * 0.5f;
		_cameraFOVTrackModTarget += (_currentGameLevel.closestTrackPiece.cameraFOVMod - _cameraFOVTrackModTarget) * MGTime.delta10 * 0.5f;
	}
	else
	{
		_cameraHeightTrackModTarget *= 0.95f;
		_cameraRearTrackModTarget *= 0.95f;
		_cameraFOVTrackModTarget *= 0.95f;
	}

	_cameraHeightTrackModCurrent += (_cameraHeightTrackModTarget - _cameraHeightTrackModCurrent) * MGTime.delta10 * 0.1f;
	_cameraRearTrackModCurrent += (_cameraRearTrackModTarget - _cameraRearTrackModCurrent) * MGTime.delta10 * 0.1f;
	_cameraFOVTrackModCurrent += (_cameraFOVTrackModTarget - _cameraFOVTrackModCurrent) * MGTime.delta10 * 0.1f;

	// Drift lowers the camera and pulls it back: an adjust of 0.4 gives 0.2 lower and 0.5 further
	// back.
	camHeight -= _cameraHeightAdjustCurrent * 0.5f;
	camHeight += _cameraHeightTrackModCurrent * 0.25f;
	rearDist += _cameraRearTrackModCurrent * 0.5f;
	rearDist += _cameraHeightAdjustCurrent * 1.25f;

	// Random phase step between 0.5 and 4.0, so the rumble sine never repeats evenly.
	_camRumbleSin += 0.5f + UnityEngine.Random.value * UnityEngine.Random.value * UnityEngine.Random.value * 3.5f;

	Vector3 rumble = new Vector3(MathLib.rsplit * 0.005f, MathLib.rsplit * 0.005f + Mathf.Sin(_camRumbleSin * 0.75f) * 0.05f * driftAmount, MathLib.rsplit * 0.005f) * MGTime.deltaP;
	rumble *= 0.2f;
	rumble.y += Mathf.Sin(_camShakeVerticalSin) * _camShakeVerticalAmp;

	// The camera only shifts to the turn side once distance has been gained and the drift factor
	// is above 0.05.
	if(getPlayerDist() > 0)
	{
		float driftBreak = 0f;
		if(Mathf.Abs(driftAmount) > 0.05f)
		{
			driftBreak = 1f;
		}
		_camSide += ((_inputTurn * driftBreak) - _camSide) * MGTime.delta10 * 0.5f;
	}

	if(snap)
	{
		_camSide = 0f;
	}

	// Zeroed every call, so the side terms added below contribute nothing.
	_camSideVec = Vector3.zero;

	// carRadians points behind the car; travelRadians follows recent motion, weighted by how fast
	// the car has been moving.
	float carRadians = MathLib.getXZVec3DiffRadians(_playerCar.transform.position,_playerCar.transform.position - (_playerCar.transform.forward * 50));
	float travelRadians = MathLib.getXZVec3DiffRadians(_camTargetDiff,Vector3.zero);
	float travelInfluence = _camTargetDiffSmooth.magnitude / 2f;

	if(snap)
	{
		camRadianCurrent = carRadians;
	}

	// Landscape screens push the camera 1.33 times further back, 0.75 lower and aim it 0.75
	// higher.
	if(Screen.width > Screen.height)
	{
		rearDist *= 1.33f;
	}

	Vector3 camVec = MathLib.radiansToXZVector3(camRadianCurrent,rearDist) + new Vector3(0f,camHeight,0f);

	if(_camShakeAmp > 0.25f)
	{
		_easedTilt += Mathf.Sin(_camShakeSin) * 4f;
	}

	Vector3 shake = new Vector3 (Mathf.Sin(_camShakeSin) * _camShakeAmp * 0.2f, Mathf.Sin (_camShakeSin) * _camShakeAmp, Mathf.Sin (_camShakeSin) * _camShakeAmp * 0.2f);

	_camLoc = _playerCar.transform.position + camVec + _camSideVec + (shake * 0.5f);

	if(Screen.width > Screen.height)
	{
		_camLoc.y -= 0.75f;
		lookHeight += 0.75f;
	}

	// Six times the car's movement since the last call; its eased copy drives travelInfluence on
	// the next call.
	_camTargetDiff = (_playerCar.transform.position - _camTargetLast) * 6f;
	_camTargetDiffSmooth += (_camTargetDiff - _camTargetDiffSmooth) * MGTime.deltaP;

	if(snap)
	{
		_camTargetDiffSmooth = _camTargetDiff;
	}

	// Squared and capped at 0.5: a smoothed motion of 1.2 gives 0.6, then 0.36.
	travelInfluence *= travelInfluence;
	if(travelInfluence > 0.5f)
	{
		travelInfluence = 0.5f;
	}

	// Each call closes 20% of the shortest angle to the car heading, plus a travel-weighted share
	// toward the direction of motion.
	camRadianCurrent -= MathLib.getShortestAngleDiff(camRadianCurrent,travelRadians) * 0.2f * travelInfluence * _easedSpeed;
	camRadianCurrent -= MathLib.getShortestAngleDiff(camRadianCurrent,carRadians) * 0.2f;

	// Before the first touch the car's drift is forced to 0 and the camera stays steady.
	if(!_firstTouch)
	{
		_playerCar.drift = 0f;
		rumble = Vector3.zero;
	}

	gameCamera.transform.position += (_camLoc + (rumble * 0.25f * (_playerCar.drift / 10f)) - gameCamera.transform.position) * percentageAffect;

	Quaternion from = gameCamera.transform.rotation;
	gameCamera.transform.LookAt(_playerCar.transform.position + new Vector3(0f,lookHeight,0f) + _camSideVec + (rumble * 0.25f * (_playerCar.drift / 10f)) + (_playerCar.transform.forward * 2.5f));
	Quaternion to = gameCamera.transform.rotation;
	// Turns only the percentageAffect share of the way toward the look rotation, matching the
	// position blend.
	gameCamera.transform.rotation = Quaternion.RotateTowards(from, to, Quaternion.Angle(to, from) * percentageAffect);

	// Roll closes 20% of the gap per call toward _camSide × _camTilt × 0.25, plus any shake kick
	// added above.
	_easedTilt += ((_camSide * _camTilt * 0.25f) - _easedTilt) * 0.2f;

	if(snap)
	{
		_easedTilt = 0f;
	}

	gameCamera.transform.localRotation = Quaternion.Euler(new Vector3(gameCamera.transform.localRotation.eulerAngles.x,gameCamera.transform.localRotation.eulerAngles.y,gameCamera.transform.localRotation.eulerAngles.z + _easedTilt));

	if(snap)
	{
		Debug.Log("snap camera");
		gameCamera.transform.localRotation = to;
		gameCamera.transform.position = _camLoc;
	}

	// The FOV is rebuilt every call from the screen-shape modifier, 10% narrower on landscape
	// screens.
	gameCamera.fieldOfView = 60f + (24f * _camFOVMOdifier);
	if(Screen.width > Screen.height)
	{
		gameCamera.fieldOfView *= 0.9f;
	}

	// Stored so the next call can measure how far the car moved.
	_camTargetLast = _playerCar.transform.position;
}

/// <summary>
/// Fixed intro shot from x -5 beside the start. introP runs 0 at z -250 to 1 at z 0; _baseCamHeight
/// is only raised here, so the chase camera starts its handoff at least this high.
/// </summary>
void updateCameraIntro()
{
	float introP = Mathf.Clamp((_playerCar.z + 250f) / 250f,0,1);

	if(_baseCamHeight < 0.75f + (1f * introP))
	{
		_baseCamHeight = 0.75f + (1f * introP);
	}

	float verticalShake = Mathf.Sin(_camShakeVerticalSin) * _camShakeVerticalAmp;

	gameCamera.transform.position = new Vector3(-5f,0.75f + (1f * introP) + verticalShake,0f);
	gameCamera.transform.LookAt(_playerCar.transform.position + new Vector3(0f,0.5f * introP,0f));
	MGTools.rotateObjTowardsObj(gameCamera.gameObject,_playerCar.gameObject,0.75f);
	gameCamera.fieldOfView = 60f + (24f * _camFOVMOdifier);
}

/// <summary>
/// Trailer cameras 1 to 5, chosen by cameraMode, place the camera at fixed offsets in the car's
/// local axes; several pull in or rise as drift / 40 (clamped 0 to 1) grows.
/// </summary>
void updateCameraTrailer1()
{
	gameCamera.transform.position = _playerCar.transform.position - (_playerCar.transform.right * 2.3f) + new Vector3(0f,0.45f,0f) - (_playerCar.transform.forward * 3.1f);
	gameCamera.transform.rotation = _playerCar.transform.rotation;
	MGTools.rotateObjTowardsObj(gameCamera.gameObject,_playerCar.gameObject,0.75f);
	gameCamera.fieldOfView = 60f;
}

void updateCameraTrailer2()
{
	float d = Mathf.Clamp(_playerCar.drift / 40f,0,1);

	gameCamera.transform.position = _playerCar.transform.position - (_playerCar.transform.right * 3.5f) + new Vector3(0f,0.45f,0f) + (_playerCar.transform.forward * 6.1f) + (_playerCar.velocity * (2.5f - d));
	gameCamera.transform.rotation = _playerCar.transform.rotation;
	MGTools.rotateObjTowardsObj(gameCamera.gameObject,_playerCar.gameObject,0.9f);
	gameCamera.fieldOfView = 71f;
}

void updateCameraTrailer3()
{
	float d = Mathf.Clamp(_playerCar.drift / 40f,0,1);

	gameCamera.transform.position = _playerCar.transform.position + (_playerCar.transform.right * 10f) + new Vector3(0f,10f - (d * 3f),0f) + (_playerCar.transform.forward * 10f);
	gameCamera.transform.LookAt(_playerCar.transform.position);
	gameCamera.fieldOfView = 45f;
}

void updateCameraTrailer4()
{
	float d = Mathf.Clamp(_playerCar.drift / 40f,0,1);

	gameCamera.transform.position = _playerCar.transform.position + (_playerCar.transform.right * (4f - (d * 1.25f))) + new Vector3(0f,2f,0f) - (_playerCar.transform.forward * 2.5f);
	gameCamera.transform.rotation = _playerCar.transform.rotation;
	MGTools.rotateObjTowardsObj(gameCamera.gameObject,_playerCar.gameObject,0.94f);
	gameCamera.fieldOfView = 60f;
}

void updateCameraTrailer5()
{
	gameCamera.transform.position = _playerCar.transform.position + new Vector3(0f,0.75f,0f) + (_playerCar.transform.forward * 2f) + (_playerCar.velocity * 4f);
	MGTools.rotateObjTowardsObj(gameCamera.gameObject,_playerCar.gameObject,0.2f);
	gameCamera.fieldOfView = 60f;
}


/// <summary>
/// Sets a 3.5-second success timer and stores the phase; Update treats any nonzero phase as a
/// finished tutorial.
/// </summary>
void incrementTutorial(){
	tutorialSuccessTimer=3.5f;
	tutorialPhase++;
	_onTrackTimer = 0;
	MGLocalStorage.setInt("tutorialPhase",tutorialPhase);
}

public void skipFirstTouch(){
	_firstTouch = true;
}

/// <summary>
/// Truncated whole seconds; negative once the on-track time passes the requirement.
/// </summary>
public int tutorialSecondsRemaining{get{return (int)(_tutorial_onTrackTimeMax - _onTrackTimer);}}

/// <summary>
/// Pinch and wheel input are ignored and return false in every case.
/// </summary>
public override bool handlePinchClose(float mag, float ratio, Vector3 centroid)
{
	return false;
}

public override bool handlePinchOpen(float mag, float ratio, Vector3 centroid)
{
	return false;
}

public override bool handleMouseWheel(float wDelta,Vector3 mousePosition)
{
	return false;
}

void OnDrawGizmos () {
}

public float getReplayTime(){

	return _replayTime;
}

/// <summary>
/// Scrubs the replay to inP (0 to 1) across the buffer. It needs at least one recorded snapshot.
/// With 180 snapshots and inP 0.5, frameInd is floor(179 × 0.5) = 89.
/// </summary>
public void setReplayPoint(float inP){

		_replayTime = inP*3f;
		_currentMode = ENGINE_MODE.replay;
		_replayMode=true;

	// Debris from the crash is removed while scrubbing.
	if(mechanicalGibs!=null){
				Destroy(mechanicalGibs);
	}


	// The replay car is created once and reused; a missing prefab falls back to the default car.
	if(_replayCar == null){
		string carName = GE_Assets.instance.carPrefabNames[curCarInd];
		Transform carSample = Resources.Load<Transform>("cars/"+carName);
		if(carSample == null)
		{
			carSample = GE_Assets.instance.defaultCar;
		}
		_replayCar= createObj<GE_PlayerCar>(carSample);
		_replayCar.replayMode=true;
	}

		int frameInd = (int)Mathf.Floor((_frameSnapshots.Count-1)*inP);

		if(frameInd<0)frameInd=0;
		if(frameInd > _frameSnapshots.Count -1)
			frameInd = _frameSnapshots.Count-1;
		
		// Frame id of the shown snapshot, counted back from the crash: crash frame 5000, 180
		// snapshots and index 89 give 5000 - 91 = 4909.
		int currentFrameID = _crashFrameID - ( (_frameSnapshots.Count) - frameInd);
		foreach(GE_SkidLine sl in _inheritedSkids)
		{
			if(sl!=null)
			{
				// Frames since this skid line began: negative hides it, otherwise it is rebuilt
				// with frameDataID + 1 points while it has more than frameDataID points.
				int frameDataID = currentFrameID - sl.startingFrameID;

				if(frameDataID < 0)
				{
					// not ready to be drawn yet
					sl.gameObject.SetActive(false);
				}
				else
				{
					sl.gameObject.SetActive(true);

					if(sl.numPoints > frameDataID)
				{
					sl.rebuild(frameDataID+1);
				}
				}
			}
		}

	// Smoke pool state is restored at the same fraction as the car.
	_smokePool.restoreSnapshotState(inP);
		
		_replayCar.inerPivot.transform.localRotation = Quaternion.Euler(new Vector3(0,0,_frameSnapshots[frameInd].carLean));
		_replayCar.transform.position = _frameSnapshots[frameInd].carPosition;
		_replayCar.transform.rotation = _frameSnapshots[frameInd].carRotation;


	replayOrbitAdjust += (replayOrbitAdjustTarget-replayOrbitAdjust) * MGTime.delta10;

	replayCamHeightAdjust += (replayCamHeightAdjustTarget-replayCamHeightAdjust) * MGTime.delta10;
	

	_replayCameraOrbitParent.transform.position = _replayCar.transform.position;

	// 80 degrees, narrowed by 35 × zoom and a further 12 on landscape screens.
	gameCamera.fieldOfView =  80 - (replayCamZoomAdjust * 35) - (Screen.width<=Screen.height?0:12);

	gameCamera.transform.position = _frameSnapshots[frameInd].camPosition + new Vector3(0f,replayCamHeightAdjust * 10,0f);

	// The camera is nudged 1.5 along the car's forward, then pulled back to its original distance
	// from the car, so only its direction changes; y is kept at 0.5 or higher.
	float replayCamdist = (gameCamera.transform.position - _replayCar.transform.position).magnitude;
	gameCamera.transform.position += (_replayCar.transform.forward * 1.5f);
	gameCamera.transform.position = _replayCar.transform.position + (gameCamera.transform.position - _replayCar.transform.position).normalized * replayCamdist;
	if(gameCamera.transform.position.y < 0.5f)
	{
		gameCamera.transform.position = new Vector3(gameCamera.transform.position.x,0.5f,gameCamera.transform.position.z);
	}

  
	// The camera is parented to the pivot at identity rotation, the pivot turns by the orbit
	// angle, and unparenting keeps the camera's new world position.
	_replayCameraOrbitParent.transform.rotation = Quaternion.identity;
	gameCamera.transform.parent = _replayCameraOrbitParent.transform;
	_replayCameraOrbitParent.transform.rotation = Quaternion.Euler(new Vector3(0,(replayOrbitAdjust*360f),0f));
	gameCamera.transform.parent = this.transform;

	gameCamera.transform.transform.LookAt(_frameSnapshots[frameInd].camLookPoint + new Vector3(0,0.15f-(replayCamHeightAdjust*1.5f),0f));


		_replayCar.SetWheelRotation(_frameSnapshots[frameInd].fWheelRotation);

}

/// <summary>
/// Picks the post-crash screen. A just-unlocked hidden car notification returns early, a level
/// unlock returns early, fixed tracks go straight to game over, then the double-coin offer, then
/// the replay prompt or game over.
/// </summary>
public void setGameoverUI(){
	_setGameoverUI = true;
	
	if(!string.IsNullOrEmpty(GE_GameSettings.hiddenCarJustUnlocked))
	{
		for(int i = 0; i < Data.Cars.Length; i++)
		{
			if(Data.Cars[i].specialUnlockID == GE_GameSettings.hiddenCarJustUnlocked)
			{
				MGMenuSystem.instance.openUIScreen<UI_Screen_Notification>(string.Empty);
				UI_Screen_Notification.instance.createCarNotification(GE_Assets.instance.LoadSingleCar(Data.Cars[i].prefabName));
				GE_GameSettings.hiddenCarJustUnlocked = string.Empty;
				return;
			}
		}
	}

	if(GE_GameSettings.CheckIsLevelUnlocked())
	{
		return;
	}

	// Always false here, so the double-coin branch needs a loaded video.
	bool continueWithAdOnActivate = false;

	Debug.Log("Adverts conditions: "+ZaldatoAds.getInstance().isVideoLoaded()+" / "+NetChecker.Instance.isNetVerified()+" / "+continueWithAdOnActivate+" / "+( getNumCoinsTotal() >= 5));
	if(currentLevel.fixedTrack)
	{
		_showAdOnRestart = true;
		MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>(string.Empty);
	}
	else if((ZaldatoAds.getInstance().isVideoLoaded() || continueWithAdOnActivate) &&
		(getNumCoinsTotal() >= 5 ||
			(GE_GameSettings.runsBetweenDoubleCoinOffer > 3 && getNumCoinsTotal() > 0)
		))
	{
		MGMenuSystem.instance.openUIScreen<UI_Screen_DoubleCoins>(string.Empty);
		GE_GameSettings.runsBetweenDoubleCoinOffer = 0;
		_showAdOnRestart = false;
	}
	else
	{
		GE_GameSettings.runsBetweenDoubleCoinOffer++;
		GE_GameSettings.currentNumAdlessRaces ++;

		// For long runs before the replay feature has been used, a counter rises each run; once it
		// is above 2 the replay screen opens and the method returns, skipping the interstitial
		// check below.
		if(_distanceReached > 1500 && MGLocalStorage.getInt("hasUsedReplay",0) == 0)
		{
			int numRacesBeforeReplay = MGLocalStorage.getInt("numRacesWithoutSharing",0);
			
			if(numRacesBeforeReplay > 2)
			{
				MGMenuSystem.instance.openUIScreen<UI_Screen_Replay>(string.Empty);
				_showAdOnRestart=true;
				return;
			}

			MGLocalStorage.setInt("numRacesWithoutSharing",numRacesBeforeReplay+1);
		}

		MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>(string.Empty);
		_showAdOnRestart = true;
	}

	// Any run that passes the interstitial conditions flags an ad for the next restart.
	if(CheckConditionsForInterstitial() || continueWithAdOnActivate)
	{
		_showAdOnRestart=true;
	}
}

/// <summary>
/// Backup trigger set by setAsRespawn: Update calls playMusic one second after first touch on a
/// respawn.
/// </summary>
bool _musicRestartBackupTrigger = false;
float _musicRestartTimer = 0;


public override void Update(){

	// Right bracket pushes the on-track timer far past any tutorial requirement.
	if(Input.GetKeyDown(KeyCode.RightBracket))
	{
		_onTrackTimer = 50000;
	}

	_frameID++;
	if(_frameID > 10000000)
	{
		_frameID = 0;
	}

	_camShakeVerticalSin += _camShakeVerticalFreq;
	if (_camShakeVerticalSin > 100000) {
		_camShakeVerticalSin = 0;
	}

	_camShakeVerticalAmp *= 0.7f;
	if (_camShakeVerticalAmp < 0.05f) {
		_camShakeVerticalAmp = 0;
	}

	// Both timers only run once the player has touched.
	if(_firstTouch){
		_generalGameTimer += MGTime.deltaTime;
	}

	if(_firstTouch){
		_raceTimer += MGTime.deltaTime;
	}

	// R records a zero-distance run through the normal end-of-run bookkeeping.
	if(Input.GetKeyDown(KeyCode.R))
	{
		setDistanceRecord(0,true);
	}

	if(engineMode == ENGINE_MODE.gameplay)
	{
		// In gameplay the engine sound fades 0.01 per frame and stops below 0.05, so it is heard
		// at full volume only before gameplay mode.
		if(_engineAudio != null)
		{
			_engineAudio.volume -= 0.01f;
			if(_engineAudio.volume < 0.05f && _engineAudio.isPlaying)
			{
				_engineAudio.Stop();
			}
		}
	}

	// While restoring focus in gameplay the car is slowed to near-frozen time. The index is
	// elapsed / 2 s × 3: 0 shows "3", from 0.67 s "2" and from 1.33 s "1".
	if(_restoringFromLostFocus && engineMode == ENGINE_MODE.gameplay)
	{
		if(_playerCar!=null){
		Time.timeScale = 0.001f;
		}


		int restoreIndex = (int)((_restoreFocusTimer == 0 ? 0 : _restoreFocusTimer / _restoreDuation) * 3);

		// The text is only rebuilt when the index changes and the gameplay screen is showing.
		if(_displayedRestoreIndex != restoreIndex && MGMenuSystem.instance.getCurrentScreen() == UI_Screen_Gameplay.instance)
		{

			if(UI_Screen_Gameplay.instance.restoreFocusCountInTimer != null)
			{
				UI_Screen_Gameplay.instance.restoreFocusCountInTimer.destruct();
			}

			// Animated UI is turned off while the countdown text is created and turned back on
			// afterwards.
			UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = false;
			switch (restoreIndex)
			{
				case 0:UI_Screen_Gameplay.instance.restoreFocusCountInTimer = UI_Screen_Gameplay.instance.createText("3", MGTextField.hAlign.center,MGTextField.vAlign.center,Color.white,GE_Assets.instance.currentFont,164);break;
				case 1:UI_Screen_Gameplay.instance.restoreFocusCountInTimer = UI_Screen_Gameplay.instance.createText("2", MGTextField.hAlign.center,MGTextField.vAlign.center,Color.white,GE_Assets.instance.currentFont,164);break;
				case 2:UI_Screen_Gameplay.instance.restoreFocusCountInTimer = UI_Screen_Gameplay.instance.createText("1", MGTextField.hAlign.center,MGTextField.vAlign.center,Color.white,GE_Assets.instance.currentFont,164);break;
				default:UI_Screen_Gameplay.instance.restoreFocusCountInTimer = UI_Screen_Gameplay.instance.createText("DRIVE", MGTextField.hAlign.center,MGTextField.vAlign.center,Color.white,GE_Assets.instance.currentFont,164);break;
			}
			UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = true;
			UI_Screen_Gameplay.instance.restoreFocusCountInTimer.x = 0;
			UI_Screen_Gameplay.instance.restoreFocusCountInTimer.y = 100f;
			

			_displayedRestoreIndex = restoreIndex;
		}

		// Unscaled time, because timeScale is almost zero during the countdown.
		_restoreFocusTimer += MGTime.deltaTimeUnscaled;
		// The restore ends after _restoreDuation, the same length the count is measured against.
		if(_restoreFocusTimer > _restoreDuation)
		{
			_restoringFromLostFocus = false;
			_restoreFocusTimer = 0;
		}
	}
	else
	{
		// Outside the countdown the text is removed, and unless paused or following a ragdoll,
		// timeScale closes 5% of its gap to 1 each frame and snaps to 1 above 0.99.
		if(UI_Screen_Gameplay.instance.restoreFocusCountInTimer != null)
		{
			UI_Screen_Gameplay.instance.restoreFocusCountInTimer.destruct();
		}

		if(!followRagdollOnDeath && _currentMode != ENGINE_MODE.paused)
		{
			Time.timeScale += (1-Time.timeScale) * 0.05f;

			if(Time.timeScale > 0.99f)Time.timeScale = 1;
		}
	}

	forwardCamDP = Vector3.Dot(gameCamera.transform.forward,Vector3.forward);

	if(doMissions)
	{
		GE_GameSettings.checkMissionParams_distance(_distanceReached);
	}
	// Every 5000 distance units adds 50 coins; one mark is rewarded per frame, so a larger jump is
	// paid over several frames.
	if(_distanceReached - _distanceBonusMod > 5000)
	{
		
		_distanceBonusMod += 5000;
		_numCoinsCollected += 50;

		UI_Screen_Gameplay.instance.showDistanceBonus((int)_distanceReached,50);
	}

	if(_carIsDead && !_setGameoverUI){

		_deadTimer += MGTime.deltaTime;

	

		// Game over waits 3 seconds after death, or 5 when the ragdoll camera is following; the
		// tutorial restarts itself instead.
		if( (!followRagdollOnDeath && _deadTimer > 3) || (followRagdollOnDeath && _deadTimer > 5))
		{

			if(currentLevel.GetType() == typeof(GE_Tutorial))
			{
					GE_Main.instance.closeGame(false,true);
					GE_Main.instance.startLevel(Data.Tracks.tutorial);
					return;
			}
			else
			{
				setGameoverUI();
			}
		}
	}

	// The smoke pool records its snapshot in step with _frameSnapshots so both replay the same
	// frames.
	if(_playerCar!=null)
	{
	_smokePool.addSnapshot();
	
		if(_frameSnapshots.Count < _snapshotCount )
		{
			FrameSnapshot snap = new FrameSnapshot();
			_frameSnapshots.Add(snap);
		}
		else
		{
			// When full, the oldest snapshot object is moved to the end and overwritten, so no new
			// objects are allocated.
			FrameSnapshot snap = _frameSnapshots[0];
			_frameSnapshots.RemoveAt(0);
			_frameSnapshots.Add(snap);

		}

		if(_frameSnapshots.Count > 0)
		{
			FrameSnapshot fr = _frameSnapshots[_frameSnapshots.Count-1];

			fr.carPosition=_playerCar.transform.position;

			fr.carLean = _playerCar.inerPivot.transform.localRotation.eulerAngles.z;

			fr.carRotation=_playerCar.transform.rotation;
			fr.camPosition=gameCamera.transform.position;
			fr.camLookPoint=_playerCar.transform.position;
			fr.fWheelRotation = _playerCar.w_model_fl.transform.rotation;
			
		}
	}
	
	// The combo survives only while coins arrive within 1.05 seconds of each other.
	_comboTimer -= MGTime.deltaTime;
	if(_comboTimer < 0f){
		_coinCombo = 0;
	}

	if(_coinCombo > 1)
	{
		UI_Screen_Gameplay.instance.showCoinCombo(_coinCombo);
	}
	
	
	if(_playerCar!=null){

		_replayCameraOrbitParent.transform.position = _playerCar.transform.position;
		
		// Feeds the car's x position to shaders as a global.
		Shader.SetGlobalFloat( "_SUN_OFFSET_X", _playerCar.x );
		
		if(_musicRestartBackupTrigger && _firstTouch)
		{
			_musicRestartTimer += MGTime.deltaTime;
			if(_musicRestartTimer>1)
			{
				_musicRestartBackupTrigger = false;
				Debug.Log("backup music trigger");
				playMusic();
			}
		}

		// Leaving the track or being suspended resets the timer; if fewer than 6 seconds remained,
		// the requirement drops to 6. At 7 of 12 seconds, 5 remain, so the next attempt needs 6.
		if(isOnTrack && !_playerCar.suspended){
			_onTrackTimer += MGTime.deltaTime;
			
			if(doMissions)
			{
				GE_GameSettings.checkMissionParams_onTrackTime(_onTrackTimer);
			}
		}
		else
		{
			if(tutorialSecondsRemaining < 6)
				_tutorial_onTrackTimeMax = 6f;
				
			_onTrackTimer=0;
		}

		// A finished tutorial makes the car invincible and closes the game 3 seconds later;
		// otherwise the phase advances once the success timer has run out and the car has stayed
		// on track long enough.
		if(isTutorial){
			tutorialSuccessTimer -= MGTime.deltaTime;
			
			if(tutorialPhase != 0)
			{

				UI_Screen_Gameplay.instance.tutorialWon();

				_playerCar.invincible = true;

				_tutorialEndTimer += MGTime.deltaTime;
				if(_tutorialEndTimer > 3){
					_playerCar.StopScreech();
					GE_GameSettings.runsSinceAutoSwitch=-1;
					GE_Analytics.BeatTutorial((int)_generalGameTimer);
					GE_GameSettings.hasPlayedTutorial=true;
					GE_Main.instance.closeGame(true,true);
				}
			}
			else
			{

				if(tutorialSuccessTimer < 0 && _onTrackTimer > _tutorial_onTrackTimeMax)
				{
					incrementTutorial();
				}
			}
		}

	if(engineMode != ENGINE_MODE.paused)
	{

		// Held steering turns the car. In camera mode 0 during gameplay its yaw first snaps to the
		// camera's, then rotates by the turn.
		if(touchEngaged || _keySteer !=0)
		{
			if(engineMode != ENGINE_MODE.gameplay)
			{
				_inputTurn = 0;
			}

			if(cameraMode == 0 && _conformCarToCameraRotation && engineMode == ENGINE_MODE.gameplay)
			{
				_playerCar.transform.rotation = Quaternion.Euler(new Vector3(0,gameCamera.transform.eulerAngles.y,0));
			}

			// Slower cars turn less: a speedModifier of 0.5 keeps 0.75 of the turn.
			_inputTurn *= (_playerCar.speedModifier + ((1f - _playerCar.speedModifier) * 0.5f));
			// Degrees per frame are the turn × 8.5 scaled by 0.95 × timeScale + 0.05, so slow
			// motion still allows 5% of the turn.
			_playerCar.transform.Rotate(new Vector3(0f,_inputTurn * 8.5f * ((Time.timeScale*0.95f)+0.05f),0f));
		}
		else
		{
			// Released steering eases the turn toward zero and moves the steer point back toward
			// the anchor by 10 per frame.
			_inputTurn += ((0f -_inputTurn ) * MGTime.delta25);
			_steerPointCurrent = Mathf.MoveTowards(_steerPointCurrent,_steerPointAnchor,10f);
		}
	
		_playerCar.visible = false;

		// Body lean and drift time only change while turning; the drift factor is drift / 40
		// clamped to 0 to 1.
		if(_inputTurn != 0)
		{
			float d = Mathf.Clamp(_playerCar.drift / 40f,0,1);

			if(d>0.1f)
			{
				_timeSpentDrifting += MGTime.deltaTime;
				if(doMissions)
				{
					GE_GameSettings.checkMissionParams_timeSpentDrifting(_timeSpentDrifting);
				}
				
			}
		
			float rumbleScale = MathLib.rsplit*0.005f + (Mathf.Sin(_camRumbleSin * 2f) * 0.005f * (0.5f + d * 0.25f));
			float driftBreak = 0f;
			if(Mathf.Abs(d) > 0.05f)	// drift level needed to break into drift mode
			{
				driftBreak = 1f;

			}

			// Lean eases toward the turn × 2.8 × the car's lean only when drifting past 0.05; the
			// pivot also dips by up to 0.025 × lean × |turn| plus a small rumble.
			_bodyLean += ((_inputTurn*2.8f*_playerCar.bodyLean*driftBreak) - _bodyLean) * MGTime.delta10;

			_playerCar.inerPivot.transform.localRotation = Quaternion.Euler(new Vector3(0,0, _bodyLean));
			_playerCar.inerPivot.transform.localPosition = new Vector3(0f,driftBreak * Mathf.Abs(_inputTurn) * (-0.025f * _playerCar.bodyLean)+rumbleScale,0f);



		}

		// Drag distance from the anchor, divided by the form factor difference when nonzero and
		// zeroed outside gameplay.
		float _uninterpretedRef = _steerPointCurrent - _steerPointAnchor;

	if(MGDeviceData.differenceFromNormalFormFactor != 0)
	{
		_uninterpretedRef /= MGDeviceData.differenceFromNormalFormFactor;
	}

		if(engineMode != ENGINE_MODE.gameplay)_uninterpretedRef=0;

		// Arrow keys add ±0.1 per frame and reset when reversing; a nonzero Horizontal axis
		// replaces the value. It is added to the turn × 3 and decays 10% per frame.
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			if(_keySteer > 0)_keySteer=0;
			_keySteer -= 0.1f;
		}
		if(Input.GetKey(KeyCode.RightArrow))
		{
			if(_keySteer < 0)_keySteer=0;
			_keySteer += 0.1f;
		}

		if(Input.GetAxis("Horizontal") !=0)
		{
			if(_keySteer < 0)_keySteer=0;
			_keySteer = Input.GetAxis("Horizontal") * 1;
		}

		_inputTurn += _keySteer * 3f;
		_keySteer *= 0.9f;

		// At most one automatic quality drop per run (qualitySwitched is cleared by
		// setFirstTouch): below 45 fps high drops to medium, and medium only marks the check done.
		if(qualitySwitched == false && _carIsDead == false && MGTime.fps < 45)
		{

			if(GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_HIGH)
			{

				qualitySwitched = true;
				if(GE_GameSettings.AutoSwitchPerformance(GE_GameSettings.PERFORMANCE_MED))
				{
					Debug.LogWarning("SWITCHED QUALITY DOWN");
					GE_GameSettings.runsSinceAutoSwitch = 0;
				}
				
			}
			else if(GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_MED)
			{
				qualitySwitched = true;
			}
			
		}


		_uninterpretedRef*=MGDeviceData.uiScale;

		
		// Steering fraction is |drag| / (100 / steerSensitivty), capped at 1 and signed:
		// sensitivity 2 and a drag of 30 give 0.6, which × 4 is 2.4.
		float playerSteeringPerc = Mathf.Clamp(Mathf.Abs(_uninterpretedRef) / (100f / _playerCar.steerSensitivty) , 0f, 1f);
		if(_uninterpretedRef<0)
		{
			playerSteeringPerc *= -1;
		}

		float playerSteeringVal = playerSteeringPerc * 4;

		// The turn moves (1 - inputEase) of the way toward the drag target each frame, negated and
		// flipped by axisFlip.
		_inputTurn += ((-playerSteeringVal * axisFlip) - _inputTurn) * (1-inputEase);

		_inputTurn = Mathf.Clamp(_inputTurn,-3.4f , 3.4f);

		_inputTurnLatent += (_inputTurn - _inputTurnLatent) * MGTime.delta10 * 0.04f;

		_easedSpeed += (1f - _easedSpeed) * MGTime.delta10;
		
		// Difficulty blend: race seconds over the time to top speed, plus a record bonus of
		// (record - 2500) / 10000 clamped 0 to 1, so a 7500 record adds 0.5.
		float gbalMod = _raceTimer/GE_GameSettings.timeTilMaxSpeed;
		
		float d_rec_mod = Mathf.Clamp((GE_GameSettings.getDistanceRecord(GE_Main.instance.currentLevel) - 2500)/10000f,0,1);
		// While bad runs are counted and total distance is below the forest unlock, the bonus is
		// divided by the counter and reduced by counter × step.
		if(GE_GameSettings.badRunCounter > 0 && GE_GameSettings.totalDistance < Data.Tracks.forest.unlockDistance*10)
		{
			d_rec_mod = (d_rec_mod / GE_GameSettings.badRunCounter) - (GE_GameSettings.badRunCounter * GE_GameSettings.badRunSpeedStep);
		}

		gbalMod = Mathf.Clamp(gbalMod + d_rec_mod,-1f+GE_GameSettings.badRunMinSpeedPercent,1);


		float m_speed = speed_begin + ((speed_end - speed_begin)*gbalMod);
		float m_grip = grip_begin + ((grip_end - grip_begin)*gbalMod);
		float m_slowdown = slowdown_begin + ((slowdown_end - slowdown_begin)*gbalMod);

		if(_firstTouch ){

			_carSpeed = m_speed;

			// Drift slows the car, floored at 0.5, then scaled to world units: m_speed 40, drift 2
			// and slowdown 1 give 34, then 0.425.
			_carSpeed -= _playerCar.drift * m_slowdown * 3f;
			if(_carSpeed <0.5f)
				_carSpeed = 0.5f;

			_carSpeed*=0.0125f;

			_carSpeed *= _playerCar.speedModifier;

			// A zero velocity is replaced with +Z so the normalisation below has a direction.
			if(_playerCar.velocity==Vector3.zero)
			{
				_playerCar.velocity = new Vector3(0,0,1);
			}
	
			// Drift weakens the forward pull: drift / 3 capped at 0.6, inverted, so at least 0.4
			// of the grip pulls toward the car's forward.
			float d = _playerCar.drift <= 0 ? 0 : _playerCar.drift / 3f;
			if(d>0.6f)d=0.6f;
			d = 1-d;

			// Sustained turning adds grip up to a cap of 0.5, then slower cars keep a third of the
			// lost share.
			m_grip += (Mathf.Abs(_inputTurnLatent) * _currentGameLevel.latentGripBoost);

			if(m_grip > 0.5f)
				m_grip=0.5f;

			m_grip *= _playerCar.speedModifier + (1f - _playerCar.speedModifier) * 0.33f;

			// The travel direction bends toward the car's forward, and velocity eases toward that
			// direction × speed at a rate scaled by grip.
			Vector3 grpVec = ((_playerCar.velocity.normalized + (_playerCar.transform.forward * m_grip * d)).normalized);
			_playerCar.velocity += ((grpVec * _carSpeed) - _playerCar.velocity) * _easedSpeed * MGTime.deltaP * m_grip;
			

			
			// A suspended car keeps its position; otherwise it moves by its velocity and is pinned
			// at y 0.05.
			if(!_playerCar.suspended){
				_playerCar.transform.position += _playerCar.velocity * MGTime.deltaP;
			
				_playerCar.y = 0.05f;
			}

			// Casts down from 100 above the car onto the "road" layer; pieces without the check,
			// or a suspended car, count as on track.
			if(_currentGameLevel.closestTrackPiece!=null && _currentGameLevel.closestTrackPiece.doOnTrackCheck && !_playerCar.suspended){
				
				
				Ray carRay = new Ray(_playerCar.transform.position + new Vector3(0,100,0),-(Vector3.up));
				int carLayer = 1 << LayerMask.NameToLayer("road");
				 RaycastHit carRayHit = new RaycastHit();

				 if (Physics.Raycast(carRay,out carRayHit,10000 , carLayer)){
				 	isOnTrack = true;
				}else{
				 	isOnTrack = false;
				}

			}
			else
			{
				isOnTrack = true;
			}

			}
		}
		}

		if(_playerCar!=null)
		{
		if(!_replayMode && !followRagdollOnDeath)
	{


		// Saved before this frame's camera update so setCarIsDead can measure the camera's last
		// motion.
		_lastCameraPos = gameCamera.transform.position;
		
		if(_cameraMode > 5){
			_cameraMode = 0;
		}

		switch (_cameraMode)
		{
			case 0:
			
			// During the intro the chase camera weight rises from 0 at z -45 to 1 at z 45, where
			// gameplay starts and the music plays.
			float swapP = _currentMode==ENGINE_MODE.intro ? Mathf.Clamp((_playerCar.z + 45)/90f,0,1) : 1f;
			_transitionSwapoverP += (swapP - _transitionSwapoverP) * MGTime.delta10;

			switch (_currentMode)
			{
				case ENGINE_MODE.intro:
				
updateCameraIntro();

updateCamera(7f,_baseCamHeight,1f,false,_transitionSwapoverP * _transitionSwapoverP);

if(_playerCar.z > 45) {
	_currentMode = ENGINE_MODE.gameplay;
playMusic();
}
				break;
				default:


// The base height eases toward gameplayCameraHeight; the intro shot keeps blending in until the
// handoff weight reaches 0.9999.
_baseCamHeight += (gameplayCameraHeight - _baseCamHeight) * MGTime.delta10 * 0.25f;

				if(_transitionSwapoverP < 0.9999f)
				{
					updateCameraIntro();
					updateCamera(7f,_baseCamHeight,1f,false,_transitionSwapoverP * _transitionSwapoverP);
				}
				else
				{
					updateCamera(7f,_baseCamHeight,1f);
				}
				break;
			}

		break;

		case 1:	updateCameraTrailer1();break;
		case 2:	updateCameraTrailer2();break;
		case 3:	updateCameraTrailer3();break;
		case 4:	updateCameraTrailer4();break;
		case 5:	updateCameraTrailer5();break;
		default:break;
		}

	}
	}
	else
	{
		

// With no player car the camera drifts along the crash vector, which shrinks 5% per frame, shakes,
// and turns toward 1.2 above the crash point, faster once the car's isDead is set.
if(!_replayMode && !followRagdollOnDeath){

		_camEaseOutVec *= 0.95f;

		gameCamera.transform.position += _camEaseOutVec * 0.75f;

		Vector3 kshake = new Vector3 (Mathf.Sin(_camShakeSin) * _camShakeAmp * 0.2f, Mathf.Sin (_camShakeSin) * _camShakeAmp, Mathf.Sin (_camShakeSin) * _camShakeAmp * 0.2f);
		gameCamera.transform.position += kshake;

		Quaternion from = gameCamera.transform.rotation;
		gameCamera.transform.LookAt(_crashPosition + new Vector3(0,1.2f,0));
		Quaternion to = gameCamera.transform.rotation;
float actionSpeed = 0.04f;
if(_playerCar.isDead)
{
	actionSpeed = 0.5f;
}
		gameCamera.transform.rotation = Quaternion.RotateTowards(from, to, Quaternion.Angle(from, to) * actionSpeed);

}
	}
	
		// Shake decays 7.5% per frame with a randomised phase step.
		_camShakeAmp *= 0.925f;
		_camShakeSin += (0.4f + (UnityEngine.Random.value * 0.4f)) * _camShakeAmp;
		_activeTouchID=-1;

	_tIDMagComp = 0;

	// Keeps the skybox camera's FOV in step with the main camera.
	skyboxCamera.fieldOfView = gameCamera.fieldOfView;

	// The base update runs after all engine logic for the frame.
	base.Update();



}

public void ResetCameraToDefaultHeight()
{
	// Restores the gameplay height that the chase camera eases toward.
	gameplayCameraHeight = 6;
}

/// <summary>
/// Runs after every Update, so the ragdoll camera overrides whatever the chase camera set this
/// frame.
/// </summary>
void LateUpdate()
{
	if ((ragdoll != null || altRagdollCamFocus) && followRagdollOnDeath)
	{
		UpdateRagdollCamera();
	}
}

/// <summary>
/// Multiplies the unscaled delta in the ragdoll look Slerp; the interpolation factor is clamped at
/// 1, so this value makes the camera face its target at once.
/// </summary>
[SerializeField]
float ragdollLookDamping = 100000f;

/// <summary>
/// -1 until the ragdoll camera's first frame records the unscaled start time.
/// </summary>
float ragdollStartTime = -1f;
float ragdollSlowDownTime = 5f;

public float gameplayCameraHeight = 6f;

/// <summary>
/// The ragdoll camera follows altRagdollCamFocus when it is set, otherwise the ragdoll's head after
/// it has exploded and its chest before.
/// </summary>
public GE_Ragdoll ragdoll;
public Transform altRagdollCamFocus;
public bool followRagdollOnDeath;
public bool interruptRagdollCam;
public bool isSlowmoRagdoll;

void UpdateRagdollCamera()
{
	// The start time is taken once, on the first ragdoll camera frame.
	if (ragdollTimerStarted == false)
	{
		ragdollStartTime = Time.unscaledTime;
		ragdollTimerStarted = true;
	}
	

	// For up to 5 unscaled seconds, unless interrupted, timeScale is pulled toward 0.2 (a third of
	// the gap per frame at 60 fps); afterwards it returns to 1 quickly.
	if (interruptRagdollCam == false && isSlowmoRagdoll && Time.unscaledTime - ragdollStartTime < ragdollSlowDownTime)
	{
		float newTimeScale = Mathf.Lerp(Time.timeScale, 0.2f, Time.unscaledDeltaTime * 20);

		Time.timeScale = newTimeScale;	
	}
	else
	{
		
		float newTimeScale = Mathf.Lerp(Time.timeScale, 1f, Time.unscaledDeltaTime * 50);

		Time.timeScale = newTimeScale;
	}


	if(altRagdollCamFocus != null)
	{
		Quaternion goalRot = Quaternion.LookRotation(altRagdollCamFocus.position - gameCamera.transform.position);
			gameCamera.transform.rotation = Quaternion.Slerp(gameCamera.transform.rotation, goalRot, Time.unscaledDeltaTime * ragdollLookDamping);
	}
	else if(ragdoll.hasExploded)
	{
		Quaternion goalRot = Quaternion.LookRotation(ragdoll.headRoot.position - gameCamera.transform.position);
		gameCamera.transform.rotation = Quaternion.Slerp(gameCamera.transform.rotation, goalRot, Time.unscaledDeltaTime * ragdollLookDamping);
	}
	else
	{
		Quaternion goalRot = Quaternion.LookRotation(ragdoll.chestRoot.position - gameCamera.transform.position);
		gameCamera.transform.rotation = Quaternion.Slerp(gameCamera.transform.rotation, goalRot, Time.unscaledDeltaTime * ragdollLookDamping);
	}
	// Uses scaled deltaTime, so the FOV change slows during slow motion.
	gameCamera.fieldOfView = Mathf.Lerp(gameCamera.fieldOfView, currentRagdollCamFOV, Time.deltaTime * 1);
}

/// <summary>
/// Ends the slow motion and opens the game-over flow at once.
/// </summary>
public void InterruptRagdollCam()
{
	interruptRagdollCam = true;
	setGameoverUI();
}

/// <summary>
/// Runs the action right away, or after the interstitial closes when one is shown. Showing one
/// resets the ad-less race count and time since the last ad, and logs and stores the count of
/// involuntary ads.
/// </summary>
void TryInterstitialAd(System.Action actionAfterInterstitialComplete)
{
	if (CheckConditionsForInterstitial() 
		&& ZaldatoAds.getInstance().isInterLoaded()
		&& !GE_GameSettings.hasPurchasediAP("gopremium")
		) {
			_showAdOnRestart = false;
			GE_GameSettings.currentNumAdlessRaces = 0;
			int secondsSinceLastAd = (int)GE_Main.instance.timeSinceLastAd;
			GE_Main.instance.timeSinceLastAd = 0;
			int numInvoluntaryAdsSeen = MGLocalStorage.getInt("numInvoluntaryAdsSeen",0);
			GE_Analytics.SeeAdInvoluntary(secondsSinceLastAd, numInvoluntaryAdsSeen);
			numInvoluntaryAdsSeen++;
			MGLocalStorage.setInt("numInvoluntaryAdsSeen",numInvoluntaryAdsSeen);
			ZaldatoAds.getInstance().onInterClosed = delegate(int type) { actionAfterInterstitialComplete(); };
			ZaldatoAds.getInstance().showInterstitial(ZaldatoAds.AD_TYPE.INTERSTITIAL);
	}
	else
	{
		Debug.LogWarning("WON'T SHOW INTERSTITIAL "+CheckConditionsForInterstitial()+" "+ZaldatoAds.getInstance().isInterLoaded()+" "+(GE_GameSettings.hasPurchasediAP("gopremium")==false));
		actionAfterInterstitialComplete();
	}
}

/// <summary>
/// Checks run in order: a purchase returns false at once, then timing, race count and ad settings
/// can veto. Reaching the maximum ad-less races re-enables the ad once the first-ad time has
/// passed, overriding those vetoes, but a short run still vetoes last.
/// </summary>
public bool CheckConditionsForInterstitial()
{
	bool showInterstitial = true;

		if(GE_GameSettings.hasPurchasediAP("gopremium"))
		{
			return false;
		}
		if(GE_Main.instance.timeTilFirstAd < GE_GameSettings.minimumMinutesToShowFirstAd * 60)
		{
			showInterstitial = false;
		}
		if(GE_Main.instance.timeSinceLastAd < ((GE_GameSettings.minimumMinutesBetweenAds + GE_GameSettings.bonusAdFreeBuffer) * 60))
		{
			showInterstitial = false;
		}
		if(GE_GameSettings.currentNumAdlessRaces < GE_GameSettings.minimumRacesBetweenAds)
		{
			showInterstitial = false;
		}
		if(GE_GameSettings.useAds == false)
		{
			showInterstitial = false;
		}
		if(GE_GameSettings.currentNumAdlessRaces >= GE_GameSettings.maxRacesBetweenAds && GE_Main.instance.timeTilFirstAd >= GE_GameSettings.minimumMinutesToShowFirstAd * 60)
		{
			showInterstitial = true;
		}
		if(_distanceReached < (GE_GameSettings.minimumDistanceToShowAd * 10))
		{
			showInterstitial = false;
		}
		return showInterstitial;
}

/// <summary>
/// Set by SetRagdollCamFOV to a random value between the min and max, 30 to 60 by default;
/// UpdateRagdollCamera eases toward it.
/// </summary>
public float currentRagdollCamFOV;

public void SetRagdollCamFOV()
{
	currentRagdollCamFOV = UnityEngine.Random.Range(minRagdollCamFOV,maxRagdollCamFOV);
}

public float minRagdollCamFOV = 30;
public float maxRagdollCamFOV = 60;

/// <summary>
/// Unscaled time before which pauseGame ignores a pause request.
/// </summary>
float pauseTimer;

/// <summary>
/// Set after the first low-fps check in a run, so the quality drop happens once; cleared by
/// setFirstTouch.
/// </summary>
public bool qualitySwitched;
private bool ragdollTimerStarted = false;

}
