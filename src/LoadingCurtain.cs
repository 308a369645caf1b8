/*
 * Drives a full-screen loading overlay with coroutines. LoadScreenFadeIn ramps the background from
 * transparent up to TargetColor. Loading then shows a percentage fed through the Process setter
 * until it reaches 1, and fades the background out from whatever color it currently has. After
 * that it hides the object and fires OnLoadFXComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingCurtain : MonoBehaviour
{

    float process;

    public Color TargetColor;

    public Image Background;
    public GameObject Indicator;
    public GameObject HelpMessage;
    public Text Percent;

    /// <summary>
    /// Invoked at the end of Loading and then replaced with a no-op, so each handler attached fires
    /// for a single load only.
    /// </summary>
    public System.Action OnLoadFXComplete = () => { };


    const float fadeTime = 0.5f;

    bool inProgress = false;

    public float Process { set { this.process = value; } }

    public void Initialize()
    {
        gameObject.SetActive(true);
    }
    public void FinishInitialize()
    {
        gameObject.SetActive(false);
        Indicator.SetActive(false);
    }

    public IEnumerator LoadScreenFadeIn()
    {
        this.process = 0;

        this.inProgress = false;
        this.Background.color = new Color(0, 0, 0, 0);
        gameObject.SetActive(true);


        // Color change per second that reaches TargetColor in fadeTime; e.g. a target alpha of 0.8
        // rises 1.6 per second and arrives after about 0.5 s. Unscaled time keeps the fade moving
        // while Time.timeScale is 0.
        var fadeInSpeed = this.TargetColor / fadeTime;
        while (Background.color.a < TargetColor.a)
        {
            Background.color += fadeInSpeed * Time.unscaledDeltaTime;
            yield return null;
        }
        Background.color = TargetColor;

    }
    public IEnumerator Loading()
    {
        if (this.inProgress)
            throw new Exception("wrong process");
        
        this.Indicator.SetActive(true);
        this.inProgress = true;

        Percent.text = "0%";
        HelpMessage.SetActive(true);

        while (this.process < 1)
        {
            // The format rounds to a whole percent, e.g. process 0.456 prints 46%.
            Percent.text = string.Format("{0:##0}%", this.process * 100);
            yield return null;
        }

        Percent.text = "100%";
        HelpMessage.SetActive(false);

        yield return new WaitForSeconds(fadeTime);
        this.Indicator.SetActive(false);

        yield return null;

        var fadeOutSpeed = this.TargetColor / fadeTime;
        while (Background.color.a > 0.01f)
        {
            Background.color -= fadeOutSpeed * Time.unscaledDeltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
        this.process = 0;
        this.inProgress = false;
        this.OnLoadFXComplete();
        this.OnLoadFXComplete = () => { };
    }
}
