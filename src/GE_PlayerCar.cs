/*
 * Drives a player car both in gameplay and in menus. init adds steering parents to the front
 * wheels, starts the tire-screech loop and an optional custom music loop, and applies the car's
 * color. Each Update calls handleMovement, which works out drift from the angle between velocity
 * and facing, then steers and spins the wheels, emits drift smoke, sets loop volumes and lays skid
 * lines. A collision goes through collide, which records achievement flags and then calls die; die
 * hands skids to the engine, throws gibs, spawns the explosion and ragdolls, and marks the
 * engine's car dead. A static cache keyed by car data ID keeps each car's original renderer
 * materials so recolors and material swaps can be undone.
 */
using UnityEngine;

using System.Collections.Generic;

public class GE_PlayerCar:MGBaseObject 
{
	/// <summary>
	/// Key into Data.Cars for every catalog property below, and the key of this car's entry in the
	/// material cache; the value "Random" gets a special display name in init.
	/// </summary>
	public string carDataID = "";

	[HideInInspector]
	public bool paused=false;
	public int loadedIndex = 0;
	public bool includeInBuild = true;
	public GameObject bodymesh;
	public GameObject colliderObj;
	public bool androidExclusive = false;
	public bool alwaysUnlocked = false;
	public float uiNameShiftInLS=0;
	public float carSelectYOffset=0;
	public float carSelectScale=1;
	public Vector3 carMainMenuPosition = Vector3.zero;

	/// <summary>
	/// Returns purchaseID, which is already lowercased, except that either spelling of the piggy
	/// bank ID comes back as "piggybank".
	/// </summary>
	public string getProductID()
	{
		string lPurchaseID = purchaseID;
		switch(lPurchaseID)
		{
		case "piggyBank":
			return "piggybank";
		case "piggybank":
			return "piggybank";
		default:
			break;
		}
		
		return purchaseID;
	}

	/// <summary>
	/// Set in init when the piggybank purchase exists, and passed to collectCoin for every coin
	/// picked up.
	/// </summary>
	private bool _doubleCoins;

	public GameObject mechanicalGibs;
	public GameObject hullGibs;

	[HideInInspector]
	public bool fanfareActive = false;
	[HideInInspector]
	public float fanfareTimer = 0f;
	[HideInInspector]
	public bool didEmitFanfareBlast = false;
	[HideInInspector]
	public GE_PlayerCar thumRef;

	[HideInInspector]
	public bool inFocus = true;

	/// <summary>
	/// Shared by all cars. The outer key is carDataID; the inner key is "parentName_objectName" of
	/// each non-shadow MeshRenderer, mapped to that renderer's shared material as first captured.
	/// Created lazily by PopulateCarMaterials.
	/// </summary>
	private static Dictionary<string, Dictionary<string, Material>> carMaterials;
	/// <summary>
	/// True right after this instance fills the cache for its car, and false after SetCarMaterials.
	/// While it is true, ResetCarMaterials does nothing.
	/// </summary>
	private bool usingDefaultMaterials = false;
	
	//variables for car selectin
	[HideInInspector]
	public float carUIX;
	[HideInInspector]
	public MGBaseObject selectionTick;
	[HideInInspector]
	public float turnTableSpeed=0;
	[HideInInspector]
	public MGBaseObject uiTickObj;
	[HideInInspector]
	public MGBaseObject uiLevelSelectIcon;
	
	public GameObject basePivot;
	public GameObject inerPivot;
	
	public float drift = 0;
	public bool spinWheels = true;
	
	private bool _isDead = false;
	
	public bool suspended = false;
	
	public GameObject w_model_rl; 
	public GameObject w_model_rr; 
	public GameObject w_model_fl; 
	public GameObject w_model_fr; 
	public GameObject w_model_fl_parent; 
	public GameObject w_model_fr_parent; 
	
	public TrailRenderer tr_FL; //front wheel trail
	public TrailRenderer tr_FR; //front wheel trail
	public TrailRenderer tr_RL; //rear wheel trail
	public TrailRenderer tr_RR; //rear wheel trail
	
	/// <summary>
	/// Live skid lines, created in handleMovement while drift exceeds 0.5 and moved to _oldSkids
	/// when drift drops; die hands all of them to the engine.
	/// </summary>
	private GE_SkidLine _skid_FL; //front wheel trail
	private GE_SkidLine _skid_FR; //front wheel trail
	private GE_SkidLine _skid_RL; //rear wheel trail
	private GE_SkidLine _skid_RR; //rear wheel trail
	
	public bool reInstanceTrails = true;
	
	private List<GE_SkidLine> _oldSkids = new List<GE_SkidLine>();
	
	/// <summary>
	/// _motionVec is the displacement over the last handleMovement frame. die uses it to push gibs
	/// along the direction of travel.
	/// </summary>
	protected Vector3 _lastPosition;
	protected Vector3 _motionVec;
	
	
	/// <summary>
	/// Latch set by the first collision that passes every filter in collide, so later contacts are
	/// ignored.
	/// </summary>
	private bool _didCollide = false;
	public bool invincible = false;
	
	public float bodyLean = 0;
	
	[HideInInspector]
	public bool isInUI = false;
	
	/// <summary>
	/// Frame counter that limits smoke emission to every third handleMovement call.
	/// </summary>
	private int _smokeTicks = 0;
	private MGSoundObj _tireloop;
	/// <summary>
	/// Current smoothed screech volume, eased toward a drift-based target each frame.
	/// </summary>
	private float _tireVol = 0;
	
	public float sheenWhite = 0.15f;
	
	public bool playTireScreech = true;
	
	public string tireScreechSFX = "screechloop2";
	public float tireVolQuietenSpeed = 1;
	
	public float maximumTireScreechVolume = 0.133f;

	public float minimumLRTime = 0.15f;
	
	public List<Material> hullMaterials = new List<Material>();

	public bool replayMode = false;

	public float speedModifier = 1;
	
	public List<Transform> customSmoke= new List<Transform>();
	public List<string> customCrashSFX = new List<string>();
	public List<string> customMusic = new List<string>();

	public GE_CarBoom customBoom;
	
	public GameObject alternateGibs;
	public bool useAlternateGibs = false;

