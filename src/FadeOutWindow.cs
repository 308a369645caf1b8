/*
 * A coroutine that fades every Image and Text under a window to transparent using unscaled time.
 * It broadcasts StartCloseUI before the fade and FinishCloseUI after it, then restores the
 * original colors and deactivates the window. The reference is cleared at the end, so one instance
 * serves a single fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOutWindow {
    GameObject fadeOutWindow;
    float fadeOutSpeed = 16f;

    public FadeOutWindow(GameObject window, float speed = 16f) {
        fadeOutWindow = window;
        fadeOutSpeed = speed;
    }

    public IEnumerator UIPlayFadeOut() {
        var imageList = fadeOutWindow.GetComponentsInChildren<Image>();
        var textList = fadeOutWindow.GetComponentsInChildren<Text>();
        var imageOriginColor = new Dictionary<Image, Color>();
        var textOriginColor = new Dictionary<Text, Color>();

        foreach (var image in imageList)
            imageOriginColor.Add(image, image.color);
        foreach (var text in textList)
            textOriginColor.Add(text, text.color);

        // These are copies of the original colors with alpha then set to zero; the originals stay
        // untouched for the restore step.
        var targetImageColor = new Dictionary<Image, Color>(imageOriginColor);
        var targetTextColor = new Dictionary<Text, Color>(textOriginColor);

        foreach (var image in imageList) {
            var col = targetImageColor[image];
            col.a = 0f;
            targetImageColor[image] = col;
            image.gameObject.BroadcastMessage("StartCloseUI", SendMessageOptions.DontRequireReceiver);
        }
        foreach (var text in textList) {
            var col = targetTextColor[text];
            col.a = 0f;
            targetTextColor[text] = col;
            text.gameObject.BroadcastMessage("StartCloseUI", SendMessageOptions.DontRequireReceiver);
        }

        var flag = false;
        while (!flag) {
            flag = true;
            foreach (var image in imageList) {
                // Each frame eases by unscaledDeltaTime × speed, which at 60 fps and speed 16
                // closes about 27% of the gap; unscaled time keeps the fade running when timeScale
                // is 0.
                image.color = Color.Lerp(image.color, targetImageColor[image], Time.unscaledDeltaTime * fadeOutSpeed);
                var dif = image.color.a - targetImageColor[image].a;
                // Only image alpha decides when the loop ends; texts fade alongside, and with no
                // images the loop runs once.
                if (dif > Time.unscaledDeltaTime)
                    flag = false;
            }
            foreach (var text in textList) {
                text.color = Color.Lerp(text.color, targetTextColor[text], Time.unscaledDeltaTime * fadeOutSpeed);
            }
            yield return null;
        }

        // Colors go back to full before deactivation, so the window is visible the next time it is
        // shown.
        foreach (var image in imageList) {
            image.color = imageOriginColor[image];
            image.gameObject.BroadcastMessage("FinishCloseUI", SendMessageOptions.DontRequireReceiver);
        }
        foreach (var text in textList) {
            text.color = textOriginColor[text];
            text.gameObject.BroadcastMessage("FinishCloseUI", SendMessageOptions.DontRequireReceiver);
        }

        fadeOutWindow.SetActive(false);
        fadeOutWindow = null;
    }
}
