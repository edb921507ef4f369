using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part in bowling, which the stand-in's physics does not do: pins turned down as the ball
/// would knock them over.
/// </summary>
public static class Bowler
{
    /// <summary>
    /// The pin set whose trigger the ball has not reached, more than margin ahead of it, or null.
    /// </summary>
    public static PinManager PinSetAhead(GameManager gameManager, float margin) =>
        GameManager.pinBoxPool.Select(box => box.GetComponent<PinManager>())
            .FirstOrDefault(box => box.gameObject.activeSelf && box._boxCollider.enabled && Trigger(box) > gameManager.player.position.z + margin);

    public static float Trigger(PinManager box) => box.transform.position.z + box._boxCollider.center.z;

    public static void KnockDown(PinManager box, int down)
    {
        for (int i = 0; i < down; i++)
            box.pin[i].localRotation = Quaternion.AngleAxis(90, Vector3.right);
    }
}
