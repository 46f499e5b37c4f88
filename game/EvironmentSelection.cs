/*
 * When an environment button is pressed, its index goes into the PlayerPrefs key "Environment"
 * (Hills 0, Snow 1, Desert 2). The loading overlay is then shown and the EpisodeSelection scene
 * loads asynchronously. Back shows the same overlay and loads Garage, leaving the stored choice
 * untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EvironmentSelection : MonoBehaviour
{

    public GameObject _Loading;

    // Use this for initialization
    void Start()
    {

    }

    public void Hills()
    {
        PlayerPrefs.SetInt("Environment", 0);
        _Loading.SetActive(true);
        // The coroutine is started by its name as a string, so the method must keep the name
        // Load_ES.
        StartCoroutine("Load_ES");
    }

    public void Snow()
    {
        PlayerPrefs.SetInt("Environment", 1);
        _Loading.SetActive(true);
        StartCoroutine("Load_ES");
    }

    public void Desert()
    {
        PlayerPrefs.SetInt("Environment", 2);
        _Loading.SetActive(true);
        StartCoroutine("Load_ES");
    }

   
    public void Back()
    {
        _Loading.SetActive(true);
        StartCoroutine("Load_Garage");
    }

    /// <summary>
    /// Yielding the AsyncOperation keeps the coroutine running until the scene has finished
    /// loading.
    /// </summary>
    IEnumerator Load_ES()
    {
        AsyncOperation asyn = SceneManager.LoadSceneAsync("EpisodeSelection");
        yield return asyn;
    }

    IEnumerator Load_Garage()
    {
        AsyncOperation asyn = SceneManager.LoadSceneAsync("Garage");
        yield return asyn;
    }

}
