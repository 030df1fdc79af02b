using UnityEngine;

#region Camera Control
/** CHANGELOG 25/02/2014
 * ADDED: control for enabling/disabling fog on a per-camera basis
 **/
/** CHANGELOG 17/12/2013
 * ADDED: access to camera rendering functions for performing functions during OnPreRender/OnPostRender
 * 
 **/
// link this script to each additional camera which renders UI elements in your scene
// So, for example, if you have a 2D camera which is solely being used to render your UI and is overlayed on your 3D scene to create an alternate viewing perspective (or HUD) then use this.
public class MGCameraControl : MonoBehaviour
{
	private bool _previousFogState;
	public bool fogEnabled = true;
	
	/// <summary>
	/// Fog is a global render setting, so it is swapped in just before this camera draws and put
	/// back right after, leaving other cameras with the scene's own fog state.
	/// </summary>
	void OnPreRender()
	{
		_previousFogState = RenderSettings.fog;
		RenderSettings.fog = fogEnabled;
	}
	void OnPostRender()
	{
		// Restores the value captured in OnPreRender; that value is only valid after a pre-render
		// pass on this same camera.
		RenderSettings.fog = _previousFogState;
	}
}
#endregion
