/*
 * Checks what ends a run and what follows: crushing enemies, the game-over panel and best score,
 * continuing on a rail, the game-over zone and camera, pushing enemies and fireball timing.
 * Crushed launches, waits out the intro's zoom and puts a pattern-1 enemy in the ball's way; the
 * tests then run the engine until the panel, the freeze or the death condition they need.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class HazardTests
{
    /// <summary>
    /// Crushes the ball once the intro's zoom is over.
    /// </summary>
    static GameManager Crushed()
    {
        GameManager gameManager = Play.Launched();
        // Seven seconds passes the zoom that follows the launch, so the crush isn't mixed with
        // intro camera moves.
        Engine.Run(7);
        Play.PutInTheWay(gameManager, 1);
        Engine.Run(2, () => gameManager.Ball().die);
        return gameManager;
    }

    [Fact]
    public void EnemyCrushesTheBallAndTheGameOverPanelKeepsTheBestScore()
    {
        PlayerPrefs.DeleteAll();
        GameManager gameManager = Crushed();
        PlayerControl player = gameManager.Ball();
        UIManager uiManager = gameManager.Camera()._uiManager;
        // Right after the crush the ball's collider is a trigger, the score and pause are hidden,
        // and the panel is not yet shown.
        Assert.True(player._sphereCollider.isTrigger);
        Assert.False(player.scoreBox.activeSelf);
        Assert.False(player.pauseButton.activeSelf);
        Assert.False(uiManager.gameOverPanel.activeSelf);

        Engine.Run(5, () => uiManager.gameOverPanel.activeSelf);
        Assert.True(gameManager.Camera().transform.rotation.x >= 0.5f);
        Assert.True(gameManager.player.position.y < 0);
        // The best is saved as the score plus 123.
        Assert.Equal(gameManager.tscore + 123, ObscuredPrefs.GetInt("BEST_SCORE", 0));

        int best = gameManager.tscore;
        // A lower score through GameOver leaves the saved best as it was.
        gameManager.tscore = best - 10;
        uiManager.GameOver();
        Assert.Equal(best + 123, ObscuredPrefs.GetInt("BEST_SCORE", 0));
    }

    [Fact]
    public void ContinuePutsTheBallBackOnARailAndGivesControlBackLater()
    {
        GameManager gameManager = Crushed();
        PlayerControl player = gameManager.Ball();
        CameraControl camera = gameManager.Camera();
        Engine.Run(5, () => camera._uiManager.gameOverPanel.activeSelf);
        Vector3 continuePos = player.continuePos;

        player.PlayContinue();
        // Continuing puts the ball 1 above and 1 behind the saved continue point.
        Assert.Equal(continuePos + new Vector3(0, 1, -1), gameManager.player.position);
        Engine.Run(2);
        Assert.True(camera.transform.rotation.x <= 0.23f);
        // Control comes back between 2 and 5.5 seconds after continuing, and the ball then rolls
        // on at height 0.5.
        Assert.False(gameManager.revive);
        Engine.Run(3.5f);
        Assert.True(gameManager.revive);
        Assert.True(camera.gameStart);
        Engine.Run(2);
        Assert.Equal(0.5f, gameManager.player.position.y, 2);
        Assert.True(gameManager.player.position.z > continuePos.z + 2);
    }

    [Fact]
    public void GameOverZoneFreezesTheBallAndTheGameOverCameraZoomsIn()
    {
        GameManager gameManager = Crushed();
        Engine.Run(5, () => gameManager.Body().constraints == RigidbodyConstraints.FreezeAll);
        Assert.Equal(RigidbodyConstraints.FreezeAll, gameManager.Body().constraints);

        gameManager.Camera().GameOverCamera();
        Engine.Run(5);
        // The game-over camera zooms in to a field of view of 33 and tilts back to 0.43 or less.
        Assert.Equal(33, gameManager.Camera().GetComponent<Camera>().fieldOfView);
        Assert.True(gameManager.Camera().transform.rotation.x <= 0.43f);
    }

    [Fact]
    public void TriggerEnemiesCrushPushEnemiesShoveAndFireBallsStart()
    {
        GameManager gameManager = Play.Launched();
        Play.PutInTheWay(gameManager, 2);
        float speed = gameManager.Body().velocity.z;
        Engine.Run(0.5f);
        // Pattern 2 slows the ball by more than 0.9 within half a second without killing it.
        Assert.True(gameManager.Body().velocity.z < speed - 0.9f);
        Assert.False(gameManager.Ball().die);

        Func<bool> fireBallStarts = () => GameObject.FindGameObjectsWithTag("FireBall")
            .Any(fireBall => gameManager.fireBallPos.Any(point => (point.position - fireBall.transform.position).magnitude < 0.3f));
        Assert.True(Engine.Run(2.6f, fireBallStarts));
        Engine.Run(0.1f);
        // After a fireball is seen at its start, none starts for 2.4 seconds and one does within
        // the next 0.2, so starts fall 2.4 to 2.6 seconds apart.
        Assert.False(Engine.Run(2.3f, fireBallStarts));
        Assert.True(Engine.Run(0.2f, fireBallStarts));

        Play.PutInTheWay(gameManager, 3);
        // Pattern 3 crushes the ball.
        Engine.Run(1, () => gameManager.Ball().die);
        Assert.True(gameManager.Ball()._sphereCollider.isTrigger);
    }
}
