using UnityEngine;

public class LookTar : MonoBehaviour {

	public Transform _Tar;
	// Use this for initialization
	void Start () {
		// Uses the first ParkingManager found in the scene. If there are several stops, which one
		// it picks is not defined here.
		_Tar = FindObjectOfType<ParkingManager> ().transform;

	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (_Tar);
	}
}
