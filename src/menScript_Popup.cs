using UnityEngine;
using UnityEngine.UI;

public class menScript_Popup : MonoBehaviour
{
    public Text message;
    public GameObject buttonOk, buttonsYesNo;

    /// <summary>
    /// A question shows the yes/no buttons, anything else the OK button. id and showTitle are
    /// taken but not used: the popup has no title.
    /// </summary>
    public void Show(string id, string text, bool showTitle, bool question)
    {
        message.text = text;
        buttonsYesNo.SetActive(question);
        buttonOk.SetActive(!question);
        gameObject.SetActive(true);
    }
}
