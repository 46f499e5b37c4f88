using UnityEngine;

/// <summary>
/// Base for effect pieces that an Exploder notifies when its explosion starts.
/// </summary>
public abstract class ExploderComponent : MonoBehaviour
{
	// This method is called by the parent Exploder when the explosion is started
	public abstract void onExplosionStarted(Exploder exploder);

    // Use this for initialization
    void Start()
    {

    }

}
