/*
 * Skid mark drawn by a LineRenderer from a list of points that only grows. Points are added live,
 * rebuild can cut the drawn line to a count, and the mark destroys itself once it is more than 500
 * units from the active car.
 */
using UnityEngine;
using System.Collections.Generic;

public class GE_SkidLine : MGBaseObject
{
    public LineRenderer lr;
    private List<Vector3> _points = new List<Vector3>();
    public int startingFrameID;
    public float skidWidth = 0.25f;
    float _dCheckTimer;

    public override void init()
    {
        base.init();
    }

    public int numPoints
    {
        get { return _points.Count; }
    }

    public Vector3 finalPoint
    {
        // Returns the zero vector when empty, so an empty line measures its distance from the
        // origin.
        get { return (_points.Count > 0) ? _points[_points.Count - 1] : Vector3.zero; }
    }

    public void addPoint(Vector3 inPoint)
    {
        _points.Add(inPoint);

        // Width and vertex count are set again on every add, so a change to skidWidth shows on the
        // next point.
        lr.SetWidth(skidWidth, skidWidth);
        lr.SetVertexCount(_points.Count);
        lr.SetPosition(_points.Count - 1, inPoint);
    }

    /// <summary>
    /// Draws only the first numFrames stored points; the default 0 hides the line.
    /// </summary>
    public void rebuild(int numFrames = 0)
    {
        lr.SetVertexCount(numFrames);

        for (int i = 0; i < _points.Count; ++i)
        {
            if (i >= numFrames)
            {
                break;
            }
            lr.SetPosition(i, _points[i]);
        }
    }

    public override void Update()
    {
        base.Update();
        if (GE_GameEngine.instance.activeCar != null)
        {
            this._dCheckTimer += MGTime.deltaTime;
            // Checks the distance once per second rather than every frame.
            if (this._dCheckTimer > 1f)
            {
                this._dCheckTimer = 0f;
                if ((finalPoint - GE_GameEngine.instance.activeCar.transform.position).magnitude > 500f)
                {
                    this.destruct();
                }
            }
        }
    }

}
