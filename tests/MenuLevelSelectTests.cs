/*
 * Checks the level lists. OpenList loads ChapterSelect, opens the challenge or the training list,
 * and returns the level buttons for star, lock and click checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuLevelSelectTests : MenuTest
{
    static SelectLevelButtons[] OpenList(bool missions)
    {
        SceneManager.LoadScene("ChapterSelect");
        Step();
        if (missions) Find<ChapterSelect>().OpenChallenge(); else Find<ChapterSelect>().OpenCityDrive();
        Step();
        // FindObjectsOfType has no fixed order, so the buttons are sorted by the names 1 to 4 that
        // the host gives them, making index 0 the button named 1.
        return UnityEngine.Object.FindObjectsOfType<SelectLevelButtons>().OrderBy(b => b.name).ToArray();
    }

    /// <summary>
    /// The host names each sprite after its field, so each slot reads as star or noStar.
    /// </summary>
    static string Stars(SelectLevelButtons b) { return b.star1.sprite.name + " " + b.star2.sprite.name + " " + b.star3.sprite.name; }

    [Fact]
    public void LevelButtonsShowTheChaptersProgressAndPlayTheClickedLevel()
    {
        // A star on Level_1_5 opens the challenge list. Level_2_1 has 2 stars, Level_2_2 is
        // unlocked but unplayed and pulses, and Level_2_3 is locked.
        PlayerPrefs.SetInt("levelstars_Level_1_5", 1);
        PlayerPrefs.SetInt("islevelunlocked_Level_2_1", 1);
        PlayerPrefs.SetInt("levelstars_Level_2_1", 2);
        PlayerPrefs.SetInt("islevelunlocked_Level_2_2", 1);
        PlayerPrefs.SetInt("levelstars_Level_1_3", 3);
        SelectLevelButtons[] levels = OpenList(true);

        Assert.Equal("star star noStar", Stars(levels[0]));
        Assert.Equal("noStar noStar noStar", Stars(levels[1]));
        Assert.Equal("pingpong", levels[1].GetComponent<Animator>().currentState);
        Assert.True(levels[1].GetComponent<Button>().interactable);
        Assert.False(levels[2].GetComponent<Button>().interactable);
        Assert.True(levels[2].locksprite.activeSelf);

        levels[1].GetComponent<Button>().onClick.Invoke();
        Assert.True(Loaded("Loading"));
        StepSeconds(0.2f);
        Assert.Equal("roadsigns", SceneManager.GetActiveScene().name);
        Assert.True(Loaded("Level_2_2"));
    }

    [Fact]
    public void TrainingListOpensLevelOneWithoutAKeyAndShowsThreeStars()
    {
        // Level 1 needs no unlock key to be playable.
        PlayerPrefs.SetInt("islevelunlocked_Level_1_2", 1);
        PlayerPrefs.SetInt("levelstars_Level_1_2", 3);
        SelectLevelButtons[] levels = OpenList(false);

        Assert.True(levels[0].GetComponent<Button>().interactable);
        Assert.False(levels[0].locksprite.activeSelf);
        Assert.Equal("star star star", Stars(levels[1]));

        levels[0].GetComponent<Button>().onClick.Invoke();
        StepSeconds(0.2f);
        Assert.Equal("Training_Ground_Day", SceneManager.GetActiveScene().name);
        Assert.True(Loaded("Level_1_1"));
    }
}
