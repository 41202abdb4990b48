using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests : GameTest
{
    [Fact]
    public void StartupManagersKeepOneInstanceAcrossSceneLoads()
    {
        var audio = Make<AudioManager>();
        var profile = Make<Profile>();
        Step();
        var laterAudio = Make<AudioManager>();
        var laterProfile = Make<Profile>();
        Step();
        SceneManager.LoadScene("ChapterSelect");
        Step();

        Assert.True(audio != null && profile != null);
        Assert.True(laterAudio == null && laterProfile == null);
        Assert.Same(audio, AudioManager.aud);
        Assert.Same(profile, Profile.profile);
    }
}
