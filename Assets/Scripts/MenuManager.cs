/*
 * Holds a startup screen for at least 3.5 seconds, then loads a scene on the first touch. The
 * scene depends on the saved "LevelSave" integer. NumberWaite counts the first 3 seconds, and
 * NumberLoading then counts another half second before touches are read.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    public GameObject Loading;
    public float NumberWaite;
    public float NumberLoading;

    // Use this for initialization
    void Start()
    {
        // Timers use the scaled Time.deltaTime, so a time scale of 0 left over from a pause would
        // keep them from ever advancing.
        Time.timeScale = 1f;
        Loading.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        NumberWaite += 1f * Time.deltaTime;
        if (NumberWaite >= 3f)
        {
            NumberLoading += Time.deltaTime;

            // For example, a touch at 3.2 seconds is ignored, while a touch at 3.6 seconds passes.
            if (NumberLoading >= 0.5f && Input.touchCount > 0)
            {
                Loading.SetActive(true);
                
                // Values 1, 3, 5 and 8 or more load City, and each other value from 0 to 7 has its
                // own scene. A negative value matches no branch, so only the loading object
                // appears.
                if (PlayerPrefs.GetInt("LevelSave") == 0)
                    Application.LoadLevel("GameStarter");
                if (PlayerPrefs.GetInt("LevelSave") == 1)
                    Application.LoadLevel("City");
                if (PlayerPrefs.GetInt("LevelSave") == 2)
                    Application.LoadLevel("Prison");
                if (PlayerPrefs.GetInt("LevelSave") == 3)
                    Application.LoadLevel("City");
                if (PlayerPrefs.GetInt("LevelSave") == 4)
                    Application.LoadLevel("Metro");
                if (PlayerPrefs.GetInt("LevelSave") == 5)
                    Application.LoadLevel("City");
                if (PlayerPrefs.GetInt("LevelSave") == 6)
                    Application.LoadLevel("Hospital");
                if (PlayerPrefs.GetInt("LevelSave") == 7)
                    Application.LoadLevel("GameEnd");
                if (PlayerPrefs.GetInt("LevelSave") >= 8)
                    Application.LoadLevel("City");
            }
        }
    }
}
