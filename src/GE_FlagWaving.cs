using UnityEngine;

/// <summary>
/// Swings the chosen axis sinusoidally, up to ±_magnitude degrees around the starting Y angle.
/// </summary>
public class GE_FlagWaving : MonoBehaviour
{
    public float _speed = 0.2f;
    public float _magnitude = 22f;
    float _startingY;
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
    }

    void Update()
    {
        _time += MGTime.delta25;
        // The base angle is always the starting Y value even when the X or Z axis is chosen.
        float targetRot = _startingY + (Mathf.Sin(_time * _speed) * _magnitude);
        switch (axis)
        {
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
