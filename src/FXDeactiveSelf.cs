/*
 * Plays a particle effect, waits for its computed lifetime, and then hands itself to OnFinish, or
 * deactivates itself when no OnFinish is set. Play and PlayRandomDelay both stop any running
 * coroutine first, so calling either one again restarts the effect. Stop ends the effect at once
 * through the same finish path.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary> 재생이 끝나면 스스로 비활성화되는 FX (풀에서 꺼낸 경우 OnFinish 로 풀에 돌아감) </summary>
public class FXDeactiveSelf : MonoBehaviour
{
    public ParticleSystem FX;

    public Action<FXDeactiveSelf> OnFinish;

    public void Play()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(play());
    }

    public void PlayRandomDelay(float minDelay, float maxDelay, Action onPlay)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(playRandomDelay(UnityEngine.Random.Range(minDelay, maxDelay), onPlay));
    }

    public void Stop()
    {
        StopAllCoroutines();
        FX.Stop();
        finish();
    }

    private IEnumerator playRandomDelay(float delay, Action onPlay)
    {
        // The particles are stopped during the wait so nothing shows before the delay ends; onPlay
        // then runs just before playback starts.
        FX.Stop();
        yield return new WaitForSeconds(delay);

        onPlay();
        yield return play();
    }

    private IEnumerator play()
    {
        FX.Play();
        yield return new WaitForSeconds(getLifeTime());

        finish();
    }

    private void finish()
    {
        if (OnFinish != null)
            OnFinish(this);
        else
            gameObject.SetActive(false);
    }

    private float getLifeTime()
    {
        ParticleSystem.MainModule main = FX.main;
        // Emission duration plus the longest start lifetime, divided by the simulation speed
        // (floored at 0.01): a duration of 1, a lifetime of 2 and a speed of 0.5 give (1 + 2) /
        // 0.5 = 6 seconds.
        return (main.duration + main.startLifetime.constantMax) / Mathf.Max(0.01f, main.simulationSpeed);
    }
}
