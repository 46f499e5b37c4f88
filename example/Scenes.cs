/*
 * Builds each scene from code. Register gives Engine one builder per scene name, wrapped so that
 * Buttons is emptied before the builder runs. Each builder makes objects through Obj, or through
 * Label and Wired, which build on Obj. It then adds components and fills the scripts' public
 * fields with the objects it has just made. Wired records each button under the same "OBJECT
 * METHOD [ARG]" string that Program's click command builds, which is how a click on a button a
 * script has disabled gets refused. Inside a builder, an object has to exist before another object
 * is handed a reference to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that Unity's scene files play: each scene the scripts load by name, with the
/// names, tags, components and inspector references that the scripts look up. There is no art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Vehicles sets how many garage choices, parking cars and dinosaurs are built; Episodes sets
    /// how many episode buttons and stations exist, numbered 1 to 20.
    /// </summary>
    public const int Vehicles = 3, Episodes = 20;

    /// <summary>The button wired to "OBJECT METHOD" (or "OBJECT METHOD ARG") where a script can disable it.</summary>
    public static readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

    public static void Register()
    {
        Register("Menu", Menu);
        Register("Garage", Garage);
        Register("Env", () => Obj("EnvManager").AddComponent<EvironmentSelection>()._Loading = Obj("Loading", active: false));
        Register("EpisodeSelection", EpisodeSelection);
        Register("Episode1", Episode1);
        Register("GameOver", GameOverScene);
    }

    /// <summary>
    /// Clearing first makes Buttons hold only the buttons of the scene now being built, so a key
    /// left from an earlier scene cannot block a click.
    /// </summary>
    static void Register(string name, System.Action build) => Engine.Register(name, () => { Buttons.Clear(); build(); });

    /// <summary>
    /// The position is set after parenting with worldPositionStays false, so at is local to the
    /// parent: Walker2 at (2, 0, 0) under Passengers at (4, 0, -6), under a station at (0, 0, 100),
    /// ends up at world (6, 0, 94). The active state is applied last, once the object is placed.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 at = default)
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = at;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A label puts a Text and an Animation on the same object and returns the Text for the
    /// caller's field.
    /// </summary>
    static Text Label(string name, string tag = "Untagged")
    {
        GameObject g = Obj(name, tag: tag);
        g.AddComponent<Animation>();
        return g.AddComponent<Text>();
    }

    /// <summary>
    /// Every wired button starts non-interactable, so a click on it is refused until a script
    /// enables it. The key must match Program's click string exactly, for example "GarageManager
    /// Next". A second button with the same key replaces the first in Buttons.
    /// </summary>
    static Button Wired(string name, string handler)
    {
        Button button = Obj(name).AddComponent<Button>();
        button.interactable = false;
        Buttons[handler] = button.gameObject;
        return button;
    }

    static void Menu()
    {
        Obj("MenuManager").AddComponent<MenuManager>()._Loading = Obj("Loading", active: false);
        GameObject sound = Obj("Sound");
        sound.AddComponent<SoundController>();
        Obj("SoundOn", sound, false);
        Obj("SoundOff", sound, false);
        Obj("Banner").AddComponent<Bancall>();
        Obj("Boost").AddComponent<BoostCalling>();
    }

    static void Garage()
    {
        Garage_Manager garage = Obj("GarageManager").AddComponent<Garage_Manager>();
        garage._Loading = Obj("Loading", active: false);
        garage._Buy = Obj("Buy");
        garage._Next = Wired("Next", "GarageManager Next").gameObject;
        garage._TotalEarning = Label("TotalEarning");
        garage._Curent_Auto_Price = Label("Price");
        garage._Container = Obj("Vehicles");
        for (int i = 0; i < Vehicles; i++)
            Obj("AutoMobile" + i, garage._Container, i == 0);
    }

    static void EpisodeSelection()
    {
        LevelSelectionManager levels = Obj("LevelManager").AddComponent<LevelSelectionManager>();
        levels._Loading = Obj("Loading", active: false);
        levels._Episode_Container = Obj("Episodes");
        // The button for episode e is named Episode e and keyed with the argument Episode e, for
        // example "LevelManager Load_Episode_Clicked Episode7". It is then moved under Episodes
        // with its local position kept.
        for (int e = 1; e <= Episodes; e++)
            Wired("Episode" + e, "LevelManager Load_Episode_Clicked Episode" + e).transform.SetParent(levels._Episode_Container.transform, false);
    }

    static void GameOverScene()
    {
        GameOver over = Obj("GameOver").AddComponent<GameOver>();
        over.Loading = Obj("Loading", active: false);
        over.Next = Wired("Next", "GameOver _Next_Episode");
        over._Total_Earning = Label("TotalEarning");
        over.Earning = Label("Earning");
        over._Episode_Completed = Obj("Completed", active: false);
        over._Episode_Failed = Obj("Failed", active: false);
    }

    static void Episode1()
    {
        Obj("InHelp", tag: "INHELP").AddComponent<Animation>();
        Obj("OutHelp", tag: "OUTHELP").AddComponent<Animation>();
        Obj("Help");
        Label("Score", "Score").text = "0";
        Obj("Terrain").AddComponent<BoxCollider>();

        // The train run: the tracks come first, so that their waypoints are laid before the train
        // starts.
        GameObject paths = Obj("Paths Info", tag: "Paths Info");
        // Two paths are built: each FollowVertMid gets its own track's transform and a _Set_Pos of
        // (0, 0, 0) for Path0 and (0, 0, 200) for Path1.
        for (int p = 0; p < 2; p++)
        {
            GameObject path = Obj("Path" + p, paths);
            GameObject track = Obj("Track" + p, path);
            track.AddComponent<MeshFilter>().mesh = Track();
            FollowVertMid lanes = path.AddComponent<FollowVertMid>();
            lanes.trck = track.transform;
            lanes._Set_Pos = new Vector3(0, 0, 200 * p);
        }
        GameObject train = Obj("Train");
        train.AddComponent<BoxCollider>();
        train.AddComponent<AudioSource>();
        train.AddComponent<PathFollower>();
        train.AddComponent<GameConditioner>();
        Obj("Carrier", train, tag: "Dabba").AddComponent<BoxCollider>();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<AudioSource>();
        TrainManager trains = Obj("TrainManager").AddComponent<TrainManager>();
        Obj("Scrollbar", canvas).AddComponent<Scrollbar>().onValueChanged = v => trains._Scroller_Value_Change();
        Obj("Scrollbar (1)", canvas).AddComponent<Scrollbar>().onValueChanged = v => trains._Scrol_Cam_Value_Change();

        GameObject environments = Obj("Environments");
        foreach (string name in new[] { "Hills", "Snow", "Desert" })
            Obj(name, environments, false);
        GameObject stations = Obj("Stations");
        for (int e = 1; e <= Episodes; e++)
            Station(Obj("Station" + e, stations, false, at: new Vector3(0, 0, 100)));

        // The parking run: a stop's group holds the walk target, four people and the stop itself.
        GameManager manager = Obj("GameManager").AddComponent<GameManager>();
        manager._Pause_Screen = Obj("PauseScreen", active: false);
        manager.Loading = Obj("Loading", active: false);
        // The pickup group starts shown; the drop group starts hidden, 100 units further along z.
        manager._Pickup_Stops = Stop("Pickup", "Parking", new Vector3(10, 0, 60), true);
        manager._Drop_Stops = Stop("Drop", "ParkingDrop", new Vector3(10, 0, 160), false);
        GameObject limit = Obj("RoadLimit", at: new Vector3(20, 0, 0));
        limit.AddComponent<BoxCollider>();
        limit.AddComponent<LimitOut>();
        Obj("Arrow").AddComponent<LookTar>();
        Transform[] cars = new Transform[Vehicles];
        // Each car is an inactive root at (10, 0, 0). Its Body child carries the Rigidbody and
        // VehicleParent, with an Underside-tagged collider below that. The cars array goes to the
        // camera script.
        for (int i = 0; i < Vehicles; i++)
        {
            cars[i] = Obj("Vehicle" + i, active: false, at: new Vector3(10, 0, 0)).transform;
            GameObject body = Obj("Body", cars[i].gameObject);
            body.AddComponent<Rigidbody>();
            body.AddComponent<VehicleParent>();
            Obj("Underside", body, tag: "Underside").AddComponent<BoxCollider>();
        }
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        CarCameraScript follow = camera.AddComponent<CarCameraScript>();
        follow.playerCar = cars;
        follow._Environment = environments.transform;
        follow._Station = stations.transform;

        // The dinosaur run.
        GameObject explosion = Explosion();
        GameObject dinosaurs = Obj("Dinosaurs", at: new Vector3(-30, 0, 0));
        for (int i = 0; i < Vehicles; i++)
        {
            GameObject dinosaur = Obj("Dinosaur", dinosaurs, false);
            dinosaur.AddComponent<Rigidbody>();
            dinosaur.AddComponent<BoxCollider>();
            dinosaur.AddComponent<Animation>();
            dinosaur.AddComponent<AudioSource>();
            dinosaur.AddComponent<HorseController>()._Exp = explosion;
        }
        Obj("HorseGameManager").AddComponent<HorseGameManager>()._Horse_Manager = dinosaurs;
        // Enough enemies for the current episode's target of (CurrentEpisode + 1) * 500 points.
        for (int k = 1; k <= (PlayerPrefs.GetInt("CurrentEpisode") + 1) * 5; k++)
        {
            GameObject enemy = Obj("Enemy" + k, at: new Vector3(-30 + k, 0, -10));
            enemy.AddComponent<Rigidbody>();
            // The Enemy tag and the collider sit on the Hitbox child, while the Rigidbody sits on
            // the Enemy parent.
            Obj("Hitbox" + k, enemy, tag: "Enemy").AddComponent<BoxCollider>();
        }

        GameObject dome = Obj("Dome");
        dome.AddComponent<MeshFilter>().mesh = Quad();
        dome.AddComponent<MeshCollider>();
        dome.AddComponent<ReverseNormals>();
    }

    /// <summary>Passengers in walkers, the station zone, and last the cargo that drops.</summary>
    static void Station(GameObject station)
    {
        // Passengers sits at local (4, 0, -6) from its station with _Move_People on. Walker1 and
        // Walker2 each hold one Passenger that has an Animation, a collider and the Passenger
        // script.
        GameObject passengers = Obj("Passengers", station, at: new Vector3(4, 0, -6));
        passengers.AddComponent<MovePassengers>()._Move_People = true;
        for (int p = 1; p <= 2; p++)
        {
            GameObject passenger = Obj("Passenger" + p, Obj("Walker" + p, passengers, at: new Vector3(p, 0, 0)));
            passenger.AddComponent<Animation>();
            passenger.AddComponent<BoxCollider>();
            passenger.AddComponent<Passenger>();
        }
        Obj("PZone", station, tag: "PZone").AddComponent<BoxCollider>();
        GameObject crate = Obj("Crate", Obj("Cargo", station, at: new Vector3(0, 5, 0)));
        crate.AddComponent<Rigidbody>().useGravity = false;
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<Watta>();
    }

    static GameObject Stop(string prefix, string name, Vector3 at, bool shown)
    {
        // The group holds a Target at local (4, 0, 0), four People-tagged persons at (-2, 0, 1) to
        // (-2, 0, 4), and the stop object called name, which carries a ParkingManager and a child
        // named name + "Cans". The caller keeps the group.
        GameObject group = Obj(prefix + "Stop", active: shown, at: at);
        Obj(prefix + "Target", group, at: new Vector3(4, 0, 0));
        for (int k = 1; k <= 4; k++)
        {
            // In a hidden group Person1 is still active in itself, so it shows as soon as the
            // group does; Person2 to Person4 stay inactive.
            GameObject person = Obj(prefix + "Person" + k, group, shown || k == 1, "People", new Vector3(-2, 0, k));
            person.AddComponent<Animation>();
            person.AddComponent<BoxCollider>();
        }
        GameObject stop = Obj(name, group);
        stop.AddComponent<BoxCollider>();
        stop.AddComponent<ParkingManager>();
        Obj(name + "Cans", stop);
        return group;
    }

    /// <summary>The explosion prefab, with the light and particle prefabs it instantiates.</summary>
    static GameObject Explosion()
    {
        GameObject flash = Obj("Flash");
        flash.AddComponent<Light>().intensity = 8;
        GameObject sparks = Obj("Sparks");
        for (int k = 1; k <= 2; k++)
            Obj("Spark" + k, sparks).AddComponent<ParticleSystem>();
        GameObject explosion = Obj("Explosion");
        Exploder exploder = explosion.AddComponent<Exploder>();
        exploder.radius = 6;
        exploder.explodeDuration = 2;
        explosion.AddComponent<LightComponent>().lightning = flash.GetComponent<Light>();
        ParticleComponent particles = explosion.AddComponent<ParticleComponent>();
        particles.explosionEffectsContainer = sparks;
        particles.scale = 2;
        foreach (GameObject prefab in new[] { flash, sparks, explosion })
            Engine.Prefab(prefab);
        return explosion;
    }

    /// <summary>A straight track of 100 vertices, 2 units apart along z.</summary>
    static Mesh Track()
    {
        // Vertex i lies at z = 2i, so the track runs from z = 0 to z = 198.
        Vector3[] vertices = new Vector3[100];
        for (int i = 0; i < vertices.Length; i++)
            vertices[i] = new Vector3(0, 0, 2 * i);
        return new Mesh { vertices = vertices };
    }

    static Mesh Quad()
    {
        Vector3 back = new Vector3(0, 0, -1);
        // A unit square in the z = 0 plane with every normal facing -z; triangles (0, 1, 2) and
        // (2, 1, 3) form submesh 0.
        Mesh quad = new Mesh
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0) },
            normals = new[] { back, back, back, back }
        };
        quad.SetTriangles(new[] { 0, 1, 2, 2, 1, 3 }, 0);
        return quad;
    }
}
