/*
 * Deactivates objects with any of five listed tags on entering this trigger, unless the player is
 * in fever.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
  public PlayerControl _playerControl;

  void OnTriggerEnter (Collider coll) {
    if(!_playerControl.fever) {
      if (coll.tag == "RailBox" || coll.tag == "CoinBox" || coll.tag == "PinBox" || coll.tag == "FeverRailBox" || coll.tag == "FireBall") {
        coll.gameObject.SetActive(false);
      }
    }
  } 
}
