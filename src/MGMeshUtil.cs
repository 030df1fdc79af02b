using UnityEngine;
using System.Collections.Generic;

public class modref{
	public GameObject go;
	public Mesh m;
}

public static class MGMeshUtil{
	//mesh cleanup and leak prevention
	private static bool _useCleanupRoutine = false;
	private static List<modref> _meshCleanup = new List<modref>();
	//mesh cleanup and leak prevention
	public static void enableCleanup(){
		_useCleanupRoutine = true;
	}
	public static void cleanupUnusedMeshes(GameObject caller){
		// Decrementing i after RemoveAt makes the next pass read the entry that shifted into the
		// removed slot. A destroyed GameObject compares equal to null in Unity, so this frees
		// meshes whose owners are gone.
		for(int i=0; i<_meshCleanup.Count; i++){
			modref mr = _meshCleanup[i];
			if(mr.go==null){
				Object.DestroyImmediate(mr.m);
				_meshCleanup.RemoveAt(i);					
				i--;
			}
		}
	}
	public static void cleanupAll(GameObject caller){
		for(int i=_meshCleanup.Count-1; i>=0; i--){
			modref mr = _meshCleanup[i];
			// Walking from the end, each RemoveAt leaves the entries still to visit in place, so the
			// whole list is processed per call.
			Object.DestroyImmediate(mr.m);
			_meshCleanup.RemoveAt(i);					
		}
	}
	
	// tints recursively
	public static void setRecursiveMeshColorOnAllObjectsIn(GameObject inObj, Color c, bool maskAlpha = false){
		MeshFilter mf = inObj.GetComponent<MeshFilter>();
		if(mf != null){
			setMeshColor(mf, c, maskAlpha);
		}
		// GetComponentsInChildren also returns the root's own MeshFilter, so the root is tinted
		// twice; harmless because the same colour is written both times.
		MeshFilter[] meshFilters = inObj.GetComponentsInChildren<MeshFilter>();
		foreach(MeshFilter mef in meshFilters){
			setMeshColor(mef, c, maskAlpha);
		}
	}
	// tints a single mesh
	public static void setMeshColor(GameObject inObj, Color c, bool maskAlpha = false, bool onlyAlpha = false){
		MeshFilter mf = inObj.GetComponent<MeshFilter>();
		if(mf != null){
			setMeshColor(mf, c, maskAlpha, onlyAlpha);
		}
	}
	//takes an array of colors, applies them to the verts, multiplies alpha

