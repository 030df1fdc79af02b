using UnityEngine;

/// <summary>
/// Billboard that faces the game camera each frame when one exists.
/// </summary>
public class GE_LookAtCamera : MonoBehaviour
{

	void Start ()
    {
	
	}

	void Update ()
    {
        if (GE_GameEngine.instance != null && GE_GameEngine.instance.gameCamera != null)
        {
            this.transform.LookAt(GE_GameEngine.instance.gameCamera.transform);
        }
    }
}
