/*
 * Drives the opening scenes through the splash, story, menu and movie managers and checks, at
 * chosen playback times, which objects are shown, what PlayerPrefs hold and which levels were
 * requested. Each test builds its manager on fresh GameObjects and wires the references the
 * manager reads. It then advances time in steps so that each assertion falls just before or just
 * after a timed switch. LoadedLevels accumulates across managers within one test, so later
 * assertions list every earlier load first.
 */
using UnityEngine;
using Xunit;

public class SceneFlowTests : GameTest
{
    static StarterManager Starter()
    {
        var starter = Add<StarterManager>("Starter");
        starter.Logo = Make("Logo");
        starter.Headphones = Make("Headphones");
        starter.Loading = Make("Loading");
        // The Loading object starts inactive, so it can be checked later.
        starter.Loading.SetActive(false);
        return starter;
    }

    [Fact]
    public void SplashShowsLogoThenHeadphonesThenLoadsStoryOnTheFirstRunAndMenuLater()
    {
        // Reset is set to Start along with nonzero saves. The checks at 2.9 seconds show that the
        // starter turns it to Stop and zeroes level, money and deaths, so a first run begins with
        // empty progress.
        PlayerPrefs.SetString("Reset", "Start");
        PlayerPrefs.SetInt("LevelSave", 4);
        PlayerPrefs.SetFloat("MoneySave", 80);
        PlayerPrefs.SetInt("DeathSave", 2);
        StarterManager starter = Starter();

        // The checks at 2.9 and 3.1 seconds bracket the switch from logo to headphones at about
        // three seconds, and nothing has been loaded by then.
        PlayUntil(2.9f);
        Assert.True(starter.Logo.activeSelf);
        Assert.False(starter.Headphones.activeSelf);
        Assert.Equal("Stop", PlayerPrefs.GetString("Reset"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelSave"));
        Assert.Equal(0, PlayerPrefs.GetFloat("MoneySave"));
        Assert.Equal(0, PlayerPrefs.GetInt("DeathSave"));

        PlayUntil(3.1f);
        Assert.False(starter.Logo.activeSelf);
        Assert.True(starter.Headphones.activeSelf);
        Assert.Empty(LoadedLevels);

        // With SavedFirstRun unset, the first load is Story, about two seconds after the
        // headphones appear.
        PlayUntil(5.1f);
        Assert.Equal(new[] { "Story" }, LoadedLevels);

        // A second starter, created at 5.1 seconds with SavedFirstRun set, loads Menu instead by
        // 10.5 seconds, and Menu is listed after Story.
        PlayerPrefs.SetInt("SavedFirstRun", 1);
        Starter();
        PlayUntil(10.5f);
        Assert.Equal(new[] { "Story", "Menu" }, LoadedLevels);
    }
}

public class StoryTests : GameTest
{
    static StoryManager Story()
    {
        var story = Add<StoryManager>("Story");
        story.StoryCamera = Make("Story Camera");
        story.Characters = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            story.Characters[i] = Make("Character " + i);
        }
        story.CharactersLights = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            story.CharactersLights[i] = Make("Light " + i);
        }
        // Only the first light gets a Light component, starting at range 2, so that its growth can
        // be measured.
        story.CharactersLights[0].AddComponent<Light>().range = 2;
        story.ScarySoundCry = Add<AudioSource>("Cry");
        story.DeadVoice = Add<AudioSource>("Dead Voice");
        story.Loading = Make("Loading");
        story.Loading.SetActive(false);
        return story;
    }

    /// <summary>
    /// A destroyed entry counts as hidden. The null check is needed because Characters[0] is
    /// destroyed at about 84 seconds.
    /// </summary>
    static bool[] Shown(GameObject[] objects)
    {
        return System.Array.ConvertAll(objects, g => g != null && g.activeSelf);
    }

    [Fact]
    public void StoryGrowsTheLightHidesAndShowsTheCharactersKillsThePoliceAndATouchGoesToTheMenu()
    {
        StoryManager story = Story();
        Light light = story.CharactersLights[0].GetComponent<Light>();

        // At 26.9 seconds characters 2 to 6 are shown and the light still has range 2. By 36
        // seconds the range has grown to about 11, every character is hidden and light 1 is on.
        PlayUntil(26.9f);
        Assert.Equal(new[] { false, false, true, true, true, true, true, false, false }, Shown(story.Characters));
        Assert.Equal(2, light.range);

        PlayUntil(36);
        Assert.True(light.range > 10.5f && light.range < 11.5f);
        Assert.Equal(new[] { false, false, false, false, false, false, false, false, false }, Shown(story.Characters));
        Assert.True(story.CharactersLights[1].activeSelf);

        // By 55.1 seconds the last light is off, the cry plays, the story camera is off and
        // character 0 is shown.
        PlayUntil(55.1f);
        Assert.False(story.CharactersLights[5].activeSelf);
        Assert.True(story.ScarySoundCry.isPlaying);
        Assert.False(story.StoryCamera.activeSelf);
        Assert.True(story.Characters[0].activeSelf);

        // The checks at 83.9 and 84.2 seconds bracket the destruction of character 0. Afterwards
        // only characters 1, 7 and 8 remain shown and the dead voice plays.
        PlayUntil(83.9f);
        Assert.True(story.Characters[0] != null);
        PlayUntil(84.2f);
        Assert.True(story.Characters[0] == null);
        Assert.Equal(new[] { false, true, false, false, false, false, false, true, true }, Shown(story.Characters));
        Assert.True(story.DeadVoice.isPlaying);
        Assert.Empty(LoadedLevels);

        // A touch in the Began phase loads Menu within one frame.
        Host.SetTouches(new Touch { phase = TouchPhase.Began });
        Frames(1);
        Assert.Equal(new[] { "Menu" }, LoadedLevels);
    }

