/*
 * Holds the identifiers of the game's achievements and its single leaderboard as compile-time
 * constants. GooglePlayManager passes them to Social.ReportProgress and Social.ReportScore, and to
 * the leaderboard screen. Each identifier is sent as-is, so each must match an entry configured
 * for the game on the platform.
 */
using UnityEngine;


public static class GooglePlayServiceDefine
{
    public const string achievement_you_were_born_to_strike = "CgkIyoGpwIQHEAIQCg";
    public const string achievement_strike_maniac = "CgkIyoGpwIQHEAIQCA";
    public const string achievement_strikes_always = "CgkIyoGpwIQHEAIQBQ";
    public const string achievement_let_me_conquer_this_game = "CgkIyoGpwIQHEAIQDg";
    public const string achievement_i_really_love_to_strike = "CgkIyoGpwIQHEAIQBA";

    /// <summary>
    /// HighScoreReport submits the score to this identifier, and OnGooglePlayGamesLeaderBoardUI
    /// opens the leaderboard with it.
    /// </summary>
    public const string leaderboard_high_score = "CgkIyoGpwIQHEAIQAQ";

    public const string achievement_galaxy_bowling_mastery_compete = "CgkIyoGpwIQHEAIQEA";
    public const string achievement_ive_got_the_hang_of_it = "CgkIyoGpwIQHEAIQDQ";
    public const string achievement_galaxy_bowling_master = "CgkIyoGpwIQHEAIQEQ";
        
    public const string achievement_the_hand_of_god = "CgkIyoGpwIQHEAIQBg";
    public const string achievement_did_you_see_my_strike_combo = "CgkIyoGpwIQHEAIQBw";

    public const string achievement_i_have_a_long_way_to_go = "CgkIyoGpwIQHEAIQAg";
    public const string achievement_novice_driver = "CgkIyoGpwIQHEAIQCw";
    public const string achievement_yes_i_made_it_again = "CgkIyoGpwIQHEAIQAw";
    public const string achievement_ultimate_strike_professional = "CgkIyoGpwIQHEAIQCQ";

    public const string achievement_real_emperor_of_galaxy_bowling = "CgkIyoGpwIQHEAIQEg";
    public const string achievement_no_longer_novice_driver = "CgkIyoGpwIQHEAIQDA";
    public const string achievement_who_dares_to_challenge_me = "CgkIyoGpwIQHEAIQDw";

}
