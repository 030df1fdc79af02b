using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every slot-bound key is stored in PlayerPrefs as the slot number followed by the key, e.g. slot
/// 2 and key "coins" become "2coins", and reads go through per-type caches.
/// </summary>
public class MGLocalStorage
{
	// OVERVIEW
	// the idea is to provide a layer ontop of the native local storage functions for accessing local save files
	// this provide the ability to load/save multiple game profile for multiple browser/solution/device support
	
	// REQUIRED STRINGS
	// slotEntryKeys
	// stringKeys
	// intKeys
	// floatKeys
	
	// the key to the currently selected save slot (should be an int)
	private static int _saveSlot = -1;
	
	// these are the variable entries which are actually stored
	private static List<string> 	_floatEntries = new List<string>();
	/// <summary>
	/// These lists mirror the comma-joined key lists saved under "floatKeys", "intKeys" and
	/// "stringKeys" so every stored key can be enumerated for export.
	/// </summary>
	private static List<string> 	_intEntries = new List<string>();
	private static List<string> 	_stringEntries = new List<string>();
	
	/// <summary>
	/// The caches hold values for the current slot only and must be cleared whenever the slot
	/// changes.
	/// </summary>
	private static Dictionary<string, string> 	_localStringCache = new Dictionary<string, string>();
	private static Dictionary<string, float> 	_localFloatCache = new Dictionary<string, float>();
	private static Dictionary<string, int> 		_localIntCache = new Dictionary<string, int>();
	
	///<summary>
	/// Delete All saved data in the current storage locaiton.
	///</summary>
	public static void deleteAll()
	{
		// This wipes every PlayerPrefs key, including all slots and the global values, not just
		// the current slot.
		PlayerPrefs.DeleteAll();
		_localStringCache.Clear();
		_localFloatCache.Clear();
		_localIntCache.Clear();
		
		_floatEntries.Clear();
		_intEntries.Clear();
		_stringEntries.Clear();
	}
	
	///<summary>
	/// Save all saved local data.
	///</summary>
	public static void saveAll()
	{
		PlayerPrefs.Save();
	}
	
	///<summary>
	///                                                         
	///
	///  Sets the current active save slot, pulling all available data from there.
	/// ____    
	/// </summary>
	public static void setSaveSlot(int inSlot)
	{
		// Clearing the caches forces the next reads to load from the new slot's PlayerPrefs keys;
		// the key lists are cleared too.
		_saveSlot = inSlot;
		_localStringCache.Clear();
		_localFloatCache.Clear();
		_localIntCache.Clear();
		_floatEntries.Clear();
		_intEntries.Clear();
		_stringEntries.Clear();
	}
	public static int getCurrentSaveSlot()
	{
		return _saveSlot;
	}
	
	///<summary>
	///                                                    
	///
	///  Erase all save slot this
	/// ____    
	/// </summary>
	public static void deleteCurrentSlot()
	{
		// The error is only logged; the method still runs and would act on keys prefixed with
		// "-1".
		if(_saveSlot == -1)
			Debug.LogError("> no save slot set");
	
		// Reads the float, int and string key lists; an empty value splits into one empty key, which
		// deletes the key equal to the bare slot prefix.
		string indeterminateKeys = getString("floatKeys", string.Empty) + "," + getString("intKeys", string.Empty) + "," + getString("stringKeys", string.Empty);
		string[] keys = indeterminateKeys.Split(',');
		
		for(int i = 0; i < keys.Length; i++)
		{
			if(keys[i] != "slotEntryKeys")
				PlayerPrefs.DeleteKey(_saveSlot.ToString() + keys[i]);
		}
		
		// The key lists are emptied through setString, so they stay as empty entries in this slot
		// rather than being deleted.
		setString("floatKeys", string.Empty);
		setString("intKeys", string.Empty);
		setString("stringKeys", string.Empty);
		
		_floatEntries.Clear();
		_intEntries.Clear();
		_stringEntries.Clear();
		_localStringCache.Clear();
		_localFloatCache.Clear();
		_localIntCache.Clear();
	}
	
