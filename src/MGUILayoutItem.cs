using UnityEngine;

/// <summary>
/// Layout target: either an MGBaseObject or a plain GameObject.
/// </summary>
public class MGUILayoutItem {

	// if use as imagables.
	public MGBaseObject layoutTarget;

	// can also use GameObjects.
	public GameObject snapTarget;

	public Vector3 tPosition = Vector3.zero;
	public Vector3 tRotation = Vector3.one;
	public Vector3 tScale = Vector3.one;
	public bool snapToWorldSpace = true;
}
