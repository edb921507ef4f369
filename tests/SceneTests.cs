/*
 * These tests drive SceneControl reloads. ReTry must load a fresh GameManager with the player
 * inactive, and the second retry shows one interstitial ad. In each ReStartGame, either an ad is
 * shown or SceneControl.reStart is set. Only in the no-ad case does the player become active
 * between 0.08 and 0.18 s after the reload.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void RetryAndRestartReloadWithAnAdEverySecondTime()
    {
        GameManager gameManager = Play.Launched();
        SceneControl sceneControl = Object.FindObjectOfType<SceneControl>();
        int shows = InterstitialAd.shows;
        sceneControl.ReTry();
        Engine.Run(0.5f);
        GameManager reloaded = Object.FindObjectOfType<GameManager>();
        Assert.NotSame(gameManager, reloaded);
        Assert.False(reloaded.player.gameObject.activeSelf);
        Object.FindObjectOfType<SceneControl>().ReTry();
        Engine.Run(0.5f);
        Assert.Equal(shows + 1, InterstitialAd.shows);

        for (int i = 0; i < 2; i++)
        {
            shows = InterstitialAd.shows;
            Object.FindObjectOfType<SceneControl>().ReStartGame();
            Engine.Run(0.02f);
            bool ad = InterstitialAd.shows == shows + 1;
            // An ad and the reStart flag must be mutually exclusive.
            Assert.Equal(!ad, SceneControl.reStart);
            reloaded = Object.FindObjectOfType<GameManager>();
            Engine.Run(0.06f);
            Assert.False(reloaded.player.gameObject.activeSelf);
            Engine.Run(0.1f);
            Assert.Equal(!ad, reloaded.player.gameObject.activeSelf);
        }
    }
}
