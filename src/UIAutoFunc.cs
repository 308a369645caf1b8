/*
 * Base widget for lobby auto features: subclasses override AutoAction, which StartAuto runs as a
 * coroutine after activating the object, and call ShowStateText to fade the status text in and
 * out. EnableAuto and DisableAuto play a sound and colour the slider image with ActiveColor or
 * grey.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class UIAutoFunc : MonoBehaviour
{
    public Button ActiveButton;
    public Slider Process;
    public Image SliderImg;
    public Color ActiveColor;
    public Text StateText;
    public UIStringController StateString;

    public virtual void Initialze()
    {
       StateText.gameObject.SetActive(false);
    }

    public virtual void StartAuto()
    {
        gameObject.SetActive(true);
        Observable.FromCoroutine(AutoAction).Subscribe();
    }

    public virtual void ShowStateText()
    {
        Observable.FromCoroutine(ShowResultText).Subscribe();
    }

    public virtual IEnumerator AutoAction()
    {
        yield return null;
    }

    public void EnableAuto()
    {
        App.Instance.Sound.Fx.Play(eSFXType.UI,"Lobby_TurnOn");
        SliderImg.color = ActiveColor;
    }

    public void DisableAuto()
    {
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_TurnOff");
        SliderImg.color = Color.gray;
    }

    /// <summary>
    /// Fades alpha in at 2 per real second (about 0.5 s), holds for 1 real second, then fades out
    /// at 1 per second (about 1 s) and hides the text; pauses hold the fade steps.
    /// </summary>
    public IEnumerator ShowResultText()
    {
        StateText.gameObject.SetActive(true);
        // coverColor is a copy with alpha 0 that is written back to StateText every frame, so the
        // text keeps its RGB while only alpha changes.
        var coverColor = StateText.color;
        coverColor.a = 0;
        while (true)
        {
            if(StateText.color.a >= 1)
            {
                yield return new WaitForSecondsRealtime(1);
                while (StateText.color.a > 0)
                {
                    yield return null;
                    coverColor.a -= Time.unscaledDeltaTime * 1f;
                    StateText.color = coverColor;
                    while (App.Instance.IsPaused)
                    {
                        yield return null;
                    }
                }
                StateText.gameObject.SetActive(false);
                yield break;
            }
            else
            {
                yield return null;
                coverColor.a += Time.unscaledDeltaTime * 2f;
                StateText.color = coverColor;
                while (App.Instance.IsPaused)
                {
                    yield return null;
                }
            }
        }
    }
}
