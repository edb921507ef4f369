/*
 * Keeps a single persistent instance: the first one is stored and survives scene loads, and later
 * copies destroy their objects.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
  public static DontDestroy instance = null;
  void Awake() {
    if(instance == null) {
      instance = this;
    }else if (instance != this) {
      Destroy(this.gameObject);
    }
    DontDestroyOnLoad(this.gameObject.transform.root);
  }
}
