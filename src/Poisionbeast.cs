/*
 * Moves a pooled creature through a two-stage launch. It rides a start point, is thrown forward by
 * physics, then lands on a chosen ground strip and crawls right. SetIndex has to run after the
 * object is enabled, because OnEnable resets the state that SetIndex's coroutine later changes.
 * The landing strip is picked from the player's lane, and only a trigger with that exact ground
 * name ends the flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;


public class Poisionbeast : MonoBehaviour
{
    public Rigidbody2D rid;
    public string nameGround;
    private Transform startPos;
    bool begin;
    public Animator anim;
    void Start()
    {

    }

    void FixedUpdate()
    {
        // begin is set in OnEnable and cleared by delayLaunch. Until then the creature follows
        // startPos every physics step.
        if (begin)
        {
            transform.position = startPos.position;
        }
        else
        {
            // After landing, the body is kinematic and moved by Translate at 8 units a second.
            // While it is still flying, physics alone moves it.
            if (rid.isKinematic)
            {
                transform.Translate(Vector2.right * 8 * Time.deltaTime);
            }
        }

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.name==nameGround)
        {
            // Switching to kinematic stops gravity and forces, so the creature stays on the strip
            // and FixedUpdate takes over its movement.
            rid.isKinematic = true;
            transform.rotation = Quaternion.identity;
            GameObject g = ObjectPoolerManager.Instance.poisionbeastdownEffectPooler.GetPooledObject();
            g.transform.position = this.gameObject.transform.position;
            g.SetActive(true);
            anim.Play("poisionbeast");
        }
    }
    IEnumerator delayLaunch(int index)
    {
        // Staggered launch of index * 0.2 s, so index 3 waits 0.6 s.
        yield return new WaitForSeconds(index * 0.2f);
        begin = false;
        anim.gameObject.SetActive(true);
        anim.Play("poisionbeastbegin");
        // The throw scales with the player's speed: speed 2 gives a force of 170 along the
        // creature's right.
        rid.AddForce(transform.right * 85*PlayerController.pc.speed);
    }
    /// <summary>
    /// i == 0 always targets the strip of the player's own lane. Later creatures pick uniformly
    /// among that strip and the ones below it: Random.Range(1, 3) returns 1 or 2, and
    /// Random.Range(1, 4) returns 1 to 3. An indexPos outside 1..3 leaves nameGround unchanged.
    /// </summary>
    public void SetIndex(int i, Transform _startPos)
    {
        startPos = _startPos;
        if (i == 0)
        {
            if (PlayerController.pc.indexPos == 1)
            {
                nameGround = "GroundBot";
            }
            else if (PlayerController.pc.indexPos == 2)
            {
                nameGround = "GroundMid";
            }
            else if (PlayerController.pc.indexPos == 3)
            {
                nameGround = "GroundTop";
            }
        }
        else
        {
            if (PlayerController.pc.indexPos == 1)
            {
                nameGround = "GroundBot";
            }
            else if (PlayerController.pc.indexPos == 2)
            {
                int ran = UnityEngine.Random.Range(1, 3);
                if (ran == 1)
                {
                    nameGround = "GroundBot";
                }
                else
                {
                    nameGround = "GroundMid";
                }
            }
            else if (PlayerController.pc.indexPos == 3)
            {
                int ran = UnityEngine.Random.Range(1, 4);
                if (ran == 1)
                {
                    nameGround = "GroundBot";
                }
                else if (ran == 2)
                {
                    nameGround = "GroundMid";
                }
                else if (ran == 3)
                {
                    nameGround = "GroundTop";
                }
            }
        }

        StartCoroutine(delayLaunch(i));
    }
    private void OnEnable()
    {
        // The body is made dynamic so the launch force in delayLaunch takes effect. The animator
        // stays hidden until launch.
        rid.isKinematic = false;
        begin = true;
        anim.gameObject.SetActive(false);
    }
}
