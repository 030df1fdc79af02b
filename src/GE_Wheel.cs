/*
 * Wheel contact state: grounded is true only while gval is positive.
 */
using UnityEngine;

public class GE_Wheel : MonoBehaviour {
	public float gval = -1f;

	private void Start () 
	{
	}
	
	public bool grounded
	{
		get {return gval > 0;}
	}
}
