/*
 * Shows an unlock particle effect for two seconds, then hides the object or destroys it.
 */
using Common.ETC;
using GooglePlayGames;
using System;
using UnityEngine;

public class UIUnlockEmphasis : MonoBehaviour
{
    public ParticleSystem FX;

    public void Play()
    {
        base.gameObject.SetActive(true);
        this.FX.Play();
        // Cancels every pending invoke on this behaviour, a pending OneTimePlay destroy included,
        // so repeated plays restart the two-second timer.
        base.CancelInvoke();
        base.Invoke("Stop", 2f);
    }

    public void Stop()
    {
        this.FX.Clear();
        base.gameObject.SetActive(false);
    }

    public void OneTimePlay()
    {
        base.gameObject.SetActive(true);
        this.FX.Play();
        base.Invoke("OnFinishOneTime", 2f);
    }

    private void OnFinishOneTime()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
