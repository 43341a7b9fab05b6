/*
 * Builds the whole game world in code: the camera, prefab templates, managers wired into
 * GameManager, the UI under Canvas, settings and the selectable ships. Engine.Asset keeps the
 * templates out of the running scene. Build is registered as SceneManager.Builder, so a scene
 * reload runs it again from nothing after the engine clears. The helpers build on one another: Obj
 * makes a named object with components under a parent, Ui adds RectTransform, and Label, Bar and
 * Menu specialise Ui. Falling adds the falling-sprite set that Shot and Pickup share, and Life
 * fits Foe and Spaceship with health. Order matters where a value reads an earlier one, such as
 * LivesIcons sized from MaxLives.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds in code the game's scene that Unity would load, with values such as the Inspector would hold.
/// Art is blank placeholder sprites and clips.
/// </summary>
public static class Scene
{
    /// <summary>
    /// PlaySound looks sounds up by these names. Each gets a blank clip carrying the same name.
    /// </summary>
    static readonly string[] SoundNames = { "Play", "Buy", "Select", "CrystalCollect", "GameOver", "HeartCollect", "Death_0", "Explosion_0", "Explosion_1", "Explosion_2", "Explosion_3", "PowerUp_0", "PowerUp_1" };

    public static void Build()
    {
        // Registering on every build lets each reload rebuild the scene the same way.
        SceneManager.Builder = Build;

        GameObject Cam = Obj("Main Camera", null, typeof(Camera));
        Cam.tag = "MainCamera";
        // This starts equal to GameManager.CameraSize below.
        Cam.GetComponent<Camera>().orthographicSize = 8;
        Cam.transform.position = new Vector3(0, 0, -10);

        //Prefabs
        GameObject Particles = Engine.Asset(Obj("DeathParticles", null));
        // Pickup makes each tag equal to the name, so this prefab is tagged "Crystal".
        GameObject Crystal = Pickup("Crystal", typeof(Crystal));
        Crystal.GetComponent<Crystal>().Value = 1;
        GameObject FireRate = Pickup("FireRateUpgrade");
        GameObject Special = Pickup("SpecialBulletPowerUp", typeof(SpecialBulletPowerUp));
        Special.GetComponent<SpecialBulletPowerUp>().Index = 1;
        Special.GetComponent<SpecialBulletPowerUp>().Time = 5;
        GameObject Heart = Pickup("Heart");
        // The enemy has 20 life, falls at 2 units a second and is worth 10 score. It can drop a
        // crystal, a fire-rate upgrade or the special bullet power-up.
        GameObject Enemy = Foe("Enemy", 20, 2, 10, Particles, Crystal, FireRate, Special);
        // Foe puts the SpriteRenderer only on the Sprite child, so off-screen checks read that
        // child's renderer.
        Enemy.AddComponent<OffScreenDestroy>().Renderer = Enemy.GetComponent<EnemyMovement>().Sprite.GetComponent<SpriteRenderer>();
        // The boss has 100 life, falls at 0.5 and is worth 100. It drops crystals or hearts, and
        // Foe gives it no OffScreenDestroy.
        GameObject Boss = Foe("Boss", 100, 0.5f, 100, Particles, Crystal, Heart);
        // This widens the boss's contact circle from the default 0.5 to 2.
        Boss.GetComponent<CircleCollider2D>().radius = 2;
        // The special bullet deals 20 damage, against 5, 10 and 15 for the three ships' normal
        // bullets.
        GameObject SpecialBullet = Shot("SpecialBullet", 20, new Color(1, 0, 1));

        //Managers
        GameManager GM = Obj("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
        GM.AudioManager = Obj("AudioManager", null, typeof(AudioManager)).GetComponent<AudioManager>();
        // Each sound gets a new clip named after it, so a played sound can be told apart by name.
        GM.AudioManager.Sounds = Array.ConvertAll(SoundNames, n => new Sound { Name = n, Clip = new AudioClip { name = n } });
        GM.AdMob = Obj("AdMob", null, typeof(AdMob)).GetComponent<AdMob>();
        GM.AdMob.BannerId = "banner-unit";
        // The assignment inside the array makes HeartSpawner the same object as Spawners[1].
        // Enemies start every 1.5 s, shortening by 0.02 down to 0.5 s. Hearts come every 25 s with
        // no decrease.
        GM.Spawners = new[] { Spawn("EnemySpawner", 1.5f, 0.02f, 0.5f, Enemy), GM.HeartSpawner = Spawn("HeartSpawner", 25, 0, 25, Heart) };
        GM.Waves = Obj("Waves", null, typeof(Waves)).GetComponent<Waves>();
        GM.Waves.WaveTime = 30;
        GM.Waves.WaveTimeIncreasePerWave = 10;
        // Waves drives the same enemy spawner object held in Spawners[0].
        GM.Waves.EnemiesSpawner = GM.Spawners[0];
        // All delays are zero, so this spawner's timing is left to Waves.
        GM.Waves.BossSpawner = Spawn("BossSpawner", 0, 0, 0, Boss);
        GM.Waves.GameManager = GM;
        GM.Cam = Cam.GetComponent<Camera>();
        GM.CameraSize = 8;
        GM.CameraSizeAdjustSpeed = 2;
        // Only the height is set, so width keeps its default.
        GM.FakeRender = new RenderTexture { height = 320 };
        GM.Lives = 2;
        GM.MaxLives = 3;
        GM.PlayerStartPosition = new Vector3(0, -5, 0);

        //UI
        Transform Canvas = Obj("Canvas", null, typeof(RectTransform)).transform;
        GM.InGameUI = Ui("InGameUI", Canvas);
        GM.ScoreText = Label("ScoreText", GM.InGameUI.transform);
        GM.ScoreTextNormalColor = new Color(1, 1, 1);
        GM.ScoreTextHighColor = new Color(1, 0.8f, 0);
        // With MaxLives 3 this makes four icons, LifeIcon0 to LifeIcon3.
        GM.LivesIcons = new GameObject[GM.MaxLives + 1];
        for (int i = 0; i < GM.LivesIcons.Length; i++)
        {
            GM.LivesIcons[i] = Ui("LifeIcon" + i, GM.InGameUI.transform, typeof(Image));
        }
        GM.HighScoreText = Label("HighScoreText", Canvas);
        GM.ScoreAddTextParent = Ui("ScoreAddTextParent", Canvas);
        // This is a template kept out of the scene for copying; it is not a visible label.
        GM.ScoreAddText = Engine.Asset(Label("ScoreAddText", null).gameObject);
        GM.CrystalAddTextParent = Ui("CrystalAddTextParent", Canvas).transform;
        GM.CrystalAddText = Engine.Asset(Label("CrystalAddText", null, "+1").gameObject);
        GM.SpaceshipSelector = Ui("SpaceshipSelector", Canvas);
        // The selector starts hidden, and Show lists only active objects.
        GM.SpaceshipSelector.SetActive(false);
        Transform Selector = GM.SpaceshipSelector.transform;
        // Both texts are kept together in one array: one on the main canvas and one inside the
        // selector.
        GM.CrystalsTexts = new[] { Label("CrystalsText", Canvas), Label("SelectorCrystalsText", Selector) };
        GM.BuyButton = Ui("BuyButton", Selector);
        GM.BuyValueText = Label("BuyValueText", GM.BuyButton.transform);
        GM.BuyConfirmValueText = Label("BuyConfirmValueText", Selector);
        // Bar starts every slider full, so the damage bar begins at 4 of 4.
        GM.DamageBar = Bar("DamageBar", Selector, 4);
        GM.DamageText = Label("DamageText", Selector);
        GM.BuyTutorial = Ui("BuyTutorial", Selector);
        GM.InsufficientCrystalsMenu = Menu("InsufficientCrystalsMenu", Canvas);
        GM.PauseMenu = Menu("PauseMenu", Canvas);
        GM.DeathMenu = Menu("DeathMenu", Canvas);
        GM.DeathScoreText = Label("DeathScoreText", GM.DeathMenu.transform);
        GM.MessageMenu = Menu("MessageMenu", Canvas);
        GM.MessageText = Label("MessageText", GM.MessageMenu.transform);
        GM.CrystalAdButton = Ui("CrystalAdButton", Canvas);
        GM.AudioButton = Ui("AudioButton", Canvas, typeof(Image));
        GM.VibrationButton = Ui("VibrationButton", Canvas, typeof(Image));

        SettingsMenu Settings = Obj("SettingsMenu", null, typeof(SettingsMenu)).GetComponent<SettingsMenu>();
        Settings.GameManager = GM;
        Settings.SoundImage = GM.AudioButton.GetComponent<Image>();
        // The chained assignment stores the ON icon and shows it, so the button starts in its "on"
        // look.
        Settings.SoundImage.sprite = Settings.SoundONIcon = Pic("SoundON");
        Settings.SoundOFFIcon = Pic("SoundOFF");
        Settings.VibrationImage = GM.VibrationButton.GetComponent<Image>();
        Settings.VibrationImage.sprite = Settings.VibrationONIcon = Pic("VibrationON");
        Settings.VibrationOFFIcon = Pic("VibrationOFF");
        Settings.ParticlesImage = Ui("ParticlesButton", Canvas, typeof(Image)).GetComponent<Image>();
        Settings.ParticlesImage.sprite = Settings.ParticlesONIcon = Pic("ParticlesON");
        Settings.ParticlesOFFIcon = Pic("ParticlesOFF");
        // Bar sets the value to the maximum first. The lines after it give a range of 1 to 10
        // starting at 5.
        Settings.SensivitySlider = Bar("SensivitySlider", Canvas, 10);
        Settings.SensivitySlider.minValue = 1;
        Settings.SensivitySlider.value = 5;

        SocialLinks Links = Ui("SocialLinks", Canvas, typeof(SocialLinks)).GetComponent<SocialLinks>();
        Links.socialLinksMenu = Ui("SocialLinksMenu", Links.transform, typeof(Animator));
        // A zero scale keeps the social menu invisible while leaving it active.
        Links.socialLinksMenu.transform.localScale = Vector3.zero;
        Links.animator = Links.socialLinksMenu.GetComponent<Animator>();

        Text PlayLabel = Label("PlayLabel", Canvas);
        // The TextParent points at the label on its own object.
        PlayLabel.gameObject.AddComponent<TextParent>().Text = PlayLabel;
        Translation PlayTranslation = PlayLabel.gameObject.AddComponent<Translation>();
        PlayTranslation.EnglishText = "Play";
        PlayTranslation.PortugueseText = "Jogar";

        // The planet turns 5 degrees a second around Z, if SimpleRotation scales by time.
        Obj("Planet", null, typeof(SpriteRenderer), typeof(SimpleRotation)).GetComponent<SimpleRotation>().Rotation = new Vector3(0, 0, 5);

        //Spaceships: the first is built, the others copied from it with their own cost, sprite and bullet
        GameObject Ship = Spaceship(GM, Settings.SensivitySlider, Particles, SpecialBullet);
        int[] Costs = { 0, 100, 300 };
        Color[] Colors = { new Color(0, 1, 0), new Color(0, 0.5f, 1), new Color(1, 0, 0) };
        GM.Spaceships = new GameObject[Costs.Length];
        for (int i = 0; i < Costs.Length; i++)
        {
            // Index 0 keeps the built ship, and indices 1 and 2 are copies of it.
            GameObject s = GM.Spaceships[i] = i == 0 ? Ship : UnityEngine.Object.Instantiate(Ship, null);
            s.name = "Spaceship" + i;
            // Sprite names follow the ship names: Spaceship0, Spaceship1 and Spaceship2.
            s.GetComponent<SpriteRenderer>().sprite = Pic(s.name);
            // Costs are 0, 100 and 300 crystals, so the first ship costs nothing.
            s.GetComponent<SpaceShip>().Cost = Costs[i];
            // Bullet damage grows as 5 × (i + 1), giving 5, 10 and 15.
            s.GetComponent<AutoShooting>().Bullets[0] = Shot("Bullet" + i, 5 * (i + 1), Colors[i]);
        }
        // The player starts as the first, free ship.
        GM.Player = Ship;
    }

    static GameObject Spaceship(GameManager GM, Slider Sensivity, GameObject Particles, GameObject SpecialBullet)
    {
        GameObject Ship = Obj("Spaceship", null, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Animator), typeof(LifeSystem), typeof(SpaceShip), typeof(AutoShooting));
        Ship.tag = "Player";
        Ship.transform.position = GM.PlayerStartPosition;
        // With Enemy.Damage set to 400 in Foe, two contacts leave this ship 200 life.
        Life(Ship, 1000, Particles);
        // The HP bar follows the ship one unit below it.
        PositionOffset HPOffset = Ship.GetComponent<LifeSystem>().HPSlider.gameObject.AddComponent<PositionOffset>();
        HPOffset.Target = Ship.transform;
        HPOffset.Offset = new Vector3(0, -1, 0);

        SpaceShip s = Ship.GetComponent<SpaceShip>();
        // The engine runs Start and Update only on enabled behaviours, so this stays idle until
        // enabled.
        s.enabled = false;
        s.GameManager = GM;
        s.SensivitySlider = Sensivity;
        s.RotationSensivity = 0.05f;
        s.RotationAdjustSpeed = 5;
        s.MaxRotLeft = Obj("MaxRotLeft", Ship.transform).transform;
        // The left and right limits are ±25 degrees about Y, with IdleRot left unrotated between
        // them.
        s.MaxRotLeft.rotation = Quaternion.Euler(0, 25, 0);
        s.IdleRot = Obj("IdleRot", Ship.transform).transform;
        s.MaxRotRight = Obj("MaxRotRight", Ship.transform).transform;
        s.MaxRotRight.rotation = Quaternion.Euler(0, -25, 0);
        s.MinimumShootDelay = 0.1f;
        s.FireRateUpgradeAmount = 0.05f;
        // The ship stays within x −4.5 to 4.5 and y −7 to 6. The camera at size 8 shows −8 to 8.
        s.MinPos = new Vector2(-4.5f, -7);
        s.MaxPos = new Vector2(4.5f, 6);
        s.FireRateText = Engine.Asset(Label("FireRateText", null, "+Fire rate").gameObject);
        s.FireRateMaxText = Engine.Asset(Label("FireRateMaxText", null, "Max fire rate").gameObject);
        s.HeartText = Engine.Asset(Label("HeartText", null, "+1 life").gameObject);
        s.HeartMaxText = Engine.Asset(Label("HeartMaxText", null, "Max lives").gameObject);
        // The special ammo bar starts full at 5 and hidden.
        s.SpecialAmmoSlider = Bar("SpecialAmmoSlider", GM.InGameUI.transform, 5);
        s.SpecialAmmoSlider.gameObject.SetActive(false);

        AutoShooting Gun = Ship.GetComponent<AutoShooting>();
        Gun.enabled = false;
        // Slot 0 is filled per ship in Build. Slot 1 matches the power-up's Index of 1.
        Gun.Bullets = new[] { null, SpecialBullet };
        // The normal fire rate is one shot every 0.4 s.
        Gun.ShootDelay = 0.4f;
        return Ship;
    }

    //An enemy or boss prefab: its root falls, its Sprite child sways
    static GameObject Foe(string Name, int MaxLife, float Speed, int Score, GameObject Particles, params GameObject[] Drops)
    {
        GameObject Foe = Obj(Name, null, typeof(CircleCollider2D), typeof(Enemy), typeof(EnemyMovement), typeof(LifeSystem), typeof(StraightDown));
        // The tag equals the name, so "Enemy" and "Boss" are the tags that Bullet checks for.
        Foe.tag = Name;
        Foe.GetComponent<Enemy>().ScoreValue = Score;
        Foe.GetComponent<Enemy>().Damage = 400;
        Foe.GetComponent<EnemyMovement>().Sprite = Obj("Sprite", Foe.transform, typeof(SpriteRenderer));
        Foe.GetComponent<EnemyMovement>().Sprite.GetComponent<SpriteRenderer>().sprite = Pic(Name);
        Foe.GetComponent<EnemyMovement>().SwayWidth = 0.5f;
        Foe.GetComponent<EnemyMovement>().SwaySpeed = 2;
        Life(Foe, MaxLife, Particles);
        Foe.GetComponent<LifeSystem>().Drops = Drops;
        Foe.GetComponent<StraightDown>().Speed = Speed;
        // The finished foe is a template, kept out of the running scene.
        return Engine.Asset(Foe);
    }

    static void Life(GameObject o, int MaxLife, GameObject Particles)
    {
        LifeSystem l = o.GetComponent<LifeSystem>();
        // Life starts full.
        l.Life = l.MaxLife = MaxLife;
        l.HPSlider = Bar("HPSlider", o.transform, 1);
        l.DeathParticles = new[] { Particles };
        // Every object starts with no drops. Foe replaces this list afterwards.
        l.Drops = new GameObject[0];
    }

    //A bullet prefab, turned to fly up
    static GameObject Shot(string Name, int Damage, Color Color)
    {
        // Bullets move at 12 units a second, against 2 for pickups, and stay untagged.
        GameObject Shot = Falling(Name, "Untagged", 12, typeof(Bullet));
        Shot.transform.rotation = Quaternion.Euler(0, 0, 180);
        Shot.GetComponent<SpriteRenderer>().color = Color;
        Shot.GetComponent<Bullet>().Damage = Damage;
        Shot.GetComponent<CircleCollider2D>().radius = 0.2f;
        return Engine.Asset(Shot);
    }

    static GameObject Pickup(string Tag, params Type[] Types)
    {
        // The name doubles as the tag, and pickups fall at 2 units a second.
        return Engine.Asset(Falling(Tag, Tag, 2, Types));
    }

    static GameObject Falling(string Name, string Tag, float Speed, params Type[] Types)
    {
        // The caller's own types come first, then the shared sprite, collider, fall and off-screen
        // components.
        GameObject o = Obj(Name, null, Types.Concat(new[] { typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(StraightDown), typeof(OffScreenDestroy) }).ToArray());
        o.tag = Tag;
        o.GetComponent<SpriteRenderer>().sprite = Pic(Name);
        o.GetComponent<StraightDown>().Speed = Speed;
        o.GetComponent<OffScreenDestroy>().Renderer = o.GetComponent<SpriteRenderer>();
        return o;
    }

    static Spawner Spawn(string Name, float Delay, float DelayDecrease, float MinimumDelay, GameObject Object)
    {
        Spawner s = Obj(Name, null, typeof(Spawner)).GetComponent<Spawner>();
        s.NAME = Name;
        // Spawns start at y 11, above the camera's top edge of 8, and spread across x −4 to 4.
        s.Y = 11;
        s.MinX = -4;
        s.MaxX = 4;
        s.Objects = new[] { Object };
        s.Delay = Delay;
        s.DelayDecrease = DelayDecrease;
        s.MinimumDelay = MinimumDelay;
        return s;
    }

    static GameObject Obj(string Name, Transform Parent, params Type[] Types)
    {
        GameObject o = new GameObject(Name, Types);
        // A null parent leaves the object at the root, which is what Show lists for non-UI
        // objects.
        o.transform.parent = Parent;
        return o;
    }

    static GameObject Ui(string Name, Transform Parent, params Type[] Types)
    {
        // RectTransform marks the object as UI, and Show relies on it to list nested UI.
        return Obj(Name, Parent, Types.Append(typeof(RectTransform)).ToArray());
    }

    static GameObject Menu(string Name, Transform Parent)
    {
        GameObject Menu = Ui(Name, Parent);
        // Menus start hidden until game code activates them.
        Menu.SetActive(false);
        return Menu;
    }

    static Text Label(string Name, Transform Parent, string Words = "")
    {
        Text t = Ui(Name, Parent, typeof(Text)).GetComponent<Text>();
        t.text = Words;
        return t;
    }

    static Slider Bar(string Name, Transform Parent, float Max)
    {
        Slider s = Ui(Name, Parent, typeof(Slider)).GetComponent<Slider>();
        s.maxValue = Max;
        s.value = Max;
        // Each bar gets a Fill child image as its fill rectangle.
        s.fillRect = (RectTransform)Ui("Fill", s.transform, typeof(Image)).transform;
        return s;
    }

    static Sprite Pic(string Name)
    {
        // Sprites are blank and carry only the name.
        return new Sprite { name = Name };
    }
}
