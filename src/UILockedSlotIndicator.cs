/*
 * Briefly flashes a lock overlay when the object is enabled in an initialized lobby: it shows a
 * localized splash message, fades Background and LockIcon in from transparent to their starting
 * colors, fades them back out, then deactivates itself. isFading blocks a second run while one is
 * active, and OnDisable clears it so the next enable can run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILockedSlotIndicator : MonoBehaviour
{
    public Image Background;
    public Image LockIcon;

    private Color DefaultBackColor;
    private Color DefaultIconColor;
    private bool isFading = true;

    private void Awake()
    {
        DefaultBackColor = Background.color;
        DefaultIconColor = LockIcon.color;
        isFading = false;
    }

    private void OnEnable()
    {
        if(!GameHost.LobbyRuler.IsInitialized) return;
        if(isFading) return;

        App.Instance.UI.ShowSplash(App.Instance.Lang.Word(89000001));
        StartCoroutine(Fade());
    }

    private void OnDisable()
    {
        isFading = false;
    }

    private IEnumerator Fade()
    {
        float fadeSpeed = 10f;
        Color defaultBackColor = DefaultBackColor;
        defaultBackColor.a = 0f;
        Background.color = defaultBackColor;
        Color defaultIconColor = DefaultIconColor;
        defaultIconColor.a = 0f;
        LockIcon.color = defaultIconColor;
        isFading = true;

        // Each frame closes the fraction unscaledDeltaTime × speed of the remaining gap, about 16%
        // at 60 fps with speed 10, so the loop stops at 90% of the target alpha instead of waiting
        // for an exact match; unscaled time keeps it running when timeScale is 0.
        while (LockIcon.color.a < DefaultIconColor.a * 0.9f || Background.color.a < DefaultBackColor.a * 0.9f)
        {
            yield return null;

            LockIcon.color = Color.Lerp(LockIcon.color, DefaultIconColor, Time.unscaledDeltaTime * fadeSpeed);
            Background.color = Color.Lerp(Background.color, DefaultBackColor, Time.unscaledDeltaTime * fadeSpeed);
        }
        fadeSpeed = 3f;
        // The slower fade-out lerps toward the transparent copies and ends once both alphas are at
        // most 0.05.
        while(LockIcon.color.a > 0.05f || Background.color.a > 0.05f)
        {
            yield return null;

            LockIcon.color = Color.Lerp(LockIcon.color, defaultIconColor, Time.unscaledDeltaTime * fadeSpeed);
            Background.color = Color.Lerp(Background.color, defaultBackColor, Time.unscaledDeltaTime * fadeSpeed);
        }
        isFading = false;

        gameObject.SetActive(false);
    }
}
