/*
 * On any collision more than one second after Awake, calls Explode on the ragdoll above it.
 */
using UnityEngine;

public class GE_RagdollCollisionListener : MonoBehaviour
{
	private GE_Ragdoll ragdoll;
	private float startTime = -1f;
	
	private void Awake()
	{
		this.startTime = Time.time;
		this.ragdoll = this.transform.root.GetComponentInParent<GE_Ragdoll>();
	}
	private void OnCollisionEnter(Collision other)
	{
		if (Time.time - this.startTime > 1f)
		{
			this.ragdoll.Explode();
		}
	}
}
