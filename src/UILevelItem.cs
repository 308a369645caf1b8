/*
 * Drives one upgrade row. It enables and colours the level-up button according to whether gold or
 * candy covers a cost, and fills a gauge with the owned-to-cost ratio. On level-up it plays a
 * random squash, a shared particle effect and an easing coroutine back to normal scale. IsCandy
 * picks which enabled colour is used. The running coroutine is kept so that a new level-up stops
 * the previous one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UniRx;

public class UILevelItem : MonoBehaviour 
{
    public Transform    Body;
    public Image        Icon;
    public Text         Level;
    public UIStringController ItemName;
    public GameObject   MaxLevelMask;
    public Button       LevelUp;
    public Text         Cost;
    public Slider       CostGauge;

    public UIStringController Next;

    public bool IsCandy { get; set; }

    private ParticleSystem lvUpFX
    {
        get{ return GameHost.Bind.Lobby.LevelUpFX; }
    }

    private IDisposable lvUpFXCanceler;

    public void SetButtonStateGold(double lvUpCost)
    {
        if(UserProperty.Gold.Value >= lvUpCost)
        {
            SetEnableLevelButton();
        }
        else
        {
            SetDisableLevelButton();
        }
        // Set after the enable or disable call, so it replaces the 1 or 0 written there, and the
        // gold gauge shows the ratio in both cases.
        CostGauge.value = UserProperty.Gold.GetRatio(lvUpCost);
    }

    public void SetButtonStateCandy(long lvUpCost)
    {
        if(UserProperty.Candy.Value >= lvUpCost)
        {
            SetEnableLevelButton();
        }
        else
        {
            SetDisableLevelButton();
            // Unlike the gold version, an affordable candy cost keeps the full gauge that
            // SetEnableLevelButton sets.
            CostGauge.value = UserProperty.Candy.GetRatio(lvUpCost);
        }
    }

    public void RequestLevelUpHaptic()
    {
    }

    public void SetEnableLevelButton()
    {
        this.LevelUp.enabled = true;
        this.LevelUp.image.color = (IsCandy)? GameHost.Bind.BaseEnableColorCandy : GameHost.Bind.BaseEnableColorGold;
        this.CostGauge.value = 1.0f;
    }

    public void SetDisableLevelButton()
    {
        this.LevelUp.enabled = false;
        this.LevelUp.image.color = GameHost.Bind.BaseDisableColor;
        this.CostGauge.value = 0.0f;
    }

    public void RunLevelUpFX()
    {
        // Random.value lies in [0,1], so the instant stretch is 1.004–1.029 wide and 1.008–1.083
        // tall before the coroutine eases it.
        float xRate = 1.004f + UnityEngine.Random.value * 0.025f;
        float yRate = 1.008f + UnityEngine.Random.value * 0.075f;
        Body.localScale = new Vector3(xRate, yRate, 1.0f);
        lvUpFX.transform.position = Body.position;
        lvUpFX.Play();

        // Disposing the earlier subscription stops its coroutine, so two animations never write
        // Body.localScale at the same time.
        if(lvUpFXCanceler != null) lvUpFXCanceler.Dispose();
        lvUpFXCanceler = Observable.FromMicroCoroutine(LevelUpFX)
            .Subscribe();
    }

    private IEnumerator LevelUpFX()
    {
        float animDelay = 0.075f;
        float scaleDelay = 0.12f;
        float elapsed = 0.0f;
        float rate = 0.0f;

        var goalScale = new Vector3(1.035f, 1.1f, 1.0f);

        while(rate < 1.0f)
        {
            while(App.Instance.IsPaused) yield return null;

            elapsed += Time.unscaledDeltaTime;
            rate = elapsed / animDelay;
            // Each frame lerps from the current scale by a growing rate and reaches the goal once
            // rate hits 1. At 60 fps the first frame has a rate of about 0.0167 / 0.075 ≈ 0.22.
            Body.localScale = Vector3.Lerp(Body.localScale, goalScale, rate);
            yield return null;
        }

        elapsed = 0.0f;
        rate = 0.0f;
        var goalOrigin = new Vector3(1.0f, 1.0f, 1.0f);
        while(rate < 1.0f)
        {
            while(App.Instance.IsPaused) yield return null;

            elapsed += Time.unscaledDeltaTime;
            rate = elapsed / scaleDelay;
            Body.localScale = Vector3.Lerp(Body.localScale, goalOrigin, rate);
            yield return null;
        }
        Body.localScale = Vector3.one;
    }
}
