/*
 * Checks the rules the jobs rest on, from the same cleared start: quitting, which ad network shows
 * an interstitial, the garage's vehicle and coin limits, episode locking, what the results screen
 * unlocks, crashes, and a stop paying only once. Several cases set PlayerPrefs or ReadyForTest
 * directly, and one calls Engine.Load itself, which wakes and starts the scene's scripts without a
 * frame.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void QuitNeedsTwoPressesOnEachVisit()
    {
        // A single press does not quit.
        Do("click MenuManager Game_Quit");
        Assert.DoesNotContain("Application.Quit", Out.ToString());
        // A trip to the Garage and back reloads the menu, so the earlier press no longer counts.
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager Back", "frames 1", "click MenuManager Game_Quit");
        Assert.DoesNotContain("Application.Quit", Out.ToString());
        Do("click MenuManager Game_Quit");
        Assert.Contains("Application.Quit", Out.ToString());
    }

    /// <summary>
    /// Networks are tried in the order AdMob, Chartboost, Unity Ads; with none ready, Array.Find
    /// returns null and the ?. keeps the result null.
    /// </summary>
    [Theory]
    [InlineData(true, true, true, "AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_ID shown")]
    [InlineData(false, true, true, "Chartboost: interstitial shown at Default")]
    [InlineData(false, false, true, "Unity Ads: ad shown")]
    [InlineData(false, false, false, null)]
    public void InterstitialGoesToTheFirstReadyNetwork(bool adMob, bool chartboost, bool unity, string shown)
    {
        // Readiness is set only after the episode is reached, while Play's constructor leaves all
        // of it false.
        ToEpisode();
        (InterstitialAd.ReadyForTest, Chartboost.ReadyForTest, Advertisement.ReadyForTest) = (adMob, chartboost, unity);
        Do("click GameManager _Pause");
        string[] lines = Out.ToString().Split('\n');
        Assert.Equal(shown, System.Array.Find(lines, l => l.Contains("shown"))?.Trim());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GarageKeepsToItsVehiclesAndItsCoins()
    {
        // P on the first vehicle stays on AutoMobile0, and three N presses end on AutoMobile2.
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager P");
        Assert.NotNull(Find("AutoMobile0"));
        Do("click GarageManager N", "click GarageManager N", "click GarageManager N");
        Assert.NotNull(Find("AutoMobile2"));
        Assert.Null(Find("AutoMobile1"));
        // One WatchThis brings only 500, too few to buy this vehicle, so nothing is bought, the
        // Buy panel shows and the Garage stays loaded.
        Do("click GarageManager WatchThis", "click GarageManager _Buy_Auto", "click GarageManager Next");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(0, PlayerPrefs.GetInt("AutoMobile22"));
        Assert.NotNull(Find("Buy"));
        Do("frames 1");
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void LockedEpisodesStayDisabledAndNamesPickTheirOwnEpisode()
    {
        // Episode2 is locked, so clicking it neither loads a scene nor stores an episode.
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager Next", "frames 1", "click EnvManager Hills", "frames 1",
           "click LevelManager Load_Episode_Clicked Episode2", "frames 1");
        Assert.Equal("EpisodeSelection", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentEpisode"));
        PlayerPrefs.SetInt("UnlockedEpisodes", 20);
        // Going back and returning reloads the selection scene, whose buttons then follow the new
        // UnlockedEpisodes of 20.
        Do("click LevelManager Back", "frames 1", "click EnvManager Hills", "frames 1");
        Assert.True(Find<Button>("Episode20").interactable);
        // Each name sets its own episode number, 20 and then 12, with no frame needed.
        Do("click LevelManager Load_Episode_Clicked Episode20");
        Assert.Equal(20, PlayerPrefs.GetInt("CurrentEpisode"));
        Do("click LevelManager Load_Episode_Clicked Episode12");
        Assert.Equal(12, PlayerPrefs.GetInt("CurrentEpisode"));
    }

    /// <summary>
    /// In the rows, finishing episode 1 while it is the highest unlocked raises the count to 2,
    /// finishing it with 3 unlocked keeps 3, at 20 it stays 20 and Next is off, and a crash unlocks
    /// nothing.
    /// </summary>
    [Theory]
    [InlineData("MissionCompleted", 1, 1, 2, true)]
    [InlineData("MissionCompleted", 3, 1, 3, true)]
    [InlineData("MissionCompleted", 20, 20, 20, false)]
    [InlineData("Crashed", 1, 1, 1, false)]
    public void ResultsUnlockOnlyAfterTheHighestEpisodeUpTo20(string result, int unlocked, int current, int unlockedAfter, bool next)
    {
        PlayerPrefs.SetString("GameOver", result);
        PlayerPrefs.SetInt("UnlockedEpisodes", unlocked);
        PlayerPrefs.SetInt("CurrentEpisode", current);
        PlayerPrefs.SetInt("unityAd", 2);
        // Engine.Load runs Awake and Start at once, so the results screen can be checked before
        // any frame.
        Engine.Load("GameOver");
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedEpisodes"));
        Assert.Equal(next, Find<Button>("Next").interactable);
        Assert.NotNull(Find(result == "Crashed" ? "Failed" : "Completed"));
        Assert.Equal(0, PlayerPrefs.GetInt("unityAd"));
        // The menu loads on the 300th frame, five seconds after the click.
        Do("click GameOver Menu", "frames 299");
        Assert.Equal("GameOver", Scene);
        Do("frames 1");
        Assert.Equal("Menu", Scene);
    }

    [Theory]
    [InlineData("enter Train PZone", "exit Train PZone")]
    [InlineData("enter Underside RoadLimit", "frames 0")]
    public void LeavingAStationWithAPassengerAboardOrTheRoadCrashes(string first, string then)
    {
        ToEpisode();
        Do("slide Scrollbar 0.5", "frames 1");
        Assert.Equal("idle1", Find<Animation>("Passenger1").playing);
        Do(first, then, "frames 1");
        Assert.Equal("GameOver", Scene);
        Assert.Equal("Crashed", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void AStopServesOnce()
    {
        ToEpisode();
        // Entering the same stop twice pays 500 only once.
        Do("enter Underside Parking", "enter Underside Parking", "frames 241");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
    }
}
