using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void DamagingEveryEnemyClearsTheLevel()
    {
        Load(10);
        string[] enemies = { "Zombie1", "Zombie2", "PatrolZombie", "Soldier" };
        int score = 0;
        foreach (var name in enemies)
        {
            var health = Get<Health>(name);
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
}
