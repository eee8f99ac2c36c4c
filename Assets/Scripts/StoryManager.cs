/*
 * Runs a timed cutscene. Per-second counters first grow a light until a group of characters is
 * hidden. A scare follows: lights go out, a cry plays, the story camera turns off and
 * Characters[0] appears; 29 seconds later that object is destroyed, three others are shown and a
 * voice plays. Update advances the counters and phase flags, and RecheckLoading carries out the
 * scare when Update raises ReCheck. The scene returns to the Menu level after 500 seconds or on
 * any touch.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour {
    public GameObject StoryCamera;

    public GameObject[] Characters;
    public GameObject[] CharactersLights;

    public float NumberStart;
    public float NumberEndTimeSkip;

    public bool ReCheck;
    public bool LightGoUp;
    public bool LightGoUpEnd;

    public bool DestoryCharacter;

    public float TimeStartDying;
    public bool PoliceStartDying;

    public AudioSource ScarySoundCry;
    public AudioSource DeadVoice;

    public GameObject Loading;
    void Start()
    {
        // Hides the objects that only appear during or after the scare; Characters needs at least
        // nine entries and CharactersLights at least six.
        Characters[0].SetActive(false);
        Characters[1].SetActive(false);
        Characters[7].SetActive(false);
        Characters[8].SetActive(false);
    }
	void Update () 
    {
        // Both counters are in seconds because each frame adds Time.deltaTime; they start from
        // their Inspector values.
        NumberStart += 1f * Time.deltaTime;
        NumberEndTimeSkip += 1f * Time.deltaTime;

        if (NumberStart >= 27f)
        {
            LightGoUp = true;
        }
        // This check runs before the light block, so a ReCheck raised there is handled on the
        // following frame.
        if (ReCheck)
        {
            RecheckLoading();
            ReCheck = false;
        }
        if (LightGoUp)
        {
            // The range grows about one unit per second, so a light starting at range 4 reaches 10
            // after about 6 seconds; characters 2 to 6 are hidden every frame from then on until
            // the 55 second mark.
            CharactersLights[0].GetComponent<Light>().range += Time.deltaTime;
            if (CharactersLights[0].GetComponent<Light>().range >= 10)
            {
                Characters[2].SetActive(false);
                Characters[3].SetActive(false);
                Characters[4].SetActive(false);
                Characters[5].SetActive(false);
                Characters[6].SetActive(false);
                if ( NumberStart >= 55)
                {
                    LightGoUpEnd = true;
                    ReCheck = true;
                    LightGoUp = false;
                    // Pushing the counter far below 27 keeps the first test in Update from setting
                    // LightGoUp again for about a million seconds.
                    NumberStart = -1000000;
                }
            }
        }

        if (PoliceStartDying)
        {
            TimeStartDying += 1f * Time.deltaTime;
            if (TimeStartDying >= 29)
            {
                Destroy(Characters[0]);
                Characters[1].SetActive(true);
                Characters[7].SetActive(true);
                Characters[8].SetActive(true);
                if (!DeadVoice.isPlaying)
                {
                    DeadVoice.Play();
                }
                PoliceStartDying = false;
                // Once PoliceStartDying is false this counter stops advancing, so the destroy step
                // runs once.
                TimeStartDying = -100000;
            }
        }
        if (NumberEndTimeSkip >= 500)
        {
            Loading.SetActive(true);
            Application.LoadLevel("Menu");
        }
        // Any touch, even during the scare, goes straight to the menu.
        if ( Input.touchCount > 0)
        {
            Loading.SetActive(true);
            Application.LoadLevel("Menu");
        }
    }
    void RecheckLoading()
    {
        // LightGoUpEnd is turned into DestoryCharacter here, so the block below runs in the same
        // call and clears both flags, making the scare run once.
        if (LightGoUpEnd)
        {
            DestoryCharacter = true;
            LightGoUpEnd = false;
        }
        if(DestoryCharacter)
        {
            CharactersLights[1].SetActive(false);
            CharactersLights[2].SetActive(false);
            CharactersLights[3].SetActive(false);
            CharactersLights[4].SetActive(false);
            CharactersLights[5].SetActive(false);
            if (!ScarySoundCry.isPlaying)
            {
                ScarySoundCry.Play();
            }
            StoryCamera.SetActive(false);
            Characters[0].SetActive(true);
            PoliceStartDying = true;
            LightGoUpEnd = false;
            DestoryCharacter = false;
        }
        ReCheck = false;
    }
}
