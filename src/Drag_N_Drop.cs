/*
 * Lets a unit icon be dragged. When a drag begins, a shared floating image taken from the parent
 * CharactersScreen takes the icon's sprite and follows the pointer, while the source slot shows an
 * empty-slot sprite. When the drag ends, the image is hidden and the sprite restored. Static
 * fields share the drag with Dropper: dropped is reset at begin and read at end. Slots holding no
 * unit ignore all three events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Drag_N_Drop: MonoBehaviour, IBeginDragHandler, IDragHandler,IEndDragHandler
{
  
    public static GameObject itemBeingDragged;
    public static Vector3 startPostition;
    /// <summary>
    /// The slot's idForInventory when dragging from a team slot, or -1 when dragging from
    /// elsewhere.
    /// </summary>
    public static int CurrentUsingTeamPosition;


    public GameObject dragbleUnit;

    public bool isTeamSlot;

    private RectTransform dragbleUnitRect;
    private UnitSelecting _unitSelecting;
    private Image _icon;
    private Sprite _currentSprite;
    private Sprite _freeSprite;


    public Camera mcamera;



    void  Start()
    {
        this.mcamera = Camera.main;
        // Requires a CharactersScreen above this object; all slots share its single floating
        // image.
        this.dragbleUnit = this.transform.GetComponentInParent<CharactersScreen>().dragbleUnit;
        this._unitSelecting = this.GetComponent<UnitSelecting>();
      
        this._icon = this.gameObject.GetComponent<Image>();
        this._freeSprite = Resources.Load<Sprite>("Monsters/Icon_EmptySlots");
    }


    public void  OnBeginDrag(PointerEventData eventData)
    {
        if (this._unitSelecting.unit == null)
        {
            return;
        }
        // Reset so that a drop from an earlier drag is not counted for this one.
        Dropper.dropped = false;
        Drag_N_Drop.itemBeingDragged = base.gameObject;
        Drag_N_Drop.startPostition = transform.position;
        // Turning off raycast blocking on the slot and the floating image lets the pointer hit
        // whatever lies underneath, so a drop target there can receive the drop.
        this.GetComponent<CanvasGroup>().blocksRaycasts = false;
        this.dragbleUnitRect = this.dragbleUnit.GetComponent<RectTransform>();
        this.dragbleUnit.GetComponent<Image>().sprite = this._icon.sprite;
        this.dragbleUnit.SetActive(true);
       
        
        this.dragbleUnit.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The real sprite is kept here and put back in OnEndDrag.
        this._currentSprite = _icon.sprite;
        this._icon.sprite = this._freeSprite;

        if (this.isTeamSlot)
        {
            Drag_N_Drop.CurrentUsingTeamPosition = this._unitSelecting.idForInventory;
        }
        else
        {
            Drag_N_Drop.CurrentUsingTeamPosition = -1;
        }
    }



    public void  OnDrag(PointerEventData eventData)
    {
        if (this._unitSelecting.unit == null)
            return;
        // The pointer's screen position is turned into a world point and set as the local
        // position; z is then zeroed so the image stays on the canvas plane.
        this.dragbleUnitRect.localPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        this.dragbleUnitRect.anchoredPosition3D = new Vector3(dragbleUnitRect.anchoredPosition3D.x, dragbleUnitRect.anchoredPosition3D.y, 0f);
    }



    public void  OnEndDrag(PointerEventData eventData)
    {
        if (this._unitSelecting.unit == null)
            return;
        Drag_N_Drop.itemBeingDragged = null;

        // Without a drop having set Dropper.dropped, the slot returns to where the drag started.
        if (!Dropper.dropped)
        {
            this.transform.position = Drag_N_Drop.startPostition;
        }
        this.GetComponent<CanvasGroup>().blocksRaycasts = true;
        this.dragbleUnit.GetComponent<CanvasGroup>().blocksRaycasts = true;
        this.dragbleUnit.SetActive(false);
        this._icon.sprite = this._currentSprite;
    }



   
}
