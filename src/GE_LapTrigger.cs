/*
 * Sets crossedLap when a collider on the car layer enters. Any collider leaving clears it, and the
 * level reading it may clear it too.
 */
using UnityEngine;

public class GE_LapTrigger : MGBaseObject
{
    [HideInInspector]
    public bool crossedLap = false;

    void Awake()
    {
        crossedLap = false;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!crossedLap && collider.gameObject.layer == LayerMask.NameToLayer("car"))
        {
            crossedLap = true;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        crossedLap = false;
    }
}
