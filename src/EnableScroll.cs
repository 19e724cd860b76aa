/*
 * Turns the ScrollRect on this GameObject on or off, meant for UI event calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnableScroll : MonoBehaviour
{

	public void Enable()
	{
		this.GetComponent<ScrollRect>().enabled = true;
	}

	public void Disable()
	{
		this.GetComponent<ScrollRect>().enabled = false;
	}
}
