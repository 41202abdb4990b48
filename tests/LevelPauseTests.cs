/*
 * Drives the pause screen over a running level. PauseGame is called, one frame loads the Pause
 * scene, and Pause.pause is then used to change settings, resume, restart, or leave for the
 * settings, garage, level select and chapter screens. Each check after a button press steps a
 * frame first, so the scene changes it asks for have happened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Job 23: the pause screen over a level, its settings and where its buttons lead.</summary>
public class LevelPauseTests : LevelTest
{
    /// <summary>
    /// The step lets the Pause scene load, so Pause.pause refers to the screen just opened.
    /// </summary>
    static Pause OpenPause()
    {
        ui.PauseGame();
        Step();
        return Pause.pause;
    }

    [Fact]
    public void Pause_SetsSensitivityAndVolumesResumesAndRestarts()
    {
        Play(3);
        Pause pause = OpenPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.pausePanel.activeSelf);
        Assert.False(ui.onScreenUIPanel.activeSelf);

        // Setting a slider value only fires its listeners, so each screen handler is called
        // directly, as the scene's slider events would call it.
        pause.sensitivitySlider.value = 5f;
        pause.ChangeSensitivity();
        pause.musicSlider.value = 3f;
        pause.UpdateMusic();
        Assert.Equal(5f, PlayerPrefs.GetFloat("sensitivityFireTruck"));
        Assert.Equal("5", pause.sensitivityValueText.text);
        Assert.Equal(0.5f, gm.GetComponent<AudioSource>().volume);

        pause.Resume();
        Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ui.onScreenUIPanel.activeSelf);
        Assert.False(SceneManager.GetSceneByName("Pause").IsValid());

        GameManager before = gm;
        OpenPause().Restart();
        Pause.pause.RestartYes();
        // Two frames are stepped for the level to reload. The new GameManager differs from the one
        // held before and is waiting for its first tap.
        Step(2);
        Assert.NotEqual(before, gm);
        Assert.Equal("Level_1_3", SceneManager.GetSceneAt(SceneManager.sceneCount - 1).name);
        Assert.Equal(GameManager.AllGameStates.WAITING, gm.currentGameState);

        // Escape held for two frames must open the pause screen through UIManager without any
        // button.
        Input.SetKey(KeyCode.Escape, true);
        Step(2);
        Input.SetKey(KeyCode.Escape, false);
        Assert.True(UIManager.IsEscapePause && SceneManager.GetSceneByName("Pause").IsValid());
    }

    [Fact]
    public void Pause_SettingsGarageHomeAndTheChaptersLevelSelect()
    {
        Play(2, GameModePF.CHALLENGE);
        OpenPause().OpenSettings();
        Step();
        Assert.True(SceneManager.GetSceneByName("Settings").IsValid());
        Assert.False(SceneManager.GetSceneByName("Pause").IsValid());
        Assert.False(ui.onScreenUIPanel.activeSelf);

        // Settings replaced the Pause scene, so the pause screen is opened again before going to
        // the garage.
        OpenPause().Garage();
        Step();
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);

        // The garage left the level, so a new level is started before each further exit.
        Play(2, GameModePF.CHALLENGE);
        Pause pause = OpenPause();
        pause.LevelSelect();
        Assert.True(pause.reallyWantToQuitPanel.activeSelf);
        pause.Yes();
        Step();
        Assert.Equal("LevelSelect_Challenge", SceneManager.GetActiveScene().name);

        Play(2, GameModePF.CHALLENGE);
        pause = OpenPause();
        // Home and LevelSelect only show the quit confirmation. Yes carries out the exit and
        // clears the game mode.
        pause.Home();
        pause.Yes();
        Step();
        Assert.Equal("ChapterSelect", SceneManager.GetActiveScene().name);
        Assert.Equal(GameModePF.GAME_MODE_NONE, RALVENIXGameConstants.gameModePF);
    }
}
