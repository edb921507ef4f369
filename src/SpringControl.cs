/*
 * A spring triggered by the player launches it and resets its speed, then activates one pooled
 * rail box at each makePos. Each activated rail is no longer inactive, so every later search takes
 * a different pooled box, and a position is skipped if the pool has no inactive box left.
 */
using UnityEngine;

public class SpringControl : MonoBehaviour
{
    public Transform[] makePos;


    private void OnTriggerEnter(Collider player)
    {
        if (player.tag == "Player")
        {
            player.GetComponent<PlayerControl>().Jump();
            player.GetComponent<PlayerControl>().SpeedReset();


            if (makePos != null)
            {
                // Forces a full garbage collection each time the player hits this spring.
                System.GC.Collect();
                for (int j = 0; j < makePos.Length; j++)
                {
                    for (int i = 0; i < GameManager.railBoxPool.Count; i++)
                    {
                        if (GameManager.railBoxPool[i].activeSelf == false)
                        {
                            GameManager.railBoxPool[i].transform.position = makePos[j].position;
                            GameManager.railBoxPool[i].SetActive(true);

                            break;
                        }
                    }
                }//레일 만들어주는 for 문
            }
        }
    }
}
