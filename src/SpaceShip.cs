/*
 * Drives the player ship each frame: touch drags, or the combined mouse and keyboard axes, move
 * it, scaled by the sensitivity slider. Horizontal input tilts it toward the left or right
 * reference rotation while it keeps easing back to the idle one. Position is then clamped into the
 * MinPos to MaxPos box, and the special ammo countdown updates its slider. Trigger contacts with
 * tagged pickups adjust the AutoShooting delay, add lives or crystals through GameManager, or
 * start a special bullet coroutine, spawning floating text at the ship.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpaceShip : MonoBehaviour {
    public Slider SensivitySlider;
    public float RotationSensivity;
    public Transform MaxRotLeft, IdleRot, MaxRotRight;
    public float RotationAdjustSpeed;
    public float MinimumShootDelay; // The fastest the barrel can go
    public float FireRateUpgradeAmount; // How much the barrel will decrease its delay after picking up an upgrade
    public Vector2 MinPos, MaxPos;
    public GameManager GameManager;
    public GameObject FireRateText, FireRateMaxText;
    public GameObject HeartText, HeartMaxText;
    public Slider SpecialAmmoSlider;
    public float SpecialAmmoTime;
    /// <summary>
    /// Set only when a touch begins and cleared on any frame without touches, so a drag moves the
    /// ship from the frame after it starts.
    /// </summary>
    bool MovingFinger;

    [HideInInspector] public int Cost;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Skips the whole update while paused; the tilt Lerps use raw input deltas without
        // deltaTime, so they would otherwise still turn the ship.
        if (Time.timeScale == 0)
            return;

        if (Input.touchCount > 0)
        {
            if (MovingFinger == true)
            {
                // Translate works in local space by default, so the current tilt skews the move;
                // e.g. delta 20 px, slider 5, deltaTime 0.02 gives 20 × 0.5 × 0.02 = 0.2 units.
                transform.Translate(new Vector3(Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y, 0) * SensivitySlider.value / 10 * Time.deltaTime);
                if (Input.GetTouch(0).deltaPosition.x < 0)
                {
                    // Lerp factor is the drag distance times RotationSensivity; Quaternion.Lerp
                    // clamps it at 1, so e.g. delta -200 with sensitivity 0.01 snaps fully to
                    // MaxRotLeft.
                    transform.rotation = Quaternion.Lerp(transform.rotation, MaxRotLeft.localRotation, -Input.GetTouch(0).deltaPosition.x * RotationSensivity);
                }
                if (Input.GetTouch(0).deltaPosition.x > 0)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, MaxRotRight.localRotation, Input.GetTouch(0).deltaPosition.x * RotationSensivity);
                }
            }
            // Checked after the move step, so the frame where the touch begins never moves the
            // ship.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                MovingFinger = true;
            }
        }

        else
        {
            // Same formula as touch with an extra factor of 15; e.g. axis sum 1, slider 5,
            // deltaTime 0.02 gives 1 × 0.5 × 15 × 0.02 = 0.15 units.
            transform.Translate(new Vector3(Input.GetAxis("Mouse X") + Input.GetAxis("Horizontal"), Input.GetAxis("Mouse Y") + Input.GetAxis("Vertical"), 0) * SensivitySlider.value / 10 * 15 * Time.deltaTime);
            if (Input.GetAxis("Mouse X") + Input.GetAxis("Horizontal") < 0)
            {
                // Axis tilt uses an extra factor of 20; e.g. a sum of -0.5 with sensitivity 0.01
                // gives a factor of 0.1.
                transform.rotation = Quaternion.Lerp(transform.rotation, MaxRotLeft.localRotation, -(Input.GetAxis("Mouse X") + Input.GetAxis("Horizontal")) * RotationSensivity * 20);
            }
            if (Input.GetAxis("Mouse X") + Input.GetAxis("Horizontal") > 0)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, MaxRotRight.localRotation, (Input.GetAxis("Mouse X") + Input.GetAxis("Horizontal")) * RotationSensivity * 20);
            }
            MovingFinger = false;
        }

        // Runs after the tilt every frame, so tilt and the pull back to idle compete and the ship
        // straightens once input stops.
        transform.rotation = Quaternion.Lerp(transform.rotation, IdleRot.localRotation, RotationAdjustSpeed * Time.deltaTime);

        // Limiting movement inside the wall
        if (transform.position.x < MinPos.x)
        {
            // Each axis is clamped separately and z is forced to 0; e.g. MinPos.x -2 and x -2.3
            // sets x to -2.
            transform.position = new Vector3(MinPos.x, transform.position.y, 0);
        }
        if (transform.position.x > MaxPos.x)
        {
            transform.position = new Vector3(MaxPos.x, transform.position.y, 0);
        }
        
        if (transform.position.y < MinPos.y)
        {
            transform.position = new Vector3(transform.position.x, MinPos.y, 0);
        }
        if (transform.position.y > MaxPos.y)
        {
            transform.position = new Vector3(transform.position.x, MaxPos.y, 0);
        }

        // The countdown may end slightly below zero, e.g. 0.01 − 0.02 = −0.01, after which the
        // slider stays hidden.
        if (SpecialAmmoTime > 0)
        {
            SpecialAmmoTime -= Time.deltaTime;
            SpecialAmmoSlider.value = SpecialAmmoTime;
            SpecialAmmoSlider.gameObject.SetActive(true);
        }
        else
        {
            SpecialAmmoSlider.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The parameter hides UnityEngine.Time here; with the collider off no trigger contacts
    /// register until the wait ends.
    /// </summary>
    public IEnumerator Blink (float Time)
    {
        GetComponent<Animator>().SetTrigger("Blink");
        GetComponent<PolygonCollider2D>().enabled = false;
        yield return new WaitForSeconds(Time);
        GetComponent<Animator>().SetTrigger("Idle");
        GetComponent<PolygonCollider2D>().enabled = true;
    }

    private void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "FireRateUpgrade")
        {
            GetComponent<AutoShooting>().ShootDelay -= FireRateUpgradeAmount;
            // With delay 0.5, upgrade 0.1 and minimum 0.2, pickups give 0.4, 0.3, then 0.2, where
            // <= selects the max text.
            if (GetComponent<AutoShooting>().ShootDelay <= MinimumShootDelay)
            {
                GetComponent<AutoShooting>().ShootDelay = MinimumShootDelay;
                GameObject Text = Instantiate(FireRateMaxText, other.gameObject.transform.position, new Quaternion(0, 0, 0, 0));
                Text.GetComponent<RectTransform>().position = transform.position;
                Destroy(other.gameObject);
            }
            else
            {
                GameObject Text = Instantiate(FireRateText, other.gameObject.transform.position, new Quaternion(0, 0, 0, 0));
                Text.GetComponent<RectTransform>().position = transform.position;
                Destroy(other.gameObject);
            }
            AudioManager.Instance.PlaySound("PowerUp_0");
        }

        if (other.gameObject.tag == "Heart")
        {
            // At full lives the heart is not destroyed and only the max text appears.
            if (GameManager.Lives < GameManager.MaxLives)
            {
                GameManager.AddLife();
                GameObject Text = Instantiate(HeartText, other.gameObject.transform.position, new Quaternion(0, 0, 0, 0));
                Text.GetComponent<RectTransform>().position = transform.position;
                Destroy(other.gameObject);
            }
            else
            {
                GameObject Text = Instantiate(HeartMaxText, other.gameObject.transform.position, new Quaternion(0, 0, 0, 0));
                Text.GetComponent<RectTransform>().position = transform.position;
            }
        }

        if (other.gameObject.tag == "SpecialBulletPowerUp")
        {
            // Index and Time are read before the pickup is destroyed; the coroutine runs on
            // AutoShooting, not on this ship component.
            GetComponent<AutoShooting>().StartCoroutine(GetComponent<AutoShooting>().UseSpecialBullet(other.gameObject.GetComponent<SpecialBulletPowerUp>().Index, other.gameObject.GetComponent<SpecialBulletPowerUp>().Time));
            Destroy(other.gameObject);
            AudioManager.Instance.PlaySound("PowerUp_1");
        }

        if (other.tag == "Crystal")
        {
            GameManager.AddCrystal(other.gameObject.GetComponent<Crystal>().Value);
            Destroy(other.gameObject);
        }
    }
}
