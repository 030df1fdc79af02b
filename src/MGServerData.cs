/*
 * Downloads a text file of "key:value" lines and stores each value as a string, and also as an int
 * and a float when it parses. Values go into this component's dictionaries and, unless the key is
 * in omitKeysFromLocalStorage, into MGLocalStorage. Awake publishes the singleton, and loadData
 * picks a platform suffix before starting the request coroutine. Until a load succeeds, the
 * getters read MGLocalStorage, so values saved on an earlier run act as the fallback. LoadFinished
 * fires after every attempt, whether it failed or not, and the WWW is disposed right after.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MGServerData : MonoBehaviour
{
	public static List<string> omitKeysFromLocalStorage = new List<string>();
	
	static MGServerData _instance;
	private string platform = "";
	
	public static MGServerData instance
	{
		get { return _instance; }
	}

	private Dictionary<string, string> _stringVals = new Dictionary<string, string>();
	private Dictionary<string, int> _intVals = new Dictionary<string, int>();
	private Dictionary<string, float> _floatVals = new Dictionary<string, float>();
	public static event Action<WWW> LoadFinished = delegate(WWW obj){};

	private bool _didLoad = false;
	public const string emptyVersion = "0.0.0.0";

	private void Awake()
	{
		_instance = this;
	}

	public void loadData(string url)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// The getters append this suffix to keys, so on Android a "speed_android" line
			// overrides a plain "speed" line.
			platform = "_android";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platform = "_iOS";
		}
		else if(Application.platform == RuntimePlatform.tvOS)
		{
			platform = "_tvOS";
		}
		else
		{
			platform = "";
		}
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}

	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;

		if(www.error == null)
		{
			_didLoad = true;

			string totalText = www.text;

			string[] keyVals = totalText.Split('\n');		// kvps are split by new line			

			int firstColon = -1;							// will become the index of the first colon (gives info about seperation of kvp)
			string[] splitKVP = new string[2];				

			foreach(string kvpStr in keyVals)
			{
				if(kvpStr.Length <= 1) continue; // line is empty?
				
				firstColon = kvpStr.IndexOf(':');

				if(firstColon != -1)
				{
					splitKVP[0] = kvpStr.Substring(0, firstColon);
					splitKVP[1] = kvpStr.Substring(firstColon+1);
					
					parseServerVal(splitKVP[0], splitKVP[1], !omitKeysFromLocalStorage.Contains(splitKVP[0]));
				}
				else
				{			
					Debug.LogError("### bad KVP structure in server data line: " + kvpStr);
				}
			}
		}
		else
		{
			Debug.LogWarning("### failed to load server data > error: " + www.error);
		}

		LoadFinished(www);
		www.Dispose();
	}

	void parseServerVal(string key, string val, bool storeLocal = true)
	{
		int intValue = 0;
		// "3" is stored as int, float and string. "2.5" is stored only as float and string. With
		// AllowThousands and the invariant culture, "1,000" becomes the float 1000 but is not an
		// int.
		if(int.TryParse(val, out intValue))
		{
			// The dictionaries keep the first value seen for a key, even across duplicate lines or
			// later loads, while MGLocalStorage receives every value, so it ends with the last
			// one.
			if(!_intVals.ContainsKey(key)) _intVals.Add(key, intValue);
			if(storeLocal) MGLocalStorage.setInt(key, intValue);
		}
		float floatValue = 0f;
		if(float.TryParse(val, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatValue))
		{
			if(!_floatVals.ContainsKey(key)) _floatVals.Add(key, floatValue);
			if(storeLocal) MGLocalStorage.setFloat(key, floatValue);
		}
		if (!_stringVals.ContainsKey(key)) _stringVals.Add(key, val);
		if(storeLocal) MGLocalStorage.setString(key, val);
	}

	public string getString(string key, string defaultVal = "", bool warnIfMissing = false)
	{
		if(!_didLoad)
		{
			return MGLocalStorage.getString(key, defaultVal);
		}
		// The platform-specific key is checked before the plain key, and the default is returned
		// only when neither exists.
		if (_stringVals.ContainsKey(key+platform))
		{
			Debug.Log (key+platform+": "+_stringVals[key+platform]);
			return _stringVals[key+platform];
		}
		else if (_stringVals.ContainsKey(key))
		{
			Debug.Log (key+": "+_stringVals[key]);
			return _stringVals[key];
		}
		else if (warnIfMissing) {
			Debug.LogWarning ("### MGServerData > string not found for key: " + key);
		}
		return defaultVal;
	}

	public int getInt(string key, int defaultVal = 0, bool warnIfMissing = false)
	{
		if(!_didLoad)
		{
			return MGLocalStorage.getInt(key, defaultVal);
		}
		if(_intVals.ContainsKey(key+platform))
		{
			return _intVals[key+platform];
		}
		else if(_intVals.ContainsKey(key))
		{
			return _intVals[key];
		}
		else if(warnIfMissing)
		{
			Debug.LogWarning("### MGServerData > int not found for key: " + key);
		}
		return defaultVal;
	}
	
	public float getFloat(string key, float defaultVal = 0f, bool warnIfMissing = false)
	{
		if(!_didLoad)
		{
			return MGLocalStorage.getFloat(key, defaultVal);
		}
		if(_floatVals.ContainsKey(key+platform))
		{
			return _floatVals[key+platform];
		}
		else if(_floatVals.ContainsKey(key))
		{
			return _floatVals[key];
		}
		else if(warnIfMissing)
		{
			Debug.LogWarning("### MGServerData > float not found for key: " + key);
		}
		return defaultVal;
	}
	
	public static bool IsVersionNewerOrEqual(string appVersion, string otherVersion, bool disregardBuildNumber = false)
	{
		// Empty input becomes "0", and a leading dot gets a zero prefix, so ".5" is compared as
		// "0.5".
		if(String.IsNullOrEmpty(appVersion) || appVersion[0] == '.')
		{
			appVersion = "0" + appVersion;
		}
		if(String.IsNullOrEmpty(otherVersion) || otherVersion[0] == '.')
		{
			otherVersion = "0" + otherVersion;
		}		
		string[] split1 = appVersion.Split('.');
		string[] split2 = otherVersion.Split('.');

		for(int i=0; i< (disregardBuildNumber ? split2.Length-1 : split2.Length); ++i)
		{
			if(i >= split1.Length)
			{
				// check for any nonzero digits if app version is shorter -> accept
				if(short.Parse(split2[i]) > 0)
				{
					return false;
				}
			}
			else if(short.Parse(split1[i]) > short.Parse(split2[i]))
			{
				return true;
			}
			else if(short.Parse(split1[i]) < short.Parse(split2[i]))
			{
				return false;
			}
		}
		// All compared parts are equal, so equal versions count as newer-or-equal.
		return true;
	}
}
