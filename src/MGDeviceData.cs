/*
 * Works out screen-size scale factors once in init from Screen.dpi and the resolution, and exposes
 * them as read-only static properties. Until init runs, each property returns its default: 1, 72
 * dpi, or not a tablet.
 */
using UnityEngine;

public class MGDeviceData
{

	#region properties
	public static float differenceFromNormalFormFactor {
		get
		{
			return _differenceFromNormalFormFactor;
		}
	}

	public static float inputMultiplier {
		get
		{
			return _inputMultiplier;
		}
	}

	public static float dpi {
		get
		{
			return _dpi;
		}
	}

	public static float deltaScale {
		get
		{
			return _deltaScale;
		}
	}
	public static float uiScale {
		get
		{
			return _uiScale;
		}
	}
	public static float spriteScale {
		get
		{
			return _spriteScale;
		}
	}

	public static bool isTablet {
		get
		{
			return _isTablet;
		}
	}

	private static float _uiScale = 1f;
	private static float _spriteScale = 1f;
	private static float _deltaScale = 1f;
	private static float _dpi = 72f;
	private static float _inputMultiplier = 1f;
	private static float _physicalSize = 0f;
	// Is screen size larger than 7'?
	public static bool _isTablet = false;
	private static float _differenceFromNormalFormFactor = 1f;
	#endregion

	#region public methods

	public static void init()
	{

		// Screen.dpi reports 0 when the device does not know its density, and 72 is used then.
		_dpi = Screen.dpi == 0 ? 72 : Screen.dpi;
		
		float x = (float)Screen.width / _dpi; 
		float y = (float)Screen.height / _dpi;
		
		_physicalSize = Mathf.Sqrt(Mathf.Pow(x,2) + Mathf.Pow(y,2));
		
		// The value is 4 inches divided by the diagonal. At 1920x1080 and 440 dpi the diagonal is
		// about 5.0 inches, giving about 0.8. It is capped at 1.5 for diagonals under about 2.67
		// inches.
		_uiScale = (1/(_physicalSize/4));
		_uiScale = (_uiScale > 1.5f) ? 1.5f : _uiScale;
		
		if(_dpi > 72)
			_deltaScale = 72  / _dpi;
		
		// This is integer division, so a width of 1000 gives 1, not 1.95.
		_differenceFromNormalFormFactor = Screen.width / 512;


					
		float screenPixels = Screen.width*Screen.width + Screen.height*Screen.height;
		screenPixels = Mathf.Sqrt(screenPixels);
		// The pixel diagonal divided by dpi equals _physicalSize, compared here with 7 inches.
		_isTablet = (screenPixels/_dpi > 7) ? true : false;
	}
	#endregion
}
