using UnityEngine;

/// <summary>
/// Read by SpaceShip on pickup. Value is passed to GameManager.AddCrystal.
/// </summary>
public class Crystal : MonoBehaviour {
    public int Value;
}
