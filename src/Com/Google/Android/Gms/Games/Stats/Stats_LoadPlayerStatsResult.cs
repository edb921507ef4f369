/*
 * Extends Result so that a stats load carries both its Status and the loaded PlayerStats.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;



namespace Com.Google.Android.Gms.Games.Stats {
public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
    Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
}
}
