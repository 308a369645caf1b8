/*
 * Makes this object's Button toggle a sliding panel. Each click stops any running slide and starts
 * the opposite one, so two coroutines never move ButtonRect at the same time. The panel starts
 * parked at ParkingPos and hidden. It is activated before it slides to ShowPos, and deactivated
 * only after it slides back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UISlideButton : MonoBehaviour
{
    public GameObject ButtonParent;
    public RectTransform ButtonRect;
    public float ParkingPos;
    public float ShowPos;

    private bool isSpread = false;

    private void Start()
    {
        ButtonRect.anchoredPosition = new Vector2(ParkingPos, 0f);
        ButtonParent.SetActive(false);

        Button btn = base.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            if (isSpread == false)
            {
                isSpread = true;
                StopAllCoroutines();
                StartCoroutine(ShowList());
            }
            else
            {
                isSpread = false;
                StopAllCoroutines();
                StartCoroutine(HideList());
            }
        });
    }

    /// <summary>
    /// Each frame moves 16 * unscaledDeltaTime of the remaining gap, so the slide ignores
    /// Time.timeScale. At 60 fps that is about 27% of the gap per frame.
    /// </summary>
    private IEnumerator ShowList()
    {
        ButtonParent.SetActive(true);

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOn");

        float diff = 100f;
        float newPosX;
        Vector2 newRT;
        
        // The loop ends once newPosX - ShowPos is 0.1 or less, so it relies on ParkingPos being
        // larger than ShowPos. The start value of 100 forces at least one step.
        while (diff > 0.1f)
        {
            newPosX = Mathf.Lerp(ButtonRect.anchoredPosition.x, ShowPos, Time.unscaledDeltaTime * 16f);
            newRT = ButtonRect.anchoredPosition;
            newRT.x = newPosX;
            ButtonRect.anchoredPosition = newRT;

            diff = newPosX - ShowPos;
            yield return null;
        }
    }

    private IEnumerator HideList()
    {
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOff");

        float diff = 100f;
        float newPosX;
        Vector2 newRT;

        while (diff > 0.1f)
        {
            newPosX = Mathf.Lerp(ButtonRect.anchoredPosition.x, ParkingPos, Time.unscaledDeltaTime * 16f);
            newRT = ButtonRect.anchoredPosition;
            newRT.x = newPosX;
            ButtonRect.anchoredPosition = newRT;

            // Mirrors the check in ShowList: it ends once the position is within 0.1 below
            // ParkingPos, and the panel is hidden only after that.
            diff = ParkingPos - newPosX;
            yield return null;
        }

        ButtonParent.SetActive(false);
    }
}