	public float _customMusicVolume = 1f;
	public float _customMusicTurnEffect = 1f;
	
	private MGSoundObj _customMusicLoop;
	private float _currentMusicVol = 0f;

	private float tireSkidWidth = 0.25f;

	[Header("Ragdoll")]
	private GE_Ragdoll _ragdoll;

	public float frontWheelTurnMultiplier = 1;

	/// <summary>
	/// How many ragdolls RagdollFly spawns when no alternate camera focus is set.
	/// </summary>
	public int _numberOfSpawnedRagdolls = 1;

	public float ragdollCamChance = 1f;

	public Transform altRagdollCamFocus;

	private string _carDisplayName = string.Empty;
	/// <summary>
	/// Lazily loads the catalog name the first time it is read while empty. The setter overrides
	/// it, as init does for the Random car; setting it to empty makes the next read reload from the
	/// catalog.
	/// </summary>
	public string carDisplayName
	{
		get
		{
			if (_carDisplayName.Equals(string.Empty))
			{
				_carDisplayName = Data.Cars.GetCar(carDataID).nameSpreadsheet;
			}
			return _carDisplayName;
		}
		set
		{
			_carDisplayName = value;
		}
	}

	/// <summary>
	/// This property and the ones below it look the car up in Data.Cars on every access rather than
	/// caching the result.
	/// </summary>
	public int sortOrder
	{
		get
		{
			return Data.Cars.GetCar(carDataID).sortOrder;
		}
	}

	public int requiredCoinsToUnlock
	{
		get
		{
			return Data.Cars.GetCar(carDataID).coinPrice;
		}
	}

	public bool isIntroCar
	{
		get
		{
			return Data.Cars.GetCar(carDataID).isIntroCar;
		}
	}

	public bool unlockedViaIAP
	{
		get
		{
			return Data.Cars.GetCar(carDataID).unlockedViaIAP;
		}
	}

	public string purchaseID
	{
		get
		{
			// Lowercased so that comparisons with purchase IDs ignore case.
			return Data.Cars.GetCar(carDataID).purchaseID.ToLower();
		}
	}

	public string specialUnlockID
	{
		get
		{
			return Data.Cars.GetCar(carDataID).specialUnlockID;
		}
	}

	public bool isUnlockedWithTwitter
	{
		get
		{
			return Data.Cars.GetCar(carDataID).twitterUnlocked;
		}
	}

	public bool isUnlockedWithFacebook
	{
		get
		{
			return Data.Cars.GetCar(carDataID).facebookUnlocked;
		}
	}

	public bool sponsorLinkParentalWarning
	{
		get
		{
			return Data.Cars.GetCar(carDataID).parentalWarning;
		}
	}

	public string sponsorLogo = string.Empty;
	public string sponsorURL = string.Empty;
	public string sponsorUnlockCode = string.Empty;


	public int carSelectInd = -1;

