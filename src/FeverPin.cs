/*
 * Resets pin constraints on enable; only the second assignment remains, freezing rotation about X.
 */
using UnityEngine;

public class FeverPin : MonoBehaviour {
  public Rigidbody _rigidbody;

  void OnEnable() {
    _rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
    _rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;
  }
}
