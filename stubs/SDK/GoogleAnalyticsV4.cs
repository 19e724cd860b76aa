// Stand-in for the Google Analytics SDK's scene object: it records and prints each screen logged.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;
    public List<string> screens = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        screens.Add(title);
        Debug.Log("Analytics screen: " + title);
    }
}
