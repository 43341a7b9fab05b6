using UnityEngine;

public class StraightDown : MonoBehaviour {
    public float Speed;
    // Update is called once per frame
    void Update () {
        // Moves along the object's own down axis, at Speed units per second.
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
    }

}
