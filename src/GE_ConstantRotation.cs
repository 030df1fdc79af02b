/*
 * Turns the object about its local y axis at _speed degrees per accumulated MGTime.delta25 unit,
 * measured from its starting y angle, while keeping the current x and z angles.
 */
using UnityEngine;

public class GE_ConstantRotation : MonoBehaviour
{
    public float _speed = 5f;
    float _startingY;
    float _time = 0f;

    void Start()
    {
        _startingY = this.transform.localRotation.eulerAngles.y;
    }

    void Update()
    {
        _time += MGTime.delta25;
        float targetYRot = _startingY + _time * _speed;
        this.transform.localRotation = Quaternion.Euler(new Vector3(this.transform.localRotation.eulerAngles.x, targetYRot, this.transform.localRotation.eulerAngles.z));
    }

}
