/*
 * Plays each job of the game through text commands, starting from the state Play's constructor
 * leaves: PlayerPrefs cleared, no ad ready, the first scene loaded and console output captured in
 * Out. Each Do command goes to Program.Do. LoadScene only records a pending scene, which
 * Engine.Frame loads at the end of the next frame, so most scene changes are followed by "frames
 * 1". Waits are counted in frames of 1/60 s, so 60 frames make one second of game time, and
 * several checks sit one frame either side of a timed change.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, played through the example's scenes.</summary>
public class JobTests : Play
{
    [Fact]
    public void MenuOpensLinksAndPlayLoadsGarage()
    {
        // The request is already in Out because Play's constructor redirects the console before
        // Program.Start loads the menu.
        Assert.Contains("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_ID requested", Out.ToString());
        Do("click MenuManager More_Games_Button", "click MenuManager Privacy");
        // Split returns one more piece than there are occurrences, so two clicks give three pieces
        // and a count of 2.
        Assert.Equal(2, Out.ToString().Split("Application.OpenURL").Length - 1);
        Do("click MenuManager Play_Button");
        // The loading screen shows at once, while the Garage scene is still only pending in
        // Engine.
        Assert.NotNull(Find("Loading"));
        // The end of this frame loads the pending scene.
        Do("frames 1");
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void SoundSwitchIsKeptAcrossVisits()
    {
        Do("click Sound OffButton");
        // The stored flag runs against the volume: 1 means sound off.
        Assert.Equal(1, PlayerPrefs.GetInt("vol"));
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Find("SoundOff"));
        Assert.Null(Find("SoundOn"));
        // Going to the Garage and back reloads the menu, so the off state here comes from kept
        // state, not from the old scene's objects.
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager Back", "frames 1");
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Find("SoundOff"));
        Do("click Sound OnButton");
        Assert.Equal((0, 1f), (PlayerPrefs.GetInt("vol"), AudioListener.volume));
        Assert.NotNull(Find("SoundOn"));
        Assert.Null(Find("SoundOff"));
    }

    [Fact]
    public void AdsAreRequestedAndTheGameGoesOnWithNoneReady()
    {
        Assert.Contains("AdMob: banner YOUR_ADMOB_BANNER_ID requested at TopLeft", Out.ToString());
        Assert.Contains("Chartboost: interstitial cached", Out.ToString());
        // With no ad ready even after five frames, WatchThis still credits 500 coins.
        Do("frames 5", "click MenuManager Play_Button", "frames 1", "click GarageManager WatchThis");
        // No network printed a "shown" line, since Play set every ReadyForTest to false.
        Assert.DoesNotContain("shown", Out.ToString());
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
    }

    [Fact]
    public void GarageSellsAVehicleAndPassesItOn()
    {
        Do("click MenuManager Play_Button", "frames 1");
        Assert.Equal("0", Find<Text>("TotalEarning").text);
        Assert.True(Find<Button>("Next").interactable);
        // N moves to a vehicle that is not yet owned, so its price shows and Next is disabled.
        Do("click GarageManager N");
        Assert.Equal("10000", Find<Text>("Price").text);
        Assert.False(Find<Button>("Next").interactable);
        // Each WatchThis credits 500, as the ads job shows, so twenty presses make 20 × 500 =
        // 10000, the exact price, and buying leaves 0.
        for (int i = 0; i < 20; i++) Do("click GarageManager WatchThis");
        Do("click GarageManager _Buy_Auto");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(1, PlayerPrefs.GetInt("AutoMobile11"));
        Assert.Equal("0", Find<Text>("Price").text);
        Assert.True(Find<Button>("Next").interactable);
        // The chosen vehicle's index is stored as Auto before the Env scene loads.
        Do("click GarageManager Next", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Auto"));
        Assert.Equal("Env", Scene);
    }

    [Fact]
    public void EnvironmentIsStoredAndEpisodesFollow()
    {
        // Back from Env returns to the Garage, so the route works both ways before any environment
        // is picked.
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager Next", "frames 1", "click EnvManager Back", "frames 1");
        Assert.Equal("Garage", Scene);
        Do("click GarageManager Next", "frames 1", "click EnvManager Snow", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Environment"));
        Assert.Equal("EpisodeSelection", Scene);
    }

    [Fact]
    public void OnlyUnlockedEpisodesCanBePicked()
    {
        Do("click MenuManager Play_Button", "frames 1", "click GarageManager Next", "frames 1", "click EnvManager Hills", "frames 1");
        // From cleared prefs, only Episode1 is open.
        Assert.True(Find<Button>("Episode1").interactable);
        Assert.False(Find<Button>("Episode2").interactable);
        Do("click LevelManager Back", "frames 1");
        Assert.Equal("Env", Scene);
        Do("click EnvManager Hills", "frames 1", "click LevelManager Load_Episode_Clicked Episode1", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentEpisode"));
        Assert.Equal("Episode1", Scene);
    }

    [Fact]
    public void CameraFollowsTheChosenVehicleAndTurnsWithItsSlider()
    {
        // The environment picked in Env decides which world the episode holds: Desert is there and
        // Hills is not.
        ToEpisode("Desert");
        Assert.NotNull(Find("Desert"));
        Assert.Null(Find("Hills"));
        Assert.NotNull(Find("Station1"));
        Assert.NotNull(Find("Vehicle0"));
        // After 300 frames, five seconds of game time, the camera's offset from the body is
        // measured.
        Do("frames 300");
        Vector3 car = Find("Body").transform.position, camera = Find("Main Camera").transform.position;
        // Precision 2 rounds to two decimals: the camera sits 1.4 above the body and 6.4 from it
        // on the flat, on its lower-z side.
        Assert.Equal(1.4f, camera.y - car.y, 2);
        Assert.Equal(6.4f, new Vector3(camera.x - car.x, 0, camera.z - car.z).magnitude, 2);
        Assert.True(camera.z < car.z);
        Do("slide \"Scrollbar (1)\" 0.25", "frames 300");
        camera = Find("Main Camera").transform.position;
        // Atan2 of the x and z differences gives the bearing from camera to car in degrees, 0
        // being along +z; after the second scrollbar moves to 0.25 it comes to 70.
        Assert.Equal(-20 + 90, MathF.Atan2(car.x - camera.x, car.z - camera.z) * 180 / MathF.PI, 1);
        // A speed of 20 along z, held for one frame, sets the field of view to 70.
        Find<Rigidbody>("Body").velocity = new Vector3(0, 0, 20);
        Do("frames 1");
        Assert.Equal(70, Find<Camera>("Main Camera").fieldOfView, 3);
    }

    [Fact]
    public void PauseContinueHornHelpRestartAndMenu()
    {
        ToEpisode();
        Do("click GameManager _Pause");
        Assert.NotNull(Find("PauseScreen"));
        // With timeScale 0, Engine.Frame adds no time and skips FixedUpdate, so the game stands
        // still while paused.
        Assert.Equal(0, Time.timeScale);
        Do("click GameManager _Continue");
        Assert.Null(Find("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Do("click GameManager Horn_Down");
        Assert.True(Find<AudioSource>("Train").isPlaying);
        Do("click GameManager Horn_Up");
        Assert.False(Find<AudioSource>("Train").isPlaying);
        Do("click GameManager Go Help");
        // Help does not show in the running episode; after _Restart reloads the scene it is there
        // again.
        Assert.Null(Find("Help"));
        Do("click GameManager _Restart", "frames 1");
        Assert.NotNull(Find("Help"));
        Do("click GameManager _Menu", "frames 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void TrainRunsAlongTheLeftLaneAtTheSliderSpeed()
    {
        ToEpisode();
        // The left lane's waypoints run from z 3 in steps of 2, so index 97 is at 3 + 97 × 2 =
        // 197; the right lane starts 0.5 further along.
        FollowVertMid lanes = Find<FollowVertMid>("Path0");
        Assert.Equal(new Vector3(0, 0, 3), lanes._WpointsLeft[0]);
        Assert.Equal(new Vector3(0, 0, 3.5f), lanes._WpointsRight[0]);
        Assert.Equal(new Vector3(0, 0, 197), lanes._WpointsLeft[97]);
        Do("slide Scrollbar 0.5");
        Assert.Equal(13, PlayerPrefs.GetFloat("Trainspeed"));
        Assert.Equal(0.75f, Find<AudioSource>("Canvas").pitch);
        Do("frames 60");
        // 60 frames are one second, so at 13 per second the train is near z 13.
        Assert.Equal(13, Find("Train").transform.position.z, 1);
        // After seven more seconds at full speed, the follower's target lies past z 200, beyond
        // the last waypoint at 197.
        Do("slide Scrollbar 1", "frames 420");
        Assert.True(Find<PathFollower>("Train").target.z > 200);
    }

    [Fact]
    public void StationServedEmptyCompletesTheMission()
    {
        ToEpisode();
        float start = Find("Walker1").transform.position.z;
        Do("frames 30");
        Assert.True(Find("Walker1").transform.position.z > start);
        Assert.Equal("walk", Find<Animation>("Passenger1").playing);
        // The train reaching the station sets PassengerState to 1 and lets the crate fall.
        Do("enter Train PZone");
        Assert.Equal(1, PlayerPrefs.GetInt("PassengerState"));
        Assert.True(Find<Rigidbody>("Crate").useGravity);
        Do("enter Passenger1 PZone");
        Assert.Null(Find("Passenger1"));
        Assert.Equal("250", Find<Text>("Score").text);
        Do("enter Crate Carrier");
        // Earning 2750 is the passenger's 250 plus 2500, the amount a station served with no
        // passenger pays on the results screen.
        Assert.Equal((0, 2750), (PlayerPrefs.GetInt("PassengerState"), PlayerPrefs.GetInt("Earning")));
        Assert.Same(Find("Train").transform, Find("Crate").transform.parent);
        // After 121 frames, just over two seconds, the crate has lost its Rigidbody, so
        // Find<Rigidbody> returns null.
        Do("frames 121");
        Assert.Null(Find<Rigidbody>("Crate"));
        Do("hit Crate Terrain");
        Assert.Null(Find("Crate"));
        // With nobody aboard, leaving the station completes the mission, and the results scene
        // loads one frame later.
        Do("exit Train PZone", "frames 1");
        Assert.Equal("GameOver", Scene);
        Assert.Equal("MissionCompleted", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void ParkingRunPicksUpThenDropsAndCompletes()
    {
        ToEpisode();
        Assert.Null(Find("DropStop"));
        // Entering the parking zone stops the vehicle: both inputs are zero, the body is
        // kinematic, the cones are gone and the drop stop appears.
        Do("enter Underside Parking");
        Assert.Equal((0f, 0f), (Find<VehicleParent>("Body").accelInput, Find<VehicleParent>("Body").steerInput));
        Assert.True(Find<Rigidbody>("Body").isKinematic);
        Assert.Null(Find("ParkingCans"));
        Assert.NotNull(Find("DropStop"));
        // 241 frames, four seconds plus one, free the body again and pay 500 into both totals.
        Do("frames 241");
        Assert.False(Find<Rigidbody>("Body").isKinematic);
        Assert.Equal((500, 500), (PlayerPrefs.GetInt("TotalEarning"), PlayerPrefs.GetInt("Earning")));
        Vector3 toStop = Find("Parking").transform.position - Find("Arrow").transform.position;
        // The arrow's forward and the unit vector to the stop differ by less than 0.001, so the
        // arrow points at the stop.
        Assert.Equal(0, Vector3.Distance(Find("Arrow").transform.forward, toStop / toStop.magnitude), 3);
        // 91 frames after the drop the second person is there but not the third; 270 more frames
        // finish the mission.
        Do("enter Underside ParkingDrop", "frames 91");
        Assert.NotNull(Find("DropPerson2"));
        Assert.Null(Find("DropPerson3"));
        Do("frames 270");
        Assert.Equal("GameOver", Scene);
        Assert.Equal("MissionCompleted", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void DinosaurSmashesEnemiesUntilTheTarget()
    {
        ToEpisode();
        Transform dinosaur = Find("Dinosaur").transform;
        Do("click HorseGameManager _Forward_Down", "frames 60", "click HorseGameManager _Forward_Up");
        Assert.Equal(-4, dinosaur.position.z, 1);
        Do("click HorseGameManager _Right_Down", "frames 60");
        Assert.Equal("Allosaurus_Walk", Find<Animation>("Dinosaur").playing);
        // After one second of holding right, the dinosaur is walking and turned to 25 degrees.
        Assert.Equal(25, dinosaur.eulerAngles.y, 0);
        Do("click HorseGameManager _Right_Up", "frames 1");
        Assert.Equal("Allosaurus_Idle", Find<Animation>("Dinosaur").playing);
        // A hit on an enemy's hitbox removes the enemy, plays a sound, scores 100 and spawns a
        // flash of intensity 8 and sparks at speed 10.
        Do("hit Dinosaur Hitbox1", "frames 1");
        Assert.Null(Find("Enemy1"));
        Assert.True(Find<AudioSource>("Dinosaur").isPlaying);
        Assert.Equal("100", Find<Text>("Score").text);
        Assert.Equal(8, Find<Light>("Flash(Clone)").intensity);
        Assert.All(Find("Sparks(Clone)").GetComponentsInChildren<ParticleSystem>(), p => Assert.Equal(10, p.startSpeed));
        Do("frames 60");
        Assert.Equal(4, Find<Light>("Flash(Clone)").intensity, 1);
        // The other nine hitboxes bring the hits to ten, which completes the mission at once.
        for (int k = 2; k <= 10; k++) Do("hit Dinosaur Hitbox" + k);
        Assert.Equal("MissionCompleted", PlayerPrefs.GetString("GameOver"));
        // The results scene is still not loaded after 179 frames, and it is loaded two frames
        // later.
        Do("frames 179");
        Assert.Equal("Episode1", Scene);
        Do("frames 2");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void ResultsScreenUnlocksTheNextEpisodeAndPlaysIt()
    {
        ToEpisode();
        Do("enter Train PZone", "enter Crate Carrier", "exit Train PZone", "frames 1");
        Assert.NotNull(Find("Completed"));
        Assert.Null(Find("Failed"));
        // Completing the highest unlocked episode raises UnlockedEpisodes to 2 and enables Next.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedEpisodes"));
        Assert.True(Find<Button>("Next").interactable);
        Assert.Equal(("2500", "2500"), (Find<Text>("TotalEarning").text, Find<Text>("Earning").text));
        Assert.Equal(1, PlayerPrefs.GetInt("unityAd"));
        // _Next_Episode leaves the results screen on the 360th frame, six seconds, and loads
        // episode 2 with its own station.
        Do("click GameOver _Next_Episode", "frames 359");
        Assert.Equal("GameOver", Scene);
        Do("frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentEpisode"));
        Assert.NotNull(Find("Station2"));
    }

    [Fact]
    public void MeshIsTurnedInsideOut()
    {
        ToEpisode();
        Mesh mesh = Find<MeshFilter>("Dome").mesh;
        // Every normal is (0, 0, 1), and each triangle's first two indices are in swapped order:
        // 1,0,2 and 1,2,3.
        Assert.All(mesh.normals, n => Assert.Equal(new Vector3(0, 0, 1), n));
        Assert.Equal(new[] { 1, 0, 2, 1, 2, 3 }, mesh.GetTriangles(0));
        Assert.Same(mesh, Find<MeshCollider>("Dome").sharedMesh);
    }
}
