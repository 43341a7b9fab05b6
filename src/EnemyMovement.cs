using UnityEngine;

/// <summary>
/// Sways the Sprite side to side about the enemy's root, which falls with StraightDown.
/// </summary>
public class EnemyMovement : MonoBehaviour
{
    public GameObject Sprite; //the child that shows the enemy
    public float SwayWidth, SwaySpeed;

    private void Update()
    {
        Sprite.transform.localPosition = new Vector3(Mathf.Sin(Time.time * SwaySpeed) * SwayWidth, 0, 0);
    }
}
