using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GooglePlayTests
{
    static PlayGamesPlatform SignedIn()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(result => { });
        PlayGamesPlatform.Instance.unlocked.Clear();
        return PlayGamesPlatform.Instance;
    }

    [Fact]
    public void AchievementsReportOnlyTheHighestTierOfEachChain()
    {
        PlayGamesPlatform platform = SignedIn();
        GooglePlayManager manager = new GameObject("GooglePlayManager").AddComponent<GooglePlayManager>();

        manager.AchievementSet(35, 8, 120000);
        Assert.Equal(new HashSet<string> { GooglePlayServiceDefine.achievement_strikes_always, GooglePlayServiceDefine.achievement_strike_maniac, GooglePlayServiceDefine.achievement_galaxy_bowling_master }, platform.unlocked);

        platform.unlocked.Clear();
        manager.AchievementSet(4, 4, 4999);
        Assert.Empty(platform.unlocked);
    }
}
