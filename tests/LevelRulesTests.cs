/*
 * Puts the road-rule triggers of a level next to a car that is in play, and sends them trigger
 * messages with the car's collider, as the physics engine would. Each test reads the result from
 * the UI manager's notification, instructor face and health bars, from the car, or from the rule's
 * own fields. Health starts at four bars, which warnings leave alone and broken rules lower.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 24: the road rules a level holds, each a trigger the car drives into.</summary>
public class LevelRulesTests : LevelTest
{
    /// <summary>
    /// One frame is stepped so the rule's start-up has run before the test sets its fields and
    /// triggers it.
    /// </summary>
    static T Place<T>(string name) where T : Component
    {
        T rule = Make<T>(name);
        Step();
        return rule;
    }

    [Fact]
    public void Rules_WrongSideWarnsAndARedSignalCostsHealth()
    {
        Play(3);
        WrongSide wrongSide = Place<WrongSide>("Wrong Side");
        wrongSide.msg = "YOU ARE ON THE WRONG SIDE!";
        // The warning depends on heading alone: yaw -90 gives no notice, yaw 90 does.
        gm.myCar.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        Trigger(wrongSide);
        Assert.False(ui.notificationPanel.activeSelf);
        gm.myCar.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Trigger(wrongSide);
        Assert.Equal("YOU ARE ON THE WRONG SIDE!", ui.notificationText.text);
        Assert.Equal(ui.angryFace, ui.instructorFace.sprite);
        // The warning costs no health; four is the count that a broken signal later lowers to
        // three.
        Assert.Equal(4, HealthBars);

        TrafficDetector signal = Place<TrafficDetector>("Signal");
        TrafficDetector stopLine = Place<TrafficDetector>("Stop Line");
        stopLine.detect = true;
        // The stop line's detector is a child of the signal, which ties the two triggers together.
        stopLine.detector = new GameObject("Light");
        stopLine.detector.transform.SetParent(signal.transform);
        // The signal alone costs nothing. Only after the stop line has been crossed does driving
        // into the signal take a bar and count a broken signal.
        Trigger(signal);
        Assert.Equal(4, HealthBars);
        Trigger(stopLine);
        Trigger(signal);
        Assert.Equal(3, HealthBars);
        Assert.Equal("Breaking the signal will cost you a life!", ui.notificationText.text);
        Assert.Equal(1, Profile.SignalsBroken);
    }

    [Fact]
    public void Rules_RestrictedAreaWarnsItsSignalDodgeCostsHealthAndStopSignEntryIsMarked()
    {
        Play(3);
        RestrictedArea area = Place<RestrictedArea>("Restricted");
        area.msg = "THAT AREA IS RESTRICTED.";
        // Entering the area hides its related objects.
        area.relatedObj = new[] { new GameObject("Cones") };
        Trigger(area);
        Assert.Equal("THAT AREA IS RESTRICTED.", ui.notificationText.text);
        Assert.False(area.relatedObj[0].activeSelf);
        Assert.Equal(4, HealthBars);

        RestrictedArea dodge = Place<RestrictedArea>("Signal Dodge");
        // With signalDodge set, the same area type takes a bar instead of only warning.
        dodge.signalDodge = true;
        Trigger(dodge);
        Assert.Equal(3, HealthBars);
        Assert.Equal(ui.angryFace, ui.instructorFace.sprite);

        CorrectEntryForStop entry = Place<CorrectEntryForStop>("Stop Entry");
        entry.myStop = Place<StopSign>("Stop Sign");
        Trigger(entry);
        Assert.True(entry.myStop.collidedWithWrongSide);
    }

    [Fact]
    public void Rules_BlinkersLightTheCarAndTheBlinkerZoneTeachesOnce()
    {
        Play(3);
        Blinkers right = Place<Blinkers>("Right Blinker");
        Blinkers left = Place<Blinkers>("Left Blinker");
        right.myType = Blinkers.BlinkerType.Right;
        // The two blinkers refer to each other, so starting one can switch off the other, as the
        // left blinker does below.
        right.otherBlinker = left;
        left.otherBlinker = right;
        foreach (Blinkers blinker in new[] { right, left })
        {
            blinker.myChild = new GameObject("Lit");
            blinker.myChild.transform.SetParent(blinker.transform);
            blinker.myChild.SetActive(false);
        }

        BlinkerReward zone = Place<BlinkerReward>("Blinker Zone");
        Trigger(zone);
        Assert.Equal("USE YOUR BLINKERS BEFORE YOU TURN.", ui.notificationText.text);
        right.StartBlinker();
        // The blinker counts only once the car stays in the zone with it on.
        Trigger(zone, "OnTriggerStay");
        Assert.True(gm.myCar.isRightBlinkerOn);
        Assert.True(right.myChild.activeSelf);
        Assert.True(zone.rightBlinkerStarted);
        // Another car leaves the zone while the player's car stays in it.
        BoxCollider other = Make<BoxCollider>("Collider");
        other.tag = "Car";
        other.transform.SetParent(new GameObject("Body").transform);
        other.transform.parent.SetParent(new GameObject("Other Car").transform);
        zone.SendMessage("OnTriggerExit", other);
        left.StartBlinker();
        Trigger(zone, "OnTriggerStay");
        Assert.True(zone.leftBlinkerStarted && !zone.rightBlinkerStarted);

        // After about seven seconds the blinker, its lit object and the notice are all off.
        StepSeconds(7.1f);
        Assert.False(gm.myCar.isRightBlinkerOn);
        Assert.False(right.myChild.activeSelf);
        Assert.False(ui.notificationPanel.activeSelf);
        // A second zone shows no instruction, so the lesson is given once.
        Trigger(Place<BlinkerReward>("Second Zone"));
        Assert.False(ui.notificationPanel.activeSelf);
    }

    [Fact]
    public void Rules_GatesToggleAndBarriersLiftForTheCar()
    {
        Play(3);
        Animator gateAnimator = Make<Animator>("Gate");
        Gateentry gate = gateAnimator.gameObject.AddComponent<Gateentry>();
        gate.isRight = true;
        ToggleGates toggle = Place<ToggleGates>("Gate Switch");
        toggle.gates = new[] { gate };
        // The gate starts closed, and isRight makes the toggle open it to the right.
        Assert.Equal("close", gateAnimator.currentState);
        Trigger(toggle);
        Assert.Equal("openright", gateAnimator.currentState);

        Animator barrier = Make<Animator>("Barrier");
        GatePassScript pass = Make<GatePassScript>("Barrier Trigger");
        pass.exitpass = barrier.gameObject;
        pass.autoOpen = true;
        // The step runs the barrier trigger's start-up, which puts the barrier in its idle state.
        Step();
        Assert.Equal("idel", barrier.currentState);
        Trigger(pass);
        Assert.Equal("Exit_Stoper_Animation", barrier.currentState);
        // Leaving the trigger lowers the barrier back to idle.
        Trigger(pass, "OnTriggerExit");
        Assert.Equal("idel", barrier.currentState);
    }
}
