/*
 * Spawns track ahead as the player advances, drawing from static pools on GameManager. On enable
 * it re-arms its colliders and places one enemy pattern, chosen by score band, from the first
 * inactive object in that pattern's pool. When the player enters, it sets the respawn point,
 * activates a new rail box, disarms its own colliders except the first crush zone, and places a
 * pin box.
 */
using UnityEngine;

public class RailMaker : MonoBehaviour
{
    public Transform makePos;
    public Transform revivePos;
    public Transform[] enumyPos;
    public BoxCollider[] railCollider;
    public BoxCollider[] crushZoneCollider;
    int randomPatternInt;
    int randomRail;
    GameManager _gameManager;
    public Transform enumyPos2;

    private void Awake()
    {
        _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }
    /// <summary>
    /// Pooled rails are reused, so colliders disabled on the previous pass are turned back on here.
    /// crushZoneCollider must be at least as long as railCollider.
    /// </summary>
    private void OnEnable()
    {

        for (int i = 0; i < railCollider.Length; i++)
        {
            railCollider[i].enabled = true;
            crushZoneCollider[i].enabled = true;
        }
        MakeEnumy();
    }

    void MakeEnumy()
    {
        RandomIntSet();

        // Takes the first inactive object. If every object in the pool is active, no enemy is
        // placed.
        for (int i = 0; i < GameManager.coinBoxPool[randomPatternInt].Count; i++)
        {
            if (GameManager.coinBoxPool[randomPatternInt][i].activeSelf == false)
            {
                GameManager.coinBoxPool[randomPatternInt][i].transform.position = enumyPos2.position;
                GameManager.coinBoxPool[randomPatternInt][i].SetActive(true);
                break;

            }
        }
    }


    private void OnTriggerEnter(Collider player)
    {
        if (player.tag == "Player")//플레이어가 들어오면
        {
            player.GetComponent<PlayerControl>().continuePos = revivePos.position;

            // Random.Range with ints excludes the upper bound, so this gives 0 to 3 and a
            // one-in-four chance of a black hole rail once tscore passes 1000.
            randomRail = Random.Range(0, 4);

            if (randomRail == 0 && _gameManager.tscore > 1000)
            {
                for (int i = 0; i < GameManager.blackHoleRailBoxPool.Count; i++)
                {
                    if (GameManager.blackHoleRailBoxPool[i].activeSelf == false)
                    {
                        GameManager.blackHoleRailBoxPool[i].transform.position = makePos.position;
                        GameManager.blackHoleRailBoxPool[i].SetActive(true);
                        break;

                    }
                }
            }
            else
            {
                for (int i = 0; i < GameManager.railBoxPool.Count; i++)
                {
                    if (GameManager.railBoxPool[i].activeSelf == false)
                    {
                        GameManager.railBoxPool[i].transform.position = makePos.position;
                        GameManager.railBoxPool[i].SetActive(true);

                        break;

                    }
                }
            }
            for(int i=0;i<railCollider.Length;i++)
            {
                railCollider[i].enabled = false;//레일 콜라이더와
                crushZoneCollider[i].enabled = false;//인벤트 트리거
            }
            // Only the first crush zone stays armed after the player has passed.
            crushZoneCollider[0].enabled = true;
            
            for (int i = 0; i < GameManager.pinBoxPool.Count; i++)
            {
                if (GameManager.pinBoxPool[i].activeSelf == false)
                {
                    GameManager.pinBoxPool[i].transform.position = this.transform.position;
                  
                    GameManager.pinBoxPool[i].SetActive(true);

                    break;

                }
            }
        }
    }

    /// <summary>
    /// Higher scores shift the pattern index range upward. Integer Random.Range excludes the
    /// maximum, so tscore 3000 picks 3 to 8 and the last band picks 15 to 17, which needs at least
    /// 18 pattern pools.
    /// </summary>
    private void RandomIntSet()
    {
        if (_gameManager.tscore < 100)
        {
            randomPatternInt = 0;
        }
        else if (_gameManager.tscore < 1000)
        {
            randomPatternInt = Random.Range(1, 3);
        }
        else if (_gameManager.tscore < 2000)
        {
            randomPatternInt = Random.Range(3, 6);
        }
        else if (_gameManager.tscore < 5000)
        {
            randomPatternInt = Random.Range(3, 9);
        }
        else if (_gameManager.tscore < 8000)
        {
            randomPatternInt = Random.Range(5, 12);
        }
        else if (_gameManager.tscore < 15000)
        {
            randomPatternInt = Random.Range(7, 15);
        }
        else if (_gameManager.tscore < 25000)
        {
            randomPatternInt = Random.Range(9, 15);
        }
        else if (_gameManager.tscore < 27000)
        {
            randomPatternInt = Random.Range(10, 16);
        }
        else if (_gameManager.tscore < 29000)
        {
            randomPatternInt = Random.Range(11, 17);
        }
        else if (_gameManager.tscore < 31000)
        {
            randomPatternInt = Random.Range(13, 18);
        }
        else
        {
            randomPatternInt = Random.Range(15, 18);
        }
    }

}
