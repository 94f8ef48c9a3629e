using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of copies of one prefab. Callers place a copy, then switch it on; a copy switched off is
/// free again.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
    public GameObject prefab;
    List<GameObject> pooled = new List<GameObject>();

    /// <summary>
    /// Returns an inactive copy, reusing one that is inactive again or making a new one when all
    /// are in use.
    /// </summary>
    public GameObject GetPooledObject()
    {
        foreach (GameObject g in pooled)
        {
            if (!g.activeSelf)
            {
                return g;
            }
        }
        GameObject copy = Instantiate(prefab);
        copy.SetActive(false);
        pooled.Add(copy);
        return copy;
    }
}
