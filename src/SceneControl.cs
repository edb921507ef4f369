/*
 * Reloads the Game scene and shows a full-screen ad on every second reload. adMobCount is static,
 * so it keeps counting across scene loads. timeScale is reset to 1 before loading because it is
 * global and persists across scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneControl : MonoBehaviour
{
    public AdMobManager _adMobManager;
    static int adMobCount;
    public static bool reStart;//효과를 위해 다시시작시 재시작 효과를 보여줌 이것을 판단
   
    public void ReTry()
    {
        AdMobCount();
        Time.timeScale = 1f;
        
        reStart = false;

        SceneManager.LoadScene("Game");
    }


    /// <summary>
    /// reStart is true only on calls where the count is odd and no ad was shown. A count of 1 gives
    /// true, and a count of 2 shows an ad and gives false.
    /// </summary>
    public void ReStartGame()
    {
        AdMobCount();
        if (adMobCount % 2 == 0)
        {
            Time.timeScale = 1f;

            reStart = false;

            SceneManager.LoadScene("Game");
        }
        else
        {
            Time.timeScale = 1f;
            reStart = true;
            SceneManager.LoadScene("Game");


        }
    }
    void AdMobCount()
    {
        adMobCount += 1;
        if(adMobCount%2==0)
        {
            _adMobManager.OnClickAdmobFullAds();
        }
    }
}
