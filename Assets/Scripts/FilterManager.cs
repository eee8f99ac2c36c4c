/*
 * Gathers the extra components on this camera object, switches them all off, and lets other
 * scripts show one at a time through static flags. Start keeps every component except this script,
 * the built-in camera parts and the two blood components, and publishes their count as
 * FilterLenght. Setting ResetFilter makes the next Update disable all of them and enable the one
 * at index FilterUseCount. ResetAllFilter only disables them. Each flag clears itself once
 * handled.
 */
using UnityEngine;
using System.Collections.Generic;

public class FilterManager : MonoBehaviour {

    public static int FilterUseCount = -1;
    public static bool ResetFilter= false;
    public static bool ResetAllFilter = false;
    public List<Component> FilterComponent;
    public static int FilterLenght;
    public int FilterLenghtShow;
    void Start()
    {
                FilterComponent = new List<Component>();

                foreach (Component c in GetComponents<Component>())
                {
                    // c.GetComponent returns this object's component of that type, or null when
                    // there is none, so each test drops c only when it is that very component.
                    if (c != this &&
                       c != c.GetComponent<Camera>() &&
                       c != c.GetComponent<FlareLayer>() &&
                       c != c.GetComponent<GUILayer>() &&
                       c != c.GetComponent<AudioListener>() &&
                       c != c.GetComponent<Transform>() &&
                       c != c.GetComponent<CameraFilterPack_Vision_Blood>() &&
                       c != c.GetComponent<CameraFilterPack_AAA_Blood>())

                {
                            FilterComponent.Add(c);
                    }
                }
                foreach (Component c in FilterComponent)
                {
                    DisableComponents(c);
                }
    FilterLenght=FilterComponent.Count;
    FilterLenghtShow = FilterLenght;

}

    // Update is called once per frame
    void Update()
    {

        if (ResetFilter == true)
        {
            foreach (Component c in FilterComponent)
            {
                DisableComponents(c);
            }
            // Requires FilterUseCount to lie between 0 and FilterLenght - 1 whenever ResetFilter
            // is raised.
            EnableComponents(FilterComponent[FilterUseCount]);
            ResetFilter = false;
        }
        if (ResetAllFilter == true)
        {
            foreach (Component c in FilterComponent)
            {
                DisableComponents(c);
            }
            ResetAllFilter = false;
        }
    }

    /// <summary>
    /// Only Renderer, Collider and Behaviour carry an enabled switch; any other component type
    /// passes through unchanged.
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
