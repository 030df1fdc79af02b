/*
 * Inspector component holding a framerate value and an autoDestruct flag, with a
 * setControlledObject entry point that takes an MGBaseObject.
 */
using UnityEngine;

public class MGAnimationControl : MonoBehaviour {

    public float framerate;
    public bool autoDestruct;


	void Start () {

    }

    public void setControlledObject(MGBaseObject obj)
    {

    }

	// Update is called once per frame
	void Update () {
	}
}
