/*
 * Each LateUpdate copies the game camera's local yaw onto this object, with pitch and roll set to
 * zero. It does nothing while the engine instance or its camera is null.
 */
using UnityEngine;

public class GE_Billboard : MonoBehaviour {
	
	void LateUpdate () {

        if (GE_GameEngine.instance != null && GE_GameEngine.instance.gameCamera != null)
        {
            Vector3 rotation = new Vector3(0, GE_GameEngine.instance.gameCamera.transform.localEulerAngles.y, 0);
            transform.localEulerAngles = rotation;
        }

	}
}
