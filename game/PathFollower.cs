/*
 * Drives this object along the waypoints that FollowVertMid builds on the children of the object
 * tagged "Paths Info". Each fixed step it checks the current waypoint in the left or right array,
 * as chosen by _Switcher, and moves two waypoints on once it is within 2 units. Near the end of an
 * array it moves on to the next path child, wrapping to the first. It then moves forward at
 * Trainspeed and turns toward the target.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour
{

    public float speed = 2.0f;
    float inc = 0.3f;

    int pathCounter;

    public int waypoint3;

    public Vector3 target;

    public Transform next0;
    public Transform next;
    public Transform next1;

    public float brake;

    public Quaternion rotation;
    public Vector3 temp;

    RaycastHit hit;
    public Vector3 fwd;

    Transform point_to_follow;

    Vector3 getVectorPos;

    public int wps;
    public bool nextwp;
    public bool move_T_F = true;
    GameObject _Paths_Info;
    int _Path_Number;
    GameObject _UICanvas;
    public bool _Switcher = true;


    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

        _Paths_Info = GameObject.FindGameObjectWithTag("Paths Info");

        speed = PlayerPrefs.GetFloat("Trainspeed");

        // Following starts at waypoint 10 of the first path.
        wps = 10;

        point_to_follow = _Paths_Info.transform.GetChild(_Path_Number);


        // Relies on FollowVertMid.Start having run already, because that method allocates the
        // arrays.
        target = point_to_follow.GetComponent<FollowVertMid>()._WpointsLeft[0];
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        if (_Switcher)
        {
            if (Vector3.Distance(transform.position, point_to_follow.GetComponent<FollowVertMid>()._WpointsLeft[wps]) < 2.0f)
            {

                nextwp = true;
            }

            if (nextwp)
            {
                // The switch happens 20 entries before the end. With 100 entries, reaching wps 80
                // resets wps to 0 and takes the next path, and the += 2 below makes index 2 the
                // first waypoint used on it.
                if (wps >= point_to_follow.GetComponent<FollowVertMid>()._WpointsLeft.Length - 20)
                {
                    wps = 0;

                    // After the last child index, the next path is child 0 again.
                    if (_Path_Number < _Paths_Info.transform.childCount - 1)
                    {
                        _Path_Number++;
                    }
                    else
                    {
                        _Path_Number = 0;
                    }

                    point_to_follow = _Paths_Info.transform.GetChild(_Path_Number);

                }


                wps += 2;
                nextwp = false;
            }
        }
        else
        {
            if (Vector3.Distance(transform.position, point_to_follow.GetComponent<FollowVertMid>()._WpointsRight[wps]) < 2.0f)
            {

                nextwp = true;
            }

            if (nextwp)
            {
                if (wps >= point_to_follow.GetComponent<FollowVertMid>()._WpointsRight.Length - 20)
                {
                    wps = 0;
                    
                    if (_Path_Number < _Paths_Info.transform.childCount - 1)
                    {
                        _Path_Number++;
                    }
                    else
                    {
                        _Path_Number = 0;
                    }

                    point_to_follow = _Paths_Info.transform.GetChild(_Path_Number);

                }


                wps += 2;
                nextwp = false;
            }
        }



        fwd = transform.TransformDirection(transform.forward);

        

        if (_Switcher)
        {
            // The target is read again on every step, so a change of _Switcher or path takes
            // effect at once.
            target = point_to_follow.GetComponent<FollowVertMid>()._WpointsLeft[wps];
        }
        else
        {
            target = point_to_follow.GetComponent<FollowVertMid>()._WpointsRight[wps];
        }
       
        temp = target;

        move(move_T_F);

    }

    void move(bool move)
    {
        if (move)
        {
            speed = PlayerPrefs.GetFloat("Trainspeed");
            // Moves along local Z by Trainspeed units per second; inside FixedUpdate,
            // Time.deltaTime is the fixed step.
            transform.Translate(0, 0, speed * Time.deltaTime);

            rotation = Quaternion.LookRotation(temp - transform.position);
            // Slerp clamps t to 1, so a t of 15 turns the object straight to face the target on
            // each step.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 15);

        }
    }

}
