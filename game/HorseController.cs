/*
 * Moves a character each frame from the PlayerPrefs floats "Move", "Rotate" and "Speed", choosing
 * the idle, walk or run animation. Collisions with enemies score points. Start resets Earning to 0
 * and shows it in the Score text. Each Enemy hit hides the enemy, plays a sound, adds 100,
 * refreshes and animates the score and spawns _Exp at the contact point. Reaching the episode
 * target loads GameOver three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HorseController : MonoBehaviour
{

    GameObject score;
    public GameObject _Exp;
    bool _Completed;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("Earning", 0);
        score = GameObject.FindGameObjectWithTag("Score");

        score.GetComponent<Text>().text = PlayerPrefs.GetInt("Earning").ToString();
        // Places the centre of mass one unit below the body's local origin.
        GetComponent<Rigidbody>().centerOfMass = Vector3.down;
        GetComponent<Animation>().CrossFade("Allosaurus_Idle");

    }

    // Update is called once per frame
    void Update()
    {


        // Rotation and movement are tested separately, so both can apply in one frame, with the
        // run animation requested after the walk one.
        if (PlayerPrefs.GetFloat("Rotate") > 0)
        {
            // -Vector3.down points up, so a positive Rotate turns about the up axis at 25 degrees
            // per second.
            transform.Rotate(-Vector3.down * Time.deltaTime * 25);
            GetComponent<Animation>().CrossFade("Allosaurus_Walk");
        }

        if (PlayerPrefs.GetFloat("Rotate") < 0)
        {
            transform.Rotate(Vector3.down * Time.deltaTime * 25);
            GetComponent<Animation>().CrossFade("Allosaurus_Walk");
        }

        if (PlayerPrefs.GetFloat("Move") > 0)
        {
            // A positive Move translates along local -forward. With Speed 1, as HorseGameManager
            // sets it, that is 4 units per second.
            transform.Translate(-Vector3.forward * Time.deltaTime * PlayerPrefs.GetFloat("Speed") * 4);
            GetComponent<Animation>().CrossFade("Allosaurus_Run");

        }

        if (PlayerPrefs.GetFloat("Move") < 0)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * PlayerPrefs.GetFloat("Speed") * 4);
            GetComponent<Animation>().CrossFade("Allosaurus_Run");
        }

        // Exact comparison with zero works because the shown setters write only -1, 0 or 1.
        if (PlayerPrefs.GetFloat("Rotate") == 0 && PlayerPrefs.GetFloat("Move") == 0)
        {
            GetComponent<Animation>().CrossFade("Allosaurus_Idle");
        }

    }



    IEnumerator Load_GameOver()
    {
        yield return new WaitForSeconds(3);
        AsyncOperation asyn = SceneManager.LoadSceneAsync("GameOver");
        yield return asyn;
    }

    void OnCollisionEnter(Collision col)
    {

        if (col.collider.tag == "Enemy")
        {

            // Deactivates the object that owns the enemy's attached Rigidbody, so each Enemy
            // collider must belong to a Rigidbody.
            col.collider.attachedRigidbody.gameObject.SetActive(false);
            GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") + 100);
            score.GetComponent<Text>().text = PlayerPrefs.GetInt("Earning").ToString();
            score.GetComponent<Animation>().CrossFade("Blow");
            // The explosion is placed at the first contact point of the collision.
            Instantiate(_Exp, col.contacts[0].point, Quaternion.identity);

            // The target grows 500 per episode. Episode 0 needs 500 points (five enemies), and
            // episode 2 needs 1500. GameOver loads once, however many enemies follow.
            if (!_Completed && PlayerPrefs.GetInt("Earning") >= (PlayerPrefs.GetInt("CurrentEpisode") + 1) * 500)
            {
                _Completed = true;
                PlayerPrefs.SetString("GameOver", "MissionCompleted");
                StartCoroutine("Load_GameOver");
            }
        }
    }
}
