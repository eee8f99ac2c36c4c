/*
 * Moves the player between scenes through tagged trigger zones and handles first-run defaults.
 * Entering a zone shows WaitLoadUI and starts that zone's counter; Update adds 2 per frame, shows
 * it as a percentage and, at 100, shows Loading and loads the matching scene, saving the player's
 * position first for most destinations. Leaving the zone hides the UI and resets that counter,
 * cancelling the move. Start writes default settings on the first run and, in City, places the
 * player near the last saved position.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitLoadPlaceManager : MonoBehaviour {
    public GameObject Loading;
    /// <summary>
    /// Mirrors the "SavedFirstRun" preference; 0 means defaults have never been written.
    /// </summary>
    int firstRun;

    public GameObject WaitLoadUI;

    /// <summary>
    /// Each destination has its own flag and counter pair: the flag is set by OnTriggerEnter, the
    /// counter advanced by Update, and both cleared by OnTriggerExit.
    /// </summary>
    bool StartWaitOntherTheWorld;
    float NumberWaiteTheOntherTheWorld;

    bool StartWaitCity;
    float NumberWaiteTheCity;

    bool StartWaitPrison;
    float NumberWaiteThePrison;

    bool StartWaitHospital;
    float NumberWaiteTheHospital;

    bool StartWaitMorgue;
    float NumberWaiteTheMorgue;

    bool StartWaitMetro;
    float NumberWaiteTheMetro;

    bool StartWaitHouse;
    float NumberWaiteTheHouse;
    // Use this for initialization
    void Start()
    {
        Loading.SetActive(false);
        // PlayerPrefs.GetInt returns 0 when the key does not exist, so a fresh install takes the
        // first-run branch.
        firstRun = PlayerPrefs.GetInt("SavedFirstRun");

        if (firstRun == 0)
        {
            // Stores the current position before any level is saved, so the position keys exist
            // from the first run.
            Save();
            firstRun = 1;
            PlayerPrefs.SetString("LanguageSave", "English");
            PlayerPrefs.SetFloat("MoneySave", 150);
            PlayerPrefs.SetInt("SavedFirstRun", firstRun);
            // These defaults also go to static fields on turnPlayer and Mobile so this session
            // uses them without reading the preferences again.
            turnPlayer.SpeedTurnPlayer = 4f;
            PlayerPrefs.SetFloat("SpeedTurnSave", turnPlayer.SpeedTurnPlayer);
            PlayerPrefs.SetFloat("SoundVolume", 0.8f);
            PlayerPrefs.SetFloat("MusicVolume", 1);
            Mobile.SaveDrivingControls = 1f;
            PlayerPrefs.SetFloat("DrivingControlsSave", Mobile.SaveDrivingControls);
        }
        // Only after "LevelSave" exceeds 1 is the saved position trusted; the player is placed 3
        // units further along Z than the stored point.
        if  (Application.loadedLevelName == "City" && PlayerPrefs.GetInt("LevelSave") > 1)
        {
            gameObject.transform.position = new Vector3 (PlayerPrefs.GetFloat("PlayerPositionX"), PlayerPrefs.GetFloat("PlayerPositionY"), PlayerPrefs.GetFloat("PlayerPositionZ") + 3);
        }
        Loading.SetActive(false);
    }

	// Update is called once per frame
	void Update () 
    {
        if (StartWaitCity)
        {
            // The counter grows per frame, not per second: it takes 50 frames to reach 100, about
            // 0.83 seconds at 60 frames per second.
            NumberWaiteTheCity += 2f;
            WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteTheCity).ToString() + "%";
            if (NumberWaiteTheCity >= 100)
            {

                // Clamping keeps the label from passing 100% on the frames before the new scene
                // replaces this one.
                NumberWaiteTheCity = 100;
                Loading.SetActive(true);
                Application.LoadLevel("City");
            }
        }
        if (StartWaitOntherTheWorld)
        {

                NumberWaiteTheOntherTheWorld += 2f;
                WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteTheOntherTheWorld).ToString() + "%";
                if (NumberWaiteTheOntherTheWorld >= 100)
                {
                    NumberWaiteTheOntherTheWorld = 100;
                    Loading.SetActive(true);
                    Save();
                    // The scene name must match the build settings entry exactly, including its
                    // spelling.
                    Application.LoadLevel("Onther The World");
                }

        }
        if (StartWaitPrison)
        {

            NumberWaiteThePrison += 2f;
            WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteThePrison).ToString() + "%";
            if (NumberWaiteThePrison >= 100)
            {
                NumberWaiteThePrison = 100;
                Loading.SetActive(true);
                Save();
                Application.LoadLevel("Prison");
            }

        }
        if (StartWaitHospital)
        {
                NumberWaiteTheHospital += 2f;
                WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteTheHospital).ToString() + "%";
                if (NumberWaiteTheHospital >= 100)
                {
                    NumberWaiteTheHospital = 100;
                    Loading.SetActive(true);
                    // Coming from Morgue the saved position is kept as it was, so a later City
                    // load restores the point saved before entering Morgue.
                    if (Application.loadedLevelName != "Morgue")
                    {
                        Save();
                    }
                    Application.LoadLevel("Hospital");
                }
            
        }
        if (StartWaitMorgue)
        {
                NumberWaiteTheMorgue += 2f;
                WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteTheMorgue).ToString() + "%";
                if (NumberWaiteTheMorgue >= 100)
                {
                    NumberWaiteTheMorgue = 100;
                    Loading.SetActive(true);
                    // City and Morgue are loaded without saving, so the stored position stays
                    // where the player last left another area.
                    Application.LoadLevel("Morgue");
                }

        }
        if (StartWaitMetro)
        {
            
            NumberWaiteTheMetro += 2f;
                WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteTheMetro).ToString() + "%";
                if (NumberWaiteTheMetro >= 100)
                {
                    NumberWaiteTheMetro = 100;
                    Loading.SetActive(true);
                    Save();
                    Application.LoadLevel("Metro");
                }
        }
        if (StartWaitHouse)
        {
                NumberWaiteTheHouse += 2f;
                WaitLoadUI.transform.Find("Load").GetComponent<Text>().text = ((int)NumberWaiteTheHouse).ToString() + "%";
                if (NumberWaiteTheHouse >= 100)
                {
                    NumberWaiteTheHouse = 100;
                    Loading.SetActive(true);
                    Save();
                    Application.LoadLevel("House");
                }

        }
    }
    /// <summary>
    /// Writes the world position of this object to three float preferences that Start and Load read
    /// back.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetFloat("PlayerPositionX", gameObject.transform.position.x);
        PlayerPrefs.SetFloat("PlayerPositionY", gameObject.transform.position.y);
        PlayerPrefs.SetFloat("PlayerPositionZ", gameObject.transform.position.z);
    }
    /// <summary>
    /// Restores the exact saved position, without the Z offset Start applies, and only when the
    /// current scene is City.
    /// </summary>
    void Load()
    {

        if (Application.loadedLevelName == "City")
        {
            gameObject.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerPositionX"), PlayerPrefs.GetFloat("PlayerPositionY"), PlayerPrefs.GetFloat("PlayerPositionZ"));
        }
    }
    /// <summary>
    /// A collider can match only one tag, but two overlapping zones would both start counting;
    /// whichever finishes first loads its scene.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "TheOntherTheWorld")
        {
            WaitLoadUI.SetActive(true);
            StartWaitOntherTheWorld = true;
        }
        if(collision.gameObject.tag == "TheCity")
        {
            WaitLoadUI.SetActive(true);
            StartWaitCity = true;
        }
        if(collision.gameObject.tag == "ThePrison")
        {
            WaitLoadUI.SetActive(true);
            StartWaitPrison = true;
        }
        if(collision.gameObject.tag == "TheHospital")
        {
            WaitLoadUI.SetActive(true);
            StartWaitHospital = true;
        }
        if(collision.gameObject.tag == "TheMorgue")
        {
            WaitLoadUI.SetActive(true);
            StartWaitMorgue = true;
        }
        if(collision.gameObject.tag == "Metro")
        {
            WaitLoadUI.SetActive(true);
            StartWaitMetro = true;
        }
        if(collision.gameObject.tag == "House")
        {
            WaitLoadUI.SetActive(true);
            StartWaitHouse = true;
        }
    }
    void OnTriggerExit(Collider collisionInfo)
    {
        // WaitLoadUI is shared by every zone, so leaving any one of them hides it even if another
        // counter is still running.
        if (collisionInfo.gameObject.tag == "TheOntherTheWorld")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteTheOntherTheWorld = 0;
            StartWaitOntherTheWorld = false;
        }
        if(collisionInfo.gameObject.tag == "TheCity")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteTheCity = 0;
            StartWaitCity = false;
        }
        if (collisionInfo.gameObject.tag == "ThePrison")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteThePrison = 0;
            StartWaitPrison = false;
        }
        if (collisionInfo.gameObject.tag == "TheHospital")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteTheHospital = 0;
            StartWaitHospital = false;
        }
        if(collisionInfo.gameObject.tag == "TheMorgue")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteTheMorgue = 0;
            StartWaitMorgue = false;
        }
        if (collisionInfo.gameObject.tag == "Metro")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteTheMetro = 0;
            StartWaitMetro = false;
        }
        if (collisionInfo.gameObject.tag == "House")
        {
            WaitLoadUI.SetActive(false);
            NumberWaiteTheHouse = 0;
            StartWaitHouse = false;
        }
    }
}
