/*
 * Declares a stats loader that takes an API client and a boolean flag and returns a pending result
 * which later holds the loaded player statistics.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;



namespace Com.Google.Android.Gms.Games.Stats {
// Java file: com/google/android/gms/games/Stats.java
public interface Stats {
    Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(
        Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
        bool arg_bool_2);
}
}
