/*
 * Scores one pin set when the player passes through its trigger. OnEnable puts the ten pins back
 * on their marks and re-enables the trigger. OnTriggerEnter counts pins whose rotation has changed
 * and reports the result to GameManager. Ten down is a strike, and the fifth counted strike starts
 * fever; fewer pins break the streak and add ten points per pin. Every hit ends with
 * StrikeCountCheck, and the trigger is switched off one second later.
 */
using UnityEngine;
using System.Collections;
public class PinManager : MonoBehaviour {
  CameraControl _cameraControl;
  PlayerControl _playerControl;
  public Transform[] pinPos;
  public Transform[] pin;
  public GameObject[] railBoxDestroyer;
  public Transform makePos;
  GameObject feverRailBox;
  public BoxCollider _boxCollider;
  int pinFall;
  GameManager _gamemanager;
  GameObject[] coinBoxGroup;
  GameObject[] pinBoxGroup;
  GameObject[] railBoxGroup;
  /// <summary>
  /// FindWithTag returns only active objects, so the fever rail must be active when this runs for
  /// StrikeDestroy to find it later.
  /// </summary>
  void Awake () {
    _cameraControl = GameObject.FindWithTag ("MainCamera").GetComponent<CameraControl> ();
    _gamemanager = GameObject.FindWithTag ("GameManager").GetComponent<GameManager> ();
    feverRailBox = GameObject.FindWithTag ("FeverRailBox");
    _playerControl = GameObject.FindWithTag ("Player").GetComponent<PlayerControl> ();
  }
  void OnEnable () {
    pinFall = 0;
    _boxCollider.enabled = true;
    if (_cameraControl.firstCrush == true) {
      // Before the first crush the trigger sits at a fixed z of 8.55; afterwards its z comes from
      // GameManager.strikeProbability.
      _boxCollider.center = new Vector3 (0f, -1, GameManager.strikeProbability);
    } else {
      _boxCollider.center = new Vector3 (0f, -1, 8.55f);
    }    

    for (int i = 0; i < 10; i++) {
      pin [i].position = pinPos [i].position;
    }
  }
  void OnTriggerEnter (Collider player) {
    if (player.tag == "Player") {
      // Resets the running popup total so the "+N" shown counts from this hit.
      _gamemanager.plusScoreInt = 0;

      if (_cameraControl.firstCrush == false) {    		//카메라 계산에 첫번째 볼링처리
        _cameraControl.firstCrush = true;
      }

      // A pin counts as fallen if its rotation differs from identity, which PinSet restores
      // whenever a pin is enabled.
      for (int i = 0; i < 10; i++) {
        if (pin [i].localRotation != Quaternion.identity) {
          pinFall++;
        }
      }
      // A strike adds no points here; its 100 arrives through StrikeCountCheck when a bonus slot
      // is active.
      if (pinFall == 10) {          
        System.GC.Collect();
        _gamemanager.StrikeContinue ();
        _gamemanager.StrikeCountBonusPlus ();  
        _playerControl.StrikeSoundOn ();
        StrikeCameraMove ();     
        if (_gamemanager.vibeOn == true) {
          Handheld.Vibrate ();
        }                             
        _gamemanager.StrikeCountUp ();          
        // The fifth strike on the counter resets it, switches the camera to fever and clears the
        // track for the fever rail.
        if (_gamemanager.strikeCount == 5) {   
          _gamemanager.StrikeCountReSet ();                 
          _cameraControl.fever = true;
          StartCoroutine ("StrikeDestroy");	//주변 볼이나 코인 모두 제거하고 피버 타임에 사용할 트랜스폼을 만드는 펑션
                  
        }        
      } else if (pinFall > 0) {	//1개 이상 쓰러지면
        _gamemanager.StrikeBreak ();	//스트라이크 카운트 0 만들기        
        PinScore (pinFall);
        _gamemanager.PlusScoreUp (pinFall * 10);
        _gamemanager.scoreCountUp (pinFall * 10);
      } else if (pinFall == 0) {
        _playerControl.ZeroPin ();
        _gamemanager.StrikeBreak ();
        PinScore (0);
        _gamemanager.PlusScoreUp (0);
        _gamemanager.scoreCountUp (0);
      }     
      // Called after the other GameManager calls so the slot opened by a strike gets its first
      // step on this same hit.
      _gamemanager.StrikeCountCheck (pinFall * 10);

      StartCoroutine ("ColliderFalse");
    }
  }
  void StrikeCameraMove () {
    _cameraControl.Strike ();
  }
  void PinScore (int score) {
    _cameraControl.PinScore (score);
    _cameraControl.CameraLookRotate ();
  }

  /// <summary>
  /// Waits 0.15 s, then hides every active coin, pin and rail box, since FindGameObjectsWithTag
  /// returns only active objects, and places the fever rail at makePos.
  /// </summary>
  IEnumerator StrikeDestroy () {
    yield return new WaitForSeconds (0.15f);		//카메라 포지션이 바뀌는 속도?와 시간맞춤
    coinBoxGroup = GameObject.FindGameObjectsWithTag ("CoinBox");
    pinBoxGroup = GameObject.FindGameObjectsWithTag ("PinBox");
    railBoxGroup = GameObject.FindGameObjectsWithTag ("RailBox");

    for (int i = 0; i < coinBoxGroup.Length; i++) {
      coinBoxGroup [i].SetActive(false);
    }

    for (int i = 0; i < pinBoxGroup.Length; i++) {
      pinBoxGroup[i].SetActive(false);
    }

    for (int i = 0; i < railBoxGroup.Length; i++) {
      railBoxGroup[i].SetActive(false);
    }		        

    feverRailBox.transform.position = makePos.position;
    feverRailBox.SetActive (true);
    System.GC.Collect();
  }

  /// <summary>
  /// Switches off the trigger one second after a hit so later contacts do not score again; OnEnable
  /// switches it back on.
  /// </summary>
  IEnumerator ColliderFalse () {
    yield return new WaitForSeconds (1f);
    _boxCollider.enabled = false;
  } 
}