	///<summary>
	///          
	///
	/// precache all save data for faster upload to cloud
	///	____    
	/// </summary>
	public static void precacheValueKeys()
	{
		// Splitting an empty list yields one empty string, so an empty key can end up in the entry
		// lists.
		string keysData = getString("floatKeys",  string.Empty);
		string[] keys = keysData.Split(',');
		foreach(string key in keys)
		{
			if(!_floatEntries.Contains(key)) _floatEntries.Add(key);
		}
		
		keysData = getString("intKeys",  string.Empty);
		keys = keysData.Split(',');
		foreach(string key in keys)
		{
			if(!_intEntries.Contains(key)) _intEntries.Add(key);
		}
		
		keysData = getString("stringKeys",  string.Empty);
		keys = keysData.Split(',');
		foreach(string key in keys)
		{
			if(!_stringEntries.Contains(key)) _stringEntries.Add(key);
		}
	}
	
	///<summary>
	///          
	///
	/// gets a list of all stored float variables
	///	____    
	/// </summary>
	public static List<string> getFloatKeys()
	{
		if(_saveSlot == -1)
			Debug.LogError("> no save slot set");
			
		string keysData = getString("floatKeys",  string.Empty);
		string[] keys = keysData.Split(',');
		for(int i = 0; i < keys.Length; i++)
		{
			// The returned list is the live internal list, so a caller that edits it changes what
			// this class believes is stored.
			if(keys[i] != "floatKeys" && !_floatEntries.Contains(keys[i])) _floatEntries.Add(keys[i]);
		}
		return _floatEntries;
	}
	
	///<summary>
	///          
	///
	/// gets a list of all stored int variables
	///	____    
	/// </summary>
	public static List<string> getIntKeys()
	{
		if(_saveSlot == -1)
			Debug.LogError("> no save slot set");
			
		string keysData = getString("intKeys",  string.Empty);
		string[] keys = keysData.Split(',');
		for(int i = 0; i < keys.Length; i++)
		{
			if(keys[i] != "intKeys" && !_intEntries.Contains(keys[i])) _intEntries.Add(keys[i]);
		}
		return _intEntries;
	}
	
	///<summary>
	///          
	///
	/// gets a list of all stored string variables
	///	____    
	/// </summary>
	public static List<string> getStringKeys()
	{
		if(_saveSlot == -1)
			Debug.LogError("> no save slot set");
			
		string keysData = getString("stringKeys",  string.Empty);
		string[] keys = keysData.Split(',');
		for(int i = 0; i < keys.Length; i++)
		{
			if(keys[i] != "stringKeys" && !_stringEntries.Contains(keys[i])) _stringEntries.Add(keys[i]);
		}
		return _stringEntries;
	}
	
	///<summary>
	///          
	///
	/// checkKeyEntry
	///	____    
	/// </summary>
	public static void addFloatEntry(string inKey)
	{
		// Rejects the call with no slot so the key list is never written under the "-1" prefix.
		if(_saveSlot == -1)
		{
			Debug.LogError("checkKeyEntry > no save slot set / failed to add entry key");
			return;
		}
		if(!_floatEntries.Contains(inKey))
		{
			_floatEntries.Add(inKey);
			// Appends to the comma-joined list, adding a comma only when the list already has
			// entries, e.g. "a" plus "b" gives "a,b"; a key holding a comma would split into two
			// on read.
			string keysData = getString("floatKeys",  string.Empty);
			if(keysData.Length > 0) keysData += ",";
			keysData += inKey;
			setString("floatKeys", keysData);
		}
	}
	
	///<summary>
	///          
	///
	/// checkKeyEntry
	///	____    
	/// </summary>
	public static void addIntEntry(string inKey)
	{
		if(_saveSlot == -1)
		{
			Debug.LogError("checkKeyEntry > no save slot set / failed to add entry key");
			return ;
		}
		if(!_intEntries.Contains(inKey))
		{
			_intEntries.Add(inKey);
			string keysData = getString("intKeys",  string.Empty);
			if(keysData.Length > 0) keysData += ",";
			keysData += inKey;
			setString("intKeys", keysData);
		}
	}
	
