/*
 * Holds the special bullet index and duration a pickup hands to shooting.
 */
using UnityEngine;

public class SpecialBulletPowerUp : MonoBehaviour {
    public int Index;
    public float Time;
}
