using UnityEngine;

/// <summary>
/// Empty component; Unity still calls Start and Update on it while it is enabled.
/// </summary>
public class UIO_Notification : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
