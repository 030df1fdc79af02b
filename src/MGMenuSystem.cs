/*
 * Menu system that records itself as the static instance when initialised, then runs the shared
 * core-system setup.
 */
using UnityEngine;

public class MGMenuSystem : MGCoreSystem {
	private static MGMenuSystem _instance;

	public static MGMenuSystem instance{
		get{
			return _instance;
		}
	}



	/// <summary>
	/// instance stays null until this runs, and a later init on another object replaces it.
	/// </summary>
	public override void init(){
		_instance = this;
		base.init ();
	}
}
