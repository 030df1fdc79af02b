/*
 * Static math helpers with no shared mutable state beyond public angle fields: radian constants,
 * coin-flip and centred random values, angle/vector conversions on the XY and XZ planes, distances
 * and a cubic Bezier evaluator. Angles come from Mathf.Atan2, so results fall in -PI..PI and feed
 * directly back into the radiansTo* conversions.
 */
using UnityEngine;

public class MathLib
{
	//constants
	public static float R360 = Mathf.PI*2f;
	public static float R315 = 7f*Mathf.PI/4f;
	public static float R270 = 3f*Mathf.PI/2f;
	public static float R225 = 5f*Mathf.PI/4f;
	public static float R180 = Mathf.PI;
	public static float R135 = 3f*Mathf.PI/4f;
	public static float R90 = Mathf.PI/2f;
	public static float R45 = Mathf.PI/4f;
	/// <summary>
	/// R22 and R11 are PI/8 and PI/16, i.e. 22.5 and 11.25 degrees; the names round the degree
	/// value down.
	/// </summary>
	public static float R22 = Mathf.PI/4f/2f;
	public static float R11 = Mathf.PI/4f/4f;
	public static float sqr2 = 1.414214f;
	
	//returns a random true or false
	public static bool maybe {
		get{
			return Random.value>0.5f;
		}
	}
	//returns a random value between -0.5 and 0.5
	public static float rsplit {
		get{
			return Random.value-0.5f;
		}
	}
	
	public static float modFloat(float inFloat, int inMod){
		// Works in fixed point with four decimals: both operands are scaled by 10000 and truncated
		// to int before %, e.g. modFloat(7.25, 3) gives 72500 % 30000 = 12500, returned as 1.25.
		// Digits past the fourth are dropped, the result keeps the sign of inFloat, and an inMod
		// of 0 makes the integer % throw.
		return ((int)(inFloat*10000f))%((int)(inMod*10000f))/10000f;		
	}
	
	public static int randomIntFromArray(int[] inArray){
		// Returns an index, not an element. Random.value can reach 1, so 0.0001 is subtracted to
		// keep the floor below Length; for Length 3 the largest result is floor(2.9999) = 2.
		float mRandFloat = Random.value*((float)(inArray.Length)-0.0001f);
		return (int)Mathf.Floor(mRandFloat);
	}
	

	
	public static float vecgorMag(float x, float y){
		return Mathf.Sqrt(x*x+y*y);
	}
	public static float dotprodVec(Vector2 a, Vector2 b){
		return a.x*b.x + a.y*b.y;
	}
	public static float dotprodXZVec3(Vector3 a, Vector3 b){
		return a.x*b.x + a.z*b.z;
	}

	public static bool circleWithinCircle(float c1x, float c1y, float c1r, float c2x, float c2y, float c2r) {
		float dx = c1x - c2x;
		float dy = c1y - c2y;
		float totalRadius = c1r + c2r;
		// Compares squared distance with the squared radius sum to avoid a square root; the test
		// is true whenever the circles overlap, and exact touching returns false.
		if ( dx * dx + dy * dy < totalRadius * totalRadius ) {
			return true;
		}
		return false;
	}
	
	public static float dotprod(float ax, float ay, float bx, float by){
		return ax*bx + ay*by;
	}
	
	public static float getXZVec3DiffRadians(Vector3 source, Vector3 target){
		return Mathf.Atan2(target.z-source.z, target.x-source.x);
	}
	public static float getXYVec3DiffRadians(Vector3 source, Vector3 target){
		return Mathf.Atan2(target.y-source.y, target.x-source.x);
	}
	
	public static float getRadians(float inSourceX, float inSourceY, float inTargetX, float inTargetY){
		return Mathf.Atan2(inTargetY-inSourceY, inTargetX-inSourceX);
	}
	
	public static Vector2 radiansToVector(float inRadians, float inVelocity){
		float ya = inVelocity*Mathf.Cos(inRadians);
		float xa = inVelocity*Mathf.Sin(inRadians);
		// The result is (v*cos, v*sin), so x follows the cosine despite the local names.
		return new Vector2(ya,xa);
	}

	public static Vector3 radiansToXZVector3(float inRadians, float inLength) {
		return new Vector3(inLength*Mathf.Cos(inRadians), 0f, inLength*Mathf.Sin(inRadians));
	}
	public static Vector3 radiansToXYVector3(float inRadians, float inLength) {
		return new Vector3(inLength*Mathf.Cos(inRadians), inLength*Mathf.Sin(inRadians), 0f);
	}
	
	public static float getShortestAngleDiff(float a1, float a2){
		// Wraps a1 - a2 into -PI..PI through sin/cos, e.g. a1 = 350° and a2 = 10° in radians give
		// -20° rather than 340°.
		return Mathf.Atan2(Mathf.Sin(a1-a2),Mathf.Cos(a1-a2));
	}
	
	public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3){
		// calculates the point in the bezier path at t
		float mOneMinusT = 1.0f-t;
		float mTsq = t*t;
		float mOneMinusTsq = mOneMinusT*mOneMinusT;
		float mOneMinusTCube = mOneMinusTsq*mOneMinusT;
		float mTCube = mTsq*t;
		
		// Bernstein form of a cubic curve: t = 0 yields p0 and t = 1 yields p3, with p1 and p2
		// only pulling the path.
		Vector3 mPoint = mOneMinusTCube*p0;
		mPoint += 3.0f* mOneMinusTsq * t * p1;
		mPoint += 3.0f* mOneMinusT * mTsq * p2;
		mPoint += mTCube * p3;
		return mPoint;
	}
	
	public static float getDistance(float inSourceX, float inSourceY, float inTargetX, float inTargetY){
		return Mathf.Sqrt( Mathf.Abs(inSourceX-inTargetX)*Mathf.Abs(inSourceX-inTargetX) + Mathf.Abs(inSourceY-inTargetY)*Mathf.Abs(inSourceY-inTargetY) );
	}
	public static float sqrDist(float inSourceX, float inSourceY, float inTargetX, float inTargetY){
		return Mathf.Abs(inSourceX-inTargetX)*Mathf.Abs(inSourceX-inTargetX) + Mathf.Abs(inSourceY-inTargetY)*Mathf.Abs(inSourceY-inTargetY);
	}

	public static float degreesToRadians(float inDegrees){
		return inDegrees*(Mathf.PI/180f);
	}

	public static float radiansToDegrees(float inRadians){
		return inRadians*(180f/Mathf.PI);
	}

	// this function gets a raw positive magnitude for a 2D vector
	// for a raw raw translate output, just use (Vector2 targ - vector2 gum).magnitude;
	public static float getMagnitude(int inX, int inY){
		return Mathf.Sqrt( (Mathf.Abs(inX)*Mathf.Abs(inX)) + (Mathf.Abs(inY)*Mathf.Abs(inY)));
	}

	public static float vectorRadians(float x, float y){
		return Mathf.Atan2(y,x);
	}
}
