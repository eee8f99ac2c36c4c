// Does the engine's part for the game: loads the first scene, Starter, builds each level's objects for
// the level's script when the game loads it, plays frames at a fixed step and taps the screen as a user
// would. It stops once House has loaded and prints the first-run save.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game headless: each loop pass sets this frame's touches, runs one frame, and stops
/// with 0 after a frame that began in House, or 1 after 100000 frames (2000 s at Step).
/// </summary>
static class Program
{
    const float Step = 0.02f;
    /// <summary>
    /// Set by Build each time a level is built, so the tap delays below count from that level's
    /// load.
    /// </summary>
    static float levelLoadedAt;

    static int Main()
    {
        // The builder must be in place before the first LoadLevel, or Starter would get no
        // objects.
        Host.SceneBuilder = Build;
        Host.LoadLevel("Starter");
        for (int frame = 0; frame < 100000; frame++)
        {
            // Read before Host.Frame, so the House check below fires only on the frame after the
            // one that loaded House.
            string level = Application.loadedLevelName;
            // Once the delay has passed, a tap is given on every frame until the level changes.
            // For example, in Story a level loaded at 3.00 s is tapped from 8.00 s on.
            bool tap = (level == "Story" && Time.time - levelLoadedAt >= 5) || (level == "Menu" && Time.time - levelLoadedAt >= 4);
            if (tap)
            {
                Console.WriteLine("{0,7:F2} s  tap on the screen", Time.time);
            }
            // Frames without a tap set an empty array, so a Began touch never carries into the
            // next frame.
            Host.SetTouches(tap ? new[] { new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began } } : new Touch[0]);
            Host.Frame(Step);
            if (level == "House")
            {
                Console.WriteLine("First-run save: SavedFirstRun {0}, MoneySave {1}, LanguageSave {2}",
                    PlayerPrefs.GetInt("SavedFirstRun"), PlayerPrefs.GetFloat("MoneySave"), PlayerPrefs.GetString("LanguageSave"));
                return 0;
            }
        }
        Console.WriteLine("House was not reached.");
        return 1;
    }

    /// <summary>
    /// Called with the level's name whenever a level loads; any name not listed gets no objects.
    /// </summary>
    static void Build(string level)
    {
        levelLoadedAt = Time.time;
        Console.WriteLine("{0,7:F2} s  level {1}", Time.time, level);
        switch (level)
        {
            case "Starter":
                var starter = new GameObject("Starter").AddComponent<StarterManager>();
                starter.Logo = new GameObject("Logo");
                starter.Headphones = new GameObject("Headphones");
                // Loading starts inactive here and in Story and GameStarter, but active in Menu
                // and House.
                starter.Loading = Hidden("Loading");
                break;
            case "Story":
                var story = new GameObject("Story").AddComponent<StoryManager>();
                story.StoryCamera = new GameObject("Story Camera");
                story.Characters = new GameObject[9];
                for (int i = 0; i < story.Characters.Length; i++)
                {
                    story.Characters[i] = new GameObject("Character " + i);
                }
                story.CharactersLights = new GameObject[6];
                for (int i = 0; i < story.CharactersLights.Length; i++)
                {
                    story.CharactersLights[i] = new GameObject("Light " + i);
                }
                // Only the first of the six lights gets a Light component (range 1); the rest are
                // bare objects.
                story.CharactersLights[0].AddComponent<Light>().range = 1;
                story.ScarySoundCry = new GameObject("Scary Sound Cry").AddComponent<AudioSource>();
                story.DeadVoice = new GameObject("Dead Voice").AddComponent<AudioSource>();
                story.Loading = Hidden("Loading");
                break;
            case "Menu":
                new GameObject("Menu").AddComponent<MenuManager>().Loading = new GameObject("Loading");
                break;
            case "GameStarter":
                new GameObject("Game Starter").AddComponent<GameStarterManager>().Loading = Hidden("Loading");
                break;
            case "House":
                // The Player tag lets FindGameObjectWithTag find this object while it is active.
                var player = new GameObject("Player") { tag = "Player" }.AddComponent<WaitLoadPlaceManager>();
                player.Loading = new GameObject("Loading");
                player.WaitLoadUI = Hidden("Wait Load UI");
                // The Text sits under the inactive Wait Load UI, so it stays out of
                // activeInHierarchy until that UI is shown.
                new GameObject("Load").AddComponent<Text>().transform.SetParent(player.WaitLoadUI.transform);
                break;
        }
    }

    /// <summary>
    /// Made inactive so AwakeAll skips it; SetActive(true) later awakes it and its children.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }
}