	///<summary>
	///          
	///
	/// checkKeyEntry
	///	____    
	/// </summary>
	public static void addStringEntry(string inKey)
	{
		if(_saveSlot == -1)
		{
			Debug.LogError("checkKeyEntry > no save slot set / failed to add entry key");
			return;
		}
		if(!_stringEntries.Contains(inKey))
		{
			_stringEntries.Add(inKey);
			// setString calls this method again for "stringKeys" itself, so that name is added to
			// its own list once; getStringKeys filters it back out.
			string keysData = getString("stringKeys",  string.Empty);
			if(keysData.Length > 0) keysData += ",";
			keysData += inKey;
			setString("stringKeys", keysData);
		}
	}
	
	///<summary>
	///                                                             
	/// 
	///  Stores a float value with the given identifier into your saved data. This value will then be cached and saved locally.
	/// ____
	/// </summary>
	public static void setFloat(string inKey, float inVal)
	{
		if(_saveSlot == -1) // no slot set
		{
			Debug.LogError("> no save slot set");
			return ;
		}
		// ':' separates key from value in the cloud blob, so it is stripped from every key; "a:b"
		// and "ab" refer to the same value.
		if(inKey.Contains(":")) inKey = inKey.Replace(":", string.Empty);
		
		
		addFloatEntry(inKey); // use for export of all float keys to CloudKit
		
		if(!_localFloatCache.ContainsKey(inKey))
		{
			_localFloatCache.Add(inKey, inVal);
		}
		else
		{
			_localFloatCache[inKey] = inVal;
		}
		// The value is only queued in PlayerPrefs here and reaches disk when saveAll or Unity
		// flushes it.
		PlayerPrefs.SetFloat(_saveSlot.ToString() + inKey, inVal);
	}
	
	///<summary>
	///                                                             
	/// 
	///  Stores a int value with the given identifier into your saved data. This value will then be cached and saved locally.
	/// ____
	/// </summary>
	public static void setInt(string inKey, int inVal)
	{
		if(_saveSlot == -1) // no slot set
		{
			Debug.LogError("> no save slot set");
			return ;
		}
		if(inKey.Contains(":")) inKey = inKey.Replace(":", string.Empty);
		
		addIntEntry(inKey);
		if(!_localIntCache.ContainsKey(inKey))
		{
			_localIntCache.Add(inKey, inVal);
		}
		else
		{
			_localIntCache[inKey] = inVal;
		}
		PlayerPrefs.SetInt(_saveSlot.ToString() + inKey, inVal);
	}
	
	///<summary>
	///                                                             
	/// 
	///  Stores a string value with the given identifier into your saved data. This value will then be cached and saved locally.
	/// ____
	/// </summary>
	public static void setString(string inKey, string inVal)
	{
		if(_saveSlot == -1) // no slot set
		{
			Debug.LogError("> no save slot set");
			return ;
		}
		if(inKey.Contains(":")) inKey = inKey.Replace(":", string.Empty);

		addStringEntry(inKey);
		if(!_localStringCache.ContainsKey(inKey))
		{
			_localStringCache.Add(inKey, inVal);
		}
		else
		{
			_localStringCache[inKey] = inVal;
		}
		
		PlayerPrefs.SetString(_saveSlot.ToString() + inKey, inVal);
	}

	///<summary>
	///                                                             
	/// 
	///  Returns a stored int value at the given identifier within the current local save slot. If it has not been cached previously, we will cache it the first time it is accessed.
	/// ____
	/// </summary>
	public static int getInt(string inKey, int defaultValue = 0)
	{
		if(_saveSlot == -1) // no slot set
			Debug.LogError("> no save slot set");
		if(inKey.Contains(":")) inKey = inKey.Replace(":", string.Empty);
			
		// The default is cached along with real values, so a later call with a different default
		// still returns the first one.
		if(!_localIntCache.ContainsKey(inKey)) // not in cahee, cache it.
			_localIntCache.Add(inKey, PlayerPrefs.GetInt(_saveSlot.ToString() + inKey, defaultValue));
		return _localIntCache[inKey];
	}

