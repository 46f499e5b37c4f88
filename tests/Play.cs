using System;
using System.IO;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game from the start, as the example does, from cleared PlayerPrefs and with no ad
/// ready. The tests share PlayerPrefs and the loaded scene, so they run one at a time.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Out = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        InterstitialAd.ReadyForTest = Chartboost.ReadyForTest = Advertisement.ReadyForTest = false;
        Time.timeScale = AudioListener.volume = 1;
        Console.SetOut(Out);
        Program.Start();
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Do(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Scene => Engine.SceneName;

    /// <summary>Menu, Garage with the first vehicle, the environment, then the episode.</summary>
    protected static void ToEpisode(string environment = "Hills", int episode = 1)
    {
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager Next", "frames 1",
           "click EnvManager " + environment, "frames 1", "click LevelManager Load_Episode_Clicked Episode" + episode, "frames 1");
        Assert.Equal("Episode1", Scene);
    }
}
