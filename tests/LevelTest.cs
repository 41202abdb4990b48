using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the level tests: the managers and cars the level needs and the host's scene handler
/// (example/PlayLevel.cs), one parking spot ahead of the car unless a test asks for more.
/// </summary>
public abstract class LevelTest : GameTest
{
    protected LevelTest()
    {
        PlayLevel.spots = new[] { new Vector3(0f, 0f, 12f) };
        PlayLevel.rainy = false;
        PlayLevel.Prepare();
        PlayerPrefs.SetString("CurrentCar", "FireTruck");
    }

    public override void Dispose()
    {
        PlayLevel.Stop();
        base.Dispose();
    }

    protected static GameManager gm { get { return GameManager.gameManager; } }
    protected static UIManager ui { get { return UIManager.ui; } }
    protected static int HealthBars { get { return ui.healthBars.Count(b => b.activeSelf); } }

    /// <summary>Starts the level and taps, so the level is in play.</summary>
    protected static GameManager Play(int level, GameModePF chapter = GameModePF.TRAINING)
    {
        PlayLevel.StartLevel(chapter, level);
        PlayLevel.Tap();
        return gm;
    }

    /// <summary>The car hits a wall, then the crash cool-down passes.</summary>
    protected static void Crash()
    {
        gm.myCar.SendMessage("OnCollisionEnter", new Collision(Make<BoxCollider>("Wall")));
        StepSeconds(1.1f);
    }

    protected static void Trigger(Component target, string message = "OnTriggerEnter")
    {
        target.SendMessage(message, PlayLevel.CarCollider());
    }
}
