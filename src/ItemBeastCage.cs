/*
 * Delivers a beast into battle: DropCage stores the beast and its landing height, then either runs
 * Drop to animate a falling cage or, in cheat mode, lands it at once. Both paths move the beast to
 * the cage, wake it with a random facing, unlock it and call OnFinish, which has to be assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBeastCage : MonoBehaviour
{
    public System.Action<ItemBeastCage> OnFinish;
    public GameObject CageObj;
    public ParticleSystem LandingFX;

    public static bool IsCheatMode = false;
    
    public BeastSpirit Beast { get; set; }
    public float    LandingY { get; set; }

    public void DropCage(BeastSpirit _beast, Vector2 landingPos)
    {
        Beast = _beast;
        LandingY = landingPos.y;

        if (IsCheatMode == false)
        {
            StartCoroutine(Drop());
        }
        else
        {
            Vector2 spawnPos = transform.position;
            spawnPos.y = LandingY;

            Beast.transform.position = spawnPos;
            Beast.gameObject.SetActive(true);
            Beast.SetFaceDir(new Vector3(Random.value - 0.5f, 0, 0));
            Beast.Animator.SetTrigger("Wakeup");
            Beast.SelfData.IsLock = false;
            
            OnFinish(this);
        }


    }

    IEnumerator Drop()
    {
        Vector2 spawnPos = transform.position;
        float StopY = spawnPos.y;
        float accel = 0;
        float gravity = 24;

        CageObj.SetActive(true);
        // Speed grows by 24 per real second and the cage falls by that speed each frame, so at 60
        // fps it drops about 0.4, then 0.8, then 1.2 units. A cage that starts at or below
        // LandingY skips the loop.
        while (StopY > LandingY)
        {
            spawnPos = transform.position;

            accel +=  gravity * Time.unscaledDeltaTime;
            spawnPos.y -= accel;
            StopY = spawnPos.y;
            transform.position = spawnPos;

            // Unscaled time and this poll keep the fall independent of time scale, yet frozen
            // while the app is paused.
            while (App.Instance.IsPaused)
                yield return new WaitForSecondsRealtime(0.05f);

            yield return null;
        }
        Beast.transform.position = spawnPos;
        Beast.gameObject.SetActive(true);
        Beast.SetFaceDir(new Vector3(Random.value - 0.5f, 0, 0));
        Beast.Animator.SetTrigger("Wakeup");

        App.Instance.Sound.Fx.Play(eSFXType.UI, $"Lobby_BeastCreate{Random.Range(1, 4)}");
        LandingFX.Play();
        yield return new WaitForSecondsRealtime(0.05f);
        CageObj.SetActive(false);
        Beast.SelfData.IsLock = false;
        yield return new WaitForSecondsRealtime(2.5f);

        OnFinish(this);
    }

    /// <summary>
    /// Stops and clears the landing effect so a re-enabled cage starts without old particles.
    /// </summary>
    private void OnDisable()
    {
        LandingFX.Stop();
        LandingFX.Clear();
    }
}
