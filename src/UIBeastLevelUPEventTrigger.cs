/*
 * Pointer down starts a coroutine that fills a gauge once the press lasts a moment, and then
 * repeatedly invokes the parent level item's LevelUp button. Pointer up or pointer exit stops the
 * coroutine and hides the gauge.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Holding the level up button keeps pressing it; the accel type presses faster the longer it is held.
public class UIBeastLevelUPEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Slider HoldGauge;
    public bool IsAccelType;

    public bool IsButtonHold { get; set; }

    const float holdCheckStartTime = 0.2f;
    const float holdTime = 0.3f;
    const float repeatDelay = 0.1f;
    const float minRepeatDelay = 0.02f;

    void Start()
    {
        HoldGauge.gameObject.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StopAllCoroutines();
        StartCoroutine(holdLevelUp());
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        release();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        release();
    }

    private void release()
    {
        StopAllCoroutines();
        IsButtonHold = false;
        HoldGauge.gameObject.SetActive(false);
    }

    private IEnumerator holdLevelUp()
    {
        // The parent UILevelItem is looked up on each press, so this trigger must sit under one.
        Button levelUp = GetComponentInParent<UILevelItem>().LevelUp;
        float elapsed = 0f;
        HoldGauge.value = 0f;

        // Nothing shows for the first 0.2 s, and then the gauge fills over 0.3 s, so repeating
        // starts about 0.5 s after the press.
        while (elapsed < holdCheckStartTime + holdTime)
        {
            yield return null;
            elapsed += Time.unscaledDeltaTime;
            if (elapsed > holdCheckStartTime)
            {
                HoldGauge.gameObject.SetActive(true);
                HoldGauge.value = Mathf.Min(1f, (elapsed - holdCheckStartTime) / holdTime);
            }
        }
        HoldGauge.gameObject.SetActive(false);

        IsButtonHold = true;
        float delay = repeatDelay;
        // The first press happens at once; the loop ends on release or once the button component
        // is disabled.
        while (IsButtonHold && levelUp.enabled)
        {
            levelUp.onClick.Invoke();
            // Realtime wait, so the repeat rate ignores the time scale.
            yield return new WaitForSecondsRealtime(delay);

            if (IsAccelType)
            {
                // The accel type shortens each wait by 10 percent down to 0.02 s: 0.1, 0.09, 0.081
                // and so on, reaching the floor after about 16 presses.
                delay = Mathf.Max(minRepeatDelay, delay * 0.9f);
            }
        }
    }
}
