/*
 * Runs one session of a run where the player hits pin sets and collects coins. Start loads the
 * saved coin count, then clears and refills static object pools that other scripts draw from by
 * taking the first inactive entry. It also starts a 0.05 s loop that rebuilds the score from the
 * player's z position plus bonus totals. After each pin hit PinManager calls StrikeContinue or
 * StrikeBreak, StrikeCountBonusPlus, StrikeCountUp and finally StrikeCountCheck, which update the
 * streak title, the five-light strike counter and three delayed bonus slots. Coins are written to
 * ObscuredPrefs on every change, and several UI popups hide themselves on timers that are
 * restarted by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class GameManager : MonoBehaviour {
  /// <summary>
  /// Read by PinManager.OnEnable as the z centre of its trigger box once the first crush has
  /// happened.
  /// </summary>
  public static float strikeProbability;
  public GooglePlayManager _googlePlayManager;
  public GameObject railBoxPrefab;
  public GameObject blackHoleRailPrefab;
  /// <summary>
  /// Static, so the pools outlive this component; PinDestroyer and PinManager reach them through
  /// the class, and Start clears them before refilling.
  /// </summary>
  public static List<GameObject> railBoxPool = new List<GameObject>();
  public static List<GameObject> blackHoleRailBoxPool = new List<GameObject>();
  public GameObject pinBoxPrefab;
  public static List<GameObject> pinBoxPool = new List<GameObject>();
  public GameObject[] coinBoxPrefab;
  public GameObject jumpCoinBoxPrefab;
  /// <summary>
  /// Eighteen pools, matched by index to coinBoxPrefab; CreateCoinBox reads coinBoxPrefab[i] for
  /// every i below this length, so that array needs at least 18 entries.
  /// </summary>
  public static List<GameObject>[] coinBoxPool = new List<GameObject>[]{
                    new List<GameObject>(),                      
                    new List<GameObject>(),                    
                    new List<GameObject>(),                     
                    new List<GameObject>(),                        
                    new List<GameObject>(),
                    new List<GameObject>(),

                    new List<GameObject>(),                      
                    new List<GameObject>(),                    
                    new List<GameObject>(),                     
                    new List<GameObject>(),                        
                    new List<GameObject>(),
                    new List<GameObject>(),

                    new List<GameObject>(),                      
                    new List<GameObject>(),                    
                    new List<GameObject>(),                     
                    new List<GameObject>(),                        
                    new List<GameObject>(),
                    new List<GameObject>()  
  };
  public static List<GameObject> jumpCoinBoxPool = new List<GameObject>();
  public GameObject fireBallPrefab;
  public Transform[] fireBallPos;
  private static List<GameObject> fireBallPool = new List<GameObject>();
  public Text scoreLabel;
  public Text plusScoreLabel;        
  public Text coinLabel;
  public Text storeCoinLabel;
  public Text strikeLabel;
  public Transform player;
  public Transform gameObjects;
  public GameObject[] strikeCountBackObject;
  public GameObject[] strikeCountObject;
  public Text feverScoreLabel;
  public GAui feverScoreLabelGAui;
  public GAui plusSocreGaui;
  public GAui[] plusSocreGaui1;
  public GAui[] plusSocreGaui2;
  public GAui strikeCountGaui;
  public bool vibeOn;
  public bool revive;
  public int coinCount;
  public int tscore;
  /// <summary>
  /// pscore holds pin-hit bonus plus distance banked by Update; fscore grows by 10 per FeverCount
  /// call; ScoreSet adds both to the distance score.
  /// </summary>
  int pscore;
  int fscore;
  int feverCount;
  public int plusScoreInt;
  public int strikeCount;
  public int totalStrikeCount;
  public Text totalStrikeCountLabel;
  public int bestBeggar;
  public Text bestBeggarInt;
  int strikeContinueCount;  
  public GameObject[] strikePlusOn;
  public GameObject[] strikePlusOn1;
  public GameObject[] strikePlusOn2;
  /// <summary>
  /// Three bonus slots, oldest at index 0: 0 is empty, StrikeCountBonusPlus sets 1 on a strike, and
  /// each StrikeCountCheck raises every non-zero slot, recording that hit's score when a slot
  /// reaches 3 and again at 4.
  /// </summary>
  int[] strikePlus = new int[3];
  int[] strikePlusScore1 = new int[3];
  int[] strikePlusScore2 = new int[3];
  public Text[] strikePlusScoreLabel1;
  public Text[] strikePlusScoreLabel2;
  public LayoutElement firstLayOutGroup;
  public LayoutElement lastLayOutGroup;
  /// <summary>
  /// Set when slot 0 retires in StrikeCountCheck; the next StrikeCountCheck clears it, blanks the
  /// labels and plays the slide.
  /// </summary>
  bool layOutGroupUp;
  public GameObject scoreBox;
  public RectTransform strikeCountRect;
  Vector3 strikeCountPos;
  public int levelSet;
  public Button startButton;
  Color offColor = new Color(0f, 0f, 0f, 0.5f);
  /// <summary>
  /// When SceneControl.reStart is set, Start runs this, which presses the start button from code
  /// after 0.1 s.
  /// </summary>
  IEnumerator ReStart () {
    yield return new WaitForSeconds (0.1f);
    startButton.onClick.Invoke ();
  }
  void Start () {
    // GameSet runs before UpdateSet starts, so the first label refresh already shows the saved
    // coin count.
    GameSet ();
    // Clearing must come before the Create calls, or the static lists would still hold entries
    // from an earlier instance ahead of the new ones.
    PoolClear ();
    StartCoroutine ("UpdateSet");
    RenderSettings.skybox.SetColor ("_Tint", new Color (0.5f, 0.5f, 0.5f, 1f));
    CreateRail ();
    CreateBlackHoleRail ();
    CreatePinBox ();
    CreateCoinBox ();
    CreateJumpCoinBox ();
    CreateFireBall ();
    StartCoroutine ("FireBallCoroutine");
    revive = false;
    strikeContinueCount = 0;
    for (int i = 0; i < 3; i++) {
      strikePlusScoreLabel1 [i].rectTransform.localScale = Vector3.one;
      strikePlusScoreLabel2 [i].rectTransform.localScale = Vector3.one;
      strikePlusOn1 [i].SetActive (false);
      strikePlusOn2 [i].SetActive (false);
    }
    scoreBox.SetActive (false);
    // Saved so StrikeCountSetFalse can put the strike counter back after it has been moved.
    strikeCountPos = strikeCountRect.position;
    levelSet = 1;
    if (SceneControl.reStart == true) {
      StartCoroutine ("ReStart");          
    }
  }
  void PoolClear () {
    railBoxPool.Clear ();
    blackHoleRailBoxPool.Clear ();
    pinBoxPool.Clear ();
    jumpCoinBoxPool.Clear ();
    fireBallPool.Clear ();
    for (int i = 0; i < coinBoxPool.Length; i++) {
      coinBoxPool [i].Clear ();
    }
  }
  void Update () {
    if (player.position.z > 2000) {
      // Folds the current distance part into pscore (tscore minus fscore as last computed) before
      // the world is shifted back 2000 units.
      pscore = tscore - fscore;
      TransformReturn ();            
    }
  }
  /// <summary>
  /// Each Create method pre-instantiates a fixed count (40 rails, 20 black-hole rails, 10 pin
  /// boxes, 24 per coin kind, 7 jump coins, 15 fireballs), parks them inactive and parents them to
  /// gameObjects so TransformReturn moves them too.
  /// </summary>
  void CreateRail () {
    for (int i = 0; i < 40; i++) {
      GameObject Rail = Instantiate (railBoxPrefab, railBoxPrefab.transform.position, railBoxPrefab.transform.rotation);
      Rail.name = "RailBox_" + i;
      Rail.SetActive (false);
      Rail.transform.SetParent (gameObjects);
      railBoxPool.Add (Rail);
    }          
  }
  void CreateBlackHoleRail () {
    for (int i = 0; i < 20; i++) {
      GameObject BlackHoleRail = Instantiate (blackHoleRailPrefab, blackHoleRailPrefab.transform.position, blackHoleRailPrefab.transform.rotation);
      BlackHoleRail.name = "BlackHoleRailBox_" + i;
      BlackHoleRail.SetActive (false);
      BlackHoleRail.transform.SetParent (gameObjects);
      blackHoleRailBoxPool.Add (BlackHoleRail);
    }          
  }

  void CreatePinBox () {
    for (int i = 0; i < 10; i++) {
      GameObject Pin = Instantiate (pinBoxPrefab, pinBoxPrefab.transform.position, pinBoxPrefab.transform.rotation);
      Pin.name = "PinBox_" + i;
      Pin.SetActive (false);
      Pin.transform.SetParent (gameObjects);
      pinBoxPool.Add (Pin);
    }          
  }    

  void CreateCoinBox () {
    for (int i = 0; i < coinBoxPool.Length; i++) {
      for (int k = 0; k < 24; k++) {
        GameObject Coin = Instantiate (coinBoxPrefab [i], coinBoxPrefab [i].transform.position, coinBoxPrefab [i].transform.rotation);
        Coin.name = "CoinBox_" + i + "_" + k;
        Coin.SetActive (false);
        Coin.transform.SetParent (gameObjects);
        coinBoxPool [i].Add (Coin);
      }
    }          
  }
  void CreateJumpCoinBox () {
    for (int i = 0; i < 7; i++) {
      GameObject jumpCoin = Instantiate (jumpCoinBoxPrefab, jumpCoinBoxPrefab.transform.position, jumpCoinBoxPrefab.transform.rotation);
      jumpCoin.name = "JumpCoinBox_" + i;
      jumpCoin.SetActive (false);
      jumpCoin.transform.SetParent (gameObjects);
      jumpCoinBoxPool.Add (jumpCoin);
    }          
  }
  void CreateFireBall () {
    for (int i = 0; i < 15; i++) {
      GameObject Fire = Instantiate (fireBallPrefab, fireBallPrefab.transform.position, fireBallPrefab.transform.rotation);
      Fire.name = "FireBall_" + i;
      Fire.SetActive (false);
      Fire.transform.SetParent (gameObjects);
      fireBallPool.Add (Fire);
    }          
  }
  /// <summary>
  /// Refreshes score and coin labels every 0.05 s for as long as this component runs, instead of
  /// every frame.
  /// </summary>
  IEnumerator UpdateSet () {
    WaitForSeconds delay = new WaitForSeconds (0.05f);
    while (true) {
      ScoreSet ();
      CoinSet ();          
      yield return delay;
    }
  }
  void GameSet () {
    // The stored value is offset by 123, so the default of 123 reads as 0 coins and a stored 173
    // reads as 50; CoinCountUp and CoinCountDown write back with the same offset.
    coinCount = ObscuredPrefs.GetInt ("COIN_COUNT", 123) - 123;       
  }
  void ScoreSet () {          
    // Distance rounds down to tens after adding 23: z = 137.4 gives (137 + 23) / 10 * 10 = 160,
    // and z = 0 gives 20, before pscore and fscore are added.
    tscore = ((int)player.position.z + 23) / 10 * 10 + pscore + fscore;
    scoreLabel.text = tscore.ToString ();
  }
  void CoinSet () {
    coinLabel.text = coinCount.ToString ();
    storeCoinLabel.text = coinCount.ToString ();
  }
  void TransformReturn () {
    // Moves the whole pooled-object parent 500 up and 2000 back along z; Update calls this each
    // frame the player is past z = 2000.
    gameObjects.transform.position = gameObjects.position + new Vector3 (0f, 500f, -2000f);
  }
  /// <summary>
  /// Uses strikeCount as the light index before incrementing it; PinManager resets the count at 5,
  /// so indexes stay 0 to 4.
  /// </summary>
  public void StrikeCountUp () {
    StartCoroutine (LuckNeonOn (strikeCount));
    strikeCountBackObject [strikeCount].SetActive (false);
    strikeCount++;
    totalStrikeCount++;
    totalStrikeCountLabel.text = totalStrikeCount.ToString ();
  }
  /// <summary>
  /// Blinks light num four times at 0.01 s on and off, then leaves it on.
  /// </summary>
  IEnumerator LuckNeonOn (int num) {
    WaitForSeconds delay = new WaitForSeconds (0.01f);
    for (int i = 0; i < 4; i++) {
      strikeCountObject [num].SetActive (true);
      yield return delay;
      strikeCountObject [num].SetActive (false);
      yield return delay;
    }
    strikeCountObject [num].SetActive (true); 
  }
  /// <summary>
  /// Adds to pscore only; the on-screen total follows on the next ScoreSet tick.
  /// </summary>
  public void scoreCountUp (int score) {
    pscore = pscore + score;          
  }
  /// <summary>
  /// Amounts add up in plusScoreInt until PinManager zeroes it on the next pin hit. Each call
  /// restarts the one-second hide timer.
  /// </summary>
  public void PlusScoreUp (int score) {
    plusSocreGaui.MoveIn ();
    plusScoreInt = plusScoreInt + score;
    plusScoreLabel.text = "+" + plusScoreInt;
    StopCoroutine ("PlusScoreOut");
    StartCoroutine ("PlusScoreOut");	
  }
  /// <summary>
  /// Uses real time, so the popup hides after one second even when Time.timeScale changes.
  /// </summary>
  IEnumerator PlusScoreOut () {
    yield return new WaitForSecondsRealtime (1f);
    plusSocreGaui.MoveOut ();	
  }
  /// <summary>
  /// Zeroes the count and hides the counter, but the lit lights stay as they are until
  /// StrikeCountSetFalse runs.
  /// </summary>
  public void StrikeCountReSet () {
    strikeCount = 0;
    strikeCountGaui.MoveOut ();
  }

  /// <summary>
  /// Restores scale and position saved in Start, then turns off all five lights and shows their
  /// five backs, so both arrays need five entries.
  /// </summary>
  public void StrikeCountSetFalse () {
    strikeCountRect.localScale = Vector3.one;
    strikeCountRect.position = strikeCountPos;       
    for (int i = 0; i < 5; i++) {
      strikeCountObject [i].SetActive (false);
      strikeCountBackObject [i].SetActive (true);
    }
  }

  /// <summary>
  /// Each call adds 10 to the on-screen fever number and to fscore and restarts the 2 s hide timer,
  /// so a burst of calls keeps the popup up and counting.
  /// </summary>
  public void FeverCount () {
    feverCount = feverCount + 10;
    FscorePlus ();
    feverScoreLabel.text = feverCount.ToString ();
    feverScoreLabelGAui.MoveIn ();
    StopCoroutine ("FeverCountCount");          
    StartCoroutine ("FeverCountCount");	
  }	
  void FscorePlus () {
    fscore = fscore + 10;
  }	
  /// <summary>
  /// Clears only the display counter; the points already added to fscore remain in the score.
  /// </summary>
  IEnumerator FeverCountCount () {
    yield return new WaitForSeconds (2f);
    feverCount = 0;
    feverScoreLabel.text = string.Empty;
    feverScoreLabelGAui.MoveOut ();
  }
  /// <summary>
  /// Persists on every change, so the count survives a quit mid-run.
  /// </summary>
  public void CoinCountUp () {
    coinCount = coinCount + 1;
    ObscuredPrefs.SetInt ("COIN_COUNT", coinCount + 123);
  }
  public void CoinCountDown (int num) {
    coinCount = coinCount - num;
    ObscuredPrefs.SetInt ("COIN_COUNT", coinCount + 123);
  }        
  public void CoinSound () {
    player.GetComponent<PlayerControl> ().CoinSoundOn ();
  }     
  /// <summary>
  /// Called after the title is set, so the record text pairs the streak with its title, e.g. "3
  /// (TURKEY!!)".
  /// </summary>
  void bestBeggarSet () {
    if (strikeContinueCount > bestBeggar) {
      bestBeggar = strikeContinueCount;
      bestBeggarInt.text = strikeContinueCount.ToString () +"  ("+ strikeLabel.text+")";          
    }
  }
  /// <summary>
  /// Raises the streak and picks a title by its length; every branch updates the best record, and
  /// any streak above 19 shares one title.
  /// </summary>
  public void StrikeContinue () {
    strikeContinueCount++;
    if (strikeContinueCount == 1) {
      strikeLabel.text = "STRIKE!!";
      bestBeggarSet ();
    } else if (strikeContinueCount == 2) {
      strikeLabel.text = "DOUBLE!!";
      bestBeggarSet ();
    } else if (strikeContinueCount == 3) {
      strikeLabel.text = "TURKEY!!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 4) {
      strikeLabel.text = "FOUR BEGGER!!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 5) {
      strikeLabel.text = "FIVE BEGGER!!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 6) {
      strikeLabel.text = "SIX BEGGER!!";
      bestBeggarSet ();
    } else if (strikeContinueCount == 7) {
      strikeLabel.text = "SEVEN IN A ROW!!";
      bestBeggarSet ();
    } else if (strikeContinueCount == 8) {
      strikeLabel.text = "EIGHT CONSECUTIVE STRIKE!!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 9) {
      strikeLabel.text = "NINE CONSECUTIVE STRIKE!!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 10) {
      strikeLabel.text = "TEN CONSECUTIVE STRIKE!!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 11) {
      strikeLabel.text = "ELEVEN CONSECUTIVE STRIKE!!";
      bestBeggarSet ();
    } else if (strikeContinueCount == 12) {
      strikeLabel.text = "PERFECT GAME!!";
      bestBeggarSet ();
    } else if (strikeContinueCount == 13) {
      strikeLabel.text = "..!!??";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 14) {
      strikeLabel.text = "Are you serious?";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 15) {
      strikeLabel.text = "Oh My God...";
      bestBeggarSet ();
    } else if (strikeContinueCount == 16) {
      strikeLabel.text = "...Are you crazy?";
      bestBeggarSet ();
    } else if (strikeContinueCount == 17) {
      strikeLabel.text = "What the...!?";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 18) {
      strikeLabel.text = "I know, you win!";
      bestBeggarSet ();	
    } else if (strikeContinueCount == 19) {
      strikeLabel.text = "Do not play this game, plz...";
      bestBeggarSet ();	
    } else if (strikeContinueCount > 19) {
      strikeLabel.text = "No comment...";
      bestBeggarSet ();
    }        
  }
  /// <summary>
  /// Returns the label to the first-strike title so the next streak starts from it.
  /// </summary>
  public void StrikeBreak () {
    strikeContinueCount = 0;
    strikeLabel.text = "STRIKE!!";
  }

  /// <summary>
  /// Opens the first empty slot; if all three are in use, no slot is opened.
  /// </summary>
  public void StrikeCountBonusPlus () {
    for (int i = 0; i < 3; i++) {
      if (strikePlus [i] == 0) {
        strikePlus [i] = strikePlus [i] + 1;
        break;
      }
    }
  }
  /// <summary>
  /// Every active slot gains one step and adds plusScore to both score and popup, so two active
  /// slots double the award. Trace: a strike (plusScore 100) takes a new slot from 1 to 2; a 7-pin
  /// hit takes it to 3 and records 70; a 4-pin hit takes it to 4, records 40, and the slots shift
  /// left.
  /// </summary>
  public void StrikeCountCheck (int plusScore) {
    // Labels are set to "?" first so the label checks below treat every recorded score as new
    // after the slots have shifted.
    if (layOutGroupUp == true) {
      layOutGroupUp = false;
      for (int i = 0; i < 3; i++) {
        strikePlusScoreLabel1 [i].text = "?";
        strikePlusScoreLabel2 [i].text = "?";
      }
      StartCoroutine ("StrikePlusCountBoxUp");	
    }         

    for (int i = 0; i < 3; i++) {
      if (strikePlus [i] > 0) {
        strikePlus [i] = strikePlus [i] + 1;
        scoreCountUp (plusScore);
        PlusScoreUp (plusScore);

        if (strikePlus [i] == 3) {
          strikePlusScore1 [i] = plusScore;
        } else if (strikePlus [i] == 4) {
          strikePlusScore2 [i] = plusScore;
        }
      }

      if (strikePlus [i] == 0) {
        strikePlusOn [i].SetActive (false);
        strikePlusOn1 [i].SetActive (false);
        strikePlusOn2 [i].SetActive (false);
      } else {
        strikePlusOn [i].SetActive (true);
        strikePlusOn1 [i].SetActive (true);
        strikePlusOn2 [i].SetActive (true);
      }

      // A score of 0 counts as not yet earned and keeps "?"; otherwise the label animates in only
      // on the call where it changes from "?", so each value pops in once.
      if (strikePlusScore1 [i] == 0) {
        strikePlusScoreLabel1 [i].text = "?";
      } else if (strikePlusScoreLabel1 [i].text == "?") {

        plusSocreGaui1 [i].MoveIn ();
        strikePlusScoreLabel1 [i].text = "+" + strikePlusScore1 [i];
      }

      if (strikePlusScore2 [i] == 0) {
        strikePlusScoreLabel2 [i].text = "?";
      } else if (strikePlusScoreLabel2 [i].text == "?") {
        plusSocreGaui2 [i].MoveIn ();
        strikePlusScoreLabel2 [i].text = "+" + strikePlusScore2 [i];
      }
    }          

    // Only slot 0 is checked, because slots fill in order and the oldest always sits there;
    // shifting frees slot 2 for a new strike.
    if (strikePlus [0] == 4) {
      for (int i = 0; i < 2; i++) {                              
        strikePlusScore1 [i] = strikePlusScore1 [i + 1];
        strikePlusScore2 [i] = strikePlusScore2 [i + 1];
        strikePlus [i] = strikePlus [i + 1];
      }
      strikePlusScore1 [2] = 0;
      strikePlusScore2 [2] = 0;
      strikePlus [2] = 0;
      layOutGroupUp = true;
    }
    StartCoroutine ("TextScaleSetCoroutine");	

  }

  /// <summary>
  /// Passes lifetime strikes, best streak and current score to the Google Play manager in a single
  /// call.
  /// </summary>
  public void AchievementUpdate () {
    _googlePlayManager.AchievementSet (totalStrikeCount, bestBeggar, tscore);
  }      

  /// <summary>
  /// Waits one frame, then sets every bonus label back to unit scale.
  /// </summary>
  IEnumerator TextScaleSetCoroutine () {
    yield return null;
    for (int i = 0; i < 3; i++) {
      strikePlusScoreLabel1 [i].rectTransform.localScale = Vector3.one;
      strikePlusScoreLabel2 [i].rectTransform.localScale = Vector3.one;
    }

  }
  /// <summary>
  /// Over 50 steps of 0.01 s real time, moves 50 units of preferred height from the first layout
  /// element to the last, keeping their sum at 50.
  /// </summary>
  IEnumerator StrikePlusCountBoxUp () {
    WaitForSecondsRealtime delay = new WaitForSecondsRealtime (0.01f);
    firstLayOutGroup.preferredHeight = 50;
    lastLayOutGroup.preferredHeight = 0;
    for (int i = 0; i < 50; i++) {
      firstLayOutGroup.preferredHeight = firstLayOutGroup.preferredHeight - 1;
      lastLayOutGroup.preferredHeight = lastLayOutGroup.preferredHeight + 1;          
      yield return delay;
    }

  }
  /// <summary>
  /// Every 2.5 s, activates the first inactive fireball; when all 15 are active, that tick adds
  /// none.
  /// </summary>
  IEnumerator FireBallCoroutine () {
    WaitForSeconds delay = new WaitForSeconds (2.5f);
    while (true) {
      for (int i = 0; i < fireBallPool.Count; i++) {
        if (fireBallPool [i].activeSelf == false) {
          // The int overload excludes the upper bound, so indexes 0 to 7 are used and fireBallPos
          // needs at least eight entries.
          fireBallPool [i].transform.position = fireBallPos [Random.Range (0, 8)].position;
          fireBallPool [i].SetActive (true);
          break;
        }
      }
      yield return delay;
    }
  }
}
