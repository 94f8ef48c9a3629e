/*
 * A pickup that picks a type each time it is enabled, renames its GameObject to that type and
 * shows only the child visual with a matching name. A plain enable rolls a random type, while
 * SetForAutoSpawn presets one. OnDisable clears the preset, so a reused object goes back to
 * random. Touching a platform makes the body kinematic, and disabling releases it again.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public GameObject[] obj;
    public bool autoSpawn;
    int ran;
    public Rigidbody2D rid;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnDisable()
    {
        rid.isKinematic = false;
        ran = 0;
        autoSpawn = false;
    }
    /// <summary>
    /// Call this while the object is disabled and before enabling it, because OnEnable reads the
    /// preset and OnDisable clears it. Only 1 (health) and 2 (ammo) are acted on.
    /// </summary>
    public void SetForAutoSpawn(int i)
    {
        ran = i;
        autoSpawn = true;
    }
    void Enableobject()
    {
        foreach (GameObject ob in obj)
        {
            // Visuals are matched by name, so the children must be named health, ammo or luckybox.
            if (ob.name == gameObject.name)
            {
                ob.SetActive(true);
            }
            else
            {
                ob.SetActive(false);
            }
        }
    }
    void OnEnable()
    {
        if (!autoSpawn)
        {
            // The integer Random.Range excludes its upper bound and gives 1 to 4. That makes
            // health 1 in 4, ammo 1 in 4 and luckybox 2 in 4.
            ran = Random.Range(1, 5);
            if (ran == 1)
            {
                gameObject.name = "health";
                Enableobject();
            }
            else if (ran == 2)
            {
                gameObject.name = "ammo";
                Enableobject();
            }
            else if (ran >= 3)
            {
                gameObject.name = "luckybox";
                Enableobject();
            }
        }
        else
        {
            if (ran == 1)
            {
                gameObject.name = "health";
                Enableobject();
            }
            else if (ran == 2)
            {
                gameObject.name = "ammo";
                Enableobject();
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "platform")
        {
            rid.isKinematic = true;
        }
    }
}