	public override void init ()
	{
		// The base init runs first, before any wheel or sound setup.
		base.init ();
		if (carDataID == "Random") {
			carDisplayName = GE_CopyDeck.RandomCar;
		}
		
		if (GE_GameSettings.hasPurchasediAP ("piggybank")) {
			_doubleCoins = true;
		}
		// The built-in TrailRenderers are hidden; handleMovement instead builds skid lines and
		// only samples the trail objects' positions.
		if(reInstanceTrails) {
			tr_FL.gameObject.SetActive(false);
			tr_FR.gameObject.SetActive(false);
			tr_RL.gameObject.SetActive(false);
			tr_RR.gameObject.SetActive(false);
		}
		
		// Inserts a new parent at each front wheel's position. Steering yaw is applied to the
		// parent while spin (Rotate about local X) stays on the wheel itself, so the two rotations
		// do not fight. handleMovement requires these parents.
		w_model_fl_parent = new GameObject("wheelParent"); 
		w_model_fl_parent.transform.parent = w_model_fl.transform.parent; 
		w_model_fl_parent.transform.localPosition = w_model_fl.transform.localPosition; 
		w_model_fl.transform.parent = w_model_fl_parent.transform;
		
		w_model_fr_parent = new GameObject("wheelParent"); 
		w_model_fr_parent.transform.parent = w_model_fr.transform.parent; 
		w_model_fr_parent.transform.localPosition = w_model_fr.transform.localPosition; 
		w_model_fr.transform.parent = w_model_fr_parent.transform;
		
		
		
		// The loop object is fetched even when screech is off, because later volume and stop calls
		// use its soundName. It starts at _tireVol, which is 0 at this point.
		_tireloop = MGSoundManager.instance.getSoundObjByName(tireScreechSFX);
		if(playTireScreech) {
			MGSoundManager.instance.startAttachedLoop(this, _tireloop, _tireVol);
		}

		// Stored steering sensitivity, 0.5 by default; handleMovement resets any value above 1
		// back to 0.5.
		steerSensitivty = MGLocalStorage.getFloat("steerSensitivity", 0.5f);
		
		if(customMusic!=null && customMusic.Count>0)
		{
			// Picks one custom track at random and starts it silent; handleMovement fades it in.
			_customMusicLoop = MGSoundManager.instance.getSoundObjByName(customMusic[Random.Range(0, customMusic.Count)]);
			MGSoundManager.instance.startAttachedLoop(this, _customMusicLoop, 0);
		}

		// The currently selected car gets the saved color index; every other car gets color 0.
		// Since force is false, nothing changes if that index is already applied.
		if(GE_GameSettings.selectedCar == carDataID)
		{
			SetCarColor(GE_GameSettings.selectedCarColor, false);
		}
		else
		{
			SetCarColor(0, false);
		}
		
		// For one specific car ID in replay mode, the front-right wheel's first child is given a
		// fixed local rotation.
		if(carDataID == "BulletproofR35" && GE_GameEngine.instance != null && GE_GameEngine.instance.engineMode == ENGINE_MODE.replay)
		{
			w_model_fr.transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(180, 90, 0));
		}
	}
	
	
	public override void destruct ()
	{
		// Reapplies the saved color before base destruct when this is the selected car; without
		// force, this only acts if the applied index differs.
		if(GE_GameSettings.selectedCar == carDataID) 
		{
			SetCarColor(GE_GameSettings.selectedCarColor, false);
		}
		base.destruct ();
	}
	
	public bool isOwned {
		get {
			
			alwaysUnlocked = false;
			
			// True when settings record the car as owned, or it is an IAP car whose product ID was
			// purchased, or its special unlock is set.
			return 
			(
				GE_GameSettings.isCarOwned(carDataID) || 
				(unlockedViaIAP && GE_GameSettings.hasPurchasediAP(this.getProductID())) || 
				(GE_GameSettings.specialCarUnlocked(specialUnlockID)) ||
				alwaysUnlocked 
			);
		}
	}
	public bool isDead {
		get {
			return _isDead;
		}
	}
	
	public void collide(Collision col) {
		// The early exits come in order: replay, no engine, returning to the start menu, UI
		// display, invincible, already collided.
		if (replayMode)
			return;
		
		if (GE_GameEngine.instance == null) {
			return;
		} else if (GE_GameEngine.instance.engineMode == ENGINE_MODE.toStartMenu) {
			return;
		} else if (isInUI) {
			return;
		} 
		
		if(this.invincible) {
			return;
		}
		
		if(this._didCollide) {
			return;
		}
		
		// A contact involving the harmless layer on either side cancels the whole collision. This
		// check runs before the latch is set, so harmless touches do not use it up.
		for(int i = 0; i < col.contacts.Length; i++) {
			if(col.contacts[i].thisCollider.gameObject.layer == LayerMask.NameToLayer("harmless")) {
				return;
			}
			if(col.contacts[i].otherCollider.gameObject.layer == LayerMask.NameToLayer("harmless")) {
				return;
			}
		}
		
		
		this._didCollide = true;

		string colliderName = col.collider.gameObject.name.ToLower();

		// Object names are matched as lowercase substrings. "purplecow" must be tested before
		// "cow" because "purplecow" also contains "cow"; the purple cow sets both the cow
		// achievement and its own flag.
		if(colliderName.Contains("achievement"))
		{
			Debug.Log("colliderName: " + colliderName);
			GE_Main.instance.flagCloudSaveRequired();
			if(colliderName.Contains("boulder"))
			{
				MGGameServices.SetAchievement(Data.achievement.crash_rock);
				GE_GameSettings.hasHitBoulder = true;
			}
			else if(colliderName.Contains("snowman"))
			{
				MGGameServices.SetAchievement(Data.achievement.crash_snowman);
				GE_GameSettings.hasHitSnowman = true;
			}
			else if(colliderName.Contains("tractortrigger"))
			{
				Debug.Log("hit tractor trigger");
				GE_GameSettings.hasHitCowboySnowman = true;
			}
			else if(colliderName.Contains("wienertrigger"))
			{
				Debug.Log("hit wiener trigger");
				GE_GameSettings.hasHitBoomgate = true;
			}
			else if(colliderName.Contains("purplecow"))
			{
				MGGameServices.SetAchievement(Data.achievement.crash_cow);
				GE_GameSettings.hasHitPurpleCow = true;
				Debug.LogWarning("HIT PURPLE COWWWWWW");

			}
			else if(colliderName.Contains("cow"))
			{
				MGGameServices.SetAchievement(Data.achievement.crash_cow);
				GE_GameSettings.hasHitCow = true;
			}
			else if(colliderName.Contains("cactus"))
			{
				Debug.LogWarning("HIT cactus");		
				GE_GameSettings.hasHitCactus = true;
			}
		}
		else
		{
			Debug.Log("colliderName: " + colliderName);
			// Touching the warp coin in the tutorial level sets five special unlock flags, marks
			// the tutorial played, closes the game and opens level select.
			if(colliderName.Contains("warpcoin") && GE_GameEngine.instance.currentLevel.GetType() == typeof(GE_Tutorial))
			{
				MGLocalStorage.setInt("specialUnlock_forest", 1);
				MGLocalStorage.setInt("specialUnlock_retro", 1);
				MGLocalStorage.setInt("specialUnlock_city", 1);
				MGLocalStorage.setInt("specialUnlock_ice", 1);
				MGLocalStorage.setInt("specialUnlock_desert", 1);
				
				GE_GameSettings.hasPlayedTutorial = true;
				GE_Main.instance.closeGame(false, true);
				MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
			}
		}
		// Every collision that reaches this point kills the car, including achievement objects and
		// the warp coin.
		die();
	}

	/// <summary>
	/// Fills the cache at most once per carDataID. Shadow renderers are skipped and the first
	/// renderer seen for a key wins. For example, a renderer "wheel" under "fl" is stored as
	/// "fl_wheel".
	/// </summary>
	public void PopulateCarMaterials()
	{
		if (carMaterials == null)
		{
			carMaterials = new Dictionary<string, Dictionary<string, Material>>();
		}

		if (!carMaterials.ContainsKey(carDataID))
		{
			carMaterials.Add(carDataID, new Dictionary<string, Material>());
			// Set only when this call creates the entry; if another instance of the same car
			// filled it first, this flag keeps its value.
			usingDefaultMaterials = true;

			MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
			
			foreach (MeshRenderer mr in mrs)
			{
				if (mr.transform.name.Contains("shadow"))
				{
					continue;
				}

				string key = mr.transform.parent.name + "_" + mr.gameObject.name;
				
				if (!carMaterials[carDataID].ContainsKey(key) && !carMaterials[carDataID].ContainsKey(key))
				{
					carMaterials[carDataID].Add(key, mr.sharedMaterial);
				}
			}
		}
	}

	/// <summary>
	/// Drops every cached car except carIDToKeep, if that ID is given and present, then unloads
	/// assets no longer referenced. The cache must already exist from an earlier
	/// PopulateCarMaterials call.
	/// </summary>
	public static void ClearCarMaterialsDict(string carIDToKeep = null)
	{
		Dictionary<string, Material> carMaterialDictToKeep = null;
		if (!string.IsNullOrEmpty(carIDToKeep) && carMaterials.ContainsKey(carIDToKeep))
		{
			carMaterialDictToKeep = carMaterials[carIDToKeep];
		}

		carMaterials.Clear();
		
		if (carMaterialDictToKeep != null)
		{
			carMaterials.Add(carIDToKeep, carMaterialDictToKeep);
		}
		
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// After PopulateCarMaterials the car's entry exists, so this returns null only when no
	/// non-shadow renderer was found. If there is no "carBody" key, it falls back to the first
	/// entry in enumeration order.
	/// </summary>
	public Material GetCarBodyMaterial()
	{
		PopulateCarMaterials();

		if (carMaterials.ContainsKey(carDataID))
		{
			if (carMaterials[carDataID].ContainsKey("carBody"))
			{
				return carMaterials[carDataID]["carBody"];
			}

			foreach(KeyValuePair<string, Material> kvp in carMaterials[carDataID])
			{
				return kvp.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// Restores the cached originals first, so each swap starts from the car's own materials rather
	/// than from an earlier swap.
	/// </summary>
	public void SetCarMaterials(Material m)
	{
		PopulateCarMaterials();
		
		//reset

		ResetCarMaterials();
		
		usingDefaultMaterials = false;
		
		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();

		foreach (MeshRenderer mr in mrs)
		{
			if (mr.transform.name.Contains("shadow"))
			{
				continue;
			}

			// Renderers whose material uses the car shader take m; if m is the shared black
			// material, every non-shadow renderer takes it. All others get their cached original
			// by key.
			if (mr.sharedMaterial.shader.name.EndsWith("VelvovexCarShader"))
			{
				mr.sharedMaterial = m;
				continue;
			}

			if (m == GE_Assets.instance.mat_black )
			{
				mr.sharedMaterial = m;
				continue;
			}
			
			string key = mr.transform.parent.name + "_" + mr.gameObject.name;
			mr.sharedMaterial = carMaterials[carDataID][key];
			
			Debug.Log("SET FROM DICT:" + key + " : " + mr.sharedMaterial.name);
		}
	}
	
	public void ResetCarMaterials()
	{
		// No-op until SetCarMaterials has cleared usingDefaultMaterials, or when there is no cache
		// entry for this car. Renderers without a cached key are left alone.
		if (usingDefaultMaterials || carMaterials == null || !carMaterials.ContainsKey(carDataID))
		{
			return;
		}

		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer mr in mrs)
		{
			if (mr.transform.name.Contains("shadow"))
			{
				continue;
			}
			
			string key = mr.transform.parent.name + "_" + mr.gameObject.name;
			
			if (carMaterials[carDataID].ContainsKey(key))
			{
				mr.sharedMaterial = carMaterials[carDataID][key];
			}
		}
	}

	/// <summary>
	/// Index of the applied recolor; -1 means none. It is not serialized, so each loaded instance
	/// starts at -1.
	/// </summary>
	[System.NonSerialized]
	public int selectedCarColor = -1;
	/// <summary>
	/// Skips the work when the index is already applied unless force is set. Out-of-range indexes
	/// are ignored and leave selectedCarColor unchanged. Because the body material is a
	/// sharedMaterial, its new properties show on every renderer using it.
	/// </summary>
	public void SetCarColor(int index, bool force = false)
	{
		if (!force && index == selectedCarColor)
		{ //dont bother with making material changes
			return;
		}

		if (index >= 0 && index < carRecolors.recolorsCount)
		{
			PopulateCarMaterials();
			ResetCarMaterials();
			
			selectedCarColor = index;
			
			carRecolors.SetPropertiesToMaterial(selectedCarColor, this.GetCarBodyMaterial());
		}
	}

	#region design
	public GE_CarRecolors carRecolors;
	
	/// <summary>
	/// Editor gizmo callback that fills an empty carDataID from the display name. "car_Big-Rig[2]"
	/// loses "car_", "_", "-" and "[", turns "]" into a space, then drops spaces, giving "BigRig2";
	/// results longer than 16 characters are cut to 16.
	/// </summary>
	void OnDrawGizmos ()
	{
		if(carDataID == string.Empty)
		{
			string debugName = carDisplayName;
			
			debugName = debugName.Replace("car_","");
			debugName = debugName.Replace("_","");
			debugName = debugName.Replace("-","");
			debugName = debugName.Replace("[","");
			debugName = debugName.Replace("]"," ");
			
			debugName = debugName.Replace(" ","");

			
			
			if(debugName.Length>16)
			{
				debugName = debugName.Substring(0, 16);
			}
			
			carDataID = debugName;
		}
	}
	#endregion

	public virtual void die() {
		// Makes death happen once; a second call returns here.
		if (_isDead)
		{
			return;
		}

		GE_GameEngine.instance.resetReplayParams();

		
			// Live skid lines join the retired ones so the engine gets every line from this run.
			if (_skid_FL != null) _oldSkids.Add(_skid_FL);
			if (_skid_FR != null) _oldSkids.Add(_skid_FR);
			if (_skid_RL != null) _oldSkids.Add(_skid_RL);
			if (_skid_RR != null) _oldSkids.Add(_skid_RR);
		
		
		GE_GameEngine.instance.giveSkids(_oldSkids);
		
		if(MGSoundManager.instance.loopIsActive(_tireloop.soundName)) {
			MGSoundManager.instance.stopLoopByName(_tireloop.soundName);
		}
		
		List<string> defaultSounds = new List<string>{"carImpact", "carImpact2", "carImpact3", "carImpact4"};

		// The car's own crash sounds are used when any are set; otherwise one of four defaults is
		// played at volume 0.5.
		var soundsToUse = (customCrashSFX.Count > 0) ? customCrashSFX : defaultSounds;
		
		MGSoundManager.instance.playSoundByName(MGTools.getRandomElementFromList(soundsToUse), 0.5f, 1);
		_isDead = true;

		// Mechanical gibs are moved under the engine's gib container so they outlive this car's
		// destruct. The upward force uses the product of two random values, which favors small
		// lifts. The second force adds motion along _motionVec scaled by 500 times a factor in
		// [0.5, 1.5).
		if (mechanicalGibs != null && !GE_GameSettings.lowPerformanceMode) {
			mechanicalGibs.SetActive(true);
			mechanicalGibs.transform.parent = GE_GameEngine.instance.mechanicalGibs.transform;
			foreach(Transform t in mechanicalGibs.transform) {
				t.gameObject.layer = LayerMask.NameToLayer("gibs");
				Rigidbody rb = t.GetComponent<Rigidbody>();
				rb.AddForce(new Vector3(MathLib.rsplit*250,Random.value*Random.value*1500,MathLib.rsplit*250));
				rb.AddForce(_motionVec*500*(Random.value*Random.value+0.5f));
				rb.AddTorque(new Vector3(MathLib.rsplit*100,MathLib.rsplit*100,MathLib.rsplit*100));
				
			}
		}
		
		GE_CarBoom cb = null;
		
		// Uses the car's custom explosion prefab when set, else the default one, placed at the car
		// and bursting 100 fire and 300 spark particles.
		cb = GE_GameEngine.instance.createObj<GE_CarBoom> (customBoom == null ? GE_Assets.instance.carBoom : customBoom.transform);
		cb.transform.position = this.transform.position;
		cb.fireBoom.Emit(100);
		cb.sparkBboom.Emit(300);


		// No ragdoll is thrown on the tutorial track.
		if (GE_GameEngine.instance.level != Data.Tracks.tutorial)
		{
			RagdollFly(cb.transform);
		}

		if(bodymesh==null) {
			Debug.LogWarning ("### Car can not die correctly, as the body mesh is not defined. Do not make car zombies.");
		}


		GameObject gibsToUse = hullGibs;
		if(alternateGibs != null && useAlternateGibs) {
			gibsToUse = alternateGibs;
		}
		
		// Low and medium performance disable every GIB_MOD-th hull piece. At low (GIB_MOD 2),
		// pieces 2, 4, 6 and 8 of eight are hidden, leaving half; at medium (GIB_MOD 4) only
		// pieces 4 and 8 go.
		if(gibsToUse!=null && bodymesh != null) {
			MeshRenderer mr_BodyMesh = bodymesh.GetComponent<MeshRenderer>();
			gibsToUse.SetActive(true);
			gibsToUse.transform.parent = GE_GameEngine.instance.mechanicalGibs.transform;
			int GIB_MOD = 2;
			
			if (GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_MED) {
				GIB_MOD = 4;
			}
			
			int gibCount = 0;
			
			foreach (Transform t in gibsToUse.transform) {
				t.gameObject.layer = LayerMask.NameToLayer("gibs");
				gibCount++;
				
				if (GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_LOW || GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_MED) {
					if (gibCount % GIB_MOD == 0) {
						t.gameObject.SetActive(false);
						continue;
					}
				}
				
				Rigidbody rb = t.GetComponent<Rigidbody>();
				
				MeshRenderer mr = t.GetComponent<MeshRenderer>();
				if (mr != null && mr_BodyMesh != null) {
					// Pieces take a random hull material when any are listed; otherwise, for
					// standard gibs only, they take the body mesh's current material so they match
					// the recolor.
					if (hullMaterials != null && hullMaterials.Count > 0) {
						mr.sharedMaterial = hullMaterials[Random.Range(0, hullMaterials.Count)];
					}
					else if (!useAlternateGibs) {
						mr.sharedMaterial = mr_BodyMesh.sharedMaterial;
						
					}
				}
				
				if (rb != null) {
					rb.AddForce(new Vector3(MathLib.rsplit*250,Random.value*Random.value*1500,MathLib.rsplit*250));
					rb.AddForce(_motionVec*500*(Random.value*Random.value+0.5f));
					rb.AddTorque(new Vector3(MathLib.rsplit*100,MathLib.rsplit*100,MathLib.rsplit*100));
				}
			}
		}
		
		if (mechanicalGibs != null) {
			// Affects every Rigidbody under mechanicalGibs' parent, which is the engine's
			// container when the block above moved it there.
			foreach (Rigidbody rb in mechanicalGibs.transform.parent.GetComponentsInChildren<Rigidbody>()) {
				rb.interpolation = RigidbodyInterpolation.Interpolate;
			}
		}
		
		
		// Records distance and drift time before the engine is told the car is dead; destruct runs
		// last so every earlier step still sees the live car.
		GE_GameEngine.instance.setDistanceRecord((int)GE_GameEngine.instance.getPlayerDist());
		GE_GameEngine.instance.AddTimeDrifting();
		
		
		GE_GameEngine.instance.setCarIsDead();
		this.destruct();
	}

	/// <summary>
	/// Decides how the camera and ragdolls behave on death. Slow motion is a 50% chance except for
	/// two specific car IDs, which always get it.
	/// </summary>
	private void RagdollFly (Transform carBoom)
	{
		GE_GameEngine.instance.followRagdollOnDeath = true;
		GE_GameEngine.instance.isSlowmoRagdoll = Random.value > 0.5f;

		if (carDataID == Data.Cars.WongMobile.DataID || carDataID == Data.Cars.Yogscast.DataID)
		{
			GE_GameEngine.instance.followRagdollOnDeath = true;
		}

		if (carDataID == Data.Cars.WongMobile.DataID || carDataID == Data.Cars.Yogscast.DataID)
		{
			GE_GameEngine.instance.isSlowmoRagdoll = true;
		}

		// With an alternate camera focus, no ragdoll is spawned; the camera is aimed at that
		// transform instead.
		if (altRagdollCamFocus != null)
		{
			GE_GameEngine.instance.altRagdollCamFocus = altRagdollCamFocus;
			GE_GameEngine.instance.SetRagdollCamFOV();
		}
		else
		{
			for (int i = 0; i < _numberOfSpawnedRagdolls; i++)
			{
				// Prefab priority: the car's own ragdoll, then the level's, then the default
				// driver.
				if (customRagdoll != null)
				{
					_ragdoll = GE_GameEngine.instance.createObj<GE_Ragdoll>(customRagdoll.transform);
				}
				else if (GE_GameEngine.instance.currentLevel.customRagdoll != null)
				{
					_ragdoll = GE_GameEngine.instance.createObj<GE_Ragdoll>(GE_GameEngine.instance.currentLevel.customRagdoll);
				}
				else
				{
					_ragdoll = GE_GameEngine.instance.createObj<GE_Ragdoll>(GE_Assets.instance.driver_ragdoll);
				}

				// Each ragdoll is parented to the first that exists of mechanical gibs, hull gibs
				// and the explosion, and is placed half a unit up.
				_ragdoll.transform.SetParent(mechanicalGibs != null ? mechanicalGibs.transform : (hullGibs != null ? hullGibs.transform : carBoom.transform));
				_ragdoll.transform.localPosition = Vector3.zero + (Vector3.up * 0.5f);
				
				if (!GE_GameEngine.instance.followRagdollOnDeath)
				{
					// Impulses are scaled by the frame delta. When the camera follows the ragdoll,
					// the push points at the camera; otherwise it goes along the car's forward
					// direction. Both add a random lift between half and the full crashForce_up.
					_ragdoll.chestRoot.AddForce(this.transform.forward * (GE_Ragdoll.crashForce_forward * MGTime.deltaTime) + this.transform.up * (Random.Range(GE_Ragdoll.crashForce_up / 2f, GE_Ragdoll.crashForce_up) * MGTime.deltaTime), ForceMode.Impulse);
				}
				else
				{
					GE_GameEngine.instance.SetRagdollCamFOV();
					_ragdoll.chestRoot.AddForce((GE_GameEngine.instance.gameCamera.transform.position - _ragdoll.transform.position).normalized * (GE_Ragdoll.crashForce_forward * MGTime.deltaTime)  + this.transform.up * (Random.Range(GE_Ragdoll.crashForce_up / 2f, GE_Ragdoll.crashForce_up) * MGTime.deltaTime), ForceMode.Impulse);
				}
				_ragdoll.chestRoot.AddTorque(Vector3.one * GE_Ragdoll.crashForce_torque, ForceMode.Impulse);
				
				// Extra ragdolls are shifted left by up to one unit and pushed sideways so they do
				// not overlap the first.
				if (i > 0)
				{
					_ragdoll.transform.localPosition = Vector3.zero + (Vector3.up * 0.5f) + (Vector3.left * Random.value);		
					_ragdoll.chestRoot.AddForce(this.transform.right * Random.value * (GE_Ragdoll.crashForce_forward * MGTime.deltaTime), ForceMode.Impulse);
				}
			}
			
			// The engine keeps only the last ragdoll spawned.
			GE_GameEngine.instance.ragdoll = _ragdoll;
		}
	}


	public GameObject customRagdoll;

	/// <summary>
	/// Only colliders on the collectables layer are handled; other triggers are ignored.
	/// </summary>
	public void trigger(Collider other) {
		if(other.gameObject.layer == LayerMask.NameToLayer("collectables")) {
			handleCollectable(other.gameObject);
			return;
		}
	}
	
	protected void handleCollectable(GameObject obj) {
		// Inactive collectables are skipped.
		if(!obj.activeSelf) {
			return;
		}
		// The coin component is searched on the parents of the hit object. The coin goes back to
		// its pool and is counted whether or not the sparkle effect is shown.
		GE_Coin c = obj.GetComponentInParent<GE_Coin>();
		if(c!=null) {
			GE_GameEngine.instance.currentLevel.coinsPool.Despawn(c.transform);
			if (!GE_GameSettings.lowPerformanceMode) {
				
				var lSpawnSpeck =  GE_GameEngine.instance.createSprite("gAmmoImpact");

				lSpawnSpeck.transform.position = obj.transform.position;
				
				lSpawnSpeck.autoDestruct = true;
				lSpawnSpeck.framerate = 1;
				
				// The sparkle faces away from the camera, is tinted gold at alpha 0.25, and drifts
				// at 1.25 times the car's velocity with falloff 0.8.
				lSpawnSpeck.transform.LookAt(lSpawnSpeck.transform.position+(lSpawnSpeck.transform.position-GE_GameEngine.instance.gameCamera.transform.position).normalized,Vector3.right);
				
				lSpawnSpeck.s = 0.05f;

				lSpawnSpeck.setMeshColor(new Color(1,0.8f,0,0.25f), false, false);
				
				GE_VelcityFalloff lVel = lSpawnSpeck.gameObject.AddComponent<GE_VelcityFalloff>();
				lVel.velocity = velocity*1.25f;
				lVel.falloff = 0.8f;
			}
			GE_GameEngine.instance.collectCoin(_doubleCoins);
		}
	}
	
	public override void Update ()
	{
		
		base.Update();
		
		// Cars shown in the UI skip handleMovement, so they get no drift, smoke, audio or
		// motion-vector updates from here.
		if(isInUI) {
			return;
		}
		
	
		handleMovement();
		
	}
	
	[System.NonSerialized]
	public float steerSensitivty = 0.5f;
	
	public bool showSmokeInMainMenu = true;
	
	public virtual void handleMovement() {
		// Wheel spin in degrees per frame, 40 per unit of speed.
		float rotationMod = velocity.magnitude*40;
		

		if (steerSensitivty > 1)
		{			
			steerSensitivty = 0.5f;
		}
		
		// drift equals 48 times (1 minus the cosine of the angle between velocity and facing): 0
		// when aligned, about 6.4 at 30 degrees, 48 at 90. A zero velocity normalizes to zero and
		// also gives 48.
		drift = ((1 - Vector3.Dot(velocity.normalized, this.transform.forward))/0.5f)*24;
		if(w_model_fr_parent!=null && w_model_fl!=null && w_model_fr!=null && !replayMode) {
							Quaternion oldRot = w_model_fr_parent.transform.rotation;
			
							// The aim point lies 50 units ahead, plus velocity scaled by 100 and
							// the turn multiplier, flattened to wheel height so the wheels only
							// yaw.
							Vector3 pos = this.transform.position + velocity * 100 * frontWheelTurnMultiplier + this.transform.forward*50;		
							Vector3 tmpPos = w_model_fr_parent.transform.position;
				
				pos.y = tmpPos.y;
				
					w_model_fr_parent.transform.LookAt(pos);
			
			
			Quaternion newRot= w_model_fr_parent.transform.rotation;
			// Eases from last frame's rotation toward the new aim by a delta-scaled fraction of
			// the gap, which smooths steering.
			w_model_fr_parent.transform.rotation = Quaternion.RotateTowards(oldRot, newRot, Quaternion.Angle(oldRot, newRot)*MGTime.delta25);
			
			float maxXRot = 0;
			
			Quaternion relativeRot = Quaternion.Euler(new Vector3(maxXRot,w_model_fr_parent.transform.localRotation.eulerAngles.y,0));
			
			float angleDif = Quaternion.Angle(Quaternion.identity, relativeRot);
			
			// Limits steering to 45 degrees from straight. A local yaw of 60, or 300, gives
			// angleDif 60, so it is turned back by 15 to 45.
			if(angleDif>45)
			{
				w_model_fr_parent.transform.localRotation = Quaternion.RotateTowards(w_model_fr_parent.transform.localRotation, Quaternion.identity, angleDif - 45);
			}
			
			w_model_fl.transform.Rotate(rotationMod, 0, 0);
			w_model_fr.transform.Rotate(rotationMod, 0, 0);
			
			// The left front parent copies the right one so both front wheels steer together.
			w_model_fl_parent.transform.rotation = w_model_fr_parent.transform.rotation;
		}
		// Drift of 40 or more counts as full drift for smoke alpha.
		float percentageDrift = drift/40;
		if(percentageDrift>1) {
			percentageDrift=1;
		}
		
		int MAX_SMOKE = 5;
		if (GE_GameSettings.performanceLevel != GE_GameSettings.PERFORMANCE_HIGH) {
			MAX_SMOKE = 1;
		}
		
		if(w_model_rl!=null && w_model_rr!=null) {
		
			// Rear wheels turn in opposite directions about local X. Smoke is emitted on every
			// third frame only.
			if (!replayMode && GE_GameEngine.instance.firstTouch && !GE_GameSettings.lowPerformanceMode) {
				if (spinWheels) {
					w_model_rl.transform.Rotate(rotationMod, 0, 0);
					w_model_rr.transform.Rotate(-rotationMod, 0, 0);
				}
				_smokeTicks ++;
				if (_smokeTicks >= 3 && !replayMode) {
					_smokeTicks = 0;
					
					if (percentageDrift > 0.1f && GE_Main.instance.useSmoke) {	
						if (!GE_GameEngine.instance.isPaused)
						{
							// The particle count starts at MAX_SMOKE times timeScale, truncated,
							// and rises toward MAX_SMOKE with speed fraction t. At high
							// performance with timeScale 0.5 and t 0.5: int(2.5)=2, plus
							// floor(3*0.5*0.5)=0, so 2 particles.
							int MAX_SMOKE_PARTICLES = (int)((float)MAX_SMOKE * Time.timeScale);
							
							float smokeIgnitionRate = 0.5f;
							float smokeScaleUpAmount = 0.035f;
							float t = Mathf.Clamp(GE_GameEngine.instance.carSpeed / 1.9f, 0, 1);
							MAX_SMOKE_PARTICLES += (int)Mathf.Floor((MAX_SMOKE - MAX_SMOKE_PARTICLES) * t * Time.timeScale);
							smokeIgnitionRate += (1 - smokeIgnitionRate) * t;
							
							// The tutorial at near-normal time gets one particle with slower
							// growth.
							if (GE_GameEngine.instance.isTutorial && Time.timeScale > 0.9f)
							{
								MAX_SMOKE_PARTICLES = 1;
								smokeScaleUpAmount = 0.015f;
							}
							
							// Cars slowed below 0.75 speed emit no smoke.
							if (speedModifier < 0.75f) {
								MAX_SMOKE_PARTICLES = 0;
							}
							
							smokeScaleUpAmount += t * 0.015f;
							for (int i = 0; i < MAX_SMOKE_PARTICLES; i++) {
								GE_TrackSmokeParticle p = GE_GameEngine.instance.getSmokeParticle();
								if (p != null)
								{
									Vector3 smokeStartPos = MGTools.getRandomElementFromList(
										new List<Vector3> {
											w_model_rl.transform.position,
											w_model_rr.transform.position
										}
									);
									// Each particle spawns at a randomly chosen rear wheel, a
									// quarter of a velocity step ahead, with random jitter.
									p.transform.position = smokeStartPos + (velocity * 0.25f) + new Vector3(MathLib.rsplit * 1.5f, 0, MathLib.rsplit * 0.5f);
									
									p.y = 0.65f;
									p.s = 0.001f + Random.value * Random.value * 0.05f;
									p.scaleUp = smokeScaleUpAmount;
									
									// Particle velocity is half the car's plus up to 1.5 times
									// more with t, with ±25% jitter on x and z.
									Vector3 vel = velocity * 0.5f;
									
									vel+= velocity*1.5f*t;
									
									p.vx = vel.x + MathLib.rsplit*(vel.x*0.25f);
									p.vz = vel.z + MathLib.rsplit*(vel.z*0.25f);
									p.vy = 0;
									
									// Only the first custom smoke entry's scale is used.
									if(customSmoke.Count>0) {
										p.transform.localScale = customSmoke[0].transform.localScale;
										p.transform.LookAt(GE_GameEngine.instance.gameCamera.transform.position);
									}
									
									// Alpha is percentageDrift times 1.3, so smoke is fully opaque
									// from a drift of about 31.
									p.setMeshColor(new Color(1,1,1,(percentageDrift*1.3f)),false,false); 
									
									
									p.clearMeshOnDestruct = true; 
								}
							}
						}
					}
				}
			}
		}
		
		if(!replayMode && !_isDead) {
			// The target volume is (drift/7.5 minus 0.1) cubed, clamped to [0,1], times the
			// maximum. At drift 7.5 that is 0.729 of the maximum; below 0.75 it is 0.
			float dft = ((drift/7.5f)-0.1f);
			float tireVolumeTarget = Mathf.Clamp(dft*dft*dft,0,1)*maximumTireScreechVolume;
			
			// Stays silent until the engine reports the player's first touch.
			if (!GE_GameEngine.instance.firstTouch) {
				tireVolumeTarget = 0;
			}
			
			//smooth this out
			if(tireVolumeTarget < 0.2f*maximumTireScreechVolume) {
				// Quiet targets, below 20% of the maximum, are approached at the separate quieten
				// rate, so fade-outs can differ from rises.
				_tireVol += (tireVolumeTarget-_tireVol)*tireVolQuietenSpeed*MGTime.delta20;
			} else {
				_tireVol += (tireVolumeTarget-_tireVol)*MGTime.delta20;
			}
			
			MGSoundManager.instance.setSoundVolByName(_tireloop.soundName,_tireVol);
			
			
			if(_customMusicLoop!=null) {
				// Music is the inverse of scaled drift, clamped between 10% and 100% of its
				// volume. With volume 1 and turn effect 1, drift 2 gives about 1, while drift 20
				// gives 0.1, the floor.
				float musicAmount = Mathf.Clamp(1/(drift*0.5f*_customMusicTurnEffect+0.001f)*_customMusicVolume,_customMusicVolume*0.1f,_customMusicVolume);
				
				
				_currentMusicVol = Mathf.Lerp(_currentMusicVol, musicAmount, MGTime.delta50);
				
				MGSoundManager.instance.setSoundVolByName(_customMusicLoop.soundName,_currentMusicVol);
			}
		} else {
			// Once the car is dead or replaying, both loops are stopped.
			if(MGSoundManager.instance.loopIsActive(_tireloop.soundName)) {
				MGSoundManager.instance.stopLoopByName(_tireloop.soundName);
			}
			
			if(_customMusicLoop!=null)
			{
				if (MGSoundManager.instance.loopIsActive(_customMusicLoop.soundName))
				{
					MGSoundManager.instance.stopLoopByName(_customMusicLoop.soundName);
				}
			}
		} 
		
		if(isInUI || isDead || replayMode) {
			if(MGSoundManager.instance.loopIsActive(_tireloop.soundName)) {
				MGSoundManager.instance.stopLoopByName(_tireloop.soundName);
			}
		}
		
		
		// Skid lines are laid only at high performance, with reInstanceTrails on, outside replay.
		// While drift exceeds 0.5, missing lines are created and stamped with the frame ID, then
		// each extends at its trail anchor. When drift drops, the lines are retired so the next
		// drift starts new ones.
		if(reInstanceTrails && GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_HIGH && !replayMode) {
			if(drift>0.5f) {
				if(_skid_FL==null) {
					_skid_FL = this.createObj<GE_SkidLine>(GE_Assets.instance.skidLine);
					_skid_FL.startingFrameID = GE_GameEngine.instance.frameID;
				}
				if(_skid_FR==null) {
					_skid_FR = this.createObj<GE_SkidLine>(GE_Assets.instance.skidLine);
					_skid_FR.startingFrameID = GE_GameEngine.instance.frameID;
				}
				if(_skid_RL==null) {
					_skid_RL = this.createObj<GE_SkidLine>(GE_Assets.instance.skidLine);
					_skid_RL.startingFrameID = GE_GameEngine.instance.frameID;
				}
				if(_skid_RR==null) {
					_skid_RR = this.createObj<GE_SkidLine>(GE_Assets.instance.skidLine);
					_skid_RR.startingFrameID = GE_GameEngine.instance.frameID;
				}
				
				_skid_FL.skidWidth = tireSkidWidth;
				_skid_FR.skidWidth = tireSkidWidth;
				_skid_RL.skidWidth = tireSkidWidth;
				_skid_RR.skidWidth = tireSkidWidth;
				
				_skid_FL.addPoint(tr_FL.transform.position);
				_skid_FR.addPoint(tr_FR.transform.position);
				_skid_RL.addPoint(tr_RL.transform.position);
				_skid_RR.addPoint(tr_RR.transform.position);
			} else {
				if(_skid_FL!=null) {
					_oldSkids.Add(_skid_FL);
					_skid_FL = null;
				}
				if(_skid_FR!=null) {
					_oldSkids.Add(_skid_FR);
					_skid_FR = null;
				}
				if(_skid_RL!=null) {
					_oldSkids.Add(_skid_RL);
					_skid_RL = null;
				}
				if(_skid_RR!=null) {
					_oldSkids.Add(_skid_RR);
					_skid_RR = null;
				}
			}
		}

		// Must run after everything above so die sees this frame's displacement.
		_motionVec = this.transform.position - _lastPosition;
		_lastPosition = this.transform.position;
	}
	
	/// <summary>
	/// Fixed per-call spin for menu display, with the rear wheels turning 20 times faster than the
	/// front.
	/// </summary>
	public void MenuSpinWheels()
	{
		w_model_fl.transform.Rotate(0.666f, 0, 0);
		w_model_fr.transform.Rotate(0.666f, 0, 0);
		w_model_rl.transform.Rotate(13.333f, 0, 0);
		w_model_rr.transform.Rotate(13.333f, 0, 0);
	}

	public void StopScreech() {
		// Looks the loop up by its audio clip's name.
		MGSoundManager.instance.stopLoopByName(_tireloop.aClip.name);
	}

	/// <summary>
	/// Scans the catalog for this car and returns false when it is not listed.
	/// </summary>
	public bool includeInBuildSheet
	{
		get
		{
			foreach(DataTypes.Cars car in Data.Cars)
			{
				if(car.DataID == carDataID)
				{
					return IsAvailableInVersion(car);
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Cars whose version has no dot are always available. Otherwise only the second dot-separated
	/// numbers are compared: app "2.14.1" against car "2.9" compares 14 with 9, so the car is
	/// available.
	/// </summary>
	public static bool IsAvailableInVersion(DataTypes.Cars car)
	{
		return (!car.includeInVersion.Contains(".") || (int.Parse(GE_Main.instance.vnum.Split(char.Parse("."))[1]) >= int.Parse(car.includeInVersion.Split(char.Parse("."))[1])));
	}

	/// <summary>
	/// Front wheels take the given world rotation. The rear wheels copy the front-left wheel's
	/// local X spin; the right rear keeps its own Y and Z.
	/// </summary>
	public virtual void SetWheelRotation(Quaternion fWheelRotation)
	{
		w_model_fl.transform.rotation = fWheelRotation;
		w_model_fr.transform.rotation = fWheelRotation;

		w_model_rl.transform.localRotation = Quaternion.Euler(w_model_fl.transform.localRotation.eulerAngles.x, 0, 0);
		w_model_rr.transform.localRotation = Quaternion.Euler(w_model_fl.transform.localRotation.eulerAngles.x, w_model_rr.transform.localRotation.eulerAngles.y, w_model_rr.transform.localRotation.eulerAngles.z);
	}

	public bool IsFreeButLocked()
	{
		// Delegates to the catalog entry for this car.
		return Data.Cars.GetCar(carDataID).IsFreeButLocked();
	}
}
