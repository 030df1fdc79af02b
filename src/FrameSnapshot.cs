/*
 * Holds one frame's camera, car and front-wheel pose values, tagged with a frame ID.
 */
using UnityEngine;

public class FrameSnapshot{
	
	public int frameID;
	
	public Vector3 camPosition;
	public Vector3 camTilt;
	public Vector3 camLookPoint;
	
	public Vector3 carPosition;
	public float carLean;
	public Quaternion carRotation;
	
	public Quaternion fWheelRotation;
}
