// Stand-in for the UI-animation plug-in: moving in shows the object, moving out hides it.
using UnityEngine;

public class GAui : MonoBehaviour
{
    public void MoveIn() => gameObject.SetActive(true);

    public void MoveOut() => gameObject.SetActive(false);
}
