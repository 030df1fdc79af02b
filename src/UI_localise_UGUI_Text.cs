/*
 * On Start, sets this object's Text font from FontManager.instance and its text from the Data.copy
 * entry stored under id.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_localise_UGUI_Text : MonoBehaviour {
	public	string 	id;
	public void Start(){
		Text 	t = gameObject.GetComponent<Text>();
				t.font = FontManager.instance.GetFont();
		  		t.text = Data.copy[id].copy;
	}
}
