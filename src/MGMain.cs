/*
 * Builds a tree of prefab folders and turns it into C# source lines that declare one static string
 * per prefab, naming it by its folder chain and pointing it at its Resources path. MGMain also
 * drives the shared clock: each frame it runs the base system update and then MGTime.handleTime.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

/// <summary>
/// One folder node: its own prefab file names plus child folders keyed by name.
/// </summary>
public class PrefabDirectory{
    
    public string name;
    public Dictionary<string, PrefabDirectory> directories = new Dictionary<string, PrefabDirectory>();
    public List<string> prefabs = new List<string>();
}

public class MGMain : MGCoreSystem {

	private PrefabDirectory _rootDirectory;
	void Start () {
		init();
	}

    public void collectPrefabs(){
    }

    /// <summary>
    /// Recursive, appending to s: each prefab gives a field named from the folder chain joined by
    /// underscores, and a path under "Prefabs/". For example, root &gt; trackPieces &gt; forest
    /// holding "forestpiece_test.prefab" yields trackPieces_forest_forestpiece_test =
    /// "Prefabs/trackPieces/forest/forestpiece_test".
    /// </summary>
    void writePrefabLines( ref string s, PrefabDirectory pfd, string parentPrepend = "", string directoryPrepend = "" ){
        foreach ( string prefab in pfd.prefabs ){
            string newPrefab = prefab.Replace( ".prefab", string.Empty );
            s += "\tpublic static string " + parentPrepend + pfd.name + "_" + newPrefab + " = \"" + directoryPrepend+pfd.name+"/" + newPrefab + "\";\n";
        }

        foreach ( KeyValuePair<string, PrefabDirectory> dir in pfd.directories )
        {
            // A node named "root" adds nothing to the child's name prefix and starts the path with
            // "Prefabs/"; any other node adds its own name to both.
            writePrefabLines( ref s, dir.Value, parentPrepend + ((pfd.name != "root")?pfd.name+"_":string.Empty), directoryPrepend+((pfd.name != "root")?pfd.name+"/":"Prefabs/"));
        }
        s += "";
    }

    void processPrefabsInDirectory( DirectoryInfo dInfo, PrefabDirectory parentDirectory )
    {
        
    }


    /// <summary>
    /// Base update runs before the time step.
    /// </summary>
    public override void Update(){
        base.Update();
        MGTime.handleTime();
    }
}
