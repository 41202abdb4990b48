/*
 * Checks the cameras and guides that follow the driven car: follow-camera offset, compass bearing
 * to the spot, minimap camera, interior and bonnet views, ducking under obstacles, holding still
 * at walls, the blinking camera button, the reverse pointer and the two orbit cameras. cam is the
 * follow camera whose distance, height and pitch the asserts read. Its resting offset in these
 * checks is 6.5 up and 13.33 behind the car, rotated with the car.
 */
using UnityEngine;
using Xunit;

public class WorldNavigationTests : WorldTest
{
    [Fact]
    public void CompassMapAndFollowCameraTrackTheDrivenCar()
    {
        Vector3 spot = new Vector3(-20f, 0f, 60f);
        GameManager gm = MakeLevel(false, spot);
        compass.transform.parent.gameObject.AddComponent<CamFollw>().isCompass = true;
        Map map = Make<Map>("MiniMap", m =>
        {
            // The map camera starts 100 up. It must keep that height while copying the car's x and
            // z.
            m.playerCam = Child(m.gameObject, "MapCamera", new Vector3(0f, 100f, 0f)).transform;
            m.playerMark = Child(m.gameObject, "PlayerMark").transform;
        });
        Step();
        VehicleControl car = gm.myCar;
        car.accelInput = 1f; // the pedal, as the HUD presses it
        // A steer of 0.2 at full pedal, for three seconds in 0.02-second steps, must take the car
        // beyond z 15 and x 10.5.
        car.CarSteer(0.2f);
        StepSeconds(3f, 0.02f);

        Vector3 at = car.transform.position;
        Assert.True(at.z > 15f && at.x > 10.5f, "car driven to " + at);
        // The camera must sit at the resting offset rotated by the car's heading, to within 0.01.
        Vector3 behind = at + car.transform.rotation * new Vector3(0f, 6.5f, -13.33f);
        Assert.True(Vector3.Distance(cam.transform.position, behind) < 0.01f, "camera at " + cam.transform.position);
        Vector3 heading = compass.transform.forward, toSpot = spot - compass.transform.position;
        // Heights are flattened so that only the horizontal bearing from compass to spot is
        // compared, within 3 degrees.
        heading.y = toSpot.y = 0f;
        Assert.True(Vector3.Angle(heading, toSpot) < 3f, "compass off by " + Vector3.Angle(heading, toSpot));
        Assert.Equal(new Vector3(at.x, 100f, at.z), map.playerCam.position);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void InteriorAndBonnetViewsSeatTheCameraAndTheNormalViewFollowsAgain()
    {
        GameManager gm = MakeLevel(false, new Vector3(0f, 0f, 50f));
        Step();
        Cars car = gm.curCar;
        // The interior view must parent the camera to interiorPoint, show the interior, disable
        // the body renderer and use the car's field of view.
        car.currentCamPos = Cars.allCamPos.interior;
        Step();
        Assert.Same(car.interiorPoint, cam.transform.parent);
        Assert.Equal(car.interiorPoint.position, cam.transform.position);
        Assert.True(car.interior.activeSelf && !car.body.enabled);
        Assert.Equal(car.camFOV, cam.GetComponent<Camera>().fieldOfView);

        // The bonnet view must move the camera to interiorPoint2, hide the interior and re-enable
        // the body.
        car.currentCamPos = Cars.allCamPos.bonet;
        Step();
        Assert.True(!car.interior.activeSelf && car.body.enabled);
        Assert.Same(car.interiorPoint2, cam.transform.parent);
        Assert.Equal(car.interiorPoint2.position, cam.transform.position);

        car.currentCamPos = Cars.allCamPos.normal;
        Step();
        Assert.Equal(car.transform.position + car.transform.rotation * new Vector3(0f, 6.5f, -13.33f), cam.transform.position);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void CameraDucksWhileAnyObstacleIsNearAndRisesWhenAllHaveGone()
    {
        cam = MakeCamera();
        CameraDuck duck = Make<CameraDuck>();
        Collider wall = Make<BoxCollider>("Wall"), pole = Make<BoxCollider>("Pole");
        wall.tag = pole.tag = "Obstacle";
        // Half a second first lets the camera settle at its resting values before any obstacle
        // arrives.
        StepSeconds(0.5f);
        // A trigger message that is a coroutine runs as one, as the engine runs it.
        duck.SendMessage("OnTriggerEnter", wall);
        // With two obstacles in, the camera must pull in to distance 6, drop to at most 2.5 high
        // and pitch at -1 or above.
        duck.SendMessage("OnTriggerEnter", pole);
        StepSeconds(1f);
        Assert.Equal(6f, cam.distance);
        Assert.True(cam.height <= 2.5f && cam.pitchAngle >= -1f, cam.height + " " + cam.pitchAngle);

        // Removing one of the two obstacles keeps the duck. Only when the last one leaves does the
        // camera return to 13.33, at least 6.5 up and pitch -4.93 or below.
        duck.SendMessage("OnTriggerExit", wall);
        StepSeconds(1f);
        Assert.Equal(6f, cam.distance);
        duck.SendMessage("OnTriggerExit", pole);
        StepSeconds(1f);
        Assert.Equal(13.33f, cam.distance);
        Assert.True(cam.height >= 6.5f && cam.pitchAngle <= -4.93f, cam.height + " " + cam.pitchAngle);

        // Out again while it still ducks: the camera rises at once and is up within a quarter second.
        duck.SendMessage("OnTriggerEnter", wall);
        // Steps of 0.025 seconds catch the height partway down. One step after the exit it must
        // already be higher.
        StepSeconds(0.1f, 0.025f);
        float low = cam.height;
        duck.SendMessage("OnTriggerExit", wall);
        Step(1, 0.025f);
        Assert.True(cam.height > low, low + " then " + cam.height);
        StepSeconds(0.3f, 0.025f);
        Assert.True(cam.height >= 6.5f && cam.pitchAngle <= -4.93f, cam.height + " " + cam.pitchAngle);
    }

    [Fact]
    public void CameraHoldsStillAtWallsAndItsButtonStopsBlinking()
    {
        cam = MakeCamera();
        GameObject car = MakeCar("Car", Vector3.zero);
        car.AddComponent<Chaser>();
        Collider wall = Make<BoxCollider>("Wall");
        wall.tag = "wall";
        GameObject button = new GameObject("CamButton");
        Animator blink = button.AddComponent<Animator>();
        button.AddComponent<CamAutoStop>();
        blink.Play("Blink");
        Step();
        Vector3 held = cam.transform.position;
        // While the car is inside the wall trigger, the camera must hold its position even as the
        // car moves 5 forward. After the exit it must jump to the resting offset from the new
        // position, z 5 - 13.33.
        car.SendMessage("OnTriggerEnter", wall);
        car.transform.position = new Vector3(0f, 0f, 5f);
        Step();
        Assert.Equal(held, cam.transform.position);
        car.SendMessage("OnTriggerExit", wall);
        Step();
        Assert.Equal(new Vector3(0f, 6.5f, 5f - 13.33f), cam.transform.position);

        // The blink must stop within 5 seconds. StartIenumeratoe restarts the count, so the blink
        // must still run at 4.5 seconds and be stopped by 5.5.
        StepSeconds(5f);
        Assert.Equal("Empty", blink.currentState);
        blink.Play("Blink");
        button.SendMessage("StartIenumeratoe");
        StepSeconds(4.5f);
        Assert.Equal("Blink", blink.currentState);
        StepSeconds(1f);
        Assert.Equal("Empty", blink.currentState);
    }

    [Fact]
    public void ReversePointerTurnsItsArrowsNotTheCarTowardTheSpotForFiveSeconds()
    {
        cam = MakeCamera();
        // The car is created inactive and activated only after the arrows child has been attached
        // to it.
        GameObject car = MakeCar("Car", Vector3.zero, false);
        DisplayPointer pointer = car.AddComponent<DisplayPointer>();
        pointer.pointingArrows = Child(car, "Arrows", new Vector3(0f, 3f, 0f));
        car.SetActive(true);
        Transform spot = new GameObject("Spot").transform;
        spot.position = new Vector3(30f, 3f, 0f);
        Step();
        Assert.False(pointer.pointingArrows.activeSelf);
        // The spot is at the arrows' height, 30 along x, so the arrows must point straight along x
        // while the car still faces forward. After 5.1 seconds the arrows must be hidden.
        car.SendMessage("EnablePointer", spot);
        Step();
        Assert.True(pointer.pointingArrows.activeSelf);
        Assert.True(Vector3.Angle(pointer.pointingArrows.transform.forward, Vector3.right) < 0.1f);
        Assert.Equal(Vector3.forward, car.transform.forward);
        StepSeconds(5.1f);
        Assert.False(pointer.pointingArrows.activeSelf);
    }

    [Fact]
    public void OrbitCameraWithoutPlatformCirclesItsTarget()
    {
        var main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.AddComponent<Camera>();
        MouseOrbitImproved orbit = main.AddComponent<MouseOrbitImproved>();
        orbit.target = new GameObject("Target").transform;
        orbit.target.position = new Vector3(3f, 0f, 3f);
        orbit.canRotate = true;
        // A 30-pixel drag to the right with the button held must swing the camera around the
        // target, staying 5 away and looking at it.
        Input.mousePosition = new Vector3(900f, 600f, 0f);
        Input.SetMouseButton(0, true);
        Step();
        Input.mousePosition = new Vector3(930f, 600f, 0f);
        StepSeconds(1f);

        Assert.Equal(5f, Vector3.Distance(main.transform.position, orbit.target.position), 3);
        Assert.True(Vector3.Angle(main.transform.forward, orbit.target.position - main.transform.position) < 0.1f);
        Assert.NotEqual(0f, main.transform.eulerAngles.y);
    }

    [Fact]
    public void OrbitCamerasCircleThePlayerAndTurnTheGaragePlatform()
    {
        GameObject player = MakeCar("Car", new Vector3(3f, 0f, 3f));
        player.tag = "Car";
        player.GetComponent<Cars>().carName = "GazTiger";
        Orbit orbit = Make<Orbit>();
        var main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.AddComponent<Camera>();
        MouseOrbitImproved turntable = main.AddComponent<MouseOrbitImproved>();
        turntable.platform = new GameObject("Platform").transform;
        turntable.canRotate = turntable.rotatePlatform = true;
        Step();
        Input.mousePosition = new Vector3(900f, 600f, 0f);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 1f);
        Step();
        Input.mousePosition = new Vector3(915f, 600f, 0f);
        StepSeconds(3f);

        Assert.Equal(5f, Vector3.Distance(orbit.transform.position, player.transform.position), 3);
        Assert.True(Vector3.Angle(orbit.transform.forward, player.transform.position - orbit.transform.position) < 0.1f);
        Assert.NotEqual(0f, orbit.transform.eulerAngles.y);
        // The turntable must take the player as a child of its platform and rotate that platform.
        // The main camera must end near local position (-5.64, 2.6, -16.2).
        Assert.Same(turntable.platform, player.transform.parent);
        Assert.NotEqual(0f, turntable.platform.eulerAngles.y);
        Assert.True(Vector3.Distance(main.transform.localPosition, new Vector3(-5.64f, 2.6f, -16.2f)) < 0.1f, "" + main.transform.localPosition);
    }
}
