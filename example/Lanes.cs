using UnityEngine;

/// <summary>
/// Part of the example's player prefab: keeps the lane points level with the running hero in x,
/// as the game's lanes do.
/// </summary>
public class Lanes : MonoBehaviour
{
    public Transform hero;

    void Update()
    {
        transform.position = new Vector2(hero.position.x, transform.position.y);
    }
}
