/*
 * Shows stacked splash messages taken from a pool. Each new message appears at the base position
 * and pushes the older active ones up one step. After a delay scaled by text length, the message
 * returns to the pool. activeList and disposeList stay in step, index for index, so the oldest
 * entry is evicted together with its timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

public class UISplash : MonoBehaviour {
    public UISplashElement RefSplashObj;

    public bool IsActive {
        get { return (activeList.Count > 0); }
    }

    private Vector3 basePos;
    private ObjectPool<UISplashElement> splashPool;
    private List<UISplashElement> activeList = new List<UISplashElement>();
    private List<IDisposable> disposeList = new List<IDisposable>();
    private const int activeLimit = 15;

    /// <summary>
    /// The template itself is pushed into the pool, so it is reused as a splash, and its position
    /// becomes basePos.
    /// </summary>
    public void Initialize() {
        Debug.Log("当前界面  UISplash");
        gameObject.SetActive(true);
        splashPool = new ObjectPool<UISplashElement>(5, 5, () => {
            var newSplash = Instantiate(RefSplashObj.gameObject);
            newSplash.transform.SetParent(transform);
            newSplash.transform.localScale = Vector3.one;
            newSplash.transform.localPosition = RefSplashObj.transform.localPosition;
            var splashObj = newSplash.GetComponent<UISplashElement>();
            newSplash.SetActive(false);
            return splashObj;
        });

        splashPool.Push(RefSplashObj);
        basePos = RefSplashObj.transform.localPosition;
        RefSplashObj.gameObject.SetActive(false);
    }

    public void ShowSplash(string spText) {
        var newObj = GetSplashObj();

        newObj.Text.text = spText;
        newObj.Icon.gameObject.SetActive(false);
        ShowSplash(spText, newObj);
    }

    public void ShowSplash(string spText, Sprite icon) {
        var newObj = GetSplashObj();

        newObj.Text.text = spText;
        newObj.Icon.sprite = icon;
        newObj.Icon.gameObject.SetActive(true);
        ShowSplash(spText, newObj);
    }

    /// <summary>
    /// Used by the timer callback and by eviction; it removes the element and its disposable by
    /// value from the two parallel lists.
    /// </summary>
    public void PushSplash(UISplashElement target, IDisposable canceler) {
        target.gameObject.SetActive(false);
        splashPool.Push(target);
        activeList.Remove(target);
        disposeList.Remove(canceler);
    }

    private void ShowSplash(string spText, UISplashElement content) {
        content.GetComponent<RectTransform>().localPosition = basePos;
        // With a limit of 15, eviction starts once 16 are active: the oldest timer is disposed and
        // its element pooled before the new one is added.
        if (activeList.Count > activeLimit) {
            disposeList[0].Dispose();
            PushSplash(activeList[0], disposeList[0]);
        }

        activeList.ForEach(e => {
            e.PushUp();
        });

        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_WindowOpen", 0f, false);

        // The per-character delay is 0.05 s for Korean, Japanese and Chinese and 0.02 s otherwise,
        // with a floor of 1 s. For example, 30 English characters give 0.6 s, raised to 1 s, while
        // 30 Korean characters give 1.5 s.
        var delay = ((App.Instance.Lang.Current == eLang.KR
            || App.Instance.Lang.Current == eLang.JP
            || App.Instance.Lang.Current == eLang.ZhHans
            || App.Instance.Lang.Current == eLang.ZhHant) ? 0.05f : 0.02f) * spText.Length;
        delay = Mathf.Max(1f, delay);

        // Declared first so the subscribe callback can hand this same disposable back to
        // PushSplash for removal.
        IDisposable canceler = null;
        canceler = App.Instance.UI.FadeInWindow(content.gameObject, 16f, false)
            .Delay(TimeSpan.FromSeconds(delay))
            .Subscribe(_ => {
                PushSplash(content, canceler);
            });
        activeList.Add(content);
        disposeList.Add(canceler);
    }

    private UISplashElement GetSplashObj() {
        var newObj = splashPool.Pop();
        newObj.BaseHeight = basePos.y;
        return newObj;
    }
}

/// <summary>
/// Slides upward one 41-unit step, counted from BaseHeight, each time a newer splash appears.
/// </summary>
public class UISplashElement : MonoBehaviour {
    public RectTransform SelfRect;
    public Text Text;
    public Image Icon;

    public float BaseHeight { get; set; }
    private float targetHeight;
    private const float moveUnit = 41;
    private int pushUpRequestCount = 0;
    private bool isPushing = false;
    private System.Action onEnable = () => { };

    /// <summary>
    /// Each request raises the target by one step, so two requests give BaseHeight + 82. Only one
    /// coroutine runs at a time, and an inactive object defers it to OnEnable.
    /// </summary>
    public void PushUp() {
        ++pushUpRequestCount;
        targetHeight = BaseHeight + pushUpRequestCount * moveUnit;
        if (!isPushing) {
            isPushing = true;
            if (gameObject.activeSelf) {
                StartCoroutine(PushUpEvent());
            }
            else {
                onEnable = () => {
                    StartCoroutine(PushUpEvent());
                };
            }
        }
    }

    public IEnumerator PushUpEvent() {
        const float upSpeed = 500;
        // Moves at 500 units per second of unscaled time and holds still while the app is paused,
        // then snaps to the exact target height.
        while (transform.localPosition.y < targetHeight) {
            var move = Time.unscaledDeltaTime * upSpeed;
            var tarPos = transform.localPosition;
            tarPos.y += move;
            transform.localPosition = tarPos;

            while (App.Instance.IsPaused) {
                yield return null;
            }
            yield return null;
        }

        var tmpPos = transform.localPosition;
        tmpPos.y = targetHeight;
        transform.localPosition = tmpPos;
        isPushing = false;
    }

    private void OnEnable() {
        onEnable();
        onEnable = () => { };
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Disabling resets the step count, so a pooled element starts again from the base when it is
    /// reused.
    /// </summary>
    private void OnDisable() {
        targetHeight = 0;
        pushUpRequestCount = 0;
        isPushing = false;
        StopAllCoroutines();
    }
}
