using UnityEngine;

/// <summary>
/// Root of the explosion prefab. When it starts, every ExploderComponent on it and under it is
/// told, and each plays its part of the effect.
/// </summary>
public class Exploder : MonoBehaviour
{

    // Inspector Parameters
    public float radius = 10;
    public float explodeDuration = 0.5f;


    // Use this for initialization
    void Start()
    {
        foreach (ExploderComponent component in GetComponentsInChildren<ExploderComponent>())
        {
            component.onExplosionStarted(this);
        }
    }
}