    [Fact]
    public void StoryGoesToTheMenuByItselfAfter500Seconds()
    {
        // Without any touch, the story loads Menu on its own between 499.9 and 500.1 seconds.
        Story();
        PlayUntil(499.9f);
        Assert.Empty(LoadedLevels);
        PlayUntil(500.1f);
        Assert.Equal(new[] { "Menu" }, LoadedLevels);
    }

    [Fact]
    public void StoryTellingHidesEverythingWhileTheStoryIsToldAndShowsItOnceAfter()
    {
        var telling = Add<StoryTelling>("Story Telling");
        telling.StorySound = Add<AudioSource>("Story Sound");
        telling.StorySound.Play();
        telling.StoryTellingObject = Make("Teller");
        telling.AllObject = new[] { Make("House"), Make("Car") };

        // While StorySound plays, both objects in AllObject stay hidden and the teller stays
        // shown, even after 50 frames.
        Frames(50);
        Assert.Equal(new[] { false, false }, Shown(telling.AllObject));
        Assert.True(telling.StoryTellingObject.activeSelf);

        telling.StorySound.Stop();
        Frames(1);
        Assert.Equal(new[] { true, true }, Shown(telling.AllObject));
        Assert.False(telling.StoryTellingObject.activeSelf);

        // Showing happens once after the sound stops, so an object hidden again afterwards stays
        // hidden.
        telling.AllObject[0].SetActive(false);
        Frames(1);
        Assert.False(telling.AllObject[0].activeSelf);
    }
}

public class MenuAndMovieTests : GameTest
{
    [Theory]
    [InlineData(0, "GameStarter")]
    [InlineData(1, "City")]
    [InlineData(2, "Prison")]
    [InlineData(3, "City")]
    [InlineData(4, "Metro")]
    [InlineData(5, "City")]
    [InlineData(6, "Hospital")]
    [InlineData(7, "GameEnd")]
    [InlineData(9, "City")]
    public void MenuWaitsThreeAndAHalfSecondsThenATouchLoadsTheSavedLevel(int levelSave, string level)
    {
        // The table maps LevelSave to a scene: 0 to GameStarter, 2 to Prison, 4 to Metro, 6 to
        // Hospital, 7 to GameEnd, and the odd values 1, 3, 5 and 9 to City. The touch is already
        // present before 3.5 seconds, yet nothing loads and Loading stays off until then.
        PlayerPrefs.SetInt("LevelSave", levelSave);
        var menu = Add<MenuManager>("Menu");
        menu.Loading = Make("Loading");
        Host.SetTouches(new Touch { phase = TouchPhase.Began });

        PlayUntil(3.4f);
        Assert.Empty(LoadedLevels);
        Assert.False(menu.Loading.activeSelf);

        PlayUntil(3.6f);
        Assert.Equal(new[] { level }, LoadedLevels);
    }

    [Fact]
    public void MenuLoadsNothingWithoutATouch()
    {
        // With no touch at all there is no load, even at 20 seconds.
        Add<MenuManager>("Menu").Loading = Make("Loading");
        PlayUntil(20);
        Assert.Empty(LoadedLevels);
    }

    [Fact]
    public void IntroMovieThenHouseAndEndingMovieThenTheNextLevelInTheCity()
    {
        // GameStarterManager plays its movie and loads House at about ten seconds. GameEndManager,
        // added at 10.1 seconds, plays its movie, raises LevelSave from 7 to 8 and loads City by
        // 20.1 seconds.
        PlayerPrefs.SetInt("LevelSave", 7);
        Add<GameStarterManager>("Game Starter").Loading = Make("Loading");
        PlayUntil(9.9f);
        Assert.Empty(LoadedLevels);
        PlayUntil(10.1f);
        Assert.Equal(new[] { "House" }, LoadedLevels);
        Assert.Contains("Playing movie Game Starter.mp4", Log);

        Add<GameEndManager>("Game End").Loading = Make("Loading");
        PlayUntil(20.1f);
        Assert.Equal(new[] { "House", "City" }, LoadedLevels);
        Assert.Contains("Playing movie Game End.mp4", Log);
        Assert.Equal(8, PlayerPrefs.GetInt("LevelSave"));
    }
}
