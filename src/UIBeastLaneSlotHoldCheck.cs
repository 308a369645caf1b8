/*
 * Measures a press-and-hold for UIBeastLaneSlot, which forwards its pointer events here. A press
 * on an assigned slot starts CheckHold. After a short delay that coroutine fills HoldGauge, and
 * once the hold time passes or a strong touch pressure is read, it calls StartDetectHold.
 * StartDetectHold sets IsButtonHold and invokes the virtual OnHold. IsOverSlot is the shared flag:
 * pointer up, exit and begin-drag clear it, which ends the CheckHold loop on its next frame.
 * OnHold, OnHoldAction and OnHoldButton are virtual hooks with empty or trivial bodies.
 */
using System.Collections;
using SystemNumerics = System.Numerics;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using GameDB;

using BelnoLin;

public class UIBeastLaneSlotHoldCheck : MonoBehaviour {

    /// <summary>
    /// Start sets this to true. While it is false, enter and down events are ignored.
    /// </summary>
    public bool IsEnable { get; set; }
    public bool IsOverSlot { get; set; }
    public bool IsButtonHold { get; set; }

    public Slider HoldGauge;
    public UIBeastLaneSlot Lane;

    /// <summary>
    /// The gauge appears after 0.08 s of unscaled time and fills over the next 0.1 s, so a hold
    /// completes at 0.18 s.
    /// </summary>
    const float holdCheckStartTime = 0.08f;
    const float holdTime = 0.1f;

    void Start () {
        HoldGauge.gameObject.SetActive(false);
        IsEnable = true;
    }

    public void OnPointerEnter ()
    {
        if (!IsEnable)
            return;
        // Slots without a beast never track hover, so they can never complete a hold.
        if (!Lane.IsAssigned)
            return;
        
        IsOverSlot = true;
    }

    public void OnPointerDown ()
    {
        if (!IsEnable)
            return;
        if (!Lane.IsAssigned)
            return;
        
        if (!IsOverSlot)
            IsOverSlot = true;
        StartCheckHold();
    }

    public void OnPointerUp ()
    {
        IsButtonHold = false;
        IsOverSlot = false;
    }

    public void OnPointerExit()
    {
        OnPointerUp ();
    }

    public void OnPointerBeginDrag ()
    {
        if(!IsOverSlot)
            return;

        StopCoroutine (CheckHold());
        // Clearing IsOverSlot here makes CheckHold's loop exit on its next frame and hide the
        // gauge.
        OnPointerUp ();
    }

    public void StartDetectHold()
    {    
        // Guards against completing a hold after the pointer has left or been released.
        if (!IsOverSlot)
            return;

        IsButtonHold = true;
        OnHold();
    }

    public virtual void OnHold ()
    {}

    public virtual void StartCheckHold()
    {
        StopCoroutine(CheckHold());
        StartCoroutine(CheckHold());
    }

    public virtual void OnHoldAction()
    {
        StartCoroutine(OnHoldButton());
    }

    public virtual IEnumerator CheckHold ()
    {
        float gaugeValue = 0f;
        HoldGauge.value = 0f;
        // Touch index 0 is read only where the platform reports pressure support. Unity treats
        // pressure 1 as an average touch, so a press above that and at least 75% of the maximum
        // completes the hold at once.
        while (IsOverSlot)
        {
            if(Input.touchPressureSupported)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.pressure > 1f)
                {
                    float maximumPossiblePressure = Input.GetTouch(0).maximumPossiblePressure;
                    if (Input.GetTouch(0).pressure >= maximumPossiblePressure * 0.75f)
                    {
                        HoldGauge.gameObject.SetActive(false);
                        HoldGauge.value = 0f;
                        StartDetectHold();
                        yield break;
                    }
                }
            }

            //check and show gauge bar after X sec
            gaugeValue += Time.unscaledDeltaTime;
            if(gaugeValue > holdCheckStartTime)
            {
                if(!HoldGauge.gameObject.activeSelf)
                {
                    HoldGauge.gameObject.SetActive(true);
                }

                // For example, at gaugeValue 0.13 the bar is (0.13 − 0.08) / 0.1 = 0.5. The value
                // is capped at 1.
                float bar = ((gaugeValue - holdCheckStartTime) / holdTime);
                float holdGage = bar > 1f ? 1f : bar;
                HoldGauge.value = holdGage;

                // when holding is done
                if (gaugeValue >= holdCheckStartTime + holdTime)
                {
                    HoldGauge.gameObject.SetActive(false);
                    HoldGauge.value = 0f;
                    StartDetectHold();
                    yield break;
                }
            }
            yield return null;
        }

        // Reached when IsOverSlot was cleared before the hold finished.
        HoldGauge.gameObject.SetActive(false);
    }

    public virtual IEnumerator OnHoldButton ()
    {
        yield return null;
    }
}
