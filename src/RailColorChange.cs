/*
 * Swaps a rail's six mesh renderers between two material sets. OnEnable restores the neon set each
 * time a pooled rail is reactivated, and ChangeMaterial, called when the player lands, switches to
 * the green set. Renderers 1 and 2 share material 1, and 4 and 5 share material 3, so each array
 * needs at least six renderers and four materials.
 */
using UnityEngine;

public class RailColorChange : MonoBehaviour
{
    public Material[]   greenNeonPattern;
    public Material[] neonPattern;
    public MeshRenderer[] _meshRenderer;

    private void OnEnable()
    {
        _meshRenderer[0].material = neonPattern[0];
        _meshRenderer[1].material = neonPattern[1];
        _meshRenderer[2].material = neonPattern[1];
        _meshRenderer[3].material = neonPattern[2];
        _meshRenderer[4].material = neonPattern[3];
        _meshRenderer[5].material = neonPattern[3];
    }

    public void ChangeMaterial()
    {
        _meshRenderer[0].material = greenNeonPattern[0];
        _meshRenderer[1].material = greenNeonPattern[1];
        _meshRenderer[2].material = greenNeonPattern[1];
        _meshRenderer[3].material = greenNeonPattern[2];
        _meshRenderer[4].material = greenNeonPattern[3];
        _meshRenderer[5].material = greenNeonPattern[3];
    }
    
}
