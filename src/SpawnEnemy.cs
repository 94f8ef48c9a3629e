/*
 * Spawns at most one pooled enemy per activation when the player comes near. In playnormal, once
 * the spawner sits 16 to 17 units ahead of the player, it rolls once and marks itself spawned
 * whatever the result. OnDisable clears the flag so a reused spawner can roll again. The chance
 * depends on the current map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SpawnEnemy : MonoBehaviour
{
    public int type;
    public bool spawned;
    GameObject enemy;
    int maxRan=0;
    void Start()
    {
        
    }

    void Update()
    {
        if(GameController.gs==GameController.GameState.playnormal)
        {
            // Random.Range(0, maxRan) gives 0 to maxRan - 1, and only 1 spawns an enemy. So the
            // chance is 1 in 4 on map 1, 1 in 3 on map 2, and 1 in 2 on maps 3 and 4.
            if(PlayerController.pc.currentMap==1)
            {
                maxRan = 4;
            }
            if (PlayerController.pc.currentMap == 2)
            {
                maxRan = 3;
            }
            if (PlayerController.pc.currentMap == 3)
            {
                maxRan = 2;
            }
            if (PlayerController.pc.currentMap == 4)
            {
                maxRan = 2;
            }
            if (PlayerController.pc != null)
            {
                if (transform.position.x - PlayerController.pc.transform.position.x <= 17)
                {
                    if (transform.position.x - PlayerController.pc.transform.position.x >= 16)
                    {
                        if (!spawned)
                        {
                            int roll = UnityEngine.Random.Range(0, maxRan);
                            if (roll == 1)
                            {
                                InitEnemy();
                            }
                            spawned = true;
                        }
                    }
                }
            }

        }
       

    }
    private void OnDisable()
    {
        spawned = false;
    }
    /// <summary>
    /// type chooses the pool, and the enemy appears 0.5 above the spawner.
    /// </summary>
    void InitEnemy()
    {
        switch (type)
        {
            case 1: enemy = ObjectPoolerManager.Instance.enemy1Pooler.GetPooledObject(); break;
            case 2: enemy = ObjectPoolerManager.Instance.enemy2Pooler.GetPooledObject(); break;
            case 3: enemy = ObjectPoolerManager.Instance.enemy3Pooler.GetPooledObject(); break;
            case 5: enemy = ObjectPoolerManager.Instance.enemy5Pooler.GetPooledObject(); break;
            case 6: enemy = ObjectPoolerManager.Instance.enemy6Pooler.GetPooledObject(); break;
        }
        enemy.transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
        enemy.SetActive(true);
    }

}