	public static void setMeshColorFromColorArray(MeshFilter mf, Color[] c, float alphaMultiply = 1f){
		// Reading mf.mesh gives this renderer its own mesh instance. c must hold at least as many
		// colours as the mesh has vertices.
		Color[] mColors = mf.mesh.colors;
		// A mesh without vertex colours returns an empty array; a fresh one is sized to the vertex
		// count, with every entry transparent black.
		if(mColors.Length==0){
			mColors = new Color[mf.mesh.vertices.Length];
		}
		// set up all colors
		for(int i=0; i<mColors.Length; i++){
			mColors[i] = c[i];
			mColors[i].a = mColors[i].a * alphaMultiply;
		}
		mf.mesh.colors = mColors;
	}
	public static void setMeshColor(this MGBaseObject obj, Color c, bool maskAlpha = false, bool onlyAlpha = false){
		// Flags the object so its per-instance mesh is released when it is destroyed.
		obj.clearMeshOnDestruct = true;
		MeshFilter mf = (obj as MonoBehaviour).GetComponent<MeshFilter>();
		if(mf != null){
			setMeshColor(mf, c, maskAlpha, onlyAlpha);
		}
	}
	public static void setMeshColor(MeshFilter mf, Color c, bool maskAlpha = false, bool onlyAlpha = false){
		Color[] mColors = mf.mesh.colors;
		// if we mask alpha, we preserce mesh alpha
		if(mColors.Length==0){
			mColors = new Color[mf.mesh.vertices.Length];
		}
		// maskAlpha wins over onlyAlpha when both are set. On a mesh that had no colours,
		// maskAlpha leaves alpha at 0.
		if(maskAlpha){
			for(int i=0; i<mColors.Length; i++){
				mColors[i] = new Color(c.r, c.g, c.b, mColors[i].a);
			}
		}else if(onlyAlpha){
			for(int i=0; i<mColors.Length; i++){
				mColors[i] = new Color(mColors[i].r, mColors[i].g, mColors[i].b, c.a);
			}
		}else{
			for(int i=0; i<mColors.Length; i++){
				mColors[i] = c;
			}
		}
		mf.mesh.colors = mColors;
		if(_useCleanupRoutine){
			// The record is added to _meshCleanup once per mesh.
			modref mr = new modref();
			mr.go = mf.gameObject;
			mr.m = mf.mesh;
			if(!_meshCleanup.Exists(x => x.m == mr.m)) _meshCleanup.Add(mr);
		}
	}

	
	// multiplies the current color by the vector passed
	public static void multiplyMeshColorOnGameObject(GameObject inObj, Color c){
		MeshFilter mf = inObj.GetComponent<MeshFilter>();
		if(mf != null){
			multiplyMeshColor(mf, c);
		}
	}
	// multiplies the current color by the vector passed
	public static void multiplyMeshColor(MeshFilter mf, Color c){
		Color[] mColors = mf.mesh.colors;
		if(mColors.Length==0){
			mColors = new Color[mf.mesh.vertices.Length];
		}
		for(int i=0; i<mColors.Length; i++){
			// Component-wise product, so a white tint leaves colours unchanged. On a mesh without
			// colours every channel stays 0.
			mColors[i] *= c;
		}
		mf.mesh.colors = mColors;
	}
	
	// shifts then scales the uvs of a quad
	public static void shiftThenScaleUVs(GameObject inObj, Vector2 shift, Vector2 scale) {
		MeshFilter mf = inObj.GetComponent<MeshFilter>();
		if (mf != null) {
			Vector2[] mUVs = mf.mesh.uv;
			if (mUVs.Length != 4) {
				Debug.LogError(inObj.name + " is not a quad");
				return;
			}
			// Only corners 0 and 3 are read, taken as opposite corners, top-left and bottom-right,
			// of the quad's UV rect. The shift is measured in rect widths, and scale is about the
			// shifted centre: a 0..1 rect with shift (0.5, 0) and scale (1, 1) becomes 0.5..1.5.
			Vector2 tDiff = new Vector2(mUVs[3].x-mUVs[0].x, mUVs[0].y-mUVs[3].y);
			Vector2 tCenter = new Vector2((mUVs[0].x+mUVs[3].x)*0.5f, (mUVs[0].y+mUVs[3].y)*0.5f);
			
			tCenter.x = tCenter.x + (shift.x*tDiff.x); 
			tCenter.y = tCenter.y + (shift.y*tDiff.y); 
			
			tDiff.x *= (scale.x * 0.5f);
			tDiff.y *= (scale.y * 0.5f);
	
			mUVs[0].x = tCenter.x - tDiff.x;				mUVs[0].y = tCenter.y + tDiff.y;
			mUVs[1].x = tCenter.x + tDiff.x;				mUVs[1].y = tCenter.y + tDiff.y;
			mUVs[2].x = tCenter.x - tDiff.x;				mUVs[2].y = tCenter.y - tDiff.y;
			mUVs[3].x = tCenter.x + tDiff.x;				mUVs[3].y = tCenter.y - tDiff.y;

			mf.mesh.uv = mUVs;
		}
	}

