/*
 * Lets the player pan a large world-map RectTransform inside its canvas by dragging, and keeps the
 * map's anchored position within bounds so the canvas never shows past the map's edges. Awake
 * works out the per-axis bounds from both sizes, and SetPosition and OnDrag each clamp both axes
 * to them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldMapDragger : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
	#region Variables
	private RectTransform rect { get { return GetComponent<RectTransform>(); } }
	public Vector2 tutorialMissionPoint;
	public float xTurnLength, yTurnLength;
	public RectTransform canvasTransf;
	public Vector3 defaultPosition;

	bool inited;	// Inited?
	#endregion

	#region OnDrag
	public void Awake()
	{
		// The allowed offset per axis is half the size difference; e.g. a 3000-wide map on a
		// 1000-wide canvas gives 1000, so anchored x stays within -1000..1000.
		xTurnLength = rect.sizeDelta.x / 2 - canvasTransf.sizeDelta.x / 2;
		yTurnLength = rect.sizeDelta.y / 2 - canvasTransf.sizeDelta.y / 2;

		defaultPosition = new Vector3(xTurnLength, -yTurnLength, 0);

		inited = true;
	}

	private void OnEnable()
	{
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	public void SetPosition(Vector2 pos)
	{
		// Runs Awake itself when called before Awake, so the bounds exist before any clamping.
		if (!inited)
		{
			Awake();
		}
		// Only x comes from pos; y keeps the current local position before both axes are clamped.
		rect.anchoredPosition = new Vector3(pos.x, transform.localPosition.y, 0);
		if (rect.anchoredPosition.x < -xTurnLength)
		{
			rect.anchoredPosition = new Vector2(-xTurnLength, rect.anchoredPosition.y);
		}
		if (rect.anchoredPosition.x > xTurnLength)
		{
			rect.anchoredPosition = new Vector2(xTurnLength, rect.anchoredPosition.y);
		}
		if (rect.anchoredPosition.y < -yTurnLength)
		{
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -yTurnLength);
		}
		if (rect.anchoredPosition.y > yTurnLength)
		{
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, yTurnLength);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Dragging stays disabled until the tutorial is completed.
		if (!ConversationManager.TutorialCompleted)
			return;

		if (eventData == null)
			return;

		// Apply the delta to the position
		Vector3 currentPosition = rect.position;
		currentPosition.x += eventData.delta.x;
		currentPosition.y += eventData.delta.y;
		rect.position = new Vector3(currentPosition.x, currentPosition.y);
		// Moving in world space can change local z, so z is reset to 0 before clamping.
		rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0);

		// Clamp
		if (rect.anchoredPosition.x < -xTurnLength)
		{
			rect.anchoredPosition = new Vector2(-xTurnLength, rect.anchoredPosition.y);
		}
		if (rect.anchoredPosition.x > xTurnLength)
		{
			rect.anchoredPosition = new Vector2(xTurnLength, rect.anchoredPosition.y);
		}
		if (rect.anchoredPosition.y < -yTurnLength)
		{
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -yTurnLength);
		}
		if (rect.anchoredPosition.y > yTurnLength)
		{
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, yTurnLength);
		}

	}

	public void OnEndDrag(PointerEventData eventData)
	{
	}
	#endregion
}
