/*
 * Drives the game's camera and its on-screen effects. Update keeps the camera on the player with a
 * fixed offset, shakes it, or eases it toward a start pose. Public calls from elsewhere start
 * coroutines for strike slow motion, score popups, fever zoom and skybox tint, death, game over
 * and continue. The gameStart, strike and _shake fields decide Update's mode. Start runs the
 * opening sequence, which launches the player after six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraControl : MonoBehaviour {
  public Transform player;
  public Transform cameraGuide;
  public Transform strikeCameraPos;
  public UIManager _uiManager;
  public GameManager _gameManager;
  public GAui strikeLabel;
  public GAui strikeLine;
  public GAui pinScoreLabel;
  public GAui pinScoreLine;
  public GAui luckyStrikeImage;
  public Transform startCameraPos;
  public GameObject startRail;
  public GameObject[] startRailBox;
  public GameObject startTrail;
  public GameObject gameTrail;
  public GameObject gameOverTrail;
  public GameObject feverTrail;
  PlayerControl _playerControl;
  public GameObject screenShotBack;
  public GameObject strikeCountBox;
  Text pinscoreText;
  /// <summary>
  /// Multiplying by 0.5 halves alpha too, so the tint starts at (0.5, 0.5, 0.5, 0.5), and the fever
  /// coroutines shift it from there.
  /// </summary>
  Color skyboxColor = Color.white * 0.5f;

  Camera _camera;
  public float _smooth;
  public float _shake;
  public float _shakeScale;
  public float _shakeAmount;
  public float _decreaseFactor;
  /// <summary>
  /// Camera position relative to the player while following: 1.7 up and 2 behind.
  /// </summary>
  Vector3 _offset = new Vector3(0, 1.7f, -2);
  Quaternion _quaternion;
  public Animator _animator;
  public Rigidbody _rigidbody;

  public bool strike;
  public bool gameStart;
  public bool inGame;
  public bool backOn;
  public bool crush;
  public bool firstCrush;
  public GameObject startRail2;
  public bool fever;

  void Start() {
    fever = false;
    // Stores the start rotation so StrikeCoroutine can restore it after slow motion.
    _quaternion = startCameraPos.localRotation;
    StartCoroutine("StartCameraMove");
    _animator.SetTrigger("Start");
    _camera = GetComponent<Camera>();
    _playerControl = player.GetComponent<PlayerControl>();
    pinscoreText = pinScoreLabel.GetComponent<Text>();
  }

  /// <summary>
  /// The guide always tracks the player. Once gameStart is set, the camera snaps to the player
  /// offset, jumps to the strike pose, or shakes. Before that, it lerps toward startCameraPos at
  /// _smooth per second.
  /// </summary>
  void Update() {
    cameraGuide.position = player.position;
     
    if(gameStart) {
      if(!strike && _shake <= 0) {
        transform.position = player.position + _offset;
      }else if (strike) {
        // Zeroing the shake during a strike keeps the shake branch below from pulling the camera
        // off the strike pose.
        _shake = 0;
        transform.rotation = strikeCameraPos.rotation;
        transform.position = strikeCameraPos.position;
      }

      if(_shake > 0) {
        transform.localPosition = (player.position + _offset) + Random.insideUnitSphere * _shakeAmount;
        // The shake decays linearly. For example, _shake 1 with _decreaseFactor 2 lasts 0.5
        // seconds, and then the plain follow branch takes over.
        _shake -= Time.deltaTime * _decreaseFactor;
      }
    } else { 
      transform.position = Vector3.Lerp(transform.position, startCameraPos.position, _smooth * Time.deltaTime);
    }
  }

  public void Strike () {
    StartCoroutine("StrikeCoroutine");
  }

  IEnumerator StrikeCoroutine () {
    strikeCountBox.SetActive(true);
    strike = true;
    strikeCountBox.SetActive(true);
    StrikeGauiMoveIn();
    // WaitForSeconds runs on scaled time. At timeScale 0.1, the 0.1 and 0.05 waits below last
    // about 1 and 0.5 real seconds. A 0.001 fixed step gives a physics step every 0.01 real
    // seconds.
    Time.timeScale = 0.1f;
    Time.fixedDeltaTime = 0.001f;
    yield return new WaitForSeconds(0.1f);
    StrikeGauiMoveOut();
    yield return new WaitForSeconds(0.05f);
    Time.timeScale = 1.0f;
    transform.localRotation = _quaternion;
    // Restores the normal slow-motion-free step after the pause.
    Time.fixedDeltaTime = 0.02f;
    strike = false;
    // The public fever flag is only acted on here, once the strike slow motion ends. The flag is
    // cleared before FeverStart, so the fever start happens once per set.
    if (fever) {
      fever = false;
      _playerControl.FeverStart();
      _gameManager.StrikeCountSetFalse();
    }
    strikeCountBox.SetActive(false);
  }
  
  void StrikeGauiMoveIn() {
    strikeLabel.gameObject.SetActive(true);
    strikeLine.gameObject.SetActive(true);
    strikeLabel.MoveIn();
    strikeLine.MoveIn(); 
  }

  void StrikeGauiMoveOut() {
    strikeLabel.MoveOut();
    strikeLine.MoveOut();
  }
  
  public void PinScore(int score) {
    // A score of zero is shown as MISS rather than the digit.
    if(score == 0) {
      pinscoreText.text = "MISS";
    }else {
      pinscoreText.text = score.ToString();
    }
    StartCoroutine("PinScoreCoroutine");
  }

  IEnumerator PinScoreCoroutine() {
    ScoreGauiMoveIn();
    yield return new WaitForSeconds(1.0f);
    ScoreGauiMoveOut();
  }

  void ScoreGauiMoveIn() {
    pinScoreLabel.gameObject.SetActive(true);
    pinScoreLabel.MoveIn();
  }

  void ScoreGauiMoveOut() {
    pinScoreLabel.MoveOut();
  }

  public void ShakeReset() {
    _shake = 0;
  }

  public void Shake () {
    _shake = _shakeScale;
  }

  public void FeverShake() {
    _shake = 0.5f;
  }

  /// <summary>
  /// Opening sequence: 6 seconds of the Animator-driven intro, then launch. X position stays frozen
  /// during the launch so the forward and downward forces act only along the lane.
  /// </summary>
  IEnumerator StartCameraMove() {
    inGame = true;
    backOn = true;
    yield return new WaitForSeconds(6f);
    gameStart = true;

    player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
    player.GetComponent<Rigidbody>().AddForce(Vector3.forward * 60000);
    player.GetComponent<Rigidbody>().AddForce(Vector3.down * 10000);
    startRail.SetActive(false);
    startRail2.SetActive(true);
    startRailBox[0].SetActive(true);
    startRailBox[1].SetActive(true);
    // startRailBox needs at least three entries.
    startRailBox[2].SetActive(true);    
    // The Animator is switched off so Update alone moves the camera from here on.
    GetComponent<Animator>().enabled = false;
    startTrail.SetActive(false);
    gameTrail.SetActive(true);
    _uiManager.TutorialOpen();
    yield return new WaitForSeconds(0.01f);
    _playerControl.PlayStartFeverSound();
    // Zooms the field of view out by 50 degrees while the player leaves the start. The constraints
    // are lifted 6 seconds later, and the zoom is reversed.
    StartCoroutine("StartFeverOnCoroutine");
    yield return new WaitForSeconds(6f);
    player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    StartCoroutine("StartFeverOffCoroutine");
    yield return new WaitForSeconds(3f);
    startRail2.SetActive(false);
  }

  IEnumerator StartFeverOnCoroutine() {
    _shakeAmount = 0.05f;
    _camera.farClipPlane = 60;
    // Realtime waits make the 50 steps take about 0.75 seconds, regardless of timeScale.
    WaitForSecondsRealtime delay = new WaitForSecondsRealtime(0.015f);
    for (int i = 0; i < 50; i++) {
      _camera.fieldOfView++;
      yield return delay;
    } 
  }
  IEnumerator StartFeverOffCoroutine() {
    _camera.farClipPlane = 85;
    _shakeAmount = 0.4f;
    WaitForSeconds delay = new WaitForSeconds(0.02f);
    for (int i = 0; i < 50; i++) {
      _camera.fieldOfView--;
      yield return delay;
    }
  }

  public void CameraLookRotate() {
    // Stopping by name first means repeated calls restart the motion instead of stacking two
    // torque loops.
    StopCoroutine("CameraLookRotateCoroutine");
    StartCoroutine("CameraLookRotateCoroutine");
  }

  IEnumerator CameraLookRotateCoroutine() {
    _rigidbody.AddTorque(Vector3.right * 20);
    // rotation.x is the quaternion's x component, not an angle in degrees. It is polled every 0.1
    // seconds, so the rotation can pass the threshold before the reverse torque is applied.
    while(transform.rotation.x < 0.3f) {
      yield return new WaitForSeconds(0.1f);
    }
    _rigidbody.AddTorque(Vector3.left * 30);
    while(transform.rotation.x > 0.22f) {
      yield return new WaitForSeconds(0.1f);
    }
    // Toggling freezeRotation on and off runs once each target is reached.
    _rigidbody.freezeRotation = true;
    _rigidbody.freezeRotation = false;
  } 

  public void CameraLookJump() {
    StopCoroutine("CameraLookRotateJumpCoroutine");
    StartCoroutine("CameraLookRotateJumpCoroutine");
  }

  /// <summary>
  /// Tips the camera up below 0.15, then down past 0.33, then settles it back to about 0.22, the
  /// same rest value as CameraLookRotateCoroutine.
  /// </summary>
  IEnumerator CameraLookRotateJumpCoroutine() {
    WaitForSeconds delay = new WaitForSeconds(0.1f);
    _rigidbody.AddTorque(Vector3.left * 15);
    while(transform.rotation.x > 0.15f) {
      yield return delay;
    }
    _rigidbody.AddTorque(Vector3.right * 30);
    while(transform.rotation.x < 0.33f) {
      yield return delay;
    }
    _rigidbody.AddTorque(Vector3.left * 30);
    while(transform.rotation.x > 0.22f) {
      yield return delay;
    }
    _rigidbody.freezeRotation = true;
    _rigidbody.freezeRotation = false;
  } 

  public void CameraDie() {
    // Ignored before the game starts, so death cannot begin during the intro. The larger _smooth
    // makes Update's lerp toward the start pose faster once gameStart is cleared.
    if(gameStart) {
      _smooth = 3;
      StartCoroutine("CameraDieCoroutine");
    }
  }

  IEnumerator CameraDieCoroutine() {
    gameTrail.SetActive(false);
    gameOverTrail.SetActive(true);
    yield return new WaitForSeconds(0.5f);
    WaitForSeconds delay = new WaitForSeconds(0.1f);
    // Clearing gameStart after half a second hands the camera to the lerp branch in Update.
    gameStart = false;
    backOn = false;
    _rigidbody.AddTorque(Vector3.right * 30);
    while(transform.rotation.x < 0.5f) {
      yield return delay;
    }
    _rigidbody.freezeRotation = true;
    _rigidbody.freezeRotation = false;
    // The game-over UI appears only after the camera has tipped past 0.5.
    _uiManager.GameOver();
    screenShotBack.SetActive(true);
  }

  public void GameOverCamera() {
    StartCoroutine("GameOverCameraCoroutine");
  }

  IEnumerator GameOverCameraCoroutine() {
    WaitForSeconds delay = new WaitForSeconds(0.05f);
    _rigidbody.AddTorque(Vector3.left * 30);
    while(transform.rotation.x > 0.43f) {
      yield return delay;
    }
    _rigidbody.freezeRotation = true;
    _rigidbody.freezeRotation = false;
    // Narrows the view one degree every 0.05 seconds down to 33.
    while(_camera.fieldOfView > 33) {
      _camera.fieldOfView--;
      yield return delay;
    }
  }
  
  public void Continue() {
    StartCoroutine("ContinueCoroutine");
  }

  IEnumerator ContinueCoroutine() {
    gameTrail.SetActive(true);
    gameOverTrail.SetActive(false);
    screenShotBack.SetActive(false);
    _playerControl.Revive();
    _rigidbody.AddTorque(Vector3.left * 30);
    // Tilts back to about the play angle of 0.23 before the 4-second wait.
    while(transform.rotation.x > 0.23f) {
      yield return new WaitForSeconds(0.1f);
    }
    _rigidbody.freezeRotation = true;
    _rigidbody.freezeRotation = false;
    yield return new WaitForSeconds(4f);
    // The player is freed and gameStart is restored only after the wait, so following resumes
    // together with player movement.
    player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    gameStart = true;
    backOn = true;
    _gameManager.revive = true;
  }

  public void FeverOn() {
    StartCoroutine("FeverOnCoroutine");
    StartCoroutine("FeverColorOn");
  }

  IEnumerator FeverOnCoroutine() {
    _shakeAmount = 0.05f;
    _camera.farClipPlane = 60;
    // Realtime waits keep the zoom at normal speed even if FeverOn is called during strike slow
    // motion.
    WaitForSecondsRealtime delay = new WaitForSecondsRealtime(0.015f);
    gameTrail.SetActive(false);
    feverTrail.SetActive(true);
    luckyStrikeImage.gameObject.SetActive(true);
    luckyStrikeImage.MoveIn();
    // The lucky strike image is moved out after 20 of the 50 one-degree steps. The total widening
    // still matches FeverOffCoroutine's 50-step narrowing.
    for (int i = 0; i < 20; i++) {
      _camera.fieldOfView++;
      yield return delay;
    } 
    luckyStrikeImage.MoveOut();
    for (int i = 20; i < 50; i++) {
      _camera.fieldOfView++;
      yield return delay;
    }
    // Called only after the full zoom has finished.
    _playerControl.FeverRevivePosSet();
  }

  IEnumerator FeverColorOn() {
    WaitForSeconds delay = new WaitForSeconds(0.05f);
    for (int i = 0; i < 50; i++) {
      // Each step adds (0.01, -0.01, -0.01, 0). After 50 steps, the tint goes from (0.5, 0.5, 0.5,
      // 0.5) to (1, 0, 0, 0.5). FeverColorOff subtracts the same amount to return it.
      skyboxColor += (Color.red * 0.01f) - (Color.cyan * 0.01f);
      RenderSettings.skybox.SetColor("_Tint", skyboxColor);
      yield return delay;
    }
  }

  public void FeverOff() {
    StartCoroutine("FeverOffCoroutine");
    StartCoroutine("FeverColorOff");
  }

  IEnumerator FeverOffCoroutine() {
    _camera.farClipPlane = 85;
    _shakeAmount = 0.4f;
    WaitForSeconds delay = new WaitForSeconds(0.02f);
    gameTrail.SetActive(true);
    feverTrail.SetActive(false);
    for (int i = 0; i < 50; i++) {
      _camera.fieldOfView--;
      yield return delay;
    }
  }

  IEnumerator FeverColorOff(){
    WaitForSeconds delay = new WaitForSeconds(0.05f);
    for (int i = 0; i < 50; i++) {
      skyboxColor -= (Color.red * 0.01f) - (Color.cyan * 0.01f);
      RenderSettings.skybox.SetColor("_Tint", skyboxColor);
      yield return delay;
    }
  }
}
