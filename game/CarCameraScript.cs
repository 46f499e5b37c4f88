/*
 * Follows the selected player car with a chase camera and widens the field of view with speed.
 * Start turns on the environment, station and car chosen by PlayerPrefs indexes, and targets that
 * car's first child. FixedUpdate sets the target yaw and field of view, and LateUpdate moves the
 * camera toward them. PlayerPrefs keys carry shared state: "side" and "zoom" offsets,
 * "startCounting" for the countdown sound and "finish" to freeze the camera.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("RenvaRen/Scripts/Car Camera Script")]
public class CarCameraScript : MonoBehaviour
{
    public Transform car;
    public float distance;
    public float height;
    public float rotationDamping;
    public float heightDamping;
    public float zoomRacio;
    public float DefaultFOV;
    public bool rotate;
    Vector3 rotationVector;
    public AudioClip adiocountdown;
    public bool flag;

    public float side;

    public CarCameraScript()
    {
        distance = 6.4f;
        height = 1.4f;
        rotationDamping = 3.0f;
        heightDamping = 2.0f;
        zoomRacio = 0.5f;
        DefaultFOV = 60;
        rotate = true;
        flag = true;
    }

    public Transform[] playerCar;
    public Transform _Environment;
    public Transform _Station;
    public Transform[] rivalCar;

    public virtual void Awake()
    {
        // Clears any zoom offset left from an earlier run before FixedUpdate adds it to the field
        // of view.
        PlayerPrefs.SetFloat("zoom", 0);
    }

    public virtual void Start()
    {
        _Environment.GetChild(PlayerPrefs.GetInt("Environment")).gameObject.SetActive(true);
        // Episodes are numbered from 1, so episode 1 selects child index 0.
        _Station.GetChild(PlayerPrefs.GetInt("CurrentEpisode") - 1).gameObject.SetActive(true);
        playerCar[PlayerPrefs.GetInt("Auto")].gameObject.SetActive(true);
        // -360 is a full turn, the same heading as 0.
        PlayerPrefs.SetFloat("side", -360);
        car = playerCar[PlayerPrefs.GetInt("Auto")].GetChild(0);
        PlayerPrefs.SetInt("startCounting", 0);
    }

    public virtual void LateUpdate()
    {
        // flag makes the countdown clip play only once, on the first frame startCounting reads 1.
        if (flag == true && PlayerPrefs.GetInt("startCounting") == 1)
        {
            flag = false;
            GetComponent<AudioSource>().PlayOneShot(adiocountdown);
        }

        if (PlayerPrefs.GetInt("finish") == 0)
        {
            
            // The slider's side is added here, to either target; LerpAngle takes the short way, so
            // the view does not spin.
            var wantedRotationAngle = rotationVector.y + side;
            var wantedHeight = car.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
            transform.position = car.position;
            // The camera steps back along the damped yaw, so with yaw 0 and distance 6.4 it sits
            // 6.4 units from the car along world -Z.
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            transform.LookAt(car);
        }
    }


    public virtual void FixedUpdate()
    {
        side = PlayerPrefs.GetFloat("side");
        Vector3 localVelocity = car.InverseTransformDirection(car.GetComponent<Rigidbody>().velocity);

        // Below -0.5 the car is moving backward. The target yaw is then turned 180 degrees from
        // the car's heading, which puts the camera in front of the car.
        if (localVelocity.z < -0.5f && rotate)
            rotationVector.y = car.eulerAngles.y + 180;
        else
            rotationVector.y = car.eulerAngles.y + Mathf.Clamp(Time.time, -30, -20);

        var speed = car.GetComponent<Rigidbody>().velocity.magnitude;
        // Example: at 20 units/s with zoomRacio 0.5 and zoom 0, the FOV is 60 + 10 = 70.
        GetComponent<Camera>().fieldOfView = DefaultFOV + speed * zoomRacio + PlayerPrefs.GetFloat("zoom");
    }
}
