/*
 * Lets a UI element be dragged to reorder it among its siblings. On drag start it moves the
 * element up to its grandparent and leaves a same-sized placeholder in its old slot. During the
 * drag the placeholder moves to follow the pointer's height. On drop the element takes the
 * placeholder's slot and the Rhyming_Script on its grandparent runs Check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Item_Ryming_Dreg_Drop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    GameObject dregedItem;
    Vector3 startPosition;
    public GameObject Parent;
    GameObject placeHolder;
    int index;
    Transform ParentReturn;

    Vector2 mouseOffset;
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The original parent and slot are kept so OnDrag and OnEndDrag can place the element
        // back.
        ParentReturn = this.transform.parent;
        index = this.transform.GetSiblingIndex();
        // Out of the parent, the element no longer takes a slot in the parent's layout while it
        // follows the pointer.
        this.transform.SetParent(this.transform.parent.parent);

        placeHolder = new GameObject();
        placeHolder.name = "pustuska";
        placeHolder.AddComponent<LayoutElement>();
        // The element must have a LayoutElement and a CanvasGroup; the placeholder copies its
        // preferred size so the layout keeps the gap.
        placeHolder.GetComponent<LayoutElement>().preferredWidth = GetComponent<LayoutElement>().preferredWidth;
        placeHolder.GetComponent<LayoutElement>().preferredHeight = GetComponent<LayoutElement>().preferredHeight;
        placeHolder.GetComponent<LayoutElement>().flexibleWidth = 1;
        placeHolder.GetComponent<LayoutElement>().flexibleHeight = 1;
       

        placeHolder.transform.SetParent(ParentReturn);
        placeHolder.transform.SetSiblingIndex(index);

        // With raycasts off, pointer events pass through the dragged element to what lies under
        // it.
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        // Keeps the grab point under the pointer instead of snapping the element's pivot to it.
        mouseOffset = this.transform.position - Input.mousePosition;

    }

    public void OnDrag(PointerEventData eventData)
    {

        this.transform.position = eventData.position + mouseOffset;
        for (int i =0;i<ParentReturn.childCount; i++)
        {
            // The placeholder goes before the first sibling lower than the pointer; this assumes a
            // top-to-bottom layout. Taking the placeholder out of a slot above i shifts i up by one.
            if (this.transform.position.y>ParentReturn.GetChild(i).position.y)
            {
                placeHolder.transform.SetSiblingIndex(placeHolder.transform.GetSiblingIndex() < i ? i - 1 : i);
                break;
            }
        }
        // Below every sibling, the placeholder takes the last slot.
        if (this.transform.position.y <= ParentReturn.GetChild(ParentReturn.childCount - 1).position.y)
            placeHolder.transform.SetAsLastSibling();



    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.transform.SetParent(ParentReturn);
        // The placeholder's slot is read while it is still in the parent.
        this.transform.SetSiblingIndex(placeHolder.transform.GetSiblingIndex());
        // Destroy is deferred to the end of the frame, so the placeholder is moved out first to
        // free its slot at once.
        placeHolder.transform.SetParent(this.transform.parent.parent);
        Destroy(placeHolder);
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        Transform currentParent = this.transform.parent.parent;
        // The grandparent must carry a Rhyming_Script.
        currentParent.GetComponent<Rhyming_Script>().Check();
    }

    

   

   
    
}
