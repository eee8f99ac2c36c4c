using UnityEngine;

public class SunManager : MonoBehaviour {

    // Update is called once per frame
    void Update()
    {
        // The turn is 0.01 degrees per frame with no deltaTime, so the sun's speed depends on
        // frame rate.
        transform.Rotate(new Vector3(0, .01f, 0));
    }
}
