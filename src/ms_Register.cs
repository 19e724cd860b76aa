/*
 * Shows the register button only while the login text is longer than two characters, checked every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ms_Register : MonoBehaviour {
    public Text loginStr;
    public GameObject UIB_Register;

    // Update is called once per frame
    void Update () {
	    if (loginStr.text.Length > 2)
        {
            UIB_Register.SetActive(true);
        }
        else
        {
            UIB_Register.SetActive(false);
        }
	}
}