	///<summary>
	///                                                             
	/// 
	///  Returns a stored float value at the given identifier within the current local save slot. If it has not been cached previously, we will cache it the first time it is accessed.
	/// ____
	/// </summary>
	public static float getFloat(string inKey, float defaultValue = 0f)
	{
		if(_saveSlot == -1) // no slot set
			Debug.LogError("> no save slot set");
		if(inKey.Contains(":")) inKey = inKey.Replace(":", string.Empty);
			
		if(!_localFloatCache.ContainsKey(inKey)) // not in cahee, cache it.
			_localFloatCache.Add(inKey, PlayerPrefs.GetFloat(_saveSlot.ToString() + inKey, defaultValue));
		return _localFloatCache[inKey];
	}

	///<summary>
	///                                                             
	/// 
	///  Returns a stored float string at the given identifier within the current local save slot. If it has not been cached previously, we will cache it the first time it is accessed.
	/// ____
	/// </summary>
	public static string getString(string inKey, string defaultVal = "")
	{
		if(_saveSlot == -1) // no slot set
			Debug.LogError("> no save slot set");
		if(inKey.Contains(":")) inKey = inKey.Replace(":", string.Empty);
		
		if(!_localStringCache.ContainsKey(inKey)) // not in cahee, cache it.
			_localStringCache.Add(inKey, PlayerPrefs.GetString(_saveSlot.ToString() + inKey,defaultVal));
		return _localStringCache[inKey];
	}
	
	
	///<summary>
	///                                                             
	/// 
	///  Sets a stored float value with with a global identifier (not tied to the save slot). Not cached, accessed directly by PlayerPrefs. Use very sparingly as these types of data can be overwritten if two different games use the package.
	/// ____
	/// </summary>
	public static void setGlobalFloat(string inKey, float inVal)
	{
		// Global keys carry no slot prefix and bypass the caches, so they survive slot changes and
		// deleteCurrentSlot but not deleteAll.
		PlayerPrefs.SetFloat(inKey, inVal);
	}
	
	///<summary>
	///                                                             
	/// 
	///  Gets a stored float value with with a global identifier (not tied to the save slot). Not cached, accessed directly by PlayerPrefs. Use very sparingly as these types of data can be overwritten if two different games use the package.
	/// ____
	/// </summary>
	public static float getGlobalFloat(string inKey,float defaultValue = 0f)
	{
		return PlayerPrefs.GetFloat(inKey, defaultValue);
	}
	
	///<summary>
	///                                                             
	/// 
	///  Sets a stored int value with with a global identifier (not tied to the save slot). Not cached, accessed directly by PlayerPrefs. Use very sparingly as these types of data can be overwritten if two different games use the package.
	/// ____
	/// </summary>
	public static void setGlobalInt(string inKey, int inVal)
	{
		PlayerPrefs.SetInt(inKey, inVal);
	}
	
	///<summary>
	///                                                             
	/// 
	///  Gets a stored int value with with a global identifier (not tied to the save slot). Not cached, accessed directly by PlayerPrefs. Use very sparingly as these types of data can be overwritten if two different games use the package.
	/// ____
	/// </summary>
	public static int getGlobalInt(string inKey, int defaultValue = 0)
	{
		
		return PlayerPrefs.GetInt(inKey, defaultValue);
	}
	
	///<summary>
	///                                                             
	/// 
	///  Sets a stored string value with with a global identifier (not tied to the save slot). Not cached, accessed directly by PlayerPrefs. Use very sparingly as these types of data can be overwritten if two different games use the package.
	/// ____
	/// </summary>
	public static void setGlobalString(string inKey, string inVal)
	{
		PlayerPrefs.SetString(inKey, inVal);
	}

	///<summary>
	///                                                             
	/// 
	///  Gets a stored stting value with with a global identifier (not tied to the save slot). Not cached, accessed directly by PlayerPrefs. Use very sparingly as these types of data can be overwritten if two different games use the package.
	/// ____
	/// </summary>
	public static string getGlobalString(string inKey, string defaultValue = "")
	{
		return PlayerPrefs.GetString(inKey, defaultValue);
	}
}
