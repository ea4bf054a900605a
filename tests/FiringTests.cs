/*
 * Checks Stage002's firing patterns: the six-ball ring around CircleShot and how TurnAbs turns a
 * ball. xUnit builds a new instance per test, so each test starts from a fresh Stage002 two frames
 * in, with console output discarded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The firing patterns on Stage002, whose shots start on its second frame.
/// </summary>
public class FiringTests
{
    public FiringTests()
    {
        Console.SetOut(TextWriter.Null);
        Scenes.Register();
        Engine.Start("Stage002");
        Engine.Frame();
        Engine.Frame();
    }

    [Fact]
    public void CircleShotRingSendsItsBallsEvenlyRoundTheCircle()
    {
        var circle = GameObject.Find("CircleShot").transform.position;
        var directions = Object.FindObjectsOfType<Ball>()
            .Where(ball => Vector3.Distance(ball.transform.position, circle) < 0.1f)
            .Select(ball => Math.Round(ball.direction, 3))
            .OrderBy(direction => direction);
        Assert.Equal(new[] { 0.0, 60, 120, 180, 240, 300 }, directions);
    }

    [Fact]
    public void TurnAbsOverATermTakesTheShorterWayAndEndsOnItsTarget()
    {
        var ball = Object.FindObjectOfType<EnemyManager>().FireShot(GameManager.PowerType.RED, new Vector3(-1.9f, 0, 0), 0, 0);
        // The expected 45 after two of four frames is half the way from 0 to 90.
        ball.TurnAbs(4, 90);
        Engine.Run(2 * Engine.FrameTime);
        Assert.Equal(45f, ball.direction);
        Engine.Run(2 * Engine.FrameTime);
        Assert.Equal(90f, ball.direction);

        ball.Fire(350, 0);
        // From 350 to 10 the shorter way is +20, one degree a frame over 20 frames, so at the
        // halfway point the direction is 360 rather than wrapped to 0.
        ball.TurnAbs(20, 10);
        Engine.Run(10 * Engine.FrameTime);
        Assert.Equal(360f, ball.direction, 3);
        Engine.Run(10 * Engine.FrameTime);
        Assert.Equal(10f, ball.direction);
    }
}
