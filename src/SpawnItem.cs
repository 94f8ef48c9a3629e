/*
 * Rolls once per activation to place a pooled item when the spawner is 14 to 15 units ahead of the
 * player in playnormal. spawned blocks further rolls, and OnDisable clears it so the spawner can
 * be reused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SpawnItem : MonoBehaviour
{
    public int type;
    public bool spawned;
    GameObject item;

    void Start()
    {
        
    }

    void Update()
    {
        if (GameController.gs == GameController.GameState.playnormal)
        {
                if (PlayerController.pc != null)
                {
                    if (transform.position.x - PlayerController.pc.transform.position.x <= 15)
                    {
                        if (transform.position.x - PlayerController.pc.transform.position.x >= 14)
                        {
                            if (!spawned)
                            {
                                // The roll is 0 or 1, so an item appears half the time.
                                int roll = UnityEngine.Random.Range(0, 2);
                                if (roll == 0)
                                {
                                    InitItem();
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
    void InitItem()
    {
        item = ObjectPoolerManager.Instance.itemPooler.GetPooledObject();
        item.transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
        // The item is given its type before SetActive, so it is set up by the time it becomes
        // active.
        item.GetComponent<Item>().SetForAutoSpawn(type);
        item.SetActive(true);
    }

}
