using UnityEngine;
using System.Collections.Generic;

public class MGTools : object{
	
	//gets a random element from the list, caller specifies removal of item if desired
	public static type getRandomElementFromList<type>(List<type> inList, bool removeItem = false){
		if(inList.Count<1){
			return default(type);
		}
		
		// Same guarded floor as the index helper, so Random.value of exactly 1 still yields the
		// last index. An empty list gives default(type), which for value types cannot be told
		// apart from a real element.
		int tSelectedId = (int)Mathf.Floor(Random.value*((float)(inList.Count)-0.0001f));
		type tSelected = inList[tSelectedId];
		if(removeItem){
			inList.RemoveAt(tSelectedId);
		}
		return tSelected;
	}	

	//changes the layer on obj and all its children
	public static void recursiveLayerChange(Transform inTransform, string inLayerName){
		// An unknown layer name gives -1 from NameToLayer, and assigning that to a GameObject's
		// layer is rejected by Unity.
		inTransform.gameObject.layer = LayerMask.NameToLayer(inLayerName);
		foreach(Transform i in inTransform) {
			recursiveLayerChange(i, inLayerName);
		}
	}
	
	#region dialog specific functions
	
	public static T getFirstComponentInParentHeirarchy<T>(MGBaseObject inStartingObj, MGBaseObject inTerminationObj = null) where T:Component{
		return findComponentInParentHeirarchy<T>(  (inStartingObj as MonoBehaviour).gameObject  ,  inTerminationObj != null ? (inTerminationObj as MonoBehaviour).gameObject : null);
	}
	
	#endregion
	
	// rotates the first object towards the second by p
	public static void rotateObjTowardsObj(GameObject a, GameObject b, float p){
		//looks at b
		Quaternion tQ = a.transform.rotation;
		// LookAt is used only to obtain the target rotation. A fraction p of the angle is then
		// applied from the saved rotation; p = 0.5 turns halfway each call, so repeated calls
		// approach the target without ever fully reaching it.
		a.transform.LookAt(b.transform.position);
		Quaternion tQ2 = a.transform.rotation;
		//set a back to look prev
		a.transform.rotation = Quaternion.RotateTowards(tQ,tQ2, Quaternion.Angle(tQ, tQ2)*p);
	}
	// rotates the first object towards the rotation of the second by p
	public static void conformObjRotations(GameObject a, GameObject b, float p){
		Quaternion tQ = a.transform.rotation;
		Quaternion tQ2 = b.transform.rotation;
		a.transform.rotation = Quaternion.RotateTowards(tQ,tQ2, Quaternion.Angle(tQ, tQ2)*p);
	}	

	#region find component in parent heirarchy
	//recursive component find
	public static T findComponentInParentHeirarchy<T>(GameObject inStartingObj, GameObject inTerminationObj = null)where T:Component{
		// The search starts at the parent, so the starting object's own components are never
		// checked. The termination object is tested only as a starting point, so its own component
		// can still be returned, while objects above it are not searched.
		if(inStartingObj == inTerminationObj){
			return null;	
		}
		//if this obj has no parent
		if(inStartingObj.transform.parent == null){
			return null;	
		}
		//see if the immediate parent has that component
		T tParCom = inStartingObj.transform.parent.gameObject.GetComponent<T>();
		//if yes, return the component
		if(tParCom != null){
			return tParCom;
		}
		//if the parent exisits, continue the search
		if(inStartingObj.transform.parent != null){
			return findComponentInParentHeirarchy<T>(inStartingObj.transform.parent.gameObject, inTerminationObj);
		}	
		//inconclusive results are returned as null
		return null;
	}
	#endregion
	
	public static Vector3 getCentroidalScreenPosition(Vector3 inNonCentroidalPosition){
		// Moves the origin from the bottom-left corner to the screen centre; on a 1024-wide
		// screen, x = 512 becomes 0.
		return new Vector3(inNonCentroidalPosition.x-Screen.width/2f, inNonCentroidalPosition.y-Screen.height/2f, inNonCentroidalPosition.z);
	}	
	
	#region strings
	#region camelcase convert
	//returns a space separated uppercase string from a camelCasedString
	public static string ToSpaceSeparatedStringFromCamelCase(string inString){
		string result = string.Empty;
		int mCount = 0;
		foreach(var ch in inString){
			// The first two characters are always treated as word starts and get a leading space,
			// so "camelCase" becomes " C AMEL CASE"-like output; only index 0 upper-cases a
			// lowercase letter. Whitespace is dropped.
			if(result.Length>1 && char.IsLower(ch)){ //if lowercase, we putch int output raw (no uper conversion)
				if(mCount==0){
					result += ch.ToString().ToUpper();
				}else{
					result += ch.ToString();	
				}
			}else if(char.IsWhiteSpace(ch)){ //if it's weirdo whitespace or line break, leave it alone
				
			}else{ //if it's uppercase in the middle of a word, we put the char in with a space
				result += " "+ch.ToString().ToUpper();
			}
			mCount++;
		}
		return result;
	}
	//returns a upper separated uppercase string from a camelCasedString
	public static string ToUpperFromCamelCase(string inString){
		return ToSpaceSeparatedStringFromCamelCase(inString).ToUpper();
	}
	#endregion

