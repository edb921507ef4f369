using System.Linq;
using UnityEngine;

/// <summary>
/// What the host does in the tests: the start's scene, the player's view of it, and pins turned down
/// as the ball would turn them.
/// </summary>
static class Play
{
    public static PlayerControl Ball(this GameManager gameManager) => gameManager.player.GetComponent<PlayerControl>();

    public static Rigidbody Body(this GameManager gameManager) => gameManager.player.GetComponent<Rigidbody>();

    public static CameraControl Camera(this GameManager gameManager) => gameManager.Ball()._cameraControl;

    /// <summary>
    /// Presses start and runs until the intro has launched the ball.
    /// </summary>
    public static GameManager Launched()
    {
        GameManager gameManager = GameScene.Start();
        Engine.Run(6.5f);
        return gameManager;
    }

    /// <summary>
    /// Runs until a pin box stands ahead of the ball, turns the given number of its pins down, and
    /// runs until the ball has passed its trigger.
    /// </summary>
    public static PinManager Bowl(GameManager gameManager, int down)
    {
        PinManager box = null;
        Engine.Run(10, () => (box = Bowler.PinSetAhead(gameManager, 2)) != null);
        Bowler.KnockDown(box, down);
        Engine.Run(10, () => gameManager.player.position.z > Bowler.Trigger(box) - 0.5f);
        return box;
    }

    /// <summary>
    /// Puts the enemy of a pattern box in the ball's way and runs until it crushes the ball.
    /// </summary>
    public static GameObject PutInTheWay(GameManager gameManager, int pattern)
    {
        GameObject box = GameManager.coinBoxPool[pattern].First(b => !b.activeSelf);
        box.transform.position = gameManager.player.position + new Vector3(-1.5f, -0.5f, 6);
        box.SetActive(true);
        return box;
    }
}
