/*
 * Plays a started game: input is faked with Input.SetAxis and SetTouch, prefabs are copied next to
 * the ship with Put, and Engine.Wait advances game time before positions, named-object counts,
 * life values, score texts and printed lines are checked. Several tests switch spawners off so
 * that counts and hits come only from objects the test placed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void ShipFliesTiltsEasesBackAndStaysInside()
    {
        StartPlaying();
        Transform Ship = GM.Player.transform;
        Input.SetAxis("Horizontal", 1);
        Engine.Wait(0.1f);
        Assert.True(Ship.position.x > 0);
        Assert.NotEqual(Quaternion.identity, Ship.rotation);

        // Sensitivity scales the move
        float x = Ship.position.x;
        Engine.Wait(0.1f);
        float Slow = Ship.position.x - x;
        GM.Player.GetComponent<SpaceShip>().SensivitySlider.value = 10;
        x = Ship.position.x;
        Engine.Wait(0.1f);
        // At slider 10 a 0.1 s step is twice the one measured before, within 0.001.
        Assert.Equal(2 * Slow, Ship.position.x - x, 0.001);

        Engine.Wait(3);
        // After 3 s more the ship is held at x 4.5; once the axis is released, its tilt returns to
        // w 1.
        Assert.Equal(4.5, Ship.position.x, 0.001);
        Input.SetAxis("Horizontal", 0);
        Engine.Wait(3);
        Assert.Equal(1, Ship.rotation.w, 0.001);

        // A touch moves nothing on its first frame, then drags
        Input.SetTouch(new Vector2(-20, 0));
        Engine.Frame();
        // The touch at x -20 leaves the ship still on its first frame and pulls it left on the
        // next.
        Assert.Equal(4.5, Ship.position.x, 0.001);
        Engine.Frame();
        Assert.True(Ship.position.x < 4.5);
    }

    [Fact]
    public void ShipShootsAndUsesTheSpecialBulletForItsTime()
    {
        StartPlaying();
        AutoShooting Gun = GM.Player.GetComponent<AutoShooting>();
        Engine.Wait(0.4f);
        Assert.Equal(1, Count("Bullet0"));
        Put(Drop(2));
        Engine.Frame();
        Assert.Equal(1, Lines("sound PowerUp_1"));
        Assert.Equal(1, Gun.CurrentBullet);
        Engine.Wait(1);
        Assert.True(Count("SpecialBullet") > 0);
        Slider Ammo = GM.Player.GetComponent<SpaceShip>().SpecialAmmoSlider;
        Assert.True(Ammo.gameObject.activeSelf);
        // Drop 2 switches to bullet 1 on pickup; its slider shows about 4 after 1 s, so 4.1 s more
        // empties it.
        Assert.Equal(4, Ammo.value, 0.05);
        Engine.Wait(4.1f);
        Assert.Equal(0, Gun.CurrentBullet);
        Assert.False(Ammo.gameObject.activeSelf);
    }

    [Fact]
    public void PickupsUpgradeFireRateLivesAndCrystals()
    {
        StartPlaying();
        AutoShooting Gun = GM.Player.GetComponent<AutoShooting>();
        Put(Drop(1));
        Engine.Frame();
        // One fire-rate pickup gives a delay of 0.35; from 0.12 the next one stops at 0.1 and
        // shows the max text instead.
        Assert.Equal(0.35, Gun.ShootDelay, 0.001);
        Assert.Equal(1, Count("FireRateText"));
        Gun.ShootDelay = 0.12f;
        Put(Drop(1));
        Engine.Frame();
        Assert.Equal(0.1, Gun.ShootDelay, 0.001);
        Assert.Equal(1, Count("FireRateMaxText"));
        Assert.Equal(2, Lines("sound PowerUp_0"));

        GameObject Heart = GM.HeartSpawner.Objects[0];
        Put(Heart);
        Engine.Frame();
        // A heart raises lives to 3 with 4 icons; at 3 a second heart changes nothing, shows its
        // max text and stays.
        Assert.Equal(3, GM.Lives);
        Assert.Equal(4, GM.LivesIcons.Count(i => i.activeSelf));
        Assert.Equal(0, Count("Heart"));
        Put(Heart);
        Engine.Frame();
        Assert.Equal(3, GM.Lives);
        Assert.Equal(1, Count("HeartMaxText"));
        Assert.Equal(1, Count("Heart"));

        Put(Drop(0));
        Engine.Frame();
        Assert.Equal(201, PlayerPrefs.GetInt("Crystals"));
        Assert.Equal("201", Words("CrystalsText"));
        Assert.Equal(1, Count("CrystalAddText"));
        Assert.Equal(1, Lines("sound CrystalCollect"));
    }

    [Fact]
    public void EnemiesSpawnTakeHitsAndDieIntoDropsAndScore()
    {
        StartPlaying();
        GM.AllowSpawners(false);
        GameObject Foe = Put(Enemy, 0, 3);
        // Zero speed keeps the enemy 3 units above the ship, and DropMin and DropMax of 1 make
        // exactly one drop.
        Foe.GetComponent<StraightDown>().Speed = 0;
        LifeSystem Life = Foe.GetComponent<LifeSystem>();
        Life.DropMin = 1;
        Life.DropMax = 1;
        Engine.Wait(0.7f);
        Transform Sprite = Foe.GetComponent<EnemyMovement>().Sprite.transform;
        Assert.NotEqual(0, Sprite.localPosition.x);
        // After 0.7 s its sprite has swayed, hits have left 15 life with no bullet remaining, and
        // its HP bar shows.
        Assert.Equal(15, Life.Life);
        Assert.Equal(0, Count("Bullet0"));
        Assert.True(Life.HPSlider.gameObject.activeSelf);
        Engine.Wait(1.5f);
        Assert.Equal(0, Count("Enemy"));
        // The particles appear where the sprite was, one drop falls and 10 points are scored.
        Assert.Equal(Sprite.position, Engine.Objects.First(o => o.name == "DeathParticles").transform.position);
        Assert.Equal(1, Count("Crystal") + Count("FireRateUpgrade") + Count("SpecialBulletPowerUp"));
        Assert.Equal("Score: 10", Words("ScoreText"));
        Assert.Equal("+10", Words("ScoreAddText"));
        Assert.Equal(1, Lines("sound Explosion_"));

        // Particles off: none; two killing hits in one frame score once
        GM.Particles = false;
        LifeSystem Twice = Put(Enemy, 0, 3).GetComponent<LifeSystem>();
        // Two removals of 20 in one frame give 20 points in all, only 10 more, and no new
        // particles.
        Twice.Remove(20);
        Twice.Remove(20);
        Engine.Frame();
        Assert.Equal(1, Count("DeathParticles"));
        Assert.Equal("Score: 20", Words("ScoreText"));

        // Out of view, removed
        Put(Enemy, 20, 0);
        Engine.Wait(3.1f);
        Assert.Equal(0, Count("Enemy"));

        // Spawned on a shrinking delay
        GM.AllowSpawners(true);
        Engine.Wait(2);
        Assert.Equal(1, Count("Enemy"));
        // With spawning back on, one enemy appears within 2 s and the spawner's delay has dropped
        // below 2.
        Assert.True(GM.Spawners[0].Delay < 2);
    }

    [Fact]
    public void AWaveEndsWithABossWhoseDeathResumesTheGame()
    {
        StartPlaying();
        GM.Waves.WaveTime = 1;
        Engine.Wait(1);
        Assert.Equal(1, Count("Boss"));
        Assert.False(GM.Waves.Active);
        Assert.False(GM.Spawners[0].Decrease);
        // Ending the wave after 1 s brings one boss, stops the waves and the spawner's decrease,
        // and sets the next wave to 11 s.
        Assert.Equal(11, GM.Waves.WaveTime);

        Engine.Objects.First(o => o.name == "Boss").GetComponent<LifeSystem>().Remove(300);
        Engine.Frame();
        Assert.Equal(0, Count("Boss"));
        Assert.True(GM.Waves.Active);
        Assert.True(GM.Spawners[0].Decrease);
        Assert.Equal("Score: 100", Words("ScoreText"));
    }

    [Fact]
    public void HitsCostLifeThenALifeThenTheGame()
    {
        StartPlaying();
        GM.AllowSpawners(false);
        GameObject Ship = GM.Player;
        LifeSystem Life = Ship.GetComponent<LifeSystem>();
        Put(Enemy);
        Engine.Frame();
        Assert.Equal(600, Life.Life);
        Assert.Equal(1, Lines("vibrate"));

        // One life left: the ship comes back after 2 s, blinking without collider, and shoots again
        Life.Life = 100;
        Ship.transform.position = new Vector3(2, 0, 0);
        Put(Enemy);
        Engine.Frame();
        // At 100 life the hit costs a life: the ship hides, returns after 2 s with 200 life and no
        // collider, and 2.5 s later is hittable and shooting.
        Assert.Equal(1, GM.Lives);
        Assert.False(Ship.activeSelf);
        Assert.Equal(1, Lines("sound Death_0"));
        Engine.Wait(2);
        Assert.True(Ship.activeSelf);
        Assert.Equal(GM.PlayerStartPosition, Ship.transform.position);
        Assert.Equal(200, Life.Life);
        Assert.False(Ship.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(1, Lines("animator Spaceship0 Blink"));
        Engine.Wait(2.5f);
        Assert.True(Ship.GetComponent<PolygonCollider2D>().enabled);
        Assert.True(Count("Bullet0") > 0);

        // No life left: the death menu, with vibration off
        GM.Lives = 0;
        GM.Vibration = false;
        Life.Life = 100;
        Put(Enemy);
        // A hit with no lives left opens the death menu with the score and removes the ship;
        // vibrate lines stay at two, this hit having vibration off.
        Engine.Frame();
        Assert.True(GM.DeathMenu.activeSelf);
        Assert.Equal("Score: " + GM.Score, Words("DeathScoreText"));
        Assert.Equal(1, Lines("sound GameOver"));
        Assert.Equal(2, Lines("vibrate"));
        Assert.DoesNotContain(Ship, Engine.Objects);
    }
}