	#region slicing
	public static void CreateSlicedMeshOnBaseObject(MGBaseObject inObj, float width, float height){
		MeshFilter mf = inObj.GetComponent<MeshFilter>();
		if(mf != null && inObj.spriteData != null){
			CreateSlicedMesh(mf, inObj.spriteData, width, height);
			//pull out w and h and set so it repositions with new w and h
			inObj.w = width;
			inObj.h = height;
		}
	}
	//creates a 4 x 4 = 16 vert mesh
	public static void CreateSlicedMesh(MeshFilter mf, MGSpriteData sprite, float width, float height){
		Mesh mesh = mf.mesh;
		Vector2[] uvs = mesh.uv;
		Color colr = mesh.colors.Length>0? mesh.colors[0]: Color.white;
		// 4x4 = 16 verts		
		// vertex positions
		Vector3[] verts;
		if(mesh.vertexCount==16){
			verts = mesh.vertices;
		}else{
			verts = new Vector3[16];
		}
		int[] tris;
		Vector2[] texCoords;
		Color[] colors;
		//
		// MESH-VERTEX-POSITION
		//
		float tX = width*0.5f;
		float tY = height*0.5f;
		// Source size is read from the first and last vertices, so the current mesh must have its
		// top-left corner first and its bottom-right corner last.
		float xDiff = mesh.vertices[mesh.vertexCount-1].x - mesh.vertices[0].x;
		// For a 90-wide source into a 60-wide target, xDiff becomes 60/3 = 20.
		if(xDiff>(tX*2f)){ //  if the mesh is smaller then the sprite, we keep the segments small
			xDiff = (tX*2f);
		}
		xDiff /= 3f;
		float yDiff = mesh.vertices[0].y - mesh.vertices[mesh.vertexCount-1].y;
		if(yDiff>(tY*2f)){ //  if the mesh is smaller then the sprite, we keep the segments small
			yDiff = (tY*2f);
		}
		yDiff /= 3f;	
	
		Vector3 tVec = Vector3.zero;
		for(int i=0; i<4; i++){
			for(int j=0; j<4; j++){
				if(j<=1){
					tVec.x = -tX + (j%2)*xDiff;
				}else{
					tVec.x = tX - ((j+1)%2)*xDiff;
				}
				if(i<=1){
					tVec.y = (tY) - (i%2)*yDiff;
				}else{
					tVec.y = (-tY) + ((i+1)%2)*yDiff;
				}
				verts[(i*4)+j] = tVec;
			}
		}
		
		//
		// TRIANGLES
		// 
		
		if(mesh.triangles.Length == 54){
			tris = mesh.triangles;
		}else{
			tris = new int[54];
			for(int i=0; i<3; i++){
				for(int j=0; j<3; j++){
					tris[i*18+j*6] = j+i*4;
					tris[i*18+j*6+1] = j+i*4+1;
					tris[i*18+j*6+2] = j+(i+1)*4;
					
					tris[i*18+j*6+3] = j+i*4+1;
					tris[i*18+j*6+4] = j+(i+1)*4+1;
					tris[i*18+j*6+5] = j+(i+1)*4;
				}
			}		
		
		}
		
		//
		// UVS
		//
		if(mesh.uv.Length == 16){
			texCoords = mesh.uv;
		}else{
			texCoords = new Vector2[16];
			Vector2 tUv = Vector2.zero;
			for(int i=0; i<4; i++){
				for(int j=0; j<4; j++){
					if(j<=1){
						tUv.x = uvs[0].x + (j%2)*(uvs[3].x-uvs[0].x)/3f;
					}else{
						tUv.x = uvs[3].x - ((j+1)%2)*(uvs[3].x-uvs[0].x)/3f;
					}
					if(i<=1){
						tUv.y = uvs[0].y - (i%2)*(uvs[0].y-uvs[3].y)/3f;
					}else{
						tUv.y = uvs[3].y + ((i+1)%2)*(uvs[0].y-uvs[3].y)/3f;
					}
					texCoords[(i*4)+j] = tUv;
				}
			}	
		}
		
		//
		// colors
		//
		if(mesh.colors.Length==16){
			colors = mesh.colors;
		}else{
			colors = new Color[16];
			for(int i=0; i<16; i++){
				colors[i] = colr;
			}
		}
		
		
		
		//
		// SEND TO MESH
		//

		mesh.vertices = verts;
		mesh.triangles = tris;
		mesh.uv = texCoords;
		mesh.colors = colors;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	
	}	
	#endregion
	
	#region stretching
	
