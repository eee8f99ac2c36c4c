/*
 * Drives WaitLoadPlaceManager through simulated levels, frames and trigger contacts, then reads
 * back what it writes to PlayerPrefs and which levels get loaded. Player builds a new player, with
 * its Loading object, a hidden wait panel and the Text showing the load percentage, after a level
 * is loaded, so the script starts in that level. Each frame counts 2 percent, so Frames(n) stands
 * for n steps of 2.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlacesTests : GameTest
{
    WaitLoadPlaceManager player;
    Text load;

    void Player(Vector3 position)
    {
        player = Make("Player", "Player").AddComponent<WaitLoadPlaceManager>();
        player.transform.position = position;
        player.Loading = Make("Loading");
        player.WaitLoadUI = Make("Wait Load UI");
        player.WaitLoadUI.SetActive(false);
        load = Add<Text>("Load");
        load.transform.SetParent(player.WaitLoadUI.transform);
    }

    /// <summary>
    /// PlayerPrefs.GetFloat gives 0 for a key never set, which the theory relies on for places that
    /// store no position.
    /// </summary>
    static Vector3 SavedPosition()
    {
        return new Vector3(PlayerPrefs.GetFloat("PlayerPositionX"), PlayerPrefs.GetFloat("PlayerPositionY"), PlayerPrefs.GetFloat("PlayerPositionZ"));
    }

    [Fact]
    public void TheFirstRunSavesTheStartingValuesAndTheCityPutsThePlayerBackAtItsSavedPlace()
    {
        Host.LoadLevel("House");
        Player(new Vector3(1, 2, 3));
        Frames(1);
        Assert.Equal(new Vector3(1, 2, 3), SavedPosition());
        Assert.Equal(1, PlayerPrefs.GetInt("SavedFirstRun"));
        Assert.Equal("English", PlayerPrefs.GetString("LanguageSave"));
        Assert.Equal(150, PlayerPrefs.GetFloat("MoneySave"));
        Assert.Equal(4, PlayerPrefs.GetFloat("SpeedTurnSave"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(1, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(1, PlayerPrefs.GetFloat("DrivingControlsSave"));
        Assert.False(player.Loading.activeSelf);

        PlayerPrefs.SetFloat("MoneySave", 90);
        PlayerPrefs.SetInt("LevelSave", 2);
        Host.LoadLevel("City");
        Player(new Vector3(50, 0, 50));
        Frames(1);
        // The City start is the saved (1, 2, 3) moved 3 along z. MoneySave stays 90 because
        // SavedFirstRun is already 1, so the starting values are not written again.
        Assert.Equal(new Vector3(1, 2, 6), player.transform.position);
        Assert.Equal(90, PlayerPrefs.GetFloat("MoneySave"));
    }

    [Fact]
    public void APlaceCountsTwoPercentAFrameThenSavesThePositionAndLoadsIt()
    {
        PlayerPrefs.SetInt("SavedFirstRun", 1);
        Host.LoadLevel("City");
        Player(new Vector3(7, 0, 9));
        GameObject prison = Make("Prison Door", "ThePrison");
        Frames(1);

        Host.Trigger(player.gameObject, prison, Contact.Enter);
        Assert.True(player.WaitLoadUI.activeSelf);
        // Ten frames at 2 percent show 20%. After leaving, one more frame leaves the text held
        // rather than counting on.
        Frames(10);
        Assert.Equal("20%", load.text);
        Host.Trigger(player.gameObject, prison, Contact.Exit);
        Assert.False(player.WaitLoadUI.activeSelf);
        Frames(1);
        Assert.Equal("20%", load.text);

        Host.Trigger(player.gameObject, prison, Contact.Enter);
        // Coming back counts again from zero: 49 frames give 98%, not 20 + 98, and nothing is
        // loaded yet.
        Frames(49);
        Assert.Equal("98%", load.text);
        Assert.Equal(new[] { "City" }, LoadedLevels);
        // The position moves just before the last frame, and the saved value then matches it, so
        // the position is taken when the level loads, not on entering.
        player.transform.position = new Vector3(8, 0, 9);
        Frames(1);
        Assert.Equal("100%", load.text);
        Assert.Equal(new[] { "City", "Prison" }, LoadedLevels);
        Assert.Equal(new Vector3(8, 0, 9), SavedPosition());
    }

    [Theory]
    [InlineData("City", "TheOntherTheWorld", "Onther The World", true)]
    [InlineData("Prison", "TheCity", "City", false)]
    [InlineData("City", "TheHospital", "Hospital", true)]
    [InlineData("Morgue", "TheHospital", "Hospital", false)]
    [InlineData("Hospital", "TheMorgue", "Morgue", false)]
    [InlineData("City", "Metro", "Metro", true)]
    [InlineData("City", "House", "House", true)]
    public void EachPlaceLoadsItsLevelAndSavesThePositionOnlyWhereTheCodeSavesIt(string from, string tag, string level, bool saves)
    {
        PlayerPrefs.SetInt("SavedFirstRun", 1);
        Host.LoadLevel(from);
        Player(new Vector3(4, 5, 6));
        Frames(1);
        Host.Trigger(player.gameObject, Make("Door", tag), Contact.Enter);
        // Fifty frames reach 100% and load the place. LoadedLevels starts with the level loaded by
        // hand.
        Frames(50);
        Assert.Equal(new[] { from, level }, LoadedLevels);
        Assert.Equal(saves ? new Vector3(4, 5, 6) : Vector3.zero, SavedPosition());
    }
}
