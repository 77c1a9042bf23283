/*
 * Mirrors pointer hover and drag state into the "Selected" and "Drag" bools of an optional
 * Animator on a card, and does nothing when no Animator is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectingCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    [SerializeField]
    Animator animator;
    bool isMouseOver;

    void Start()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isMouseOver = true;
        if (animator != null)
        {
            animator.SetBool("Selected", true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isMouseOver = false;
        if (animator != null)
        {
            animator.SetBool("Selected", false);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (animator != null)
        {
            animator.SetBool("Drag", true);
        }
    }

    /// <summary>
    /// This empty handler is still needed, because Unity's EventSystem picks the drag target by
    /// IDragHandler; without it, OnBeginDrag and OnEndDrag would not be called here.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
       
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (animator != null)
        {
            animator.SetBool("Drag", false);
        }
    }
}
