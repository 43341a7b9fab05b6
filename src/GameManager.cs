using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Central game state and UI controller. The camera in Update follows one of three states: Playing,
/// SelectingShip, or neither (main menu).
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach it from their own Start or later.
    /// </summary>
    public static GameManager instance;

    public AudioManager AudioManager;

    //Lives
    [Space]
    [Header("Lives")]

    public int Lives;
    public int MaxLives;
    public GameObject[] LivesIcons;

    //Player and Spawning
    [Space]
    [Header("PlayerAndSpawners")]

    public Vector3 PlayerStartPosition;
    /// <summary>
    /// Index into Spaceships. ChangeSpaceShip clamps it to 0..Spaceships.Length-1, but the value
    /// loaded from PlayerPrefs in Start is not clamped.
    /// </summary>
    public int CurrentSpaceShip;
    public GameObject[] Spaceships;
    public GameObject Player;
    public Spawner[] Spawners;
    public Spawner HeartSpawner;

    //CameraSize
    [Space]
    [Header("Camera")]

    public Camera Cam;
    public float CameraSize;
    public float CameraSizeAdjustSpeed;
    /// <summary>
    /// Playing and SelectingShip pick the camera target in Update. When both are false, the
    /// main-menu framing is used.
    /// </summary>
    public bool Playing; //false by default
    public bool SelectingShip; //true if the player is selecting the ship

    //Scores
    [Space]
    [Header("Scores")]
    
    public GameObject SpaceshipSelector;
    public Text ScoreText; //the in-game score text
    public Text DeathScoreText;
    public Text HighScoreText;
    public Color ScoreTextNormalColor;
    public Color ScoreTextHighColor;
    public Text[] CrystalsTexts; //all the texts of crystals
    public int Score;

    //UI (PauseMenu/DeathMenu)
    [Space]
    [Header("UI")]

    public GameObject InGameUI;
    public GameObject PauseMenu;
    public GameObject DeathMenu;

    //Rendering
    [Space]
    [Header("Rendering")]

    public RenderTexture FakeRender; //the rendering target of the camera

    //Waves
    [Space]
    [Header("Waves")]

    public Waves Waves;

    //Score
    [Space]
    [Header("Add Score Animation")]

    public GameObject ScoreAddText; //the text that animates when you gain score
    public GameObject ScoreAddTextParent; //its parent transform

    //Crystal
    [Space]
    [Header("Crystals")]

    public GameObject CrystalAddText; //the text that animates when you get a crystal
    public Transform CrystalAddTextParent; //its parent transform

    public int Crystals;
    public GameObject BuyButton;
    public Text BuyValueText;
    public GameObject InsufficientCrystalsMenu;
    public GameObject MessageMenu;
    public Text MessageText;
    int Messages; //how many messages were shown
    public AdMob AdMob;
    public Slider DamageBar;
    public Text DamageText;
    public Text BuyConfirmValueText;
    public GameObject BuyTutorial;
    public GameObject CrystalAdButton;

    //Settings
    [Space]
    [Header("Settings")]

    public bool Vibration = true; //true by default

    public bool Particles = true;

    public GameObject AudioButton;

    public GameObject VibrationButton;

    private void Awake() //Happens even if disabled
    {
        instance = this;
    }

    private void Start()
    {
        // Spawners stay idle until Play calls AllowSpawners(true).
        AllowSpawners(false);

        //Disable the player cannons and movement
        Player.GetComponent<SpaceShip>().enabled = false;
        Player.GetComponent<AutoShooting>().enabled = false;

        UpdateScores();

        ShowCursor(true);

        UpdateLivesIcons();

        //Setting the fake render width to your screen's size
        float FakeRenderWidth = FakeRender.height / (float)Screen.height * Screen.width;
        FakeRender.width = (int)FakeRenderWidth;
        Camera.main.aspect = (float)FakeRender.width / FakeRender.height;
        
        Crystals = PlayerPrefs.GetInt("Crystals");
        UpdateCrystals();

        // This runs while CurrentSpaceShip still holds its Inspector value, because the saved ship
        // is only read on the next line. The selector's ChangeSpaceShip(0) later refreshes Player
        // to the saved index.
        UpdatePlayer();

        CurrentSpaceShip = PlayerPrefs.GetInt("Spaceship");

        //Give 200 crystals if it is the first time playing and update it.
        if(PlayerPrefs.GetString("AlreadyPlayed") != "true")
        {
            Crystals += 200;
            UpdateCrystals();
            PlayerPrefs.SetString("AlreadyPlayed", "true");
        }

        //Hide the buy tutorial if it was already seen
        if(PlayerPrefs.GetString("AlreadySeenTutorial") == "true")
        {
            BuyTutorial.SetActive(false);
        }
    }

    public void SelectShip() //Once you hit the 'Select Spaceship' button
    {
        SelectingShip = true;
        SpaceshipSelector.SetActive(true);
        // Passing zero only re-applies the current index, which refreshes the player model and the
        // buy and stat UI without moving the selection.
        ChangeSpaceShip(0);
    }

    public void Play() //Once you hit the 'Play' button at the spaceship selector
    {
        //Enables player controls (movement + auto shooting)
        Player.GetComponent<SpaceShip>().enabled = true;
        Player.GetComponent<AutoShooting>().enabled = true;

        AllowSpawners(true); //ALLOW the spawners to spawn

        //Sets the game state
        Playing = true;
        SelectingShip = false;

        //Lock mouse cursor
        ShowCursor(false);

        Waves.Active = true; //Allow the wave counter
        // Saving the chosen ship here means the next launch opens on it.
        PlayerPrefs.SetInt("Spaceship", CurrentSpaceShip);

        AudioManager.Instance.PlaySound("Play"); //Audio
        AdMob.RequestBanner(); //Ad banner
    }

    //Once you hit the "Back" button when you're in the spaceship selector screen.
    public void BackToMainMenu()
    {
        Playing = false;
        SelectingShip = false;
    }

    private void Update()
    {
        // The zoom and position lerps move a fraction of the remaining distance each frame, so
        // they ease toward their targets and never overshoot. Ship selection and the menu use
        // twice the speed.
        if (Playing)
        {
    
            //Adjust camera zoom
            Cam.orthographicSize = Mathf.Lerp(Cam.orthographicSize, CameraSize, CameraSizeAdjustSpeed * Time.deltaTime);
            Cam.transform.position = Vector3.Lerp(Cam.transform.position, new Vector3(0, 0, -10), CameraSizeAdjustSpeed * Time.deltaTime);

            //If hit escape or the controller's start button, pause the game
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7))
            {
                Pause();
            }
        }
        if (SelectingShip)
        {
            //Adjust camera zoom
            Cam.orthographicSize = Mathf.Lerp(Cam.orthographicSize, 3, CameraSizeAdjustSpeed * Time.deltaTime * 2);
            Cam.transform.position = Vector3.Lerp(Cam.transform.position, new Vector3(0, -4.15f, -10), CameraSizeAdjustSpeed * Time.deltaTime * 2);
        }

        if(!SelectingShip && !Playing)
        {
            //Adjust camera zoom
            Cam.orthographicSize = Mathf.Lerp(Cam.orthographicSize, 10, CameraSizeAdjustSpeed * Time.deltaTime * 2);
            Cam.transform.position = Vector3.Lerp(Cam.transform.position, new Vector3(0, -1.5f, -10), CameraSizeAdjustSpeed * Time.deltaTime * 2);
        }
    }

    //VOID BUY SPACESHIP
    public void BuySpaceship()
    {
        //If you have equal or more crystals than the spaceship's cost
        if (Spaceships[CurrentSpaceShip].GetComponent<SpaceShip>().Cost <= Crystals)
        {
            //PlayerPrefs 
            PlayerPrefs.SetInt("Spaceship" + CurrentSpaceShip, 1);
            Crystals -= Spaceships[CurrentSpaceShip].GetComponent<SpaceShip>().Cost;
            PlayerPrefs.SetInt("Crystals", Crystals);

            AudioManager.Instance.PlaySound("Buy"); //Audio
            UpdateCrystals(); //Update Crystals UI
            UpdateSelectShipUI(); //Update the spaceship selection menu
            // A first purchase counts as having seen the buy tutorial, so it stays hidden on later
            // launches.
            PlayerPrefs.SetString("AlreadySeenTutorial", "true");
            BuyTutorial.SetActive(false);
        }
        //Not enough crystals
        else
        {
            InsufficientCrystalsMenu.SetActive(true); //Enables a menu on the spaceship selector saying 'not enough crystals'
        }
    }

    //VOID CHANGE SPACESHIP
    //Goes foward or backwards depending on the int passed.
    public void ChangeSpaceShip(int Value)
    {
        //Add the value that you passed
        CurrentSpaceShip += Value;

        //The select sound plays unless the index had to be clamped.
        bool Play = true;

        // The two clamps keep the index in range at either end of the list and mute the select
        // sound when no move happened.
        if (CurrentSpaceShip < 0)
        {
            CurrentSpaceShip = 0;
            Play = false;
        }
        if (CurrentSpaceShip > Spaceships.Length - 1)
        {
            CurrentSpaceShip = Spaceships.Length - 1;
            Play = false;
        }

        //Audio
        if (Play)
        {
            AudioManager.Instance.PlaySound("Select");
        }

        UpdatePlayer();
        UpdateSelectShipUI();
    }

    //VOID UPDATE SPACESHIP SELECTION MENU
    //Updates the price and stats of the menu that you use to select the spaceship.
    private void UpdateSelectShipUI()
    {
        //If you own the new ship
        if (PlayerPrefs.GetInt("Spaceship" + CurrentSpaceShip) == 1)
        {
            BuyButton.SetActive(false);
        }
        //If you don't
        else
        {
            BuyButton.SetActive(true);
            BuyValueText.text = "" + Spaceships[CurrentSpaceShip].GetComponent<SpaceShip>().Cost;
        }

        //Updates the numbers
        DamageBar.value = (Spaceships[CurrentSpaceShip].GetComponent<AutoShooting>().Bullets[0].GetComponent<Bullet>().Damage + 5) / 5f;
        DamageBar.fillRect.GetComponent<Image>().color = Spaceships[CurrentSpaceShip].GetComponent<AutoShooting>().Bullets[0].GetComponent<SpriteRenderer>().color;
        DamageText.text = "" + Spaceships[CurrentSpaceShip].GetComponent<AutoShooting>().Bullets[0].GetComponent<Bullet>().Damage;
        BuyConfirmValueText.text = "" + Spaceships[CurrentSpaceShip].GetComponent<SpaceShip>().Cost;
    }

    //VOID UPDATE PLAYER
    //Changes the player depending on what spaceship you select.
    public void UpdatePlayer()
    {
        //Disable all the spaceships
        foreach (GameObject e in Spaceships)
        {
            e.SetActive(false);
        }

        //Enable the selected one
        //And set the life icons to it
        Spaceships[CurrentSpaceShip].SetActive(true);
        Player = Spaceships[CurrentSpaceShip];
        // Every life icon shows the current ship's sprite.
        for (int i = 0; i < LivesIcons.Length; i++)
        {
            LivesIcons[i].GetComponent<Image>().sprite = Spaceships[CurrentSpaceShip].GetComponent<SpriteRenderer>().sprite;
        }
    }
    #region Crystal

    //VOID ADD CRYSTAL
    //Adds an integer to the variable Crystal
    //And updates the Crystals Text
    public void AddCrystal(int Value)
    {
        Crystals += Value;

        Instantiate(CrystalAddText, CrystalAddTextParent);
        UpdateCrystals();

        AudioManager.Instance.PlaySound("CrystalCollect"); //Audio
    }

    //VOID UPDATE CRYSTALS
    //Updates the Crystals Texts
    //And saves the data of crystals
    public void UpdateCrystals()
    {
        // Every crystal change is saved at once, so crystals survive a quit in mid-run.
        PlayerPrefs.SetInt("Crystals", Crystals);

        //Updates all the crystals texts
        for (int i = 0; i < CrystalsTexts.Length; i++)
        {
            CrystalsTexts[i].text = "" + Crystals;
        }
    }

    #endregion
    #region Lives

    //VOID DEATH
    public void Death()
    {
        //Removes 1 life
        Lives--;

        //Disable the special meter
        Player.GetComponent<SpaceShip>().SpecialAmmoSlider.gameObject.SetActive(false);
        Player.GetComponent<SpaceShip>().SpecialAmmoTime = 0;

        //Do this if you don't have any lives left
        if (Lives < 0)
        {
            //Enable the death menu
            DeathMenu.SetActive(true);
            if(Application.systemLanguage == SystemLanguage.English)
            {
                DeathScoreText.text = "Score: " + Score;
            }
            if(Application.systemLanguage == SystemLanguage.Portuguese)
            {
                DeathScoreText.text = "Pontos: " + Score;
            }
            // Destroy takes effect at the end of the frame, so the Player calls below still reach
            // the components.
            Destroy(Player); //Delete the player
            ShowCursor(true); //Unlock mouse cursor
            PlayerPrefs.SetInt("Crystals", Crystals); //Save crystal count

            AudioManager.Instance.PlaySound("GameOver"); //Audio
        }

        //Do this if you have lives
        else
        {
            StartCoroutine(Respawn(2));
        }

        // Stopping the ship's coroutines prevents shooting or blinking from carrying over into the
        // respawn or the death screen.
        Player.GetComponent<SpaceShip>().StopAllCoroutines();
        Player.GetComponent<AutoShooting>().StopAllCoroutines();

        Player.GetComponent<AutoShooting>().CurrentBullet = 0;

        UpdateLivesIcons();
    }

    //VOID ADD LIFE
    public void AddLife()
    {
        Lives++;
        // Hearts beyond MaxLives are discarded, though the collect sound still plays.
        if(Lives > MaxLives)
        {
            Lives = MaxLives;
        }

        UpdateLivesIcons();

        AudioManager.Instance.PlaySound("HeartCollect"); //Audio
    }

    //VOID UPDATE LIVES ICONS
    public void UpdateLivesIcons()
    {
        for (int i = 0; i < LivesIcons.Length; i++)
        {
            // Icons 0..Lives are shown, which is Lives + 1 icons. With Lives = 2, three icons
            // appear; with Lives = 0, one icon appears for the last ship.
            if(i <= Lives)
            {
                LivesIcons[i].SetActive(true);
            }
            else
            {
                LivesIcons[i].SetActive(false);
            }
        }
    }
    #endregion
    #region Score

    //VOID ADD SCORE
    public void AddScore(int Value)
    {
        //Adds 
        Score += Value;
        //Makes an animation of "+Value" ---> Adds a little text.
        GameObject TextObject = Instantiate(ScoreAddText, ScoreAddTextParent.transform);
        TextObject.GetComponent<Text>().text = "+" + Value;
        //Updates texts
        UpdateScores();
    }

    //VOID UPDATE SCORES
    //Updates Score and High Score
    public void UpdateScores()
    {
        //Updates high score
        if (Score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", Score);
            ScoreText.color = ScoreTextHighColor;
        }
        else
        {
            ScoreText.color = ScoreTextNormalColor;
        }
        // Only English and Portuguese system languages set these texts. For any other language
        // they keep their previous content.
        if(Application.systemLanguage == SystemLanguage.English)
        {
            //Updates high score
            ScoreText.text = "Score: " + Score;
            HighScoreText.text = "High Score: " + PlayerPrefs.GetInt("HighScore");
        }
        if(Application.systemLanguage == SystemLanguage.Portuguese)
        {
            //Updates high score
            ScoreText.text = "Pontos: " + Score;
            HighScoreText.text = "Recorde: " + PlayerPrefs.GetInt("HighScore");
        }
    }
    #endregion

    //ENUMERATOR RESPAWN
    //When the player is hit, he doesnt die anymore if he has lives left
    //The game waits for the delay amout of seconds, and the spaceship respawns.
    IEnumerator Respawn(float Delay)
    {
        Player.SetActive(false);

        yield return new WaitForSeconds(Delay);

        Player.SetActive(true);
        Player.transform.position = PlayerStartPosition;

        //Heals you by 500 (up to the max life)
        Player.GetComponent<LifeSystem>().Add(500);
        Player.GetComponent<LifeSystem>().UpdateSlider();

        // Respawn restarts shooting by hand because Death stopped AutoShooting's coroutines. The
        // ship then blinks for 2.5 seconds.
        Player.GetComponent<AutoShooting>().StartCoroutine(Player.GetComponent<AutoShooting>().ShootOneAtATime());
        Player.GetComponent<SpaceShip>().StartCoroutine(Player.GetComponent<SpaceShip>().Blink(2.5f));
    }

    //VOID ALLOW SPAWNERS
    //You can decide if you want to tell the spawners to actually spawn, or not.
    public void AllowSpawners(bool State)
    {
        //If you tell the spawners to be ABLE to spawn
        if (State)
        {
            //Basically sets the spawners to spawn.
            for (int i = 0; i < Spawners.Length; i++)
            {
                Spawners[i].StartCoroutine(Spawners[i].Spawn());
                Spawners[i].Decrease = State;
            }
        }
        //If you tell the spawners to NOT BE ABLE TO SPAWN
        if (!State)
        {
            //Undo everything
            for (int i = 0; i < Spawners.Length; i++)
            {
                Spawners[i].StopAllCoroutines();
                Spawners[i].Decrease = State;
            }
        }
    }

    //ENUMERATOR SHOW MESSAGE
    //Shows a text on screen
    public IEnumerator ShowMessage(string Text, float Time)
    {
        StopCoroutine("ShowMessage");
        int Message = ++Messages; //Only the latest message hides the menu
        MessageMenu.SetActive(true); //Enable the menu 
        MessageText.text = Text; //Changes the text
        yield return new WaitForSeconds(Time); //Waits the given amount of seconds
        if (Message == Messages)
        {
            MessageMenu.SetActive(false); //Disables the menu
        }
    }

    //VOID PAUSE
    //Self Explanatory
    public void Pause()
    {
        // Pausing only happens from normal speed, so pressing escape again while paused does
        // nothing. Resume sets the scale back to 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            PauseMenu.SetActive(true);
            ShowCursor(true);
        }
    }

    //VOID RESUME
    //Self Explanatory
    public void Resume()
    {
        Time.timeScale = 1;
        ShowCursor(false);
    }

    //VOID EXIT
    //Self Explanatory
    public void Exit()
    {
        Application.Quit();
    }

    //VOID LOAD SCENE
    //Self Explanatory
    public void LoadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }

    //VOID RESET PROGRESS
    //Deletes the progress (PlayerPrefs)
    public void ResetProgress()
    {
        //Deletes it
        PlayerPrefs.DeleteAll();
        //Automatically Quits Game for the changes to take effect
        Application.Quit();
    }

    //VOID SHOW CURSOR
    public void ShowCursor(bool State)
    {
        //Shows the cursor
        if (State)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        //Disables it
        if (!State)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }

    public void OpenDownloadPage()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.ShootingPixels");
    }
}
