/*
 * Holds one sprite's atlas rectangle and optional trim frame, and precomputes for each animation
 * frame a four-corner quad of vertices around the origin plus matching UVs.
 * prepArraysWithNumFrames must run before createBaseRenderDataFromSourceSize or
 * addRenderDataFromSourceWidth, because both write into the arrays it allocates. Frames are
 * numbered from 1 when added but from 0 when read back through getVertices and getUVs.
 */
using UnityEngine;

public class MGSpriteData
{
	public	string		atlasTexName;
	public	string		spriteName;
	public	int			sw;
	public	int			sh;
	public	int			ox;
	public	int			oy;
	public	int			w;
	public	int			h;
	public	int			fw;
	public	int			fh;
	public	int			fx;
	public	int			fy;
	private	Vector3[][]	_vList;
	private	Vector2[][]	_uvList;

	public	int totalFrames = 1;
	public	int texID;

	public	bool isBitmapFontCharacter;

	public MGSpriteData(){}
	
	// to prep the arrays, this is not going to be done in init
	public void prepArraysWithNumFrames(int inNumFrames)
	{
		_vList = new Vector3[inNumFrames][];
		_uvList = new Vector2[inNumFrames][];
	}
	
	public virtual void initData(string inSpriteName, int inW, int inH, int inOX, int inOY, int inFW, int inFH, int inFX, int inFY)
	{
		w = inW;
		h = inH;
		ox = inOX;
		oy = inOY;
		fw = inFW;
		fh = inFH;
		fx = inFX;
		fy = inFY;

		spriteName = inSpriteName;
		totalFrames = 1;
	}
	
	public void createBaseRenderDataFromSourceSize(int inSW, int inSH)
	{
		addRenderDataFromSourceWidth(inSW, inSH, 1, w, h, ox, oy, fw, fh, fx, fy);
	}

	public virtual void addRenderDataFromSourceWidth(int inSW, int inSH, int inFrameNum, int inWidth, int inHeight, float inOX, float inOY, int inFW, int inFH, int inFX, int inFY)
	{
		// Keeps only the divisor from the most recent call, which is the same for every frame of a
		// sprite.
		sw = inSW;
		sh = inSH;

		// Source y counts down from the atlas top while v counts up, so v runs from 1 - y/sh -
		// h/sh to 1 - y/sh; a 32x16 rect at (64, 0) in a 256x256 atlas gets u 0.25 to 0.375 and v
		// 0.9375 to 1.
		float newx = inOX / (float)inSW;
		float newy = inOY / (float)inSH;
		float newwidth = inWidth / (float)inSW;
		float newheight = inHeight / (float)inSH;
		newy = 1.0f - newy;
		newy -= newheight;
		
		float offsetOffsetX = 0;
		float offsetOffsetY = 0;
		
		if(inFW != 0)
		{
			// inWidth / 2 is integer division and the sign of inFX is dropped; frameWidth 100,
			// frameX -10 and width 60 give 50 - (10 + 30) = 10, shifting the quad by -10 in x.
			float _FW2Masked = inFW / 2f - (Mathf.Abs(inFX) + (inWidth / 2));
			offsetOffsetX += -_FW2Masked;
			float _FH2Masked = inFH / 2f - (Mathf.Abs(inFY) + (inHeight / 2));
			offsetOffsetY += -_FH2Masked;
		}
		
		/*
		 TRICKY - vert plot
		 3 1
		 2 0
		 */

		Vector2[] nuv = new Vector2[4];

		nuv[0].x = newx;
		nuv[0].y = newy + newheight;
		
		nuv[1].x = newx + newwidth;
		nuv[1].y = newy + newheight;
		
		nuv[2].x = newx;
		nuv[2].y = newy;
		
		nuv[3].x = newx + newwidth;
		nuv[3].y = newy;
		
		_uvList[inFrameNum-1] = nuv;

		/*
		TRICKY - vert plot
		 3 1
		 2 0
		 */

		Vector3[] nv = new Vector3[4];
		// Before the trim shift, corners 0 and 1 get y = +h/2 and corners 2 and 3 get y = -h/2,
		// matching the upper and lower v values given to the same indices in nuv.
		nv[0].x = -inWidth/2.0f+offsetOffsetX;
		nv[0].y = (-inHeight/2.0f+offsetOffsetY)*-1;
		nv[0].z = 0;
		
		nv[1].x = +inWidth/2.0f+offsetOffsetX;
		nv[1].y = (-inHeight/2.0f+offsetOffsetY)*-1;
		nv[1].z = 0;
		
		nv[2].x = -inWidth/2.0f+offsetOffsetX;
		nv[2].y = (+inHeight/2.0f+offsetOffsetY)*-1;
		nv[2].z = 0;
		
		nv[3].x = +inWidth/2.0f+offsetOffsetX;
		nv[3].y = (+inHeight/2.0f+offsetOffsetY)*-1;
		nv[3].z = 0;
		
		_vList[inFrameNum-1] = nv;
	}
	
	/// <summary>
	/// frameNum is zero-based here, so frame 1 as added is read back as 0.
	/// </summary>
	public Vector3[] getVertices(int frameNum = 0)
	{
		return _vList[frameNum];
	}

	public Vector2[] getUVs(int frameNum = 0)
	{
		return _uvList[frameNum];
	}
}
