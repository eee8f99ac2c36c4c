/*
 * Copies whether this body is touching any collider into turnPlayer.StartJump while time runs,
 * clears the animator's StartJump flag during contact, and sets world gravity to (0,-300,0) when
 * contact ends. Trigger overlaps with objects tagged for levels 4 and 6 raise static warning
 * flags, but only while LevelSave equals that level.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
    bool IsGrounded;

    public static bool Level4ObjectsWarning = false;

    public static bool Level6ObjectsWarning;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While time is paused, StartJump keeps whatever value it had.
        if(Time.timeScale > 0)
        {
            if (IsGrounded)
            {
                turnPlayer.StartJump = true;
            }
            if (!IsGrounded)
            {
                turnPlayer.StartJump = false;
            }
        }
        
    }

    void OnTriggerStay(Collider collisionInfo)
    {
        if (PlayerPrefs.GetInt("LevelSave") == 4 &&
          collisionInfo.gameObject.tag == "Level 4 Objects")
        {
            Level4ObjectsWarning = true;
        }

        if (PlayerPrefs.GetInt("LevelSave") == 6 &&
          collisionInfo.gameObject.tag == "Level 6 Objects")
        {
            Level6ObjectsWarning = true;
        }
    }


    void OnCollisionStay(Collision collisionInfo)
    {
        if (Time.timeScale > 0)
        {
            turnPlayer.StartJump = true;
            turnPlayer.PlayerAnimator2.SetBool("StartJump", false);
            IsGrounded = true;
            
        }
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        if (Time.timeScale > 0)
        {
            // Physics.gravity is global, so this changes the pull on every rigidbody in the scene,
            // not just this one.
            Physics.gravity = new Vector3(0, -300, 0);
            turnPlayer.StartJump = false;
            IsGrounded = false;

        }
    }
}
