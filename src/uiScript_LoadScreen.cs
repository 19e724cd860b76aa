/*
 * Gives the load screen a static self set in Awake; active is true only while the screen is shown
 * in the hierarchy, and Hide turns it off.
 */
using UnityEngine;

public class uiScript_LoadScreen : MonoBehaviour
{
    public static uiScript_LoadScreen self;

    public bool active
    {
        get { return gameObject.activeInHierarchy; }
    }

    void Awake()
    {
        self = this;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
