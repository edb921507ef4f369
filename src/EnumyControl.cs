using UnityEngine;

public class EnumyControl : MonoBehaviour {
  Collider railCollider;

  /// <summary>
  /// Remembers the rail it touched so that rail's collider can be turned off when the player hits
  /// it.
  /// </summary>
  void OnTriggerEnter(Collider player) {
    if(player.tag == "Player") {
      if(railCollider != null) {
        railCollider.enabled = false;
        player.GetComponent<PlayerControl>().DieRailColliderSet(railCollider);
      }
      player.GetComponent<PlayerControl>().EnumyCrush();
    }else if(player.tag == "Rail") {
      railCollider = player;
    }
  }
}
