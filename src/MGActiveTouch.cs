/*
 * Component holding a touch position and whether an input control has taken it.
 */
using UnityEngine;

public class MGActiveTouch : MonoBehaviour {
	
	public float x = 0f;
	public float y = 0f;
	
	public bool engagedWithInputControl = false;
	
}
