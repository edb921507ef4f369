/*
 * Stands the pin upright each time it is enabled, so PinManager counts only pins knocked over
 * since; the rigidbody is left with no constraints.
 */
using UnityEngine;
public class PinSet : MonoBehaviour {
  public Rigidbody _rigidbody;
  void OnEnable () {
    transform.localRotation = Quaternion.identity;
    _rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;        
    _rigidbody.constraints = RigidbodyConstraints.None;        
  }
}
