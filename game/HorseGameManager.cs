/*
 * Start activates the child of _Horse_Manager at index "Auto", sets Speed to 1 and resets Move and
 * Rotate to 0. The button handlers set Move or Rotate while a button is held and back to 0 on
 * release, and HorseController reads these values every frame.
 */
using UnityEngine;

public class HorseGameManager : MonoBehaviour
{

    public GameObject _Horse_Manager;
    // Use this for initialization
    void Start()
    {
        // "Auto" must be a valid child index; an unset key reads 0, which selects the first child.
        _Horse_Manager.transform.GetChild(PlayerPrefs.GetInt("Auto")).gameObject.SetActive(true);
        PlayerPrefs.SetFloat("Speed", 1);
        PlayerPrefs.SetFloat("Move", 0);
        PlayerPrefs.SetFloat("Rotate", 0);
    }

    public void _Forward_Down() { PlayerPrefs.SetFloat("Move", 1);}
    public void _Forward_Up() { PlayerPrefs.SetFloat("Move", 0); }
    public void _Down_Down() { PlayerPrefs.SetFloat("Move", -1);}
    public void _Down_Up() { PlayerPrefs.SetFloat("Move", 0);}
    /// <summary>
    /// Left writes -1, which HorseController turns into rotation about Vector3.down.
    /// </summary>
    public void _Left_Down() { PlayerPrefs.SetFloat("Rotate", -1);}
    public void _Left_Up() { PlayerPrefs.SetFloat("Rotate", 0);}
    public void _Right_Down() { PlayerPrefs.SetFloat("Rotate", 1);}
    public void _Right_Up() { PlayerPrefs.SetFloat("Rotate", 0);}

}
