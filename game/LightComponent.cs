using UnityEngine;
using System.Collections;

public class LightComponent : ExploderComponent
{

    // Inspector Parameters
    public Light lightning;
    public float radius;


    // Coroutine for creating and fading the light
    IEnumerator lightUp(Exploder exploder)
    {
        // Instantiate prefab
        Light light = Instantiate(lightning, transform.position, transform.rotation);
        // Parented so the light follows the exploding object.
        light.transform.parent = transform;
        light.range = radius;

        float startIntensity = light.intensity;
        float startTime = Time.time;
        // Intensity falls linearly from the prefab's value to zero. With explodeDuration 2, it is
        // at half after 1 second.
        while (exploder.explodeDuration > Time.time - startTime)
        {
            // Update the intensity
            light.intensity = Mathf.Lerp(startIntensity, 0, (Time.time - startTime) / exploder.explodeDuration);
            yield return new WaitForEndOfFrame();
        }

        // Once done, remove the light component
        Destroy(light);
        yield return null;
    }

    // Implements the ExploderComponent.onExplosionStarted method
    public override void onExplosionStarted(Exploder exploder)
    {
        // A radius near zero means the exploder's radius is used. It is written back, so later
        // explosions keep that value.
        if (radius < 0.0001f)
        {
            radius = exploder.radius;
        }
        StartCoroutine("lightUp", exploder);
    }
}
