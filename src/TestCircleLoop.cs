/*
 * Spins its object about z by a fixed 0.03 degrees per frame, so the speed depends on the frame
 * rate.
 */
using UnityEngine;

public class TestCircleLoop : MonoBehaviour {

    public exSpriteFont Score;

    float rotSpeed = 0.03f;

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, rotSpeed));
    }
}
