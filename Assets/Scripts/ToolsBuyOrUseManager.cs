using UnityEngine;
using UnityEngine.UI;

public class ToolsBuyOrUseManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This is checked every frame. The label becomes "Use" once "<parent name>ToolSave" holds
        // "<parent name>Tool", and nothing here switches it back.
        if (PlayerPrefs.GetString(gameObject.GetComponent<RectTransform>().parent.name + "ToolSave") == gameObject.GetComponent<RectTransform>().parent.name + "Tool")
        {
            gameObject.GetComponent<RectTransform>().Find("Text").GetComponent<Text>().text = "Use";
        }
	}
}
