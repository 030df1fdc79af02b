/// <summary>
/// Static Resources path for a prefab, named by its folder chain.
/// </summary>
public class PrefabTable {
	public PrefabTable(){
	}

	public static string trackPieces_forest_forestpiece_test = "Prefabs/trackPieces/forest/forestpiece_test";
}
