using UnityEngine;

public class RailBoxDestroyer : MonoBehaviour
{
    private void OnTriggerEnter(Collider coll)
    {
        // The tagged trigger sits on the rail box, so touching it deactivates that box back into
        // its pool.
        if (coll.tag=="RailBoxDestroyer")//파괴 trigger에 닿으면 해당 레일 사라짐
        {
            coll.gameObject.SetActive(false);
        }

    }
}
