/*
 * Bobs the object around its starting local Y by height × sin(real time × spd). Real time keeps it
 * moving even when timeScale is 0.
 */
using UnityEngine;

public class GE_UpDown : MonoBehaviour {

 	private float stin;
 	private float startingY; 	
		
	public float spd = 5.2f;
	public float height = 22f;
 

	void Start () { 
		startingY = transform.localPosition.y;
		
	}
	
	public void Update () {
		
		transform.localPosition = new Vector3( transform.localPosition.x, startingY + (height * stin), transform.localPosition.z);
				
		stin = Mathf.Sin(Time.realtimeSinceStartup * spd );
	}
}
