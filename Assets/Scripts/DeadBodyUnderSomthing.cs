/*
 * Plays one of two idle clips, chosen once in Start, every frame. It plays its sound only while
 * the player is within 5 units, stops it when farther, and pauses it while Mobile.MobileActive is
 * true.
 */
using UnityEngine;

public class DeadBodyUnderSomthing : MonoBehaviour
{

	public GameObject Player;
  
	Animation Anim;

	int RandomAnim;

	public float CloseEachOther;

	public AudioSource EnemyFollowSound;
	
	void Start ()
	{
		Player = GameObject.FindGameObjectWithTag ("Player");
		Anim = this.gameObject.GetComponent<Animation> ();
		RandomAnim = Random.Range (0, 2);
	}
	
	
	void Update ()
	{
		if (RandomAnim == 0)
			Anim.Play ("Idle");

		if (RandomAnim == 1)
			Anim.Play ("Idle_other");

		CloseEachOther = Vector3.Distance (this.gameObject.transform.position, Player.transform.position);
		
		if (CloseEachOther <= 5) {
			
			if (EnemyFollowSound.isPlaying == false)
				EnemyFollowSound.Play ();
		
		} else
			EnemyFollowSound.Stop ();

		if (Mobile.MobileActive == true)
			EnemyFollowSound.Pause ();
	}
}
