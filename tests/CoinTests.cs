/*
 * Checks coins after launch: one touched coin is counted, played, saved and shown, and survives a
 * scene reload. The magnet test places a coin box by hand and checks which coins move toward the
 * ball.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinTests
{
    [Fact]
    public void TouchedCoinIsCountedSavedAndShownAfterAReload()
    {
        // Cleared so the saved count starts from nothing and the first coin gives a known value.
        PlayerPrefs.DeleteAll();
        GameManager gameManager = Play.Launched();
        PlayerControl player = gameManager.Ball();
        Assert.True(Engine.Run(5, () => gameManager.coinCount == 1));
        Assert.True(player.coinEffect.activeSelf);
        Assert.Same(player.coinSound, player._audioSource.lastPlayed);
        // The stored value is the count plus 123: one coin saves 124, and spending one later
        // leaves 123.
        Assert.Equal(124, PlayerPrefs.GetInt("COIN_COUNT", 0));
        Assert.Contains(GameObject.FindGameObjectsWithTag("CoinBox"), box => box.GetComponent<CoinSet>().coin.Any(coin => !coin.activeSelf));
        // The labels show the count only after a short run, not on the touch itself.
        Engine.Run(0.06f);
        Assert.Equal("1", gameManager.coinLabel.text);
        Assert.Equal("1", gameManager.storeCoinLabel.text);

        gameManager = GameScene.Load();
        Assert.Equal("1", gameManager.coinLabel.text);
        gameManager.CoinCountDown(1);
        Assert.Equal(123, PlayerPrefs.GetInt("COIN_COUNT", 0));
    }

    [Fact]
    public void MagnetPullsCoinsOfTheCoinLayerNearTheBall()
    {
        GameManager gameManager = Play.Launched();
        GameObject box = GameManager.coinBoxPool[0].First(b => !b.activeSelf);
        // The box sits 20 ahead; only coin 0 is moved beside the ball, 3 units sideways, so coin 1
        // stays out of reach.
        box.transform.position = gameManager.player.position + new Vector3(3, 0, 20);
        box.SetActive(true);
        GameObject near = box.GetComponent<CoinSet>().coin[0];
        near.transform.position = gameManager.player.position + new Vector3(3, 0, 0);
        GameObject far = box.GetComponent<CoinSet>().coin[1];
        Vector3 farPosition = far.transform.position;
        gameManager.Ball().magnet = true;
        Engine.Run(0.1f);
        Assert.True((near.transform.position - gameManager.player.position).magnitude < 2.5f);
        Assert.Equal(farPosition, far.transform.position);
    }
}
