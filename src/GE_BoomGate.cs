/*
 * Raises each gate as the active car nears it along z. In Start, at most one live gate at a time
 * is picked at random to stay down instead: it disables its own Update and enables its renamed
 * trigger collider. OnDestroy then frees the shared static slot.
 */
using UnityEngine;

public class GE_BoomGate : MonoBehaviour
{
    public float upRotation = -90f;
    float _threshold = 50f;
    private static GE_BoomGate stayingDown;
    [SerializeField]
    private BoxCollider stayingDownCollider;

	void Start ()
    {
        if (!GE_GameSettings.hasHitBoomgate && stayingDown == null && Random.value < GE_GameSettings.boomGateChance)
        {
            stayingDown = this;
            this.enabled = false;
            stayingDownCollider.enabled = true;
            stayingDownCollider.name = "achievementwienertrigger";
        }
        else
        {
            stayingDownCollider.enabled = false;

        }
    }

    void Update()
    {
        if (GE_GameEngine.instance != null && GE_GameEngine.instance.activeCar != null)
        {
            float dist = Mathf.Abs(GE_GameEngine.instance.activeCar.z - transform.position.z);
            // Example: with the car 25 units away, pct is 0.5 and the gate sits at half of
            // upRotation. At the car it reaches the full upRotation, and 50 or more units away it
            // rests at 0 degrees.
            float pct = Mathf.Clamp(dist / _threshold, 0, 1f);
            transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, upRotation * (1f - pct)));
        }
    }

    void OnDestroy()
    {
        if (stayingDown == this)
            stayingDown = null;
    }

}
