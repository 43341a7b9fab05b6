/*
 * Spins the object each frame by Rotation degrees per second.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour
{
    public Vector3 Rotation;

    private void Update()
    {
        transform.Rotate(Rotation * Time.deltaTime);
    }
}
