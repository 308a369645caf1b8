/*
 * Loads a banner ad as a Unity coroutine: Initialize creates and requests the banner, then polls
 * the inherited result until it reads LOADED, retrying on failure.
 */
using System.Collections;
using UnityEngine;

public class ADServiceBanner : ADServiceFormat
{
    private const float LOAD_TIME_OUT = 30;
    private const float RETRY_WAIT_TIME = 5f;
    private Broadcaster.MIC onLoadBanner = new Broadcaster.MIC();

    public ADServiceBanner()
    {
    }

    public Broadcaster OnLoadBanner
    {
        get
        {
            return onLoadBanner.Broadcaster;
        }
    }

    public IEnumerator Initialize()
    {
        this.MakeBanner();
        this.RequestBanner();
        float timer = 0f;
        // The timeout uses unscaledDeltaTime, so it keeps counting even when Time.timeScale is 0,
        // and past 30 seconds result turns FAIL. This loop never sets result back to UNKNOWN, so
        // after a FAIL it repeats the 5-second realtime wait and re-request until result reads
        // LOADED.
        while (this.result != ADServiceFormat.LoadResult.LOADED)
        {
            while (this.result == ADServiceFormat.LoadResult.UNKNOWN)
            {
                yield return null;
                timer += Time.unscaledDeltaTime;
                if (timer > LOAD_TIME_OUT)
                {
                    timer = 0;
                    this.result = ADServiceFormat.LoadResult.FAIL;
                }
            }
            if (this.result == ADServiceFormat.LoadResult.FAIL)
            {
                yield return new WaitForSecondsRealtime(RETRY_WAIT_TIME);
                this.RequestBanner();
            }
        }
    }
    
    private void MakeBanner()
    {
    }

    private void RequestBanner()
    {
    }
}
