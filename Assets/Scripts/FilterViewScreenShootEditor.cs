/*
 * Captures one screenshot per extra camera component, at one per second, so each can be seen
 * alone. Start collects and disables every component except this script, the built-in camera parts
 * and the vision blood component. Every second, Update disables the whole list, enables the entry
 * at ViewNumber and saves the frame as a numbered PNG under Icon/Filter View Photo in the
 * project's data folder.
 */
using UnityEngine;
using System.Collections.Generic;

public class FilterViewScreenShootEditor : MonoBehaviour {
    public List<Component> FilterComponent;
    public static int FilterLenght;
    public int FilterLenghtShow;
    public float StartView;
    public int ViewNumber;
    public int NumberOfScreenshoot;
    int IndexNumber;

	// Use this for initialization
	void Start ()
    {
        FilterComponent = new List<Component>();

        foreach (Component c in GetComponents<Component>())
        {
            if (c != this &&
               c != c.GetComponent<Camera>() &&
               c != c.GetComponent<FlareLayer>() &&
               c != c.GetComponent<GUILayer>() &&
               c != c.GetComponent<AudioListener>() &&
               c != c.GetComponent<Transform>() &&
               c != c.GetComponent<CameraFilterPack_Vision_Blood>())
            {
                FilterComponent.Add(c);
            }
        }
        foreach (Component c in FilterComponent)
        {
            DisableComponents(c);
        }
        FilterLenght = FilterComponent.Count;
        FilterLenghtShow = FilterLenght;

    }

	// Update is called once per frame
	void Update ()
    {
        // Seconds since the last step; each step resets it, giving one view per second.
        StartView += 1 * Time.deltaTime;
        if (StartView >= 1)
        {
            // Incremented before the capture, so files start at 1.png and each file number equals
            // ViewNumber + 1.
            NumberOfScreenshoot++;
            foreach (Component c in FilterComponent)
            {
                DisableComponents(c);
            }
            // Once ViewNumber passes the last entry, steps continue but only disable everything,
            // and no further files are written.
            if (ViewNumber < FilterComponent.Count)
            {
                EnableComponents(FilterComponent[ViewNumber]);
                Application.CaptureScreenshot(Application.dataPath + "/Icon/Filter View Photo/" + NumberOfScreenshoot.ToString() + ".png");
            }
            ViewNumber++;
            StartView = 0;
        }
    }
    /// <summary>
    /// Only Renderer, Collider and Behaviour can be toggled through enabled; other types stay as
    /// they are.
    /// </summary>
    private void DisableComponents(Component component)
    {
        if (component is Renderer)
        {
            (component as Renderer).enabled = false;
        }
        else if (component is Collider)
        {
            (component as Collider).enabled = false;
        }
        else if (component is Behaviour)
        {
            (component as Behaviour).enabled = false;
        }
    }

    void EnableComponents(Component component)
    {
        if (component is Renderer)
        {
            (component as Renderer).enabled = true;
        }
        else if (component is Collider)
        {
            (component as Collider).enabled = true;
        }
        else if (component is Behaviour)
        {
            (component as Behaviour).enabled = true;
        }
    }
}
