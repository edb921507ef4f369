/*
 * Clears velocity on each enable, then pushes the ball backward and upward.
 */
using UnityEngine;

public class FireBallControl : MonoBehaviour {
  public Rigidbody _rigodbody;

  void OnEnable() {
    _rigodbody.velocity = Vector3.zero;
    _rigodbody.AddForce(Vector3.back * 600f + Vector3.up * 120f);
  }
}
