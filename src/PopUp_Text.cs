/*
 * Popup that puts the given text in its label, then shows itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp_Text : MonoBehaviour
{
    public Text label;

    public void Show(string text)
    {
        label.text = text;
        gameObject.SetActive(true);
    }
}
