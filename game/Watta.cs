/*
 * When this object enters a "Dabba" trigger, it clears PassengerState, plays the help animation on
 * OUTHELP, adds 2500 to Earning and refreshes the score. It then becomes a child of the trigger's
 * parent and loses its Rigidbody two seconds later. Touching anything whose name contains
 * "Terrain" deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Watta : MonoBehaviour {
	
	void Start () {
		
	}
    void OnTriggerEnter(Collider col) 
    {
        if(col.tag == "Dabba")
        {
            PlayerPrefs.SetInt("PassengerState", 0);
            GameObject.FindGameObjectWithTag("OUTHELP").GetComponent<Animation>().CrossFade("INHELPANI");

            PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") + 2500);

            GameObject.FindGameObjectWithTag("Score").GetComponent<Text>().text = PlayerPrefs.GetInt("Earning").ToString();
            GameObject.FindGameObjectWithTag("Score").GetComponent<Animation>().CrossFade("Blow");
            StartCoroutine("Dc");

            // Being reparented makes it travel with the trigger's parent; once Dc removes the
            // Rigidbody, physics no longer moves it on its own.
            transform.parent = col.transform.parent;
        }
        
    }

    IEnumerator Dc()
    {
        yield return new WaitForSeconds(2);
        Destroy(GetComponent<Rigidbody>());
    }

    void OnCollisionEnter(Collision cl)
    {
        // The name test matches a substring, so a name such as "Terrain (1)" also counts.
        if(cl.collider.name.Contains("Terrain"))
        {
            this.gameObject.SetActive(false);
        }
    }
}
