/*
 * While _Move_People is set and Trainspeed is below 0.2, each child walks forward at 0.5 units per
 * second and its first child plays "walk". Otherwise every child's first child plays "idle1", so
 * each child needs a first child with an Animation.
 */
using UnityEngine;

public class MovePassengers : MonoBehaviour {
    public bool _Move_People;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (_Move_People && PlayerPrefs.GetFloat("Trainspeed") < 0.2f)
        {
            for (int a = 0; a < transform.childCount; a++)
            {
                transform.GetChild(a).GetChild(0).GetComponent<Animation>().CrossFade("walk");
                transform.GetChild(a).Translate(Vector3.forward * Time.deltaTime * 0.5f);
            }
            
        }
        else
        {
            for (int a = 0; a < transform.childCount; a++)
            {
                transform.GetChild(a).GetChild(0).GetComponent<Animation>().CrossFade("idle1");
            }
        }
	}
}
