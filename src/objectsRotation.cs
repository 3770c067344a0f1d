/*
 * Spins the object about the up axis by speed times frame time each frame.
 */
using UnityEngine;

public class objectsRotation : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        transform.RotateAround(Vector3.up, this.speed * Time.deltaTime);
    }
}
