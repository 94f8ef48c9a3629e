/*
 * Chains level pieces. When something whose tag contains Player enters a piece's trigger, the
 * piece places a random next piece Distance to the right at its own height, spawns its bombs and
 * activates it. Once NextMap is set, it places the cave instead. A piece more than 30 units from
 * the player deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class SetPosMap : MonoBehaviour
{
    public float Distance;
    SetPosMap Way;
    public CaveController Cave;
    bool isMove;
    public List<SetPosMap> Ways;
    public List<Transform> bomPos;
    private void OnEnable()
    {
    }
    public void InitBoom()
    {
        // Each marker in bomPos gets one pooled bomb, placed 0.5 above it.
        if (bomPos.Count > 0)
        {
            foreach (var marker in bomPos)
            {
                GameObject bomb = ObjectPoolerManager.Instance.boomPooler.GetPooledObject();
                bomb.transform.position = new Vector2(marker.transform.position.x, marker.transform.position.y + 0.5f);
                bomb.SetActive(true);
            }
        }

    }
    void OnTriggerEnter2D(Collider2D Hit)
    {
        if (Hit.tag.Contains("Player"))
        {
            if(!PlayerController.pc.NextMap)
            {
                // With an empty Ways list, the previously chosen piece, if any, is reused.
                if(Ways.Count>0)
                {
                    // Random.Range with ints excludes the upper bound, so every entry in Ways can
                    // be picked.
                    Way = Ways[UnityEngine.Random.Range(0, Ways.Count)];
                }
                if(Way != null)
                {
                    Way.transform.position = new Vector2(this.gameObject.transform.position.x + Distance, this.gameObject.transform.position.y);
                    Way.InitBoom();
                    Way.gameObject.SetActive(true);
                }
                
            }
            else
            {
                Cave.transform.position = new Vector2(this.gameObject.transform.position.x + Distance, this.gameObject.transform.position.y);
                Cave.gameObject.SetActive(true);

            }
        }

    }
    private void Update()
    {
        if (Vector2.Distance(gameObject.transform.position, PlayerController.pc.gameObject.transform.position) > 30)
        {
            gameObject.SetActive(false);
        }
    }



}
