/*
 * Shows a given string through an assigned Unity UI Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextParent : MonoBehaviour
{
    public Text Text;
    public void SetText(string str)
    {
        // Throws if Text is unassigned.
        Text.text = str;
    }
}
