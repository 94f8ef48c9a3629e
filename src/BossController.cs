using UnityEngine;

/// <summary>
/// A boss's health. GameController shows it on the health bar and adds the boss to listBos.
/// </summary>
public class BossController : MonoBehaviour
{
    public float health;
    public float totalhealth;

    void Update()
    {
        // Bosses must remove themselves from listBos on death, which lets the map end.
        if (health <= 0)
        {
            GameController.gc.listBos.Remove(this);
            gameObject.SetActive(false);
        }
    }
}
