/*
 * Checks the start of play and the world around the ball: pool sizes right after start, the
 * intro's timing and launch, the ball's speed and steering, rail placement, colouring and
 * clearing, the jump back from far ahead, and springs. Each test starts a fresh scene through
 * GameScene or Play, then advances Engine by set times or until a condition holds, and reads
 * public fields of the game objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void StartButtonRunsTheIntroThenLaunchesTheBall()
    {
        GameManager gameManager = GameScene.Start();
        CameraControl camera = gameManager.Camera();
        // Pools are filled on start: 40 rails, 20 black-hole rails, 10 pin boxes, 18 coin pools of
        // 24 boxes each, and 7 jump coin boxes.
        Assert.Equal(40, GameManager.railBoxPool.Count);
        Assert.Equal(20, GameManager.blackHoleRailBoxPool.Count);
        Assert.Equal(10, GameManager.pinBoxPool.Count);
        Assert.All(GameManager.coinBoxPool, pool => Assert.Equal(24, pool.Count));
        Assert.Equal(18, GameManager.coinBoxPool.Length);
        Assert.Equal(7, GameManager.jumpCoinBoxPool.Count);

        // The intro launches the ball between 5.9 and 6.1 seconds; before that the tutorial stays
        // hidden.
        Engine.Run(5.9f);
        Assert.False(camera.gameStart);
        Assert.False(camera._uiManager.tutorialPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(camera.gameStart);
        // At launch only sideways movement is frozen, and the start rails are swapped.
        Assert.Equal(RigidbodyConstraints.FreezePositionX, gameManager.Body().constraints);
        Assert.False(camera.startRail.activeSelf);
        Assert.True(camera.startRail2.activeSelf);
        Assert.All(camera.startRailBox, box => Assert.True(box.activeSelf));
        Assert.True(camera._uiManager.tutorialPanel.activeSelf);
        int score = int.Parse(gameManager.scoreLabel.text);
        Engine.Run(1);
        Assert.Equal(110, camera.GetComponent<Camera>().fieldOfView);
        // Within one second of launch the camera widens to 110 and the score climbs by more than
        // 10.
        Assert.True(int.Parse(gameManager.scoreLabel.text) > score + 10);
    }

    [Fact]
    public void BallHoldsItsSpeedAndSteersByButtonsOrTilt()
    {
        GameManager gameManager = GameScene.Start();
        PlayerControl player = gameManager.Ball();
        Rigidbody body = gameManager.Body();
        // After 15 seconds the freeze is lifted and the ball runs at its top speed of about 20.
        Engine.Run(15);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.InRange(body.velocity.z, 19.5f, 20.5f);
        Assert.True(player.ballBox.GetBool("FastSpeed"));

        player.DirectionSet(1);
        Engine.Run(0.3f);
        Assert.True(body.velocity.x > 0.5f);
        player.DirectionSet(-1);
        // Longer than the first run because the rightward drift must be undone before the velocity
        // turns left.
        Engine.Run(0.6f);
        Assert.True(body.velocity.x < -0.5f);
        player.DirectionSet(0);

        player.tilt = true;
        Input.acceleration = new Vector3(0.2f, 0, 0);
        Engine.Run(0.04f);
        // A tilt of 0.2 gives a sideways speed of 3, checked to three decimals: fifteen times the
        // tilt.
        Assert.Equal(3, body.velocity.x, 3);
        // Reset because Input is shared with later tests, which run in the same engine.
        Input.acceleration = Vector3.zero;
    }

    [Fact]
    public void RailsArePlacedAheadColouredWhenLandedOnAndClearedBehind()
    {
        GameManager gameManager = Play.Launched();
        Engine.Run(6);
        float ball = gameManager.player.position.z;
        RailMaker[] rails = GameManager.railBoxPool.Where(r => r.activeSelf).Select(r => r.GetComponent<RailMaker>()).ToArray();
        // At least one active rail lies 40 or more ahead, and none is left so far behind that its
        // z minus 9.5 falls to 16 behind the ball.
        Assert.Contains(rails, rail => rail.transform.position.z >= ball + 40);
        Assert.All(rails, rail => Assert.True(rail.transform.position.z - 9.5f > ball - 16));
        Assert.Contains(rails, rail => rail.revivePos.position == gameManager.Ball().continuePos);
        Assert.Contains(GameManager.pinBoxPool, box => box.activeSelf);
        // A rail spans from its z minus 30 to its z minus 10, so exactly one holds the ball; that
        // one is green, while the furthest ahead still shows the plain neon.
        RailColorChange under = rails.Single(r => r.transform.position.z - 30 <= ball && ball <= r.transform.position.z - 10).railCollider[0].GetComponent<RailColorChange>();
        Assert.Same(under.greenNeonPattern[0], under._meshRenderer[0].material);
        RailColorChange ahead = rails.OrderBy(r => r.transform.position.z).Last().railCollider[0].GetComponent<RailColorChange>();
        Assert.Same(ahead.neonPattern[0], ahead._meshRenderer[0].material);

        // Near z 2000 the game shifts back: the gameObjects parent ends at (0, 500, -2000), the
        // ball below z 10, and the score above 2000.
        gameManager.player.position = new Vector3(0, 0.5f, 1995);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 500, -2000), gameManager.gameObjects.position);
        Assert.True(gameManager.player.position.z < 10);
        Assert.True(gameManager.tscore > 2000);
    }

    [Fact]
    public void SpringJumpsEndsFeverAndMakesRails()
    {
        GameManager gameManager = Play.Launched();
        PlayerControl player = gameManager.Ball();
        SpringControl spring = Object.FindObjectOfType<SpringControl>();
        // Placed 3 ahead of the ball, with fever on, so the jump can be seen to end the fever.
        spring.transform.position = gameManager.player.position + new Vector3(0, 0, 3);
        player.fever = true;
        player.maxSpeed = 25;
        Engine.Run(1, () => gameManager.Body().velocity.y > 0);
        Assert.False(player.fever);
        Assert.Equal(20, player.maxSpeed);
        Assert.True(gameManager.Camera()._rigidbody.angularVelocity.x < 0);
        // Each of the spring's makePos points gets an active rail at exactly its position.
        Assert.All(spring.makePos, point => Assert.Contains(GameManager.railBoxPool, rail => rail.activeSelf && rail.transform.position == point.position));
    }
}
