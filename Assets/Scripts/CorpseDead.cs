/*
 * Animates a stationary enemy body and its proximity sound: Start picks one of two clips, Update
 * replays it every frame, and a follow sound plays only while the player is within five units.
 */
using UnityEngine;

public class CorpseDead : MonoBehaviour {
    public GameObject Player;
    private Animation Anim;
    private int RandomAnim;
    public float CloseEachOther;
    public AudioSource EnemyFollowSound;
    void Start ()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Anim = gameObject.GetComponent<Animation>();
        // Integer Random.Range excludes the upper bound, so this is 0 (Dead) or 1 (shout).
        RandomAnim = Random.Range(0, 2);
    }

    void Update ()
    {
        if (RandomAnim == 0)
        {
            Anim.Play("Dead");
        }
        if (RandomAnim == 1)
        {
            Anim.Play("shout");
        }

        CloseEachOther = Vector3.Distance(gameObject.transform.position, Player.transform.position);
        if (CloseEachOther <= 5)
        {
            if (!EnemyFollowSound.isPlaying)
            {
                EnemyFollowSound.Play();
            }
        }
        else
        {
            EnemyFollowSound.Stop();
        }
        if (Mobile.MobileActive == true)
        {
            EnemyFollowSound.Pause();
        }
    }
}
