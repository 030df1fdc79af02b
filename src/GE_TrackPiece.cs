/*
 * Track segment that holds inspector data for building and populating the track: exits, coin and
 * barrier nodes, difficulty and progression values, camera modifiers and randomizers. Its code
 * only draws editor gizmos: world axis lines, optional collider outlines, coin spots, exit spheres
 * and barrier polylines.
 */
using UnityEngine;
using System.Collections.Generic;

public class GE_TrackPiece : MGBaseObject
{
	public bool showColliders = false;
	public float difficultyRampAdditional = 0f;
	public GameObject forwardExit;
	public GameObject rearExit;
	public Transform coinPlacements;
	public Transform barriers;
	public bool isFrontCap;
	public float coinChance = 0.25f;
	public Transform leftBarrierNodes;
	public Transform rightBarrierNodes;
	public bool doOnTrackCheck;
	public bool forceDifferentSubsequentPiece;
	public bool canBeStartPiece;
	public float cameraHeightMod;
	public float cameraRearMod;
	public float cameraFOVMod;
	public Transform distanceNodes;
	[HideInInspector]
	public List<GE_DistanceAnchorNode> distanceNodeList = new List<GE_DistanceAnchorNode>();
	public bool macro;
	public bool showRedline = true;
	public int difficultyRating = 1;
	public int progressionValue = 1;
	public List<Transform> subsequentInvalidList;
	public Transform decalsRandomizer;
	public Transform sceneRandomizerParent;
	public GE_LapTrigger lapTrigger;

	[SerializeField] public List<ObjectPositionRandomizer> objectPositionRandomizer;

	/// <summary>
	/// Recurses into the coin hierarchy and draws a yellow sphere at each leaf; an inactive branch
	/// and everything under it is skipped.
	/// </summary>
	private void handleCoinsGizmo(Transform tParent){
		if (tParent.gameObject.activeSelf){
			foreach (Transform child in tParent)
			{
				if (child.childCount == 0)
				{
					Gizmos.color = Color.yellow;
					
					Gizmos.DrawSphere(child.position, 0.5f);
				}
				else
				{
					handleCoinsGizmo(child);
				}
			}
		}
	}
	
	private void OnDrawGizmos()
	{
		if (showRedline)
		{
			Gizmos.color = Color.red;
			// Red lines along the world X and Z axes through the world origin, 2000 units each.
			Gizmos.DrawLine(new Vector3(-1000, 0f, 0f), new Vector3(1000, 0f, 0f));
			Gizmos.DrawLine(new Vector3(0f, 0f, -1000), new Vector3(0f, 0f, 1000));
		}
		
		if (showColliders)
		{
			BoxCollider[] bcs = GetComponentsInChildren<BoxCollider>();
			
			foreach (BoxCollider bc in bcs)
			{
				// The gizmo matrix takes the collider's position, rotation and lossy scale, so
				// center and size are drawn in its local space.
				var rotationMatrix = Matrix4x4.TRS(bc.transform.position, bc.transform.rotation, bc.transform.lossyScale);
				Gizmos.matrix = rotationMatrix;
				Gizmos.DrawWireCube(bc.center, bc.size);
			}
			
			SphereCollider[] scs = GetComponentsInChildren<SphereCollider>();
			
			foreach (SphereCollider sc in scs)
			{
				// Scaling by radius lets a unit sphere at the transform's origin stand for the
				// collider.
				Gizmos.matrix = Matrix4x4.TRS(sc.transform.position, sc.transform.rotation, sc.transform.lossyScale * sc.radius);
				Gizmos.DrawWireSphere(Vector3.zero, 1f);
			}
			
			// Reset so later gizmos are drawn in world space.
			Gizmos.matrix = Matrix4x4.identity;
		}
		if (coinPlacements != null){
			handleCoinsGizmo(coinPlacements);
		}
		
		// forwardExit and rearExit must be assigned for these spheres to be drawn.
		Gizmos.DrawWireSphere(forwardExit.transform.position, 2f);
		Gizmos.DrawWireSphere(rearExit.transform.position, 2f);

		if (macro)
		{
			macro = false;
		}

		if (leftBarrierNodes != null)
		{
			Gizmos.color = Color.white;
			Transform previousNode = null;
			// Joins the nodes in child order into a polyline and marks the last node with a
			// sphere.
			foreach (Transform child in leftBarrierNodes)
			{
				if (previousNode != null)
				{
					Gizmos.DrawLine(child.position, previousNode.position);
				}
				previousNode = child;
			}
			if (previousNode != null)
			{
				Gizmos.DrawWireSphere(previousNode.position, 1f);
			}
		}

		if (rightBarrierNodes != null)
		{
			Gizmos.color = Color.white;
			Transform previousNode = null;
			foreach (Transform child in rightBarrierNodes)
			{
				if (previousNode != null)
				{
					Gizmos.DrawLine(child.position, previousNode.position);
				}
				previousNode = child;
			}
			if (previousNode != null)
			{
				Gizmos.DrawWireSphere(previousNode.position, 1f);
			}
		}
	}

/// <summary>
/// Nested in GE_TrackPiece: a parent of candidate positions and a chance, kept in 0–1 by the
/// slider, for the first position.
/// </summary>
[System.Serializable]
public struct ObjectPositionRandomizer {

	public Transform objectPositionPickerParent;
	[Range(0.0f,1.0f)]
	public float chanceOfAppearingInFirstPosition;
}

}
