/*
 * Checks that, in a time trial level with three cars, pressing R hands the player's car, its
 * pedals and the camera from the first car to the next one.
 */
using UnityEngine;
using Xunit;

public class WorldTimeTrialTests : WorldTest
{
    [Fact]
    public void RKeyHandsThePedalsAndTheCameraToTheNextCar()
    {
        GameManager gm = MakeLevel(true, new Vector3(0f, 0f, 50f), new Vector3(20f, 0f, 50f), new Vector3(40f, 0f, 50f));
        GameObject[] cars = { MakeCar("Car0", new Vector3(0f, 0f, 0f)), MakeCar("Car1", new Vector3(20f, 0f, 0f)), MakeCar("Car2", new Vector3(40f, 0f, 0f)) };
        Make<TimeTrail>("TimeTrail", t => t.cars = cars);
        Step();
        Assert.Same(cars[0].GetComponent<VehicleControl>(), gm.myCar);

        Input.SetKey(KeyCode.R, true);
        Step();
        Input.SetKey(KeyCode.R, false);
        // The pedals are pressed after R is released, on both the new car and the first car, and
        // the first car must stay at the origin.
        gm.myCar.accelInput = 1f; // the pedal, as the HUD presses it, and a stale one on the first car
        cars[0].GetComponent<VehicleControl>().accelInput = 1f;
        StepSeconds(1f, 0.02f);

        Assert.Same(cars[1].GetComponent<VehicleControl>(), gm.myCar);
        Assert.Equal(Vector3.zero, cars[0].transform.position);
        Vector3 at = cars[1].transform.position;
        Assert.True(at.z > 1f && at.x == 20f, "second car at " + at);
        // The camera must end 6.5 above and 13.33 behind the second car, exactly.
        Assert.Equal(at + new Vector3(0f, 6.5f, -13.33f), cam.transform.position);
        Assert.Empty(exceptions);
    }
}
