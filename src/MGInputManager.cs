/*
 * Reads analogue sticks through Unity's Input axes, addressing each axis by a prefix plus a name,
 * and keeps four static flags that callers set to mark controllers 1 to 4 as taken. Both queries
 * build the axis names the same way, so a prefix such as a per-controller string selects which pad
 * is read.
 */
using UnityEngine;

public class MGInputManager : MonoBehaviour {

	/// <summary>
	/// Static flags shared by every caller; nothing in this class sets or reads them.
	/// </summary>
	public static bool controller_1_claimed = false;
	public static bool controller_2_claimed = false;
	public static bool controller_3_claimed = false;
	public static bool controller_4_claimed = false;
	
	/// <summary>
	/// Horizontal axis goes to x and vertical to y, with z zero; each axis name must exist in
	/// Unity's input settings or GetAxis throws.
	/// </summary>
	public static Vector3 getStickVector( string inputPrefix, string inputNameH, string inputNameV ){

		return new Vector3( Input.GetAxis( inputPrefix+inputNameH ), Input.GetAxis( inputPrefix+inputNameV ), 0f );
	}
	
	/// <summary>
	/// Reads the same two axes as getStickVector and passes that vector, with the origin as the
	/// other point, to MathLib.getXYVec3DiffRadians.
	/// </summary>
	public static float getStickRadians( string inputPrefix, string inputNameH, string inputNameV ){
		return MathLib.getXYVec3DiffRadians( Vector3.zero, new Vector3( Input.GetAxis( inputPrefix+inputNameH ), Input.GetAxis( inputPrefix+inputNameV ), 0f ) );
	}
}
