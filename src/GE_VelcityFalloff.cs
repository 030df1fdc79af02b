/*
 * Moves the object by velocity each frame and shrinks velocity by falloff.
 */
using UnityEngine;

public class GE_VelcityFalloff : MonoBehaviour {
	public Vector3 velocity = Vector3.zero;
	public float falloff = 0.95f;

	private void Update () {
		transform.position += velocity;
		velocity *= falloff;
	}
}
