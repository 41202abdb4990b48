/*
 * Checks how the cityday scene is streamed in and out around free drive. Gates load and unload it
 * through a Loader scene, tunnel triggers load it once and unload it after a delay, and a fade
 * switches to the city while GameConstants keeps the player's position, rotation and velocity and
 * the camera position. Host runs a callback on each scene load; here it puts a City object into
 * cityday, so finding City shows whether the scene is in. Triggers are fired with SendMessage and
 * a collider rather than through physics contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldFreeDriveTests : WorldTest
{
    static bool Loaded(string scene) { return SceneManager.GetSceneByName(scene).isLoaded; }

    [Fact]
    public void CityGatesStreamTheCityInAndOutAroundTheFreeDrive()
    {
        CityGate into = null, outOf = null;
        Host((scene, mode) =>
        {
            if (scene.name == "cityday") new GameObject("City");
            if (scene.name != "roadsigns") return;
            // In free mode, roadsigns gets a level with its spot at z 500 and two gates: one that
            // only loads cityday and one that only unloads it.
            freeMode = true;
            MakeLevel(false, new Vector3(0f, 0f, 500f));
            into = Make<CityGate>("GateIntoCity", g => { g.levelToLoad = "cityday"; g.levelToUnload = ""; });
            outOf = Make<CityGate>("GateOutOfCity", g => { g.levelToLoad = ""; g.levelToUnload = "cityday"; });
        });
        SceneManager.LoadScene("roadsigns");
        Step();
        Assert.True(RALVENIXGameConstants.isPlayingFreeDrive && Loaded("StarSpawn"));
        Collider car = Body(GameManager.gameManager.myCar.gameObject);

        into.SendMessage("OnTriggerEnter", car);
        // The gate's timing: at 0.5 seconds the Loader is in but the city is not, by 1.2 seconds
        // the city is in with the Loader still loaded, and by 2.2 seconds the Loader is gone.
        StepSeconds(0.5f);
        Assert.True(Loaded("Loader") && GameObject.Find("City") == null);
        StepSeconds(0.7f);
        Assert.True(Loaded("Loader") && GameObject.Find("City") != null);
        StepSeconds(1f);
        Assert.False(Loaded("Loader"));

        outOf.SendMessage("OnTriggerEnter", car);
        StepSeconds(1.2f);
        // Leaving must unload cityday within 1.2 seconds without leaving a Loader, and roadsigns
        // must stay the active scene.
        Assert.True(GameObject.Find("City") == null && !Loaded("cityday") && !Loaded("Loader"));
        Assert.Equal("roadsigns", SceneManager.GetActiveScene().name);
        Assert.Empty(exceptions);
    }

    [Fact]
    public void TunnelTriggersLoadTheCityOnceAndDropItTwoSecondsAfterLeaving()
    {
        Host((scene, mode) => { if (scene.name == "cityday") new GameObject("City"); });
        cam = MakeCamera();
        Collider car = Body(MakeCar("Player", Vector3.zero));
        SeamlessLevelManager entry = Make<SeamlessLevelManager>("TunnelEntry", t => t.createCity = true);
        SeamlessLevelManager exit = Make<SeamlessLevelManager>("TunnelExit", t => t.destroyCity = true);
        Step();
        // HS_TunnelPart must already be loaded once the tunnel managers start, before any trigger
        // fires.
        Assert.True(Loaded("HS_TunnelPart"));
        entry.SendMessage("OnTriggerEnter", car);
        Step();
        // A second entry must not load cityday again, which the unchanged scene count shows.
        int scenes = SceneManager.sceneCount;
        entry.SendMessage("OnTriggerEnter", car);
        Step();
        Assert.True(GameObject.Find("City") != null && SceneManager.sceneCount == scenes);

        exit.SendMessage("OnTriggerEnter", car);
        // The exit waits about two seconds: the city must still be there at 1.8 seconds and gone
        // by 2.2.
        StepSeconds(1.8f);
        Assert.True(GameObject.Find("City") != null);
        StepSeconds(0.4f);
        Assert.True(GameObject.Find("City") == null && !Loaded("cityday"));
    }

    [Fact]
    public void FadeIntoTheCityCarriesThePlayerAndCameraState()
    {
        Make<GameConstants>();
        cam = MakeCamera();
        GameObject player = MakeCar("Player", new Vector3(5f, 0f, 80f));
        player.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        player.GetComponent<Rigidbody>().velocity = new Vector3(12f, 0f, 0f);
        SeamlessLevelManager fade = Make<SeamlessLevelManager>("Fade", t => t.isFade = true);
        Step();
        // State is captured first, because the fade destroys the player when it switches to
        // cityday with scene 140 loaded.
        Vector3 camera = cam.transform.position, at = player.transform.position, velocity = player.GetComponent<Rigidbody>().velocity;
        fade.SendMessage("OnTriggerEnter", Body(player));
        Step();

        Assert.Equal("cityday", SceneManager.GetActiveScene().name);
        Assert.True(Loaded("140") && player == null);
        GameConstants kept = GameConstants.constants;
        Assert.True(kept != null && kept.keepPlayerStats);
        Assert.Equal(at, kept.playerPos);
        // The rotation is compared to 3 decimal places.
        Assert.Equal(90f, kept.playerRot.y, 3);
        Assert.Equal(velocity, kept.playerVelocity);
        Assert.Equal(camera, kept.cameraPos);
    }
}
