/*
 * After every frame's updates, places this object at Target plus Offset, unrotated.
 */
using UnityEngine;

public class PositionOffset : MonoBehaviour
{
    public Transform Target;
    public Vector3 Offset;

    private void LateUpdate()
    {
        transform.position = Target.position + Offset;
        transform.eulerAngles = Vector3.zero;
    }
}
