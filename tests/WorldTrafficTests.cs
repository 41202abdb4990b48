/*
 * Runs traffic pieces through frames and checks how they move: a waypoint AI car that waits for
 * the player behind it and stops for cars and stop lines ahead, a car on a bezier path and its
 * wheel steering, a triggered bus and pedestrians that yield to the player, and random paint and
 * showroom picks. Each test builds its objects directly, fakes trigger and collision callbacks
 * with SendMessage, and advances time with Step or StepSeconds. Three of the tests also require
 * that no exception was logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTrafficTests : WorldTest
{
    /// <summary>
    /// Makes a bare waypoint transform at (x, 0, z); every route and path below is built from
    /// these.
    /// </summary>
    static Transform Point(float x, float z) { var p = new GameObject("Waypoint").transform; p.position = new Vector3(x, 0f, z); return p; }

    [Fact]
    public void AiCarWaitsForThePlayerThenDrivesItsRouteStoppingForCarsAhead()
    {
        cam = MakeCamera();
        GameObject player = MakeCar("Player", new Vector3(0f, 0f, -6f)), parked = MakeCar("Parked", new Vector3(0f, 0f, 16f));
        WaypointsContainer route = Make<WaypointsContainer>("Route");
        route.waypoints.AddRange(new[] { Point(0f, 20f), Point(0f, 40f) });
        var ai = new GameObject("AiCar");
        ai.AddComponent<Rigidbody>();
        ai.AddComponent<SAICSmartAICar>().waypointsContainer = route;
        AIBehaviour front = Child(ai, "FrontDetector", new Vector3(0f, 0f, 3f)).AddComponent<AIBehaviour>();
        AIBehaviour rear = Child(ai, "RearDetector", new Vector3(0f, 0f, -3f)).AddComponent<AIBehaviour>();
        front.isFrontDetector = true;
        // This car has its driver disabled and no route but keeps a front detector, so the final
        // empty-exceptions check also covers a detector whose car does not drive.
        var unrouted = new GameObject("UnroutedAiCar");
        unrouted.AddComponent<Rigidbody>();
        unrouted.AddComponent<SAICSmartAICar>().enabled = false;
        Child(unrouted, "FrontDetector").AddComponent<AIBehaviour>().isFrontDetector = true;
        StepSeconds(1f);
        // No car is in the rear detector yet, so after a second the AI car must still be at the
        // origin.
        Assert.Equal(Vector3.zero, ai.transform.position);

        // The player's body collider, tagged Car, enters the rear detector; within one second the
        // AI car must pass z = 9.
        rear.SendMessage("OnTriggerEnter", Body(player));
        StepSeconds(1f);
        float z = ai.transform.position.z;
        Assert.True(z > 9f, "AI car at " + z);
        // A car body in the front detector must freeze the AI car at exactly the z it had reached.
        front.SendMessage("OnTriggerEnter", Body(parked));
        StepSeconds(1f);
        Assert.Equal(z, ai.transform.position.z);
        front.SendMessage("OnTriggerExit", Body(parked));
        // The test expects five seconds after the way clears to be enough to reach the last
        // waypoint at z = 40; one more second then proves the car has stopped beyond z = 37.
        StepSeconds(5f);
        z = ai.transform.position.z;
        StepSeconds(1f);
        Assert.True(z > 37f && z == ai.transform.position.z, "AI car parked at " + z);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void AiCarOnABezierPathSpeedsUpAndSteersItsFrontWheelsThroughTheCorners()
    {
        var car = new GameObject("AiCar");
        car.SetActive(false);
        // A yaw of 270 faces -x, along the first leg from (0, 0) to (-10, 0).
        car.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        SWS.bezierMove path = car.AddComponent<SWS.bezierMove>();
        // Two right turns, the first through north (heading 270 to 0).
        path.waypoints = new[] { Point(0f, 0f), Point(-10f, 0f), Point(-10f, 10f), Point(0f, 10f) };
        AIController ai = car.AddComponent<AIController>();
        ai.time = 1f;
        // There are four wheels, each with an Animation; index 0 is read as a front wheel and
        // index 3 as a rear one.
        ai.wheels = Enumerable.Range(0, 4).Select(i => { GameObject w = Child(car, "Wheel" + i); w.AddComponent<Animation>(); return w.transform; }).ToArray();
        car.SetActive(true);
        float frontMin = 0f, frontMax = 0f, rearMax = 0f;
        // These are eight seconds of 0.02 s frames. DeltaAngle maps each wheel yaw into -180..180,
        // so a left steer reads negative: 355 degrees becomes -5.
        for (float t = 0f; t < 8f; t += 0.02f)
        {
            Step(1, 0.02f);
            frontMin = Mathf.Min(frontMin, Mathf.DeltaAngle(0f, ai.wheels[0].localEulerAngles.y));
            frontMax = Mathf.Max(frontMax, Mathf.DeltaAngle(0f, ai.wheels[0].localEulerAngles.y));
            rearMax = Mathf.Max(rearMax, Mathf.Abs(Mathf.DeltaAngle(0f, ai.wheels[3].localEulerAngles.y)));
        }
        // The car must stop exactly on the last waypoint, (0, 0, 10).
        Assert.True(new Vector3(0f, 0f, 10f) == car.transform.position, "AI car at " + car.transform.position);
        // Both turns go right, so the front wheels must steer more than 4 degrees right and never
        // left, and the rear wheels must never turn.
        Assert.True(frontMax > 4f && frontMin == 0f && rearMax == 0f, frontMin + " " + frontMax + " " + rearMax);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void StopMarkersHaltTrafficCars()
    {
        // A traffic car moving at 8 along z has a stop sensor tagged AI_Stop three levels down.
        // When that sensor enters a stop sign's trigger, the car must lose all its velocity at
        // once, before any step.
        var traffic = new GameObject("TrafficCar");
        Rigidbody body = traffic.AddComponent<Rigidbody>();
        traffic.AddComponent<TSSimpleCar>();
        body.velocity = new Vector3(0f, 0f, 8f);
        GameObject marker = Child(Child(Child(traffic, "Body"), "Sensors"), "StopSensor");
        marker.tag = "AI_Stop";
        Make<AICarFollowSigns>("StopSign").SendMessage("OnTriggerEnter", marker.AddComponent<BoxCollider>());
        Assert.Equal(Vector3.zero, body.velocity);

        // A waypoint AI car, released by the player in its rear detector, must not move while a
        // stop line tagged AI_Stop is in its front detector. Once the line leaves, it must pass z
        // = 9 within a second.
        WaypointsContainer route = Make<WaypointsContainer>("Route");
        route.waypoints.Add(Point(0f, 50f));
        var ai = new GameObject("AiCar");
        ai.AddComponent<Rigidbody>();
        ai.AddComponent<SAICSmartAICar>().waypointsContainer = route;
        AIBehaviour front = Child(ai, "FrontDetector").AddComponent<AIBehaviour>();
        front.isFrontDetector = true;
        AIBehaviour rear = Child(ai, "RearDetector").AddComponent<AIBehaviour>();
        Collider stop = Make<BoxCollider>("StopLine");
        stop.tag = "AI_Stop";
        cam = MakeCamera();
        Step();
        rear.SendMessage("OnTriggerEnter", Body(MakeCar("Player", Vector3.zero)));
        front.SendMessage("OnTriggerEnter", stop);
        StepSeconds(1f);
        Assert.Equal(Vector3.zero, ai.transform.position);
        front.SendMessage("OnTriggerExit", stop);
        StepSeconds(1f);
        Assert.True(ai.transform.position.z > 9f);
    }

    [Fact]
    public void TriggeredMoverStartsAndYieldsWhileThePlayerIsInItsWay()
    {
        cam = MakeCamera();
        Collider player = Body(MakeCar("Player", new Vector3(5f, 0f, 0f)));
        var bus = new GameObject("Bus");
        bus.SetActive(false);
        SWS.minimalMove move = bus.AddComponent<SWS.minimalMove>();
        move.waypoints = new[] { Point(10f, 0f), Point(40f, 0f) };
        bus.AddComponent<SWS.AiBehave>().fixedRotation = true;
        bus.SetActive(true);
        // Until the player enters this trigger, the bus must stay at the origin for a full second.
        SWS.TriggerVehicle trigger = Make<SWS.TriggerVehicle>("Trigger");
        trigger.aicar = move;
        StepSeconds(1f);
        Assert.Equal(Vector3.zero, bus.transform.position);

        // Entering the trigger must deactivate it and start the bus along x toward 10 and then 40.
        // The bus must pass x = 4 within a second, facing +x at yaw 90.
        trigger.SendMessage("OnTriggerEnter", player);
        StepSeconds(1f);
        Assert.False(trigger.gameObject.activeSelf);
        float x = bus.transform.position.x;
        Assert.True(x > 4f, "bus at " + x);
        Assert.Equal(90f, bus.transform.eulerAngles.y, 2);
        // The player in the bus's own trigger must stop the bus where it is.
        bus.SendMessage("OnTriggerEnter", player);
        StepSeconds(1f);
        Assert.Equal(x, bus.transform.position.x);
        bus.SendMessage("OnTriggerExit", player);
        // After the player leaves, the bus must still wait 0.8 s, then gain more than 3 units in
        // the next second.
        StepSeconds(0.8f);
        Assert.Equal(x, bus.transform.position.x);
        StepSeconds(1f);
        Assert.True(bus.transform.position.x > x + 3f);
    }

    [Fact]
    public void PedestriansWalkAndStandStillForCars()
    {
        cam = MakeCamera();
        Collider car = Body(MakeCar("Player", new Vector3(5f, 0f, -5f)));
        var crossing = new GameObject("Crossing");
        crossing.SetActive(false);
        SWS.minimalMove walk = crossing.AddComponent<SWS.minimalMove>();
        // The crossing walks at 1.5 units a second toward x = 20, so after 2 s it should be near x
        // = 3, above the 2.5 checked.
        walk.onStart = true;
        walk.speed = 1.5f;
        walk.waypoints = new[] { Point(20f, 0f) };
        GameObject man = Child(crossing, "Pedestrian");
        man.AddComponent<Rigidbody>();
        Animator legs = man.AddComponent<Animator>();
        man.AddComponent<TSTrafficAI>();
        man.AddComponent<PedestrianController>();
        crossing.SetActive(true);
        // This mover has speed 1 and its animator plays walk, so it must cover more than 1.9 along
        // z in 2 seconds.
        MoveForward stroller = Make<MoveForward>("Stroller");
        stroller.speed = 1f;
        Animator strollerLegs = stroller.gameObject.AddComponent<Animator>();
        strollerLegs.Play("walk");
        StepSeconds(2f);
        float x = crossing.transform.position.x;
        Assert.True(x > 2.5f, "pedestrian at " + x);
        Assert.Equal(1f, legs.GetFloat("Speed"));
        Assert.True(stroller.transform.position.z > 1.9f);

        // A car staying in the pedestrian's trigger must halt the crossing. Switching the
        // stroller's animator to New State must halt the stroller too, so both positions must hold
        // for a second.
        man.SendMessage("OnTriggerStay", car);
        strollerLegs.Play("New State");
        float z = stroller.transform.position.z;
        StepSeconds(1f);
        Assert.Equal(x, crossing.transform.position.x);
        Assert.Equal(z, stroller.transform.position.z);
        // Only the collision exit lets the pedestrian walk on, more than 1 unit in a second.
        man.SendMessage("OnCollisionExit", new Collision(car));
        StepSeconds(1f);
        Assert.True(crossing.transform.position.x > x + 1f);
    }

    [Fact]
    public void AiCarsTakeAnyPaintAndShowroomsAnyCar()
    {
        // A fixed seed makes the 20 picks repeat from run to run; across them, all three paints
        // must still appear.
        Random.InitState(7);
        Material[] paints = { new Material(), new Material(), new Material() }, decals = { new Material(), new Material(), new Material() };
        AiColorSwitch paint = Make<AiColorSwitch>("AiCar", p =>
        {
            p.body = Child(p.gameObject, "Body").AddComponent<MeshRenderer>();
            p.body.materials = new Material[3];
            p.leftDoor = Child(p.gameObject, "LeftDoor").AddComponent<MeshRenderer>();
            p.myMaterials = paints;
            p.myDecalMaterials = decals;
            // The paint goes in body slot 2 and the decal in slot 1. For paint index n, slot 1
            // must hold decals[n] and the left door's first material must hold paints[n].
            p.myMaterialNumInOrder = 2;
            p.myDecalMaterialNum = 1;
        });
        var seen = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            int n = System.Array.IndexOf(paints, paint.body.materials[2]);
            Assert.Same(decals[n], paint.body.materials[1]);
            Assert.Same(paints[n], paint.leftDoor.materials[0]);
            seen.Add(n);
            // The test expects each off-and-on toggle to pick a new paint.
            paint.gameObject.SetActive(false);
            paint.gameObject.SetActive(true);
        }
        Assert.Equal(3, seen.Count);

        string[] names = { "Ambulance", "Dodge_Charger_Police", "FireTruck", "GazTiger" };
        // Four car prefabs are registered under CarsPrefab/. Twenty showrooms, each with its own
        // ground, must together spawn all four under their grounds, compared by name without
        // (Clone) and sorted to match the already sorted names.
        foreach (string name in names) EngineHost.RegisterPrefab("CarsPrefab/" + name, new GameObject(name));
        RandomizeCars[] showrooms = Enumerable.Range(0, 20).Select(i =>
        {
            RandomizeCars room = Make<RandomizeCars>("Showroom");
            room.ground = new GameObject("Ground").transform;
            return room;
        }).ToArray();
        Step();
        Assert.Equal(names, showrooms.Select(r => r.ground.GetChild(0).name.Replace("(Clone)", "")).Distinct().OrderBy(s => s));
        Assert.Empty(exceptions);
    }
}
