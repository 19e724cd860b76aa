using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a UI image's alpha up to fadeValue and back to zero, and deactivates the object once it is
/// fully hidden.
/// </summary>
public class uiFader : MonoBehaviour
{
    public Image image;//! Fader image
    public float fadeSpeed = 1f;    // How fast the object will fade
    public float fadeValue = 0.5f;  // How light the object will be while faded
    bool fadingIn;
    bool fadingOut;
    public float Value;

    // Show the fader
    public void Show()
    {
        // Calling Show again while a fade-in runs does not restart it.
        if (!fadingIn)
        {
            StopAllCoroutines();
            gameObject.SetActive(true);
            StartCoroutine(FadeIn());
        }
    }

    // Hide the fader
    public void Hide()
    {
        if (!fadingOut)
        {
            StopAllCoroutines();
            gameObject.SetActive(true);
            StartCoroutine(FadeOut());
        }
    }

    // Fade the object in
    IEnumerator FadeIn()
    {
        fadingIn = true;
        fadingOut = false;
        // A fade-in always starts from fully transparent, not from the current alpha.
        float value = 0f;
        while (value != fadeValue)
        {
            // MoveTowards lands exactly on the target, so the != test ends the loop. With
            // fadeSpeed 1, reaching 0.5 takes half a second.
            value = Mathf.MoveTowards(value, fadeValue, Time.deltaTime * fadeSpeed);
            image.color = new Color(image.color.r, image.color.g, image.color.b, value);
            yield return null;
        }
    }

    // Fade the object out
    public IEnumerator FadeOut()
    {
        fadingIn = false;
        fadingOut = true;
        float value = image.color.a;
        while (value != 0)
        {
            value = Mathf.MoveTowards(value, 0, Time.deltaTime * fadeSpeed);
            image.color = new Color(image.color.r, image.color.g, image.color.b, value);
            yield return null;
        }
        // The object is deactivated only after alpha reaches zero. fadingOut is cleared afterwards
        // so a later Hide can run.
        gameObject.SetActive(false);
        fadingOut = false;
    }
}
