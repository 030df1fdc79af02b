/*
 * Each Update advances a time counter by MGTime.delta25 and rewrites only the chosen axis of the
 * local rotation, leaving the other two axes at their current values.
 */
using UnityEngine;

/// <summary>
/// Swings the chosen axis sinusoidally, up to ±_magnitude degrees around that axis's starting angle.
/// </summary>
public class GE_FlagWaving : MonoBehaviour
{
    public float _speed = 0.2f;
    public float _magnitude = 22f;
    /// <summary>
    /// _startingY duplicates _startingEuler.y and supplies the base angle for the Y case.
    /// </summary>
    float _startingY;
    Vector3 _startingEuler;
    float _time = 0f;
    public enum WavingAxis
    {
        X,
        Y,
        Z
    }
    public WavingAxis axis = WavingAxis.Y;

    void Start()
    {
        _startingY = this.transform.localRotation.eulerAngles.y;
        _startingEuler = this.transform.localRotation.eulerAngles;
    }

    void Update()
    {
        _time += MGTime.delta25;
        // The base angle is the starting value of the chosen axis.
        float baseRot = axis == WavingAxis.X ? _startingEuler.x : (axis == WavingAxis.Z ? _startingEuler.z : _startingY);
        // With the defaults, _speed 0.2 gives one full swing every 2π/0.2 ≈ 31.4 units of
        // accumulated time, and the angle peaks at the base angle ±22 degrees.
        float targetRot = baseRot + (Mathf.Sin(_time * _speed) * _magnitude);
        switch (axis)
        {
            // The other axes are read back from the current rotation, so anything else turning
            // them keeps its effect.
            case WavingAxis.X:
                this.transform.localRotation = Quaternion.Euler(targetRot, this.transform.localRotation.eulerAngles.y, this.transform.localRotation.eulerAngles.z);
                break;
            case WavingAxis.Y:
                this.transform.localRotation = Quaternion.Euler(this.transform.localRotation.eulerAngles.x, targetRot, this.transform.localRotation.eulerAngles.z);
                break;
            case WavingAxis.Z:
                this.transform.localRotation = Quaternion.Euler(this.transform.localRotation.eulerAngles.x, this.transform.localRotation.eulerAngles.y, targetRot);
                break;
        }
    }

}
