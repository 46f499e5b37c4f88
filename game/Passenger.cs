/*
 * When this object enters a "PZone" trigger, it adds 250 to Earning, refreshes and animates the
 * Score text, then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Passenger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PZone")
        {
            // Looks at the first child of each of the grandparent's children. If another one is
            // still active, "INHELPANI" on OUTHELP is stopped and the search ends. Each inactive
            // or self entry before that plays the animation, so it is left playing only when this
            // passenger is the last one active.
            for (int a = 0; a < transform.parent.parent.childCount; a++)
            {
                if (transform.parent.parent.GetChild(a).GetChild(0).gameObject.activeInHierarchy && transform.parent.parent.GetChild(a).GetChild(0).gameObject != this.gameObject)
                {
                    GameObject.FindGameObjectWithTag("OUTHELP").GetComponent<Animation>().Stop("INHELPANI");
                    break;
                }
                else
                {
                    GameObject.FindGameObjectWithTag("OUTHELP").GetComponent<Animation>().Play("INHELPANI");
                }
            }

            PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") + 250);

            GameObject.FindGameObjectWithTag("Score").GetComponent<Text>().text = PlayerPrefs.GetInt("Earning").ToString();
            GameObject.FindGameObjectWithTag("Score").GetComponent<Animation>().CrossFade("Blow");
            this.gameObject.SetActive(false);
        }
    }
}
