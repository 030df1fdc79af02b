using UnityEngine;

using System;
public class MGUIInteraction {

	/// <summary>
	/// Touch phases. The "Outside" phases happen away from the collider. "all" matches any phase.
	/// </summary>
	public enum interactionPhase {
		none,
		down,
		downOutside,
		up,
		upOutside,
		move,
		moveOutside,
		all
	};

	public interactionPhase currentPhase;
	public interactionPhase triggerPhase;
	public bool canFallThrough;

	public MonoBehaviour sourceObject;		// parent object.
	public Action<MGUIInteraction> methodCall;			// delegate function.
	public string methodInvoke = string.Empty;	// string name of method.
	public int intVal;						// integer passed.
	public string stringVal = string.Empty;	// string passed.
	
	public MGBaseObject parentObj;			// avatar object.

	public Vector3 touchPosition;			// last phase position for "touch" InputManager input.
	public Vector3 deltaTouchPosition;		// changed in position for the last frame.
	/// <summary>
	/// A value of -1 means no touch is bound.
	/// </summary>
	public int touchID = -1; 				// ID of touch from "touch" InputManager input.
	
	public BoxCollider collider;
}
