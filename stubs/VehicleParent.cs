// Stand-in for the vehicle-physics asset's VehicleParent: it keeps the accel and steer inputs it is
// given; no vehicle is simulated.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    public float accelInput, steerInput;
    public void SetAccel(float f) => accelInput = f;
    public void SetSteer(float f) => steerInput = f;
}
