/*
 * Relays collisions and trigger entries on this object to parentCar's collide and trigger methods.
 */
using UnityEngine;

public class GE_InvisCollider : MonoBehaviour
{
    public GE_PlayerCar parentCar = null;

	void Start ()
    {
	
	}

    void OnCollisionEnter(Collision col)
    {
        parentCar.collide(col);
    }

    void OnTriggerEnter(Collider other)
    {
        parentCar.trigger(other);
    } 
}
