/*
 * Checks the Google Play link through the GooglePlayGames platform the game activates: which
 * achievement ids are unlocked for given totals, and sign-in, score reporting, the two system
 * screens and sign-out. The sign-in test clears Social.Active first so it starts signed out, and
 * reloads the scene to see the user shown again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GooglePlayTests
{
    [Fact]
    public void AchievementsReportOnlyTheHighestTierOfEachChain()
    {
        PlayGamesPlatform platform = PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(result => { });
        platform.unlocked.Clear();
        GameManager gameManager = GameScene.Load();
        gameManager.totalStrikeCount = 35;
        gameManager.bestBeggar = 8;
        gameManager.tscore = 120000;
        gameManager.AchievementUpdate();
        // With 35 strikes, best 8 and 120000 points, exactly one id per chain is unlocked, its
        // highest tier, not the lower ones.
        Assert.Equal(new HashSet<string> { GooglePlayServiceDefine.achievement_strikes_always, GooglePlayServiceDefine.achievement_strike_maniac, GooglePlayServiceDefine.achievement_galaxy_bowling_master }, platform.unlocked);

        platform.unlocked.Clear();
        gameManager._googlePlayManager.AchievementSet(4, 4, 4999);
        // Totals of 4, 4 and 4999 unlock nothing.
        Assert.Empty(platform.unlocked);
    }

    [Fact]
    public void SignInShowsTheUserAgainAfterAReloadReportsTheBestScoreAndSignsOut()
    {
        Social.Active = null;
        GooglePlayManager manager = GameScene.Load()._googlePlayManager;
        manager.OnGooglePlayLogoutButtonClick();
        Assert.Equal("구글 플레이에 로그인 하지 않았음", manager._messageText.text);

        manager.StartGooglePlayActivate();
        Assert.False(manager._uiManager.cover.activeSelf);
        // The signed-in user's name and icon show at once, and in the second pair of fields after
        // a reload.
        Assert.Equal(Environment.UserName, manager.userId.text);
        Assert.NotNull(manager.userIcon.texture);
        manager = GameScene.Load()._googlePlayManager;
        Assert.Equal(Environment.UserName, manager.userId2.text);
        Assert.NotNull(manager.userIcon2.texture);

        PlayerPrefs.SetInt("BEST_SCORE", 4560 + 123);
        manager.HighScoreReport();
        // The saved best is 123 above the score: 4683 is reported as 4560.
        Assert.Equal(4560, PlayGamesPlatform.Instance.bestScores[GooglePlayServiceDefine.leaderboard_high_score]);
        var log = new StringWriter();
        // Output is captured so the text the two screens print can be checked, then standard
        // output is restored with auto-flush.
        Console.SetOut(log);
        manager.OnGooglePlayGamesAchievementUI();
        manager.OnGooglePlayGamesLeaderBoardUI();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Achievements", log.ToString());
        Assert.Contains("4560", log.ToString());

        manager.OnGooglePlayLogoutButtonClick();
        Assert.Equal("구글 플레이 로그아웃 성공함", manager._messageText.text);
        Assert.False(Social.localUser.authenticated);
    }
}
