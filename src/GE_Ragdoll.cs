/*
 * Ragdoll that interpolates all its child rigidbodies and, if a coin flip at Awake allows it,
 * comes apart by setting the break force of every character joint to zero.
 */
using UnityEngine;

public class GE_Ragdoll : MGBaseObject
{
	public static float crashForce_forward = 10000f;
	public static float crashForce_up = 12000f;
	public static float crashForce_torque = 13230f;
	public Rigidbody chestRoot;
	public Rigidbody headRoot;
	[HideInInspector]
	public bool hasExploded;
	protected bool canExplode = true;
	
	private void Awake()
	{
		foreach (Rigidbody item in base.GetComponentsInChildren<Rigidbody>())
		{
			item.interpolation = RigidbodyInterpolation.Interpolate;
		}
		
		// About half of ragdolls can explode; the choice is fixed at Awake.
		canExplode = (Random.value > 0.5f);
	}

	public void Explode()
	{
		if (!canExplode) {
			return;
		}

		foreach (var thing in this.gameObject.GetComponentsInChildren<CharacterJoint>()) {
			thing.breakForce = 0f;
		}

		hasExploded = true;
	}
}
