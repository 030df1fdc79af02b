/*
 * Keeps game objects under one container, moving them between available and active lists, and
 * records and replays their transforms. Added objects start inactive and available;
 * getAvailableObject activates and refreshes one, and deactivateObject returns it. addSnapshot
 * writes the active objects' position, rotation, alpha and scale into the oldest of a fixed ring
 * of slots, and restoreSnapshotState applies one slot, chosen by a 0 to 1 fraction, to the whole
 * pool. container must be set before adding, and enableSnapshots must be called before
 * addSnapshot.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MGObjectPool
{
	/// <summary>
	/// Ordered oldest first; addSnapshot moves the front slot to the back, so the count stays at
	/// the buffer length.
	/// </summary>
	private List<PoolSnapshot> _snapshots = new List<PoolSnapshot> ();
	private int _numTotal;
	public GameObject container;
	private List<MGBaseObject> _allObjects;
	private List<MGBaseObject> _activeObjects;
	private List<MGBaseObject> _availableObjects;
	private int _snapshotBufferLength;

	public MGObjectPool ()
	{
		_activeObjects = new List<MGBaseObject> ();
		_availableObjects = new List<MGBaseObject> ();
		_allObjects = new List<MGBaseObject> ();
	}

	public int numAvailable {
		get{ return _availableObjects.Count; }
	}

	public int numTotal {
		get{ return _numTotal; }
	}



	public void addObjectToPool (MGBaseObject obj)
	{
		if (container == null) {
			Debug.LogError ("### ERROR pool was not initialized correctly, has no container object");
		}
		obj.setObjectPool (this);
		// Both the total and the all-objects list grow per add, and clearPool resets both.
		_numTotal ++;
		obj.transform.parent = (container.transform); // = as child object
		setObjectAvailable (obj); // initialize object and place in available compartment		
		_allObjects.Add (obj);
	}

	public void enableSnapshots (int bufferLength)
	{
		_snapshotBufferLength = bufferLength;
		
		for (int i = 0; i < _snapshotBufferLength; i++) {

			PoolSnapshot snapshot = new PoolSnapshot ();
			_snapshots.Add (snapshot);
			snapshot.numActive = 0;
			
			// Each slot is sized for objects already added; addSnapshot grows a slot when
			// more objects are active.
			for (int j = 0; j < _numTotal; j++) {
				snapshot.positionData.Add (Vector3.zero);
				snapshot.rotationData.Add (Quaternion.identity);
				snapshot.alphaData.Add (1);
				snapshot.scaleData.Add (1);
			}
		}
		
	}

	
	
	private void setObjectAvailable (MGBaseObject obj)
	{
		obj.gameObject.SetActive (false);
	
		if (!_availableObjects.Contains (obj)) {
			_availableObjects.Add (obj);
			
		} else {
			Debug.LogError ("MGObjectPool setObjectAvailable > object is already available");
		}
	}

	
	/// <summary>
	/// Takes from the front while returns go to the end, so objects are reused in first-in
	/// first-out order; returns null when the list is empty, when the front entry was destroyed, or
	/// when it is not of type T.
	/// </summary>
	public T getAvailableObject <T> () where T : MGBaseObject
	{
		if (_availableObjects.Count > 0) {
			
			// If pooled object was destroyed remove it from the pool and return null
			if(_availableObjects[ 0 ] == null)
			{
				Debug.LogWarning("MGObjectPool getAvailableObject > pooled object was detroyed externally, removing entry from list");
				_availableObjects.RemoveAt(0);
				return null;
			}
			
			// Get from pool
			T obj = _availableObjects [0] as T;
			if (obj == null) {
				Debug.LogError ("MGObjectPool getAvailableObject > couldn't cast " + obj + " as specified type");
				return null;
			}
			// Move from available to active list
			_availableObjects.Remove (obj);
			_activeObjects.Add (obj);
			obj.gameObject.SetActive (true);
			// Consolidated initialization
			obj.refresh ();
			return obj;
				
		} else {
			Debug.LogWarning("MGObjectPool getAvailableObject > ran out of objects");
		}
		return null;	
	}
	
	// Move from active to end of the wait list	
	public void deactivateObject (MGBaseObject obj)
	{
		// An object not in the active list is ignored, so a second deactivation of the same object
		// does nothing.
		if (obj != null) {
			if (_activeObjects.Contains (obj)) {
				setObjectAvailable (obj);
				_activeObjects.Remove (obj);
			} 

		} else {
			Debug.LogError ("MGObjectPool deactivateObject > obj is null");
		}
	}
	
	
	public void clearPool ()
	{
		foreach (MGBaseObject obj in _activeObjects) {
			obj.isMemberOfObjectPool = false;
			obj.destruct ();
		}
		foreach (MGBaseObject obj in _availableObjects) {
			obj.isMemberOfObjectPool = false;
			obj.destruct ();
		}
		_activeObjects.Clear ();
		_availableObjects.Clear ();
		_allObjects.Clear ();
		_numTotal = 0;
	}



	
	
	

	
	public void addSnapshot ()
	{
		// Reuses the oldest slot: with slots A, B, C the order becomes B, C, A, and A is
		// overwritten.
		PoolSnapshot snapshot = _snapshots [0];
		_snapshots.RemoveAt (0);
		_snapshots.Add (snapshot);

		
		int index = 0;
		foreach (MGBaseObject obj in _activeObjects) {
			if (index >= snapshot.positionData.Count) {
				snapshot.positionData.Add (Vector3.zero);
				snapshot.rotationData.Add (Quaternion.identity);
				snapshot.alphaData.Add (1);
				snapshot.scaleData.Add (1);
			}
			snapshot.positionData [index] = obj.transform.position;
			snapshot.rotationData [index] = obj.transform.rotation;
			snapshot.alphaData [index] = obj.a;
			snapshot.scaleData [index] = obj.s;
		
			index ++;
		}
		// Entries past numActive keep old values and are skipped on restore.
		snapshot.numActive = index;
	}
	
	public void restoreSnapshotState (float inP)
	{
		// Maps the fraction onto slot indices: with 5 slots, 0.6 gives floor(2.4) = 2, 0 gives the
		// oldest and 1 the newest; out-of-range fractions are clamped.
		int index = (int)Mathf.Floor ((_snapshots.Count - 1) * inP);
		if (index < 0) {
			index = 0;
		}
		if (index > _snapshots.Count - 1) {
			index = _snapshots.Count - 1;
		}
		
		if (_snapshots.Count > index) {
			
			
			// Get snapshot
			PoolSnapshot snapshot = _snapshots [index];
			// Apply all values to each dot
			for (int i = 0; i < _allObjects.Count; i ++) {
				MGBaseObject obj = _allObjects [i];
				// The i-th object active at record time is applied to the i-th object in the
				// all-objects list; objects beyond the recorded count are hidden.
				if (snapshot.numActive > i && snapshot.positionData.Count > i) {
					
					obj.gameObject.SetActive(true);
					
					obj.transform.position = snapshot.positionData [i];
					obj.transform.rotation = snapshot.rotationData [i];
					obj.a = snapshot.alphaData [i];
					// Multiplying white by alpha scales all four channels, so alpha 0.5 gives
					// (0.5, 0.5, 0.5, 0.5).
					MGMeshUtil.setMeshColor (obj, Color.white * snapshot.alphaData [i], false, false);
					obj.s = snapshot.scaleData [i];
				} else {
					obj.gameObject.SetActive(false);
				}
			}

		}
		
	}
	
	
	
	
}
