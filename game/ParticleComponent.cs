using UnityEngine;

// The ParticleComponent is used to instantiate a group of particle effects
public class ParticleComponent : ExploderComponent
{

    // Inspector Parameters
    public GameObject explosionEffectsContainer;
    public float scale = 1;
    public float playbackSpeed = 1;


    // Implements the ExploderComponent.onExplosionStarted method
    public override void onExplosionStarted(Exploder exploder)
    {
        // Instantiate the prefab
        GameObject effects = Instantiate(explosionEffectsContainer, transform.position, Quaternion.identity);

        // Find all particles in the prefab
        ParticleSystem[] particles = effects.GetComponentsInChildren<ParticleSystem>();

        // Adjust all the particle effects with the set parameters
        foreach (ParticleSystem particle in particles)
        {
            // Speed, size and transform all scale together so the effect keeps its shape; scale 2
            // doubles each. playbackSpeed is set outright, not multiplied.
            particle.startSpeed *= scale;
            particle.startSize *= scale;
            particle.transform.localScale *= scale;
            particle.playbackSpeed = playbackSpeed;
        }
    }
}
