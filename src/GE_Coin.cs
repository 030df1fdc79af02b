/*
 * Spins all coin models in step. The first coin updated in a frame rotates its model 4 degrees
 * about local z and publishes the result in static globalRotation, and every other coin that frame
 * copies it.
 */
using UnityEngine;
using ProgressBar.Demo;

public class GE_Coin : MGBaseObject
{
    public GameObject model;

    public static Quaternion globalRotation = Quaternion.identity;
    public static long lastTick = 0;

    void OnSpawned()
    {
        SetProperties();
    }

    void Start()
    {
        SetProperties();
    }

    public override void Update()
    {
        base.Update();
        if (Time.frameCount != lastTick)
        {
            lastTick = Time.frameCount;
            model.transform.Rotate(new Vector3(0f, 0f, 4f));
            globalRotation = model.transform.rotation;
        }
        else
        {
            model.transform.rotation = globalRotation;
        }
    }


    void SetProperties()
    {
        // Each spawn or Start also resets the shared rotation to this flat pose.
        model.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        globalRotation = model.transform.rotation;
    }
}
