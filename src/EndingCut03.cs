/*
 * Plays the reboot ending cut: the black cover fades to 60 percent, the reboot slider fills, the
 * screen-on effect fades in while the cover finishes fading, and BeastCreatorT slides down and
 * scales toward CreatorTweenTarget. PrepareScene sets the starting alpha, slider value and effect
 * alpha that PlayScene's loops count from, then holds for 1.2 seconds.
 */
using Doozy.Engine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndingCut03 : EndingCut
{
    public Image FrontBlack;
    public Slider BeastCreatorRebootScreen;
    public Image BeastCreatorScreenOnFX;
    public Transform BeastCreatorT;
    public Transform CreatorTweenTarget;

    public override IEnumerator PrepareScene()
    {
        FrontBlack.gameObject.SetActive(true);
        BeastCreatorRebootScreen.gameObject.SetActive(true);
        BeastCreatorScreenOnFX.gameObject.SetActive(false);
        FrontBlack.color = Color.black;
        BeastCreatorRebootScreen.value = 0f;
        BeastCreatorScreenOnFX.color = new Color(1f, 1f, 1f, 0f);
        yield return new WaitForSecondsRealtime(1.2f);
    }

    public override IEnumerator PlayScene()
    {
        float alpha = FrontBlack.color.a;
        // At 0.2 per second, the fade from the opaque 1 set in PrepareScene down to 0.6 takes
        // about two seconds.
        while (alpha > 0.6)
        {
            alpha -= Time.unscaledDeltaTime * 0.2f;
            var gc = FrontBlack.color;
            gc.a = alpha;
            FrontBlack.color = gc;
            yield return null;
        }
        yield return new WaitForSecondsRealtime(1f);

		App.Sound.Fx.Play(eSFXType.UI, "Ending_03_SwitchBeep");

		float loadValue = 0f;
        // The slider fills from 0 to 1 in about one second of unscaled time.
        while (loadValue < 1f)
        {
            loadValue += Time.unscaledDeltaTime;
            BeastCreatorRebootScreen.value = loadValue;
            yield return null;
        }
        yield return new WaitForSecondsRealtime(0.15f);
        BeastCreatorRebootScreen.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.8f);

        App.Sound.Fx.Play(eSFXType.UI, "Ending_04_SwitchMove");

		BeastCreatorScreenOnFX.gameObject.SetActive(true);
        float effectAlpha = BeastCreatorScreenOnFX.color.a;
        // The effect reaches full alpha in about 0.2 seconds at 5 per second; meanwhile the cover
        // continues from about 0.6 at 10 per second and, clamped at 0, clears in about 0.06
        // seconds.
        while (effectAlpha < 1f)
        {
            effectAlpha += Time.unscaledDeltaTime * 5f;
            Color ec = BeastCreatorScreenOnFX.color;
            ec.a = effectAlpha;
            BeastCreatorScreenOnFX.color = ec;

            alpha -= Time.unscaledDeltaTime * 10f;
            alpha = Mathf.Max(0f, alpha);
            var gc = FrontBlack.color;
            gc.a = alpha;
            FrontBlack.color = gc;

            yield return null;
        }


        FrontBlack.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.2f);

        var currentY = BeastCreatorT.position.y;
        var m_CurrentScale= BeastCreatorT.localScale.x;


        // Moves down 30 units per second while the uniform scale eases toward the target's x scale
        // by 7 times the frame time each frame.
        while (currentY > CreatorTweenTarget.position.y)
        {
            currentY = BeastCreatorT.position.y;
            currentY -= Time.unscaledDeltaTime * 30f;
            BeastCreatorT.position = Vector2.up * currentY;



            currentY = BeastCreatorT.position.y;
            m_CurrentScale = Mathf.Lerp(m_CurrentScale, CreatorTweenTarget.localScale.x, Time.unscaledDeltaTime * 7f);
            BeastCreatorT.localScale = Vector3.one * m_CurrentScale;

            yield return null;
        }
        // Snaps position and scale to the target, removing the overshoot of the last step and any
        // scale gap the easing left.
        BeastCreatorT.position = Vector2.up * CreatorTweenTarget.position.y;
        BeastCreatorT.localScale = Vector3.one * CreatorTweenTarget.localScale.x;
        yield break;
    }

    public override IEnumerator ClearScene()
    {
        yield return null;
    }
}
