/*
 * Connects a Unity scene to the Google Play Games platform through Unity's Social API.
 * StartGooglePlayActivate activates the platform and then signs in. The login callback fades the
 * UI out, starts IconSet to show the user's name and image in two pairs of widgets, and records
 * success in a static flag. Start later reads that flag, so a new instance shows the profile
 * without signing in again. The class also reports achievements and the saved best score, opens
 * the platform's achievement and leaderboard screens, and signs out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

using System.Collections.Generic;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames.BasicApi.SavedGame;



public class GooglePlayManager : MonoBehaviour 
{
    public Text _messageText;

    public UIManager _uiManager;

    public Text userId;
    public Text userId2;

    public RawImage userIcon;
    public RawImage userIcon2;

    /// <summary>
    /// This field is static, so its value belongs to the class rather than to one component. A
    /// value set by one instance's login callback is seen by any instance created later in the same
    /// run.
    /// </summary>
    private static bool signedIn= false;

    private int highScore;


    private void Start()
    {
     
        if(signedIn)
        StartCoroutine(IconSet());

      
    }

    /// <summary>
    /// This returns null when the user is not authenticated, and IconSet then assigns null
    /// textures.
    /// </summary>
    public Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
      
        }
        else
            return null;
    }
    /// <summary>
    /// Activate has to run before Authenticate so that Social.Active is the Play Games platform,
    /// which the leaderboard and sign-out methods cast it to.
    /// </summary>
    public void StartGooglePlayActivate()
    {

        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(StartGooglePlayGamesLoginCallBack);
        
    }

    /// <summary>
    /// Both branches fade the UI out. Only success fills in the profile and sets signedIn.
    /// </summary>
    void StartGooglePlayGamesLoginCallBack(bool result)
    {
        if(result)
        {
            _uiManager.FadeOut();
            StartCoroutine(IconSet());

            signedIn = true;

           
        }
        else
        {
            _uiManager.FadeOut();      
        }
       

    }

    /// <summary>
    /// Names are written once. The image is read again every second for ten seconds, so an image
    /// that becomes available after sign-in still appears, and the last read is kept.
    /// </summary>
    IEnumerator IconSet()
    {
        userId.text = Social.localUser.userName;
        userId2.text = Social.localUser.userName;
        for (var i = 0; i < 10; i++)
        {
            userIcon.texture = GetImageGPGS();
            userIcon2.texture = GetImageGPGS();
            
            yield return new WaitForSeconds(1);
        }
    }


    //업적 달성 기능
    public void AchievementSet(int strikeCount,int strikeContinueCount,int score)
    {


        // Three separate else-if chains each report only the highest tier reached, at 100 percent
        // progress. One call can therefore report up to three achievements. For example,
        // strikeCount 35 reports only strikes_always, and the lower strike tiers are not reported.
        if (strikeCount >= 50)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_the_hand_of_god, 100, AchievementSetCallback);
        }
        
        else if (strikeCount >= 30)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_strikes_always, 100, AchievementSetCallback);

        }
        else if (strikeCount >= 20)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_i_really_love_to_strike, 100, AchievementSetCallback);

        }
        else if (strikeCount >= 15)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_yes_i_made_it_again, 100, AchievementSetCallback);

        }
        else if (strikeCount >= 5)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_i_have_a_long_way_to_go, 100, AchievementSetCallback);

        }


        // Consecutive strikes below 5 report nothing from this chain.
        if (strikeContinueCount >= 15)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_you_were_born_to_strike, 100, AchievementSetCallback);

        }
        else if (strikeContinueCount >= 10)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_ultimate_strike_professional, 100, AchievementSetCallback);
            
        }
        else if (strikeContinueCount >= 8)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_strike_maniac, 100, AchievementSetCallback);
            
        }
        else if (strikeContinueCount >= 5)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_did_you_see_my_strike_combo, 100, AchievementSetCallback);
         
        }



        // For example, a score of 60000 fails the 500000, 100000 and 70000 checks and reports
        // who_dares_to_challenge_me. Scores below 5000 report nothing.
        if (score >= 500000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_real_emperor_of_galaxy_bowling, 100, AchievementSetCallback);
            
        }
        else if (score >= 100000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_galaxy_bowling_master, 100, AchievementSetCallback);
            
        }
        else if (score >= 70000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_galaxy_bowling_mastery_compete, 100, AchievementSetCallback);
            
        }
        else if (score >= 50000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_who_dares_to_challenge_me, 100, AchievementSetCallback);
            
        }
        else if (score >= 25000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_let_me_conquer_this_game, 100, AchievementSetCallback);
            
        }
        else if (score >= 15000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_ive_got_the_hang_of_it, 100, AchievementSetCallback);
      
        }
        else if (score >= 10000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_no_longer_novice_driver, 100, AchievementSetCallback);
     
        }
        else if (score >= 5000)
        {
            Social.ReportProgress(GooglePlayServiceDefine.achievement_novice_driver, 100, AchievementSetCallback);
       
        }
    }

    public void HighScoreReport()
    {
        // The stored best score carries an offset of 123. The default of 123 therefore gives 0
        // when no score is saved, and a stored 5123 gives 5000.
        highScore = ObscuredPrefs.GetInt("BEST_SCORE",123)-123;
   
        Social.ReportScore(highScore, GooglePlayServiceDefine.leaderboard_high_score, LeaderBoardScoreSetCallback);
    }

    /// <summary>
    /// Both callbacks ignore the result, so a failed report produces no visible effect.
    /// </summary>
    void AchievementSetCallback(bool result)
    {
        
    }
    void LeaderBoardScoreSetCallback(bool result)
    {
        
    }

    public void OnGooglePlayGamesAchievementUI()
    {
     
        Social.ShowAchievementsUI();
    }

    public void OnGooglePlayGamesLeaderBoardUI()
    {
       

        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GooglePlayServiceDefine.leaderboard_high_score);
    }


    public void OnGooglePlayLogoutButtonClick()
    {
        // The message is cleared first, and GooglePlayDeActive then writes either a
        // logout-succeeded or a not-logged-in message.
        _messageText.text = string.Empty;
        GooglePlayDeActive();
    }

    public void GooglePlayDeActive()
    {
        // "as" yields null when the active platform is not Play Games, and that case takes the
        // not-logged-in branch.
        PlayGamesPlatform play = Social.Active as PlayGamesPlatform;
        if (play != null)
        {
            play.SignOut();
            _messageText.text = "구글 플레이 로그아웃 성공함";
        }
        else
        {
            _messageText.text = "구글 플레이에 로그인 하지 않았음";
        }
    
    }
}
