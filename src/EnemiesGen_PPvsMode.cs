/*
 * Sets up a versus round once, in Start, from the stored "enemiesSpawn" count. For a count N it
 * switches on the first N entries of the enemy array and moves the player object to spawn point
 * N-1. It also turns on a number of companions that grows with N and writes that number to
 * Constant.NumOfComanion. Nothing here runs again later or reacts to changes of the stored value.
 */
using UnityEngine;

public class EnemiesGen_PPvsMode : MonoBehaviour
{

    /// <summary>
    /// Must hold at least as many entries as the largest stored count, since Start indexes it
    /// directly from 0 up to N-1.
    /// </summary>
    public GameObject[] EnimiesSpawnArray;
    /// <summary>
    /// Spawn points by count: entry N-1 is used for N enemies, so twelve entries cover counts 1 to
    /// 12.
    /// </summary>
    public GameObject[] P_PosvsMod;
    /// <summary>
    /// Only the first three entries are ever switched on, at counts 3, 6 and 9 or more.
    /// </summary>
    public GameObject[] CompanionSpawnArray;
    Vector3 plyrpos;
    public GameObject  PlayervsMod;

	void Start ()
	{
        // The stored count is re-read on each pass; a missing key gives 0, which activates no
        // enemy. Example: N = 4 turns on entries 0 to 3.
        for (int j = 0; j < PlayerPrefs.GetInt("enemiesSpawn"); j++)
        {
            EnimiesSpawnArray[j].gameObject.SetActive(true);
        }

        // Companion tiers: counts 1–2 get none, 3–5 get one, 6–8 get two and 9–12 get three.
        // Example: N = 7 moves the player to P_PosvsMod[6], enables companions 0 and 1 and sets
        // the count to 2. A count outside 1–12 leaves the player where it is and NumOfComanion
        // unchanged.
        if (PlayerPrefs.GetInt("enemiesSpawn") == 1)
        {
            PlayervsMod.transform.position = P_PosvsMod[0].transform.position;
            Constant.NumOfComanion=0;
           
        }
        else if (PlayerPrefs.GetInt("enemiesSpawn") == 2)
        {
            PlayervsMod.transform.position = P_PosvsMod[1].transform.position;
            Constant.NumOfComanion = 0;
           
        }
        else if (PlayerPrefs.GetInt("enemiesSpawn") == 3)
        {
            PlayervsMod.transform.position = P_PosvsMod[2].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            Constant.NumOfComanion = 1;

        }
        else if (PlayerPrefs.GetInt("enemiesSpawn") == 4)
        {
            PlayervsMod.transform.position = P_PosvsMod[3].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            Constant.NumOfComanion = 1;
            
        }
        else if (PlayerPrefs.GetInt("enemiesSpawn") == 5)
        {
            PlayervsMod.transform.position = P_PosvsMod[4].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            Constant.NumOfComanion = 1;
            
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 6)
        {
            PlayervsMod.transform.position = P_PosvsMod[5].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            Constant.NumOfComanion = 2;
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 7)
        {
            PlayervsMod.transform.position = P_PosvsMod[6].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            Constant.NumOfComanion = 2;
          
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 8)
        {
            PlayervsMod.transform.position = P_PosvsMod[7].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            Constant.NumOfComanion = 2;
           
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 9)
        {
            PlayervsMod.transform.position = P_PosvsMod[8].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            CompanionSpawnArray[2].gameObject.SetActive(true);
            Constant.NumOfComanion = 3;
           
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 10)
        {
            PlayervsMod.transform.position = P_PosvsMod[9].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            CompanionSpawnArray[2].gameObject.SetActive(true);
            Constant.NumOfComanion = 3;
          
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 11)
        {
            PlayervsMod.transform.position = P_PosvsMod[10].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            CompanionSpawnArray[2].gameObject.SetActive(true);
            Constant.NumOfComanion = 3;
          
        }
         else if (PlayerPrefs.GetInt("enemiesSpawn") == 12)
        {
            PlayervsMod.transform.position = P_PosvsMod[11].transform.position;
            CompanionSpawnArray[0].gameObject.SetActive(true);
            CompanionSpawnArray[1].gameObject.SetActive(true);
            CompanionSpawnArray[2].gameObject.SetActive(true);
            Constant.NumOfComanion = 3;
           
        }
        
      
    }
}
