/*
 * Moves this UI element under the object tagged "MessageBox" on its first Update, turns it 90
 * degrees, then caps its scale every frame.
 */
using UnityEngine;

public class MessageBoxFinder : MonoBehaviour {

    RectTransform Parent;
    bool ParentFind;
	
	void Update ()
    {
        if (!ParentFind)
        {
            // If no object has the tag, this throws before ParentFind is set, so the search
            // repeats next frame.
            Parent = GameObject.FindGameObjectWithTag("MessageBox").GetComponent<RectTransform>();
            this.gameObject.GetComponent<RectTransform>().SetParent(Parent);
            this.gameObject.GetComponent<RectTransform>().Rotate(0,0,90);
            ParentFind = true;
        }
        // スケール
        if (this.gameObject.GetComponent<RectTransform>().localScale.z > 1f)
        {
            // A z scale above 1 resets all three axes to 1.
            this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