	//returns a space separated Sentence case from a freeform string
	public static string ToSentenceCase(string inString){
		string result = string.Empty;
		bool mNextIsCapital=true;
		foreach(var ch in inString){
			// Any digit or punctuation turns capitalisation off; only a period turns it back on
			// for the next letter.
			if(!char.IsWhiteSpace(ch) && !char.IsLetter(ch)){
				mNextIsCapital = false;
			}
			if(mNextIsCapital && char.IsLetter(ch)){ //if it's the first letter we capitalize it
				result += ch.ToString().ToUpper();
				mNextIsCapital = false;
			}else{
				if(ch=='.'){ //if we have a period, we make it recapitalize the next letter
					mNextIsCapital = true;
				}
				result += ch.ToString();
			}
		}
		return result;
	}	

	//returns a space separated Capital case from a freeform string
	public static string ToCapitalCase(string inString){
		string result = string.Empty;
		bool mNextIsCapital=true;
		foreach(var ch in inString){
			if(mNextIsCapital && char.IsLetter(ch)){ //if it's the first letter we capitalize it
				result += ch.ToString().ToUpper();
				mNextIsCapital = false;
			}else{
				// Capitalises the first letter after each whitespace and lowers nothing else.
				if(char.IsWhiteSpace(ch)){ //if we have a whitespace, we make it recapitalize the next letter
					mNextIsCapital = true;
				}
				result += ch.ToString();
			}
		}
		return result;
	}


	/// <summary>
	/// Returns the world-space centre of the combined bounds of the active renderers. The bounds
	/// start from the first renderer with a non-zero size and every later renderer is added to
	/// them.
	/// </summary>
	public static Vector3 Fit3DModelToFrame(Transform inModel, float inWidth, float inHeight, bool scaleIfSmaller = false){
		// gets the adjusted global center of a 3D model in game space
		// it sets the model scale to fit the provided width and height

		Bounds bounds = new Bounds();
		foreach(Renderer r in inModel.GetComponentsInChildren<Renderer>(false))
		{
		    if (bounds.size == Vector3.zero)
		    {
		        bounds = r.bounds;
		    }
		    else
		    {
		        bounds.Encapsulate(r.bounds);
		    }
		}

		if(scaleIfSmaller || bounds.size.x>inWidth || bounds.size.y>inHeight){
			// Scale is set from the width divided by the bounds width (x), and it replaces the
			// current scale rather than multiplying it.
			inModel.transform.localScale = Vector3.one*inWidth / bounds.size.x;
			// GetComponentsInChildren while disabling is expensive, use only when necessary
			// redo bounds
			bounds = new Bounds();
			foreach(MeshRenderer r in inModel.GetComponentsInChildren<MeshRenderer>(false)) { //includes all
			    if (bounds.size == Vector3.zero)
			    {
			        bounds = r.bounds;
			    }
			    else
			    {
			        bounds.Encapsulate(r.bounds);
			    }
			}
			foreach(SkinnedMeshRenderer r in inModel.GetComponentsInChildren<SkinnedMeshRenderer>(false)) { //includes all
			    if (bounds.size == Vector3.zero)
			    {
			        bounds = r.bounds;
			    }
			    else
			    {
			        bounds.Encapsulate(r.bounds);
			    }
			}
			if(bounds.size.y > inHeight){
				// A second pass shrinks the model uniformly so its height fits, scaling from the x
				// scale that was just set.
				inModel.transform.localScale = Vector3.one*(inHeight / bounds.size.y * inModel.transform.localScale.x);
				bounds = new Bounds();
				foreach(MeshRenderer r in inModel.GetComponentsInChildren<MeshRenderer>(false)) { //includes all
				    if (bounds.size == Vector3.zero)
				    {
				        bounds = r.bounds;
				    }
				    else
				    {
				        bounds.Encapsulate(r.bounds);
				    }
				}
				foreach(SkinnedMeshRenderer r in inModel.GetComponentsInChildren<SkinnedMeshRenderer>(false)) { //includes all
				    if (bounds.size == Vector3.zero)
				    {
				        bounds = r.bounds;
				    }
				    else
				    {
				        bounds.Encapsulate(r.bounds);
				    }
				}
			}	
		}
		return bounds.center;
	}
	#endregion

	public static bool IsPointWithinBoxCollider(Vector3 uiPoint, Vector3 colliderPos, BoxCollider collider, bool ignoreZ = true){
		// Axis-aligned test only; the collider's rotation and scale are ignored, and points on an
		// edge count as outside.
		if(Mathf.Abs(uiPoint.x-(colliderPos.x+collider.center.x))<collider.size.x*0.5f){
			if(Mathf.Abs(uiPoint.y-(colliderPos.y+collider.center.y))<collider.size.y*0.5f){
				if(ignoreZ){
					return true;
				}
				if(Mathf.Abs(uiPoint.z-(colliderPos.z+collider.center.z))<collider.size.z*0.5f){
					return true;
				}
			}			
		}
		return false;
	}
}
