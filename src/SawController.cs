/*
 * Moves a saw back and forth along the position waypoints at a random speed. Update turns di on at
 * the first point and off at the last. It advances currentPoint only once the saw sits exactly on
 * that point, so MoveTowards always finishes each leg.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SawController : MonoBehaviour
{
    public Transform[] position;
    public int currentPoint;
    private float speed;
    public  bool di = true;
    private void OnEnable()
    {
        // The float overload is used, so speed can be any value between 0.5 and 3 units a second.
        // The start is waypoint 0 or 1.
        speed = UnityEngine.Random.Range(0.5f, 3);
        currentPoint = UnityEngine.Random.Range(0, 2);
        transform.position = position[currentPoint].transform.position;
    }
    // Update is called once per frame
    void Update()
    {
        if (transform.position == position[0].position)
        {
            di = true;
        }
        if (transform.position == position[position.Length - 1].position)
        {
            di = false;
        }
        if (di)
        {
            if (currentPoint < (position.Length - 1))
            {
                if (transform.position == position[currentPoint].position)
                {
                    currentPoint++;
                }
            }
        }
        if (!di)
        {
            if (transform.position == position[currentPoint].position)
            {
                if (currentPoint > 0)
                {
                    currentPoint--;
                }
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, position[currentPoint].position, speed * Time.deltaTime);
    }
}
