using UnityEngine;

public class GravityLana : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionExit(Collision collisionInfo)
    {

        // Flips global gravity upward; Gravity sets it back to -300 on its own exit.
        Physics.gravity = new Vector3(0, 300, 0);
    }
}
