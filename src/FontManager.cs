/*
 * Scene component that stores itself in the static instance during Awake and always returns the
 * Japanese font, whichever other fonts are assigned.
 */
using UnityEngine;

public class FontManager : MonoBehaviour {
	
	public	static	FontManager
					instance;
	public	Font 	Japanese,
					ChineseSimplified,
					Korean,
					Russian;
	
	private void Awake(){
		instance = this;
	}
	
	
	
	public Font GetFont(){
		return Japanese;
	}

	private void Update () {
		
		
	}
}
