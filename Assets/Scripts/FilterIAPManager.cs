/*
 * Each frame, relabels this button's child Text to "Use" once PlayerPrefs maps the parent's name
 * plus "Save" to that name, e.g. "Filter2Save" = "Filter2".
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterIAPManager : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetString(gameObject.transform.GetComponent<RectTransform>().parent.name + "Save") == gameObject.transform.GetComponent<RectTransform>().parent.name){
			gameObject.transform.GetComponent<RectTransform>().Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Use";
		}
	}
}
