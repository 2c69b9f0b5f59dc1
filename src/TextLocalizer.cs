/*
 * On start, replaces the attached Text with englishText when the system language is not Japanese.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizer : MonoBehaviour
{
    [Multiline]
    public string englishText;
    public int englishFontSize;

	// Use this for initialization
    void Start ()
    {

        Text myText = GetComponent<Text>();

        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            myText.text = englishText;

            // A size of 0 keeps the font size already set on the Text.
            if (englishFontSize != 0)
            {
                myText.fontSize = englishFontSize;
            }
        }

	    
	}
	
}
