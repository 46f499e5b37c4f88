/*
 * Start resets Trainspeed to 0 and looks up the two scrollbars and the canvas audio by object
 * name. Moving the speed bar sets Trainspeed to its value times 26, which is 0 to 26, and sets the
 * audio pitch to its value times 1.5. The camera bar sets "side" to its value times 360.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainManager : MonoBehaviour
{

    Scrollbar _Speed_Scrol;
    Scrollbar _Cam_Scrol;
    AudioSource _Canvas_Audio;

    // Use this for initialization
    void Start()
    {

        PlayerPrefs.SetFloat("Trainspeed", 0f);
        _Speed_Scrol = GameObject.Find("Scrollbar").GetComponent<Scrollbar>();
        _Cam_Scrol = GameObject.Find("Scrollbar (1)").GetComponent<Scrollbar>();
        _Canvas_Audio = GameObject.Find("Canvas").GetComponent<AudioSource>();

    }


    public void _Scroller_Value_Change()
    {
        // For example, a scrollbar value of 0.5 gives a Trainspeed of 13 and a pitch of 0.75.
        PlayerPrefs.SetFloat("Trainspeed", _Speed_Scrol.value * 26);
        _Canvas_Audio.pitch = _Speed_Scrol.value * 1.5f;

    }

    public void _Scrol_Cam_Value_Change()
    {
        PlayerPrefs.SetFloat("side", _Cam_Scrol.value * 360);


    }
}
