/*
 * Sets this object's UI Text from inspector strings by system language; only English and
 * Portuguese change it, others keep existing text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translation : MonoBehaviour {
    public string EnglishText, PortugueseText;
	// Use this for initialization
	void Start () {
		if (Application.systemLanguage == SystemLanguage.English)
        {
            GetComponent<Text>().text = EnglishText;
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            GetComponent<Text>().text = PortugueseText;
        }
	}
}
