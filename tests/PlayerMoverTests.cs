/*
 * Holds an arrow key on a scene with just a PlayerMover. Half a second of RightArrow is expected
 * to move the player 1 unit, 2 a second, and longer holds are expected to stop at the playfield's
 * xMax and yMax.
 */
using UnityEngine;
using Xunit;

public class PlayerMoverTests
{
    [Fact]
    public void HeldArrowKeyMovesThePlayerUntilThePlayfieldEdge()
    {
        Engine.RegisterScene("PlayerMoverTest", () => new GameObject("Player", typeof(PlayerMover)));
        Engine.Start("PlayerMoverTest");
        var player = GameObject.Find("Player").transform;

        Input.SetKey(KeyCode.RightArrow, true);
        Engine.Run(0.5f);
        Assert.Equal(1f, player.position.x, 3);
        Engine.Run(1f);
        Input.SetKey(KeyCode.RightArrow, false);
        Assert.Equal(GameManager.Screen.xMax, player.position.x);

        Input.SetKey(KeyCode.UpArrow, true);
        Engine.Run(1f);
        Input.SetKey(KeyCode.UpArrow, false);
        Assert.Equal(GameManager.Screen.yMax, player.position.y);
        Assert.Equal(GameManager.Screen.xMax, player.position.x);
    }
}
