/*
 * Spins the object each frame. The angles are degrees per second on each axis.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour
{
    public float angleX;
    public float angleY;
    public float angleZ;

    void Update()
    {
        transform.Rotate(angleX * Time.deltaTime, angleY * Time.deltaTime, angleZ * Time.deltaTime);
    }
}
