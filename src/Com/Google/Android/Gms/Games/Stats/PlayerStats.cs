/*
 * Declares read-only accessors for a player's statistics, such as session length and count, days
 * since last play, purchases, and percentile and probability scores.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;



namespace Com.Google.Android.Gms.Games.Stats {
public interface PlayerStats {
    float getAverageSessionLength();
    float getChurnProbability();
    int getDaysSinceLastPlayed();
    int getNumberOfPurchases();
    int getNumberOfSessions();
    float getSessionPercentile();
    float getSpendPercentile();
    float getSpendProbability();
}
}
