/*
 * Deactivates its object _leftTime seconds after every enable, restarting the timer each time the
 * object is re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour {
  public float _leftTime;

  IEnumerator Disable() {
    yield return new WaitForSeconds(_leftTime);
    gameObject.SetActive(false);
  }


  void OnEnable() {
    StopCoroutine("Disable");
    StopAllCoroutines();
    StartCoroutine("Disable");
  }
}
