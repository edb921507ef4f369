using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Opens and closes the panels: the tutorial, the cover that stays up until sign-in ends, and the
/// game-over panel, which also keeps the best score.
/// </summary>
public class UIManager : MonoBehaviour {
  public GameManager _gameManager;
  public GameObject tutorialPanel;
  public GameObject cover;
  public GameObject gameOverPanel;

  public void TutorialOpen () {
    tutorialPanel.SetActive (true);
  }
  public void FadeOut () {
    cover.SetActive (false);
  }
  /// <summary>
  /// The best score is saved with the same +123 offset that HighScoreReport takes off.
  /// </summary>
  public void GameOver () {
    gameOverPanel.SetActive (true);
    if (_gameManager.tscore > ObscuredPrefs.GetInt ("BEST_SCORE", 123) - 123) {
      ObscuredPrefs.SetInt ("BEST_SCORE", _gameManager.tscore + 123);
    }
  }
}
