/*
 * Relays the EventSystem's pointer and drag callbacks to public virtual hooks, empty here, that
 * subclasses override; drag callbacks reach them only after InitializeDrag. It also times a press
 * hold: StartCheckHold runs a coroutine that shows and fills HoldGauge over unscaled time while
 * IsOverSlot stays true, and at the end calls StartDetectHold, whose base sets IsButtonHold.
 * Nothing in this class sets IsOverSlot, so whoever starts the check must already have set it
 * true, or the check ends at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public GameObject TouchOverFXObj;
    public Slider HoldGauge;

    public bool IsOverSlot { get; set; }
    public bool IsButtonHold { get; set; }
    public Vector4 DragLimit { get; set; }

    /// <summary>
    /// Seconds of unscaled time before the gauge appears. The gauge then fills over holdTime, so
    /// with these values a hold completes once 0.18 s have passed.
    /// </summary>
    protected float holdCheckStartTime = 0.08f;
    protected float holdTime = 0.1f;

    private bool isDragEnabled;
    /// <summary>
    /// Kept so that a second StartCheckHold stops the running check, instead of leaving two checks
    /// that both drive HoldGauge; it is not cleared when a check ends.
    /// </summary>
    private IEnumerator holdChecker;

    public void InitializeDrag()
    {
        isDragEnabled = true;
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        OnPointerDownDelegate(eventData);
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        OnPointerUpDelegate(eventData);
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        OnPointerEnterDelegate(eventData);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        OnPointerExitDelegate(eventData);
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        // Drag events are dropped until InitializeDrag has run, and nothing here turns dragging
        // off again.
        if (isDragEnabled) OnPointerBeginDragDelegate(eventData);
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if (isDragEnabled) OnPointerDragDelegate(eventData);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        if (isDragEnabled) OnPointerEndDragDelegate(eventData);
    }

    public virtual void OnPointerDownDelegate(PointerEventData data) { }
    public virtual void OnPointerUpDelegate(PointerEventData data) { }
    public virtual void OnPointerEnterDelegate(PointerEventData data) { }
    public virtual void OnPointerExitDelegate(PointerEventData data) { }
    public virtual void OnPointerBeginDragDelegate(PointerEventData data) { }
    public virtual void OnPointerDragDelegate(PointerEventData data) { }
    public virtual void OnPointerEndDragDelegate(PointerEventData data) { }

    public void StartCheckHold()
    {
        if (holdChecker != null)
        {
            StopCoroutine(holdChecker);
        }
        holdChecker = checkHold();
        StartCoroutine(holdChecker);
    }

    public virtual void StartDetectHold()
    {
        // An override that does not call the base leaves IsButtonHold unchanged.
        IsButtonHold = true;
    }

    // The gauge shows after holdCheckStartTime and fills during holdTime while the pointer stays over.
    private IEnumerator checkHold()
    {
        float elapsed = 0f;
        // Reset before the loop so that a check ending at once does not leave an old fill on the
        // gauge.
        HoldGauge.value = 0f;

        while (IsOverSlot)
        {
            // Unscaled time keeps the hold running while Time.timeScale is zero.
            elapsed += Time.unscaledDeltaTime;
            if (elapsed > holdCheckStartTime)
            {
                HoldGauge.gameObject.SetActive(true);
                // Example: at elapsed 0.13 s the fill is (0.13 - 0.08) / 0.1 = 0.5; Min caps it at
                // 1 on the final frames.
                HoldGauge.value = Mathf.Min(1f, (elapsed - holdCheckStartTime) / holdTime);

                // On completion the gauge is emptied and hidden before StartDetectHold runs, so an
                // override finds the gauge already gone.
                if (elapsed >= holdCheckStartTime + holdTime)
                {
                    HoldGauge.value = 0f;
                    HoldGauge.gameObject.SetActive(false);
                    StartDetectHold();
                    yield break;
                }
            }
            yield return null;
        }

        // Reached only when IsOverSlot turned false before completion: the gauge hides and no hold
        // is reported.
        HoldGauge.gameObject.SetActive(false);
    }
}
