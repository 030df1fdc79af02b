/*
 * Holds static entry points for syncing MGLocalStorage data with a cloud store, plus a text format
 * that packs all local values into one string and unpacks them again. compileKVPSuperCluster
 * writes three sections in a fixed order (floats, ints, strings) joined by "_tCluster_", with each
 * entry written as "key:value" and entries separated by "-v-". decodeKVPSuperCluster splits a
 * string in that same order and writes each parsed value back through MGLocalStorage. The flag set
 * by UpdateAllLocalDataFromCloud decides whether decoded numbers may only raise local values.
 */
using UnityEngine;

public class MGCloudSave
{
	public static event System.Action CloudDataLoaded = delegate {};

	static bool _isInitialized = false;

	public static void Initialize()
	{
	}

	public static bool IsAvailable { get { return false; } }
	public static void SyncLocalDataToCloud()
	{
		if(!_isInitialized)
		{
			Debug.LogWarning("Cloud connection not initialized");
			return;
		}
	}
	/// <summary>
	/// When true, decoding writes a float or int only if it is greater than the local value, so a
	/// local 5 with a cloud 3 stays 5. Strings are always written.
	/// </summary>
	static bool _onlyOverrideFromHigherValues = true;
	public static void UpdateAllLocalDataFromCloud(bool takeHigherValuesOnly = true)
	{
		_onlyOverrideFromHigherValues = takeHigherValuesOnly;
		Debug.Log("--- UpdateAllLocalDataFromCloud()");
	}
	#region Private Methods


	static string compileKVPSuperCluster()
	{
		string kvpDataA = string.Empty;
		int entriesWritten = 0;

		foreach(string key in MGLocalStorage.getFloatKeys())
		{	
			float kVal = MGLocalStorage.getFloat(key, 0f);
			// The first entry of each section has no leading separator, so entriesWritten counts
			// entries already written.
			kvpDataA += ((entriesWritten <= 0) ? string.Empty : "-v-") + key + ":" + kVal;	
			entriesWritten++;	
		}
		kvpDataA += "_tCluster_";
		entriesWritten = 0;
		foreach(string key in MGLocalStorage.getIntKeys())
		{			
			int kVal = MGLocalStorage.getInt(key, 0);
			kvpDataA += ((entriesWritten <= 0) ? string.Empty : "-v-") + key + ":" + kVal;
			entriesWritten++;
		}
		kvpDataA += "_tCluster_";
		entriesWritten = 0;
		foreach(string key in MGLocalStorage.getStringKeys())
		{
			// MGLocalStorage keeps its key lists as string entries under these names, so they are
			// skipped to keep the bookkeeping out of the packed data.
			if(key == "floatKeys" || key == "intKeys" || key == "stringKeys") continue;
			string kVal = MGLocalStorage.getString(key, string.Empty);
			kvpDataA += ((entriesWritten <= 0) ? string.Empty : "-v-") + key + ":" + kVal;
			entriesWritten++;
		}
		return kvpDataA;
	}
	
	static void decodeKVPSuperCluster(string kvpCluster)
	{
		//float, int, string

		string[] clusters = {"_tCluster_"};
		string[] values = {"-v-"};
		
		// Slot order must match the compile order: float, then int, then string. Input with no
		// "_tCluster_" gives a single slot, which is read as floats only.
		string[] slots = kvpCluster.Split (clusters, System.StringSplitOptions.None);
		if(slots.Length > 0)
		{
			string[] vals = slots[0].Split (values, System.StringSplitOptions.None);
			foreach (string kvpChunk in vals)
			{
				string[] kvp = kvpChunk.Split(':');
				// An empty section splits into one empty chunk with no colon, which takes the
				// error branch below.
				if(kvp.Length > 1)
				{
					float floatValue = 0f;
					if(float.TryParse(kvp[1], out floatValue))
					{
						if(!_onlyOverrideFromHigherValues || floatValue > MGLocalStorage.getFloat(kvp[0], 0f))
							MGLocalStorage.setFloat(kvp[0], floatValue);
					}
				}
				else
				{
					Debug.LogError("bad KVP format > kvpChunk: " + kvpChunk);
				}
			}
		}
		if(slots.Length > 1)
		{
			string[] vals = slots[1].Split (values, System.StringSplitOptions.None);
			
			foreach (string kvpChunk in vals)
			{
				string[] kvp = kvpChunk.Split(':');
				if(kvp.Length > 1)
				{
					int intValue = 0;
					if(int.TryParse(kvp[1], out intValue))
					{
						if(!_onlyOverrideFromHigherValues || intValue > MGLocalStorage.getInt(kvp[0], 0))
							MGLocalStorage.setInt(kvp[0], intValue);
					}
				}
				else
				{
					Debug.LogError("bad KVP format > kvpChunk: " + kvpChunk);
				}
			}
		}
		if(slots.Length > 2)
		{
			string[] vals = slots[2].Split (values, System.StringSplitOptions.None);
			
			foreach (string kvpChunk in vals)
			{
				string[] kvp = kvpChunk.Split(':');
				if(kvp.Length > 1)
				{
					// Only the text between the first and second colon is stored, so a string
					// value containing ':' keeps just its first part.
					MGLocalStorage.setString(kvp[0], kvp[1]);
				}
				else
				{
					Debug.LogError("bad KVP format > kvpChunk: " + kvpChunk);
				}
			}
		}
	}

	
	#endregion
}
