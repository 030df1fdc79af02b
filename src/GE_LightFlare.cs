/*
 * Each LateUpdate, keeps a flare placed between its anchor and the game camera: it moves
 * projectionDist units from the anchor toward the camera, faces the camera, and optionally tilts
 * and scales its inner object. The anchor is worldAnchor when set; otherwise it is the live
 * position when useLocalPosition is true, or else the world position saved in Start. Beyond 250
 * units, the inner object can be hidden.
 */
using UnityEngine;

public class GE_LightFlare : MonoBehaviour
{
    public GameObject inner;
    public GameObject worldAnchor;
    Vector3 _startPos = Vector3.zero;
    Vector3 _startPosLocal = Vector3.zero;
    public bool useLocalPosition = false;
    public float projectionDist = 2.5f;
    public bool variableScaleByCameraDistance = true;
    public bool rotateInnerForLensEffect = true;
    public bool useDistanceBasedDeactivation = true;

	void Start ()
    {
        _startPos = transform.position;
        _startPosLocal = transform.localPosition;
    }

    void LateUpdate()
    {
        if (GE_GameEngine.instance != null)
        {
            float MAX_FLARE_DIST = 250f;

            Vector3 playerVector = Vector3.zero;

            if (worldAnchor != null)
            {
                playerVector = GE_GameEngine.instance.gameCamera.transform.position - worldAnchor.transform.position;
            }
            else if (useLocalPosition)
            {
                playerVector = GE_GameEngine.instance.gameCamera.transform.position - transform.position;
            }
            else
            {
                playerVector = GE_GameEngine.instance.gameCamera.transform.position - _startPos;
            }

            // Compares squared lengths to avoid a square root; 250 squared is 62500.
            if (playerVector.sqrMagnitude < MAX_FLARE_DIST * MAX_FLARE_DIST)
            {
                if (useDistanceBasedDeactivation)
                {
                    // When useDistanceBasedDeactivation is false, inner's active state is left
                    // untouched here and below.
                    inner.SetActive(true);
                }
                if (worldAnchor != null)
                {
                    transform.position = worldAnchor.transform.position + playerVector.normalized * projectionDist;
                }
                else if(useLocalPosition)
                {
                    transform.localPosition = _startPosLocal + playerVector.normalized * projectionDist;
                }
                else
                {
                    transform.position = _startPos + playerVector.normalized * projectionDist;
                }
                transform.LookAt(GE_GameEngine.instance.gameCamera.transform);

                if (rotateInnerForLensEffect)
                {
                    // Maps forwardCamDP linearly onto a roll about local z: 0 gives -35 degrees
                    // and 1 gives +35 degrees.
                    inner.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, GE_GameEngine.instance.forwardCamDP * 70f - 35f));
                }

                if (variableScaleByCameraDistance)
                {
                    // Example: at 125 units, linear is 15625/62500 = 0.25, so scale is 0.75 and
                    // inner's localScale becomes 1.5. The falloff follows squared distance, not
                    // distance.
                    float linear = playerVector.sqrMagnitude / (MAX_FLARE_DIST * MAX_FLARE_DIST);
                    float scale = Mathf.Clamp(1f - linear, 0, 1f);
                    inner.transform.localScale = Vector3.one * 2 * scale;
                }
            }
            else
            {
                if (useDistanceBasedDeactivation)
                {
                    inner.SetActive(false);
                }
            }
        }
    }
}
