/*
 * Checks bowling scores end to end through Play.Bowl, which waits for a pin box ahead of the ball,
 * knocks down a chosen number of pins and runs until the ball is past the box's trigger. The first
 * test plays a strike, a three-pin count, a miss and a second strike in one game, so each check
 * relies on the bowls before it. The second bowls five strikes and follows the fever that starts
 * from the fifth until it ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BowlingTests
{
    [Fact]
    public void PinsDownScoreAStrikeASpareCountOrAMiss()
    {
        GameManager gameManager = Play.Launched();
        PlayerControl player = gameManager.Ball();
        Text pinScore = gameManager.Camera().pinScoreLabel.GetComponent<Text>();
        // Read first because the vibration count keeps rising across bowls; only this strike's
        // vibration is checked, as the difference.
        int vibrations = Handheld.vibrations;

        Play.Bowl(gameManager, 10);
        Assert.Equal("STRIKE!!", gameManager.strikeLabel.text);
        Assert.Equal("1  (STRIKE!!)", gameManager.bestBeggarInt.text);
        Assert.Equal("1", gameManager.totalStrikeCountLabel.text);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(gameManager.Camera().strike);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Assert.True(gameManager.strikePlusOn[0].activeSelf);
        // The strike left time at 0.1; 1.6 seconds later the scale is back at 1 and the first
        // strike counter shows.
        Engine.Run(1.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gameManager.strikeCountObject[0].activeSelf);
        Assert.False(gameManager.strikeCountBackObject[0].activeSelf);

        // Taken before the bowl so the three pins' points are checked as a difference, 60 to 100,
        // beside the +60 label.
        int score = gameManager.tscore;
        Play.Bowl(gameManager, 3);
        Assert.Equal("3", pinScore.text);
        Assert.Equal("+60", gameManager.plusScoreLabel.text);
        Engine.Run(0.1f);
        Assert.InRange(gameManager.tscore - score, 60, 100);

        Play.Bowl(gameManager, 0);
        Assert.Equal("MISS", pinScore.text);
        Assert.Same(player.zeroPinSound, player._audioSource.lastPlayed);

        // The total reaches 2 across the miss, so a miss doesn't reset the running strike total.
        Play.Bowl(gameManager, 10);
        Assert.Equal("STRIKE!!", gameManager.strikeLabel.text);
        Assert.Equal("2", gameManager.totalStrikeCountLabel.text);
    }

    [Fact]
    public void FifthStrikeClearsAheadAndStartsFeverUntilASpring()
    {
        GameManager gameManager = Play.Launched();
        PlayerControl player = gameManager.Ball();
        Camera camera = gameManager.Camera().GetComponent<Camera>();
        PinManager fifth = null;
        // The fifth box is kept so the fever rail's position can be matched to its makePos.
        for (int i = 0; i < 5; i++)
            fifth = Play.Bowl(gameManager, 10);
        Assert.Equal("FIVE BEGGER!!", gameManager.strikeLabel.text);
        Assert.Equal(0, gameManager.strikeCount);
        Engine.Run(3, () => player.feverRail.activeSelf);
        Assert.Equal(fifth.makePos.position, player.feverRail.transform.position);
        // Once the fever rail is up, no rail box or coin box is left ahead of the ball.
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("RailBox"), rail => rail.transform.position.z > gameManager.player.position.z);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("CoinBox"), box => box.transform.position.z > gameManager.player.position.z);

        Engine.Run(2, () => player.fever);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(25, player.maxSpeed);
        Engine.Run(3);
        Assert.True(camera.fieldOfView > 100);
        Assert.True(RenderSettings.skybox.GetColor("_Tint").r > 0.9f);
        Assert.True(gameManager.tscore > 0);

        Engine.Run(10, () => gameManager.feverScoreLabel.text == "20");
        Assert.Equal("20", gameManager.feverScoreLabel.text);

        // When fever ends the top speed drops from 25 to 20, and two seconds later the fever rail
        // is gone.
        Engine.Run(10, () => !player.fever);
        Assert.Equal(20, player.maxSpeed);
        Engine.Run(2);
        Assert.False(player.feverRail.activeSelf);
        Assert.False(player.die);
    }
}
