/*
 * Sits on a parking zone whose parent holds a walk target at child 0 and passengers at children 1
 * to 4. When a collider tagged Underside enters, the zone disables its BoxCollider, freezes and
 * stops the vehicle, and sets the active passengers walking toward the target. A zone named
 * Parking activates the drop stops and hides its own children. A zone named ParkingDrop runs
 * SetPeople to reveal the remaining passengers and finish the mission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParkingManager : MonoBehaviour {

	Transform target;
	Transform[] people;
	bool _Move_People;

	Rigidbody rig_Body;
	/// <summary>
	/// Starts at 1, so the first SetPeople step activates child 2.
	/// </summary>
	int _Passenger_Index = 1;

	// Use this for initialization
	void Start () {
		_Passenger_Index = 1;
		target = this.transform.parent.GetChild(0);
	}
	
	// Update is called once per frame
	void Update () {
		if (_Move_People) {
			// While moving, each active passenger walks toward child 0 at one unit per second; the
			// idle branch animates all four, active or not.
			for (int k = 1; k <= 4; k++) {
				if (transform.parent.GetChild (k).gameObject.activeInHierarchy) {
					transform.parent.GetChild (k).GetComponent<Animation> ().CrossFade ("walk");
					transform.parent.GetChild (k).LookAt (target);
					transform.parent.GetChild (k).Translate (Vector3.forward * Time.deltaTime);
				}
			}
		}else{
			for (int k = 1; k <= 4; k++) {
				transform.parent.GetChild (k).GetComponent<Animation> ().CrossFade ("idle1");
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Underside") {
			transform.GetComponent<BoxCollider> ().enabled = false;
			
			// The vehicle is held kinematic for 4 seconds. Auto_Resume then releases it through
			// rig_Body, credits 500 to TotalEarning and sets Earning to 500.
			col.transform.parent.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			rig_Body = col.transform.parent.gameObject.GetComponent<Rigidbody> ();

			StartCoroutine ("Auto_Resume");
			col.gameObject.transform.parent.GetComponent<VehicleParent>().SetAccel (0f);
			col.gameObject.transform.parent.GetComponent<VehicleParent>().SetSteer (0f);

			if (transform.name == "ParkingDrop") {
				StartCoroutine ("SetPeople");

			} else if (transform.name == "Parking") {
				FindObjectOfType<GameManager> ().Set_Drop_Stop ();
				for (int k = 0; k < transform.childCount; k++) {
					transform.GetChild (k).gameObject.SetActive (false);
				}

			}


			_Move_People = true;
		
		}
		if (col.tag == "People") {
			col.gameObject.SetActive (false);
		}
	}
	IEnumerator Auto_Resume (){
		yield return new WaitForSeconds (4);
		PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning")+500);
		PlayerPrefs.SetInt ("Earning", 500);
		rig_Body.isKinematic = false;
		StopCoroutine ("Auto_Resume");
	}
		/// <summary>
		/// Every 1.5 s the next passenger, 2 through 4, is shown. The call that would take
		/// _Passenger_Index to 5 ends the mission instead, so it completes 6 seconds after parking.
		/// </summary>
		IEnumerator SetPeople(){
		yield return new WaitForSeconds (1.5f);
			_Passenger_Index += 1;
			if (_Passenger_Index > 4) {
			_Passenger_Index = 0;
				PlayerPrefs.SetString ("GameOver", "MissionCompleted");
				SceneManager.LoadScene ("GameOver");
			StopCoroutine ("SetPeople");
		} else {
			this.transform.parent.GetChild (_Passenger_Index).gameObject.SetActive (true);
				StartCoroutine ("SetPeople");
			}
	}
}
