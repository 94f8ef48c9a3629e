using UnityEngine;

/// <summary>
/// Holds one pool for each pooled prefab. Others reach it through Instance.
/// </summary>
public class ObjectPoolerManager : MonoBehaviour
{
    public static ObjectPoolerManager Instance;
    public ObjectPooler fireBallPooler;
    public ObjectPooler enemy1Pooler, enemy2Pooler, enemy3Pooler, enemy4Pooler, enemy5Pooler, enemy6Pooler, enemy7Pooler;
    public ObjectPooler shotgunbulletPooler, pistolbulletPooler, assaultbulletPooler, poisionbulletPooler, icebulletPooler;
    public ObjectPooler grenadePooler, poisionbeastPooler, icegrenadePooler;
    public ObjectPooler boxEffectPooler, exploJetpackPooler, poisionbeastdownEffectPooler;
    public ObjectPooler boomPooler, itemPooler;

    void Awake()
    {
        // Set in Awake so other scripts can use Instance from their own Start.
        Instance = this;
    }
}
