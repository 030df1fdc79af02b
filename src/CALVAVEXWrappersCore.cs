/*
 * Lazily creates one hidden GameObject that survives scene loads and returns one component of each
 * requested type on it, so every wrapper shares a single host. It also holds the global LogLevel
 * threshold that callers compare against before logging.
 */
using UnityEngine;

//--------------------------------------------------------------------------

public class CALVAVEXWrappersCore : MonoBehaviour 
{
	[HideInInspector]
	public static CALVAVEXWrappersCore Instance = null;
	
	[HideInInspector]
	public static GameObject container = null;

	//--------------------------------------------------------------------------

	public static T CreateComponentInstance<T>() where T : MonoBehaviour
	{
		// The host is built only on the first call; later calls reuse it, and Instance is set
		// alongside it.
		if(container == null)
		{
			container = new GameObject("CALVAVEXWrappersCore");
			DontDestroyOnLoad (container);
			container.hideFlags = HideFlags.HideAndDontSave;
			Instance = container.AddComponent<CALVAVEXWrappersCore>();
		}
			
		// An existing component of type T is reused, so repeated calls for the same type return
		// the same instance instead of stacking duplicates.
		T wrapperObject = container.GetComponent<T>();

		if(wrapperObject == null)
		{
			wrapperObject = container.AddComponent<T>();
		}

		return wrapperObject;
	}

	//--------------------------------------------------------------------------
	
	public static LogLevel LogLevel = LogLevel.All;

	//--------------------------------------------------------------------------

}
