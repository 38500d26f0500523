using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AndroIOStext : MonoBehaviour {
    public List<string> iOStext = new List<string>();
	// Use this for initialization
	void Start () {
        // Runs only on the iOS player. Other platforms keep the Text's own content.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Text myText = GetComponent<Text>();
            string collector = string.Empty;
            bool first = true;
            foreach (string item in iOStext)
            {
                // Lines are joined with newlines. For example, ["A","B"] gives "A\nB" and ["","B"]
                // gives "\nB". An empty list blanks the text.
                if(!first)
                {
                    collector += "\n";
                }
                first = false;
                collector += item;
            }
            myText.text = collector;
        }
	}
}
