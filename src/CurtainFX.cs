/*
 * Fades a sprite curtain using unscaled time. StageClosing activates the curtain and fades it to
 * opaque. StageOpening fades it to clear and then deactivates it. ForceClosing makes it opaque at
 * once, with no fade.
 */
using System.Collections;
using UnityEngine;

/// <summary> 스테이지가 바뀔 때 전투 카메라 앞을 가렸다가 걷어내는 막 </summary>
public class CurtainFX : MonoBehaviour
{
    private const float CURTAIN_TIME = 0.5f;

    public SpriteRenderer Curtain;

    public void ForceClosing()
    {
        gameObject.SetActive(true);
        setAlpha(1f);
    }

    public IEnumerator StageClosing()
    {
        gameObject.SetActive(true);
        yield return fade(1f);
    }

    public IEnumerator StageOpening()
    {
        yield return fade(0f);
        gameObject.SetActive(false);
    }

    private IEnumerator fade(float targetAlpha)
    {
        float alpha = Curtain.color.a;
        // Alpha changes by 2 per second, so a full 0-to-1 fade takes 0.5 s; starting from 0.5, a
        // fade takes 0.25 s.
        float speed = 1f / CURTAIN_TIME;
        while (alpha != targetAlpha)
        {
            // Min and Max stop alpha at the target, so the exact equality test in the loop ends
            // the fade instead of letting it overshoot forever.
            alpha = (alpha < targetAlpha) ? Mathf.Min(targetAlpha, alpha + speed * Time.unscaledDeltaTime) : Mathf.Max(targetAlpha, alpha - speed * Time.unscaledDeltaTime);
            setAlpha(alpha);
            yield return null;
        }
    }

    private void setAlpha(float alpha)
    {
        Color color = Curtain.color;
        color.a = alpha;
        Curtain.color = color;
    }
}
