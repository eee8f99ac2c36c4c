/*
 * Shows the CarEnterButtom object while this body touches a Car-tagged collider; it starts hidden
 * and is hidden again when contact ends.
 */
using UnityEngine;

public class PlayerOtherSystemManager : MonoBehaviour {

	public GameObject CarEnterButtom;

	void Start () {
	
		CarEnterButtom.SetActive (false);
	}

	void Update () {
	
	}


	void OnCollisionEnter(Collision Other){ 

		if (Other.gameObject.tag == "Car") { 
		
			CarEnterButtom.SetActive (true);
		}

	}

	void OnCollisionStay(Collision Other){ 
	
		if (Other.gameObject.tag == "Car") { 
		
			CarEnterButtom.SetActive (true);
		}

	}

	void OnCollisionExit(Collision Other){ 
	
		if (Other.gameObject.tag == "Car") { 
		
			CarEnterButtom.SetActive (false);
		}

	}
}
