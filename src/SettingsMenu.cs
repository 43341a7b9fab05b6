/*
 * Restores and toggles sound, vibration and particle settings, saving each as a "true" or "false"
 * string in PlayerPrefs and copying the vibration and particle flags onto GameManager. Start
 * applies saved values once; each Switch method reads the current icon as the setting's state and
 * flips both.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    public Sprite SoundONIcon;
    public Sprite SoundOFFIcon;

    public Sprite VibrationONIcon;
    public Sprite VibrationOFFIcon;
    public Sprite ParticlesONIcon;
    public Sprite ParticlesOFFIcon;

    public Image SoundImage;
    public Image VibrationImage;
    public Image ParticlesImage;
    public Slider SensivitySlider;
    public GameManager GameManager;

    private void Start()
    {
        // Only an explicit "false" changes anything, so a missing key leaves the icons, volume and
        // flags as set in the scene.
        if(PlayerPrefs.GetString("Audio") == "false")
        {
            SoundImage.sprite = SoundOFFIcon;
            AudioListener.volume = 0;
        }

        if (PlayerPrefs.GetString("Vibration") == "false")
        {
            VibrationImage.sprite = VibrationOFFIcon;
            GameManager.Vibration = false;
        }
        if (PlayerPrefs.GetString("Particles") == "false")
        {
            ParticlesImage.sprite = ParticlesOFFIcon;
            GameManager.Particles = false;
        }

        // GetFloat gives 0 for a missing key, so an unsaved sensitivity keeps the slider's own
        // value.
        if(PlayerPrefs.GetFloat("Sensivity") > 0)
        {
            SensivitySlider.value = PlayerPrefs.GetFloat("Sensivity");
        }
    }

    /// <summary>
    /// Unmuting sets the listener volume back to 1, not to any earlier level.
    /// </summary>
    public void SwitchSound()
    {
        //Switches from on to off
        if(SoundImage.sprite == SoundONIcon)
        {
            SoundImage.sprite = SoundOFFIcon;
            AudioListener.volume = 0;
            PlayerPrefs.SetString("Audio", "false");
        }
        //Switches from off to on
        else
        {
            SoundImage.sprite = SoundONIcon;
            AudioListener.volume = 1;
            PlayerPrefs.SetString("Audio", "true");
        }
    }

    public void SwitchVibration()
    {
        if (VibrationImage.sprite == VibrationONIcon)
        {
            VibrationImage.sprite = VibrationOFFIcon;
            GameManager.Vibration = false;
            PlayerPrefs.SetString("Vibration", "false");
        }
        else
        {
            VibrationImage.sprite = VibrationONIcon;
            GameManager.Vibration = true;
            // Vibrates once as the setting is turned on.
            Handheld.Vibrate();
            PlayerPrefs.SetString("Vibration", "true");
        }
    }

    public void SwitchParticles()
    {
        if (ParticlesImage.sprite == ParticlesONIcon)
        {
            ParticlesImage.sprite = ParticlesOFFIcon;
            GameManager.Particles = false;
            PlayerPrefs.SetString("Particles", "false");
        }
        else
        {
            ParticlesImage.sprite = ParticlesONIcon;
            GameManager.Particles = true;
            PlayerPrefs.SetString("Particles", "true");
        }
    }

    /// <summary>
    /// Start restores this only when it is above 0, so a saved 0 is not reapplied.
    /// </summary>
    public void SaveSensivity(float Value)
    {
        PlayerPrefs.SetFloat("Sensivity", Value);
    }
}
