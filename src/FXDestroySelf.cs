/*
 * One-shot particle effect that destroys its GameObject after its duration plus the longest start
 * lifetime, divided by the simulation speed. Calling Stop destroys it at once.
 */
using System.Collections;
using UnityEngine;

/// <summary> 재생이 끝나면 스스로 파괴되는 1회용 FX </summary>
public class FXDestroySelf : MonoBehaviour
{
    public ParticleSystem FX;

    public void Play()
    {
        StopAllCoroutines();
        StartCoroutine(play());
    }

    public void Stop()
    {
        StopAllCoroutines();
        FX.Stop();
        Destroy(gameObject);
    }

    private IEnumerator play()
    {
        FX.Play();

        ParticleSystem.MainModule main = FX.main;
        yield return new WaitForSeconds((main.duration + main.startLifetime.constantMax) / Mathf.Max(0.01f, main.simulationSpeed));

        Destroy(gameObject);
    }
}
