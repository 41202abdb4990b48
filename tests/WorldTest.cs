using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the world tests (AI traffic, navigation and cameras, time trial, free drive): builds what a
/// level scene holds (main camera, audio manager, game manager with its parking spots and compass,
/// cars as their prefabs hold them), records exceptions the engine logs, and lets go of held input.
/// </summary>
public abstract class WorldTest : GameTest
{
    protected readonly List<string> exceptions = new List<string>();
    protected CarCameras cam;
    protected Compass compass;
    protected bool freeMode;
    UnityAction<Scene, LoadSceneMode> host;

    /// <summary>Creates each scene's objects when it loads, as a host does, until the test ends.</summary>
    protected void Host(UnityAction<Scene, LoadSceneMode> handler)
    {
        host = handler;
        SceneManager.sceneLoaded += host;
    }

    protected WorldTest() { Application.logMessageReceived += Record; }

    void Record(string message, string stack, LogType type)
    {
        if (type == LogType.Exception) exceptions.Add(message + stack);
    }

    public override void Dispose()
    {
        Application.logMessageReceived -= Record;
        if (host != null) SceneManager.sceneLoaded -= host;
        Input.SetKey(KeyCode.R, false);
        Input.SetMouseButton(0, false);
        Input.SetAxis("Mouse X", 0f);
        base.Dispose();
    }

    protected static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    protected static CarCameras MakeCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        go.AddComponent<Camera>();
        return go.AddComponent<CarCameras>();
    }

    /// <summary>A car as its prefab holds it; its collider tagged "Car" is named "body", two levels down.</summary>
    protected static GameObject MakeCar(string name, Vector3 position, bool active = true)
    {
        var car = new GameObject(name);
        car.SetActive(false);
        car.transform.position = position;
        car.AddComponent<Rigidbody>();
        car.AddComponent<VehicleControl>();
        Cars cars = car.AddComponent<Cars>();
        cars.carName = name;
        cars.upgradeValues = new CarUpdates[0];
        PlayLevel.Paint(cars, Child(car, "Body").AddComponent<MeshRenderer>());
        cars.interior = Child(car, "Interior");
        cars.interiorPoint = Child(car, "InteriorPoint", new Vector3(-0.4f, 1.2f, 0.3f)).transform;
        cars.interiorPoint2 = Child(car, "BonnetPoint", new Vector3(0f, 1.3f, 1.5f)).transform;
        GameObject body = Child(Child(car, "Colliders"), "body");
        body.tag = "Car";
        body.AddComponent<BoxCollider>();
        car.SetActive(active);
        return car;
    }

    protected static Collider Body(GameObject car) { return car.transform.Find("Colliders/body").GetComponent<Collider>(); }

    /// <summary>
    /// The level's managers: camera, audio, the game manager with a parking spot at each position and the
    /// compass it enables. Unless the level has several cars, the game manager spawns "CarsPrefab/FireTruck"
    /// at the first car slot.
    /// </summary>
    protected GameManager MakeLevel(bool multiCar, params Vector3[] spots)
    {
        cam = MakeCamera();
        Make<AudioManager>().BGAudio = new AudioClip[0];
        if (!multiCar)
        {
            EngineHost.RegisterPrefab("CarsPrefab/FireTruck", MakeCar("FireTruck", Vector3.zero, false));
            var slots = new GameObject("Cars");
            slots.SetActive(false);
            slots.AddComponent<AllCarsContainer>().allCars = new[] { Child(slots, "Slot", new Vector3(10f, 0f, 0f)) };
            slots.SetActive(true);
        }
        var go = new GameObject("Game Manager");
        go.SetActive(false);
        go.AddComponent<AudioSource>();
        GameManager gm = go.AddComponent<GameManager>();
        gm.multiParkingLevel = multiCar;
        gm.isFreeMode = freeMode;
        gm.CompanionSelect = new GameManager.characterSlect();
        gm.allParkings = spots.Select((p, i) =>
        {
            MainParker spot = Make<MainParker>("Spot" + i);
            spot.transform.position = p;
            return spot;
        }).ToArray();
        go.SetActive(true);
        compass = Child(new GameObject("CompassHolder"), "Compass").AddComponent<Compass>();
        return gm;
    }
}
