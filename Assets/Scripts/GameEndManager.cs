/*
 * After about ten seconds of game time, plays the end movie, shows Loading, adds one to the saved
 * level and loads City.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndManager : MonoBehaviour
{

    public GameObject Loading;

    bool Loaded;

    public float Number;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        Number += 1 * Time.deltaTime;
        if (Number >= 10)
        {
            Handheld.PlayFullScreenMovie("Game End.mp4", Color.black, FullScreenMovieControlMode.Hidden);
            // Loaded limits the level increment and load to a single frame, so LevelSave 3 becomes
            // 4, not 5.
            if (!Loaded)
            {
                Loading.SetActive(true);
                PlayerPrefs.SetInt("LevelSave", PlayerPrefs.GetInt("LevelSave") + 1);
                Application.LoadLevel("City");
                Loaded = true;
            }
        }
    }
}