	public static void CreateStretchedMeshOnBaseObject(MGBaseObject inObj, float width, float height){
		MeshFilter mf = inObj.GetComponent<MeshFilter>();
		if(mf != null && inObj.spriteData != null){
			CreateStretchedMesh(mf, inObj.spriteData, width, height);
			//pull out w and h and set so it repositions with new w and h
			inObj.w = width;
			inObj.h = height;
		}
	}	
	
	/// <summary>
	/// Two rows of four vertices, so the width is three-sliced and the height is stretched whole.
	/// </summary>
	public static void CreateStretchedMesh(MeshFilter mf, MGSpriteData sprite, float width, float height){
		Mesh mesh = mf.mesh;
		Vector2[] uvs = mesh.uv;
		Color colr = mesh.colors.Length>0? mesh.colors[0]: Color.white;
		// vertex positions
		Vector3[] verts;
		if(mesh.vertexCount==8){
			verts = mesh.vertices;
		}else{
			verts = new Vector3[8];
		}
		int[] tris;
		Vector2[] texCoords;
		//
		// MESH-VERTEX-POSITION
		//
		float tX = width*0.5f;
		float tY = height*0.5f;
		float xDiff = mesh.vertices[mesh.vertexCount-1].x - mesh.vertices[0].x;
		if(xDiff>(tX*2f)){ //  if the mesh is smaller then the sprite, we keep the segments small
			xDiff = (tX*2f);
		}
		xDiff /= 3f;
		// The single row always spans the full target height. Unlike the sliced version, yDiff is
		// not divided by 3, and with only rows 0 and 1 the second row sits yDiff below the top.
		float yDiff = (tY*2f);
	
		Vector3 tVec = Vector3.zero;
		for(int i=0; i<2; i++){
			for(int j=0; j<4; j++){
				if(j<=1){
					tVec.x = -tX + (j%2)*xDiff;
				}else{
					tVec.x = tX - ((j+1)%2)*xDiff;
				}
				if(i<=1){
					tVec.y = (tY) - (i%2)*yDiff;
				}else{
					tVec.y = (-tY) + ((i+1)%2)*yDiff;
				}
				verts[(i*4)+j] = tVec;
			}
		}
		
		//
		// TRIANGLES
		// 
		
		if(mesh.triangles.Length == 18){
			tris = mesh.triangles;
		}else{
			tris = new int[18];
			// Each column's quad joins top vertices i, i+1 to bottom vertices i+4, i+5: 3 quads
			// times 6 indices = 18.
			for(int i=0; i<3; i++){
				tris[i*6] = i;
				tris[i*6+1] = i+1;
				tris[i*6+2] = i+3+1;
				
				tris[i*6+3] = i+1;
				tris[i*6+4] = i+3+1+1;
				tris[i*6+5] = i+3+1;
			}
		}
		
		//
		// UVS
		//
		if(uvs.Length == 8){
			texCoords = mesh.uv;
		}else{
			texCoords = new Vector2[8];
			Vector2 tUv = Vector2.zero;
			for(int i=0; i<2; i++){
				for(int j=0; j<4; j++){
					if(j<=1){
						tUv.x = uvs[0].x + (j%2)*(uvs[3].x-uvs[0].x)/3f;
					}else{
						tUv.x = uvs[3].x - ((j+1)%2)*(uvs[3].x-uvs[0].x)/3f;
					}
					if(i<=1){
						tUv.y = uvs[0].y - (i%2)*(uvs[0].y-uvs[3].y);
					}else{
						tUv.y = uvs[3].y + ((i+1)%2)*(uvs[0].y-uvs[3].y);
					}
					texCoords[(i*4)+j] = tUv;
				}
			}
		}
		
		//
		// colors
		//
		Color[] colors;
		if(mesh.colors.Length==8){
			colors = mesh.colors;
		}else{
			colors = new Color[8];
			for(int i=0; i<8; i++){
				colors[i] = colr;
			}
		}
		
		
		
		//
		// SEND TO MESH
		//

		mesh.vertices = verts;
		mesh.triangles = tris;
		mesh.uv = texCoords;
		mesh.colors = colors;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
	
	}	
	
	#endregion
}
