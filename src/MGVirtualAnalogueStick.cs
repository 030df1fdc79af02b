/*
 * On-screen analogue stick: a centre point and a nib object held within nibConstrainRadius of it.
 * touch and setNibLoc place the nib and record its angle and a 0 to 1 offset fraction; update,
 * called once per frame after any touch, optionally reads two input axes, eases the nib back
 * toward the centre when nothing was applied that frame, and turns angle and fraction into
 * stickVector. update clears hasInputApplied, so input must be given again every frame to hold the
 * nib out.
 */
using UnityEngine;

public class MGVirtualAnalogueStick {

	public MGBaseObject nib = null;
	public float stickX = 0f;
	public float stickY = 0f;
	
	public float nibConstrainRadius = 0f;
	public float influenceRadius = 0f;
	
	public float nibOffsetMagP = 0f;
	public float nibRadians = 0f;
	
	private Vector2 stickVector = new Vector2();
	
	private Vector2 activeTouch = new Vector2();
	
	private float newDist = 0f;
	private float existingDist = 0f;
	private int numMovedEventsPerFrame = 0;
	
	public bool hasInputApplied = false;
	
	
	/// <summary>
	/// The nib must not be null; it is moved to the centre at once.
	/// </summary>
	public void init( float inX, float inY, MGBaseObject inNib, float inNibConstrainRadius, float inInfluenceRadius ){
		stickX = inX;
		stickY = inY;
		nibConstrainRadius = inNibConstrainRadius;
		influenceRadius = inInfluenceRadius;
		
		nib = inNib;
		nib.x = stickX;
		nib.y = stickY;
		
		hasInputApplied = false;
	}
	
	public void setInvisible( ) {
		nib.visible = false;
	}
	
	
	private bool _hasConnectedInput = false;
	private string _inputAxisHorizontal = null;
	private string _inputAxisVertical = null;
	public void connectExternalInput( string inHorizontal, string inVertical ) {
		_hasConnectedInput = true;
		_inputAxisHorizontal = inHorizontal;
		_inputAxisVertical = inVertical;
	}
	
	public Vector2 getStickVector() {
		return stickVector;
	}
	
	public void touch( float x, float y ){
		hasInputApplied = true;
		setNibLoc( x, y );
	}
	
	public void setNibLocAtRelativeX( float inX, float inY ){
		setNibLoc( stickX+inX, stickY+inY );
	}
	
	public void setNibLocRelative( float inX, float inY ){
		
		setNibLoc( stickX+inX, stickY+inY );
	}
	
	/// <summary>
	/// Sets the nib and angle but not hasInputApplied, so update pulls it back unless touch was
	/// used. With radius 50 at centre (0,0): (15,20) is 25 away, giving fraction 0.5; (30,40) is
	/// exactly 50, not below it, so the nib is clamped to the rim with fraction 1.
	/// </summary>
	public void setNibLoc( float inX, float inY ){
		activeTouch.x = inX;
		activeTouch.y = inY;
		float dist = MathLib.getDistance( stickX, stickY, inX, inY );
		nibRadians = MathLib.getRadians( stickX, stickY, inX, inY );
		
		if ( dist < nibConstrainRadius ){
			nib.x = inX;
			nib.y = inY;
			
			nibOffsetMagP = dist/nibConstrainRadius;
		}else{
			Vector2 offsetByRad = MathLib.radiansToVector( nibRadians, nibConstrainRadius );
			nib.x = stickX+offsetByRad.x;
			nib.y = stickY+offsetByRad.y;
			
			nibOffsetMagP = 1f;
		}
	}
	
	public void update( ){
		
		
		if ( _hasConnectedInput ){
			if ( Input.GetAxis( _inputAxisHorizontal ) != 0f || Input.GetAxis( _inputAxisVertical ) != 0f ){
				// Axis values are scaled to three times the radius horizontally and twice
				// vertically around the centre, so a full tilt is clamped to the rim.
				setNibLocRelative( Input.GetAxis( _inputAxisHorizontal ) * nibConstrainRadius * 3f, Input.GetAxis( _inputAxisVertical ) * nibConstrainRadius*2f );
				hasInputApplied = true;
			}
		}
		
		
		
		// Eases 25% of the remaining gap each frame, e.g. an offset of 40 goes 30 then 22.5; the
		// angle is kept, so the vector shrinks along its last direction.
		if ( !hasInputApplied ){
			nib.x += (stickX-nib.x)*0.25f;
			nib.y += (stickY-nib.y)*0.25f;
			nibOffsetMagP += (0-nibOffsetMagP)*0.25f;
		}

		stickVector = MathLib.radiansToVector( nibRadians, nibOffsetMagP );
		hasInputApplied = false;
	}

}
