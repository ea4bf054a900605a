/*
 * Checks the enemy manager's ball pool on a scene that SetOut builds with the pool size each test
 * needs. Pooled shots are expected to run out and come back once off the playfield, and a spread
 * volley to be evenly spaced.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one world, as Unity's is: the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyManagerTests
{
    /// <summary>
    /// Registers a scene with a prefab ball and a manager given that ball, the pool size and one
    /// sprite per colour, then starts it and returns its manager.
    /// </summary>
    static EnemyManager SetOut(int poolSize)
    {
        Engine.RegisterScene("EnemyManagerTest", () =>
        {
            var ball = new GameObject("Ball", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Ball));
            Engine.MakePrefab(ball);
            var manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
            Scenes.Set(manager, "ballPrefab", ball.GetComponent<Ball>());
            Scenes.Set(manager, "poolSize", poolSize);
            Scenes.Set(manager, "redSprite", new Sprite { name = "red" });
            Scenes.Set(manager, "blueSprite", new Sprite { name = "blue" });
            Scenes.Set(manager, "greenSprite", new Sprite { name = "green" });
        });
        Engine.Start("EnemyManagerTest");
        return Object.FindObjectOfType<EnemyManager>();
    }

    [Fact]
    public void FireShotFliesPooledBallsUntilThePoolIsSpentAndTakesBackThoseOffThePlayfield()
    {
        var manager = SetOut(2);
        // Direction 90 at speed 1 from x 0.5: after half a second the ball is expected at (0.5,
        // -0.5), half a unit straight down.
        var ball = manager.FireShot(GameManager.PowerType.GREEN, new Vector3(0.5f, 0, 0), 90, 1);
        Assert.Equal(GameManager.PowerType.GREEN, ball.elementType);
        Assert.Equal("green", ball.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Same(manager.transform, ball.transform.parent);
        Engine.Run(0.5f);
        Assert.Equal(0.5f, ball.transform.position.x, 3);
        Assert.Equal(-0.5f, ball.transform.position.y, 3);

        var leaving = manager.FireShot(GameManager.PowerType.RED, new Vector3(1.9f, 0, 0), 180, 2);
        // The pool holds 2 and both balls are out, so a third shot is expected to give null.
        Assert.Null(manager.FireShot(GameManager.PowerType.BLUE, Vector3.zero, 0, 0));
        Engine.Run(0.5f);
        Assert.False(leaving.gameObject.activeSelf);
        Assert.Same(leaving, manager.FireShot(GameManager.PowerType.BLUE, Vector3.zero, 0, 0));
    }

    [Fact]
    public void WayDirShotSpreadsItsBallsEvenlyAcrossTheRange()
    {
        var manager = SetOut(4);
        // Three balls about 90 over 30 degrees sit 15 apart, at 75, 90 and 105; a lone ball takes
        // 90 itself.
        manager.WayDirShot(GameManager.PowerType.BLUE, Vector3.zero, 3, 90, 30, 1);
        manager.WayDirShot(GameManager.PowerType.RED, Vector3.zero, 1, 90, 30, 1);
        Assert.Equal(new[] { 75f, 90f, 105f, 90f }, Object.FindObjectsOfType<Ball>().Select(b => b.direction));
    }
}
