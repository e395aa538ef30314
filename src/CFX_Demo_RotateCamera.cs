/*
 * Orbits this object around rotationCenter about the world up axis at speed degrees per second,
 * and the static rotating flag pauses every instance at once.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public Transform rotationCenter;
    public float speed = 30;
    public static bool rotating = true;

    void Update()
    {
        //Rotate the camera every frame so it keeps looking at the target
        if (rotating)
        {
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
