/*
 * Plays levels 10 and 11 through the Game helpers, checking scoring, the HUD, pause and game-over
 * screens, blood overlay timing and saved PlayerPrefs flags. Buttons are pressed by Click at
 * points on the 1280 by 720 screen, and what shows is read from Host.Drawn. Level changes are
 * checked through the "LoadLevel n" entries that Application.LoadLevel records before the load
 * happens at frame end.
 */
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    /// <summary>
    /// The soldier comes last, so the level completes only once the final enemy falls.
    /// </summary>
    static readonly string[] Enemies = { "Zombie1", "Zombie2", "PatrolZombie", "Soldier" };

    [Fact]
    public void DamagingEveryEnemyClearsTheLevel()
    {
        Load(10);
        int score = 0;
        foreach (var name in Enemies)
        {
            var health = Get<Health>(name);
            // The first 60 hit adds 1 and the killing one 2; the enemy is still there 47 frames
            // later and gone within two more.
            health.Damage(60);
            health.Damage(60);
            Assert.Equal(score += 3, GameController.Score);
            Frames(47);
            Assert.NotNull(GameObject.Find(name));
            Assert.Equal(name == "Soldier", Shows("Level_Complete"));
            Frames(2);
            Assert.Null(GameObject.Find(name));
        }
    }

    [Fact]
    public void HealthBarFollowsPlayerHealthBesideTheScores()
    {
        Load(10);
        GameController.playerHealth = 500;
        Host.Frame();
        // DrawTexture writes the texture name and rect, so this whole line pins the bar's rect at
        // half health.
        Assert.Contains("clockFG (151.2, 71.3, 97.2, -3)", Host.Drawn);
        Assert.True(Shows("Score: 0"));
        Assert.True(Shows("BestScore : 0"));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
    {
        Load(10);
        var audio = Get<AudioSource>("Camera");
        // Pausing stops time and the camera's audio and draws the pause screen; (700, 290)
        // resumes.
        Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.False(audio.enabled);
        Assert.True(Shows("pause"));
        Click(700, 290);
        Assert.Equal(1, Time.timeScale);
        Assert.True(audio.enabled);
        Assert.False(Shows("pause"));
        // (60, 60) is the HUD pause button; (700, 400) then restarts level 10 with score 0 and
        // health 1000.
        Click(60, 60);
        Assert.True(GameController.isPause);
        GameController.Score = 5;
        GameController.playerHealth = 300;
        Click(700, 400);
        Assert.Contains("LoadLevel 10", Host.Events);
        Assert.Equal(0, GameController.Score);
        Assert.Equal(1000, GameController.playerHealth);
        Key(KeyCode.Escape);
        Click(700, 520);
        Assert.Contains("LoadLevel 9", Host.Events);
    }

    [Fact]
    public void GameOverShowsItsScreenThatEscapeCannotLeave()
    {
        Load(10);
        // Health 0 draws game over, stores GameOver1 = 1 and stops time; Escape cannot pause it.
        GameController.playerHealth = 0;
        Host.Frame();
        Assert.True(Shows("gameOver") && Shows("restart") && Shows("menu"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver1"));
        Assert.Equal(0, Time.timeScale);
        Key(KeyCode.Escape);
        Assert.False(GameController.isPause);
        Click(700, 470);
        Assert.Contains("LoadLevel 9", Host.Events);
    }

    [Fact]
    public void BloodCoversTheScreenUntilDelayItClearsItButNotWhileTimeStands()
    {
        Load(10);
        StaticEnemyAI.isDrawBloodTexture = true;
        // Paused, the blood stays 30 frames since time stands; after resuming it clears 16 to 21
        // frames in.
        Key(KeyCode.Escape);
        Frames(30);
        Assert.True(Shows("Blood"));
        Key(KeyCode.Escape);
        Frames(15);
        Assert.True(StaticEnemyAI.isDrawBloodTexture);
        Frames(5);
        Assert.False(StaticEnemyAI.isDrawBloodTexture);
        Host.Frame();
        Assert.False(Shows("Blood"));
    }

    [Fact]
    public void EveryHitCountsButADyingEnemyDiesOnce()
    {
        Load(10);
        var zombie = Get<Health>("Zombie1");
        // From 100 health a 30 hit leaves 70, adds 1 and plays hit2; the killing 70 adds 2; a
        // further hit adds 1 without hit2.
        zombie.Damage(30);
        Assert.Equal(70, zombie.HealthLeft);
        Assert.Equal(1, GameController.Score);
        Assert.True(zombie.animation.IsPlaying("hit2"));
        zombie.Damage(70);
        Assert.Equal(3, GameController.Score);
        Assert.True(zombie.animation.IsPlaying("fallBack"));
        Assert.Equal(3, Get<GameController>("Camera").EnemiesLeft);
        zombie.Damage(30);
        Assert.Equal(4, GameController.Score);
        Assert.False(zombie.animation.IsPlaying("hit2"));
        var other = Get<Health>("Zombie2");
        other.animationplay();
        Assert.True(other.animation.IsPlaying("attack2"));
    }

    [Fact]
    public void ClearingALevelSavesItsFlagAndNextLoadsTheFollowingLevel()
    {
        // Clearing level 11 sets Level_Clear1 and level2_clr only; next loads level 12 and resets
        // Level_Clear1.
        Load(11);
        foreach (var name in Enemies)
        {
            Get<Health>(name).Damage(100);
            Frames(50);
        }
        Assert.True(Shows("Level_Complete") && Shows("next") && Shows("restart") && Shows("menu"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Clear1"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2_clr"));
        Assert.Equal(0, PlayerPrefs.GetInt("level1_clr"));
        Click(700, 290);
        Assert.Contains("LoadLevel 12", Host.Events);
        Assert.Equal("Zombie_Level3", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Level_Clear1"));
    }

    [Fact]
    public void BestScoreIsKeptAcrossReloadsAndShownOnTheHud()
    {
        Load(10);
        GameController.Score = 7;
        Host.Frame();
        Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
        // Skips Game.Load's Host.Reset and Scenes.Register; the stored best of 7 survives, and 3
        // cannot lower it.
        Host.Load(10);
        Frames(2);
        Assert.Equal(7, Get<GameController>("Camera").BestScore);
        GameController.Score = 3;
        Host.Frame();
        Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
        Assert.True(Shows("BestScore : 7"));
    }
}
