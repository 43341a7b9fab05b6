/*
 * Drives the menus and settings by clicking buttons through Program.Click, one frame per click,
 * then checks texts, PlayerPrefs, which menus are active, camera zoom and the lines that sound,
 * vibration, browser, quit, banner and animator calls print. Each test begins from GameTest's
 * fresh English launch with empty saved state. A Launch() mid-test restarts the scene while
 * PlayerPrefs and the printed output carry over, so line counts add up across it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LaunchGivesCrystalsOnceAndBringsSavedStateBack()
    {
        Assert.Equal("200", Words("CrystalsText"));
        Assert.Equal("Score: 0", Words("ScoreText"));
        Assert.Equal("High Score: 0", Words("HighScoreText"));
        Assert.Equal("Play", Words("PlayLabel"));
        Assert.Equal(3, GM.LivesIcons.Count(i => i.activeSelf));
        Assert.True(GM.BuyTutorial.activeSelf);
        Engine.Wait(5);
        // Camera values are compared within 0.01, after five seconds of game time.
        Assert.Equal(10, Camera.main.orthographicSize, 0.01);
        Assert.Equal(-1.5, Camera.main.transform.position.y, 0.01);

        Click("GameManager", "SelectShip");
        Click("GameManager", "ChangeSpaceShip", "1");
        Click("GameManager", "BuySpaceship");
        GM.AddScore(40);
        // PlayerPrefs survive the relaunch: 200 crystals less the 100 that ship 1 cost leaves 100
        // rather than a new 200, and the 40 points stand as the high score.
        Launch();
        Assert.Equal("100", Words("CrystalsText"));
        Assert.Equal("High Score: 40", Words("HighScoreText"));
        Assert.False(GM.BuyTutorial.activeSelf);
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        // Each change of LANG is followed by Launch, so the rebuilt scene reads the new language.
        Environment.SetEnvironmentVariable("LANG", "pt_BR.UTF-8");
        Launch();
        Assert.Equal("Pontos: 0", Words("ScoreText"));
        Assert.Equal("Recorde: 0", Words("HighScoreText"));
        Assert.Equal("Jogar", Words("PlayLabel"));
        GM.Lives = 0;
        GM.Death();
        Assert.Equal("Pontos: 0", Words("DeathScoreText"));

        // Other languages keep the texts as they are
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        Launch();
        // An empty ScoreText means no language's wording was written into it for German.
        Assert.Equal("", Words("ScoreText"));
    }

    [Fact]
    public void SelectorShowsEachShipAndClampsAtBothEnds()
    {
        Click("GameManager", "SelectShip");
        Assert.True(GM.SpaceshipSelector.activeSelf);
        // Ship 0 is free, with damage 5 shown as 2 on the damage bar.
        Assert.Equal("0", Words("BuyValueText"));
        Assert.Equal("5", Words("DamageText"));
        Assert.Equal(2, GM.DamageBar.value);
        Click("GameManager", "ChangeSpaceShip", "-1");
        Assert.Equal(1, Lines("sound Select"));
        Click("GameManager", "ChangeSpaceShip", "1");
        Click("GameManager", "ChangeSpaceShip", "1");
        Click("GameManager", "ChangeSpaceShip", "1");
        // The -1 click holds at ship 0 with one Select line; the +1 clicks go to 1, then 2, then
        // hold at 2, adding only two more lines: three lines from four clicks.
        Assert.Equal(3, Lines("sound Select"));
        Assert.Equal(2, GM.CurrentSpaceShip);
        Assert.True(GM.Spaceships[2].activeSelf);
        Assert.False(GM.Spaceships[0].activeSelf);
        // The last ship costs 300 and deals 15, shown as 4 on the bar with a red fill.
        Assert.Equal("300", Words("BuyValueText"));
        Assert.Equal("15", Words("DamageText"));
        Assert.Equal(4, GM.DamageBar.value);
        Assert.Equal(new Color(1, 0, 0), GM.DamageBar.fillRect.GetComponent<Image>().color);
        Assert.Equal("Spaceship2", GM.LivesIcons[0].GetComponent<Image>().sprite.name);
        Engine.Wait(5);
        // Choosing a ship zooms in to size 3 at height -4.15; going back to the menu returns to
        // size 10.
        Assert.Equal(3, Camera.main.orthographicSize, 0.01);
        Assert.Equal(-4.15, Camera.main.transform.position.y, 0.01);

        Click("GameManager", "BackToMainMenu");
        Engine.Wait(5);
        Assert.Equal(10, Camera.main.orthographicSize, 0.01);
    }

    [Fact]
    public void BuyingSpendsCrystalsOnlyWhenThereAreEnough()
    {
        Click("GameManager", "SelectShip");
        Click("GameManager", "ChangeSpaceShip", "1");
        Click("GameManager", "BuySpaceship");
        // Ship 1 costs 100 of the 200 crystals; the saved and the selector counts both show what
        // is left.
        Assert.Equal(100, PlayerPrefs.GetInt("Crystals"));
        Assert.Equal("100", Words("SelectorCrystalsText"));
        Assert.False(GM.BuyButton.activeSelf);
        Assert.False(GM.BuyTutorial.activeSelf);
        Assert.Equal(1, Lines("sound Buy"));

        Click("GameManager", "ChangeSpaceShip", "1");
        // Ship 2 costs 300 against 100 held: the insufficient-crystals menu opens, nothing is
        // spent and no second Buy sound plays.
        Click("GameManager", "BuySpaceship");
        Assert.True(GM.InsufficientCrystalsMenu.activeSelf);
        Assert.True(GM.BuyButton.activeSelf);
        Assert.Equal(100, GM.Crystals);
        Assert.Equal(1, Lines("sound Buy"));
    }

    [Fact]
    public void PlayStartsTheGameOnTheChosenShip()
    {
        Click("GameManager", "SelectShip");
        Click("GameManager", "ChangeSpaceShip", "1");
        Click("GameManager", "Play");
        Assert.True(GM.Player.GetComponent<SpaceShip>().enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(1, Lines("sound Play"));
        Assert.Equal(1, Lines("banner banner-unit Bottom"));
        Engine.Wait(5);
        // After five seconds of play the camera sits at size 8, the ship has fired, enemies are
        // out and the wave clock is past 4.
        Assert.Equal(8, Camera.main.orthographicSize, 0.01);
        Assert.True(Count("Bullet1") > 0);
        Assert.True(Count("Enemy") > 0);
        Assert.True(GM.Waves.CurrentTime > 4);

        Launch();
        Assert.Equal(1, GM.CurrentSpaceShip);
    }

    [Fact]
    public void BeatingTheHighScoreSavesAndColoursIt()
    {
        // With 50 saved, 30 leaves the saved best and the normal colour alone; 60 exceeds it, is
        // saved and turns the score the high colour.
        PlayerPrefs.SetInt("HighScore", 50);
        GM.AddScore(30);
        Assert.Equal("Score: 30", Words("ScoreText"));
        Assert.Equal("+30", Words("ScoreAddText"));
        Assert.Equal(GM.ScoreTextNormalColor, GM.ScoreText.color);
        GM.AddScore(30);
        Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("High Score: 60", Words("HighScoreText"));
        Assert.Equal(GM.ScoreTextHighColor, GM.ScoreText.color);
    }

    [Fact]
    public void EscapePausesOnceAndResumeGoesOn()
    {
        StartPlaying();
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        // Pausing sets time scale 0, so one second with the stick held right leaves the ship where
        // it was.
        Assert.Equal(0, Time.timeScale);
        Assert.True(GM.PauseMenu.activeSelf);
        Assert.True(Cursor.visible);
        Vector3 At = GM.Player.transform.position;
        Input.SetAxis("Horizontal", 1);
        Engine.Wait(1);
        Assert.Equal(At, GM.Player.transform.position);

        // With the menu hidden while still paused, the controller's button 7 does not open it
        // again; Resume then restores time scale 1 and hides the cursor.
        GM.PauseMenu.SetActive(false);
        Input.Press(KeyCode.JoystickButton7);
        Engine.Frame();
        Assert.False(GM.PauseMenu.activeSelf);
        Click("GameManager", "Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void LeavingRebuildsTheSceneOrQuits()
    {
        GameManager Before = GM;
        GM.AddScore(10);
        // After the click's frame and one more, GameManager.instance is a new object and the score
        // is back to 0.
        Click("GameManager", "LoadScene", "Game");
        Engine.Frame();
        Assert.NotSame(Before, GM);
        Assert.Equal("Score: 0", Words("ScoreText"));
        Click("GameManager", "OpenDownloadPage");
        Assert.Equal(1, Lines("open https://play.google.com/store/apps/details?id="));
        Click("GameManager", "Exit");
        Assert.Equal(1, Lines("quit"));
        Click("GameManager", "ResetProgress");
        Assert.Equal(2, Lines("quit"));
        Assert.Equal(0, PlayerPrefs.GetInt("Crystals"));
        Assert.Equal("", PlayerPrefs.GetString("AlreadyPlayed"));
    }

    [Fact]
    public void SettingsSwitchAndComeBackOnTheNextLaunch()
    {
        Click("SettingsMenu", "SwitchSound");
        Click("SettingsMenu", "SwitchVibration");
        Click("SettingsMenu", "SwitchParticles");
        Click("SettingsMenu", "SaveSensivity", "8");
        AudioManager.Instance.PlaySound("Buy");
        Assert.Equal(0, Lines("sound Buy"));

        // Volume is reset to 1 by hand so that the 0 read after Launch can only come from the
        // saved setting.
        AudioListener.volume = 1;
        Launch();
        Assert.Equal(0, AudioListener.volume);
        Assert.False(GM.Vibration);
        Assert.False(GM.Particles);
        Assert.Equal("VibrationOFF", GM.VibrationButton.GetComponent<Image>().sprite.name);
        Assert.Equal(8, GameObject.Find("SensivitySlider").GetComponent<Slider>().value);

        Click("SettingsMenu", "SwitchSound");
        Click("SettingsMenu", "SwitchVibration");
        Click("SettingsMenu", "SwitchParticles");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Lines("vibrate"));
        Assert.True(GM.Particles);
        Assert.Equal("true", PlayerPrefs.GetString("Vibration"));
    }

    [Fact]
    public void SocialLinksOpenOrCloseByTheMenuScale()
    {
        // At the menu's starting scale SwitchMenu plays Open; once the scale is 1 it plays Close.
        Click("SocialLinks", "SwitchMenu");
        Assert.Equal(1, Lines("animator SocialLinksMenu Open"));
        GameObject.Find("SocialLinksMenu").transform.localScale = new Vector3(1, 1, 1);
        Click("SocialLinks", "SwitchMenu");
        Assert.Equal(1, Lines("animator SocialLinksMenu Close"));
        Click("SocialLinks", "OpenURL", "https://example.com/page");
        Assert.Equal(1, Lines("open https://example.com/page"));
    }

    [Fact]
    public void MessageShowsForItsTime()
    {
        Click("GameManager", "ShowMessage", "Hello", "1");
        Assert.Equal("Hello", Words("MessageText"));
        // A message of 1 second is still up at 0.9 s and gone at 1.0 s.
        Engine.Wait(0.9f);
        Assert.True(GM.MessageMenu.activeSelf);
        Engine.Wait(0.1f);
        Assert.False(GM.MessageMenu.activeSelf);
    }

    [Fact]
    public void SmallBehavioursFollowTurnAndSetText()
    {
        Transform HP = GM.Player.GetComponent<LifeSystem>().HPSlider.transform;
        HP.gameObject.SetActive(true);
        GM.Player.transform.position = new Vector3(2, 1, 0);
        HP.rotation = Quaternion.Euler(0, 0, 30);
        Engine.Frame();
        // The HP slider follows the ship one unit lower and drops the rotation it was given, back
        // to identity.
        Assert.Equal(new Vector3(2, 0, 0), HP.position);
        Assert.Equal(Quaternion.identity, HP.rotation);

        Transform Planet = GameObject.Find("Planet").transform;
        Quaternion Before = Planet.rotation;
        Engine.Wait(1);
        // The planet turns 5 degrees about z per second; only the z part is compared, within
        // 0.0001.
        Assert.Equal((Before * Quaternion.Euler(0, 0, 5)).z, Planet.rotation.z, 0.0001);

        Click("PlayLabel", "SetText", "Go");
        Assert.Equal("Go", Words("PlayLabel"));
    }

    [Fact]
    public void EachSoundPlaysThroughItsOwnSource()
    {
        AudioManager.Instance.PlaySound("Explosion_2");
        Assert.Equal(1, Lines("sound Explosion_2"));
        Assert.Equal(GM.AudioManager.Sounds.Length, GM.AudioManager.Sounds.Select(s => s.Source).Distinct().Count());
        Assert.All(GM.AudioManager.Sounds, s => Assert.Same(s.Clip, s.Source.clip));
    }
}
