/*
 * Scrolls a renderer's texture horizontally while the player is alive and the game state is
 * playnormal or boss. current exposes the latest instance to start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Scrolling : MonoBehaviour
{
    public float speed;
    public static Scrolling current;
    float pos;
    Renderer rd;
    void Start()
    {
        current = this;
        rd = GetComponent<Renderer>();
    }
    public void Go()
    {
        // speed is added once per frame, and the offset wraps by subtracting 1: 0.98 + 0.05 = 1.03
        // becomes 0.03.
        pos += speed;
        if (pos > 1)
        {
            pos -= 1;
        }
        rd.material.mainTextureOffset = new Vector2(pos, 0);
    }

    void Update()
    {
        if(PlayerController.pc.health>0)
        {
            if (GameController.gs == GameController.GameState.playnormal|| GameController.gs == GameController.GameState.boss)
            {
                Go();
            }
        }
    }
}
