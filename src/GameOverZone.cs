/*
 * Ends the game when an object tagged Player enters this trigger.
 */
using UnityEngine;
public class GameOverZone : MonoBehaviour {
  void OnTriggerEnter (Collider player) {
    if (player.tag == "Player") {
      player.GetComponent<PlayerControl> ().GameOver ();
    }
  }
}
