/*
 * Flies a pooled rocket in two phases. It first climbs straight up above its gun until y reaches
 * 5, then homes in on one of the player's three points and explodes on contact. SetPosToMove
 * supplies the gun and starts a delayed launch that shows sp. OnEnable resets the flags so a
 * reused rocket starts over. endPos separates the phases and also keeps platforms from exploding
 * the rocket during the climb.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RocketBattleRobo : MonoBehaviour
{
    float atan2;
    public GameObject sp;
    public Rigidbody2D rid;
    public Transform posToMove;
    public bool endPos;
    public Transform myGun;
    private float turning = 0.1f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Idle until sp is shown, which delayLaunch does after the launch delay.
        if(sp.activeSelf)
        {
            if (!endPos)
            {
                transform.rotation = Quaternion.identity;
                // Climbs 0.05 units per frame, not per second, while keeping the gun's x.
                transform.position = new Vector2(myGun.position.x, transform.position.y + 0.05f);
                if(transform.position.y>=5)
                {
                    // Picks the target by the player's lane in reverse order: indexPos 1 picks p3,
                    // and indexPos 3 picks p1.
                    if(PlayerController.pc.indexPos==1)
                    {
                        posToMove = PlayerController.pc.p3;
                    }else if(PlayerController.pc.indexPos ==2)
                    {
                        posToMove = PlayerController.pc.p2;
                    }
                    else if (PlayerController.pc.indexPos == 3)
                    {
                        posToMove = PlayerController.pc.p1;
                    }
                    endPos = true;
                }
            }
            else
            {
                RotateToTarget(posToMove);
                // Aims at a point 0.2 left of and 0.5 below the target, moving at 15 units a
                // second.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(posToMove.position.x-0.2f, posToMove.position.y-0.5f), Time.deltaTime * 15);
                print("van chay");
            }
        }
    }
    /// <summary>
    /// Builds a direction from the target to the rocket and turns toward it in steps. turning grows
    /// by 0.005 on each call, so starting from 0.1 it reaches 1 after 180 calls, at which point
    /// Lerp lands exactly on rot.
    /// </summary>
    void RotateToTarget(Transform target)
    {
        if (target)
        {
            Vector3 dir = new Vector3(transform.position.x - target.position.x, transform.position.y - target.position.y, 0);
            Quaternion rot = Quaternion.LookRotation(dir, Vector3.forward);
            // Zeroing x and y leaves only the z and w parts, so the result is a turn about the z
            // axis.
            rot.x = 0;
            rot.y = 0;
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, turning);
            turning += 0.005f;
        }
    }
    void OnEnable()
    {
        sp.SetActive(false);
        endPos = false;
        posToMove = null;
        // turning is reset here because RotateToTarget raises it on every frame of the homing
        // phase.
        turning = 0.1f;
    }
    IEnumerator delayLaunch(int index)
    {
        // Launch is staggered by index * 0.1 s.
        yield return new WaitForSeconds(index * 0.1f);
        // Snaps to the gun's x before showing the rocket, keeping the current height.
        transform.position = new Vector2(myGun.position.x, transform.position.y);
        sp.SetActive(true);
    }
    public void SetPosToMove(int i,Transform _myGun)
    {
        myGun = _myGun;
        StartCoroutine(delayLaunch(i));
    }
    /// <summary>
    /// Hitting anything tagged Player deals 1 damage. A platform explodes the rocket only during
    /// homing and only if it is the strip that matches the target: GroundTop with p1, GroundMid
    /// with p2, GroundBot with p3. The rocket passes through any other platform.
    /// </summary>
    void OnTriggerEnter2D(Collider2D hit)
    {
        if(hit.tag=="Player")
        {
            PlayerController.pc.TakeDamage(1);
            GameObject g = ObjectPoolerManager.Instance.exploJetpackPooler.GetPooledObject();
            // The explosion is placed 0.5 below the rocket.
            g.transform.position = new Vector2(gameObject.transform.position.x,gameObject.transform.position.y-0.5f);
            g.SetActive(true);
            SoundController.PlaySound(soundGame.explo);
            gameObject.SetActive(false);

        }
        if(hit.tag=="platform"&&endPos)
        {
            if(hit.name=="GroundTop"&& posToMove==PlayerController.pc.p1)
            {
                GameObject g = ObjectPoolerManager.Instance.exploJetpackPooler.GetPooledObject();
                g.transform.position = gameObject.transform.position;
                g.SetActive(true);
                SoundController.PlaySound(soundGame.explo);
                gameObject.SetActive(false);
            }else if (hit.name == "GroundMid" && posToMove == PlayerController.pc.p2)
            {
                GameObject g = ObjectPoolerManager.Instance.exploJetpackPooler.GetPooledObject();
                g.transform.position = gameObject.transform.position;
                g.SetActive(true);
                SoundController.PlaySound(soundGame.explo);
                gameObject.SetActive(false);
            }
            else if (hit.name == "GroundBot" && posToMove == PlayerController.pc.p3)
            {
                GameObject g = ObjectPoolerManager.Instance.exploJetpackPooler.GetPooledObject();
                g.transform.position = gameObject.transform.position;
                g.SetActive(true);
                SoundController.PlaySound(soundGame.explo);
                gameObject.SetActive(false);
            }
        }    
    }
}
