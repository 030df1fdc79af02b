/*
 * Glyph table for one font keyed by character id, with kerning amounts, line height and the glyph
 * y-offset spread that MGBitmapFontLoader fills in while loading.
 */
using UnityEngine;
using System.Collections.Generic;
public class MGFontSheet {
	
	public Dictionary<int,MGBitmapFontCharacter> 	FontDictionary	{	get;	set;	}
	private	Dictionary<int,float> 				KerningPairs;
	public	float							LineHeight	{	get;	set;	}
	public	float							CharacterHeightDifference{	get;	set;	}
	
	public MGFontSheet()
	{
		FontDictionary = new Dictionary<int,MGBitmapFontCharacter>();
		KerningPairs = new Dictionary<int, float>();
		// -1 marks a line height that the font description never supplied.
		LineHeight = -1;
		CharacterHeightDifference = 0;
	}
	
	public MGFontSheet(Dictionary<int,MGBitmapFontCharacter> inDictionary, float inHeight, float inHeightDifference)
	{
		FontDictionary = inDictionary;
		KerningPairs = new Dictionary<int, float>();
		LineHeight  = inHeight;
		CharacterHeightDifference = inHeightDifference;
	}
	
	public MGBitmapFontCharacter this[int i] {
		get {return FontDictionary[i];}
		set {FontDictionary[i] = value;}
	}
	
	public bool ContainsKey(int key)
	{
		return FontDictionary.ContainsKey(key);
	}
	
	/// <summary>
	/// Pairs are packed as kc1*1000+kc2, e.g. (65, 86) → 65086; keys stay distinct only while
	/// second ids are below 1000, since (1, 1065) and (2, 65) both give 2065.
	/// </summary>
	public void AddKerningPair(int kc1, int kc2, float val)
	{
		KerningPairs[kc1*1000+kc2] = val;
	}
	
	/// <summary>
	/// Uses the same packing as AddKerningPair and returns 0 for a pair that was never added.
	/// </summary>
	public float GetKerning(int kc1, int kc2)
	{
		if(KerningPairs.ContainsKey(kc1*1000+kc2))
			return KerningPairs[kc1*1000+kc2];
		return 0;
	}
}
