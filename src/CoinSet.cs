/*
 * Each time the set is enabled, every coin is re-shown with its rotation reset, and moved to the
 * matching coinPos when positions are given.
 */
using UnityEngine;

public class CoinSet : MonoBehaviour {
  public GameObject[] coin;
  public Transform[] coinPos;

  void OnEnable() {
    for(int a = 0; a < coin.Length; a++) {
      // When coinPos is non-empty, it needs at least as many entries as coin.
      if(coinPos.Length != 0) {
        coin[a].transform.position = coinPos[a].position;
      }
      coin[a].SetActive(true);
      coin[a].transform.localRotation = Quaternion.identity;
    }
  }
}
