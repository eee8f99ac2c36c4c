/*
 * Each frame, sets the child Text label to "Use" once PlayerPrefs holds the parent's name under
 * the key parent name plus "Save".
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterBuyOrUseManager : MonoBehaviour {

	void Start () {
	
	}

	void Update ()
    {
        if (PlayerPrefs.GetString(GetComponent<RectTransform>().parent.name + "Save") == GetComponent<RectTransform>().parent.name)
        {
            GetComponent<RectTransform>().Find("Text").GetComponent<Text>().text = "Use";
        }
	}
}
