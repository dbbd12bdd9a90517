/*
 * Runs a battle level's opening cut scene and then spawns a random wave of enemies. Start launches
 * HandlerCutScene, which hides the live environment and traffic, turns on the group 2 objects
 * after a delay, and at the end calls ManageEnemies before announcing the objective. ManageEnemies
 * picks spawn points that avoid those used by the previous wave, reports the wave size through
 * SetEnemiesToKill, and then instantiates one enemy at each chosen point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RobotBattleHandler : MonoBehaviour {

    public GameObject enemyPrefab;
    public GameObject[] spawnPositions;
    /// <summary>
    /// Number of entries in lastSpawnPosition that the next selection must avoid. It starts at 1,
    /// so the first wave avoids whatever index is already in lastSpawnPosition[0].
    /// </summary>
    int lastEnemiesCount = 1;
    public int minimumEnemiesToSpawn;
    public int maximumEnemiesToSpawn;
    public int[] lastSpawnPosition;
    public delegate void EnemiesCount(int count);
    public static event EnemiesCount SetEnemiesToKill;

    public int numberOfEnemiesToSpawn;
    public int[] newPositions;
    bool positionMatched;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public GameObject cutScene;
    public float group2ActiveTime;
    public float cutSceneLength;
    public GameObject[] group2Objects;

    public GameObject liveEnvironment;
    public GameObject traffic;

    void Start () {
        StartCoroutine(HandlerCutScene());
    }

    void SelectSpawnPositions()
    {
        // Integer Random.Range excludes its maximum, so a minimum of 2 and a maximum of 5 gives 2,
        // 3 or 4 enemies. newPositions and lastSpawnPosition must hold at least that many entries.
        numberOfEnemiesToSpawn = Random.Range(minimumEnemiesToSpawn, maximumEnemiesToSpawn);
        for(int i=0;i<numberOfEnemiesToSpawn;i++)
        {
            positionMatched = true;
            newPositions[i] = Random.Range(0, spawnPositions.Length);
            // Rerolls until the index differs from every index used by the previous wave. Only the
            // previous wave is checked, so two enemies of the same wave can share a point.
            while (positionMatched)
            {
                for(int j=0;j<lastEnemiesCount;j++)
                {
                    if (newPositions[i] == lastSpawnPosition[j])
                    {
                        positionMatched = true;
                        newPositions[i] = Random.Range(0, spawnPositions.Length);
                        break;
                    }
                    else
                    {
                        positionMatched = false;
                    }
                }
            }
            
        }
        for(int i=0;i<numberOfEnemiesToSpawn;i++)
        {
            lastSpawnPosition[i] = newPositions[i];
        }
        lastEnemiesCount = numberOfEnemiesToSpawn;
        // Listeners hear the wave size before SpawnEnemy creates the enemies.
        if (SetEnemiesToKill!=null)
        {
            SetEnemiesToKill(numberOfEnemiesToSpawn);
        }
    }

    void SpawnEnemy()
    {
        for(int i=0;i< numberOfEnemiesToSpawn; i++)
        {
            Instantiate(enemyPrefab, spawnPositions[newPositions[i]].transform.position, spawnPositions[newPositions[i]].transform.rotation);
        }
        
    }

    public void ManageEnemies()
    {
        SelectSpawnPositions();
        SpawnEnemy();
    }

    IEnumerator HandlerCutScene()
    {
        SoundManager.instance.SetCutScene3(true);
        liveEnvironment.SetActive(false);
        traffic.SetActive(false);
        // The whole cut scene lasts group2ActiveTime plus cutSceneLength, e.g. 3 s plus 5 s gives
        // enemies after 8 s.
        yield return new WaitForSeconds(group2ActiveTime);

        for(int i=0;i<group2Objects.Length;i++)
        {
            group2Objects[i].SetActive(true);
        }
        yield return new WaitForSeconds(cutSceneLength);

        ManageEnemies();
        cutScene.SetActive(false);
        if (ShowLevelObjective!=null)
        {
            ShowLevelObjective();
        }
        liveEnvironment.SetActive(true);
        traffic.SetActive(true);
        SoundManager.instance.SetCutScene3(false);
    }
}
