using UnityEngine;

/// <summary>
/// The rig node that MGCoreSystem.attachMGCamera wraps a camera in. The system parents the rig
/// under itself and the camera under the rig, both at zero local position, so moving the rig
/// moves the camera.
/// </summary>
public class MGCamera : MonoBehaviour
{
    /// <summary>
    /// Puts the rig at rest: no offset, turn or scale of its own, so the attached camera starts
    /// exactly in the frame of the system it is attached to.
    /// </summary>
    public void init()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
