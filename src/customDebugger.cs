/*
 * Offers static Log methods that write to the Unity console only in debug builds; Awake stores the
 * instance in a static field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class customDebugger : MonoBehaviour
{
    public bool active;
    public Text label;
    public List<string> all_msg = new List<string>();

    static customDebugger self;

    private void Awake()
    {
        self = this;
    }

    public static void Log(string m) { Log(m, Color.white); }
    public static void Log(string m, Color c)
    {
		if(Debug.isDebugBuild)
			Debug.Log(m);
    }

    public void UpdateLog()
    {
    }
}
