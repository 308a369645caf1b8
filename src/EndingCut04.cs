/*
 * Plays the charging ending cut: the black cover fades out over about a second, the gauge and the
 * first text fade in together, and then the coroutine waits for a click on BeastCreator.
 * PrepareScene disables the button, so clicks do nothing until the gauge is full.
 */
using Doozy.Engine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndingCut04 : EndingCut
{
    public Image FrontBlack;
    public Button BeastCreator;
    public Image BeastCreatorText01;
    public Image BeastCreatorText11;
    public Slider BeastCreatorGauge;

    public override IEnumerator PrepareScene()
    {
        FrontBlack.gameObject.SetActive(true);
        BeastCreatorText01.gameObject.SetActive(false);
        BeastCreatorText11.gameObject.SetActive(false);
        FrontBlack.color = Color.black;
        BeastCreatorGauge.value = 0f;
        BeastCreator.enabled = false;
        BeastCreatorText01.color = new Color(1f, 1f, 1f, 0f);
        yield return null;
    }

    public override IEnumerator PlayScene()
    {
        float alpha = FrontBlack.color.a;
        while (alpha > 0f)
        {
            alpha -= Time.unscaledDeltaTime;
            var gc = FrontBlack.color;
            gc.a = alpha;
            FrontBlack.color = gc;
            yield return null;
        }
        FrontBlack.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.2f);

        BeastCreatorText01.gameObject.SetActive(true);
        bool touched = false;

        // The lambda captures the local flag, so the wait loop below sees a click raised by the
        // button.
        BeastCreator.onClick.AddListener(() => { touched = true; });

        App.Sound.Fx.Play(eSFXType.UI, "Ending_05_SwitchCharging");

        float alphaGage = 0f;
        Color c = BeastCreatorText01.color;
        // At 0.1 per second, the gauge value and the text alpha take about ten seconds to go from
        // 0 to 1.
        while (alphaGage < 1f)
        {
            alphaGage += Time.unscaledDeltaTime * 0.1f;
            BeastCreatorGauge.value = alphaGage;
            c.a = alphaGage;
            BeastCreatorText01.color = c;
            yield return null;
        }
        App.Sound.Fx.Play(eSFXType.UI, "Ending_06_SwitchChargingFinish");
        BeastCreatorText01.gameObject.SetActive(false);
        BeastCreatorText11.gameObject.SetActive(true);
        BeastCreator.enabled = true;
        while (true)
        {
            if (!touched)
            {
                yield return null;
                continue;
            }
            App.Sound.Fx.Play(eSFXType.UI, "Ending_07_SwitchClick");
            // Removes all runtime listeners on onClick, including the one added above.
            BeastCreator.onClick.RemoveAllListeners();
            yield break;
        }
    }

    public override IEnumerator ClearScene()
    {
        yield return null;
    }
}
