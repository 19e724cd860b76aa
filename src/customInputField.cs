using UnityEngine.UI;
using UnityEngine;

public class customInputField : MonoBehaviour
{
	public bool PasswordField;
	public Text field;
	public string defaultText;

	TouchScreenKeyboard keyboard;

	public void BeginWriting()
	{
		// Hides the text strip shown above the native keyboard. PasswordField selects secure
		// entry.
		TouchScreenKeyboard.hideInput = true;
		keyboard = TouchScreenKeyboard.Open( field.text, TouchScreenKeyboardType.Default, false, false, PasswordField, false, defaultText );
	}

	private void Update()
	{
		// What is typed on the native keyboard reaches the field each frame.
		if (keyboard != null)
			field.text = keyboard.text;
	}
}
