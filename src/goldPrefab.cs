/*
 * Drives a pooled coin that bursts out on enable, lands on a platform and, while the player's
 * specialItem is 1, flies to the player to be collected. OnEnable fans the coins out by temp and
 * totalCoin, so setXY has to run before activation. A landing counts only on the way down.
 * Collection adds one gold once the coin passes left of the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class goldPrefab : MonoBehaviour
{
    public BoxCollider2D box;
    public Rigidbody2D rid;
    public int temp;
    public int totalCoin;
    bool fly;
    bool done;
    void Start()
    {
        
    }

    void Update()
    {
        // Only coins that have landed and are ahead of the player start flying. Turning gravity
        // off and the collider into a trigger lets them pass through platforms.
        if(PlayerController.pc.specialItem==1)
        {
            if (gameObject.activeSelf)
            {
                if (done)
                {
                    if (transform.position.x > PlayerController.pc.transform.position.x)
                    {
                        rid.gravityScale = 0;
                        fly = true;
                        box.isTrigger = true;
                    }
                }
            }
        }
        if (fly)
        {
            // Moves 0.1 units per frame toward the player.
            gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, PlayerController.pc.transform.position, 0.1f);
            if (gameObject.transform.position.x < PlayerController.pc.transform.position.x)
            {
                if (gameObject.activeSelf)
                {
                    GameController.gc.AddGold(1);
                    gameObject.SetActive(false);
                }
            }
        }
    }
    public void setXY(int _temp,int _totalCoin)
    {
        temp = _temp;
        totalCoin = _totalCoin;
    }
    private void OnEnable()
    {
        rid.gravityScale = 1;
        box.isTrigger = false;
        fly = false;
        done = false;
        // With three coins, they go straight up, right and left. For other counts, totalCoin / 2
        // is integer division: with 5 coins, coins 1 and 2 get x of 1 and 2, and coins 3 and 4 get
        // x of -2 and -1.
        if(totalCoin==3)
        {
            switch(temp)
            {
                case 0:
                    rid.velocity = new Vector2(0, 2); break;
                case 1:
                    rid.velocity = new Vector2(1, 2); break;
                case 2:
                    rid.velocity = new Vector2(-1, 2); break; 
            }
        }
        else
        {
            if(temp==0)
            {
                rid.velocity= new Vector2(0, 2);
            }else if(temp!=0&&temp<=Mathf.RoundToInt(totalCoin / 2))
            {
                rid.velocity = new Vector2((1 * temp), 2);
            }
            else if(temp!=0&&temp>Mathf.RoundToInt(totalCoin / 2))
            {
                rid.velocity = new Vector2((-1 * (totalCoin-temp)), 2);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag== "platform")
        {
            // Contact while the coin is still rising is ignored, so the upward burst is not taken
            // as a landing.
            if (rid.velocity.y<=0)
            {
                transform.rotation = Quaternion.identity;
                done = true;
            }
        }    
    }
}
