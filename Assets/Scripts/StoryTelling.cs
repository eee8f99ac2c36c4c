/*
 * Holds back the scene until narration ends: Start resets the time scale and deactivates every
 * object in AllObject. Update waits until StorySound stops, then reactivates them, hides
 * StoryTellingObject and sets Done so this happens only once.
 */
using UnityEngine;

public class StoryTelling : MonoBehaviour {
    public AudioSource StorySound;

    public GameObject StoryTellingObject;
    public GameObject[] AllObject;

    public bool Done;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        foreach(GameObject character in AllObject)
        {
            character.active = false;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!Done)
        {
            // If the sound is not playing on the first frame, the objects appear immediately.
            if (!StorySound.isPlaying)
            {
                foreach (GameObject character in AllObject)
                {
                    character.active = true;
                }
                StoryTellingObject.SetActive(false);
                Done = true;
            }
        }
	}
}
