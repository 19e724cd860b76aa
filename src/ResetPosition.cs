/*
 * Moves the RectTransform back to its anchor each time the object is enabled.
 */
using UnityEngine;

public class ResetPosition : MonoBehaviour {

	void OnEnable () {
		GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
	}
}
