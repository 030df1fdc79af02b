/*
 * Drives a traffic car forward along its own facing while the player's car is within a z window
 * around it, and only outside replay and pause.
 */
using UnityEngine;

public class GE_CivilianCar : MonoBehaviour
{

    public float speed = 6f;
    bool isDriving = false;

    private Vector3 startingScale;

    void Start()
    {
        startingScale = transform.localScale;
    }

    void Update()
    {
        if (GE_GameEngine.instance.activeCar != null &&
            GE_GameEngine.instance._currentMode != ENGINE_MODE.replay &&
            !GE_GameEngine.instance.isPaused)
        {
            float dist = transform.position.z - GE_GameEngine.instance.activeCar.z;
            // Moves only while it is under 150 units ahead of the player and less than 21 behind;
            // farther than 50 ahead, it travels at three quarters of speed.
            if (dist < 150 && dist > -21)
            {
                if (dist < 50)
                    transform.position += transform.forward * speed * MGTime.deltaTime;
                else
                    transform.position += transform.forward * (0.75f * speed) * MGTime.deltaTime;

                isDriving = true;
            }
            else
                isDriving = false;
        }

    }
}
