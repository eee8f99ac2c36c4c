/*
 * Each frame reloads Money from the MoneySave preference, shows it in MoneyText, and resets a
 * negative saved value to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour {

	public Text MoneyText;
	public static float Money = 0;

	void Start () {
	
	}

	void Update () {
		
		Money = PlayerPrefs.GetFloat ("MoneySave");
		MoneyText.text = "Money: " + Money.ToString ();

		if (Money < 0) {

			PlayerPrefs.SetFloat ("MoneySave", 0);
		}
	}
}
