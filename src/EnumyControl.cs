/*
 * Remembers the last rail trigger it entered. On touching the player, it disables that rail's
 * collider, passes the collider to the player, and reports the crush.
 */
using UnityEngine;

public class EnumyControl : MonoBehaviour {
  Collider railCollider;

  void OnTriggerEnter(Collider coll) {
    if(coll.tag == "Player") {
      if(railCollider != null) {
        railCollider.enabled = false;
        coll.GetComponent<PlayerControl>().DieRailColliderSet(railCollider);
      }
      coll.GetComponent<PlayerControl>().EnumyCrush();
    }else if(coll.tag == "Rail") {
      railCollider = coll;
    }
  }
}
