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
        starter.Loading.SetActive(false);
        return starter;
    }

    [Fact]
    public void SplashShowsLogoThenHeadphonesThenLoadsStoryOnTheFirstRunAndMenuLater()
    {
        PlayerPrefs.SetString("Reset", "Start");
        PlayerPrefs.SetInt("LevelSave", 4);
        PlayerPrefs.SetFloat("MoneySave", 80);
        PlayerPrefs.SetInt("DeathSave", 2);
        StarterManager starter = Starter();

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

        PlayUntil(5.1f);
        Assert.Equal(new[] { "Story" }, LoadedLevels);

        PlayerPrefs.SetInt("SavedFirstRun", 1);
        Starter();
        PlayUntil(10.5f);
        Assert.Equal(new[] { "Story", "Menu" }, LoadedLevels);
    }
}
