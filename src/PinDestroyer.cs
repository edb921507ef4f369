/*
 * Clears whatever enters this trigger by tag: pin boxes are hidden and swapped for the first
 * inactive pooled jump coin at _transform, coin boxes are hidden, and crush zones lose their
 * collider.
 */
using UnityEngine;
public class PinDestroyer : MonoBehaviour {
  public Transform _transform;
  public GameObject jumpCoinBox;
  public GameObject spring;
  void OnTriggerEnter (Collider coll) {
    if (coll.tag == "PinBox") {           
      coll.gameObject.SetActive (false);                        
      for (int i = 0; i < GameManager.jumpCoinBoxPool.Count; i++) {
        if (GameManager.jumpCoinBoxPool [i].activeSelf == false) {
          GameManager.jumpCoinBoxPool [i].transform.position = _transform.position;
          GameManager.jumpCoinBoxPool [i].SetActive (true);
          break;
        }
      }
      // The spring turns on even when no jump coin was free to place.
      spring.SetActive (true);
    } else if (coll.tag == "CoinBox") {
      coll.gameObject.SetActive (false);
    } else if (coll.tag == "CrushJone") {
      coll.enabled = false;
    }
  }
}
