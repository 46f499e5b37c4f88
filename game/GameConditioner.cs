/*
 * Tracks whether a passenger is aboard through PlayerPrefs "PassengerState" as this object passes
 * through "PZone" triggers, and Start resets that state and Earning to 0. Entering a zone sets the
 * state to 1, plays the INHELP animation and lets the zone parent's last child group fall under
 * gravity. Leaving a zone either stores a result and loads the GameOver scene or clears the state.
 * It then moves the parent's first child group back to the origin and reactivates it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameConditioner : MonoBehaviour
{

    GameObject _InHelp, _OutHelp;

    // Use this for initialization
    void Start()
    {
        // Both lookups need objects with the tags INHELP and OUTHELP in the scene; otherwise the
        // field is null.
        _InHelp = GameObject.FindGameObjectWithTag("INHELP");
        _OutHelp = GameObject.FindGameObjectWithTag("OUTHELP");
        PlayerPrefs.SetInt("PassengerState", 0);
        PlayerPrefs.SetInt("Earning", 0);

    }

    

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PZone")
        {
            PlayerPrefs.SetInt("PassengerState", 1);
            _InHelp.GetComponent<Animation>().CrossFade("INHELPANI");
            // The zone's parent's last child holds the objects that start falling, and each of
            // them must carry a Rigidbody.
            for (int a = 0; a < col.transform.parent.GetChild(col.transform.parent.childCount - 1).childCount; a++)
            {
                col.transform.parent.GetChild(col.transform.parent.childCount - 1).GetChild(a).GetComponent<Rigidbody>().useGravity = true;
            }
        }

    }

    void OnTriggerExit(Collider col)
    {
        if(col.tag == "PZone")
        {
            // Leaving the current episode's station with nothing aboard completes the mission.
            // Leaving any station with a passenger aboard crashes. The station's name must hold the
            // episode's number as a whole number, so "Station12" is not episode 1's.
            if (Regex.IsMatch(col.transform.parent.name, "(?<!\\d)" + PlayerPrefs.GetInt("CurrentEpisode") + "(?!\\d)") && PlayerPrefs.GetInt("PassengerState") == 0)
            {
                PlayerPrefs.SetString("GameOver", "MissionCompleted");
                SceneManager.LoadScene("GameOver");
            }
            else if (PlayerPrefs.GetInt("PassengerState") == 1)
            {
                PlayerPrefs.SetString("GameOver", "Crashed");
                SceneManager.LoadScene("GameOver");
            }
            else
            {
                PlayerPrefs.SetInt("PassengerState", 0);
            }

            // Runs even when GameOver has just been requested, because LoadScene only switches
            // scenes at the end of the frame.
            for (int a = 0; a < col.transform.parent.GetChild(0).childCount; a++)
            {
                // Each child of the zone's first group is placed at its parent's origin and
                // reactivated, which restores the items at this zone.
                col.transform.parent.GetChild(0).GetChild(a).localPosition = Vector3.zero;
                col.transform.parent.GetChild(0).GetChild(a).gameObject.SetActive(true);
            }

            
        }
    }
}
