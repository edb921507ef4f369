/*
 * On enable, moves each pin to its matching position when positions are given and clears its
 * rotation.
 */
using UnityEngine;

public class FeverPinSet : MonoBehaviour {
  public GameObject[] pin;
  public Transform[] pinPos;

  void OnEnable() {
    for(int a = 0; a < pin.Length; a++) {
      if (pinPos.Length != 0) {
        pin[a].transform.position = pinPos[a].position;
      }
        pin[a].transform.localRotation = Quaternion.identity;
    }
  }
}
