/*
 * Plays an ending cut: PrepareScene shows the white cover at full opacity and hides the black
 * cover and the screen-off effects; PlayScene fades the white away, waits until BeastCreatorT
 * reaches CreatorTweenTarget's height, then flashes the two screen-off effects; ClearScene fades
 * the black cover in. Both fades start from the alpha values PrepareScene set, and all waits use
 * unscaled time, so Time.timeScale does not slow them.
 */
using Doozy.Engine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndingCut02 : EndingCut
{
    public Image BackBlack;
    public Image FrontBlack;
    public Image FrontWhite;
    public Image BeastCreatorScreen;
    public Image BeastCreatorScreenOffFX01;
    public Image BeastCreatorScreenOffFX02;
    public Transform BeastVictoryT, BeastCreatorT;
    public Transform CreatorTweenTarget;

    public override IEnumerator PrepareScene()
    {
        BackBlack.gameObject.SetActive(true);
        FrontBlack.gameObject.SetActive(false);
        FrontWhite.gameObject.SetActive(true);
        BeastCreatorScreen.gameObject.SetActive(true);
        BeastCreatorScreenOffFX01.gameObject.SetActive(false);
        BeastCreatorScreenOffFX02.gameObject.SetActive(false);
        FrontWhite.color = Color.white;
        FrontBlack.color = new Color(0f, 0f, 0f, 0f);
        yield return null;
    }

    public override IEnumerator PlayScene()
    {
        App.Sound.Fx.Play(eSFXType.UI, "Ending_BGM_02", 0);
        float alpha = FrontWhite.color.a;
        // Alpha drops by the unscaled frame time, so starting from 1 the fade lasts about one
        // second.
        while (alpha > 0f)
        {
            alpha -= Time.unscaledDeltaTime;
            Color gc = FrontWhite.color;
            gc.a = alpha;
            FrontWhite.color = gc;
            yield return null;
        }
        // The last step can leave alpha below 0, so it is set to exactly 0 before the cover is
        // hidden.
        alpha = 0f;
        Color c = FrontWhite.color;
        c.a = alpha;
        FrontWhite.color = c;
        FrontWhite.gameObject.SetActive(false);

        yield return new WaitForSecondsRealtime(1f);

        // Raises BeastVictoryT by 5 units per second until BeastCreatorT reaches the target
        // height; the body below then runs once and exits through yield break.
        while (true)
        {
            var currentY = BeastCreatorT.position.y;
            if (currentY < CreatorTweenTarget.position.y)
            {
                var beastVictoryCurrentY = BeastVictoryT.position.y;
                beastVictoryCurrentY += Time.unscaledDeltaTime * 5;
                // Assigning Vector2.up times a height also sets x and z to 0.
                BeastVictoryT.position = Vector2.up * beastVictoryCurrentY;
                currentY = BeastCreatorT.position.y;

                yield return null;
                continue;
            }
            BeastCreatorT.position = Vector2.up * CreatorTweenTarget.position.y;

            App.Sound.Bgm.Pause(2f);

            yield return new WaitForSecondsRealtime(0.75f);

            App.Sound.Fx.Play(eSFXType.UI, "Ending_02_SwitchOff");
            BeastCreatorScreen.gameObject.SetActive(false);
            // The two effects each show for 0.1 seconds with a 0.05 second gap between them, then
            // the scene holds for 1.1 seconds.
            BeastCreatorScreenOffFX01.gameObject.SetActive(true);
            yield return new WaitForSecondsRealtime(0.1f);
            BeastCreatorScreenOffFX01.gameObject.SetActive(false);
            yield return new WaitForSecondsRealtime(0.05f);
            BeastCreatorScreenOffFX02.gameObject.SetActive(true);
            yield return new WaitForSecondsRealtime(0.1f);
            BeastCreatorScreenOffFX02.gameObject.SetActive(false);
            yield return new WaitForSecondsRealtime(1.1f);
            yield break;
        }
    }

    public override IEnumerator ClearScene()
    {
        float alpha = FrontBlack.color.a;
        FrontBlack.gameObject.SetActive(true);
        while (alpha < 1f)
        {
            alpha += Time.unscaledDeltaTime;
            var gc = FrontBlack.color;
            gc.a = alpha;
            FrontBlack.color = gc;
            yield return null;
        }
        yield return new WaitForSecondsRealtime(1f);
        yield break;
    }
}
