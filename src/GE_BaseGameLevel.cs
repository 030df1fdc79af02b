/*
 * Builds an endless (or fixed) driving track from prefab pieces chained exit to exit. It spawns
 * pooled coins on those pieces, keeps the ground and the global lighting shader values in step
 * with the active car, and swaps materials to cheaper shaders below high performance. initLevel
 * must run first: it sets the piece budget, creates the coin pool, runs the subInit hook, lays the
 * first pieces, places the front cap and instantiates the ground. Each Update then finds the piece
 * nearest the car and destroys pieces that lie more than _cleanupBackStep behind it. On endless
 * tracks it adds one piece whenever the summed progressionValue drops below _maxTrackPieces.
 * _trackPieces is kept oldest first, and both placement and cleanup rely on that order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GE_BaseGameLevel : MGCoreSystem {
	public DLeaderboard leaderboardID;

	public string musicID = "td_gameloop";

	/// <summary>
	/// Running sum of progressionValue over the pieces in _trackPieces. addTrackPieces stops adding
	/// once it exceeds _maxTrackPieces, and Update recomputes it after removing pieces on endless
	/// tracks.
	/// </summary>
	protected int _trackPieceProgressionValueTotal;
	protected GE_TrackPiece _closestTrackPiece;
	protected int _maxTrackPieces;
	/// <summary>
	/// Number of pieces kept behind the piece closest to the car before older ones are destroyed.
	/// </summary>
	protected int _cleanupBackStep;
	/// <summary>
	/// Holds the prefab until initLevel replaces it with a scene instance parented to this level.
	/// </summary>
	public MGBaseObject _bigGround;
	
	/// <summary>
	/// Candidate prefabs for new pieces; element 0 is the fallback when every candidate has been
	/// filtered out.
	/// </summary>
	public List<Transform> _piecePool = new List<Transform>();
	
	/// <summary>
	/// Ordered from rearmost to newest: addTrackPieces appends and Update removes from index 0.
	/// </summary>
	protected List<GE_TrackPiece> _trackPieces = new List<GE_TrackPiece>();

	/// <summary>
	/// On endless tracks, coins are only placed once more than this many pieces already exist.
	/// </summary>
	protected int _minTrackPiecesForCoinSpawns = 1;
	/// <summary>
	/// True when the previous added piece received coins; the next piece then needs an extra random
	/// roll above 0.24 to get coins too.
	/// </summary>
	private bool _didSpawnCoins = false;

	protected float _sunMultiplier = 1f;
	protected float _cameraExposure = 0.95f;

	protected float _latentGripBoost = 0f;

	/// <summary>
	/// Bonus added to the coin roll: it grows by 0.1 for each piece without coins and resets to 0
	/// when coins are placed.
	/// </summary>
	private float _chanceIncrease;

	/// <summary>
	/// Used as the y scale of every child of a piece's barriers transform.
	/// </summary>
	protected float barrierHeight = 1;

	public Transform frontCapTransform;
	private GE_TrackPiece _frontCap;

	/// <summary>
	/// Furthest car z seen, plus time accumulated since it was last beaten; once that time reaches
	/// the threshold, distance stops being credited.
	/// </summary>
	protected float _furthestZ = 0f;
	protected float _donutHackBuffer = 0f;
	protected float _donutHackBufferThreshhold = 7.5f;

	/// <summary>
	/// Blend weight toward 1 for the fog luma: 0 keeps the computed value and 1 forces it to 1.
	/// </summary>
	protected float _fogLumaFlatten;

	private GE_DistanceAnchorNode _nearestDistanceAnchor;

	private Vector3 _lastRecordedCarPosition = Vector3.zero;
	/// <summary>
	/// z of the newest piece's forward exit, which scales the difficulty allowed in
	/// getTrackPieceTransform.
	/// </summary>
	private float zProgress = 0;

	public bool fixedTrack = false;
	public Transform customRagdoll;

	public float farClipPlaneLow = 180;
	public float farClipPlaneMed = 310;
	public float farClipPlaneHigh = 750;

	public Transform poolPrefab;
	/// <summary>
	/// Preload count for the coin prefab pool.
	/// </summary>
	public int coinsPoolAmount = 30;
	private PathologicalGames.SpawnPool _coinsPool;

	public PathologicalGames.SpawnPool coinsPool{
		get{
			return _coinsPool;
		}
	}

	/// <summary>
	/// The order matters. The coin pool must exist before addTrackPieces spawns coins, and any
	/// values subInit sets are in place before the first pieces, cap and ground are built.
	/// </summary>
	public void initLevel(){
		_furthestZ = 0;
		_maxTrackPieces = 10;
		_cleanupBackStep = 5;
		_chanceIncrease = 0.5f;
		
		CreateCoinsPool ();

		GE_GameEngine.instance.ResetCameraToDefaultHeight();

		subInit ();

		// A fixed track starts with a single piece; an endless one asks for 10, limited by the
		// progression budget.
		if(!fixedTrack){
			addTrackPieces(10);
		}else {
			addTrackPieces(1);
		}

		placeFrontCap ();

		_bigGround = Instantiate(_bigGround);
		_bigGround.transform.parent = this.transform;
		_bigGround.transform.localPosition = Vector3.zero;
		_bigGround.y = -0.025f;

		SetUnlitShader (_bigGround, true);
	}

	/// <summary>
	/// Registers a pool named "Coins" with PoolManager; destruct looks it up by that same name to
	/// remove it.
	/// </summary>
	private void CreateCoinsPool(){
		// create the pool gameobject
		GameObject pGo = new GameObject ("Coins Pool");
		pGo.transform.SetParent (this.transform);
		pGo.transform.position = Vector3.zero;
		
		// create the prefab pool
		PathologicalGames.PrefabPool prefabPool = new PathologicalGames.PrefabPool (GetCoinPrefab());
		prefabPool.preloadAmount = coinsPoolAmount;
		
		// create the pool
		_coinsPool = PathologicalGames.PoolManager.Pools.Create ("Coins", pGo);
		_coinsPool.CreatePrefabPool (prefabPool);
	}

	/// <summary>
	/// The coin prefab's name is also the key used to spawn from the pool, so an override must
	/// return the prefab the pool was built with.
	/// </summary>
	protected virtual Transform GetCoinPrefab(){
		return GE_Assets.instance.coin;
	}

	/// <summary>
	/// Runs only the subclass setup, with no coin pool, track or ground.
	/// </summary>
	public void demoInit(){
		subInit();
	}

	protected virtual void subInit(){}

	public float latentGripBoost{
		get{
			return _latentGripBoost;
		}
	}

	public GE_TrackPiece lastTrackPiece{
		get{
			if(_trackPieces.Count > 0){
				return _trackPieces[_trackPieces.Count-1];
			}
			return null;
		}
	}

	public GE_TrackPiece closestTrackPiece{
		get{
			return _closestTrackPiece;
		}
	}

	/// <summary>
	/// Draws random candidates from a copy of _piecePool and removes those that break a sequencing
	/// rule, until one has difficultyRating at most floor(zProgress*0.0035)+1. For example,
	/// zProgress 600 gives diff 2.1, so ratings up to 3 pass. A candidate rejected only on
	/// difficulty stays in the list and can be drawn again. After 100 attempts the last drawn piece
	/// is returned even if it is too hard.
	/// </summary>
	protected virtual Transform getTrackPieceTransform(){
		Transform aTransform = null;

		List<Transform> validPieces = new List<Transform>();
		validPieces.AddRange(_piecePool);

		float diff = (zProgress * 0.0035f);

		int attempts = 0;
		while(attempts < 100){
			attempts++;
			if(attempts == 99){
				Debug.LogError("### problem selecting valid trackpiece type > _currentSessionDifficulty: " + diff);
			}
			// Once every candidate has been removed, element 0 of the pool is used without any
			// further checks.
			if(validPieces.Count > 0){
				aTransform = MGTools.getRandomElementFromList(validPieces, false);
			}else {
				// backup
				aTransform = _piecePool[0];
				Debug.LogError("### problem selecting valid trackpiece type > _currentSessionDifficulty: " + diff);
				break;
			}
			if(lastTrackPiece != null && lastTrackPiece.subsequentInvalidList.Contains(aTransform)){
				validPieces.Remove(aTransform);
				continue;
			}
			// A repeat of the previous piece is only rejected while other candidates remain and
			// more than one piece is already placed.
			if(lastTrackPiece != null && lastTrackPiece.forceDifferentSubsequentPiece && lastTrackPiece.name == aTransform.name){
				if(validPieces.Count > 1){
					if(_trackPieces.Count > 1){
						validPieces.Remove(aTransform);
						continue;
					}
				}
			}
			GE_TrackPiece aTrackPiece = aTransform.GetComponent<GE_TrackPiece>();
			if(aTrackPiece.isFrontCap){
				validPieces.Remove(aTransform);
				continue;
			}
			// The first two pieces must be flagged as able to start a track.
			if(_trackPieces.Count < 2){
				if(!aTrackPiece.canBeStartPiece){
					validPieces.Remove(aTransform);
					continue;
				}
			}
			if(aTrackPiece != null && aTrackPiece.difficultyRating <= Mathf.Floor((diff) + 1)){
				break;
			}
		}

		return aTransform;
	}

	/// <summary>
	/// Picks uniformly from the whole pool with none of the sequencing or difficulty rules.
	/// </summary>
	private Transform getStraightTrackPieceTransform(){
		Transform aTransform;
		List<Transform> validPieces = new List<Transform>();
		validPieces.AddRange(_piecePool);
		aTransform = MGTools.getRandomElementFromList(validPieces, false);
		return aTransform;
	}

	/// <summary>
	/// Pooled coins are despawned and the "Coins" pool unregistered before base teardown. The
	/// material copies made by SetUnlitShader are destroyed afterwards.
	/// </summary>
	public override void destruct(){
		if(_coinsPool != null){
			_coinsPool.DespawnAll();
			if(PathologicalGames.PoolManager.Pools.ContainsKey("Coins")){
				PathologicalGames.PoolManager.Pools.Destroy("Coins");
				_coinsPool.RemoveFromPoolList();
			}
			_coinsPool = null;
		}

		base.destruct();
		if(dictMaterials != null){
			foreach(KeyValuePair<Material, Material> item in dictMaterials){
				Destroy(item.Value);
			}
		}
	}

	/// <summary>
	/// Each pass instantiates a piece and prepares its distance anchors and position. It then
	/// handles barriers, coins, random decals and object placement and dynamic barrier segments,
	/// and appends the piece last. The budget check runs before each piece, so with _maxTrackPieces
	/// 10 and progressionValue 1 per piece a total of 10 still admits an 11th piece.
	/// </summary>
	protected void addTrackPieces(int num = 10){
		for(int pieceNum = 0; pieceNum < num; pieceNum++){
			if(_trackPieceProgressionValueTotal > _maxTrackPieces){
				return;
			}
			Transform tp = getTrackPieceTransform();
			GE_TrackPiece gtp = createObj<GE_TrackPiece>(tp);
			
			gtp.s = 1.75f;

			if(fixedTrack){
				gtp.lapTrigger.crossedLap = false;
			}

			SetUnlitShader(gtp, true);

			if(gtp.distanceNodes == null){
				GameObject go = new GameObject("distanceNodes");
				go.transform.parent = gtp.transform;
				go.transform.localPosition = Vector3.zero;
				gtp.distanceNodes = go.transform;
			}
			// A piece without anchor nodes gets one at its rear exit, parented to the piece itself
			// rather than to distanceNodes.
			if(gtp.distanceNodes.childCount == 0){
				GE_DistanceAnchorNode daNode = createObj<GE_DistanceAnchorNode>("distanceNode");
				daNode.transform.position = gtp.rearExit.transform.position;
				daNode.transform.parent = gtp.transform;
				gtp.distanceNodeList.Add(daNode);
			}else {
				foreach(Transform child in gtp.distanceNodes){
					GE_DistanceAnchorNode childNode = child.GetComponent<GE_DistanceAnchorNode>();
					if(childNode != null){
						gtp.distanceNodeList.Add(childNode);
					}else {
						GE_DistanceAnchorNode daNode = child.gameObject.AddComponent<GE_DistanceAnchorNode>();
						gtp.distanceNodeList.Add(daNode);
					}
				}
			}

			if(gtp.distanceNodeList.Count > 0){
				// Only seeds the nearest anchor when none is set yet; Update reassigns it every
				// frame while the car is alive.
				if(_nearestDistanceAnchor == null){
					_nearestDistanceAnchor = gtp.distanceNodeList[0];
				}
			}else {
				Debug.LogError("### trackpiece has bad distance nodes > " + tp.name);
			}

			_trackPieceProgressionValueTotal += gtp.progressionValue;

			foreach(Transform child in gtp.transform){
				if(child.gameObject.name == "tree"){
					// Uniform scale between 0.5 and 2.5.
					child.localScale = Vector3.one * 0.5f + Vector3.one * UnityEngine.Random.value * 2;
				}
			}

			if(_trackPieces.Count > 0){
				GE_TrackPiece prevPiece = _trackPieces[_trackPieces.Count-1];
				if(!fixedTrack){
					// The rear exit's world offset is subtracted from the previous forward exit so
					// that the two exits meet; this holds while the new piece is still at the
					// world origin.
					gtp.transform.position = prevPiece.forwardExit.transform.position - gtp.rearExit.transform.position;
				}else {
					gtp.transform.position = prevPiece.transform.position;
				}
				// Left untouched for the very first piece, so difficulty keeps its previous value
				// there.
				zProgress = gtp.forwardExit.transform.position.z;
			}

			if(gtp.barriers != null){
				foreach(Transform child in gtp.barriers){
					child.localScale = new Vector3(child.localScale.x, barrierHeight, child.localScale.z);
				}
			}

			if(GE_GameSettings.canGetCoins){
				bool positionCoins = false;
				if(gtp.coinPlacements != null){
					// On an endless track the piece needs three things to get coins: the repeat
					// roll passes, enough pieces exist, and random + _chanceIncrease >= 1 -
					// coinChance. With coinChance 0.3 and a bonus of 0.2, that last roll needs
					// random >= 0.5, a 50% chance.
					if(fixedTrack || (((!_didSpawnCoins || UnityEngine.Random.value > 0.24F) && _trackPieces.Count > _minTrackPiecesForCoinSpawns) && (UnityEngine.Random.value + _chanceIncrease >= 1 - gtp.coinChance))){
						positionCoins = true;
					}
				}
				if(positionCoins){
					_chanceIncrease = 0f;
					if(fixedTrack){
						// A fixed track clears every pooled coin first, then spawns the new set
						// over several frames.
						_coinsPool.DespawnAll();
						StartCoroutine(SpawnCoinsFixedTrack(gtp.coinPlacements, gtp.transform));
					}else {
						SpawnCoinsEndlessTrack(gtp.coinPlacements, gtp);
					}
					_didSpawnCoins = true;
				}else {
					_chanceIncrease += 0.1f;
					_didSpawnCoins = false;
				}
			}

			// All decal variants are disabled, then one random variant is re-enabled.
			if(gtp.decalsRandomizer != null){
				List<Transform> validDecals = new List<Transform>();
				foreach(Transform child in gtp.decalsRandomizer){
					validDecals.Add(child);
					child.gameObject.SetActive(false);
				}
				if(validDecals.Count > 0){
					Transform chosenDecal = MGTools.getRandomElementFromList(validDecals, false);
					chosenDecal.gameObject.SetActive(true);
				}
			}

			// Each child group picks one of its own children independently.
			if(gtp.sceneRandomizerParent != null){
				foreach(Transform child in gtp.sceneRandomizerParent){
					List<Transform> validDecals = new List<Transform>();
					foreach(Transform grandChild in child){
						validDecals.Add(grandChild);
						grandChild.gameObject.SetActive(false);
					}
					if(validDecals.Count > 0){
						Transform chosenDecal = MGTools.getRandomElementFromList(validDecals, false);
						chosenDecal.gameObject.SetActive(true);
					}
				}
			}

			// Child 0 is the object that moves, child 1 is its primary pose and children 2 and up
			// are alternates. The roll restricts the choice to child 1 alone or to the alternates,
			// and the object takes the chosen child's local position and rotation.
			if(gtp.objectPositionRandomizer.Count > 0){
				foreach(var opr in gtp.objectPositionRandomizer){
					List<Transform> alternatePositions = new List<Transform>();
					Transform chosenObject = null;

					bool useFirstPositionForObject = UnityEngine.Random.value < opr.chanceOfAppearingInFirstPosition;

					for(int i = 0; i < opr.objectPositionPickerParent.childCount; i ++){
						if(i == 0){
							chosenObject = opr.objectPositionPickerParent.GetChild(i);
						}else if(i > 1 && !useFirstPositionForObject){
							alternatePositions.Add(opr.objectPositionPickerParent.GetChild(i));
						}else if(useFirstPositionForObject && i == 1){
							alternatePositions.Add(opr.objectPositionPickerParent.GetChild(i));
						}
					}
					Debug.Log(chosenObject.gameObject.name + " spawn in primary position? " + useFirstPositionForObject + " (" + (opr.chanceOfAppearingInFirstPosition*100).ToString("n0") + "%)");
					int idx = UnityEngine.Random.Range(0, alternatePositions.Count);
					// Random.Range with integer bounds excludes the maximum, but Range(0, 0)
					// returns 0, so an empty list lands here and is skipped.
					if(idx >= alternatePositions.Count){
						Debug.LogWarning("Not enough choices, skipping " + opr.objectPositionPickerParent.gameObject.name);
						continue;
					}

					chosenObject.localPosition = alternatePositions[idx].localPosition;
					chosenObject.localRotation = alternatePositions[idx].localRotation;
				}
			}

			// Builds one barrier segment between each pair of consecutive nodes, placed at the
			// later node and facing the earlier one. The segment's z scale equals the distance
			// between them. The final segment is instead placed at the first left node of the
			// previously added piece, when one exists, so it bridges into that piece.
			if(gtp.leftBarrierNodes != null){
				Transform prevNode = null;
				for(int i = 0; i < gtp.leftBarrierNodes.childCount; i++){
					Transform barrierNode = gtp.leftBarrierNodes.GetChild(i);
					if(prevNode != null){
						MGBaseObject co = createObj(GE_Assets.instance.dynamicBarrier);
						if(i < gtp.leftBarrierNodes.childCount-1){
							co.transform.position = barrierNode.position;
							co.transform.LookAt(prevNode, Vector3.up);
						}else {
							Vector3 nextPos = barrierNode.position;
							if(_trackPieces.Count > 0){
								if(_trackPieces[_trackPieces.Count-1].leftBarrierNodes != null){
									if(_trackPieces[_trackPieces.Count-1].leftBarrierNodes.childCount > 0){
										nextPos = _trackPieces[_trackPieces.Count-1].leftBarrierNodes.GetChild(0).position;
									}
								}
							}
							co.transform.position = nextPos;
							co.transform.LookAt(prevNode, Vector3.up);
						}
						co.transform.localScale = new Vector3(1, 1, (co.transform.position - prevNode.position).magnitude);
						co.transform.parent = gtp.transform;
						co.gameObject.layer = LayerMask.NameToLayer("obstacles");
					}
					prevNode = barrierNode;
				}
			}
			// Same segment building as the left side, using the right nodes.
			if(gtp.rightBarrierNodes != null){
				Transform prevNode = null;
				for(int i = 0; i < gtp.rightBarrierNodes.childCount; i++){
					Transform barrierNode = gtp.rightBarrierNodes.GetChild(i);
					if(prevNode != null){
						MGBaseObject co = createObj(GE_Assets.instance.dynamicBarrier);
						if(i < gtp.rightBarrierNodes.childCount-1){
							co.transform.position = barrierNode.position;
							co.transform.LookAt(prevNode, Vector3.up);
						}else {
							Vector3 nextPos = barrierNode.position;
							if(_trackPieces.Count > 0){
								if(_trackPieces[_trackPieces.Count-1].rightBarrierNodes != null){
									if(_trackPieces[_trackPieces.Count-1].rightBarrierNodes.childCount > 0){
										nextPos = _trackPieces[_trackPieces.Count-1].rightBarrierNodes.GetChild(0).position;
									}
								}
							}
							co.transform.position = nextPos;
							co.transform.LookAt(prevNode, Vector3.up);
						}
						co.transform.localScale = new Vector3(1, 1, (co.transform.position - prevNode.position).magnitude);
						co.transform.parent = gtp.transform;
						co.gameObject.layer = LayerMask.NameToLayer("obstacles");
					}
					prevNode = barrierNode;
				}
			}

			// Appended only now, so the _trackPieces[Count-1] references above all refer to the
			// piece added before this one.
			_trackPieces.Add(gtp);
		}
	}

	/// <summary>
	/// GetComponentsInChildren includes the target itself and inactive children; only leaf
	/// transforms get a coin. The counter resets after 31 coins and the coroutine waits for the end
	/// of the frame, so 70 leaves span three frames.
	/// </summary>
	private IEnumerator SpawnCoinsFixedTrack(Transform target, Transform container){
		Transform[] candidates = target.GetComponentsInChildren<Transform>(true);
		int coinsCount = candidates.Length;
		int coinsSpawned = 0; 
		string coinName = GetCoinPrefab().name;
		Debug.Log("Starting Spawn of coins: " + Time.time);
		for(int i = 0; i < coinsCount; i++){
			Transform coinTransform = candidates[i];
			if(coinTransform.childCount == 0){
				GE_Coin stretchCoin = _coinsPool.Spawn(coinName).GetComponent<GE_Coin>();
				stretchCoin.transform.position = new Vector3(coinTransform.position.x, 0.65f, coinTransform.position.z);

				coinsSpawned++;
				if(coinsSpawned > 30){
					coinsSpawned = 0;
					yield return new WaitForEndOfFrame();
				}
			}
		}
		Debug.Log("Coins Spawned: " + Time.time);
	}
	
	/// <summary>
	/// Leaf children spawn a coin directly; children that have children are treated as alternative
	/// groups. On endless tracks one group is chosen at random and searched the same way. While
	/// fewer than 3 pieces exist, groups with more than 10 children are skipped.
	/// </summary>
	private void SpawnCoinsEndlessTrack(Transform inTrans, GE_TrackPiece parentTP){
		List<Transform> validCoinPositions = new List<Transform>();

		int count = inTrans.childCount;
		string coinName = GetCoinPrefab().name;
		for(int i = 0; i < count; i++){
			Transform ct = inTrans.GetChild(i);
			if(ct.childCount == 0){
				GE_Coin aCoin = _coinsPool.Spawn(coinName).GetComponent<GE_Coin>();
				aCoin.transform.position = new Vector3(ct.position.x, 0.65f, ct.position.z); 
			}else {
				if(_trackPieces.Count < 3 && ct.childCount > 10){
					continue;
				}
				validCoinPositions.Add(ct);
			}
		}

		if(!fixedTrack){
			if(validCoinPositions.Count > 0){
				SpawnCoinsEndlessTrack(MGTools.getRandomElementFromList(validCoinPositions, false), parentTP);
			}
		}else {
			foreach(var vcp in validCoinPositions){
				SpawnCoinsEndlessTrack(vcp, parentTP);
			}
		}
	}

	/// <summary>
	/// Does nothing without a cap prefab or any pieces. The cap is created once and then moved so
	/// that its forward exit meets the rear exit of piece 0.
	/// </summary>
	public void placeFrontCap(){
		if(frontCapTransform == null){
			return;
		}
		if(_trackPieces.Count > 0){
			if(_frontCap == null){
				_frontCap = createObj<GE_TrackPiece>(frontCapTransform);
				_frontCap.s = 1.75f;
			}

			SetUnlitShader(_frontCap, true);

			_frontCap.transform.position = _trackPieces[0].transform.position;
			// The offset is measured after the cap has been moved onto piece 0.
			_frontCap.transform.position += _trackPieces[0].rearExit.transform.position - _frontCap.forwardExit.transform.position;
		}
	}

	/// <summary>
	/// The progression total is reset so that the following addTrackPieces call is not stopped by
	/// the old total.
	/// </summary>
	public void rebuildTrack(){
		foreach(GE_TrackPiece gtp in _trackPieces){
			gtp.destruct();
		}
		_trackPieces.Clear();
		_trackPieceProgressionValueTotal = 0;
		addTrackPieces(10);
	}

	public virtual void buildTrackSegments(){}

	public override void Update ()
	{
		base.Update ();

		if(_bigGround != null && GE_GameEngine.instance.activeCar != null){
			// The ground follows the car's x and z. Its texture offset is set from
			// -position/(scale*2), wrapped with MathLib.modFloat by 1, so the texture scrolls
			// against the ground's motion.
			if(fixedTrack || GE_GameEngine.instance.activeCar.z > 0){
				_bigGround.transform.position = new Vector3(GE_GameEngine.instance.activeCar.x, -0.01f, GE_GameEngine.instance.activeCar.z);

				if(_bigGround.GetComponent<Renderer>() != null){
					float aF = (-_bigGround.x/(_bigGround.transform.localScale.x*2));
					float aW = (-_bigGround.z/(_bigGround.transform.localScale.z*2));

					float i = MathLib.modFloat(aF, 1);
					float j = MathLib.modFloat(aW, 1);
					if(_bigGround.GetComponent<Renderer>().material != null){
						_bigGround.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(i, j));
					}
				}
			}
		}

		// Distance is measured to each piece's own position, so all nodes of one piece tie and the
		// first node of the nearest piece is kept.
		if(GE_GameEngine.instance.activeCar != null && GE_GameEngine.instance.carAlive){
			float oldDist = float.MaxValue;
			foreach(GE_TrackPiece gtp in _trackPieces){
				foreach(GE_DistanceAnchorNode daNode in gtp.distanceNodeList){
					float newD = (gtp.transform.position - GE_GameEngine.instance.activeCar.transform.position).sqrMagnitude;
					if(newD < oldDist){
						oldDist = newD;
						_nearestDistanceAnchor = daNode;
					}
				}
			}

			if(GE_GameEngine.instance != null){
				if(GE_GameEngine.instance.activeCar != null){
					// Distance is credited only while the car is past z 0 and is not in UI or
					// replay mode. After 7.5 accumulated deltaTime without a new furthest z,
					// crediting pauses until _furthestZ is beaten again.
					if(GE_GameEngine.instance.activeCar.z > 0 && !GE_GameEngine.instance.activeCar.isInUI && !GE_GameEngine.instance.activeCar.replayMode){
						if(GE_GameEngine.instance.activeCar.z > _furthestZ){
							_furthestZ = GE_GameEngine.instance.activeCar.z;
							_donutHackBuffer = 0;
						}else {
							_donutHackBuffer += MGTime.deltaTime;
						}

						if(_donutHackBuffer < _donutHackBufferThreshhold){
							float distanceReached = 0;
							distanceReached = (GE_GameEngine.instance.activeCar.transform.position - _lastRecordedCarPosition).magnitude;
							GE_GameEngine.instance.addDistanceReached(distanceReached);
							_lastRecordedCarPosition = GE_GameEngine.instance.activeCar.transform.position;
						}
					}
				}
			}

			if(GE_GameEngine.instance != null && GE_GameEngine.instance.activeCar != null){
				int firstPieceIndex = 0;	

				float closestDist = float.MaxValue;
				for(int i = 0; i < _trackPieces.Count; i++){
					GE_TrackPiece gtp = _trackPieces[i];
					float newD = (gtp.transform.position - GE_GameEngine.instance.activeCar.transform.position).sqrMagnitude;
					if(newD < closestDist){
						closestDist = newD;
						_closestTrackPiece = gtp;
						// The cleanup count is the closest index minus the back step. For example,
						// closest at index 7 with a back step of 5 removes 2 pieces from the
						// front.
						firstPieceIndex = i - _cleanupBackStep;
					}
				}
				if(firstPieceIndex < 0){
					firstPieceIndex = 0;
				}

				bool removedPieces = firstPieceIndex > 0;
				while(firstPieceIndex > 0){
					_trackPieces[0].destruct();
					_trackPieces.RemoveAt(0);
					firstPieceIndex -= 1;
				}

				// On endless tracks at most one piece is added per frame. The front cap is only
				// moved after pieces were removed, because only then does piece 0 change.
				if(!fixedTrack){
					_trackPieceProgressionValueTotal = 0;
					foreach(GE_TrackPiece tp in _trackPieces){
						_trackPieceProgressionValueTotal += tp.progressionValue;
					}
					
					if(_trackPieceProgressionValueTotal < _maxTrackPieces){
						addTrackPieces(1);
					}
					
					if(removedPieces){
						placeFrontCap();
					}
				}else {
					OnFixedTrackCheck();
				}
			}
		}
		
		// sunMod maps sunAngle 30 to 1 and 120 to 0, clamped to that range. Exposure drifts 0.003
		// per frame toward sunMod, with a 0.01 dead zone. expMod uses the exposure from before the
		// drift. With sunMod 0.5, exposure 0.95 and multiplier 1, expMod clamps to 0. That gives
		// fg 1.25, bg 1.175, fog 1.25 and sun exposure 0.20625.
		if(GE_GameSettings.performanceLevel != GE_GameSettings.PERFORMANCE_LOW){
			float sunMod = 1 - (GE_GameEngine.instance.sunAngle - 30)/90;
			if(sunMod < 0){
				sunMod = 0;
			}
			if(sunMod > 1){
				sunMod = 1;
			}
			
			float expMod = sunMod - _cameraExposure;
			if(sunMod > _cameraExposure + 0.01f){
				_cameraExposure += 0.003f;
			}
			if(sunMod < _cameraExposure - 0.01f){
				_cameraExposure -= 0.003f;
			}
			
			expMod *= 1.35f;
			expMod *= _sunMultiplier;
			if(expMod < 0){
				expMod = 0;
			}

			float fgLuma = 1 + (0.5f * _sunMultiplier) - (sunMod*0.5f * _sunMultiplier) + (expMod*1 * _sunMultiplier);
			float bgLuma = 1 + ((sunMod*0.35f) + (expMod*1)) * _sunMultiplier;
			float fogLuma = 1 + ((sunMod*0.5f) + (expMod*1)) * _sunMultiplier;
			float sunExposure = (0.2f + (sunMod*0.15f * _sunMultiplier) + (expMod*0.125f)) * _sunMultiplier;
			sunExposure *= 0.75f;

			fogLuma = fogLuma + (1-fogLuma)*_fogLumaFlatten;
			
			Shader.SetGlobalFloat("_E_LUMA_FG", fgLuma);
			Shader.SetGlobalFloat("_E_LUMA_BG", bgLuma);
			Shader.SetGlobalFloat("_FOG_LUMA", fogLuma);
			Shader.SetGlobalFloat("_SUN_EXPOSURE", sunExposure);
		}
	}

	/// <summary>
	/// Called every frame on fixed tracks in place of the endless budget and front-cap handling.
	/// </summary>
	protected virtual void OnFixedTrackCheck(){
	
	}

	/// <summary>
	/// Maps each original shared material to one copy with a swapped shader, so each original is
	/// copied only once across all pieces.
	/// </summary>
	private Dictionary<Material, Material> dictMaterials;
	/// <summary>
	/// Acts only below high performance. GE_City skips renderers named skydome, and GE_Iceroad
	/// never gets the medium shader. Only materials whose shader name matches the fog or
	/// transparent lists are swapped. Fog materials get the medium shader at medium settings when
	/// allowed, and otherwise the unlit shader. Transparent materials get unlit transparent only at
	/// low settings; at medium their copy keeps the original shader.
	/// </summary>
	private void SetUnlitShader(MGBaseObject trackPiece, bool useMediumShaderIfPossible = false){
		if(GE_GameSettings.performanceLevel != GE_GameSettings.PERFORMANCE_HIGH){
			if(dictMaterials == null){
				dictMaterials = new Dictionary<Material, Material>();
			}
			bool isCity = false;
			if(GetType () == typeof(GE_City)){
				isCity = true;
			}else if(GetType () == typeof(GE_Iceroad)){
				useMediumShaderIfPossible = false;
			}
			MeshRenderer[] meshRenderers = trackPiece.GetComponentsInChildren<MeshRenderer>();
			for(int i = 0; i < meshRenderers.Length; i++){
				MeshRenderer mr = meshRenderers[i];
				if(isCity && mr.gameObject.name.StartsWith("skydome")){
					Debug.LogWarning("CITY SKYDOME SKIP:  " + trackPiece.name);
					continue;
				}
				if(mr.sharedMaterial != null){
					bool shaderCheck = true;
					// Find returns the matching Shader or null, and Unity's implicit bool
					// conversion turns that into found or not found.
					bool isFogShader = GE_Assets.instance.standardCurvedFogShaders.Find(s => s.name == mr.sharedMaterial.shader.name);
					bool isTransparentShader = false;
					if(!isFogShader){
						isTransparentShader = GE_Assets.instance.transparentShaders.Find(s => s.name == mr.sharedMaterial.shader.name);
						if(!isTransparentShader){
							shaderCheck = false;
						}
					}
					if(shaderCheck){
						if(dictMaterials.ContainsKey(mr.sharedMaterial)){
							mr.sharedMaterial = dictMaterials[mr.sharedMaterial];
						}else {
							dictMaterials.Add(mr.sharedMaterial, new Material(mr.sharedMaterial));
							if(isFogShader){
								if(GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_MED && useMediumShaderIfPossible != false){
									dictMaterials[mr.sharedMaterial].shader = GE_Assets.instance.mediumShader;
								}else {
									dictMaterials[mr.sharedMaterial].shader = GE_Assets.instance.unlitShader;
								}
							}else if(isTransparentShader && GE_GameSettings.performanceLevel == GE_GameSettings.PERFORMANCE_LOW){
								dictMaterials[mr.sharedMaterial].shader = GE_Assets.instance.unlitTransparentShader;
							}
							mr.sharedMaterial = dictMaterials[mr.sharedMaterial];
						}
					}
				}
			}
		}
	}


}
